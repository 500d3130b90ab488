/*
 * A dialog that lists PageInfo items and lets the caller read the chosen one after OK or Cancel
 * closes it. Each item is shown by its ToString text. The constructor builds the controls first
 * and then stores the list and fills the list box, so InitializeComponent must run before
 * FillList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Forms
{
    partial class SongPickerForm : Form
    {
        List<Models.PageInfo> pageInfos;

        internal SongPickerForm(List<Models.PageInfo> infos)
        {
            InitializeComponent();
            pageInfos = infos;
            FillList();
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
            this.buttonCancel = new Button();
            this.buttonOk = new Button();
            this.listBox = new ListBox();
            this.panelButtons = new Panel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(205, 6);
            this.buttonCancel.Name = StringDecoder.DecodeBase64Text("YgB1AHQAdABvAG4AQwBhAG4AYwBlAGwA");
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = StringDecoder.DecodeBase64Text("QwBhAG4AYwBlAGwA");
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(124, 6);
            this.buttonOk.Name = StringDecoder.DecodeBase64Text("YgB1AHQAdABvAG4ATwBrAA==");
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = StringDecoder.DecodeBase64Text("TwBrAA==");
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // listBox
            // 
            this.listBox.Dock = DockStyle.Fill;
            this.listBox.FormattingEnabled = true;
            this.listBox.Location = new Point(0, 0);
            this.listBox.Name = StringDecoder.DecodeBase64Text("bABpAHMAdABCAG8AeABNAHAAMwA=");
            this.listBox.Size = new Size(292, 225);
            this.listBox.TabIndex = 2;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new Point(0, 231);
            this.panelButtons.Name = StringDecoder.DecodeBase64Text("cABhAG4AZQBsAEIAdQB0AHQAbwBuAHMA");
            this.panelButtons.Size = new Size(292, 35);
            this.panelButtons.TabIndex = 3;
            // 
            // SelectPageWindow
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(292, 266);
            this.Controls.Add(this.listBox);
            this.Controls.Add(this.panelButtons);
            this.Name = StringDecoder.DecodeBase64Text("cwBlAGwAZQBjAHQAUABhAGcAZQBXAGkAbgBkAG8AdwA=");
            this.Text = StringDecoder.DecodeBase64Text("QwBoAG8AbwBzAGUAIABNAHAAMwA=");
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the PageInfo object itself, or null when nothing is selected, so the caller must
        /// cast it.
        /// </summary>
        public object GetSelectedItem()
        {
            return this.listBox.SelectedItem;
        }

        private void FillList()
        {
            // Clearing first means a null list leaves the box empty.
            this.listBox.Items.Clear();
            if (pageInfos != null)
            {
                for (int i = 0; i < pageInfos.Count; ++i)
                {
                    this.listBox.Items.Add(pageInfos[i]);
                }
            }
        }

    }
}
