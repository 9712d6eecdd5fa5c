/*
 * Declares autocompletion: each method takes the text typed so far and asynchronously yields
 * suggested strings, one method per scope, from all content to a single type such as jobs, pages
 * or support desk tickets. There is no paging, date filter or application id, so a caller cannot
 * narrow suggestions to one application.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BribeRix.Services
{
    public interface ISuggestService
    {
        Task<IEnumerable<string>> SuggestAllAsync(string q);
        Task<IEnumerable<string>> SuggestAppBuilderAsync(string q);
        Task<IEnumerable<string>> SuggestApplicationAsync(string q);
        Task<IEnumerable<string>> SuggestBlogPostAsync(string q);
        Task<IEnumerable<string>> SuggestCompanyStoreAsync(string q);
        Task<IEnumerable<string>> SuggestEmployeeAsync(string q);
        Task<IEnumerable<string>> SuggestEventAsync(string q);
        Task<IEnumerable<string>> SuggestFormAsync(string q);
        Task<IEnumerable<string>> SuggestForumAsync(string q);
        Task<IEnumerable<string>> SuggestGraphicAppAsync(string q);
        Task<IEnumerable<string>> SuggestJobAsync(string q);
        Task<IEnumerable<string>> SuggestLibraryAsync(string q);
        Task<IEnumerable<string>> SuggestMarketplaceAsync(string q);
        Task<IEnumerable<string>> SuggestPageAsync(string q);
        Task<IEnumerable<string>> SuggestSiteAsync(string q);
        Task<IEnumerable<string>> SuggestSupportDeskAsync(string q);
        Task<IEnumerable<string>> SuggestTrainingCalendarAsync(string q);
    }
}
