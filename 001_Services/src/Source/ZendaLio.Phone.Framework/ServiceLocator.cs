/*
 * Maps a service type and key to an implementation type, and hands out one lazily created instance
 * per implementation type. GetInstance looks only at the null key, and an unregistered type gives
 * default(T), which is null for an interface. Both methods lock on Registrations, and that lock
 * also guards Instances.
 */
using System;
using System.Collections.Generic;

namespace ZendaLio.Framework
{
    public static class ServiceLocator
    {
        private static readonly Dictionary<Tuple<Type, string>, Type> Registrations = new Dictionary<Tuple<Type, string>, Type>();
        /// <summary>
        /// Keyed by implementation type, so two services registered to the same class share one
        /// object.
        /// </summary>
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();

        public static void RegisterSingleton(Type serviceType, string key, Type implementationType)
        {
            lock (Registrations)
            {
                Registrations[Tuple.Create(serviceType, key)] = implementationType;
            }
        }

        public static T GetInstance<T>()
        {
            lock (Registrations)
            {
                Type implementationType;
                if (!Registrations.TryGetValue(Tuple.Create(typeof(T), (string)null), out implementationType))
                    return default(T);

                object instance;
                if (!Instances.TryGetValue(implementationType, out instance))
                {
                    // Needs a public parameterless constructor, and the object is made on the
                    // first request.
                    instance = Activator.CreateInstance(implementationType);
                    Instances[implementationType] = instance;
                }
                return (T)instance;
            }
        }
    }
}
