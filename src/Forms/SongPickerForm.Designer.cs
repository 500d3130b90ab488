using System.ComponentModel;
using System.Windows.Forms;

namespace Forms
{
    partial class SongPickerForm
    {
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.ListBox listBox;
		private System.Windows.Forms.Panel panelButtons;
	}
}
