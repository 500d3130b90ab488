using System;
using WebResourceProvider;
using StringParser;
using System.Windows.Forms;

namespace Metadata
{
    class AppInfo
    {
        public const string Company = "Galnelia Ltd.";
        public const string VersionMajor = "1";
        public const string VersionMinor = "4";
        public const string VersionBuild = "0";
        public const string VersionPatch = "0";
        /// <summary>
        /// Version, ProductNameWithVersion and Description are literal strings, not built from the
        /// parts, so a version change must edit all of them together.
        /// </summary>
        public const string Version = "1.4.0";
        public const string ProductName = "LyricsGetter";
        public const string ProductNameWithVersion = "LyricsGetter 1.4.0";
        public const string CopyrightYear = "2008";
        public const string Copyright = "Copyright © Galnelia Ltd. 2008";
        public const string Description = "LyricsGetter 1.4.0 allows to search and download video from YouTube in 1 click.";
        public const string WebsiteUrl = "http://www.vendorsite.example";
        public const string BuyUrl = "http://www.vendorsite.example/buy.php";
        
        public const int DefaultLimit = 7;
    }
}
