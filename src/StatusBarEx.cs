using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Main window status bar. Its panels, added by MainForm, are: a spring, the picked colour
	/// caption, the owner-drawn picked colour, the zoom and the cursor position.
	/// </summary>
	public class StatusBarEx : StatusBar
	{
		private const int nLastPickedColorPanel_ = 2;
		private const int nZoomPanel_ = 3;
		private const int nCursorPosPanel_ = 4;

		private Color m_clrLastPicked;
		private bool m_bColorPicked = false;

		public Color LastPickedColor
		{
			get { return m_clrLastPicked; }
			set { m_clrLastPicked = value; }
		}

		public void OnNewZoom(float dZoom)
		{
			Panels[nZoomPanel_].Text = Math.Round(dZoom * 100) + " %";
		}

		/// <summary>
		/// The position is in page units; it is cleared when the mouse leaves the page.
		/// </summary>
		public void OnNewCursorPos(Point pt, bool bLeave)
		{
			if (bLeave)
				Panels[nCursorPosPanel_].Text = "";
			else
				Panels[nCursorPosPanel_].Text = pt.X + ", " + pt.Y;
		}

		public void OnNewPickedColor(Color clr)
		{
			m_clrLastPicked = clr;
			m_bColorPicked = true;
			Invalidate();
		}

		/// <summary>
		/// Draws a sample of the last picked colour with its value beside it; nothing before a
		/// colour has been picked.
		/// </summary>
		protected override void OnDrawItem(StatusBarDrawItemEventArgs e)
		{
			if (e.Panel == Panels[nLastPickedColorPanel_] && m_bColorPicked)
			{
				Rectangle rc = e.Bounds;
				Rectangle rcSample = new Rectangle(rc.X + 2, rc.Y + 2, rc.Height, rc.Height - 4);
				SolidBrush brush = new SolidBrush(m_clrLastPicked);
				e.Graphics.FillRectangle(brush, rcSample);
				e.Graphics.DrawRectangle(SystemPens.ControlText, rcSample);
				brush.Dispose();

				string szText = string.Format("ARGB {0}, {1}, {2}, {3}", m_clrLastPicked.A, m_clrLastPicked.R, m_clrLastPicked.G, m_clrLastPicked.B);
				e.Graphics.DrawString(szText, Font, SystemBrushes.ControlText, rcSample.Right + 4, rc.Y + 2);
			}
			base.OnDrawItem(e);
		}
	}
}
