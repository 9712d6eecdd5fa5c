using System.Threading.Tasks;

namespace BrinoTor.Core
{
    public interface IIntegrationService
    {
        Task<bool> NotifyAppSettingChange();
    }
}
