/*
 * Builds search entities from the IC API and writes them to Elasticsearch, or deletes them. The
 * public members only choose what to read: IndexSites, IndexItems and IndexItem walk sites and
 * applications through Read, which follows every page of an IC resource, convert what they find
 * with the From methods, and pass the result to Index. Document ids are a kind prefix plus the IC
 * id, such as item-42, so the id-based deletes must build the same prefix the From methods use.
 * Bulk work gathers every entity in memory and sends them in one request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BribeRix.Models;
using MivoTor.DataBridge;
using MivoTor.DataBridge.Models.IC.API;
using Nest;
using Newtonsoft.Json;
using Page = MivoTor.DataBridge.Models.IC.API.Page;

namespace BribeRix.Services.Indexing
{
    /// <summary>
    /// Reads content from the IC API (sites, their pages and applications, the applications' items, people) and indexes it in
    /// Elasticsearch as search entities; an application's AppType is the type of its items. Deletes them by id or by query.
    /// </summary>
    public class SearchIndexingService : ISearchIndexingService
    {
        /// <summary>
        /// Elasticsearch client for every write and delete.
        /// </summary>
        protected IElasticClient Client;
        /// <summary>
        /// Reads IC content; Read sends a relative first URI, so this client needs a BaseAddress.
        /// </summary>
        protected HttpClient ICClient;
        /// <summary>
        /// Builds the IC resource paths passed to Read.
        /// </summary>
        protected Endpoint ICEndpoint;

        public SearchIndexingService(IElasticClient Client, HttpClient ICClient, Endpoint ICEndpoint)
        {
            this.Client = Client;
            this.ICClient = ICClient;
            this.ICEndpoint = ICEndpoint;
        }

        /// <summary>
        /// Only the full run adds employees, since employee entities carry no SiteId and belong to
        /// no site.
        /// </summary>
        public Task<long> BulkIndexAll() => IndexSites(site => true, true);
        public Task<long> BulkIndexAllBySite(int siteId) => IndexSites(site => site.ID == siteId, false);
        /// <summary>
        /// Removes everything with that SiteId: the site, its pages, its applications and their
        /// items; employees stay since they have none.
        /// </summary>
        public Task<long> BulkDeleteAllBySite(int siteId) => Delete(q => q.Term(e => e.SiteId, siteId));

        /// <summary>
        /// Passes false, so only non-archived items are indexed; the archived variant below passes
        /// true to take only the archived ones.
        /// </summary>
        public Task<long> BulkIndexAppBuilder(int appid) => IndexItems(app => app.ID == appid, false);
        public Task<long> BulkIndexArchivedAppBuilder(int appid) => IndexItems(app => app.ID == appid, true);
        public Task<long> BulkDeleteAppBuilder(int appid) => Delete(q => q.Term(e => e.AppId, appid));
        /// <summary>
        /// Both terms must hold, so only the archived items of the application go and its current
        /// items stay indexed.
        /// </summary>
        public Task<long> BulkDeleteArchivedAppBuilder(int appid) => Delete(q => q.Term(e => e.AppId, appid) && q.Term(e => e.Archived, true));
        public Task<long> BulkDeleteByBlog(int appid, int blogId) => Delete(q => q.Term(e => e.AppId, appid) && q.Term(e => e.BlogId, blogId));
        /// <summary>
        /// The id alone picks the application, so each entity's Type comes from that application's
        /// AppType, not from the method's name.
        /// </summary>
        public Task<long> BulkIndexCompanyStore(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteCompanyStore(int id) => Delete(q => q.Term(e => e.AppId, id));
        public Task<long> BulkIndexEvent(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteEvent(int id) => Delete(q => q.Term(e => e.AppId, id));
        public Task<long> BulkIndexForum(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteForum(int id) => Delete(q => q.Term(e => e.AppId, id));
        public Task<long> BulkIndexGraphicApp(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteGraphicApp(int id) => Delete(q => q.Term(e => e.AppId, id));
        public Task<long> BulkIndexLibrary(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteLibrary(int id) => Delete(q => q.Term(e => e.AppId, id));
        public Task<long> BulkIndexSupportDesk(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteSupportDesk(int id) => Delete(q => q.Term(e => e.AppId, id));
        public Task<long> BulkIndexTrainingCalendar(int id) => IndexItems(app => app.ID == id, false);
        public Task<long> BulkDeleteTrainingCalendar(int id) => Delete(q => q.Term(e => e.AppId, id));
        /// <summary>
        /// Looks through every site's applications for those whose lowercased AppType is job, so
        /// several applications can contribute items.
        /// </summary>
        public Task<long> BulkIndexJob() => IndexItems(app => TypeOf(app) == "job", false);
        public Task<long> BulkDeleteJob() => Delete(q => q.Term(e => e.Type, "job"));
        public Task<long> BulkIndexMarketplace() => IndexItems(app => TypeOf(app) == "marketplace", false);
        public Task<long> BulkDeleteMarketplace() => Delete(q => q.Term(e => e.Type, "marketplace"));

        public Task<long> IndexAppBuilderItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        /// <summary>
        /// Item documents are keyed by item id only, so appid plays no part; two items with the
        /// same ID in different applications would share one document.
        /// </summary>
        public Task<long> DeleteAppBuilderItem(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexBlogPost(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteBlogPost(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexCompanyStoreItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteCompanyStoreItem(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexEventItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteEventItem(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexForumItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteForumItem(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexGraphicAppItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteGraphicAppItem(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexLibraryItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteLibraryItem(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexSupportDeskTicket(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteSupportDeskTicket(int appid, int id) => Delete("item-" + id);
        public Task<long> IndexTrainingCalendarItem(int appid, int id) => IndexItem(app => app.ID == appid, id);
        public Task<long> DeleteTrainingCalendarItem(int appid, int id) => Delete("item-" + id);
        /// <summary>
        /// Form, job and marketplace items are looked up in each application of that type until one
        /// yields the item.
        /// </summary>
        public Task<long> IndexForm(int id) => IndexItem(app => TypeOf(app) == "form", id);
        public Task<long> DeleteForm(int id) => Delete("item-" + id);
        public Task<long> IndexJob(int id) => IndexItem(app => TypeOf(app) == "job", id);
        public Task<long> DeleteJob(int id) => Delete("item-" + id);
        public Task<long> IndexMarketplaceItem(int id) => IndexItem(app => TypeOf(app) == "marketplace", id);
        public Task<long> DeleteMarketplaceItem(int id) => Delete("item-" + id);

        /// <summary>
        /// Reads all applications of all sites to find one; an unknown id gives null and Index
        /// returns 0.
        /// </summary>
        public async Task<long> IndexApplication(int id) => await Index((await Applications()).Where(app => app.ID == id).Select(FromApplication).FirstOrDefault());
        public Task<long> DeleteApplication(int id) => Delete("application-" + id);
        /// <summary>
        /// Takes the first site the resource returns, or null, which gives 0.
        /// </summary>
        public async Task<long> IndexSite(int id) => await Index((await Read<Site>(ICEndpoint.ICSite(id, id))).Select(FromSite).FirstOrDefault());
        public Task<long> DeleteSite(int id) => Delete("site-" + id);
        public Task<long> DeletePage(int id) => Delete("page-" + id);
        /// <summary>
        /// A person without Employee data is dropped by Employees, so such an id gives 0.
        /// </summary>
        public async Task<long> IndexEmployee(int id) => await Index((await Employees(ICEndpoint.ICPeople(id, id), employee => true)).FirstOrDefault());
        /// <summary>
        /// Reads every person and filters locally by department; the division variant below does
        /// the same by DivisionID.
        /// </summary>
        public async Task<long> BulkIndexEmployeesByDepartment(int departmentId) => await Index(await Employees(ICEndpoint.ICPeople(), employee => employee.DepartmentID == departmentId));
        public async Task<long> BulkIndexEmployeesByDivision(int divisionId) => await Index(await Employees(ICEndpoint.ICPeople(), employee => employee.DivisionID == divisionId));
        public Task<long> DeleteEmployee(int id) => Delete("employee-" + id);

        public async Task<long> IndexPage(int id)
        {
            // Tries the page id under each site in turn, one request each, and indexes the first
            // page found; the return inside the loop stops the search there.
            foreach (var site in await Read<Site>(ICEndpoint.ICSite()))
                foreach (var page in await Read<Page>(ICEndpoint.ICPage(site.ID, id, id)))
                    return await Index(FromPage(page));
            return 0;
        }

        /*=================================================================================================
         * INDEXING
         ==================================================================================================*/
        protected async Task<long> IndexSites(Func<Site, bool> inSite, bool withEmployees)
        {
            // Everything is collected before any write, so an IC failure thrown by Read ends the
            // whole run with nothing indexed.
            var entities = new List<SearchEntity>();
            foreach (var site in (await Read<Site>(ICEndpoint.ICSite())).Where(inSite))
            {
                entities.Add(FromSite(site));
                entities.AddRange((await Read<Page>(ICEndpoint.ICPage(site.ID))).Select(FromPage));
                foreach (var app in await Read<Application>(ICEndpoint.ICApplication(site.ID)))
                {
                    entities.Add(FromApplication(app));
                    // Archived items are left out of the full and per-site runs; only
                    // BulkIndexArchivedAppBuilder indexes them.
                    entities.AddRange((await Read<ContentItem>(ICEndpoint.ICItem(app.ID))).Where(item => !item.Archived).Select(item => FromItem(app, item)));
                }
            }
            if (withEmployees)
                entities.AddRange(await Employees(ICEndpoint.ICPeople(), employee => true));
            return await Index(entities);
        }

        protected async Task<long> IndexItems(Func<Application, bool> inApp, bool archived)
        {
            var entities = new List<SearchEntity>();
            foreach (var app in (await Applications()).Where(inApp))
                entities.AddRange((await Read<ContentItem>(ICEndpoint.ICItem(app.ID))).Where(item => item.Archived == archived).Select(item => FromItem(app, item)));
            return await Index(entities);
        }

        protected async Task<long> IndexItem(Func<Application, bool> inApp, int id)
        {
            // The first application whose item resource returns anything wins; with no match at
            // all the result is 0.
            foreach (var app in (await Applications()).Where(inApp))
                foreach (var item in await Read<ContentItem>(ICEndpoint.ICItem(app.ID, id, id)))
                    return await Index(FromItem(app, item));
            return 0;
        }

        protected async Task<long> Index(SearchEntity entity)
        {
            // Null stands for not found and is not sent.
            if (entity == null)
                return 0;
            var response = await Client.IndexDocumentAsync(entity);
            // Counts 1 only when Elasticsearch accepted the write.
            return response.IsValid ? 1 : 0;
        }

        protected async Task<long> Index(List<SearchEntity> entities)
        {
            // Empty input returns before calling Elasticsearch.
            if (entities.Count == 0)
                return 0;
            var response = await Client.IndexManyAsync(entities);
            // Counts the accepted items; items rejected inside the bulk response lower the count
            // without raising an exception.
            return response.Items.Count(item => item.IsValid);
        }

        /// <summary>
        /// 1 when the document existed and was deleted; any other result, such as not found, gives
        /// 0.
        /// </summary>
        protected async Task<long> Delete(string id) => (await Client.DeleteAsync<SearchEntity>(id)).Result == Result.Deleted ? 1 : 0;

        /// <summary>
        /// Returns the number of documents Elasticsearch reports as deleted by the query.
        /// </summary>
        protected async Task<long> Delete(Func<QueryContainerDescriptor<SearchEntity>, QueryContainer> query) => (await Client.DeleteByQueryAsync<SearchEntity>(d => d.Query(query))).Deleted;

        /*=================================================================================================
         * IC CONTENT
         ==================================================================================================*/
        // All pages of an IC resource (following the Link rel="next" header)
        protected async Task<List<T>> Read<T>(string resource)
        {
            // Each response body must be a JSON array of T; pages are appended in order until
            // ResponseHeader.Next finds no next link.
            var list = new List<T>();
            for (var uri = new Uri(resource, UriKind.Relative); uri != null;)
            {
                var response = await ICClient.GetAsync(uri);
                // A non-success status throws and abandons the whole read, including pages already
                // read.
                response.EnsureSuccessStatusCode();
                list.AddRange(JsonConvert.DeserializeObject<List<T>>(await response.Content.ReadAsStringAsync()));
                var next = ResponseHeader.Next(response.Headers);
                // Links after the first request are taken as absolute URIs.
                uri = next == null ? null : new Uri(next, UriKind.Absolute);
            }
            return list;
        }

        protected async Task<List<Application>> Applications()
        {
            // One Read for the site list plus one per site, repeated on every call.
            var apps = new List<Application>();
            foreach (var site in await Read<Site>(ICEndpoint.ICSite()))
                apps.AddRange(await Read<Application>(ICEndpoint.ICApplication(site.ID)));
            return apps;
        }

        protected async Task<List<SearchEntity>> Employees(string resource, Func<Employee, bool> inEmployee) =>
            (await Read<Person>(resource)).Where(person => person.Employee != null && inEmployee(person.Employee)).Select(FromPerson).ToList();

        /// <summary>
        /// Case-folds AppType so Job and job both give job; a missing AppType gives a null Type.
        /// </summary>
        protected static string TypeOf(Application app) => app.AppType?.ToLowerInvariant();

        /// <summary>
        /// Each From method prefixes the IC id with its kind, so ids of different kinds never
        /// collide: site 7 becomes site-7, page 7 page-7.
        /// </summary>
        protected static SearchEntity FromSite(Site site) => new SearchEntity
        {
            Id = "site-" + site.ID, Type = "site", SiteId = site.ID, Title = site.Title, Description = site.Description, URL = site.URL, Timestamp = site.Timestamp
        };

        protected static SearchEntity FromPage(Page page) => new SearchEntity
        {
            Id = "page-" + page.ID, Type = "page", SiteId = page.SiteId, Title = page.Title, Description = page.Description, URL = page.URL, Timestamp = page.Timestamp
        };

        protected static SearchEntity FromApplication(Application app) => new SearchEntity
        {
            Id = "application-" + app.ID, Type = "application", SiteId = app.SiteId, Title = app.Title, Description = app.Description, URL = app.URL, Timestamp = app.Timestamp
        };

        /// <summary>
        /// Carries AppId, BlogId and Archived so the term deletes by application, blog and archived
        /// flag find the item.
        /// </summary>
        protected static SearchEntity FromItem(Application app, ContentItem item) => new SearchEntity
        {
            Id = "item-" + item.ID, Type = TypeOf(app), SiteId = app.SiteId, AppId = app.ID, BlogId = item.BlogId, Archived = item.Archived,
            Title = item.Title, Description = item.Description, URL = item.URL, Timestamp = item.Timestamp
        };

        /// <summary>
        /// Employee entities have no SiteId, AppId or URL, and their Description is the employee's
        /// job title.
        /// </summary>
        protected static SearchEntity FromPerson(Person person) => new SearchEntity
        {
            Id = "employee-" + person.ID, Type = "employee", DepartmentId = person.Employee.DepartmentID, DivisionId = person.Employee.DivisionID,
            Title = person.DisplayName, Description = person.Employee.Title, Timestamp = person.Timestamp
        };
    }
}
