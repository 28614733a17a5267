/*
 * Dialog for the JPEG quality option. The constructor loads Options.JpegQuality into the number
 * box, OK writes the box's value back, and Cancel closes the dialog without writing.
 */
namespace CalendarVisualDesigner
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
   
	/// <summary>
	/// Summary description for OptionsForm.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		#region ATL generated code
    internal System.Windows.Forms.GroupBox groupBox_JpegSettings;
    internal System.Windows.Forms.Label labelJpegQuality_;
    internal System.Windows.Forms.Button button_OK;
    internal System.Windows.Forms.Button button_Cancel;
    internal System.Windows.Forms.NumericUpDown numericUpDownJpegQuality_;
		
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if(disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
    #region Windows Form Designer generated code
        [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent() {
      this.groupBox_JpegSettings = new System.Windows.Forms.GroupBox();
      this.numericUpDownJpegQuality_ = new System.Windows.Forms.NumericUpDown();
      this.labelJpegQuality_ = new System.Windows.Forms.Label();
      this.button_OK = new System.Windows.Forms.Button();
      this.button_Cancel = new System.Windows.Forms.Button();
      this.groupBox_JpegSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownJpegQuality_)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox_JpegSettings
      // 
      this.groupBox_JpegSettings.Controls.Add(this.numericUpDownJpegQuality_);
      this.groupBox_JpegSettings.Controls.Add(this.labelJpegQuality_);
      this.groupBox_JpegSettings.Location = new System.Drawing.Point(8, 8);
      this.groupBox_JpegSettings.Name = "groupBox_JpegSettings";
      this.groupBox_JpegSettings.Size = new System.Drawing.Size(264, 64);
      this.groupBox_JpegSettings.TabIndex = 0;
      this.groupBox_JpegSettings.TabStop = false;
      this.groupBox_JpegSettings.Text = "JPEG settings:";
      // 
      // numericUpDownJpegQuality_
      // 
      this.numericUpDownJpegQuality_.Location = new System.Drawing.Point(56, 24);
      this.numericUpDownJpegQuality_.Minimum = new System.Decimal(new int[] {
                                                                              1,
                                                                              0,
                                                                              0,
                                                                              0});
      this.numericUpDownJpegQuality_.Name = "numericUpDownJpegQuality_";
      this.numericUpDownJpegQuality_.Size = new System.Drawing.Size(48, 20);
      this.numericUpDownJpegQuality_.TabIndex = 2;
      this.numericUpDownJpegQuality_.Value = new System.Decimal(new int[] {
                                                                            50,
                                                                            0,
                                                                            0,
                                                                            0});
      // 
      // labelJpegQuality_
      // 
      this.labelJpegQuality_.Location = new System.Drawing.Point(8, 24);
      this.labelJpegQuality_.Name = "labelJpegQuality_";
      this.labelJpegQuality_.Size = new System.Drawing.Size(48, 20);
      this.labelJpegQuality_.TabIndex = 0;
      this.labelJpegQuality_.Text = "Quality:";
      this.labelJpegQuality_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // button_OK
      // 
      this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_OK.Location = new System.Drawing.Point(104, 184);
      this.button_OK.Name = "button_OK";
      this.button_OK.Size = new System.Drawing.Size(80, 24);
      this.button_OK.TabIndex = 1;
      this.button_OK.Text = "OK";
      this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
      // 
      // button_Cancel
      // 
      this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.button_Cancel.Location = new System.Drawing.Point(192, 184);
      this.button_Cancel.Name = "button_Cancel";
      this.button_Cancel.Size = new System.Drawing.Size(80, 24);
      this.button_Cancel.TabIndex = 1;
      this.button_Cancel.Text = "Cancel";
      // 
      // OptionsForm
      // 
      this.AcceptButton = this.button_OK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.button_Cancel;
      this.ClientSize = new System.Drawing.Size(280, 214);
      this.Controls.Add(this.button_OK);
      this.Controls.Add(this.groupBox_JpegSettings);
      this.Controls.Add(this.button_Cancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OptionsForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Options";
      this.groupBox_JpegSettings.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownJpegQuality_)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
		
		public OptionsForm()
		{
			InitializeComponent();
			
			// NumericUpDown throws ArgumentOutOfRangeException if the stored quality lies outside
			// its range, minimum 1 and default maximum 100.
			numericUpDownJpegQuality_.Value = Options.JpegQuality;
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// Runs before the dialog closes with DialogResult.OK set on the button.
			Options.JpegQuality = (long)numericUpDownJpegQuality_.Value;
		}
	}
}
