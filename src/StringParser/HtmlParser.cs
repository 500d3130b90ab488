/*
 * Pulls data out of the lyrics site's HTML with regular expressions: links with class "song"
 * become search results, and the first div with class "lyrics" becomes plain text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace StringParser
{
    class HtmlParser
    {
        internal static List<Models.PageInfo> ParseSearchResults(string html, string baseUrl)
        {
            List<Models.PageInfo> infos = new List<Models.PageInfo>();
            // The pattern needs exactly this attribute order and quoting, and without Singleline
            // the link text cannot span lines.
            foreach (Match match in Regex.Matches(html, "<a class=\"song\" href=\"([^\"]*)\">(.*?)</a>"))
            {
                // A relative href such as "song/1" resolves against baseUrl, giving baseUrl +
                // "song/1" when baseUrl ends in a slash.
                string page = new Uri(new Uri(baseUrl), WebUtility.HtmlDecode(match.Groups[1].Value)).ToString();
                infos.Add(new Models.PageInfo(page, WebUtility.HtmlDecode(match.Groups[2].Value)));
            }
            return infos;
        }

        internal static string ParseLyrics(string html)
        {
            // With no match, Groups[1].Value is empty, so the method returns "". The lazy match
            // stops at the first closing div.
            Match match = Regex.Match(html, "<div class=\"lyrics\">(.*?)</div>", RegexOptions.Singleline);
            // Raw newlines are removed first, so only br tags produce line breaks.
            string text = Regex.Replace(match.Groups[1].Value, "[\r\n]", "");
            text = Regex.Replace(text, "<br\\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
            // Entities are decoded after tags are stripped, so "&lt;no&gt;" survives as the text
            // "<no>".
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
        }
    }
}
