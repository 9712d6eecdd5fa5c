/*
 * Declares the write side of the search index: members that read IC content and store it as search
 * entities, and members that remove them, each answering the count of entities stored or deleted.
 * Bulk members work on everything, a site, an application, a blog, a type or a group of employees,
 * while the single members take the id of one site, page, application, person or item, with appid
 * for items of an application. A count of 0 means nothing was found, stored or deleted, while a
 * failing IC request surfaces as an exception.
 */
using System.Threading.Tasks;

namespace BribeRix.Services.Indexing
{
    /// <summary>
    /// Indexes IC content as search entities, and deletes them; each member answers how many entities it indexed or deleted.
    /// </summary>
    public interface ISearchIndexingService
    {
        /// <summary>
        /// Indexes every site with its pages, applications and non-archived items, plus every
        /// employee.
        /// </summary>
        Task<long> BulkIndexAll();
        Task<long> BulkIndexJob();
        Task<long> BulkDeleteJob();
        Task<long> BulkIndexMarketplace();
        Task<long> BulkDeleteMarketplace();
        /// <summary>
        /// The delete removes whatever carries that SiteId, which leaves employees untouched.
        /// </summary>
        Task<long> BulkIndexAllBySite(int siteId);
        Task<long> BulkDeleteAllBySite(int siteId);
        Task<long> BulkIndexAppBuilder(int appid);
        Task<long> BulkDeleteAppBuilder(int appid);
        /// <summary>
        /// Only items flagged Archived; the plain AppBuilder pair indexes the others, though its
        /// delete removes both.
        /// </summary>
        Task<long> BulkIndexArchivedAppBuilder(int appid);
        Task<long> BulkDeleteArchivedAppBuilder(int appid);
        Task<long> BulkIndexCompanyStore(int id);
        Task<long> BulkDeleteCompanyStore(int id);
        Task<long> BulkIndexEvent(int id);
        Task<long> BulkDeleteEvent(int id);
        Task<long> BulkIndexForum(int id);
        Task<long> BulkDeleteForum(int id);
        Task<long> BulkIndexGraphicApp(int id);
        Task<long> BulkDeleteGraphicApp(int id);
        Task<long> BulkIndexLibrary(int id);
        Task<long> BulkDeleteLibrary(int id);
        Task<long> BulkIndexSupportDesk(int id);
        Task<long> BulkDeleteSupportDesk(int id);
        Task<long> BulkIndexTrainingCalendar(int id);
        Task<long> BulkDeleteTrainingCalendar(int id);
        Task<long> BulkIndexEmployeesByDepartment(int departmentId);
        Task<long> BulkIndexEmployeesByDivision(int divisionId);
        Task<long> IndexApplication(int id);
        Task<long> DeleteApplication(int id);
        Task<long> IndexEmployee(int id);
        Task<long> DeleteEmployee(int id);
        Task<long> IndexForm(int id);
        Task<long> DeleteForm(int id);
        Task<long> IndexJob(int id);
        Task<long> DeleteJob(int id);
        Task<long> IndexMarketplaceItem(int id);
        Task<long> DeleteMarketplaceItem(int id);
        Task<long> IndexPage(int id);
        Task<long> DeletePage(int id);
        Task<long> IndexSite(int id);
        Task<long> DeleteSite(int id);
        /// <summary>
        /// appid picks the application to read the item from; the deletes ignore it because item
        /// documents are keyed by item id alone.
        /// </summary>
        Task<long> IndexAppBuilderItem(int appid, int id);
        Task<long> DeleteAppBuilderItem(int appid, int id);
        Task<long> IndexBlogPost(int appid, int id);
        Task<long> DeleteBlogPost(int appid, int id);
        Task<long> IndexCompanyStoreItem(int appid, int id);
        Task<long> DeleteCompanyStoreItem(int appid, int id);
        Task<long> IndexEventItem(int appid, int id);
        Task<long> DeleteEventItem(int appid, int id);
        Task<long> IndexForumItem(int appid, int id);
        Task<long> DeleteForumItem(int appid, int id);
        Task<long> IndexGraphicAppItem(int appid, int id);
        Task<long> DeleteGraphicAppItem(int appid, int id);
        Task<long> IndexLibraryItem(int appid, int id);
        Task<long> DeleteLibraryItem(int appid, int id);
        Task<long> IndexSupportDeskTicket(int appid, int id);
        Task<long> DeleteSupportDeskTicket(int appid, int id);
        Task<long> IndexTrainingCalendarItem(int appid, int id);
        Task<long> DeleteTrainingCalendarItem(int appid, int id);
        /// <summary>
        /// Removes the entities of one blog within one application, matched through their AppId and
        /// BlogId.
        /// </summary>
        Task<long> BulkDeleteByBlog(int appid, int blogId);
    }
}
