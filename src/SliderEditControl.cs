using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Drop-down property grid editor with a slider for a value from 0 to 1.
	/// </summary>
	public class SliderEditControl : CalendarVisualDesigner.DropDownPropertyGridEditControl
	{
		internal System.Windows.Forms.TrackBar trackBar_Main;

		public SliderEditControl()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.trackBar_Main = new System.Windows.Forms.TrackBar();
			this.SuspendLayout();
			// 
			// trackBar_Main
			// 
			this.trackBar_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackBar_Main.Maximum = 100;
			this.trackBar_Main.TickFrequency = 10;
			this.trackBar_Main.Name = "trackBar_Main";
			// 
			// SliderEditControl
			// 
			this.Controls.Add(this.trackBar_Main);
			this.Name = "SliderEditControl";
			this.Size = new System.Drawing.Size(150, 45);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The slider has a hundred steps, so the value is kept to two decimals.
		/// </summary>
		public float Value
		{
			get { return trackBar_Main.Value / 100f; }
			set { trackBar_Main.Value = (int)System.Math.Round(value * 100); }
		}
	}
}
