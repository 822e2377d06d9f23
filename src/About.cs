/*
 * A fixed-size modal About dialog that shows the assembly's name and version above an OK button.
 * OK returns DialogResult.OK and is also the AcceptButton, so Enter closes the dialog too.
 */
using System.Reflection;
using System.Windows.Forms;

namespace UDC2Stick
{
    public class About : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Text_Program;
        private System.Windows.Forms.Button IDC_BUTTON_OK;

        public About()
        {
            InitializeComponent();
            // Names the program and its version, both read from the assembly.
            AssemblyName name = typeof(About).Assembly.GetName();
            Text_Program.Text = name.Name + "\nVersion " + name.Version.ToString();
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
            this.Text_Program = new System.Windows.Forms.Label();
            this.IDC_BUTTON_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // Text_Program
            //
            this.Text_Program.Location = new System.Drawing.Point(12, 15);
            this.Text_Program.Name = "Text_Program";
            this.Text_Program.Size = new System.Drawing.Size(260, 40);
            this.Text_Program.TabIndex = 0;
            this.Text_Program.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // IDC_BUTTON_OK
            //
            this.IDC_BUTTON_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.IDC_BUTTON_OK.Location = new System.Drawing.Point(104, 68);
            this.IDC_BUTTON_OK.Name = "IDC_BUTTON_OK";
            this.IDC_BUTTON_OK.Size = new System.Drawing.Size(75, 23);
            this.IDC_BUTTON_OK.TabIndex = 1;
            this.IDC_BUTTON_OK.Text = "OK";
            this.IDC_BUTTON_OK.UseVisualStyleBackColor = true;
            //
            // About
            //
            this.AcceptButton = this.IDC_BUTTON_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 103);
            this.Controls.Add(this.Text_Program);
            this.Controls.Add(this.IDC_BUTTON_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
