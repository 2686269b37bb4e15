using DuplicateFileDeleter.Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DuplicateFileDeleter.BLL.Factory
{
    /// <summary>
    /// Each closed T has its own statics, so every factory keeps a separate registry.
    /// </summary>
    public abstract class ExcuterFactory<T> where T : class
    {
        protected static void Init(Dictionary<Type, T> registry)
        {
            // Clearing first keeps a repeated Init from hitting duplicate keys in Add.
            registry.Clear();

            var excuters = GetExcuterTypes().Where(c => { return c.IsClass && c.IsAbstract == false && c.IsSubclassOf(typeof(T)); }).ToList();

            excuters.ForEach(type =>
            {
                registry.Add(type, CreateObject(type) as T);
            });
        }

        /// <summary>
        /// The types of this assembly that load. GetTypes throws as soon as one type cannot (its
        /// library missing at run time, as WPF under Mono), while a factory needs only its own
        /// subclasses.
        /// </summary>
        protected static IEnumerable<Type> GetExcuterTypes()
        {
            try
            {
                return Assembly.GetExecutingAssembly().GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        protected static bool IsParent(Type sub, Type parent)
        {
            return false;
        }

        protected static object CreateObject(Type objType)
        {
            // Resolved by full name in this assembly; CreateInstance needs a public parameterless
            // constructor.
            return Assembly.GetExecutingAssembly().CreateInstance(objType.FullName);
        }
    }
}
