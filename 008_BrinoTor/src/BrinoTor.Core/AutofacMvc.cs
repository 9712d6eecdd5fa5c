using Autofac;
using Autofac.Core.Lifetime;
using Autofac.Extras.DynamicProxy;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Services;
using Serilog;
using Serilog.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrinoTor.Core
{
    /// <summary>
    /// Autofac's MVC integration (Autofac.Mvc5 is not served): a dependency resolver with one lifetime scope per
    /// web request, and a filter provider that injects the filter attributes' properties from that scope.
    /// Call <see cref="Use"/> in Application_Start and <see cref="EndRequest"/> in Application_EndRequest.
    /// </summary>
    public class AutofacMvc : FilterAttributeFilterProvider, IDependencyResolver
    {
        /// <summary>
        /// The key under which the request's scope is kept in HttpContext.Items. RequestScope and
        /// EndRequest must use the same key.
        /// </summary>
        private const string RequestScopeKey = "AutofacWebRequest";
        private readonly ILifetimeScope container;

        /// <summary>
        /// false stops MVC caching filter attribute instances, so properties injected in GetFilters
        /// go onto fresh instances rather than ones shared across requests.
        /// </summary>
        public AutofacMvc(ILifetimeScope container) : base(false)
        {
            this.container = container;
        }

        public static void Use(ILifetimeScope container)
        {
            var autofac = new AutofacMvc(container);
            DependencyResolver.SetResolver(autofac);
            // The default provider is removed so attribute filters are not returned twice.
            // Single() throws unless exactly one is registered. Since this class is one too,
            // calling Use a second time throws.
            FilterProviders.Providers.Remove(FilterProviders.Providers.OfType<FilterAttributeFilterProvider>().Single());
            FilterProviders.Providers.Add(autofac);
        }

        /// <summary>
        /// Registers what BrinoTor.Core's filters, settings and interceptors need: the logger and its level switch, the
        /// interceptors, the repository over the connection string, and the AppSetting, APIKey, Security and Product services.
        /// </summary>
        public static void RegisterCore(ContainerBuilder builder, ILogger logger, LoggingLevelSwitch levelSwitch, string connectionString)
        {
            builder.RegisterInstance(levelSwitch);
            builder.RegisterInstance(logger).As<ILogger>();
            builder.RegisterType<InvocationLogger>().PropertiesAutowired();
            builder.RegisterType<CommandExecutionLogger>().PropertiesAutowired();
            builder.RegisterType<AppSettingCachingAdvice>().SingleInstance();
            // InstancePerRequest services resolve only inside a scope tagged
            // RequestLifetimeScopeTag, which RequestScope creates. Resolving them from the root
            // container throws.
            builder.Register(c => new Repository(connectionString)).As<ICoreRepository>().EnableInterfaceInterceptors().InstancePerRequest();
            builder.RegisterType<AppSettingService>().As<IAppSettingService>().EnableInterfaceInterceptors().InstancePerRequest();
            builder.RegisterType<APIKeyService>().As<IAPIKeyService>().EnableInterfaceInterceptors().InstancePerRequest();
            builder.RegisterType<SecurityService>().As<ISecurityService>().EnableInterfaceInterceptors().InstancePerRequest();
            builder.RegisterType<ProductService>().As<IProductService>().EnableInterfaceInterceptors().InstancePerRequest();
        }

        /// <summary>
        /// Disposing the scope disposes the per-request services with it. If nothing was resolved
        /// during the request, there is no scope and this does nothing.
        /// </summary>
        public static void EndRequest()
        {
            (HttpContext.Current.Items[RequestScopeKey] as IDisposable)?.Dispose();
        }

        public ILifetimeScope RequestScope
        {
            get
            {
                var scope = (ILifetimeScope)HttpContext.Current.Items[RequestScopeKey];
                if (scope == null)
                {
                    // The scope is created on the first resolve in a request and reused for the
                    // rest of that request. The tag is what InstancePerRequest registrations
                    // match.
                    scope = container.BeginLifetimeScope(MatchingScopeLifetimeTags.RequestLifetimeScopeTag);
                    HttpContext.Current.Items[RequestScopeKey] = scope;
                }
                return scope;
            }
        }

        public object GetService(Type serviceType)
        {
            // ResolveOptional returns null for an unregistered type, which lets MVC fall back to
            // its own default.
            return RequestScope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            // Resolving IEnumerable<T> returns every registration, or an empty list when there are
            // none.
            return ((IEnumerable<object>)RequestScope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType))).ToList();
        }

        public override IEnumerable<Filter> GetFilters(ControllerContext controllerContext, ActionDescriptor actionDescriptor)
        {
            // The filters are materialised first so each instance is injected exactly once.
            var filters = base.GetFilters(controllerContext, actionDescriptor).ToList();
            foreach (var filter in filters)
            {
                RequestScope.InjectProperties(filter.Instance);
            }
            return filters;
        }
    }
}
