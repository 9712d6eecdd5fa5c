/*
 * Exposes search-index maintenance as MVC actions. Every action except Index awaits exactly one
 * method of the injected ISearchIndexingService and passes the awaited result to the inherited
 * APIResponse helper, with no logic in between. The attributes on the class apply to every action,
 * so each request goes through them before any indexing or deletion starts. Actions are grouped by
 * content type, and most groups pair single-item index and delete calls with bulk variants for a
 * whole collection. The service given to the constructor is the only state the actions share, and
 * no action relies on another having run first.
 */
using BrinoTor.Core.Controllers;
using BrinoTor.Filters;
using BribeRix.Services.Indexing;
using Nest;
using Serilog;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Configuration;
using System.Web.Mvc;

namespace BribeRix.API.Areas.api_v1.Controllers
{
    #region Filters

    // These sit on the class rather than on single actions, so the filters and the role claim
    // requirement of system cover every action below, Index included. A new action added here
    // inherits them without further attributes.
    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [ClaimsAuthorize("role", "system")]

    #endregion

    public class IndexController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and read by every action. It is the only field the class
        /// keeps, so the actions hold no per-request state of their own.
        /// </summary>
        protected ISearchIndexingService Service;

        /// <summary>
        /// The parameter has the same name as the field, which is why the assignment needs this. to
        /// reach the field.
        /// </summary>
        public IndexController(ISearchIndexingService Service)
        {
            this.Service = Service;
        }

        #region Generic

        /// <summary>
        /// The only action that never touches the service.
        /// </summary>
        public ActionResult Index()
        {
            // With no arguments, View() lets MVC choose the view by the action name, Index.
            return View();
        }

        /// <summary>Index all search entities</summary>
        public async Task<ActionResult> IndexAll()
        {
            // The await finishes before APIResponse runs, so an exception from the service is not
            // caught here and leaves the action for the class-level filters.
            return APIResponse(await Service.BulkIndexAll());
        }

        /// <summary>Index all Entities by Site</summary>
        public async Task<ActionResult> IndexAllBySite(int id)
        {
            // MVC model binding fills id from the request, and it is forwarded unchanged. Nothing
            // here checks it, so zero or negative values reach the service as given.
            return APIResponse(await Service.BulkIndexAllBySite(id));
        }

        /// <summary>Delete all Entities by Site</summary>
        public async Task<ActionResult> DeleteAllBySite(int id)
        {
            // Takes the same site id as IndexAllBySite but calls the bulk delete counterpart.
            return APIResponse(await Service.BulkDeleteAllBySite(id));
        }

        #endregion

        #region AppBuilder

        /// <summary>Delete all AppBuilder Items from the store</summary>
        public async Task<ActionResult> DeleteAllAppBuilder(int appid)
        {
            // AppBuilder actions name their parameter appid rather than id, so callers must send
            // appid. If a non-nullable int parameter cannot be bound, MVC raises an error before
            // the service is called.
            return APIResponse(await Service.BulkDeleteAppBuilder(appid));
        }

        /// <summary>Delete archived AppBuilder Items from the store</summary>
        public async Task<ActionResult> DeleteArchivedAppBuilder(int appid)
        {
            // Archived items have their own service call, separate from DeleteAllAppBuilder, for
            // the same appid.
            return APIResponse(await Service.BulkDeleteArchivedAppBuilder(appid));
        }

        /// <summary>Delete AppBuilder Item</summary>
        public async Task<ActionResult> DeleteAppBuilderItem(int appid, int id)
        {
            // Item actions take two keys, appid for the owning app and id for the item. Both are
            // forwarded in that order, so swapping them would address a different pair.
            return APIResponse(await Service.DeleteAppBuilderItem(appid, id));
        }

        /// <summary>Index AppBuilder Item</summary>
        public async Task<ActionResult> IndexAppBuilderItem(int appid, int id)
        {
            // Uses the same appid and id pair as DeleteAppBuilderItem, and calls the single-item
            // index method instead of a bulk run.
            return APIResponse(await Service.IndexAppBuilderItem(appid, id));
        }

        /// <summary>Index all AppBuilder Items from the store</summary>
        public async Task<ActionResult> IndexAllAppBuilder(int appid)
        {
            // A single appid is the only argument to the bulk index call.
            return APIResponse(await Service.BulkIndexAppBuilder(appid));
        }

        /// <summary>Index archived AppBuilder Items from the store</summary>
        public async Task<ActionResult> IndexArchivedAppBuilder(int appid)
        {
            // Archived counterpart of IndexAllAppBuilder, keyed by the same appid.
            return APIResponse(await Service.BulkIndexArchivedAppBuilder(appid));
        }

        #endregion

        #region Application

        /// <summary>Delete Application</summary>
        public async Task<ActionResult> DeleteApplication(int id)
        {
            // Application actions take only id, with no appid, unlike the item-level actions
            // elsewhere.
            return APIResponse(await Service.DeleteApplication(id));
        }

        /// <summary>Index Application</summary>
        public async Task<ActionResult> IndexApplication(int id)
        {
            // Forwards the same single id as DeleteApplication.
            return APIResponse(await Service.IndexApplication(id));
        }

        #endregion

        #region BlogPost

        /// <summary>Delete BlogPost</summary>
        public async Task<ActionResult> DeleteBlogPost(int appid, int id)
        {
            // Here id identifies the post itself within the app given by appid.
            return APIResponse(await Service.DeleteBlogPost(appid, id));
        }

        /// <summary>Delete all BlogPosts of a blog from the store</summary>
        public async Task<ActionResult> DeleteBlogPosts(int appid, int id)
        {
            // Here id goes to BulkDeleteByBlog as the blog key, not a post id, even though it has
            // the same name as in DeleteBlogPost.
            return APIResponse(await Service.BulkDeleteByBlog(appid, id));
        }

        /// <summary>Index BlogPost</summary>
        public async Task<ActionResult> IndexBlogPost(int appid, int id)
        {
            // Uses the same appid and id pair as DeleteBlogPost. There is no bulk index by blog in
            // this controller.
            return APIResponse(await Service.IndexBlogPost(appid, id));
        }

        #endregion

        #region CompanyStore

        /// <summary>Delete CompanyStore Item</summary>
        public async Task<ActionResult> DeleteCompanyStoreItem(int appid, int id)
        {
            // Item-level keys are appid and id, forwarded in that order.
            return APIResponse(await Service.DeleteCompanyStoreItem(appid, id));
        }
        /// <summary>Index CompanyStore</summary>
        public async Task<ActionResult> IndexCompanyStoreItem(int appid, int id)
        {
            // Pairs with DeleteCompanyStoreItem on the same two keys.
            return APIResponse(await Service.IndexCompanyStoreItem(appid, id));
        }

        /// <summary>Delete All CompanyStore</summary>
        public async Task<ActionResult> DeleteAllCompanyStore(int id)
        {
            // Bulk CompanyStore actions take a single id, while the item actions take appid plus
            // id. The single id is the only argument to the bulk call.
            return APIResponse(await Service.BulkDeleteCompanyStore(id));
        }

        /// <summary>Index All CompanyStore</summary>
        public async Task<ActionResult> IndexAllCompanyStore(int id)
        {
            // Uses the same single id as DeleteAllCompanyStore.
            return APIResponse(await Service.BulkIndexCompanyStore(id));
        }

        #endregion

        #region Employee

        /// <summary>Delete Employee</summary>
        public async Task<ActionResult> DeleteEmployee(int id)
        {
            // Employee actions use one id, with no appid.
            return APIResponse(await Service.DeleteEmployee(id));
        }

        /// <summary>Index Employee</summary>
        public async Task<ActionResult> IndexEmployee(int id)
        {
            // Forwards the same employee id as DeleteEmployee.
            return APIResponse(await Service.IndexEmployee(id));
        }

        /// <summary>Index Employees By Department</summary>
        public async Task<ActionResult> IndexEmployeesByDepartment(int id)
        {
            // id is passed as the department key. This controller has no matching bulk delete by
            // department or division.
            return APIResponse(await Service.BulkIndexEmployeesByDepartment(id));
        }

        /// <summary>Index Employees By Division</summary>
        public async Task<ActionResult> IndexEmployeesByDivision(int id)
        {
            // Same shape as IndexEmployeesByDepartment, with id passed as the division key.
            return APIResponse(await Service.BulkIndexEmployeesByDivision(id));
        }

        #endregion

        #region Event

        /// <summary>Delete EventItem</summary>
        public async Task<ActionResult> DeleteEventItem(int appid, int id)
        {
            // Event items are addressed by appid and id in that order.
            return APIResponse(await Service.DeleteEventItem(appid, id));
        }

        /// <summary>Index EventItem</summary>
        public async Task<ActionResult> IndexEventItem(int appid, int id)
        {
            // Pairs with DeleteEventItem on the same keys.
            return APIResponse(await Service.IndexEventItem(appid, id));
        }

        /// <summary>Delete All Event</summary>
        public async Task<ActionResult> DeleteAllEvent(int id)
        {
            // The bulk form takes one id, unlike the two-key item actions above.
            return APIResponse(await Service.BulkDeleteEvent(id));
        }

        /// <summary>Index All Event</summary>
        public async Task<ActionResult> IndexAllEvent(int id)
        {
            // Uses the same single id as DeleteAllEvent.
            return APIResponse(await Service.BulkIndexEvent(id));
        }

        #endregion

        #region Form

        /// <summary>Delete Form</summary>
        public async Task<ActionResult> DeleteForm(int id)
        {
            // Forms are addressed by one id, and this group has no bulk actions.
            return APIResponse(await Service.DeleteForm(id));
        }

        /// <summary>Index Form</summary>
        public async Task<ActionResult> IndexForm(int id)
        {
            // Forwards the same form id as DeleteForm.
            return APIResponse(await Service.IndexForm(id));
        }

        #endregion

        #region Forum

        /// <summary>Delete ForumItem</summary>
        public async Task<ActionResult> DeleteForumItem(int appid, int id)
        {
            // Forum items take appid then id, matching the other app-scoped item groups.
            return APIResponse(await Service.DeleteForumItem(appid, id));
        }

        /// <summary>Index ForumItem</summary>
        public async Task<ActionResult> IndexForumItem(int appid, int id)
        {
            // Pairs with DeleteForumItem on the same keys.
            return APIResponse(await Service.IndexForumItem(appid, id));
        }

        /// <summary>Delete All Forum</summary>
        public async Task<ActionResult> DeleteAllForum(int id)
        {
            // Bulk forum deletion is keyed by a single id.
            return APIResponse(await Service.BulkDeleteForum(id));
        }

        /// <summary>Index All Forum</summary>
        public async Task<ActionResult> IndexAllForum(int id)
        {
            // Uses the same single id as DeleteAllForum.
            return APIResponse(await Service.BulkIndexForum(id));
        }

        #endregion

        #region GraphicApp

        /// <summary>Delete GraphicApp Item</summary>
        public async Task<ActionResult> DeleteGraphicAppItem(int appid, int id)
        {
            // GraphicApp items take appid then id.
            return APIResponse(await Service.DeleteGraphicAppItem(appid, id));
        }

        /// <summary>Index GraphicApp Item</summary>
        public async Task<ActionResult> IndexGraphicAppItem(int appid, int id)
        {
            // Pairs with DeleteGraphicAppItem on the same keys.
            return APIResponse(await Service.IndexGraphicAppItem(appid, id));
        }

        /// <summary>Delete All GraphicApp</summary>
        public async Task<ActionResult> DeleteAllGraphicApp(int id)
        {
            // Single-id bulk delete, following the same pattern as Forum and Event.
            return APIResponse(await Service.BulkDeleteGraphicApp(id));
        }

        /// <summary>Index All GraphicApp</summary>
        public async Task<ActionResult> IndexAllGraphicApp(int id)
        {
            // Uses the same single id as DeleteAllGraphicApp.
            return APIResponse(await Service.BulkIndexGraphicApp(id));
        }

        #endregion

        #region Job

        /// <summary>Delete Job</summary>
        public async Task<ActionResult> DeleteJob(int id)
        {
            // Job items are addressed by id alone.
            return APIResponse(await Service.DeleteJob(id));
        }

        /// <summary>Index Job</summary>
        public async Task<ActionResult> IndexJob(int id)
        {
            // Forwards the same job id as DeleteJob.
            return APIResponse(await Service.IndexJob(id));
        }

        /// <summary>Delete All Job</summary>
        public async Task<ActionResult> DeleteAllJob()
        {
            // Job bulk actions pass no key at all, so the scope is whatever BulkDeleteJob covers.
            return APIResponse(await Service.BulkDeleteJob());
        }

        /// <summary>Index All Job</summary>
        public async Task<ActionResult> IndexAllJob()
        {
            // Like DeleteAllJob, this takes no parameters, so nothing from the request narrows the
            // run.
            return APIResponse(await Service.BulkIndexJob());
        }

        #endregion
        #region Library

        /// <summary>Delete LibraryItem</summary>
        public async Task<ActionResult> DeleteLibraryItem(int appid, int id)
        {
            // Library items take appid then id.
            return APIResponse(await Service.DeleteLibraryItem(appid, id));
        }

        /// <summary>Index LibraryItem</summary>
        public async Task<ActionResult> IndexLibraryItem(int appid, int id)
        {
            // Pairs with DeleteLibraryItem on the same keys.
            return APIResponse(await Service.IndexLibraryItem(appid, id));
        }

        /// <summary>Delete All Library</summary>
        public async Task<ActionResult> DeleteAllLibrary(int id)
        {
            // Bulk library deletion is keyed by a single id.
            return APIResponse(await Service.BulkDeleteLibrary(id));
        }

        /// <summary>Index All Library</summary>
        public async Task<ActionResult> IndexAllLibrary(int id)
        {
            // Uses the same single id as DeleteAllLibrary.
            return APIResponse(await Service.BulkIndexLibrary(id));
        }

        #endregion

        #region Marketplace

        /// <summary>Delete Marketplace Item</summary>
        public async Task<ActionResult> DeleteMarketplaceItem(int id)
        {
            // Marketplace item actions take only id, unlike Library or Forum items, which also
            // need appid.
            return APIResponse(await Service.DeleteMarketplaceItem(id));
        }

        /// <summary>Index Marketplace Item</summary>
        public async Task<ActionResult> IndexMarketplaceItem(int id)
        {
            // Forwards the same marketplace id as DeleteMarketplaceItem.
            return APIResponse(await Service.IndexMarketplaceItem(id));
        }

        /// <summary>Delete All Marketplace</summary>
        public async Task<ActionResult> DeleteAllMarketplace()
        {
            // Takes no parameters, like the Job bulk actions.
            return APIResponse(await Service.BulkDeleteMarketplace());
        }

        /// <summary>Index All Marketplace</summary>
        public async Task<ActionResult> IndexAllMarketplace()
        {
            // Parameterless counterpart of DeleteAllMarketplace.
            return APIResponse(await Service.BulkIndexMarketplace());
        }

        #endregion

        #region Page

        /// <summary>Delete Page</summary>
        public async Task<ActionResult> DeletePage(int id)
        {
            // Pages are addressed by one id, and this group has no bulk actions.
            return APIResponse(await Service.DeletePage(id));
        }

        /// <summary>Index Page</summary>
        public async Task<ActionResult> IndexPage(int id)
        {
            // Forwards the same page id as DeletePage.
            return APIResponse(await Service.IndexPage(id));
        }

        #endregion

        #region Site

        /// <summary>Delete Site</summary>
        public async Task<ActionResult> DeleteSite(int id)
        {
            // Acts on the site entry by id. DeleteAllBySite in the Generic region is a separate
            // bulk call for the site's entities.
            return APIResponse(await Service.DeleteSite(id));
        }

        /// <summary>Index Site</summary>
        public async Task<ActionResult> IndexSite(int id)
        {
            // Indexes the site entry only. Its entities go through IndexAllBySite.
            return APIResponse(await Service.IndexSite(id));
        }

        #endregion

        #region SupportDesk

        /// <summary>Delete SupportDeskTicket Item</summary>
        public async Task<ActionResult> DeleteSupportDeskTicket(int appid, int id)
        {
            // Support desk tickets take appid then id.
            return APIResponse(await Service.DeleteSupportDeskTicket(appid, id));
        }
        /// <summary>Index SupportDeskTicket Item</summary>
        public async Task<ActionResult> IndexSupportDeskTicket(int appid, int id)
        {
            // Pairs with DeleteSupportDeskTicket on the same keys.
            return APIResponse(await Service.IndexSupportDeskTicket(appid, id));
        }

        /// <summary>Delete All SupportDesk</summary>
        public async Task<ActionResult> DeleteAllSupportDesk(int id)
        {
            // Bulk support desk deletion is keyed by a single id.
            return APIResponse(await Service.BulkDeleteSupportDesk(id));
        }

        /// <summary>Index All SupportDesk</summary>
        public async Task<ActionResult> IndexAllSupportDesk(int id)
        {
            // Uses the same single id as DeleteAllSupportDesk.
            return APIResponse(await Service.BulkIndexSupportDesk(id));
        }

        #endregion

        #region TrainingCalendar

        /// <summary>Delete TrainingCalendarItem</summary>
        public async Task<ActionResult> DeleteTrainingCalendarItem(int appid, int id)
        {
            // Training calendar items take appid then id, forwarded in that order.
            return APIResponse(await Service.DeleteTrainingCalendarItem(appid, id));
        }

        /// <summary>Index TrainingCalendarItem</summary>
        public async Task<ActionResult> IndexTrainingCalendarItem(int appid, int id)
        {
            // Pairs with DeleteTrainingCalendarItem on the same keys.
            return APIResponse(await Service.IndexTrainingCalendarItem(appid, id));
        }

        /// <summary>Delete All TrainingCalendar</summary>
        public async Task<ActionResult> DeleteAllTrainingCalendar(int id)
        {
            // Bulk deletion takes one id, like the other app-scoped bulk actions.
            return APIResponse(await Service.BulkDeleteTrainingCalendar(id));
        }

        /// <summary>Index All TrainingCalendar</summary>
        public async Task<ActionResult> IndexAllTrainingCalendar(int id)
        {
            // Uses the same single id as DeleteAllTrainingCalendar and, like every action here,
            // returns the awaited result through APIResponse.
            return APIResponse(await Service.BulkIndexTrainingCalendar(id));
        }

        #endregion
    }
}
