/*
 * Serves app setting operations through command objects over the shared repository, each method
 * constructing one command, running execute() and returning Result() or isSuccess(). Unlike the
 * API key service, every method here throws a plain Exception when execute() reports failure, so a
 * setting missing in FindAppSetting is an error, not null. Calls pass through two Autofac
 * interceptors, a caching advice and the invocation logger, when the type is registered with
 * interception enabled.
 */
using Autofac.Extras.DynamicProxy;
using BrinoTor.Core.Commands.AppSettings;
using BrinoTor.Core.Interceptors;
using BrinoTor.Core.Models;
using System;
using System.Collections.Generic;

namespace BrinoTor.Core.Services
{
    [Intercept(typeof(AppSettingCachingAdvice))]
    [Intercept(typeof(InvocationLogger))]
    public class AppSettingService : IAppSettingService
    {
        protected ICoreRepository repository;

        public AppSettingService(ICoreRepository repository)
        {
            this.repository = repository;
        }

        public AppSetting AddAppSetting(string Name, string Value)
        {
            var addAppSetting = new AddAppSetting(repository, Name, Value);
            if (!addAppSetting.execute())
            {
                throw new Exception(string.Format("Tried creating {0} AppSetting but it was unsuccessful", Name));
            }
            return addAppSetting.Result();
        }

        public AppSetting ChangeAppSetting(AppSetting model)
        {
            // Only Name and Value are handed to the command, so other fields on model do not reach
            // it, and a null model throws before any command runs.
            var changeAppSetting = new ChangeAppSetting(repository, model.Name, model.Value);
            if (!changeAppSetting.execute())
            {
                throw new Exception(string.Format("Tried changing {0} AppSetting but it was unsuccessful", model.Name));
            }
            return changeAppSetting.Result();
        }

        public AppSetting FindAppSetting(string Name)
        {
            var findAppSetting = new FindAppSetting(repository, Name);
            if (!findAppSetting.execute())
            {
                throw new Exception(string.Format("Tried finding {0} AppSetting but it was unsuccessful", Name));
            }
            return findAppSetting.Result();
        }

        public IEnumerable<AppSetting> ListAppSettings()
        {
            var listAppSettings = new ListAppSettings(repository);
            if (!listAppSettings.execute())
            {
                throw new Exception(string.Format("Tried listing AppSettings, but it was unsuccessful"));
            }
            return listAppSettings.Result();
        }

        public bool RemoveAppSetting(string Name)
        {
            var removeAppSetting = new RemoveAppSetting(repository, Name);
            if (!removeAppSetting.execute())
            {
                throw new Exception(string.Format("Tried deleteing by AppSetting Name {0}, but it was unsuccessful", Name));
            }

            // Reached only after execute() returned true; the returned flag comes from the
            // command's own isSuccess().
            return removeAppSetting.isSuccess();
        }
    }
}
