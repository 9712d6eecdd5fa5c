/*
 * Answers search requests with one page of search entities from Elasticsearch. Every public member
 * delegates to Search with a query builder, Text for words in the title or description or All for
 * everything, plus an optional type and application id. Search adds these and the filter's dates
 * as non-scoring clauses, so only the text decides relevance. Paging turns page and perPage into
 * an offset and a size, and a response that is not valid becomes an exception instead of an empty
 * page.
 */
using System;
using System.Collections.Generic;
using BribeRix.Models;
using BrinoTor.Areas.api_v1.Models;
using BrinoTor.Core;
using Nest;

namespace BribeRix.Services
{
    /// <summary>
    /// Searches the search entities in Elasticsearch: q against their title and description (or all of them), restricted by type and
    /// application, changed within the filter's dates, one page at a time.
    /// </summary>
    public class SearchService : ISearchService
    {
        /// <summary>
        /// Used for every search and for the health check.
        /// </summary>
        protected IElasticClient Client;

        public SearchService(IElasticClient Client)
        {
            this.Client = Client;
        }

        public object ClusterHealth()
        {
            // A synchronous call; an invalid response throws with the client's original exception
            // attached.
            var health = Client.Cluster.Health();
            if (!health.IsValid)
                throw new Exception("Elasticsearch cluster health is not available", health.OriginalException);

            // Exposes six fields of the health response, with Status as the name of its value.
            return new { health.ClusterName, Status = health.Status.ToString(), health.NumberOfNodes, health.NumberOfDataNodes, health.ActiveShards, health.UnassignedShards };
        }

        /// <summary>
        /// Text(q) runs across every type; in NEST a null or empty q makes the multi_match
        /// conditionless, so it is dropped and the remaining clauses alone choose the hits.
        /// </summary>
        public IPaged<SearchEntity> SearchAll(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage);
        public IPaged<SearchEntity> SearchDocument(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "document");
        public IPaged<SearchEntity> SearchEmployee(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "employee");
        public IPaged<SearchEntity> SearchEvent(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "event");
        public IPaged<SearchEntity> SearchForm(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "form");
        public IPaged<SearchEntity> SearchJob(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "job");
        public IPaged<SearchEntity> SearchMarketplace(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "marketplace");
        public IPaged<SearchEntity> SearchPage(string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "page");

        /// <summary>
        /// All in place of Text, so the type and dates alone choose the hits and each gets the same
        /// score.
        /// </summary>
        public IPaged<SearchEntity> MatchAll(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage);
        public IPaged<SearchEntity> MatchAllDocument(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "document");
        public IPaged<SearchEntity> MatchAllEmployee(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "employee");
        public IPaged<SearchEntity> MatchAllEvent(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "event");
        public IPaged<SearchEntity> MatchAllForm(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "form");
        public IPaged<SearchEntity> MatchAllJob(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "job");
        public IPaged<SearchEntity> MatchAllMarketplace(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "marketplace");
        public IPaged<SearchEntity> MatchAllPage(SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "page");

        /// <summary>
        /// The type and appId both become terms, so an appId of an application of another type
        /// yields no hits.
        /// </summary>
        public IPaged<SearchEntity> SearchAppBuilder(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "appbuilder", appId);
        public IPaged<SearchEntity> SearchBlogPost(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "blog", appId);
        public IPaged<SearchEntity> SearchCompanyStore(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "companystore", appId);
        public IPaged<SearchEntity> SearchDocument(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "document", appId);
        public IPaged<SearchEntity> SearchEvent(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "event", appId);
        public IPaged<SearchEntity> SearchForum(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "forum", appId);
        public IPaged<SearchEntity> SearchGraphicApp(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "graphicapp", appId);
        public IPaged<SearchEntity> SearchLibrary(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "library", appId);
        /// <summary>
        /// Tickets are stored under the supportdesk type.
        /// </summary>
        public IPaged<SearchEntity> SearchTicket(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "supportdesk", appId);
        public IPaged<SearchEntity> SearchTrainingCalendar(int appId, string q, SearchFilter filter, int page, int perPage) => Search(Text(q), filter, page, perPage, "trainingcalendar", appId);

        public IPaged<SearchEntity> MatchAllAppBuilder(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "appbuilder", appId);
        public IPaged<SearchEntity> MatchAllBlogPost(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "blog", appId);
        public IPaged<SearchEntity> MatchAllCompanyStore(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "companystore", appId);
        public IPaged<SearchEntity> MatchAllDocument(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "document", appId);
        public IPaged<SearchEntity> MatchAllEvent(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "event", appId);
        public IPaged<SearchEntity> MatchAllForum(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "forum", appId);
        public IPaged<SearchEntity> MatchAllGraphicApp(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "graphicapp", appId);
        public IPaged<SearchEntity> MatchAllLibrary(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "library", appId);
        public IPaged<SearchEntity> MatchAllTicket(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "supportdesk", appId);
        public IPaged<SearchEntity> MatchAllTrainingCalendar(int appId, SearchFilter filter, int page, int perPage) => Search(All, filter, page, perPage, "trainingcalendar", appId);

        /// <summary>
        /// A null filter gives null dates, and NEST drops a range with no bounds, so no date
        /// restriction applies.
        /// </summary>
        public IPaged<SearchEntity> SearchApplication(string q, int page, int perPage) => Search(Text(q), null, page, perPage, "application");
        public IPaged<SearchEntity> SearchSite(string q, int page, int perPage) => Search(Text(q), null, page, perPage, "site");
        public IPaged<SearchEntity> MatchAllApplication(int page, int perPage) => Search(All, null, page, perPage, "application");
        public IPaged<SearchEntity> MatchAllSite(int page, int perPage) => Search(All, null, page, perPage, "site");

        // The words of q in the title or the description
        protected Func<QueryContainerDescriptor<SearchEntity>, QueryContainer> Text(string q) =>
            s => s.MultiMatch(m => m.Fields(f => f.Field(e => e.Title).Field(e => e.Description)).Query(q));

        /// <summary>
        /// Matches every document; used where no text is given.
        /// </summary>
        protected QueryContainer All(QueryContainerDescriptor<SearchEntity> s) => s.MatchAll();

        // One page of the entities that match the query, of the type and application if given, changed within the filter's dates
        protected IPaged<SearchEntity> Search(Func<QueryContainerDescriptor<SearchEntity>, QueryContainer> query, SearchFilter filter, int page, int perPage, string type = null, int? appId = null)
        {
            // The + prefix makes each clause a filter. NEST leaves out a term with a null value,
            // so a null type or appId imposes nothing; the range likewise vanishes when both dates
            // are null, and one date gives an open-ended range. Both bounds are inclusive, and an
            // entity without a Timestamp fails any bounded range. Page counts from 1: page 3 with
            // perPage 20 gives From 40 and Size 20.
            var response = Client.Search<SearchEntity>(s => s
                .Query(q => query(q) && +q.Term(e => e.Type, type) && +q.Term(e => e.AppId, appId)
                    && +q.DateRange(r => r.Field(e => e.Timestamp).GreaterThanOrEquals(filter?.StartDate).LessThanOrEquals(filter?.EndDate)))
                .From((page - 1) * perPage)
                .Size(perPage));
            // A failed call throws rather than returning an empty page, keeping the Elasticsearch
            // exception as the inner one.
            if (!response.IsValid)
                throw new Exception("Elasticsearch search failed", response.OriginalException);

            // Total counts every hit of the query, not just this page, narrowed to int.
            return new PagedModels<SearchEntity>(page, perPage) { Models = response.Documents, Total = (int)response.Total };
        }
    }
}
