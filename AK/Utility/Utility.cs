using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace AK.Utility
{
    /// <summary>
    /// An item that a list lets the user check.
    /// </summary>
    public interface ISelectable
    {
        bool Checked { get; set; }
    }

    public static class Icons
    {
        public static Icon GetIconFromBitmap(Bitmap bmp)
        {
            return Icon.FromHandle(bmp.GetHicon());
        }
    }

    public static class ReflectHelper
    {
        /// <summary>
        /// Copies the named properties from source to target; both must have them.
        /// </summary>
        public static void CopyPropertiesWithInclude(object source, object target, IEnumerable<string> propertyNames)
        {
            foreach (var name in propertyNames)
                target.GetType().GetProperty(name).SetValue(target, source.GetType().GetProperty(name).GetValue(source, null), null);
        }

        public static bool IsPropertiesValuesEquals(object a, object b, IEnumerable<string> propertyNames)
        {
            return propertyNames.All(name =>
                Equals(a.GetType().GetProperty(name).GetValue(a, null), b.GetType().GetProperty(name).GetValue(b, null)));
        }
    }

    public static class EnumHelper
    {
        /// <summary>
        /// Every value of the enum with the text of its Description attribute (its name without one).
        /// </summary>
        public static IEnumerable<Tuple<T, string>> GetEnumDescriptionsSource<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(v => new Tuple<T, string>(v, GetEnumDescriptionByValue(v)));
        }

        public static string GetEnumDescriptionByValue<T>(T value)
        {
            var field = typeof(T).GetField(value.ToString());
            var attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr == null ? value.ToString() : attr.Description;
        }
    }

    public static class SettingsHelper
    {
        /// <summary>
        /// The folder of the running program.
        /// </summary>
        public static string GetExePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static string GetFullFileNameInExePath(string fileName)
        {
            return Path.Combine(GetExePath(), fileName);
        }
    }

    public static class CryptographyHelper
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 text as 32 hex digits.
        /// </summary>
        public static string GetMD5HashFromString(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }
    }

    /// <summary>
    /// Reads and writes one object as an XML file; a bare file name is taken in the program's
    /// folder. Failures return false or null and leave the exception in LastError.
    /// </summary>
    public static class XmlSerializer<T> where T : class
    {
        public static Exception LastError { get; private set; }

        public static bool SerializeToFile(T obj, string fileName)
        {
            try
            {
                using (var stream = File.Create(SettingsHelper.GetFullFileNameInExePath(fileName)))
                    new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(stream, obj);
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex;
                return false;
            }
        }

        public static T DeserializeFromFile(string fileName)
        {
            try
            {
                using (var stream = File.OpenRead(SettingsHelper.GetFullFileNameInExePath(fileName)))
                    return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (Exception ex)
            {
                LastError = ex;
                return null;
            }
        }
    }
}

namespace AK.Utility.PropertyNameExtensions
{
    using System.Linq.Expressions;

    public static class PropertyNameExtension
    {
        /// <summary>
        /// The name of the member the lambda reads; the receiver is not used and may be null.
        /// </summary>
        public static string PropertyName<T>(this object obj, Expression<Func<T>> memberExpr)
        {
            var body = memberExpr.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
                body = unary.Operand;
            return ((MemberExpression)body).Member.Name;
        }
    }
}

namespace AK.Utility.ReflectExtensions
{
    using System.Reflection;

    [Flags]
    public enum TypeBoolProps
    {
        Class = 1,
        Concrete = 2
    }

    public static class ReflectExtension
    {
        /// <summary>
        /// Copies every readable property of source that target has with a setter of a compatible
        /// type.
        /// </summary>
        public static void CopyPropertiesFrom(this object target, object source)
        {
            foreach (var sourceProp in source.GetType().GetProperties().Where(p => p.CanRead))
            {
                var targetProp = target.GetType().GetProperty(sourceProp.Name);
                if (targetProp != null && targetProp.CanWrite && targetProp.PropertyType.IsAssignableFrom(sourceProp.PropertyType))
                    targetProp.SetValue(target, sourceProp.GetValue(source, null), null);
            }
        }

        public static string GetDescriptionAttribute(this Type type)
        {
            var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute));
            return attr == null ? null : attr.Description;
        }

        /// <summary>
        /// The first type of the assembly that can be assigned to T and has the asked properties,
        /// or null.
        /// </summary>
        public static Type GetAssignableTypeFromAssembly<T>(this Assembly assembly, TypeBoolProps props)
        {
            return assembly.GetTypes().FirstOrDefault(t => typeof(T).IsAssignableFrom(t)
                && (!props.HasFlag(TypeBoolProps.Class) || t.IsClass)
                && (!props.HasFlag(TypeBoolProps.Concrete) || !t.IsAbstract));
        }

        public static T To<T>(this object o)
        {
            return (T)o;
        }
    }
}
