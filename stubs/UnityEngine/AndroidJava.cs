// Stand-in for Unity's JNI classes. A Java class is the C# type whose full name is the Java name
// ("$" for a nested class becomes "+"), and its members are reached by reflection, chosen by name
// and argument count.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A Java object: wraps a stand-in C# object. Arguments that are AndroidJavaObjects are passed
    /// on as the object they wrap; a result asked for as AndroidJavaObject is wrapped again.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly object instance;
        private readonly Type type;

        internal AndroidJavaObject(object instance, Type type)
        {
            this.instance = instance;
            this.type = type;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return ToResult<T>(Invoke(instance, methodName, args, BindingFlags.Public | BindingFlags.Instance));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args, BindingFlags.Public | BindingFlags.Static);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return ToResult<T>(Invoke(null, methodName, args, BindingFlags.Public | BindingFlags.Static));
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                throw new MissingFieldException("Java stand-in " + type.FullName + " has no static field " + fieldName);
            }
            return ToResult<T>(field.GetValue(null));
        }

        /// <summary>A stand-in holds no JNI reference, so there is nothing to release.</summary>
        public void Dispose()
        {
        }

        private object Invoke(object target, string methodName, object[] args, BindingFlags flags)
        {
            // A lone null argument arrives as a null array.
            if (args == null)
            {
                args = new object[] { null };
            }
            MethodInfo method = type.GetMethods(flags)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException("Java stand-in " + type.FullName + " has no "
                    + ((flags & BindingFlags.Static) != 0 ? "static " : "") + "method " + methodName
                    + " taking " + args.Length + " argument(s)");
            }
            object[] values = args.Select(arg => arg is AndroidJavaObject javaObject ? javaObject.instance : arg).ToArray();
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
        }

        internal static AndroidJavaObject Wrap(object value)
        {
            return value == null ? null : new AndroidJavaObject(value, value.GetType());
        }

        private static T ToResult<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)Wrap(value);
            }
            if (value == null)
            {
                return default(T);
            }
            if (value is T result)
            {
                return result;
            }
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    /// <summary>
    /// A Java class, for its static members. The C# type is looked for in the loaded assemblies,
    /// then once more after loading every *.dll beside the program.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly object loadLock = new object();
        private static bool baseDirectoryLoaded;

        public AndroidJavaClass(string className) : base(null, FindType(className))
        {
        }

        private static Type FindType(string className)
        {
            string typeName = className.Replace('$', '+');
            Type type = FindLoadedType(typeName);
            if (type == null)
            {
                LoadBaseDirectory();
                type = FindLoadedType(typeName);
            }
            if (type == null)
            {
                throw new TypeLoadException("No stand-in for Java class " + className + ": no C# type "
                    + typeName + " in the loaded assemblies or in the *.dll files in " + AppContext.BaseDirectory);
            }
            return type;
        }

        private static Type FindLoadedType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        private static void LoadBaseDirectory()
        {
            lock (loadLock)
            {
                if (baseDirectoryLoaded)
                {
                    return;
                }
                baseDirectoryLoaded = true;
                var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
                foreach (string path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try
                    {
                        if (!loaded.Contains(AssemblyName.GetAssemblyName(path).Name))
                        {
                            Assembly.LoadFrom(path);
                        }
                    }
                    catch (BadImageFormatException)
                    {
                        // A native library, not an assembly.
                    }
                    catch (FileLoadException)
                    {
                        // Clashes with an assembly already loaded.
                    }
                }
            }
        }
    }

    /// <summary>
    /// A Java interface implemented in C#. The Java side calls Invoke, which runs the public method
    /// of that name and argument count on this object.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface)
        {
            javaInterfaceName = javaInterface;
        }

        public virtual object Invoke(string methodName, object[] args)
        {
            if (args == null)
            {
                args = new object[0];
            }
            MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(GetType().FullName + " (proxy for " + javaInterfaceName
                    + ") has no method " + methodName + " taking " + args.Length + " argument(s)");
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                bool wrap = parameters[i].ParameterType == typeof(AndroidJavaObject) && !(args[i] is AndroidJavaObject);
                values[i] = wrap ? AndroidJavaObject.Wrap(args[i]) : args[i];
            }
            // Exceptions thrown by the method surface as they are, not as TargetInvocationException.
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }
}
