/*
 * Lets the user type a song name, searches the lyrics site named by the LyricsSiteUrl app setting
 * through LyricsProvider, and shows the chosen song in the embedded browser. If a search finds
 * several songs, a picker dialog chooses one; if it finds one, that song is used directly. Showing
 * lyrics keeps the title and text in fields and enables the e-mail button, which passes those
 * fields to MapiMailSender.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using WebResourceProvider;

namespace Lyrics
{
    partial class Form1 : Form
    {
        LyricsProvider provider;
        string shownTitle;
        string shownLyrics;

        public Form1()
        {
            InitializeComponent();
            // If the LyricsSiteUrl setting is missing, null reaches the provider, and nothing
            // fails until Search builds its Uri.
            provider = new LyricsProvider(ConfigurationManager.AppSettings["LyricsSiteUrl"]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxSong = new TextBox();
            this.buttonSearch = new Button();
            this.buttonMail = new Button();
            this.panelSearch = new Panel();
            this.browser = new Browser.MouseSafeWebBrowser();
            this.panelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSong
            // 
            this.textBoxSong.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.textBoxSong.Location = new Point(8, 8);
            this.textBoxSong.Name = "textBoxSong";
            this.textBoxSong.Size = new Size(314, 20);
            this.textBoxSong.TabIndex = 0;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonSearch.Location = new Point(328, 6);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new Size(75, 23);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
            // 
            // buttonMail
            // 
            this.buttonMail.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonMail.Enabled = false;
            this.buttonMail.Location = new Point(409, 6);
            this.buttonMail.Name = "buttonMail";
            this.buttonMail.Size = new Size(75, 23);
            this.buttonMail.TabIndex = 2;
            this.buttonMail.Text = "E-mail";
            this.buttonMail.UseVisualStyleBackColor = true;
            this.buttonMail.Click += new EventHandler(this.buttonMail_Click);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.textBoxSong);
            this.panelSearch.Controls.Add(this.buttonSearch);
            this.panelSearch.Controls.Add(this.buttonMail);
            this.panelSearch.Dock = DockStyle.Top;
            this.panelSearch.Location = new Point(0, 0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new Size(492, 35);
            this.panelSearch.TabIndex = 0;
            // 
            // browser
            // 
            this.browser.Dock = DockStyle.Fill;
            this.browser.Location = new Point(0, 35);
            this.browser.Name = "browser";
            this.browser.Size = new Size(492, 431);
            this.browser.TabIndex = 1;
            // 
            // Form1
            // 
            this.AcceptButton = this.buttonSearch;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(492, 466);
            this.Controls.Add(this.browser);
            this.Controls.Add(this.panelSearch);
            this.Name = "Form1";
            this.Text = Metadata.AppInfo.ProductNameWithVersion;
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.ResumeLayout(false);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // The search and lyrics downloads run on the UI thread, so the window waits until both
            // requests return.
            List<Models.PageInfo> infos = provider.Search(textBoxSong.Text);
            Models.PageInfo info = null;
            if (infos.Count == 0)
            {
                MessageBox.Show(this, "No lyrics were found for this song.", Text);
                return;
            }
            if (infos.Count == 1)
            {
                info = infos[0];
            }
            else
            {
                using (Forms.SongPickerForm picker = new Forms.SongPickerForm(infos))
                {
                    // A cancelled picker leaves info null, so no lyrics are shown and the mail
                    // button keeps its state.
                    if (picker.ShowDialog(this) == DialogResult.OK)
                        info = picker.GetSelectedItem() as Models.PageInfo;
                }
            }
            if (info != null)
                ShowLyrics(info.Title, provider.GetLyrics(info));
        }

        private void ShowLyrics(string title, string lyrics)
        {
            // The mail button sends these stored values, not the current text box contents.
            shownTitle = title;
            shownLyrics = lyrics;
            // Title and lyrics are HTML-encoded, so text such as "<no>" appears literally; the pre
            // element keeps the lyrics' line breaks.
            browser.DocumentText = "<html><body><h2>" + WebUtility.HtmlEncode(title) + "</h2><pre>"
                + WebUtility.HtmlEncode(lyrics) + "</pre></body></html>";
            buttonMail.Enabled = true;
        }

        private void buttonMail_Click(object sender, EventArgs e)
        {
            new Mail.MapiMailSender().SendMailWithDialog(shownTitle, shownLyrics);
        }
    }
}
