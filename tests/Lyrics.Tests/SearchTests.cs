/*
 * Runs LyricsProvider against the site named by LyricsSiteUrl in the main program's configuration,
 * covering multi-word search, empty results and lyrics text. Also checks that SongPickerForm lists
 * PageInfo titles and returns the selected instance.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Models;
using WebResourceProvider;
using Xunit;

namespace Lyrics.Tests
{
    // Runs against the lyrics site stand-in (stubs/lyrics_site.py), started by the README's test command.
    public class SearchTests
    {
        /// <summary>
        /// Reads the configuration of the assembly that holds Form1, not the test host's own
        /// AppSettings.
        /// </summary>
        static readonly string SiteUrl = ConfigurationManager.OpenExeConfiguration(typeof(Form1).Assembly.Location)
            .AppSettings.Settings["LyricsSiteUrl"].Value;

        readonly LyricsProvider provider = new LyricsProvider(SiteUrl);

        [Fact]
        public void SearchFindsEverySongThatHoldsAllWords()
        {
            List<PageInfo> infos = provider.Search("paper LANTERNS");

            // Expected titles come back in page order, and the mixed-case query still matches both
            // songs.
            Assert.Equal(new[] { "Paper Lanterns - Harbour Lights", "Paper Lanterns - Kettle Song" }, infos.Select(i => i.Title));
            Assert.Equal(new[] { SiteUrl + "song/1", SiteUrl + "song/2" }, infos.Select(i => i.Page));
        }

        [Fact]
        public void SearchWithNoMatchOrEmptyQueryFindsNothing()
        {
            Assert.Empty(provider.Search("no such song"));
            // An empty query is sent as "search?q=" with nothing after it.
            Assert.Empty(provider.Search(""));
        }

        [Fact]
        public void LyricsComeBackAsPlainText()
        {
            string lyrics = provider.GetLyrics(provider.Search("kettle")[0]);

            // ParseLyrics joins lines with Environment.NewLine, so line endings are normalized
            // before comparing.
            Assert.Equal("Put the kettle on, the rain is here,\ntwo cups, one spoon, <no> sugar, dear.", lyrics.Replace("\r\n", "\n"));
        }

        [Fact]
        public void SongPickerListsTitlesAndReturnsTheSelectedOne()
        {
            List<PageInfo> infos = new List<PageInfo> { new PageInfo("a", "First"), new PageInfo("b", "Second") };
            using (Forms.SongPickerForm picker = new Forms.SongPickerForm(infos))
            {
                ListBox list = picker.Controls.OfType<ListBox>().Single();
                Assert.Equal(new[] { "First", "Second" }, list.Items.Cast<object>().Select(i => i.ToString()));

                list.SelectedIndex = 1;
                // Assert.Same checks that the picker returns the very PageInfo instance it was
                // given.
                Assert.Same(infos[1], picker.GetSelectedItem());
            }
        }
    }
}
