/*
 * Shows a borderless, 90%-opaque about dialog with an image, the product title, version, license
 * text and clickable contact links. The OK button is both AcceptButton and CancelButton, so Enter
 * or Escape closes the dialog with DialogResult.OK. The constructor builds the controls, swaps in
 * a larger title font and fills the version label at run time. Each link's Click handler passes
 * that link's own displayed text to the shell, so the text and the link target cannot drift apart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
    /// <summary>
    /// Summary description for AboutBox.
    /// </summary>
    public class AboutBox : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Button button_OK;
        internal System.Windows.Forms.Label label_Email;
        internal System.Windows.Forms.LinkLabel linkLabel_web;
        internal System.Windows.Forms.LinkLabel linkLabel_Email_mailru;
        internal System.Windows.Forms.PictureBox pictureBox_PITMailer;
        internal System.Windows.Forms.Label label_Version;
        internal System.Windows.Forms.Label label_PITMailer;
        internal System.Windows.Forms.Label label_Year;
        internal System.Windows.Forms.Label label_Developer;
        internal System.Windows.Forms.LinkLabel linkLabel_Email_gmail;
        private TextBox textBox_License;
        internal System.Windows.Forms.Label label_web;


        public AboutBox()
        {
            InitializeComponent();
            // If the font cannot be created, the exception is swallowed and the title keeps the
            // font set by InitializeComponent.
            try
            {
                label_PITMailer.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.75F,
                    System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(204)));
            }
            catch (Exception)
            { }

            label_Version.Text = Application.ProductVersion;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on an explicit Dispose, not when called from the
            // finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.button_OK = new System.Windows.Forms.Button();
            this.label_Email = new System.Windows.Forms.Label();
            this.linkLabel_web = new System.Windows.Forms.LinkLabel();
            this.linkLabel_Email_mailru = new System.Windows.Forms.LinkLabel();
            this.pictureBox_PITMailer = new System.Windows.Forms.PictureBox();
            this.label_Version = new System.Windows.Forms.Label();
            this.label_PITMailer = new System.Windows.Forms.Label();
            this.label_Year = new System.Windows.Forms.Label();
            this.label_Developer = new System.Windows.Forms.Label();
            this.label_web = new System.Windows.Forms.Label();
            this.linkLabel_Email_gmail = new System.Windows.Forms.LinkLabel();
            this.textBox_License = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_PITMailer)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_OK.ForeColor = System.Drawing.Color.White;
            this.button_OK.Location = new System.Drawing.Point(332, 248);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(88, 24);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "OK";
            // 
            // label_Email
            // 
            this.label_Email.BackColor = System.Drawing.Color.Black;
            this.label_Email.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_Email.ForeColor = System.Drawing.Color.White;
            this.label_Email.Location = new System.Drawing.Point(8, 224);
            this.label_Email.Name = "label_Email";
            this.label_Email.Size = new System.Drawing.Size(40, 16);
            this.label_Email.TabIndex = 9;
            this.label_Email.Text = "E-mail:";
            // 
            // linkLabel_web
            // 
            this.linkLabel_web.Location = new System.Drawing.Point(64, 256);
            this.linkLabel_web.Name = "linkLabel_web";
            this.linkLabel_web.Size = new System.Drawing.Size(200, 16);
            this.linkLabel_web.TabIndex = 2;
            this.linkLabel_web.TabStop = true;
            this.linkLabel_web.Text = "http://www.calendar-software.example";
            this.linkLabel_web.Click += new System.EventHandler(this.linkLabel_web_Click);
            // 
            // linkLabel_Email_mailru
            // 
            this.linkLabel_Email_mailru.Location = new System.Drawing.Point(64, 240);
            this.linkLabel_Email_mailru.Name = "linkLabel_Email_mailru";
            this.linkLabel_Email_mailru.Size = new System.Drawing.Size(200, 16);
            this.linkLabel_Email_mailru.TabIndex = 1;
            this.linkLabel_Email_mailru.TabStop = true;
            this.linkLabel_Email_mailru.Text = "support@calendar-software.example";
            this.linkLabel_Email_mailru.Click += new System.EventHandler(this.linkLabel_Email_mailru_Click);
            // 
            // pictureBox_PITMailer
            // 
            this.pictureBox_PITMailer.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_PITMailer.Image")));
            this.pictureBox_PITMailer.Location = new System.Drawing.Point(8, 16);
            this.pictureBox_PITMailer.Name = "pictureBox_PITMailer";
            this.pictureBox_PITMailer.Size = new System.Drawing.Size(189, 118);
            this.pictureBox_PITMailer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_PITMailer.TabIndex = 14;
            this.pictureBox_PITMailer.TabStop = false;
            // 
            // label_Version
            // 
            this.label_Version.BackColor = System.Drawing.Color.Black;
            this.label_Version.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_Version.ForeColor = System.Drawing.Color.White;
            this.label_Version.Location = new System.Drawing.Point(8, 144);
            this.label_Version.Name = "label_Version";
            this.label_Version.Size = new System.Drawing.Size(64, 16);
            this.label_Version.TabIndex = 5;
            this.label_Version.Text = "1.0.0.0";
            this.label_Version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_PITMailer
            // 
            this.label_PITMailer.BackColor = System.Drawing.Color.Black;
            this.label_PITMailer.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_PITMailer.ForeColor = System.Drawing.Color.SkyBlue;
            this.label_PITMailer.Location = new System.Drawing.Point(224, 24);
            this.label_PITMailer.Name = "label_PITMailer";
            this.label_PITMailer.Size = new System.Drawing.Size(192, 104);
            this.label_PITMailer.TabIndex = 4;
            this.label_PITMailer.Text = "Calendar Visual Designer";
            this.label_PITMailer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Year
            // 
            this.label_Year.BackColor = System.Drawing.Color.Black;
            this.label_Year.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_Year.ForeColor = System.Drawing.Color.White;
            this.label_Year.Location = new System.Drawing.Point(355, 144);
            this.label_Year.Name = "label_Year";
            this.label_Year.Size = new System.Drawing.Size(69, 16);
            this.label_Year.TabIndex = 6;
            this.label_Year.Text = "2005 - 2007";
            this.label_Year.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_Developer
            // 
            this.label_Developer.BackColor = System.Drawing.Color.Black;
            this.label_Developer.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_Developer.ForeColor = System.Drawing.Color.White;
            this.label_Developer.Location = new System.Drawing.Point(8, 208);
            this.label_Developer.Name = "label_Developer";
            this.label_Developer.Size = new System.Drawing.Size(224, 16);
            this.label_Developer.TabIndex = 8;
            this.label_Developer.Text = "Developer: Jane Doe";
            // 
            // label_web
            // 
            this.label_web.BackColor = System.Drawing.Color.Black;
            this.label_web.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_web.ForeColor = System.Drawing.Color.White;
            this.label_web.Location = new System.Drawing.Point(8, 256);
            this.label_web.Name = "label_web";
            this.label_web.Size = new System.Drawing.Size(40, 16);
            this.label_web.TabIndex = 10;
            this.label_web.Text = "Web:";
            // 
            // linkLabel_Email_gmail
            // 
            this.linkLabel_Email_gmail.Location = new System.Drawing.Point(64, 224);
            this.linkLabel_Email_gmail.Name = "linkLabel_EMail_gmail";
            this.linkLabel_Email_gmail.Size = new System.Drawing.Size(200, 16);
            this.linkLabel_Email_gmail.TabIndex = 0;
            this.linkLabel_Email_gmail.TabStop = true;
            this.linkLabel_Email_gmail.Text = "jane.doe@calendar-software.example";
            this.linkLabel_Email_gmail.Click += new System.EventHandler(this.linkLabel_Email_gmail_Click);
            // 
            // textBox_License
            // 
            this.textBox_License.BackColor = System.Drawing.Color.Black;
            this.textBox_License.ForeColor = System.Drawing.Color.White;
            this.textBox_License.Location = new System.Drawing.Point(12, 163);
            this.textBox_License.Multiline = true;
            this.textBox_License.Name = "textBox_License";
            this.textBox_License.Size = new System.Drawing.Size(408, 42);
            this.textBox_License.TabIndex = 15;
            this.textBox_License.Text = resources.GetString("textBox_License.Text");
            // 
            // AboutBox
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(432, 281);
            this.Controls.Add(this.textBox_License);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_Email);
            this.Controls.Add(this.linkLabel_web);
            this.Controls.Add(this.linkLabel_Email_gmail);
            this.Controls.Add(this.linkLabel_Email_mailru);
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.label_PITMailer);
            this.Controls.Add(this.label_Year);
            this.Controls.Add(this.label_Developer);
            this.Controls.Add(this.label_web);
            this.Controls.Add(this.pictureBox_PITMailer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutBox";
            this.Opacity = 0.9D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About DB Calendar Visual Designer";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_PITMailer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void linkLabel_Email_mailru_Click(object sender, System.EventArgs e)
        {
            // Builds a mailto: URI from the label text, so editing the Text also changes the
            // address the mail client receives.
            System.Diagnostics.Process.Start(String.Format("mailto:{0}", linkLabel_Email_mailru.Text));
        }

        private void linkLabel_Email_gmail_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(String.Format("mailto:{0}", linkLabel_Email_gmail.Text));
        }

        private void linkLabel_web_Click(object sender, System.EventArgs e)
        {
            // The label text itself is the start target, so it must stay a complete URL the shell
            // can open.
            System.Diagnostics.Process.Start(linkLabel_web.Text);
        }
    }
}
