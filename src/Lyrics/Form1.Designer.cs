using System.ComponentModel;
using System.Windows.Forms;

namespace Lyrics
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBoxSong;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Button buttonMail;
        private System.Windows.Forms.Panel panelSearch;
        private Browser.MouseSafeWebBrowser browser;
    }
}
