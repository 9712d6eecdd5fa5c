using BrinoTor.Core.Models;
using System.Collections.Generic;

namespace BrinoTor.Core
{
    public interface IAppSettingService
    {
        AppSetting AddAppSetting(string Name, string Value);
        AppSetting ChangeAppSetting(AppSetting model);
        AppSetting FindAppSetting(string Name);
        IEnumerable<AppSetting> ListAppSettings();
        bool RemoveAppSetting(string Name);
    }
}
