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
        protected static void Init(Dictionary<Type, T> _codeGeneraters)
        {
            // Clearing first keeps a repeated Init from hitting duplicate keys in Add.
            _codeGeneraters.Clear();

            // !IsVisible keeps only non-public types, so public subclasses are never registered.
            var excuters = Assembly.GetExecutingAssembly().GetTypes().Where(c => { return c.IsClass && !c.IsVisible && c.IsAbstract == false && c.IsSubclassOf(typeof(T)); }).ToList();

            excuters.ForEach(type =>
            {
                var obj = CreateObject(type);
                _codeGeneraters.Add(type, obj as T);
            });
        }

        protected static bool IsParent(Type sub, Type parent)
        {
            return false;
        }

        protected static object CreateObject(Type objType)
        {
            // Resolved by full name in this assembly; CreateInstance needs a public parameterless
            // constructor.
            var excuter = Assembly.GetExecutingAssembly().CreateInstance(objType.FullName);
            return excuter;
        }
    }
}
