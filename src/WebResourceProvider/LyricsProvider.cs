/*
 * Downloads pages from the configured site and passes them to HtmlParser. Search builds the query
 * URL, and GetLyrics fetches the page that a search result points to.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using StringParser;

namespace WebResourceProvider
{
    class LyricsProvider
    {
        readonly string siteUrl;

        internal LyricsProvider(string siteUrl)
        {
            this.siteUrl = siteUrl;
        }

        internal List<Models.PageInfo> Search(string query)
        {
            // The relative "search?q=" replaces the last path segment of siteUrl if it has no
            // trailing slash; "paper LANTERNS" is sent as "paper%20LANTERNS".
            string url = new Uri(new Uri(siteUrl), "search?q=" + Uri.EscapeDataString(query)).ToString();
            return HtmlParser.ParseSearchResults(Download(url), siteUrl);
        }

        internal string GetLyrics(Models.PageInfo info)
        {
            return HtmlParser.ParseLyrics(Download(info.Page));
        }

        static string Download(string url)
        {
            using (WebClient client = new WebClient())
            {
                // Pages are decoded as UTF-8 rather than with WebClient's default encoding.
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }
    }
}
