// Stands in for Autofac.Extras.DynamicProxy's InterceptAttribute: names an interceptor type that wraps the class's services.
using System;

namespace Autofac.Extras.DynamicProxy
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class InterceptAttribute : Attribute
    {
        public Type InterceptorType { get; private set; }

        /// <summary>
        /// Only the by-type constructor exists here; Autofac also accepts a service name or a
        /// Service.
        /// </summary>
        public InterceptAttribute(Type interceptorType)
        {
            InterceptorType = interceptorType;
        }
    }
}
