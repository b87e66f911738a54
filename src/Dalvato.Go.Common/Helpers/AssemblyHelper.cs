using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Dalvato.Go.Common.Exceptions;

namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// Loads the program's plug-in assemblies and creates the instances of the types they hold.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>Native dlls beside the program, which are never loaded as assemblies (lower case).</summary>
        public static readonly HashSet<string> KnownNonDotNetDlls = new HashSet<string> { "sqlite3.dll", "libz.dll", "watchdog.dll" };

        public static HashSet<string> KnownNonDotNetDllFiles => KnownNonDotNetDlls;

        /// <summary>The types of an assembly; where some can't be loaded, the ones that can.</summary>
        public static Type[] SafeGetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        public static Assembly GetAssembly(string path)
        {
            return Assembly.LoadFrom(path);
        }

        /// <summary>
        /// The assembly of the given name: one already loaded, else the dll or exe of that name in the program's folder.
        /// </summary>
        /// <param name="assemblyName">The simple name of the assembly.</param>
        /// <param name="throwOnError">Whether a missing assembly raises a <see cref="FileSystemException"/>; otherwise it gives null.</param>
        public static Assembly GetAssemblyOfUnknownType(string assemblyName, bool throwOnError)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                if (throwOnError)
                    throw new FileSystemException("No assembly name given.");
                return null;
            }
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
            if (loaded != null)
                return loaded;
            foreach (string extension in new[] { ".dll", ".exe" })
            {
                string path = Path.Combine(Paths.BackendFolder, assemblyName + extension);
                if (!File.Exists(path))
                    continue;
                try
                {
                    return Assembly.LoadFrom(path);
                }
                catch (Exception ex)
                {
                    if (throwOnError)
                        throw new FileSystemException($"Assembly '{path}' can't be loaded.", ex);
                    return null;
                }
            }
            if (throwOnError)
                throw new FileSystemException($"Assembly '{assemblyName}' not found in '{Paths.BackendFolder}'.");
            return null;
        }

        /// <summary>The assemblies in a folder whose file names match the pattern.</summary>
        public static List<Assembly> GetAssemblies(string folder, Regex fileNamePattern, bool skipUnloadable)
        {
            var assemblies = new List<Assembly>();
            foreach (string file in Directory.GetFiles(folder).Where(f => fileNamePattern.IsMatch(Path.GetFileName(f))))
            {
                try
                {
                    assemblies.Add(Assembly.LoadFrom(file));
                }
                catch (Exception ex)
                {
                    if (!skipUnloadable)
                        throw new ReflectionException($"Assembly '{file}' can't be loaded.", ex);
                }
            }
            return assemblies;
        }

        public static string GetAssemblyVersion(Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }

        /// <summary>The concrete public types of an assembly that derive from or implement T.</summary>
        public static List<Type> GetSubtypesOf<T>(Assembly assembly)
        {
            if (assembly == null)
                return new List<Type>();
            return SafeGetTypes(assembly).Where(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t != typeof(T)).ToList();
        }

        /// <summary>One instance of each concrete type of the assembly that implements the interface T.</summary>
        public static List<T> GetInstancesOfInterface<T>(Assembly assembly)
        {
            return CreateInstances<T>(assembly);
        }

        /// <summary>One instance of each concrete type of the assembly that derives from T.</summary>
        public static List<T> GetInstancesOfClass<T>(Assembly assembly)
        {
            return CreateInstances<T>(assembly);
        }

        /// <summary>An instance of the first concrete type of the assembly that implements T.</summary>
        public static T GetInstanceOfInterface<T>(Assembly assembly)
        {
            Type type = GetSubtypesOf<T>(assembly).FirstOrDefault(t => t.GetConstructor(Type.EmptyTypes) != null);
            if (type == null)
                throw new ReflectionException($"No type implementing {typeof(T).FullName} found in '{assembly?.FullName}'.");
            try
            {
                return (T)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                throw new ReflectionException($"{type.FullName} can't be created.", ex);
            }
        }

        private static List<T> CreateInstances<T>(Assembly assembly)
        {
            var instances = new List<T>();
            foreach (Type type in GetSubtypesOf<T>(assembly).Where(t => t.GetConstructor(Type.EmptyTypes) != null))
            {
                try
                {
                    instances.Add((T)Activator.CreateInstance(type));
                }
                catch (Exception ex)
                {
                    throw new ReflectionException($"{type.FullName} can't be created.", ex);
                }
            }
            return instances;
        }
    }
}
