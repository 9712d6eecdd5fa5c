using System.Collections.Generic;
using System.Web;

namespace BribeRix.API
{
    public interface IPaged<T>
    {
        IEnumerable<T> Models { get; set; }
        int Total { get; set; }
        int Page { get; }
        int PerPage { get; }
    }
}
