/*
 * Checks the document view of the main form: zoom commands, zoomed drawing, a partial repaint,
 * designer marks, and the cursor position in the status bar. Each test opens a fresh form with
 * Ui.Start and drives it in one of two ways: by clicking menu items, or by calling protected
 * handlers by name through Ui.Call or Items.Mouse. It then checks the view panel, the menu checks,
 * the toolbar buttons and the status bar text. A new form starts at 50 % zoom, which the first and
 * last tests rely on.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class ViewTests
	{
		[Fact]
		public void ZoomCommandsRedrawTheMenuCheckAndStatusBar()
		{
			using (MainForm form = Ui.Start())
			{
				Size page = Document.ActiveDocument.ViewSize;
				Assert.Equal("50 %", form.statusBarPanel_Zoom.Text);
				form.menuItem_View_Zoom_25.PerformClick();
				Assert.Equal(0.25f, form.panel_DocumentView.Zoom);
				// At 25 % the panel is a quarter of the page each way, using integer division, so
				// odd sizes round down.
				Assert.Equal(new Size(page.Width / 4, page.Height / 4), form.panel_DocumentView.Size);
				Assert.True(form.menuItem_View_Zoom_25.Checked);
				Assert.False(form.menuItem_View_Zoom_50.Checked);
				Assert.Equal("25 %", form.statusBarPanel_Zoom.Text);

				// The toolbar zoom button steps 25 -> 50 -> 100 -> 10.
				ToolBarButtonClickEventArgs e = new ToolBarButtonClickEventArgs(form.toolBarButton_View_Zoom);
				// The same click arguments are reused for every step of the cycle.
				Ui.Call(form.toolBar_Main, "OnButtonClick", e);
				Assert.Equal(0.5f, form.panel_DocumentView.Zoom);
				Ui.Call(form.toolBar_Main, "OnButtonClick", e);
				// These two steps go 50 -> 100 -> 10, so only the final state is checked.
				Ui.Call(form.toolBar_Main, "OnButtonClick", e);
				Assert.Equal(0.1f, form.panel_DocumentView.Zoom);
				Assert.True(form.menuItem_View_Zoom_10.Checked);
				Assert.Equal("10 %", form.statusBarPanel_Zoom.Text);
			}
		}

		[Fact]
		public void ZoomedPageIsDrawnSmaller()
		{
			using (MainForm form = Ui.Start())
			{
				// A white to black gradient runs down the page: at 50 % its bottom row is the
				// view's row 499.
				Document.ActiveDocument.IsGradientBackground = true;
				// DrawPicture renders a 500 by 500 area at zoom 0.5 into a new bitmap; the last
				// argument is true only in the second call, where the selection frame must appear.
				using (Graphics g = form.panel_DocumentView.CreateGraphics())
				using (Bitmap bmp = (Bitmap)Ui.Call(form.panel_DocumentView, "DrawPicture", g, new Rectangle(0, 0, 500, 500), 0.5f, false))
				{
					// Row 498 sits just above the gradient's bottom row, so it must be nearly
					// black.
					Assert.True(bmp.GetPixel(10, 498).GetBrightness() < 0.1f);

					// The new label at 50, 50 - 150, 150 has its selection frame at 25 - 75.
					form.menuItem_Designer_NewCustomItem.PerformClick();
					// Point 75, 75 is the frame's corner, so it must differ from the drawing
					// without selection.
					using (Bitmap sel = (Bitmap)Ui.Call(form.panel_DocumentView, "DrawPicture", g, new Rectangle(0, 0, 500, 500), 0.5f, true))
						Assert.NotEqual(bmp.GetPixel(75, 75), sel.GetPixel(75, 75));
				}
			}
		}

		[Fact]
		public void APaintDrawsAllItemsInItsRectangle()
		{
			using (MainForm form = Ui.Start())
			using (Bitmap bmp = new Bitmap(form.panel_DocumentView.Width, form.panel_DocumentView.Height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// Only March has changed, but the paint covers January too, as Mono's does.
				g.Clear(Color.White);
				Rectangle january = Items.Month(Month.MonthInYearType.January).Rect;
				// After the reset, March is the only changed area.
				form.panel_DocumentView.ChangedRegion.Reset();
				form.panel_DocumentView.ChangedRegion.AddRect(Items.Month(Month.MonthInYearType.March).Rect);
				// The paint rectangle is the top half of the panel, which holds January.
				Ui.Call(form.panel_DocumentView, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, bmp.Width, bmp.Height / 2)));
				// January's page rectangle is mapped to view coordinates at the current zoom. A 60
				// by 20 pixel box around it is then searched for any dark pixel, which shows its
				// text was drawn.
				Point pt = Items.Centre(january, form.panel_DocumentView.Zoom);
				bool drawn = false;
				for (int x = pt.X - 30; x < pt.X + 30; x++)
					for (int y = pt.Y - 10; y < pt.Y + 10; y++)
						drawn |= bmp.GetPixel(x, y).GetBrightness() < 0.5f;
				Assert.True(drawn);
			}
		}

		[Fact]
		public void DesignerMarksToggleTheOutlines()
		{
			using (MainForm form = Ui.Start())
			{
				Assert.False(form.panel_DocumentView.ShowMarkers);
				form.menuItem_View_DesignerMarks.PerformClick();
				Assert.True(form.panel_DocumentView.ShowMarkers);
				Assert.True(form.menuItem_View_DesignerMarks.Checked);
				// The menu check and the toolbar button follow the same flag.
				Assert.True(form.toolBarButton_View_DesignerMarks.Pushed);
				form.menuItem_View_DesignerMarks.PerformClick();
				Assert.False(form.toolBarButton_View_DesignerMarks.Pushed);
			}
		}

		[Fact]
		public void StatusBarShowsTheCursorInPageUnits()
		{
			using (MainForm form = Ui.Start())
			{
				Items.Mouse(form.panel_DocumentView, "OnMouseMove", 100, 40);
				// At the starting 50 % zoom, view point 100, 40 is page point 200, 80.
				Assert.Equal("200, 80", form.statusBarPanel_CursorPos.Text);
				form.menuItem_View_Zoom_100.PerformClick();
				Items.Mouse(form.panel_DocumentView, "OnMouseMove", 100, 40);
				Assert.Equal("100, 40", form.statusBarPanel_CursorPos.Text);
				Ui.Call(form.panel_DocumentView, "OnMouseLeave", System.EventArgs.Empty);
				// Leaving the panel clears the cursor text.
				Assert.Equal("", form.statusBarPanel_CursorPos.Text);
			}
		}
	}
}
