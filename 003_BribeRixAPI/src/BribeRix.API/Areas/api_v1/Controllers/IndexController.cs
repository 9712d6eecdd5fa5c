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

    [ErrorHandlingFilter]
    [JWTAuthorizationFilter]
    [ClaimsAuthorize("role", "system")]

    #endregion

    public class IndexController : BaseController
    {
        protected ISearchIndexingService Service;

        public IndexController(ISearchIndexingService Service)
        {
            this.Service = Service;
        }

        #region Generic

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>Index all search entities</summary>
        public async Task<ActionResult> IndexAll()
        {
            var Result = await Service.BulkIndexAll();
            return APIResponse(Result);
        }

        /// <summary>Index all Entities by Site</summary>
        public async Task<ActionResult> IndexAllBySite(int id)
        {
            var Result = await Service.BulkIndexAllBySite(id);
            return APIResponse(Result);
        }

        /// <summary>Delete all Entities by Site</summary>
        public async Task<ActionResult> DeleteAllBySite(int id)
        {
            var Result = await Service.BulkDeleteAllBySite(id);
            return APIResponse(Result);
        }

        #endregion

        #region AppBuilder

        /// <summary>Delete all AppBuilder Items from the store</summary>
        public async Task<ActionResult> DeleteAllAppBuilder(int appid)
        {
            var Result = await Service.BulkDeleteAppBuilder(appid);
            return APIResponse(Result);
        }

        /// <summary>Delete archived AppBuilder Items from the store</summary>
        public async Task<ActionResult> DeleteArchivedAppBuilder(int appid)
        {
            var Result = await Service.BulkDeleteArchivedAppBuilder(appid);
            return APIResponse(Result);
        }

        /// <summary>Delete AppBuilder Item</summary>
        public async Task<ActionResult> DeleteAppBuilderItem(int appid, int id)
        {
            var Result = await Service.DeleteAppBuilderItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index AppBuilder Item</summary>
        public async Task<ActionResult> IndexAppBuilderItem(int appid, int id)
        {
            var Result = await Service.IndexAppBuilderItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index all AppBuilder Items from the store</summary>
        public async Task<ActionResult> IndexAllAppBuilder(int appid)
        {
            var Result = await Service.BulkIndexAppBuilder(appid);
            return APIResponse(Result);
        }

        /// <summary>Index archived AppBuilder Items from the store</summary>
        public async Task<ActionResult> IndexArchivedAppBuilder(int appid)
        {
            var Result = await Service.BulkIndexArchivedAppBuilder(appid);
            return APIResponse(Result);
        }

        #endregion

        #region Application

        /// <summary>Delete Application</summary>
        public async Task<ActionResult> DeleteApplication(int id)
        {
            var Result = await Service.DeleteApplication(id);
            return APIResponse(Result);
        }

        /// <summary>Index Application</summary>
        public async Task<ActionResult> IndexApplication(int id)
        {
            var Result = await Service.IndexApplication(id);
            return APIResponse(Result);
        }

        #endregion

        #region BlogPost

        /// <summary>Delete BlogPost</summary>
        public async Task<ActionResult> DeleteBlogPost(int appid, int id)
        {
            var Result = await Service.DeleteBlogPost(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete all BlogPosts of a blog from the store</summary>
        public async Task<ActionResult> DeleteBlogPosts(int appid, int id)
        {
            var Result = await Service.BulkDeleteByBlog(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index BlogPost</summary>
        public async Task<ActionResult> IndexBlogPost(int appid, int id)
        {
            var Result = await Service.IndexBlogPost(appid, id);
            return APIResponse(Result);
        }

        #endregion

        #region CompanyStore

        /// <summary>Delete CompanyStore Item</summary>
        public async Task<ActionResult> DeleteCompanyStoreItem(int appid, int id)
        {
            var Result = await Service.DeleteCompanyStoreItem(appid, id);
            return APIResponse(Result);
        }
        /// <summary>Index CompanyStore</summary>
        public async Task<ActionResult> IndexCompanyStoreItem(int appid, int id)
        {
            var Result = await Service.IndexCompanyStoreItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All CompanyStore</summary>
        public async Task<ActionResult> DeleteAllCompanyStore(int id)
        {
            var Result = await Service.BulkDeleteCompanyStore(id);
            return APIResponse(Result);
        }

        /// <summary>Index All CompanyStore</summary>
        public async Task<ActionResult> IndexAllCompanyStore(int id)
        {
            var Result = await Service.BulkIndexCompanyStore(id);
            return APIResponse(Result);
        }

        #endregion

        #region Employee

        /// <summary>Delete Employee</summary>
        public async Task<ActionResult> DeleteEmployee(int id)
        {
            var Result = await Service.DeleteEmployee(id);
            return APIResponse(Result);
        }

        /// <summary>Index Employee</summary>
        public async Task<ActionResult> IndexEmployee(int id)
        {
            var Result = await Service.IndexEmployee(id);
            return APIResponse(Result);
        }

        /// <summary>Index Employees By Department</summary>
        public async Task<ActionResult> IndexEmployeesByDepartment(int id)
        {
            var Result = await Service.BulkIndexEmployeesByDepartment(id);
            return APIResponse(Result);
        }

        /// <summary>Index Employees By Division</summary>
        public async Task<ActionResult> IndexEmployeesByDivision(int id)
        {
            var Result = await Service.BulkIndexEmployeesByDivision(id);
            return APIResponse(Result);
        }

        #endregion

        #region Event

        /// <summary>Delete EventItem</summary>
        public async Task<ActionResult> DeleteEventItem(int appid, int id)
        {
            var Result = await Service.DeleteEventItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index EventItem</summary>
        public async Task<ActionResult> IndexEventItem(int appid, int id)
        {
            var Result = await Service.IndexEventItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All Event</summary>
        public async Task<ActionResult> DeleteAllEvent(int id)
        {
            var Result = await Service.BulkDeleteEvent(id);
            return APIResponse(Result);
        }

        /// <summary>Index All Event</summary>
        public async Task<ActionResult> IndexAllEvent(int id)
        {
            var Result = await Service.BulkIndexEvent(id);
            return APIResponse(Result);
        }

        #endregion

        #region Form

        /// <summary>Delete Form</summary>
        public async Task<ActionResult> DeleteForm(int id)
        {
            var Result = await Service.DeleteForm(id);
            return APIResponse(Result);
        }

        /// <summary>Index Form</summary>
        public async Task<ActionResult> IndexForm(int id)
        {
            var Result = await Service.IndexForm(id);
            return APIResponse(Result);
        }

        #endregion

        #region Forum

        /// <summary>Delete ForumItem</summary>
        public async Task<ActionResult> DeleteForumItem(int appid, int id)
        {
            var Result = await Service.DeleteForumItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index ForumItem</summary>
        public async Task<ActionResult> IndexForumItem(int appid, int id)
        {
            var Result = await Service.IndexForumItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All Forum</summary>
        public async Task<ActionResult> DeleteAllForum(int id)
        {
            var Result = await Service.BulkDeleteForum(id);
            return APIResponse(Result);
        }

        /// <summary>Index All Forum</summary>
        public async Task<ActionResult> IndexAllForum(int id)
        {
            var Result = await Service.BulkIndexForum(id);
            return APIResponse(Result);
        }

        #endregion

        #region GraphicApp

        /// <summary>Delete GraphicApp Item</summary>
        public async Task<ActionResult> DeleteGraphicAppItem(int appid, int id)
        {
            var Result = await Service.DeleteGraphicAppItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index GraphicApp Item</summary>
        public async Task<ActionResult> IndexGraphicAppItem(int appid, int id)
        {
            var Result = await Service.IndexGraphicAppItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All GraphicApp</summary>
        public async Task<ActionResult> DeleteAllGraphicApp(int id)
        {
            var Result = await Service.BulkDeleteGraphicApp(id);
            return APIResponse(Result);
        }

        /// <summary>Index All GraphicApp</summary>
        public async Task<ActionResult> IndexAllGraphicApp(int id)
        {
            var Result = await Service.BulkIndexGraphicApp(id);
            return APIResponse(Result);
        }

        #endregion

        #region Job

        /// <summary>Delete Job</summary>
        public async Task<ActionResult> DeleteJob(int id)
        {
            var Result = await Service.DeleteJob(id);
            return APIResponse(Result);
        }

        /// <summary>Index Job</summary>
        public async Task<ActionResult> IndexJob(int id)
        {
            var Result = await Service.IndexJob(id);
            return APIResponse(Result);
        }

        /// <summary>Delete All Job</summary>
        public async Task<ActionResult> DeleteAllJob()
        {
            var Result = await Service.BulkDeleteJob();
            return APIResponse(Result);
        }

        /// <summary>Index All Job</summary>
        public async Task<ActionResult> IndexAllJob()
        {
            var Result = await Service.BulkIndexJob();
            return APIResponse(Result);
        }

        #endregion
        #region Library

        /// <summary>Delete LibraryItem</summary>
        public async Task<ActionResult> DeleteLibraryItem(int appid, int id)
        {
            var Result = await Service.DeleteLibraryItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index LibraryItem</summary>
        public async Task<ActionResult> IndexLibraryItem(int appid, int id)
        {
            var Result = await Service.IndexLibraryItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All Library</summary>
        public async Task<ActionResult> DeleteAllLibrary(int id)
        {
            var Result = await Service.BulkDeleteLibrary(id);
            return APIResponse(Result);
        }

        /// <summary>Index All Library</summary>
        public async Task<ActionResult> IndexAllLibrary(int id)
        {
            var Result = await Service.BulkIndexLibrary(id);
            return APIResponse(Result);
        }

        #endregion

        #region Marketplace

        /// <summary>Delete Marketplace Item</summary>
        public async Task<ActionResult> DeleteMarketplaceItem(int id)
        {
            var Result = await Service.DeleteMarketplaceItem(id);
            return APIResponse(Result);
        }

        /// <summary>Index Marketplace Item</summary>
        public async Task<ActionResult> IndexMarketplaceItem(int id)
        {
            var Result = await Service.IndexMarketplaceItem(id);
            return APIResponse(Result);
        }

        /// <summary>Delete All Marketplace</summary>
        public async Task<ActionResult> DeleteAllMarketplace()
        {
            var Result = await Service.BulkDeleteMarketplace();
            return APIResponse(Result);
        }

        /// <summary>Index All Marketplace</summary>
        public async Task<ActionResult> IndexAllMarketplace()
        {
            var Result = await Service.BulkIndexMarketplace();
            return APIResponse(Result);
        }

        #endregion

        #region Page

        /// <summary>Delete Page</summary>
        public async Task<ActionResult> DeletePage(int id)
        {
            var Result = await Service.DeletePage(id);
            return APIResponse(Result);
        }

        /// <summary>Index Page</summary>
        public async Task<ActionResult> IndexPage(int id)
        {
            var Result = await Service.IndexPage(id);
            return APIResponse(Result);
        }

        #endregion

        #region Site

        /// <summary>Delete Site</summary>
        public async Task<ActionResult> DeleteSite(int id)
        {
            var Result = await Service.DeleteSite(id);
            return APIResponse(Result);
        }

        /// <summary>Index Site</summary>
        public async Task<ActionResult> IndexSite(int id)
        {
            var Result = await Service.IndexSite(id);
            return APIResponse(Result);
        }

        #endregion

        #region SupportDesk

        /// <summary>Delete SupportDeskTicket Item</summary>
        public async Task<ActionResult> DeleteSupportDeskTicket(int appid, int id)
        {
            var Result = await Service.DeleteSupportDeskTicket(appid, id);
            return APIResponse(Result);
        }
        /// <summary>Index SupportDeskTicket Item</summary>
        public async Task<ActionResult> IndexSupportDeskTicket(int appid, int id)
        {
            var Result = await Service.IndexSupportDeskTicket(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All SupportDesk</summary>
        public async Task<ActionResult> DeleteAllSupportDesk(int id)
        {
            var Result = await Service.BulkDeleteSupportDesk(id);
            return APIResponse(Result);
        }

        /// <summary>Index All SupportDesk</summary>
        public async Task<ActionResult> IndexAllSupportDesk(int id)
        {
            var Result = await Service.BulkIndexSupportDesk(id);
            return APIResponse(Result);
        }

        #endregion

        #region TrainingCalendar

        /// <summary>Delete TrainingCalendarItem</summary>
        public async Task<ActionResult> DeleteTrainingCalendarItem(int appid, int id)
        {
            var Result = await Service.DeleteTrainingCalendarItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Index TrainingCalendarItem</summary>
        public async Task<ActionResult> IndexTrainingCalendarItem(int appid, int id)
        {
            var Result = await Service.IndexTrainingCalendarItem(appid, id);
            return APIResponse(Result);
        }

        /// <summary>Delete All TrainingCalendar</summary>
        public async Task<ActionResult> DeleteAllTrainingCalendar(int id)
        {
            var Result = await Service.BulkDeleteTrainingCalendar(id);
            return APIResponse(Result);
        }

        /// <summary>Index All TrainingCalendar</summary>
        public async Task<ActionResult> IndexAllTrainingCalendar(int id)
        {
            var Result = await Service.BulkIndexTrainingCalendar(id);
            return APIResponse(Result);
        }

        #endregion
    }
}
