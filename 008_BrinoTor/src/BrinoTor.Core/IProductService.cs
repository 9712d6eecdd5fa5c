using BrinoTor.Core.Models;
using System.Collections.Generic;

namespace BrinoTor.Core
{
    /// <summary>
    /// Covers the update listing, log level switching and the log location lookup.
    /// </summary>
    public interface IProductService
    {
        IEnumerable<ProductUpdate> ListUpdates();
        bool ChangeLogLevel(AppSetting logLevel);
        object FindLogLocation();
    }
}
