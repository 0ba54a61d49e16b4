/*
 * Static helpers for project paths, deep copies, reflection lookups and MD5 hashing. None of them
 * keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Syrobex
{
    public static class SystemUtility
    {
        public static string GetLocalPath(string assetPath)
        {
            string path = Application.dataPath;
            // In the editor, dataPath ends in /Assets, so cutting it off resolves assetPath
            // against the project folder: /proj/Assets with Library/x gives /proj/Library/x.
            if (path.EndsWith("/Assets"))
            {
                path = path.Substring(0, path.LastIndexOf("/"));
            }
            return Path.Combine(path, assetPath);
        }

        public static T Clone<T>(T original)
        {
            using (var memStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                // Makes a deep copy by a BinaryFormatter round trip through memory. Every type in
                // the object graph must be Serializable, or Serialize throws.
                binaryFormatter.Serialize(memStream, original);
                memStream.Position = 0;
                return (T)binaryFormatter.Deserialize(memStream);
            }
        }

        public static Type GetType(string name, bool shortName = false)
        {
            Type t;

            // Type.GetType resolves assembly-qualified names, but plain full names only in the
            // calling assembly and the core library, so the steps below widen the search.
            if ((t = Type.GetType(name)) != null)
            {
                return t;
            }
            else
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                // With shortName, the first type in this assembly whose Name matches wins.
                // Same-named types in different namespaces are therefore picked by enumeration
                // order.
                if (shortName == true)
                {
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (type.Name == name)
                        {
                            return type;
                        }
                    }
                }

                // Referenced assemblies are searched by full name only, even when shortName is
                // set.
                AssemblyName[] assemblies = assembly.GetReferencedAssemblies();
                foreach (AssemblyName asmName in assemblies)
                {
                    Assembly asm = Assembly.Load(asmName);
                    if (asm != null)
                    {
                        t = asm.GetType(name);
                        if (t != null)
                        {
                            return t;
                        }
                    }
                }
                return null;
            }
        }

        public static Type[] GetAssemblyTypes(Type type)
        {
            List<Type> result = new List<Type>();

            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type t in assembly.GetTypes())
            {
                // Matches derived classes of the executing assembly only, not the type itself or
                // interface implementers.
                if (t.IsSubclassOf(type))
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public static T GetCustomAttribute<T>(Type type) where T : class
        {
            // Includes inherited attributes and returns the first match, or null when there is
            // none.
            var attributes = (T[])type.GetCustomAttributes(typeof(T), true);
            if (attributes.Length > 0)
            {
                return attributes[0];
            }
            else
            {
                return null;
            }
        }

        public static string ComputeHashMD5(byte[] bytes)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                byte[] data = md5.ComputeHash(bytes);
                // BitConverter writes pairs such as 0A-FF; removing the dashes leaves 32 uppercase
                // hex characters.
                return BitConverter.ToString(data).Replace("-", string.Empty);
            }
        }
    }
}
