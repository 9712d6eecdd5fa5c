/*
 * Declares a paged set of models with a settable total and read-only page values.
 */
using System.Collections.Generic;
using System.Web;

namespace BrinoTor.Core
{
    public interface IPaged<T>
    {
        IEnumerable<T> Models { get; set; }
        int Total { get; set; }
        int Page { get; }
        int PerPage { get; }
    }
}
