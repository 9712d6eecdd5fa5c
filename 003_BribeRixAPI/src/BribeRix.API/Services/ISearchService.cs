/*
 * Declares the read side of the search: each method returns one page of stored search entities as
 * an IPaged, chosen either by the words of q or by matching everything. The groups differ only by
 * scope: the whole index, one content type, one type inside one application given by appId, and
 * applications or sites, which take no date filter. Page numbers count from 1 and perPage sets
 * both the size and the offset, so page 3 with perPage 20 starts at the 41st hit.
 */
using BribeRix.Models;
using BrinoTor.Core;

namespace BribeRix.Services
{
    public interface ISearchService
    {
        /// <summary>
        /// Reports the cluster's state as an untyped object; SearchService throws when
        /// Elasticsearch gives no valid answer, so callers never get null here.
        /// </summary>
        object ClusterHealth();

        /// <summary>
        /// Text searches restricted only by the type in the name, or by none for SearchAll; a null
        /// filter or null dates put no date bound on the results.
        /// </summary>
        IPaged<SearchEntity> SearchAll(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchDocument(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchEmployee(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchEvent(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchForm(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchJob(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchMarketplace(string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchPage(string q, SearchFilter filter, int page, int perPage);

        /// <summary>
        /// The same scopes as the text searches above but without text, so every entity of the
        /// scope within the dates is a hit.
        /// </summary>
        IPaged<SearchEntity> MatchAll(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllDocument(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllEmployee(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllEvent(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllForm(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllJob(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllMarketplace(SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllPage(SearchFilter filter, int page, int perPage);

        /// <summary>
        /// appId narrows the hits to entities indexed from that application's items, and the type
        /// in the name must also equal the lowercased AppType those items were indexed with, or
        /// nothing comes back.
        /// </summary>
        IPaged<SearchEntity> SearchAppBuilder(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchBlogPost(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchCompanyStore(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchDocument(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchEvent(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchForum(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchGraphicApp(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchLibrary(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchTicket(int appId, string q, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> SearchTrainingCalendar(int appId, string q, SearchFilter filter, int page, int perPage);

        /// <summary>
        /// Every item of one application and type, within the dates.
        /// </summary>
        IPaged<SearchEntity> MatchAllAppBuilder(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllBlogPost(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllCompanyStore(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllDocument(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllEvent(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllForum(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllGraphicApp(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllLibrary(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllTicket(int appId, SearchFilter filter, int page, int perPage);
        IPaged<SearchEntity> MatchAllTrainingCalendar(int appId, SearchFilter filter, int page, int perPage);

        /// <summary>
        /// Applications and sites take no filter parameter, so dates never restrict these four
        /// searches.
        /// </summary>
        IPaged<SearchEntity> SearchApplication(string q, int page, int perPage);
        IPaged<SearchEntity> SearchSite(string q, int page, int perPage);
        IPaged<SearchEntity> MatchAllApplication(int page, int perPage);
        IPaged<SearchEntity> MatchAllSite(int page, int perPage);
    }
}
