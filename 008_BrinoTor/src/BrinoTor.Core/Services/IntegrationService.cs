/*
 * Builds one HttpClient per instance, aimed at the IntranetRoot setting, and uses it to ask that
 * intranet site to reload its application settings, reporting whether the call succeeded.
 */
using Autofac.Extras.DynamicProxy;
using Newtonsoft.Json;
using BrinoTor.Core.Interceptors;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BrinoTor.Core.Services
{
    [Intercept(typeof(InvocationLogger))]
    public class IntegrationService : IIntegrationService
    {
        // Proxied Services
        protected IAppSettingService AppSettingService;
        protected HttpClient ICClient;


        public IntegrationService(IAppSettingService appSettingService)
        {
            this.AppSettingService = appSettingService;

            var handler = new HttpClientHandler()
            {
                AutomaticDecompression = System.Net.DecompressionMethods.GZip,
            };

            // The setting is read once here, so a later change to IntranetRoot needs a new
            // instance; new Uri throws unless the value is an absolute URI.
            var ICRoot = AppSettingService.FindAppSetting("IntranetRoot").Value;

            ICClient = new HttpClient(handler);
            ICClient.Timeout = TimeSpan.FromMinutes(60);
            ICClient.BaseAddress = new Uri(ICRoot);
            ICClient.DefaultRequestHeaders.Accept.Clear();
            ICClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public async Task<bool> NotifyAppSettingChange()
        {
            // The leading slash makes the path resolve from the host root, so any path inside
            // IntranetRoot is dropped. The result is true only for a 2xx status.
            HttpResponseMessage wsResult = await ICClient.GetAsync("/siteadmin/reloadAppSettings");
            return wsResult.IsSuccessStatusCode;
        }
    }
}
