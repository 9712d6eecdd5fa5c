/*
 * Answers type-ahead requests with one NEST search over SearchEntity documents, returning titles.
 * Every public method funnels into Suggest, passing either no type or a fixed lowercase type name.
 * Suggest builds a bool query from two parts: a case-insensitive prefix match of q against the
 * title's keyword sub-field, and an exact-term filter on Type. It asks for at most ten hits and
 * returns the distinct titles among them. A failed search surfaces as an exception rather than an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BribeRix.Models;
using Nest;

namespace BribeRix.Services
{
    /// <summary>
    /// Suggests the titles of the search entities (of a type) that start with q.
    /// </summary>
    public class SuggestService : ISuggestService
    {
        protected IElasticClient Client;

        public SuggestService(IElasticClient Client)
        {
            this.Client = Client;
        }

        /// <summary>
        /// Type stays null here, which makes the Term filter conditionless, so NEST leaves it out
        /// and every type is searched.
        /// </summary>
        public Task<IEnumerable<string>> SuggestAllAsync(string q) => Suggest(q);
        public Task<IEnumerable<string>> SuggestAppBuilderAsync(string q) => Suggest(q, "appbuilder");
        public Task<IEnumerable<string>> SuggestApplicationAsync(string q) => Suggest(q, "application");
        public Task<IEnumerable<string>> SuggestBlogPostAsync(string q) => Suggest(q, "blog");
        public Task<IEnumerable<string>> SuggestCompanyStoreAsync(string q) => Suggest(q, "companystore");
        public Task<IEnumerable<string>> SuggestEmployeeAsync(string q) => Suggest(q, "employee");
        public Task<IEnumerable<string>> SuggestEventAsync(string q) => Suggest(q, "event");
        public Task<IEnumerable<string>> SuggestFormAsync(string q) => Suggest(q, "form");
        public Task<IEnumerable<string>> SuggestForumAsync(string q) => Suggest(q, "forum");
        public Task<IEnumerable<string>> SuggestGraphicAppAsync(string q) => Suggest(q, "graphicapp");
        public Task<IEnumerable<string>> SuggestJobAsync(string q) => Suggest(q, "job");
        public Task<IEnumerable<string>> SuggestLibraryAsync(string q) => Suggest(q, "library");
        public Task<IEnumerable<string>> SuggestMarketplaceAsync(string q) => Suggest(q, "marketplace");
        public Task<IEnumerable<string>> SuggestPageAsync(string q) => Suggest(q, "page");
        public Task<IEnumerable<string>> SuggestSiteAsync(string q) => Suggest(q, "site");
        public Task<IEnumerable<string>> SuggestSupportDeskAsync(string q) => Suggest(q, "supportdesk");
        public Task<IEnumerable<string>> SuggestTrainingCalendarAsync(string q) => Suggest(q, "trainingcalendar");

        protected async Task<IEnumerable<string>> Suggest(string q, string type = null)
        {
            var response = await Client.SearchAsync<SearchEntity>(s => s
                .Query(x => x.Prefix(p => p.Field(e => e.Title.Suffix("keyword")).Value(q).CaseInsensitive()) && +x.Term(e => e.Type, type))
                .Size(10));
            if (!response.IsValid)
                throw new Exception("Elasticsearch search failed", response.OriginalException);

            // Distinct runs after Size(10), so shared titles shrink the result: ten hits of which
            // four are titled "Home" give seven strings.
            return response.Documents.Select(e => e.Title).Distinct().ToList();
        }
    }
}
