/*
 * Edits the document and selected items through the property grids, finding rows by display name
 * with TypeDescriptor. It also drives the colour drop-down from a second thread and round-trips
 * the converters. The public holidays editor is checked for order, duplicates and saving to a
 * file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class PropertyTests
	{
		/// <summary>
		/// The grid row of a selected object, found by the name the grid shows.
		/// </summary>
		static PropertyDescriptor Row(object selected, string displayName)
		{
			// Returns the first property whose DisplayName matches, or null when none does.
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(selected))
				if (pd.DisplayName == displayName)
					return pd;
			return null;
		}

		[Fact]
		public void DocumentGridEditsTheDocumentUnderItsDisplayNames()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				object grid = form.propertyGrid_Document.SelectedObject;
				Row(grid, "Calendar Image Size").SetValue(grid, new Size(1200, 800));
				// A 1200 by 800 image is shown in a 600 by 400 panel, half size.
				Assert.Equal(new Size(600, 400), form.panel_DocumentView.Size);

				Row(grid, "Culture").SetValue(grid, new CultureInfo("fr-FR"));
				Month january = Items.Month(Month.MonthInYearType.January);
				Assert.Equal("janvier", ((SimpleTextLabel)((LabelCell)january.Ladder.GetCell(0)).Label).Text);

				Row(grid, "Year").SetValue(grid, 2030);
				Assert.Equal("2030", ((SimpleTextLabel)((YearLabel)doc.Items[12]).Label).Text);

				TypeConverter conv = Row(grid, "Bkg Color").Converter;
				Row(grid, "Bkg Color").SetValue(grid, conv.ConvertFrom("Red"));
				Assert.Equal(Color.Red.ToArgb(), doc.BackgroundColor.ColorValue.ToArgb());
				Assert.Equal("no holidays", Row(grid, "Public Holidays").Converter.ConvertTo(doc.PublicHolidays, typeof(string)));
				Assert.NotNull(new CommonMonthDataPropertyTab().Bitmap);
			}
		}

		[Fact]
		public void DaysOfWeekDirectionRelaysTheMonths()
		{
			using (MainForm form = Ui.Start())
			{
				Month january = Items.Month(Month.MonthInYearType.January);
				Assert.Equal(Common.DirectionType.Horizontal, Items.DoWDays(january).Direction);
				Size size = january.Rect.Size;
				object grid = form.propertyGrid_Document.SelectedObject;
				// Setting this row to Horizontal must leave the ladder Vertical, with the
				// days-of-week cell above the days cell.
				Row(grid, "Days of Week Direction").SetValue(grid, Common.DirectionType.Horizontal);
				Ui.Paint(form);
				Assert.Equal(Common.DirectionType.Vertical, Items.DoWDays(january).Direction);
				MonthDoWDaysLadder ladder = Items.DoWDays(january);
				Assert.True(ladder.GetCell(0).Rect.Bottom <= ladder.GetCell(1).Rect.Top);

				Row(grid, "Month Name Direction").SetValue(grid, Common.DirectionType.Vertical);
				Ui.Paint(form);
				Assert.Equal(Common.DirectionType.Horizontal, january.Ladder.Direction);
				Assert.True(january.Ladder.GetCell(0).Rect.Right <= january.Ladder.GetCell(1).Rect.Left);
			}
		}

		[Fact]
		public void ItemGridEditsTheSelectedItemsTogether()
		{
			using (MainForm form = Ui.Start())
			{
				Month january = Items.Month(Month.MonthInYearType.January);
				Month june = Items.Month(Month.MonthInYearType.June);
				Label nameJanuary = ((LabelCell)january.Ladder.GetCell(0)).Label;
				Label nameJune = ((LabelCell)june.Ladder.GetCell(0)).Label;
				SelectionManager.AddSelectedItems(new SelectItem[] { nameJanuary, nameJune });
				object[] selected = form.propertyGrid_SelectedItems.SelectedObjects;
				Assert.Equal(2, selected.Length);
				// The rows, their buttons and scroll bar lie inside the grid.
				Control rows = Ui.Find<Control>(form.propertyGrid_SelectedItems, c => c is System.Windows.Forms.Design.IWindowsFormsEditorService);
				Assert.True(form.propertyGrid_SelectedItems.PointToClient(rows.PointToScreen(new Point(rows.Width, 0))).X <= form.propertyGrid_SelectedItems.ClientSize.Width);
				Assert.Equal("Month Name Label", Row(selected[0], "Name").GetValue(selected[0]));
				Assert.NotNull(Row(selected[0], "Text Font"));

				PropertyDescriptor margins = Row(selected[1], "Margins");
				margins.SetValue(selected[1], margins.Converter.ConvertFrom("1,2,3,4"));
				Assert.Equal(new Common.Fields(1, 2, 3, 4), nameJanuary.Margins);

				// A cancelled drop-down writes nothing.
				form.propertyGrid_SelectedItems.IgnoreNextSetProperty("BorderColor");
				PropertyDescriptor border = Row(selected[0], "Border Color");
				Color before = nameJune.BorderColor.ColorValue;
				border.SetValue(selected[0], new ColorEx(Color.Blue));
				Assert.Equal(before, nameJune.BorderColor.ColorValue);
				border.SetValue(selected[0], new ColorEx(Color.Blue));
				Assert.Equal(Color.Blue, nameJune.BorderColor.ColorValue);

				// A label without a background image is drawn without one.
				Row(selected[0], "Bkg Image").SetValue(selected[0], null);
				Ui.Paint(form);
				Assert.Null(nameJanuary.BackgroundImage);
			}
		}

		/// <summary>
		/// Depth-first search of the grid rows below item, returning the first row with the given
		/// label or null.
		/// </summary>
		static GridItem GridRow(GridItem item, string label)
		{
			foreach (GridItem child in item.GridItems)
			{
				if (child.Label == label)
					return child;
				GridItem found = GridRow(child, label);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Opens the colour drop-down of the Bkg Color row with its button, sets red to 0 on its
		/// slider and then presses Escape there or closes it.
		/// </summary>
		static void EditBkgColor(MainForm form, bool escape)
		{
			PropertyGridEx grid = form.propertyGrid_Document;
			GridItem root = grid.SelectedGridItem;
			// The selected row may be nested, so the walk goes up to the root before searching.
			while (root.Parent != null)
				root = root.Parent;
			grid.SelectedGridItem = GridRow(root, "Bkg Color");
			Application.DoEvents();
			Button drop = Ui.Find<Button>(grid, b => b.Visible);
			// The button is within sight: inside the tab page that holds the grid.
			Assert.True(grid.Parent.PointToClient(drop.PointToScreen(new Point(drop.Width, 0))).X <= grid.Parent.ClientSize.Width);

			bool alpha = true;
			// Mono's drop-down runs a message loop of its own that fires no timers, so the
			// drop-down is answered from another thread.
			new System.Threading.Thread(delegate()
			{
				System.Threading.Thread.Sleep(500);
				form.BeginInvoke((MethodInvoker)delegate
				{
					ColorExEditControl ui = Ui.Find<ColorExEditControl>(form.OwnedForms[0], c => c.Visible);
					alpha = ui.trackBars[0].Enabled;
					ui.trackBars[1].Value = 0;
					if (escape)
						Ui.Call(ui.trackBars[1], "WndProc", Message.Create(ui.trackBars[1].Handle, 0x100, (IntPtr)27, IntPtr.Zero));
					// A click beside the drop-down closes it; after Escape it is closed already.
					((System.Windows.Forms.Design.IWindowsFormsEditorService)Ui.Find<Control>(grid, c => c is System.Windows.Forms.Design.IWindowsFormsEditorService)).CloseDropDown();
				});
			}).Start();
			drop.PerformClick();
			// The background colour editor turns alpha off, so the alpha slider must be disabled.
			Assert.False(alpha);
		}

		[Fact]
		public void ColourDropDownSetsTheColourAndEscapeLeavesIt()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				EditBkgColor(form, true);
				// Escape leaves the white background. Closing normally keeps red at 0, and white
				// with no red is cyan.
				Assert.Equal(Color.White.ToArgb(), doc.BackgroundColor.ColorValue.ToArgb());
				EditBkgColor(form, false);
				Assert.Equal(Color.Cyan.ToArgb(), doc.BackgroundColor.ColorValue.ToArgb());
			}
		}

		[Fact]
		public void ConvertersReadWhatTheyWrite()
		{
			FieldsConverter fields = new FieldsConverter();
			// A field that is not a number and fields that are missing both read as 0, so "5,x,7"
			// becomes 5,0,7,0.
			Assert.Equal(new Common.Fields(5, 0, 7, 0), fields.ConvertFrom("5,x,7"));
			Assert.Equal("1,2,3,4", fields.ConvertTo(new Common.Fields(1, 2, 3, 4), typeof(string)));
			ColorExConverter colors = new ColorExConverter();
			// Four numbers are read in the order alpha, red, green, blue.
			ColorEx clr = (ColorEx)colors.ConvertFrom("128, 10, 20, 30");
			Assert.Equal(Color.FromArgb(128, 10, 20, 30), clr.ColorValue);
			Assert.Equal(clr.ColorValue, ((ColorEx)colors.ConvertFrom(colors.ConvertTo(clr, typeof(string)))).ColorValue);
			Assert.False(new ReadOnlyBitmapConverter().CanConvertFrom(typeof(string)));
		}

		[Fact]
		public void PublicHolidaysAreKeptInOrderAndSavedAsALists()
		{
			string path = Ui.TempFile(".pbhc");
			using (MainForm form = Ui.Start())
			using (PublicHolidaysEditForm editor = new PublicHolidaysEditForm())
			{
				editor.Show();
				editor.SetHolidays(new Common.DayInYear[0], 2026);
				editor.monthCalendar_main.SelectionStart = new DateTime(2026, 12, 25);
				editor.button_Add.PerformClick();
				editor.monthCalendar_main.SelectionStart = new DateTime(2026, 5, 1);
				editor.button_Add.PerformClick();
				// Adding 1 May twice keeps one entry. The list is sorted, so May comes before the
				// December day added first.
				editor.button_Add.PerformClick();
				Common.DayInYear[] days = editor.GetHolidays();
				Assert.Equal(2, days.Length);
				Assert.Equal(5, days[0].Month);
				Assert.Equal(12, days[1].Month);
				Assert.True(days[0].CompareTo(new DateTime(2031, 5, 1)) == 0);

				Ui.AnswerFile(path);
				editor.button_Save.PerformClick();
				Assert.True(File.Exists(path));
				// Empties the editor before opening the saved file, so the two days found
				// afterwards come from the file.
				editor.SetHolidays(null, -1);
				Ui.AnswerFile(path);
				editor.button_Open.PerformClick();
				Assert.Equal(2, editor.GetHolidays().Length);

				Document.ActiveDocument.PublicHolidays = days;
				Assert.Equal("2 holidays", new PublicHolidaysConverter().ConvertTo(days, typeof(string)));
			}
		}
	}
}
