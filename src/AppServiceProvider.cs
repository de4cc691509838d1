/*
 * Keeps a map from a type to one service object and hands it out through IServiceProvider.
 * AddService accepts only an object that is an instance of its key type, GetService looks the type
 * up, and RemoveService drops the entry.
 */
using System;
using System.Collections.Generic;

namespace hybridTest

{
    public class AppServiceProvider : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type serviceType, object service)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            if (service == null)
                throw new ArgumentNullException("service");

            if (!serviceType.IsAssignableFrom(service.GetType()))
                throw new ArgumentException("service does not match the specified serviceType");

            // Dictionary.Add throws ArgumentException for a type that is already registered, so a
            // replacement needs RemoveService first.
            services.Add(serviceType, service);
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            // An unregistered type gives null, as IServiceProvider asks.
            object service;
            services.TryGetValue(serviceType, out service);
            return service;
        }

        public void RemoveService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            // Removing a type that was never added does nothing.
            services.Remove(serviceType);
        }
    }
}
