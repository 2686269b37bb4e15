// Stand-in for the outside TS.MvvmLight container: one lazily made instance per type, registered or not.
using System;
using System.Collections.Generic;

namespace TS.MvvmLight.Ioc
{
    public class SimpleIoc
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static SimpleIoc Default { get; } = new SimpleIoc();

        public void Register<T>() where T : class
        {
            lock (_instances)
            {
                if (!_instances.ContainsKey(typeof(T))) _instances[typeof(T)] = null;
            }
        }

        public T GetInstance<T>() where T : class
        {
            lock (_instances)
            {
                if (!_instances.TryGetValue(typeof(T), out object instance) || instance == null)
                {
                    instance = Activator.CreateInstance<T>();
                    _instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }

        /// <summary>Puts an instance in the type's place, so later GetInstance calls return it.</summary>
        public void SetInstance(Type type, object instance)
        {
            lock (_instances) _instances[type] = instance;
        }
    }
}
