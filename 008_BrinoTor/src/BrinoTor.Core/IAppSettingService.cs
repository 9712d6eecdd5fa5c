using BrinoTor.Core.Models;

namespace BrinoTor.Core
{
    /// <summary>
    /// Reads a setting by Name. Changing one returns an AppSetting model.
    /// </summary>
    public interface IAppSettingService
    {
        AppSetting ChangeAppSetting(AppSetting model);
        AppSetting FindAppSetting(string Name);
    }
}
