using System;
using System.Collections.Generic;

using BrinoTor.Core;

namespace BrinoTor.Areas.api_v1.Models {
    /// <summary>
    /// This is a generic class which represents a collection of objects
    /// with Pagination information
    /// </summary>
    /// <typeparam name="T">
    /// The Type of objects in the collection.
    /// </typeparam>
    public class PagedModels<T> : IPaged<T> {
        /// <summary>
        /// Page and PerPage are fixed once built because their setters are private. Models and
        /// Total are left for the caller to fill. Zero or negative values are stored as given.
        /// </summary>
        public PagedModels(int page, int perPage) {
            Page = page;
            PerPage = perPage;
        }

        /// <summary>
        /// A collection of objects of T.
        /// </summary>
        public IEnumerable<T> Models { get; set; }

        /// <summary>
        /// The Total number of objects available to be retreieved.
        /// </summary>
        public int Total { get; set; }

        /// <summary>
        /// The current page number
        /// </summary>
        public int Page { get; private set; }

        /// <summary>
        /// The maximum number of objects per page
        /// </summary>
        public int PerPage { get; private set; }
    }
}
