using System;

namespace BribeRix.Models
{
    /// <summary>
    /// Filters of a search (the search routes' startDate and endDate): only content changed between the dates.
    /// A value that is not a date makes the model state invalid.
    /// </summary>
    public class SearchFilter
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
