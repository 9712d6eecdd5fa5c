/*
 * Builds request paths for the IC and Stats APIs from the configured APIPath values and resource
 * templates held elsewhere. Each path is made by joining Config.IC.APIPath or Config.Stats.APIPath
 * with a resource name, or a template filled by string.Format, and checking it as a relative Uri.
 * Most collection builders come in three overloads: a bare path, a window from `first` sized by
 * Constants.PaginationLimit, and an explicit first/last block. Event, source and session builders
 * return the Uri object, and the rest return its string form. The builders have no state of their
 * own apart from the config.
 */
using System;
using System.Web;

namespace MivoTor.DataBridge
{
    public class Endpoint
    {
        /// <summary>
        /// Set once in the constructor and read by every builder; only the IC and Stats APIPath
        /// values are used here.
        /// </summary>
        private DataBridgeConfig Config;
        public Endpoint(DataBridgeConfig config)
        {
            Config = config;
        }

        /// <summary>
        /// Building with UriKind.Relative makes Uri throw UriFormatException if APIPath plus the
        /// resource name forms an absolute URI, so APIPath must stay a relative path.
        /// </summary>
        public string ICSite()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Site}", UriKind.Relative).ToString();
        }

        /// <summary>
        /// The query is appended after ToString, so Uri never checks it; for example first=100
        /// gives the path followed by "?first=100&amp;limit=50".
        /// </summary>
        public string ICSite(int first)
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Site}", UriKind.Relative).ToString() + FormatQueryString(first);
        }

        /// <summary>
        /// Asks for an explicit range rather than a fixed-size window; first=1, last=50 appends
        /// "?first=1&amp;last=50".
        /// </summary>
        public string ICSite(int first, int last)
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Site}", UriKind.Relative).ToString() + FormatQueryString(first, last);
        }

        /// <summary>
        /// siteId is put into ICResources.Application through string.Format, so the template's {0}
        /// placeholder decides where the number lands in the path.
        /// </summary>
        public string ICApplication(int siteId)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Application, siteId)}", UriKind.Relative).ToString();
        }

        public string ICApplication(int siteId, int first)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Application, siteId)}", UriKind.Relative).ToString() + FormatQueryString(first);
        }

        public string ICApplication(int siteId, int first, int last)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Application, siteId)}", UriKind.Relative).ToString() + FormatQueryString(first, last);
        }

        public string ICPage(int siteId)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Page, siteId)}", UriKind.Relative).ToString();
        }

        public string ICPage(int siteId, int first)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Page, siteId)}", UriKind.Relative).ToString() + FormatQueryString(first);
        }

        public string ICPage(int siteId, int first, int last)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Page, siteId)}", UriKind.Relative).ToString() + FormatQueryString(first, last);
        }

        public string ICPeople()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.People}", UriKind.Relative).ToString();
        }

        public string ICPeople(int first)
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.People}", UriKind.Relative).ToString() + FormatQueryString(first);
        }

        public string ICPeople(int first, int last)
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.People}", UriKind.Relative).ToString() + FormatQueryString(first, last);
        }

        /// <summary>
        /// Same scheme as the site-scoped builders, but keyed by appId in the ICResources.Item
        /// template.
        /// </summary>
        public string ICItem(int appId)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Item, appId)}", UriKind.Relative).ToString();
        }

        public string ICItem(int appId, int first)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Item, appId)}", UriKind.Relative).ToString() + FormatQueryString(first);
        }

        public string ICItem(int appId, int first, int last)
        {
            return new Uri($"{Config.IC.APIPath}/{string.Format(ICResources.Item, appId)}", UriKind.Relative).ToString() + FormatQueryString(first, last);
        }

        public string ICDepartment()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Department}", UriKind.Relative).ToString();
        }

        public string ICDepartment(int first)
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Department}", UriKind.Relative).ToString() + FormatQueryString(first);
        }

        public string ICDepartment(int first, int last)
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Department}", UriKind.Relative).ToString() + FormatQueryString(first, last);
        }

        /// <summary>
        /// ICLocation and ICSetting have only the bare form, with no paging overloads.
        /// </summary>
        public string ICLocation()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Location}", UriKind.Relative).ToString();
        }

        public string ICSetting()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.Setting}", UriKind.Relative).ToString();
        }

        /// <summary>
        /// The event builders return the Uri itself rather than its string.
        /// </summary>
        public Uri ICItemEvent()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.ItemEvent}", UriKind.Relative);
        }

        public Uri ICSearchEvent()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.SearchEvent}", UriKind.Relative);
        }

        public Uri ICPageEvent()
        {
            return new Uri($"{Config.IC.APIPath}/{ICResources.PageEvent}", UriKind.Relative);
        }

        public string StatsResource()
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.Resource}", UriKind.Relative).ToString();
        }

        /// <summary>
        /// The path value is URL-encoded before it is appended, so "a b/c" becomes "a+b%2fc"; the
        /// encoded query is then checked as part of the relative Uri.
        /// </summary>
        public Uri StatsResource(string path)
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.Resource}?Path={HttpUtility.UrlEncode(path)}", UriKind.Relative);
        }

        public string StatsBlock(int resourceId)
        {
            return new Uri($"{Config.Stats.APIPath}/{string.Format(StatsResources.Block, resourceId)}", UriKind.Relative).ToString();
        }

        /// <summary>
        /// "/?URI=" and the encoded uri are appended after ToString, so this part is not checked by
        /// Uri; an empty uri leaves the query as a bare "URI=".
        /// </summary>
        public string StatsBlock(int resourceId, string uri)
        {
            return new Uri($"{Config.Stats.APIPath}/{string.Format(StatsResources.Block, resourceId)}", UriKind.Relative).ToString() + $"/?URI=" + HttpUtility.UrlEncode(uri);
        }

        /// <summary>
        /// The template takes two placeholders, {0} for resourceId and {1} for blockId, in that
        /// order.
        /// </summary>
        public string StatsApplication(int resourceId, int blockId)
        {
            return new Uri($"{Config.Stats.APIPath}/{string.Format(StatsResources.Application, resourceId, blockId)}", UriKind.Relative).ToString();
        }

        public string StatsContent(int resourceId, int blockId)
        {
            return new Uri($"{Config.Stats.APIPath}/{string.Format(StatsResources.Content, resourceId, blockId)}", UriKind.Relative).ToString();
        }

        public Uri StatsItemEvent()
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.ItemEvent}", UriKind.Relative);
        }

        /// <summary>
        /// Same path as StatsSession but without the StartDate filter.
        /// </summary>
        public Uri StatsLastSession()
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.Session}", UriKind.Relative);
        }

        public Uri StatsSession(DateTime sessionStart)
        {
            // Drops the time of day, so any moment on a given day becomes that day's 00:00:00 in
            // "yyyy-MM-dd HH:mm:ss" form; calls on the same day give the same StartDate.
            string RelativeSessionStart = new DateTime(sessionStart.Year, sessionStart.Month, sessionStart.Day, 0, 0 , 0).ToString("yyyy-MM-dd HH:mm:ss");
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.Session}/?StartDate={RelativeSessionStart}", UriKind.Relative);
        }

        public Uri StatsSearchEvent()
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.SearchEvent}", UriKind.Relative);
        }

        public Uri StatsPageEvent()
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.PageEvent}", UriKind.Relative);
        }

        public Uri StatsSource()
        {
            return new Uri($"{Config.Stats.APIPath}/{StatsResources.Source}", UriKind.Relative);
        }

        /// <summary>
        /// Fills WindowQueryString: first=100 gives "?first=100&amp;limit=50".
        /// </summary>
        private string FormatQueryString(int first)
        {
            return $"?{string.Format(Constants.WindowQueryString, first)}";
        }

        /// <summary>
        /// Fills BlockQueryString in argument order: (1, 50) gives "?first=1&amp;last=50".
        /// </summary>
        private string FormatQueryString(int first, int last)
        {
            return $"?{string.Format(Constants.BlockQueryString, first, last)}";
        }
    }
}
