/*
 * Static shortcuts to HttpContext.Current and its request, response, server, cache, session and
 * application objects. Each property reads HttpContext.Current again on every call rather than
 * storing it. The query-string helpers return a caller default when a parameter is absent or
 * unusable. AbsoluteUri and Host return an empty string when the request or its Url is null.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;

namespace GMaps.Classes.Helpers
{
    static class PageContext
    {
        /// <summary>
        /// TryParse fails for a missing key (null), for text such as "abc", and for numbers beyond
        /// int range, and each of these yields defaultValue. For example, "42" returns 42.
        /// </summary>
        public static int QueryStringAsInt(string key, int defaultValue)
        {
            int value;
            if (!int.TryParse(Request.QueryString[key], out value))
                value = defaultValue;

            return value;
        }

        public static string QueryStringAsString(string key, string defaultValue)
        {
            // An empty value such as "?k=" is treated like a missing key and returns defaultValue.
            if (string.IsNullOrEmpty(Request.QueryString[key]))
                return defaultValue;

            return Request.QueryString[key];
        }

        /// <summary>
        /// Gets the <see cref="HttpContext"/> for the current request.
        /// </summary>
        public static HttpContext Context
        {
            get { return HttpContext.Current; }
        }

        public static HttpServerUtility Server
        {
            get { return Context.Server; }
        }

        public static HttpRequest Request
        {
            get { return Context.Request; }
        }

        public static HttpResponse Response
        {
            get { return Context.Response; }
        }

        public static Cache Cache
        {
            get { return Context.Cache; }
        }

        public static HttpSessionState Session
        {
            get { return Context.Session; }
        }

        public static HttpApplicationState Application
        {
            get { return Context.Application; }
        }

        public static string AbsoluteUri
        {
            get
            {
                var absoluteUri = string.Empty;

                if (Request != null && Request.Url != null)
                    absoluteUri = Request.Url.AbsoluteUri;

                return absoluteUri;
            }
        }

        public static string Host
        {
            get
            {
                var host = string.Empty;

                if (Request != null && Request.Url != null)
                    host = Request.Url.Host;

                return host;
            }
        }

        public static bool IsLocalhost
        {
            get { return Host.Equals("localhost", StringComparison.InvariantCultureIgnoreCase); }
        }

    }
}
