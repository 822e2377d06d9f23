/*
 * A fixed-size modal dialog that loads a text file into a read-only text box that scrolls and does
 * not wrap, and uses the file name as its caption. The constructor reads the whole file, so if the
 * file is missing, File.ReadAllText throws and no dialog is built.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace UDC2Stick
{
    public class HelpDlg : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox HelpTextBox;
        private System.Windows.Forms.Button IDC_BUTTON_OK;

        /// <summary>
        /// Shows the text file fileName from the program's folder: the application base folder, which
        /// is Application.StartupPath unless another program hosts the form.
        /// </summary>
        public HelpDlg(string fileName)
        {
            InitializeComponent();
            Text = fileName;
            HelpTextBox.Text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
            // Puts the caret at the start with no text selected.
            HelpTextBox.Select(0, 0);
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
            this.HelpTextBox = new System.Windows.Forms.TextBox();
            this.IDC_BUTTON_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // HelpTextBox
            //
            this.HelpTextBox.Location = new System.Drawing.Point(12, 12);
            this.HelpTextBox.Multiline = true;
            this.HelpTextBox.Name = "HelpTextBox";
            this.HelpTextBox.ReadOnly = true;
            this.HelpTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.HelpTextBox.Size = new System.Drawing.Size(460, 300);
            this.HelpTextBox.TabIndex = 0;
            this.HelpTextBox.WordWrap = false;
            //
            // IDC_BUTTON_OK
            //
            this.IDC_BUTTON_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.IDC_BUTTON_OK.Location = new System.Drawing.Point(397, 322);
            this.IDC_BUTTON_OK.Name = "IDC_BUTTON_OK";
            this.IDC_BUTTON_OK.Size = new System.Drawing.Size(75, 23);
            this.IDC_BUTTON_OK.TabIndex = 1;
            this.IDC_BUTTON_OK.Text = "OK";
            this.IDC_BUTTON_OK.UseVisualStyleBackColor = true;
            //
            // HelpDlg
            //
            this.AcceptButton = this.IDC_BUTTON_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 357);
            this.Controls.Add(this.HelpTextBox);
            this.Controls.Add(this.IDC_BUTTON_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
