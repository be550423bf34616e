/*
 * Scans a plugin folder and loads each DLL. It finds a concrete class there that is assignable to
 * IWordParser. The result maps that type's description attribute to its full type name and file
 * path. Being a MarshalByRefObject, it can be called from another application domain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AK.Utility.ReflectExtensions;

namespace WordsBrowser.Common
{
    public class TypesDiscoverer : MarshalByRefObject
    {
        public Dictionary<string, Tuple<string, string>> GetAssemblyPathTypeCollection(string pluginDir)
        {
            // Only the assemblies in the folder are loaded; keys are descriptions, so two add-ins
            // with the same description make ToDictionary throw.
            return Directory.GetFiles(pluginDir, "*.dll")
                .Select(f => new Tuple<Type, string>(GetAssemblyType(f), f))
                .ToDictionary(tplTSF => tplTSF.Item1.GetDescriptionAttribute(),
                    tplTSF => new Tuple<string, string>(tplTSF.Item1.FullName, tplTSF.Item2));
        }

        /// <summary>
        /// Loads the assembly from its path. The reflection extension picks the type assignable to
        /// IWordParser that is both a class and concrete.
        /// </summary>
        private Type GetAssemblyType(string assemblyPath)
        {
            var assemb = System.Reflection.Assembly.LoadFrom(assemblyPath);
            var from = TypeBoolProps.Class | TypeBoolProps.Concrete;
            return assemb.GetAssignableTypeFromAssembly<IWordParser>(from);
        }

        /// <summary>
        /// A null lease keeps this object alive for as long as the proxy is used.
        /// </summary>
        public override Object InitializeLifetimeService() => null;
    }
}
