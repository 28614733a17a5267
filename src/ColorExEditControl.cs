/*
 * Drop-down editor for a colour with four sliders, indexed A, R, G, B as in szChannels_. Every
 * slider change repaints the demo label with the combined Color. When AlphaChanging is off, the
 * alpha slider is disabled and Color reports full opacity whatever that slider holds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Drop-down property grid editor with one slider per colour channel and a sample of the
	/// colour.
	/// </summary>
	public class ColorExEditControl : CalendarVisualDesigner.DropDownPropertyGridEditControl
	{
		internal ColorDemoLabel label_Demo;
		internal System.Windows.Forms.TrackBar[] trackBars;
		private static readonly string[] szChannels_ = { "A", "R", "G", "B" };

		public ColorExEditControl()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Each channel row is 45 pixels below the last. Its caption sits 4 pixels lower than its
		/// slider so the two line up, and the slider range 0 to 255 matches one byte of a Color.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.label_Demo = new ColorDemoLabel();
			this.label_Demo.Location = new System.Drawing.Point(0, 0);
			this.label_Demo.Size = new System.Drawing.Size(200, 20);
			this.Controls.Add(this.label_Demo);
			this.trackBars = new System.Windows.Forms.TrackBar[szChannels_.Length];
			for (int i = 0; i < szChannels_.Length; i++)
			{
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.Text = szChannels_[i];
				label.Location = new System.Drawing.Point(0, 28 + i * 45);
				label.Size = new System.Drawing.Size(16, 20);
				this.Controls.Add(label);

				this.trackBars[i] = new System.Windows.Forms.TrackBar();
				this.trackBars[i].Maximum = 255;
				this.trackBars[i].TickFrequency = 32;
				this.trackBars[i].Location = new System.Drawing.Point(16, 24 + i * 45);
				this.trackBars[i].Size = new System.Drawing.Size(176, 45);
				this.trackBars[i].ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
				this.Controls.Add(this.trackBars[i]);
			}
			this.Name = "ColorExEditControl";
			this.Size = new System.Drawing.Size(200, 204);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// With alpha changing off, the colour stays opaque and its slider is disabled.
		/// </summary>
		public bool AlphaChanging
		{
			get { return trackBars[0].Enabled; }
			set { trackBars[0].Enabled = value; }
		}

		public Color Color
		{
			get
			{
				// With the alpha slider disabled, alpha is forced to 255. A slider showing 128
				// still yields an opaque colour.
				int nAlpha = AlphaChanging ? trackBars[0].Value : 255;
				return Color.FromArgb(nAlpha, trackBars[1].Value, trackBars[2].Value, trackBars[3].Value);
			}
			set
			{
				// All four sliders are set, alpha included, even when the alpha slider is
				// disabled. Each assignment may raise ValueChanged, so the demo can repaint up to
				// four times.
				trackBars[0].Value = value.A;
				trackBars[1].Value = value.R;
				trackBars[2].Value = value.G;
				trackBars[3].Value = value.B;
			}
		}

		private void trackBar_ValueChanged(object sender, System.EventArgs e)
		{
			label_Demo.DemoColor = Color;
		}
	}
}
