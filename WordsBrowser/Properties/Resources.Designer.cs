namespace WordsBrowser.Properties
{
    /// <summary>
    /// Strongly typed access to the images and strings of Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("WordsBrowser.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap aboutBlankIcon
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("aboutBlankIcon"); }
        }

        internal static global::System.Drawing.Bitmap if_ilustracoes_04_11_1519786
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("if_ilustracoes_04_11_1519786"); }
        }

        internal static global::System.Drawing.Bitmap if_application_split_vertical_25537
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("if_application_split_vertical_25537"); }
        }

        internal static global::System.Drawing.Bitmap _1473952551_View
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_1473952551_View"); }
        }

        internal static global::System.Drawing.Bitmap if_bookmark_new_9207
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("if_bookmark_new_9207"); }
        }

        internal static global::System.Drawing.Bitmap CloseTab
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CloseTab"); }
        }

        internal static global::System.Drawing.Bitmap _1485185345_mail_delete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("_1485185345_mail_delete"); }
        }

        internal static global::System.Drawing.Icon Blackvariant_Shadow135_System_Dictionary
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("Blackvariant_Shadow135_System_Dictionary"); }
        }
    }
}
