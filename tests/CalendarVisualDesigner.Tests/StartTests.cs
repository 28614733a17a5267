/*
 * Checks the calendar a fresh start creates: an untitled window for the current year and twelve
 * months on distinct grid positions. Each month is named by the document culture, and the year
 * label is at item 12. The days of week must not overlap the days.
 */
using System.Collections.Generic;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class StartTests
	{
		[Fact]
		public void NewCalendarHasTwelveMonthsInAGridAndTheYearLabel()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				Assert.Equal("Calendar Visual Designer - Untitled", form.Text);
				Assert.Equal(System.DateTime.Now.Year, doc.Year);
				HashSet<int> columns = new HashSet<int>();
				HashSet<int> rows = new HashSet<int>();
				foreach (object item in doc.Items)
				{
					if (item is Month)
					{
						Month month = (Month)item;
						columns.Add(month.Rect.X);
						rows.Add(month.Rect.Y);
						MonthNameLabel name = (MonthNameLabel)((LabelCell)month.Ladder.GetCell(0)).Label;
						// Each month name must equal the culture's full month name for that month
						// in the document's year.
						Assert.Equal(new System.DateTime(doc.Year, (int)month.MonthInYear, 1).ToString("MMMM", doc.Culture), name.Text);
						Assert.False(month.Rect.IsEmpty);
					}
				}
				// Twelve months placed on 4 distinct X positions and 3 distinct Y positions form a
				// 4 by 3 grid.
				Assert.Equal(4, columns.Count);
				Assert.Equal(3, rows.Count);
				Assert.IsType<YearLabel>(doc.Items[12]);
				Assert.Equal(doc.Year.ToString(), ((SimpleTextLabel)((YearLabel)doc.Items[12]).Label).Text);
				Assert.Same(doc, ((PropObjectWrapper)form.propertyGrid_Document.SelectedObject).Unwrap);
				Assert.Equal(13, form.treeView_DocumentItems.Nodes.Count);
			}
		}

		[Fact]
		public void DaysOfTheMonthDoNotOverlapTheDaysOfWeek()
		{
			using (MainForm form = Ui.Start())
			{
				Month january = Items.Month(Month.MonthInYearType.January);
				MonthDoWDaysLadder ladder = Items.DoWDays(january);
				System.Drawing.Rectangle dow = ladder.GetCell(0).Rect;
				System.Drawing.Rectangle days = ladder.GetCell(1).Rect;
				// The days cell starts at or right of where the days-of-week cell ends, so they
				// never overlap horizontally.
				Assert.True(dow.Right <= days.Left);
			}
		}
	}
}
