/*
 * Copies data from the API behind Constants.ICClient into the API behind Constants.StatsClient.
 * Sites, applications, items, pages, people, departments and locations are read page by page and
 * stored as resources, blocks and content. Item, page and search events are copied in date
 * windows, and a session endpoint is posted to for each day. Execute configures both clients once,
 * then StartAsync runs UpdateSource, ProcessContent, the three event passes and ProcessSessions
 * strictly in order. Progress is kept on the stats side (block URIs and ETags, the newest stored
 * event or session), so each run resumes from there; the three dictionaries only cache resources
 * seen by this instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;
using MivoTor.DataBridge;
using MivoTor.DataBridge.Models.IC;
using MivoTor.DataBridge.Models.IC.API;
using MivoTor.DataBridge.Models.Stats;
using MivoTor.DataBridge.Models.Stats.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace MivoTor.AutomatedTask
{
    /// <summary>
    /// A run-once-per-call task. APIEndpoint is set by the first successful Configure, and the
    /// resource dictionaries only grow: nothing here clears them. A second Execute on the same
    /// instance therefore reuses both the endpoint builder and every resource tracked during
    /// earlier runs.
    /// </summary>
    public class DataBridgeTask : AutomatedTask
    {
        // Config level.
        private Endpoint APIEndpoint;

        // In-Memory resource lists for Stats Api.
        private Dictionary<string, Resource> ApplicationResources = new Dictionary<string, Resource>();
        /// <summary>
        /// ItemResources and PageResources, like ApplicationResources, are keyed by Resource.Path
        /// and written only by TrackResource. ProcessContent looks them up to decide whether an
        /// application still needs its items imported or a site still needs its pages.
        /// </summary>
        private Dictionary<string, Resource> ItemResources = new Dictionary<string, Resource>();
        private Dictionary<string, Resource> PageResources = new Dictionary<string, Resource>();

        public DataBridgeTask(string logLocation,string logFileName, string logLevel) : base(logLocation,logFileName,logLevel)
        {

        }
        /// <summary>
        /// Deserializes the Config string held by the base class and configures from it. A Config
        /// containing JSON null deserializes to null and ends in the "Task Not configured!"
        /// exception below.
        /// </summary>
        public void Configure()
        {
            Configure(JsonConvert.DeserializeObject<DataBridgeConfig>(Config));
        }

        /// <summary>
        /// Prepares both shared HTTP clients and then builds APIEndpoint from the same config.
        /// HttpClient rejects changes to Timeout and BaseAddress once it has sent a request, so
        /// this must run before anything in StartAsync. Execute ensures that by calling it while
        /// APIEndpoint is still null.
        /// </summary>
        public void Configure(DataBridgeConfig config)
        {
            if (config != null)
            {
                // Build Auth Strings.
                string icAuthString = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(config.IC.ClientName + ":" + config.IC.APIKey));
                string statsAuthString = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(config.Stats.ClientName + ":" + config.Stats.APIKey));

                // Set timeouts.
                Constants.ICClient.Timeout = TimeSpan.FromMinutes(60);
                Constants.StatsClient.Timeout = Constants.ICClient.Timeout;

                // Set Endpoints.
                Constants.ICClient.BaseAddress = new Uri(config.IC.BasePath);
                Constants.StatsClient.BaseAddress = new Uri(config.Stats.BasePath);

                // Request Headers.
                Constants.ICClient.DefaultRequestHeaders.Accept.Clear();
                Constants.ICClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                Constants.StatsClient.DefaultRequestHeaders.Accept.Clear();
                Constants.StatsClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                // No request built in this class sets Authorization itself. Every call through
                // ICClient and StatsClient relies on these default header values.
                Constants.ICClient.DefaultRequestHeaders.Add("Authorization", $"Basic {icAuthString}");
                Constants.StatsClient.DefaultRequestHeaders.Add("Authorization", $"Basic {statsAuthString}");

                Logger.Information("IC Endpoint is: {0}", Constants.ICClient.BaseAddress);
                Logger.Information("Stats Endpoint is {0}:", Constants.StatsClient.BaseAddress);

                // APIEndpoint is created only after every client setting above succeeded. If any
                // earlier step throws, it stays null and the next Execute attempts configuration
                // again.
                APIEndpoint = new Endpoint(config);

            }
            else
            {
                // Raised for a null config. When reached from Execute, it is caught and logged
                // there, so the run ends before either API is contacted.
                throw new Exception("Task Not configured!");
            }
        }


        /// <summary>
        /// Entry point for one run. Config is re-read each time, but configuration happens only
        /// while APIEndpoint is null; then the thread blocks on StartAsync. Any failure, including
        /// the AggregateException that Wait wraps around a failed step, is logged and not rethrown.
        /// Whatever earlier steps already wrote to the stats side stays there, and the next run
        /// resumes from it.
        /// </summary>
        public override void Execute()
        {
            try
            {
                Logger.Information("Begin DataBridgeTask Execute!");
                // Paired with the finally block, so IsActive reports true only while a run is in
                // progress, whether the run ends normally or by exception.
                Active = true;
                // Parsed on every call but used only for the first configuration. Later edits to
                // Config are not applied to an instance whose APIEndpoint is already set.
                DataBridgeConfig _config = JsonConvert.DeserializeObject<DataBridgeConfig>(Config);

                if (APIEndpoint == null)
                {
                    Configure(_config);
                }

                // Run the main body.
                StartAsync().Wait();
            }
            catch (Exception ex)
            {
                // ex.ToString() includes inner exceptions, so the message from whichever HTTP step
                // failed inside StartAsync reaches the log even though Wait wrapped it.
                Logger.Error(ex, ex.ToString());
            }
            finally
            {
                Active = false;
                Logger.Information("End DataBridgeTask Execute!");
            }
        }

        public override bool IsActive()
        {
            return Active;
        }

        /// <summary>
        /// Each stage awaits the previous one, and the first exception stops all later stages.
        /// UpdateSource runs before content is synced, ProcessContent creates or refreshes
        /// resources, and each event pass resumes from the newest event already stored. Sessions
        /// come last, starting from the end of the newest stored session. The dates returned by the
        /// event passes are discarded.
        /// </summary>
        public async Task StartAsync()
        {
            // Update Source State.
            await UpdateSource();

            await ProcessContent();

            await ProcessItemEvents();
            await ProcessPageEvents();
            await ProcessSearchEvents();

            // The session start must be known before ProcessSessions runs, because it decides the
            // first day posted.
            var sessionDateTime = await LastSessionDate();
            await ProcessSessions(sessionDateTime);
        }

        /// <summary>
        /// Returns the EndDate of the session found by FetchLastSession, converted to local time.
        /// If that session has no EndDate, including when none is stored, the result is three years
        /// before now, and ProcessSessions then posts one request for every day from then up to
        /// today.
        /// </summary>
        public async Task<DateTime> LastSessionDate()
        {
            var lastSession = await FetchLastSession();
           
            DateTime sessionDateTime;

            // ToLocalTime assumes an Unspecified value is UTC and leaves a Local value unchanged,
            // so the Kind of the stored EndDate decides whether it shifts.
            if (lastSession.EndDate.HasValue)
                sessionDateTime = lastSession.EndDate.Value.ToLocalTime();
            else
                sessionDateTime = DateTime.Now.AddYears(-3);
         
            return sessionDateTime;

        }

        /// <summary>
        /// Keeps stored content in step with its source. An empty resource list on the stats side
        /// counts as a first run: a full import runs and the method returns without checking
        /// anything for changes. Otherwise, locations are re-imported, every stored resource is
        /// tracked, and each resource of a handled type goes through UpdateResource. UpdateResource
        /// gets one callback that posts changed content and one that continues the import past a
        /// full final block.
        /// </summary>
        public async Task ProcessContent()
        {
            Logger.Information("Begin ProcessContent");
            IList<Resource> resources = await FetchStatsResources();

            // Zero stored resources is the only trigger for the full import. AddSites cascades to
            // every site's applications, their items, and the site's pages; departments, locations
            // and people are imported separately after it.
            if (resources.Count() < 1)
            {
                // No Stats Endpoints setup. First time running through. Do import setting up values as applicable.
                await AddSites();
                await AddDepartments();
                await AddLocations();
                await AddPeople();
                Logger.Information("End ProcessContent");
                // Resources created by the import are not re-checked in this run. The next run's
                // FetchStatsResources finds them and takes the normal path below.
                return;  // Exit after setting up stats endpoints. Start fresh next round.
            }


            // Always update these Endpoints.
            await AddLocations();

            // Track and Pair Resources
            foreach(Resource resource in resources)
            {
                // Every resource is tracked before any is processed. The site and application
                // callbacks can then see all stored application, item and page resources, not only
                // those earlier in the list.
                TrackResource(resource);
            }

            // Process Content Changes.
            foreach (Resource resource in resources)
            {
                // Dispatch on the stored Type string. "location" and any other type have no case
                // and are skipped; locations were already re-imported above.
                switch (resource.Type)
                {
                    case "site":
                        // For a site resource, each changed block is re-posted as site content.
                        // Any site in it whose application or page resource is not tracked gets
                        // those imported now. The continuation restarts AddSites at the ID after
                        // the last site seen and ignores the parent ID.
                        await UpdateResource<MivoTor.DataBridge.Models.IC.API.Site>(resource,
                            // Add Content to stats api.
                            async (block, sites) =>
                            {
                                var updates = StatsContent.Site(sites);
                                await AddContent(block.ResourceID, block.ID, updates);

                                // Add New Pages: Only need application if there's an item.
                                foreach (MivoTor.DataBridge.Models.IC.API.Site site in sites)
                                {
                                    // TrackResource keys resources by Path, and AddApplications
                                    // creates its resource with path
                                    // APIEndpoint.ICApplication(siteId). A missing key therefore
                                    // means this site has no application resource known to this
                                    // instance.
                                    if (!ApplicationResources.Keys.Contains(APIEndpoint.ICApplication(site.ID)))
                                    {
                                        await AddApplications(site.ID);
                                    }
                                    // The same check for pages. AddPages creates no resource for a
                                    // site that has no pages, so such a site is looked up and
                                    // re-imported each time its block changes.
                                    if (!PageResources.Keys.Contains(APIEndpoint.ICPage(site.ID)))
                                    {
                                        await AddPages(site.ID);
                                    }
                                }
                            },
                            // Add New Resources for next batch of data.
                            async (siteId, id) => { await AddSites(id); }
                        );
                        break;

                    case "application":
                        // The same pattern one level down. Applications whose item resource is not
                        // tracked get AddItems. A full final block continues AddApplications for
                        // the parent site, using the ParentID of the last application as the site
                        // ID.
                        await UpdateResource<MivoTor.DataBridge.Models.IC.API.Application>(resource,
                            // Add Content to stats api.
                            async (block, applications) =>
                            {
                                var updates = StatsContent.Application(applications);
                                await AddContent(block.ResourceID, block.ID, updates);

                                // Add New Items for applications not yet tracked.
                                foreach (MivoTor.DataBridge.Models.IC.API.Application application in applications)
                                {
                                    // The key matches the path AddItems passes to AddResource,
                                    // APIEndpoint.ICItem(applicationId), so an application with a
                                    // stored item resource is not imported again.
                                    if (!ItemResources.Keys.Contains(APIEndpoint.ICItem(application.ID)))
                                    {
                                        await AddItems(application.ID);
                                    }
                                }
                            },
                            // Add New Resources for next batch of data.
                            async (siteId, id) => { await AddApplications(siteId, id); }
                        );
                        break;

                    case "item":
                        // Items have no children, so the content callback only posts. The
                        // continuation receives the last item's ParentID as the application ID,
                        // which AddItems needs to build its path.
                        await UpdateResource<MivoTor.DataBridge.Models.IC.API.Item>(resource,
                            // Add Content to stats api.
                            async (block, items) =>
                            {
                                var updates = StatsContent.Item(items);
                                await AddContent(block.ResourceID, block.ID, updates);
                            },
                            // Add New Resources for next batch of data.
                            async (applicationId, id) => { await AddItems(applicationId, id); }
                        );
                        break;

                    case "page":
                        // Pages likewise only post content. Their continuation receives the last
                        // page's ParentID as the site ID for AddPages.
                        await UpdateResource<MivoTor.DataBridge.Models.IC.API.Page>(resource,
                             // Add Content to stats api.
                             async (block, pages) =>
                             {
                                 var updates = StatsContent.Page(pages);
                                 await AddContent(block.ResourceID, block.ID, updates);
                             },
                             // Add New Resources for next batch of data.
                             async (siteId, id) => { await AddPages(siteId, id); }
                         );
                        break;

                    case "person":
                        // People, and departments below, are top-level lists. Their continuation
                        // ignores the parent ID and restarts the import at lastId + 1.
                        await UpdateResource<MivoTor.DataBridge.Models.IC.API.Person>(resource,
                              // Add Content to stats api.
                              async (block, people) =>
                              {
                                  var updates = StatsContent.People(people);
                                  await AddContent(block.ResourceID, block.ID, updates);
                              },
                              // Add New Resources for next batch of data.
                              async (parentId, id) => { await AddPeople(id); }
                          );
                        break;

                    case "department":
                        await UpdateResource<MivoTor.DataBridge.Models.IC.API.Department>(resource,
                              // Add Content to stats api.
                              async (block, departments) =>
                              {
                                  var updates = StatsContent.Department(departments);
                                  await AddContent(block.ResourceID, block.ID, updates);
                              },
                              // Add New Resources for next batch of data.
                              async (parentId, id) => { await AddDepartments(id); }
                          );
                        break;
                }
            }
            Logger.Information("End ProcessContent");
        }

        /// <summary>
        /// Copies item events from APIEndpoint.ICItemEvent() to the stats side in date windows of
        /// at most 30 days. It starts from the newest item event already stored, or 15 years back
        /// when none has a date. Each window is paged through its Next links. When the links run
        /// out and the window's end is still in the past, the window slides forward 30 days and
        /// paging restarts from the first page. Returns the start date in effect before any window
        /// moved.
        /// </summary>
        public async Task<DateTime> ProcessItemEvents()
        {
            Logger.Information("Begin ProcessItemEvents");
            Uri icEndpoint = APIEndpoint.ICItemEvent();
            Uri statsEndpoint = APIEndpoint.StatsItemEvent();

            // Defaults for a store with no dated events: from 15 years ago to one day ahead of
            // now, so events from today fall inside the window.
            DateTime lastEventDate = DateTime.Now.AddYears(-15);
            DateTime endDate = DateTime.Now.AddDays(1);

            // To figure out when the last sync was last run.
            var lastItemEvent = await FetchLastItemEvent();
            // A stored EventDate replaces the 15-year default. Events newer than it are then
            // requested; whether the event at exactly that time is returned again depends on how
            // the server reads If-Modified-Since.
            if (lastItemEvent.EventDate.HasValue)
                lastEventDate = lastItemEvent.EventDate.Value;

            // The starting point is captured here because lastEventDate is reassigned each time
            // the window slides.
            DateTime returnDate = lastEventDate;

            // End Date is at most 30 days from start date.
            if (DateTime.Compare(lastEventDate.AddDays(30),endDate) < 0)
            {
                // The window is capped at 30 days. If the newest stored event is 100 days old,
                // start + 30 is 70 days ago, which is earlier than tomorrow, so the window runs
                // from 100 to 70 days ago. If it is 10 days old, start + 30 is 20 days ahead, so
                // endDate stays at tomorrow.
                endDate = lastEventDate.AddDays(30);
            }

            // Each pass either follows a Next link inside the current window or restarts at the
            // first page of the next window. The loop ends only when a window with no further Next
            // link does not end before now.
            do
            {
                var request = new HttpRequestMessage()
                {
                    RequestUri = icEndpoint
                };
                // The window goes out as HTTP-date headers, and every page of a window, including
                // those reached through Next links, repeats them. The "r" format does not convert
                // to UTC: it prints the DateTime's own clock time labelled GMT.
                request.Headers.Add("If-Modified-Since", lastEventDate.ToString("r"));
                request.Headers.Add("X-Modified-Before", endDate.ToString("r"));
                // A relative icEndpoint is resolved against ICClient's BaseAddress; Next links are
                // made absolute below.
                var response = await Constants.ICClient.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    ItemEvent[] itemEvents = new ItemEvent[] { new ItemEvent() };
                    // An anonymous type cannot be named, so a one-element array fixes the List's
                    // element type, and RemoveAt(0) leaves it empty. The objects added later must
                    // use the same property names, types and order, or that Add will not compile.
                    var outgoing = new[] { new { ItemID = 0, AppID = 0,PersonID = 0, EventDate = "", Type = "" } }.ToList();
                    outgoing.RemoveAt(0);

                    // Get the next URI in pagination.
                    string responseString = await response.Content.ReadAsStringAsync();
                    itemEvents = JArray.Parse(responseString).ToObject<ItemEvent[]>();
                    // ResponseHeader.Next supplies the following page of this window. Clearing
                    // icEndpoint first means a missing link ends paging for the window, unless the
                    // window-slide step below restarts it.
                    string nextEndpoint = ResponseHeader.Next(response.Headers);
                    icEndpoint = null;
                    if (nextEndpoint != null)
                    {
                        icEndpoint = new Uri(nextEndpoint, UriKind.Absolute);
                    }

                    if (itemEvents != null && itemEvents.Count() > 0)
                    {
                        foreach (var icevent in itemEvents)
                        {
                            // An event with PersonID 0 is skipped, so a page whose events all lack
                            // a person posts nothing.
                            if (icevent.PersonID == 0)
                            {
                                // Exclude events that don't have a person attached. Empty Events.
                                continue;
                            }
                            // Timestamp is sent through its default ToString, so its text follows
                            // the current culture's date format.
                            outgoing.Add(new { ItemID = icevent.ItemID, AppID = icevent.AppID, PersonID = icevent.PersonID, EventDate = icevent.Timestamp.ToString(), Type = icevent.Type });
                        }
                    }
                    // Sync All Events and get a response.
                    if (outgoing.Count() > 0)
                    {
                        // An empty outgoing list skips the post entirely, so an empty array is
                        // never sent.
                        var statsRequest = new StatsRequest();
                        var jsonContent = JsonConvert.SerializeObject(outgoing);
                        var content = new System.Net.Http.StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
                        var method = new System.Net.Http.HttpMethod("POST");

                        Logger.Debug("ProcessItemEvents Endpoint: " + statsEndpoint.ToString());
                        Logger.Debug("ProcessItemEvents Data: " + jsonContent);

                        // One post per fetched page, so events reach the stats side in page-sized
                        // batches. A failed post throws and abandons the rest of the pass. The
                        // next run starts again from whatever FetchLastItemEvent then reports as
                        // newest.
                        response = await statsRequest.Async(statsEndpoint, method, content);
                        Logger.Debug("ProcessItemEvents Response: " + await response.Content.ReadAsStringAsync());

                        // Events from earlier pages stay posted when this throws. Only the current
                        // page and everything after it are left for the next run.
                        if (!response.IsSuccessStatusCode)
                        {
                            string message = await response.Content.ReadAsStringAsync();
                            throw new System.Exception("ProcessItemEvents Error processing " + statsEndpoint.ToString() + " : " + message);
                        }
                    }

                    // In the EventAPI, if there are no next links, It goes up to current time.
                    if (icEndpoint == null && DateTime.Compare(endDate,DateTime.Now) < 0)
                    {
                        // We got to the last page. Adjust time range and reset URL.
                        lastEventDate = endDate;
                        // The old end becomes the new start: a window of 100 to 70 days ago is
                        // followed by 70 to 40 days ago. The new end may pass now by up to 30
                        // days; once endDate is not earlier than now, a missing Next link ends the
                        // loop.
                        endDate = lastEventDate.AddDays(30);
                        icEndpoint = APIEndpoint.ICItemEvent();
                    }
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    // icEndpoint still names the request that failed here, because it is cleared
                    // only after a successful response.
                    throw new System.Exception("ProcessItemEvents Error processing " + icEndpoint.ToString() + " : " + message);
                }

            } while (icEndpoint != null);

            Logger.Information("End ProcessItemEvents");

            // This is the start date taken from FetchLastItemEvent (or the 15-year default), not
            // where the last window ended.
            return returnDate;

        }

        /// <summary>
        /// The same windowed paging as ProcessItemEvents, applied to search events. Events without
        /// a person are dropped, and so are events whose Criteria is exactly the empty string; a
        /// null Criteria still passes that test. Clicked records whether the event carried an
        /// ItemID. Unlike the item and page passes, this returns lastEventDate after the loop,
        /// which is the start of the last window read.
        /// </summary>
        public async Task<DateTime> ProcessSearchEvents()
        {
            Logger.Information("Begin ProcessSearchEvents");
            Uri icEndpoint = APIEndpoint.ICSearchEvent();
            Uri statsEndpoint = APIEndpoint.StatsSearchEvent();

            // The same 15-years-back and one-day-ahead defaults, replaced below by the newest
            // stored search event's date when it has one.
            DateTime lastEventDate = DateTime.Now.AddYears(-15);
            DateTime endDate = DateTime.Now.AddDays(1);

            // To figure out when the last sync was last run.
            var lastSearchEvent = await FetchLastSearchEvent();
            if (lastSearchEvent.EventDate.HasValue)
                lastEventDate = lastSearchEvent.EventDate.Value;

            // End Date is at most 30 days from start date.
            if (DateTime.Compare(lastEventDate.AddDays(30), endDate) < 0)
            {
                endDate = lastEventDate.AddDays(30);
            }

            do
            {
                var request = new HttpRequestMessage()
                {
                    RequestUri = icEndpoint
                };
                request.Headers.Add("If-Modified-Since", lastEventDate.ToString("r"));
                request.Headers.Add("X-Modified-Before", endDate.ToString("r"));
                var response = await Constants.ICClient.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    SearchEvent[] searchEvents = new SearchEvent[] { new SearchEvent() };
                    var outgoing = new[] { new { PersonID = 0, EventDate = "", Criteria = "", Clicked = false } }.ToList();
                    outgoing.RemoveAt(0);

                    // Get the next URI in pagination.
                    string responseString = await response.Content.ReadAsStringAsync();
                    // A JSON array body is required; JArray.Parse throws on an object or empty
                    // body, and the exception ends the run.
                    searchEvents = JArray.Parse(responseString).ToObject<SearchEvent[]>();
                    string nextEndpoint = ResponseHeader.Next(response.Headers);
                    icEndpoint = null;
                    if (nextEndpoint != null)
                    {
                        icEndpoint = new Uri(nextEndpoint, UriKind.Absolute);
                    }

                    if (searchEvents != null && searchEvents.Count() > 0)
                    {
                        foreach (var searchEvent in searchEvents)
                        {
                            if (searchEvent.PersonID == 0)
                            {
                                // Exclude events that don't have a person attached. Empty Events.
                                continue;
                            }
                            // Searches with empty criteria are not sent, and neither is any page
                            // where every search was filtered out.
                            if (searchEvent.Criteria != "")
                            {
                                // Clicked is true exactly when ItemID has a value, so the stats
                                // side receives a boolean rather than the item itself.
                                outgoing.Add(new { PersonID = searchEvent.PersonID, EventDate = searchEvent.Timestamp.ToString(), Criteria = searchEvent.Criteria, Clicked = searchEvent.ItemID.HasValue });
                            }
                        }
                    }
                    // Sync All Events and get a response.
                    if (outgoing.Count() > 0)
                    {
                        var statsRequest = new StatsRequest();
                        var jsonContent = JsonConvert.SerializeObject(outgoing);
                        var content = new System.Net.Http.StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
                        var method = new System.Net.Http.HttpMethod("POST");

                        Logger.Debug("ProcessSearchEvents Endpoint: " + statsEndpoint.ToString());
                        Logger.Debug("ProcessSearchEvents Data: " + jsonContent);

                        response = await statsRequest.Async(statsEndpoint, method, content);
                        Logger.Debug("ProcessSearchEvents Response: " + await response.Content.ReadAsStringAsync());

                        if (!response.IsSuccessStatusCode)
                        {
                            string message = await response.Content.ReadAsStringAsync();
                            throw new System.Exception("ProcessSearchEvents Error processing " + statsEndpoint.ToString() + " : " + message);
                        }
                    }

                    // In the EventAPI, if there are no next links, It goes up to current time.
                    if (icEndpoint == null && DateTime.Compare(endDate, DateTime.Now) < 0)
                    {
                        // We got to the last page. Adjust time range and reset URL.
                        lastEventDate = endDate;
                        // The same window slide as for item events, restarting at the first
                        // search-event page with the new 30-day range.
                        endDate = lastEventDate.AddDays(30);
                        icEndpoint = APIEndpoint.ICSearchEvent();
                    }
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("ProcessSearchEvents Error processing " + icEndpoint.ToString() + " : " + message);
                }

            } while (icEndpoint != null);

            Logger.Information("End ProcessSearchEvents");

            // lastEventDate has been advanced once per completed window, so this is the start of
            // the final window rather than the original starting point.
            return lastEventDate;
        }

        /// <summary>
        /// Page-event counterpart of ProcessItemEvents, with the same 30-day windows, paging,
        /// person filter and per-page posting. Each event's ID goes out as PageID. Returns the
        /// starting date from FetchLastPageEvent or the 15-year default.
        /// </summary>
        public async Task<DateTime> ProcessPageEvents()
        {
            Logger.Information("Begin ProcessPageEvents");
            Uri icEndpoint = APIEndpoint.ICPageEvent();
            Uri statsEndpoint = APIEndpoint.StatsPageEvent();

            DateTime lastEventDate = DateTime.Now.AddYears(-15);
            DateTime endDate = DateTime.Now.AddDays(1);
            
            var lastPageEvent = await FetchLastPageEvent();
            if (lastPageEvent.EventDate.HasValue)
                lastEventDate = lastPageEvent.EventDate.Value;

            // Captured before the loop, as in ProcessItemEvents, because lastEventDate moves with
            // each window slide.
            DateTime returnDate = lastEventDate;

            // End Date is at most 30 days from start date.
            if (DateTime.Compare(lastEventDate.AddDays(30), endDate) < 0)
            {
                endDate = lastEventDate.AddDays(30);
            }

            do
            {
                var request = new HttpRequestMessage()
                {
                    RequestUri = icEndpoint
                };
                request.Headers.Add("If-Modified-Since", lastEventDate.ToString("r"));
                request.Headers.Add("X-Modified-Before", endDate.ToString("r"));
                var response = await Constants.ICClient.SendAsync(request);
                if (response.IsSuccessStatusCode)
                {
                    PageEvent[] pageEvents = new PageEvent[] { new PageEvent() };
                    var outgoing = new[] { new { PageID = 0, PersonID = 0, EventDate = "", Type = "" } }.ToList();
                    outgoing.RemoveAt(0);

                    // Get the next URI in pagination.
                    string responseString = await response.Content.ReadAsStringAsync();
                    pageEvents = JArray.Parse(responseString).ToObject<PageEvent[]>();
                    string nextEndpoint = ResponseHeader.Next(response.Headers);
                    icEndpoint = null;
                    if (nextEndpoint != null)
                    {
                        icEndpoint = new Uri(nextEndpoint, UriKind.Absolute);
                    }

                    if (pageEvents != null && pageEvents.Count() > 0)
                    {
                        foreach (var pageEvent in pageEvents)
                        {
                            if (pageEvent.PersonID == 0)
                            {
                                // Exclude events that don't have a person attached. Empty Events.
                                continue;
                            }
                            // The event's ID field is renamed PageID in the posted object, and its
                            // Type is passed through unchanged.
                            outgoing.Add(new { PageID = pageEvent.ID, PersonID = pageEvent.PersonID, EventDate = pageEvent.Timestamp.ToString(), Type = pageEvent.Type });
                        }
                    }
                    // Sync All Events and get a response.
                    if (outgoing.Count() > 0)
                    {
                        var statsRequest = new StatsRequest();
                        var jsonContent = JsonConvert.SerializeObject(outgoing);
                        var content = new System.Net.Http.StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
                        var method = new System.Net.Http.HttpMethod("POST");

                        Logger.Debug("ProcessPageEvents Endpoint: " + statsEndpoint.ToString());
                        Logger.Debug("ProcessPageEvents Data: " + jsonContent);

                        response = await statsRequest.Async(statsEndpoint, method, content);
                        Logger.Debug("ProcessPageEvents Response: " + await response.Content.ReadAsStringAsync());

                        if (!response.IsSuccessStatusCode)
                        {
                            string message = await response.Content.ReadAsStringAsync();
                            throw new System.Exception("ProcessPageEvents Error processing " + statsEndpoint.ToString() + " : " + message);
                        }
                    }

                    // In the EventAPI, if there are no next links, It goes up to current time.
                    if (icEndpoint == null && DateTime.Compare(endDate, DateTime.Now) < 0)
                    {
                        // We got to the last page. Adjust time range and reset URL.
                        lastEventDate = endDate;
                        endDate = lastEventDate.AddDays(30);
                        icEndpoint = APIEndpoint.ICPageEvent();
                    }
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("ProcessPageEvents Error processing " + icEndpoint.ToString() + " : " + message);
                }

            } while (icEndpoint != null);

            Logger.Information("End ProcessPageEvents");

            // Like ProcessItemEvents, this returns where the pass began, not where it ended.
            return returnDate;
        }

        /// <summary>
        /// Posts an empty JSON object to the stats session endpoint for each day from sessionStart
        /// through today, one request at a time. The first failure stops the loop with an
        /// exception, leaving later days for the next run.
        /// </summary>
        public async Task ProcessSessions(DateTime sessionStart)
        {
            Logger.Information("Begin ProcessSessions");

            // Formatting with ToString and parsing back drops sub-second precision and the Kind.
            // ToUniversalTime then treats the parsed value as local time.
            DateTime startDate = DateTime.Parse(sessionStart.ToString()).ToUniversalTime();
            // Today's local midnight expressed in UTC, so the range ends at the start of the
            // current day.
            DateTime lastDate = DateTime.Parse(DateTime.Now.ToShortDateString()).ToUniversalTime();
            // Days counts whole days, truncated toward zero, and the loop includes the end. With
            // startDate 2 days 6 hours before lastDate, Days is 2 and d = 0, 1, 2 are posted. With
            // startDate later today, the span is negative but above minus one day, Days is 0, and
            // one request is still sent.
            TimeSpan date = lastDate - startDate;

            // Grab All Days of Sessions, including the last day.
            for(var d=0;d <= date.Days; d++)
            {
                // Each day's point keeps startDate's time of day: a start at 14:30 UTC gives 14:30
                // on every following day.
                Uri endpoint = APIEndpoint.StatsSession(startDate.AddDays(d));
                var statsRequest = new StatsRequest();
                // The body is always "{}": the day being processed travels in the endpoint URI
                // alone.
                var content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(new { }), System.Text.Encoding.UTF8, "application/json");
                var method = new System.Net.Http.HttpMethod("POST");

                var response = await statsRequest.Async(endpoint, method, content);

                if (!response.IsSuccessStatusCode)
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("ProcessSessions Error processing " + endpoint.ToString() + " : " + message);
                }

                Logger.Information("ProcessSessions at " + startDate.AddDays(d).ToString() + " - OK");
            }
            Logger.Information("End ProcessSessions");
        }
   
        /// <summary>
        /// Reads the settings document from APIEndpoint.ICSetting() and stores it, unparsed, as the
        /// Config of every stats source whose ClientName equals the literal "_ic_stats". Each
        /// matching source is sent back with PUT. A failed read of either the settings or the
        /// source list throws before anything is written; if no source matches, nothing is written.
        /// </summary>
        public async Task UpdateSource()
        {
            Logger.Information("Begin UpdateSource");

            var sourceUri = APIEndpoint.StatsSource().ToString();

            // The settings are fetched first. If this request fails, the stats source list is
            // never requested.
            HttpResponseMessage icResponse = await Constants.ICClient.GetAsync(APIEndpoint.ICSetting());
            if (icResponse.IsSuccessStatusCode)
            {
                // Kept as the raw response text and assigned to Config verbatim, so whatever
                // format the settings endpoint returns is what the stats side stores.
                string settings = await icResponse.Content.ReadAsStringAsync();
                HttpResponseMessage response = await Constants.StatsClient.GetAsync(sourceUri);
                
                if (response.IsSuccessStatusCode)
                {
                    string responseString = await response.Content.ReadAsStringAsync();
                    // The source list must be a JSON array; each element is compared below and may
                    // be rewritten.
                    MivoTor.DataBridge.Models.Stats.API.Source[] sources = JArray.Parse(responseString).ToObject<MivoTor.DataBridge.Models.Stats.API.Source[]>();
                    foreach (MivoTor.DataBridge.Models.Stats.API.Source source in sources)
                    {
                        if (source.ClientName == "_ic_stats")
                        {
                            source.Config = settings;
                            // Each matching source is sent back to the same StatsSource URI. Its
                            // serialized body carries the source's own fields, with Config
                            // replaced by the settings.
                            var sourceChange = APIEndpoint.StatsSource();
                            var putContent = new System.Net.Http.StringContent(JsonConvert.SerializeObject(source), System.Text.Encoding.UTF8, "application/json");
                            var method = new System.Net.Http.HttpMethod("PUT");
                            var statsRequest = new StatsRequest();

                            response = await statsRequest.Async(sourceChange, method, putContent);

                            if (!response.IsSuccessStatusCode)
                            {
                                string message = await response.Content.ReadAsStringAsync();
                                throw new System.Exception("UpdateSource Error processing " + sourceChange.ToString() + " : " + message);
                            }

                        }
                    }
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("UpdateSource Error processing " + sourceUri + " : " + message);

                }
            }
            else
            {
                string message = await icResponse.Content.ReadAsStringAsync();
                throw new System.Exception("UpdateSource Error processing " + APIEndpoint.ICSetting() + " : " + message);
            }
            Logger.Information("End UpdateSource");
        }

        /// <summary>
        /// Re-reads one stored resource block by block with conditional GETs; the model type IC
        /// must implement IAPIModel, which supplies the ID and ParentID read below. All blocks but
        /// the last are closed ranges. A changed one (new ETag) goes through process and gets its
        /// new ETag saved, 304 means unchanged, and 410 marks the whole resource Gone and stops
        /// checking the remaining closed blocks. The last block is the open end. It is always
        /// handled after the loop, and when it comes back full its URI is closed at its last ID and
        /// next imports from lastId + 1.
        /// </summary>
        private async Task UpdateResource<IC>(Resource resource, Func<ResourceBlock,IC[],Task> process, Func<int,int,Task> next) where IC : MivoTor.DataBridge.Models.IAPIModel
        {

            var statsRequest = new StatsRequest();
            // Blocks come in the order the stats side lists them, and the last one is treated as
            // the open-ended block. If the resource has no blocks, Last() throws
            // InvalidOperationException and the rest of ProcessContent is abandoned.
            IList<ResourceBlock> blocks = await FetchStatsResourceBlocks(resource.ID);
            ResourceBlock final = blocks.Last();
            // Taking the final block out of the list leaves only closed blocks for the loop; the
            // final block gets its own handling further down.
            blocks.Remove(final);

            foreach (ResourceBlock block in blocks)
            {
                // Block URIs are stored relative, so ICClient resolves them against its
                // BaseAddress.
                var request = new HttpRequestMessage()
                {
                    RequestUri = new Uri(block.URI, UriKind.Relative)
                };
                // Sending the stored ETag lets the server answer 304 Not Modified for an unchanged
                // block, in which case nothing is parsed or posted.
                request.Headers.Add("If-None-Match", block.ETag);

                var response = await Constants.ICClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    string responseString = await response.Content.ReadAsStringAsync();
                    // The body must be a JSON array of IC models. An empty array still goes
                    // through process and still has its ETag saved.
                    IC[] content = JArray.Parse(responseString).ToObject<IC[]>();
                    int lastId = content.Count() > 0 ? content.Last().ID : 0;
                    int parentId = content.Count() > 0 ? content.Last().ParentID : 0;

                    // Add Data to Stats Tables.
                    await process(block, content);

                    // The new ETag is stored only after process succeeds. If posting content
                    // throws, the block keeps its old ETag and is fetched and processed again on
                    // the next run.
                    block.ETag = ResponseHeader.ETag(response.Headers);
                    Logger.Information("Block " + block.URI + " has a new ETag " + block.ETag);
                    // StatsBlock with only a resource ID addresses that resource's block
                    // collection. The PUT body is the whole block, including its ID and new ETag.
                    Uri endpoint = new Uri(APIEndpoint.StatsBlock(block.ResourceID), UriKind.Relative);
                    var putContent = new System.Net.Http.StringContent(JsonConvert.SerializeObject(block), System.Text.Encoding.UTF8, "application/json");
                    var method = new System.Net.Http.HttpMethod("PUT");

                    response = await statsRequest.Async(endpoint, method, putContent);

                    if (!response.IsSuccessStatusCode)
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("UpdateResource Error processing " + endpoint.ToString() + " : " + message);
                    }


                }
                else
                {
                    // A 304 leaves the stored block as it is and moves on to the next closed
                    // block.
                    if (response.StatusCode == HttpStatusCode.NotModified)
                    {
                        // No Change. Do Nothing.
                        Logger.Information("Block " + block.URI + " Not Modified.");
                    }
                    else if (response.StatusCode == HttpStatusCode.Gone)
                    {
                        // 410: Hide Resource? Means the item no longer exists.

                        // Update Resource.
                        resource.Gone = true;
                        // The resource is written back with Gone set, using the same path-based
                        // endpoint that AddResource reads from.
                        Uri endpoint = new Uri(APIEndpoint.StatsResource(resource.Path).ToString(), UriKind.Relative);
                        var putContent = new System.Net.Http.StringContent(JsonConvert.SerializeObject(resource), System.Text.Encoding.UTF8, "application/json");
                        var method = new System.Net.Http.HttpMethod("PUT");

                        response = await statsRequest.Async(endpoint, method, putContent);

                        if (!response.IsSuccessStatusCode)
                        {
                            string responseMessage = await response.Content.ReadAsStringAsync();
                            throw new System.Exception("UpdateResource Error processing " + endpoint.ToString() + " : " + responseMessage);
                        }
                        Logger.Information("Resource " + resource.Path + " is Gone.");
                        // break leaves only the foreach. The final block below is still requested,
                        // and a Gone answer there marks the resource again.
                        break;
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("UpdateResource Error processing " + block.URI + " : " + message);
                    }
                }

            }


            // Clear and Write Final Block.
            var lastRequest = new HttpRequestMessage()
            {
                RequestUri = new Uri(final.URI, UriKind.Relative)
            };
            // The final block is requested conditionally too, so an unchanged open end costs one
            // 304 and triggers no continuation.
            lastRequest.Headers.Add("If-None-Match", final.ETag);

            var lastResponse = await Constants.ICClient.SendAsync(lastRequest);

            if (lastResponse.IsSuccessStatusCode)
            {
                string responseString = await lastResponse.Content.ReadAsStringAsync();
                // lastId and parentId come from the last element of this page and are both 0 for
                // an empty page. They feed the FormatPath rewrite and the next call below.
                IC[] content = JArray.Parse(responseString).ToObject<IC[]>();
                int lastId = content.Count() > 0 ? content.Last().ID : 0;
                int parentId = content.Count() > 0 ? content.Last().ParentID : 0;

                // Add Data to Stats Tables.
                await process(final, content);

                // The log notes an ETag change, but the assignment after it runs either way.
                if (final.ETag != ResponseHeader.ETag(lastResponse.Headers))
                {
                    Logger.Information("Block " + final.URI + " has a new ETag " + ResponseHeader.ETag(lastResponse.Headers));
                }
                final.ETag = ResponseHeader.ETag(lastResponse.Headers);
                // LastPageSize and LastETag on the resource mirror the final block's state. The
                // resource PUT below stores them after the block itself is saved.
                resource.LastPageSize = content.Length;

                resource.LastETag = final.ETag;

                // A final block that reached the page limit may be followed by more records.
                // FormatPath replaces its limit parameter with last=lastId, turning it into a
                // closed range. For example, if the last record has ID 500, the block keeps IDs up
                // to 500, and next(parentId, 501) later creates the blocks that follow.
                if (content.Length == Constants.PaginationLimit)
                {
                    final.URI = FormatPath(final.URI, lastId);
                }


                // The block is saved before the resource. If the resource PUT then fails, the
                // block already holds its new URI and ETag, and the thrown exception skips next.
                Uri endpoint = new Uri(APIEndpoint.StatsBlock(final.ResourceID), UriKind.Relative);
                var putContent = new System.Net.Http.StringContent(JsonConvert.SerializeObject(final), System.Text.Encoding.UTF8, "application/json");
                var method = new System.Net.Http.HttpMethod("PUT");

                var response = await statsRequest.Async(endpoint, method, putContent);

                if (response.IsSuccessStatusCode)
                {
                    // Only reached once the block PUT succeeded, so the resource never records a
                    // page size or ETag for a block that was not saved.
                    endpoint = new Uri(APIEndpoint.StatsResource(resource.Path).ToString(), UriKind.Relative);
                    putContent = new System.Net.Http.StringContent(JsonConvert.SerializeObject(resource), System.Text.Encoding.UTF8, "application/json");
                    method = new System.Net.Http.HttpMethod("PUT");

                    response = await statsRequest.Async(endpoint, method, putContent);


                    // CreateNewResources if we're not up to date, and Block is full.
                    if (!response.IsSuccessStatusCode)
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("UpdateResource Error processing " + endpoint.ToString() + " : " + message);
                    }

                    // Same full-page test as for the URI rewrite, so next runs exactly when the
                    // final block was closed above.
                    if (content.Length == Constants.PaginationLimit)
                    {
                        // The continuation starts one past the last ID seen. With a parent of 7
                        // and a last ID of 500, an application resource calls AddApplications(7,
                        // 501).
                        await next(parentId, lastId + 1);
                    }
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("UpdateResource Error processing " + endpoint.ToString() + " : " + message);
                }
            }
            else 
            {
                // A 304 on the final block saves nothing and calls no continuation.
                if (lastResponse.StatusCode == HttpStatusCode.NotModified)
                {
                    // No Change. Do Nothing.
                    Logger.Information("Block " + final.URI + " Not Modified.");
                }
                else if (lastResponse.StatusCode == HttpStatusCode.Gone)
                {
                    // 410: Hide Resource? Means the item no longer exists.

                    // Update Resource.
                    resource.Gone = true;
                    // Same Gone handling as for a closed block, but without break, since this is
                    // already the last block.
                    Uri endpoint = new Uri(APIEndpoint.StatsResource(resource.Path).ToString(), UriKind.Relative);
                    var putContent = new System.Net.Http.StringContent(JsonConvert.SerializeObject(resource), System.Text.Encoding.UTF8, "application/json");
                    var method = new System.Net.Http.HttpMethod("PUT");

                    var response = await statsRequest.Async(endpoint, method, putContent);

                    if (!response.IsSuccessStatusCode)
                    {
                        string responseMessage = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("UpdateResource Error processing " + endpoint.ToString() + " : " + responseMessage);
                    }
                    Logger.Information("Resource " + resource.Path + " is Gone.");
                }
                else
                {
                    // Any other failure status on the final block is logged with its URI and then
                    // thrown, abandoning the rest of the run.
                    string message = await lastResponse.Content.ReadAsStringAsync();
                    Logger.Information("Block " + final.URI + " Encountered an error.");
                    throw new System.Exception("UpdateResource Error processing " + final.URI + " : " + message);
                }
            }

        }

        /// <summary>
        /// Returns the Full Resource List for Stats. Keep going till there's no more next links.
        /// </summary>
        /// <returns></returns>
        private async Task<IList<Resource>> FetchStatsResources()
        {
            // Reads the whole resource list page by page. The body is read before the status check
            // so that a failure can include it in the exception. On success, the Next header
            // supplies the following URI, and null ends the loop. Pages are concatenated in the
            // order received.
            List<Resource> resourceList = new List<Resource>();
            Resource[] resources = new Resource[] { new Resource() };

            string endpoint = APIEndpoint.StatsResource();

            do
            {
                using (HttpResponseMessage response = await Constants.StatsClient.GetAsync(endpoint))
                {
                    // Read inside the using block because the response, with its content, is
                    // disposed at the end of each pass.
                    string responseString = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        resources = JArray.Parse(responseString).ToObject<Resource[]>();
                        resourceList.AddRange(resources);
                        // A relative Next value is resolved against StatsClient's BaseAddress by
                        // GetAsync.
                        endpoint = ResponseHeader.Next(response.Headers);
                    }
                    else
                    {
                        throw new System.Exception("FetchStatsResources Error processing " + endpoint + " : " + responseString);
                    }
                }
            } while (endpoint != null);

            return resourceList;

        }

        /// <summary>
        /// Collects every block of one resource across all pages, following Next links like
        /// FetchStatsResources. The order matters: UpdateResource treats the last element as the
        /// open-ended block.
        /// </summary>
        private async Task<IList<ResourceBlock>> FetchStatsResourceBlocks(int resourceId)
        {
            List<ResourceBlock> blockList = new List<ResourceBlock>();
            ResourceBlock[] blocks = new ResourceBlock[] { new ResourceBlock() };

            string endpoint = APIEndpoint.StatsBlock(resourceId);

            do
            {
                using (HttpResponseMessage response = await Constants.StatsClient.GetAsync(endpoint))
                {
                    string responseString = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        blocks = JArray.Parse(responseString).ToObject<ResourceBlock[]>();
                        blockList.AddRange(blocks);
                        endpoint = ResponseHeader.Next(response.Headers);
                    }
                    else
                    {
                        throw new System.Exception("FetchStatsResourceBlocks Error processing " + endpoint + " : " + responseString);
                    }
                }
            } while (endpoint != null);

            return blockList;
        }

        /// <summary>
        /// Imports sites by ID from id onward, one page per request. For each page it gets or
        /// creates the site resource, adds a block for the page, posts its content, and imports
        /// each site's applications and pages at once, depth first. A full page continues at the ID
        /// after its last site; a short or empty page ends the loop.
        /// </summary>
        private async Task AddSites(int id = 1)
        {
            Logger.Information("Begin AddSites");
            Site[] sites = new Site[] { new Site() };
            // The starting ID defaults to 1 for a first import. UpdateResource's continuation
            // passes lastId + 1 instead.
            string endpoint = APIEndpoint.ICSite(id);

            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {

                        string responseString = await response.Content.ReadAsStringAsync();
                        // The body must be a JSON array; a non-array body throws from
                        // JArray.Parse.
                        sites = JArray.Parse(responseString).ToObject<Site[]>();

                        if (sites != null && sites.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = APIEndpoint.ICSite(sites.Last().ID + 1);
                            // A full page holding IDs 1 through L is stored as the closed range
                            // ICSite(1, L), and the next request starts at ICSite(L + 1). A short
                            // page is stored under the URI that fetched it, which stays open-ended
                            // and becomes the final block UpdateResource revisits.
                            string storedEndpoint = sites.Count() == Constants.PaginationLimit ? APIEndpoint.ICSite(sites.First().ID, sites.Last().ID) : endpoint;
                            // last is true only for a short page. An existing resource record is
                            // overwritten with this page's URI and sizes only when the end of the
                            // list is reached; full pages only look up or create the record.
                            Resource resource = await AddResource(
                                APIEndpoint.ICSite(),
                                "site",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                sites.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1", sites.Count() != Constants.PaginationLimit
                            );
                            // One block per page, keyed by resource ID and the stored URI. Its
                            // ETag is the one from this response, so a later conditional GET can
                            // detect changes.
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.Site(sites));

                            // Add App and Page for each site.
                            foreach (var site in sites)
                            {
                                // Every site's full subtree, applications with their items and
                                // then pages, is imported before the loop moves on to the next
                                // site.
                                await AddApplications(site.ID);
                                await AddPages(site.ID);
                            }

                            // Fewer records than the limit means the end of the list, so no
                            // further request is made.
                            if (sites.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            // An empty page still registers the resource and an open block at the
                            // requested URI with a page size of 0. UpdateResource then revisits
                            // that block on later runs. No content is posted.
                            Resource resource = await AddResource(
                                APIEndpoint.ICSite(),
                                "site",
                                endpoint,
                                Constants.PaginationLimit,
                                sites.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                sites.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, endpoint, ResponseHeader.ETag(response.Headers));
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddSites Error processing " + endpoint + " : " + message);
                    }
                }
            } while (endpoint != null);
            Logger.Information("End AddSites");
        }

        /// <summary>
        /// Imports one site's applications by ID, paging as AddSites does. The resource path is
        /// APIEndpoint.ICApplication(siteId), which is the key ProcessContent checks. Each stored
        /// application immediately gets its items imported.
        /// </summary>
        private async Task AddApplications(int siteId, int id = 1)
        {
            Logger.Information("Begin AddApplications for Site " + siteId);
            string endpoint = APIEndpoint.ICApplication(siteId, id);
            Application[] applications = new Application[] { new Application() };

            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string responseString = await response.Content.ReadAsStringAsync();

                        applications = JArray.Parse(responseString).ToObject<Application[]>();

                        if (applications != null && applications.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = APIEndpoint.ICApplication(siteId, applications.Last().ID + 1);
                            // Closed range from the first to the last application ID for a full
                            // page; otherwise the requesting URI, which stays open-ended.
                            string storedEndpoint = applications.Count() == Constants.PaginationLimit ? APIEndpoint.ICApplication(siteId, applications.First().ID, applications.Last().ID) : endpoint;
                            Resource resource = await AddResource(
                                APIEndpoint.ICApplication(siteId),
                                "application",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                applications.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                applications.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.Application(applications));

                            // Add New Item for Each Application
                            foreach (var application in applications)
                            {
                                // Items for each application are imported before the next page of
                                // applications is requested.
                                await AddItems(application.ID);
                            }

                            if (applications.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            // An empty page passes an explicit page size of 0 and last = true. The
                            // existing resource record is therefore rewritten to point at this
                            // URI, and an empty open block is registered for it.
                            Resource resource = await AddResource(
                                APIEndpoint.ICApplication(siteId),
                                "application",
                                endpoint,
                                Constants.PaginationLimit,
                                0,
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                true
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, endpoint, ResponseHeader.ETag(response.Headers));
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddApplications Error processing " + endpoint + " : " + message);
                    }
                }
            } while (endpoint != null);
            Logger.Information("End AddApplications for Site " + siteId);
        }

        /// <summary>
        /// Imports one application's items by ID, paging like the other Add methods. Items are the
        /// leaves of the cascade, so nothing further is imported from here.
        /// </summary>
        private async Task AddItems(int applicationId, int id = 1)
        {
            Logger.Information("Begin AddItems for Application " + applicationId);
            string endpoint = APIEndpoint.ICItem(applicationId, id);
            Item[] items = new Item[] { new Item() };

            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string responseString = await response.Content.ReadAsStringAsync();

                        items = JArray.Parse(responseString).ToObject<Item[]>();

                        if (items != null && items.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = APIEndpoint.ICItem(applicationId, items.Last().ID + 1);
                            // Full pages become closed ranges from first to last item ID; a short
                            // page keeps its open request URI.
                            string storedEndpoint = items.Count() == Constants.PaginationLimit ? APIEndpoint.ICItem(applicationId, items.First().ID, items.Last().ID) : endpoint;
                            Resource resource = await AddResource(
                                APIEndpoint.ICItem(applicationId),
                                "item",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                items.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                items.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.Item(items));

                            // A short page ends the loop; a full one continues at the ID after its
                            // last item.
                            if (items.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            // Even an application with no items gets a resource and an empty open
                            // block, so ItemResources will hold its path once AddResource tracks
                            // it.
                            Resource resource = await AddResource(
                                APIEndpoint.ICItem(applicationId),
                                "item",
                                endpoint,
                                Constants.PaginationLimit,
                                0,
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                true
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, endpoint, ResponseHeader.ETag(response.Headers));
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddItems Error processing " + endpoint + " : " + message);
                    }
                }

            } while (endpoint != null);
            Logger.Information("End AddItems for Application " + applicationId);
        }

        /// <summary>
        /// Imports one site's pages by ID, paging like AddSites. An empty page ends the loop
        /// without creating a resource or block, so a site with no pages has no page resource at
        /// all.
        /// </summary>
        private async Task AddPages(int siteId, int id = 1)
        {
            Logger.Information("Begin AddPages for Site " + siteId);
            string endpoint = APIEndpoint.ICPage(siteId, id);
            Page[] pages = new Page[] { new Page() };

            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {

                        string responseString = await response.Content.ReadAsStringAsync();

                        pages = JArray.Parse(responseString).ToObject<Page[]>();

                        if (pages != null && pages.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = APIEndpoint.ICPage(siteId, pages.Last().ID + 1);
                            string storedEndpoint = pages.Count() == Constants.PaginationLimit ? APIEndpoint.ICPage(siteId, pages.First().ID, pages.Last().ID) : endpoint;
                            Resource resource = await AddResource(
                                APIEndpoint.ICPage(siteId),
                                "page",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                pages.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                pages.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.Page(pages));

                            if (pages.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            // This differs from the other Add methods: with no PageResources entry
                            // for the site, ProcessContent calls AddPages for it again whenever
                            // its site block changes.
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddPages Error processing " + endpoint + " : " + message);
                    }
                }
            } while (endpoint != null);
            Logger.Information("End AddPages for Site " + siteId);
        }

        /// <summary>
        /// Imports departments by ID, paging like AddSites but with nothing beneath them. An empty
        /// page still registers the resource and an open block.
        /// </summary>
        private async Task AddDepartments(int id = 1)
        {
            Logger.Information("Begin AddDepartments");
            string endpoint = APIEndpoint.ICDepartment(id);
            Department[] departments = new Department[] { new Department() };



            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {

                        string responseString = await response.Content.ReadAsStringAsync();

                        departments = JArray.Parse(responseString).ToObject<Department[]>();

                        if (departments != null && departments.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = APIEndpoint.ICDepartment(departments.Last().ID + 1);
                            // Closed range from first to last department ID for a full page;
                            // otherwise the open request URI.
                            string storedEndpoint = departments.Count() == Constants.PaginationLimit ? APIEndpoint.ICDepartment(departments.First().ID, departments.Last().ID) : endpoint;
                            Resource resource = await AddResource(
                                APIEndpoint.ICDepartment(),
                                "department",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                departments.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                departments.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.Department(departments));
                            if (departments.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            // Records a page size of 0. last evaluates to true for any positive
                            // limit, so an existing record is refreshed.
                            Resource resource = await AddResource(
                                APIEndpoint.ICDepartment(),
                                "department",
                                endpoint,
                                Constants.PaginationLimit,
                                departments.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                departments.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, endpoint, ResponseHeader.ETag(response.Headers));
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddDepartments Error processing " + endpoint + " : " + message);
                    }
                }
            } while (endpoint != null);
            Logger.Information("End AddDepartments");
        }

        /// <summary>
        /// Locations are paged by the Next header rather than by ID, and every page is stored under
        /// the URI that fetched it, so no closed ranges are made. ProcessContent calls this on
        /// every run that is not a first run, so every run reposts all location content.
        /// </summary>
        private async Task AddLocations()
        {
            Logger.Information("Begin AddLocations");
            string endpoint = APIEndpoint.ICLocation();
            Location[] locations = new Location[] { new Location() };



            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {

                        string responseString = await response.Content.ReadAsStringAsync();

                        locations = JArray.Parse(responseString).ToObject<Location[]>();

                        if (locations != null && locations.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = ResponseHeader.Next(response.Headers);
                            // Always Update when nextEndpoint not null. it's the last time.
                            string storedEndpoint = endpoint;

                            // last is true when a Next link exists, so the stored resource record
                            // is rewritten on those pages and only looked up or created on the
                            // final one.
                            Resource resource = await AddResource(
                                APIEndpoint.ICLocation(),
                                "location",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                locations.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                nextEndpoint != null
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.Location(locations));

                            // A short page ends the loop. A full page follows the Next link, and
                            // if that link is absent the loop ends as well, because endpoint
                            // becomes null.
                            if (locations.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddLocations Error processing " + endpoint + " : " + message);
                    }
                }
            } while (endpoint != null);
            Logger.Information("End AddLocations");
        }

        /// <summary>
        /// Imports people by ID, paging like AddDepartments, with nothing imported beneath them.
        /// </summary>
        private async Task AddPeople(int id = 1)
        {
            Logger.Information("Begin AddPeople");
            string endpoint = APIEndpoint.ICPeople(id);
            Person[] people = new Person[] { new Person() };


            do
            {
                using (HttpResponseMessage response = await Constants.ICClient.GetAsync(endpoint))
                {
                    if (response.IsSuccessStatusCode)
                    {

                        string responseString = await response.Content.ReadAsStringAsync();

                        people = JArray.Parse(responseString).ToObject<Person[]>();

                        if (people != null && people.Count() > 0)
                        {
                            // Next Resource
                            string nextEndpoint = APIEndpoint.ICPeople(people.Last().ID + 1);
                            // Closed range from first to last person ID for a full page; otherwise
                            // the open request URI.
                            string storedEndpoint = people.Count() == Constants.PaginationLimit ? APIEndpoint.ICPeople(people.First().ID, people.Last().ID) : endpoint;
                            Resource resource = await AddResource(
                                APIEndpoint.ICPeople(),
                                "person",
                                storedEndpoint,
                                Constants.PaginationLimit,
                                people.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                people.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, storedEndpoint, ResponseHeader.ETag(response.Headers));
                            await AddContent(resource.ID, block.ID, StatsContent.People(people));

                            if (people.Count() < Constants.PaginationLimit)
                            {
                                endpoint = null;
                            }
                            else
                            {
                                endpoint = nextEndpoint;
                            }
                        }
                        else
                        {
                            // An empty page of people still creates or refreshes the resource and
                            // registers an empty open block at the requested URI.
                            Resource resource = await AddResource(
                                APIEndpoint.ICPeople(),
                                "person",
                                endpoint,
                                Constants.PaginationLimit,
                                people.Count(),
                                ResponseHeader.ETag(response.Headers),
                                "v1",
                                people.Count() != Constants.PaginationLimit
                            );
                            ResourceBlock block = await AddResourceBlock(resource.ID, endpoint, ResponseHeader.ETag(response.Headers));
                            endpoint = null;
                        }
                    }
                    else
                    {
                        string message = await response.Content.ReadAsStringAsync();
                        throw new System.Exception("AddPeople Error processing " + endpoint + " : " + message);
                    }
                }
            } while (endpoint != null);
            Logger.Information("End AddPeople");
        }

        /// <summary>
        /// Get-or-create for a resource record, keyed by path. A success response whose body is
        /// exactly null, or a record with ID 0, means none exists, and the record is POSTed.
        /// Otherwise, only when last is true, the existing record is PUT back with its ID plus the
        /// new URI, sizes and ETag. Whatever record the server returns is tracked before it is
        /// returned.
        /// </summary>
        private async Task<Resource> AddResource(string path, string type, string lastURI, int lastPageLimit, int lastPageSize, string lastEtag, string version, bool last = false)
        {

            // These property names become the JSON field names the stats side receives for a new
            // record.
            var outgoing = new
            {
                Path = path,
                Type = type,
                LastURI = lastURI,
                LastPageLimit = lastPageLimit,
                LastPageSize = lastPageSize,
                LastEtag = lastEtag,
                Version = version
            };

            var statsRequest = new StatsRequest();
            var endpoint = APIEndpoint.StatsResource(path);
            // GET, POST and PUT all use the same path-based endpoint, so the path passed in is the
            // resource's identity on the stats side.
            var response = await Constants.StatsClient.GetAsync(endpoint);
            Resource model = null;

            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                // The literal text null signals an unknown path. Any non-success status is treated
                // as an error and throws.
                if (responseString != "null")
                {
                    model = JObject.Parse(responseString).ToObject<Resource>();
                }
            }
            else
            {
                string message = await response.Content.ReadAsStringAsync();
                throw new System.Exception("AddResource Error processing " + endpoint.ToString() + " : " + message);
            }

            // An ID of 0 is the default for an int that was not set, so such a record is treated
            // as absent and created anew.
            if (model == null || model.ID == 0)
            {
                var content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(outgoing), System.Text.Encoding.UTF8, "application/json");
                var method = new System.Net.Http.HttpMethod("POST");
                response = await statsRequest.Async(endpoint, method, content);

                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    model = JObject.Parse(responseString).ToObject<Resource>();
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("AddResource Error processing " + endpoint.ToString() + " : " + message);
                }
            }
            else if(last)
            {
                // Channel can change it's pathing. Always update during first warm-up sync.
                var update = new
                {
                    ID = model.ID,
                    Path = path,
                    Type = type,
                    LastURI = lastURI,
                    LastPageLimit = lastPageLimit,
                    LastPageSize = lastPageSize,
                    LastEtag = lastEtag,
                    Version = version
                };
                // The update carries the existing ID, so the same record is rewritten rather than
                // a second one created.
                var content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(update), System.Text.Encoding.UTF8, "application/json");
                var method = new System.Net.Http.HttpMethod("PUT");
                response = await statsRequest.Async(endpoint, method, content);

                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    model = JObject.Parse(responseString).ToObject<Resource>();
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("AddResource Error processing " + endpoint.ToString() + " : " + message);
                }
            }

            // The returned record enters the dictionaries immediately, so resources created during
            // an import are visible to ProcessContent's checks in the same run.
            TrackResource(model);
            return model;
        }

        /// <summary>
        /// Get-or-create for one block, keyed by resource ID and URI. A missing block is POSTed
        /// with the given ETag. An existing one is PUT back only when its stored ETag differs from
        /// eTag, and otherwise is returned as read.
        /// </summary>
        private async Task<ResourceBlock> AddResourceBlock(int resourceId, string uri, string eTag)
        {
            ResourceBlock model = null;
            // GET, POST and PUT share this URI; the POST and PUT wrap it as a relative Uri
            // resolved against StatsClient's BaseAddress.
            var endpoint = APIEndpoint.StatsBlock(resourceId,uri);
            using(var response = await Constants.StatsClient.GetAsync(endpoint))
            {
                // Get or Create and Store the block in the database.
                var outgoing = new {
                    ResourceID = resourceId,
                    URI = uri,
                    ETag = eTag
                };

                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // As in AddResource, a success body of exactly null means no such block
                    // exists.
                    if (responseString != "null")
                    {
                        model = JObject.Parse(responseString).ToObject<ResourceBlock>();

                    }
                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("AddResourceBlock Error processing " + endpoint + " : " + message);
                }

                // Create if we don't have one
                if (model == null || model.ID == 0)
                {
                    // Created with the ETag from the page just imported, so UpdateResource's first
                    // conditional GET can report it unchanged.
                    var statsRequest = new StatsRequest();
                    var content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(outgoing), System.Text.Encoding.UTF8, "application/json");
                    var method = new System.Net.Http.HttpMethod("POST");

                    using(var postResponse = await statsRequest.Async(new Uri(endpoint,UriKind.Relative), method, content))
                    {
                        if (postResponse.IsSuccessStatusCode)
                        {
                            var responseString = await postResponse.Content.ReadAsStringAsync();
                            model = JObject.Parse(responseString).ToObject<ResourceBlock>();
                        }
                        else
                        {
                            string message = await postResponse.Content.ReadAsStringAsync();
                            throw new System.Exception("AddResourceBlock Error processing " + endpoint + " : " + message);
                        }
                    }

                }
                else if (eTag != model.ETag) // if the etags are different, we need to update the etag.
                {
                    // Only the ETag changes. ID, ResourceID, URI and both dates are sent back as
                    // they were read.
                    var update = new
                    {
                        ID = model.ID,
                        ResourceID = model.ResourceID,
                        URI = model.URI,
                        ETag = eTag,
                        CreatedDate = model.CreatedDate,
                        UpdatedDate = model.UpdatedDate
                    };
                    var statsRequest = new StatsRequest();
                    var content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(update), System.Text.Encoding.UTF8, "application/json");
                    var method = new System.Net.Http.HttpMethod("PUT");

                    using (var putResponse = await statsRequest.Async(new Uri(endpoint, UriKind.Relative), method, content))
                    {
                        if (putResponse.IsSuccessStatusCode)
                        {
                            var responseString = await putResponse.Content.ReadAsStringAsync();
                            model = JObject.Parse(responseString).ToObject<ResourceBlock>();

                        }
                        else
                        {
                            string message = await putResponse.Content.ReadAsStringAsync();
                            throw new System.Exception("AddResourceBlock Error processing " + endpoint + " : " + message);
                        }
                    }
                }

                // The block returned by the stats side after a create or update, or the fetched
                // one when its ETag already matched.
                return model;
            }

        }

        /// <summary>
        /// POSTs one block's content, built by a StatsContent method, to the resource and block it
        /// belongs to. Each call sends the whole list for that block. UpdateResource calls it again
        /// whenever a block's ETag changes, so a changed block is posted in full, not as a
        /// difference.
        /// </summary>
        private async Task AddContent(int resourceId, int blockId, Object content)
        {
            // Relative, so it is resolved against StatsClient's BaseAddress.
            Uri endpoint = new Uri(APIEndpoint.StatsContent(resourceId, blockId),UriKind.Relative);
            var statsRequest = new StatsRequest();
            var jsonContent = JsonConvert.SerializeObject(content);
            var requestContent = new System.Net.Http.StringContent(jsonContent, System.Text.Encoding.UTF8, "application/json");
            var method = new System.Net.Http.HttpMethod("POST");

            Logger.Debug("AddContent Endpoint: [POST] " + endpoint.ToString());
            Logger.Debug("AddContent Data: " + jsonContent);

            // A non-success status throws, which stops the calling import or update before the
            // block's new ETag is saved.
            var response = await statsRequest.Async(endpoint, method, requestContent);

            if (!response.IsSuccessStatusCode)
            {
                string message = await response.Content.ReadAsStringAsync();
                throw new System.Exception("AddContent Error processing " + endpoint.ToString() + " : " + message);
            }

            Logger.Debug("AddContent Response: " + await response.Content.ReadAsStringAsync());

        }

        /// <summary>
        /// Get the First Page of ALL Searches and then go to the end.
        /// </summary>
        /// <returns></returns>
        private async Task<EventItem> FetchLastItemEvent()
        {

            // Follows the Last link of the stats item-event list until a page has none, then takes
            // that page's last element. If the first page links to page 9 and page 9 has no Last
            // link, the last event on page 9 is returned; a first page with no Last link is used
            // directly. An empty final page leaves this new EventItem with no EventDate, which
            // ProcessItemEvents treats as starting 15 years back.
            EventItem itemEvent = new EventItem();

            Uri statsEndpoint = APIEndpoint.StatsItemEvent();
            do
            {
                // Starts from Beginning.
                HttpRequestMessage request = new HttpRequestMessage()
                {
                    RequestUri = statsEndpoint
                };

                var response = await Constants.StatsClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // get Last.
                    string nextEndpoint = ResponseHeader.Last(response.Headers);

                    // Cleared so that a response without a Last link ends the loop after its data
                    // is read.
                    statsEndpoint = null;

                    if (nextEndpoint != null)
                    {
                        // new Uri(string) requires an absolute URI, so a relative Last value would
                        // throw UriFormatException here.
                        statsEndpoint = new Uri(nextEndpoint);
                    }
                    else
                    {
                        // Get Data
                        var responseString = await response.Content.ReadAsStringAsync();
                        // Deserialize.
                        EventItem[] itemEvents = JArray.Parse(responseString).ToObject<EventItem[]>();

                        // An empty final page keeps the default instance rather than failing on
                        // Last().
                        if (itemEvents.Length != 0)
                        {
                            itemEvent = itemEvents.Last();
                        }

                    }

                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("FetchLastItemEvent Error processing " + statsEndpoint.ToString() + " : " + message);
                }


            } while (statsEndpoint != null);

            // A missing EventDate is what sends ProcessItemEvents back to its 15-year default.
            if (itemEvent.EventDate.HasValue)
            {
                Logger.Information("FetchLastItemEvent Starting From: " + itemEvent.EventDate);
            }
            else
            {
                Logger.Information("FetchLastItemEvent Starting From the beginning");
            }

            return itemEvent;
        }

        private async Task<MivoTor.DataBridge.Models.Stats.API.Session> FetchLastSession()
        {
            // Same Last-link walk as FetchLastItemEvent, over the stats session list. The default
            // instance has no EndDate, which makes LastSessionDate fall back to three years ago.
            MivoTor.DataBridge.Models.Stats.API.Session session = new Session();

            Uri statsEndpoint = APIEndpoint.StatsLastSession();

            do
            {
                // Use the last session route.
                HttpRequestMessage request = new HttpRequestMessage()
                {
                    RequestUri = statsEndpoint
                };

                var response = await Constants.StatsClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // get Last.
                    string nextEndpoint = ResponseHeader.Last(response.Headers);

                    statsEndpoint = null;

                    if (nextEndpoint != null)
                    {
                        statsEndpoint = new Uri(nextEndpoint);
                    }
                    else
                    {
                        // Get Data
                        var responseString = await response.Content.ReadAsStringAsync();
                        // Deserialize.
                        Session[] sessions = JArray.Parse(responseString).ToObject<Session[]>();

                        // Takes the last session of the final page; an empty page keeps the
                        // default.
                        if (sessions.Length != 0)
                        {
                            session = sessions.Last();
                        }

                    }

                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("FetchLastSession Error processing " + statsEndpoint.ToString() + " : " + message);
                }


            } while (statsEndpoint != null);

            if (session.EndDate.HasValue)
            {
                Logger.Information("FetchLastSession EndDate From: " + session.EndDate);
            }
            else
            {
                Logger.Information("FetchLastItemEvent Starting From the beginning");
            }

            return session;
        }

        private async Task<EventSearch> FetchLastSearchEvent()
        {
            // Same Last-link walk, over stored search events. The result's EventDate becomes
            // ProcessSearchEvents' starting point.
            EventSearch searchEvent = new EventSearch();

            Uri statsEndpoint = APIEndpoint.StatsSearchEvent();

            do
            {
                // Starts from Beginning.
                HttpRequestMessage request = new HttpRequestMessage()
                {
                    RequestUri = statsEndpoint
                };

                var response = await Constants.StatsClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // get Last.
                    string nextEndpoint = ResponseHeader.Last(response.Headers);

                    statsEndpoint = null;

                    if (nextEndpoint != null)
                    {
                        statsEndpoint = new Uri(nextEndpoint);
                    }
                    else
                    {
                        // Get Data
                        var responseString = await response.Content.ReadAsStringAsync();
                        // Deserialize.
                        EventSearch[] searchEvents = JArray.Parse(responseString).ToObject<EventSearch[]>();

                        if (searchEvents.Length != 0)
                        {
                            searchEvent = searchEvents.Last();
                        }

                    }

                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("FetchLastSearchEvent Error processing " + statsEndpoint.ToString() + " : " + message);
                }


            } while (statsEndpoint != null);

            if (searchEvent.EventDate.HasValue)
            {
                Logger.Information("FetchLastItemEvent Starting From: " + searchEvent.EventDate);
            }
            else
            {
                Logger.Information("FetchLastItemEvent Starting From the beginning");
            }

            return searchEvent;
        }

        private async Task<EventPage> FetchLastPageEvent()
        {
            // Same Last-link walk, over stored page events. The result's EventDate becomes
            // ProcessPageEvents' starting point.
            EventPage pageEvent = new EventPage();

            Uri statsEndpoint = APIEndpoint.StatsPageEvent();

            do
            {
                // Starts from Beginning.
                HttpRequestMessage request = new HttpRequestMessage()
                {
                    RequestUri = statsEndpoint
                };

                var response = await Constants.StatsClient.SendAsync(request);

                if (response.IsSuccessStatusCode)
                {
                    // get Last.
                    string nextEndpoint = ResponseHeader.Last(response.Headers);

                    statsEndpoint = null;

                    if (nextEndpoint != null)
                    {
                        statsEndpoint = new Uri(nextEndpoint);
                    }
                    else
                    {
                        // Get Data
                        var responseString = await response.Content.ReadAsStringAsync();
                        // Deserialize.
                        EventPage[] pageEvents = JArray.Parse(responseString).ToObject<EventPage[]>();

                        if (pageEvents.Length != 0)
                        {
                            pageEvent = pageEvents.Last();
                        }

                    }

                }
                else
                {
                    string message = await response.Content.ReadAsStringAsync();
                    throw new System.Exception("FetchLastPageEvent Error processing " + statsEndpoint.ToString() + " : " + message);
                }


            } while (statsEndpoint != null);

            if (pageEvent.EventDate.HasValue)
            {
                Logger.Information("FetchLastItemEvent Starting From: " + pageEvent.EventDate);
            }
            else
            {
                Logger.Information("FetchLastItemEvent Starting From the beginning");
            }

            return pageEvent;
        }

        /// <summary>
        /// Caches application, item and page resources by Path, first arrival wins: a later record
        /// with the same Path does not replace the stored one. Resources of any other type are
        /// ignored, which is why ProcessContent's lookups cover only those three.
        /// </summary>
        private void TrackResource(Resource resource)
        {
            switch (resource.Type)
            {
                case "application":
                    // only update application resources.
                    if (!ApplicationResources.ContainsKey(resource.Path))
                    {
                        ApplicationResources[resource.Path] = resource;
                    }
                    break;
                case "item":
                    if (!ItemResources.ContainsKey(resource.Path))
                    {
                        ItemResources[resource.Path] = resource;
                    }
                    break;
                case "page":
                    if (!PageResources.ContainsKey(resource.Path))
                    {
                        PageResources[resource.Path] = resource;
                    }
                    break;
            }

        }

        /// <summary>
        /// Turns an open block URI into a closed one. The query is split off at the first '?', any
        /// limit parameter is removed, and last is set to lastId. For example,
        /// "items?first=1&amp;limit=50" with lastId 120 becomes "items?first=1&amp;last=120".
        /// querypath must contain a '?': without one, split has a single element and split[1]
        /// throws IndexOutOfRangeException.
        /// </summary>
        private string FormatPath(string querypath, int lastId)
        {
            // Anything after a second '?' is in split[2] and is not carried into the result.
            string[] split = querypath.Split('?');
            string formattedPath = split[0];

            // Collect Params
            System.Collections.Specialized.NameValueCollection queryString = HttpUtility.ParseQueryString(split[1]);

            if (queryString["limit"] != null)
            {
                queryString.Remove("limit");
            }

            // Set replaces any existing last value, so closing a block twice keeps only the newest
            // ID.
            queryString.Set("last", lastId.ToString());


            // The collection returned by ParseQueryString URL-encodes values in its ToString, so
            // parameter text may come back encoded differently from how it was stored.
            return formattedPath + "?" + queryString.ToString();
        }

    }
}
