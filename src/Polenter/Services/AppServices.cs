/*
 * Holds one object per type in a dictionary behind a single shared instance. Services are
 * registered under a generic type argument or their runtime type and fetched by exact type.
 * Reflection over each target's class hierarchy then hands them to its marked members.
 * InjectServices with no argument does this for every registered service, filling only members
 * whose types are already registered when it runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Polenter.Services
{
    /// <summary>
    ///   Registry of the program's services, keyed by type. InjectServices fills each field or property
    ///   marked [Service] with the registered service of that member's type.
    /// </summary>
    public class AppServices
    {
        private static readonly AppServices _instance = new AppServices();
        /// <summary>
        /// One entry per type: registering a second service under the same type replaces the first.
        /// </summary>
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static AppServices Instance
        {
            get { return _instance; }
        }

        public void AddService<T>(T service)
        {
            // Keyed by T, so a service added as an interface type is found only by that interface.
            _services[typeof(T)] = service;
        }

        public void AddService(object service)
        {
            // Keyed by the runtime type, so such a service is found only by its concrete class; a
            // null argument throws at GetType.
            _services[service.GetType()] = service;
        }

        public T GetService<T>()
        {
            object service;
            // A missing type yields default(T), which is null for reference types, rather than an
            // error.
            return _services.TryGetValue(typeof(T), out service) ? (T) service : default(T);
        }

        public void InjectServices()
        {
            // Iterates a copy of the values, so the dictionary can change during injection without
            // breaking the loop.
            foreach (var service in new List<object>(_services.Values))
            {
                InjectServices(service);
            }
        }

        public void InjectServices(object target)
        {
            if (target == null) return;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Walks up through every base type with DeclaredOnly, because private members of a
            // base class are not returned when querying the derived type.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(flags | BindingFlags.DeclaredOnly))
                {
                    object service;
                    // The field's declared type must equal a registration key exactly; a marked
                    // field with no match keeps its current value.
                    if (field.IsDefined(typeof(ServiceAttribute), true) && _services.TryGetValue(field.FieldType, out service))
                        field.SetValue(target, service);
                }
                foreach (var property in type.GetProperties(flags | BindingFlags.DeclaredOnly))
                {
                    object service;
                    // Properties without a setter are skipped, even when marked and matched.
                    if (property.IsDefined(typeof(ServiceAttribute), true) && property.CanWrite &&
                        _services.TryGetValue(property.PropertyType, out service))
                        property.SetValue(target, service, null);
                }
            }
        }
    }
}
