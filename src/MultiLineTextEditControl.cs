using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Drop-down property grid editor that fills its area with a multi-line text box.
	/// </summary>
	public class MultiLineTextEditControl : CalendarVisualDesigner.DropDownPropertyGridEditControl
	{
		internal System.Windows.Forms.TextBox textBox_Main;
		private System.ComponentModel.Container components = null;

		public MultiLineTextEditControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox_Main = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox_Main
			// 
			this.textBox_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_Main.Location = new System.Drawing.Point(0, 0);
			this.textBox_Main.Multiline = true;
			this.textBox_Main.Name = "textBox_Main";
			this.textBox_Main.Size = new System.Drawing.Size(150, 150);
			this.textBox_Main.TabIndex = 0;
			this.textBox_Main.Text = "";
			// 
			// MultiLineTextEditControl
			// 
			this.Controls.Add(this.textBox_Main);
			this.Name = "MultiLineTextEditControl";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Text reads and writes the inner text box, not the control's own caption, so the editor's
		/// value is whatever the user typed.
		/// </summary>
		public override string Text
		{
			get
			{
				return textBox_Main.Text;
			}
			set
			{
				textBox_Main.Text = value;
			}
		}
	}
}
