using Castle.DynamicProxy;
using BrinoTor.Core.Models;
using System.Collections.Generic;

namespace BrinoTor.Core.Interceptors
{
    /// <summary>
    /// Implements caching of <see cref="IAppSettingService"/> calls. 
    /// Provides cached values when invoke <see cref="IAppSettingService.FindAppSetting"/>.
    /// Keeps value up to date when invoke <see cref="IAppSettingService.ChangeAppSetting"/>
    /// and value is already in cache.
    /// </summary>
    public class AppSettingCachingAdvice : IInterceptor
    {
        /// <summary>
        /// Keyed by setting name with the default ordinal, case-sensitive string comparison.
        /// Entries are never removed, and a null result is cached like any other.
        /// </summary>
        private Dictionary<string, AppSetting> AppSettingCache = new Dictionary<string, AppSetting>();

        public void Intercept(IInvocation invocation)
        {
            switch (invocation.Method.Name)
            {
                // A null name makes the dictionary lookup throw ArgumentNullException before the
                // target is reached.
                case nameof(IAppSettingService.FindAppSetting):
                    var name = (string)invocation.Arguments[0];
                    if (AppSettingCache.ContainsKey(name))
                    {
                        invocation.ReturnValue = AppSettingCache[name];
                        return;
                    }
                    // If Proceed throws, nothing is stored, so the next call goes to the target
                    // again.
                    invocation.Proceed();
                    AppSettingCache[name] = (AppSetting)invocation.ReturnValue;
                    break;
                case nameof(IAppSettingService.ChangeAppSetting):
                    var appSetting = (AppSetting)invocation.Arguments[0];
                    // The name is read before Proceed so the cache key comes from the argument as
                    // passed in.
                    var changedName = appSetting.Name;
                    invocation.Proceed();
                    // Overwrites or adds the entry even when the name was not cached before.
                    AppSettingCache[changedName] = (AppSetting)invocation.ReturnValue;
                    break;
            }
        }
    }
}
