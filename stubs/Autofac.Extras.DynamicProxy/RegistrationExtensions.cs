// Stands in for Autofac.Extras.DynamicProxy's RegistrationExtensions.EnableInterfaceInterceptors (Autofac 4.x API):
// when the component is activated, its instance is replaced by a Castle.Core interface proxy that runs the
// interceptors named by the implementation's [Intercept] attributes (resolved from the container) in declaration order.
using System;
using System.Linq;
using System.Reflection;
using Autofac.Builder;
using Autofac.Core;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy
{
    public static class RegistrationExtensions
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> EnableInterfaceInterceptors<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        {
            registration.RegistrationData.ActivatingHandlers.Add((sender, e) =>
            {
                var interfaces = e.Component.Services.OfType<IServiceWithType>()
                    .Select(s => s.ServiceType).Where(t => t.IsInterface).Distinct().ToArray();
                // Only [Intercept] attributes are read here; interceptors named with
                // InterceptedBy, which Autofac also honours, are ignored.
                var interceptors = e.Instance.GetType().GetCustomAttributes<InterceptAttribute>(true)
                    .Select(a => (IInterceptor)e.Context.Resolve(a.InterceptorType)).ToArray();
                if (interfaces.Length == 0 || interceptors.Length == 0)
                    return;
                e.ReplaceInstance(Generator.CreateInterfaceProxyWithTarget(interfaces[0], interfaces.Skip(1).ToArray(), e.Instance, interceptors));
            });
            return registration;
        }
    }
}
