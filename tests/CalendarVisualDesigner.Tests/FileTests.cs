/*
 * Saves a changed calendar through File->Save As and reopens it by passing the path to Ui.Start,
 * then checks that every edited value came back. The file dialog is answered ahead of time with
 * Ui.AnswerFile and message boxes with Ui.Answer or Ui.AnswerButton. A broken file and the save
 * prompt before New and Exit are checked as well.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class FileTests
	{
		[Fact]
		public void SaveAsThenOpenByArgumentGivesTheSameCalendar()
		{
			string path = Ui.TempFile(".cavd");
			Rectangle rcJanuary, rcCustom;
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				doc.Year = 2031;
				form.menuItem_Designer_NewCustomItem.PerformClick();
				CustomLabel custom = (CustomLabel)doc.Items[13];
				((SimpleTextLabel)custom.Label).Text = "Holidays";
				// Paints once before setting the rectangle, so the rectangle compared after
				// reopening is the one set here.
				Ui.Paint(form);
				custom.Rect = new Rectangle(300, 900, 220, 60);
				rcCustom = custom.Rect;
				Month january = Items.Month(Month.MonthInYearType.January);
				january.Location = new Point(20, 130);
				rcJanuary = january.Rect;
				Items.DoWDays(january).SwapCells();

				// Queues the path as the answer to the next file dialog, which Save As then opens.
				Ui.AnswerFile(path);
				form.menuItem_File_SaveAs.PerformClick();
				Assert.Equal("Calendar Visual Designer - " + Path.GetFileName(path), form.Text);
				Assert.False(doc.IsChanged);
			}
			using (MainForm form = Ui.Start(path))
			{
				Document doc = Document.ActiveDocument;
				Assert.Equal("Calendar Visual Designer - " + Path.GetFileName(path), form.Text);
				Assert.Equal(2031, doc.Year);
				Assert.Equal(14, doc.Items.Count);
				CustomLabel custom = (CustomLabel)doc.Items[13];
				Assert.Equal("Holidays", ((SimpleTextLabel)custom.Label).Text);
				Assert.Equal(rcCustom, custom.Rect);
				Month january = Items.Month(Month.MonthInYearType.January);
				Assert.Equal(rcJanuary, january.Rect);
				Assert.True(Items.DoWDays(january).IsInversed);
				Assert.False(Items.DoWDays(Items.Month(Month.MonthInYearType.May)).IsInversed);

				// File->Save writes to the same file without asking.
				doc.Year = 2032;
				form.menuItem_File_Save.PerformClick();
				Assert.False(doc.IsChanged);
			}
			// A third start reads the file again to show that Save wrote 2032 to the same path.
			using (MainForm form = Ui.Start(path))
				Assert.Equal(2032, Document.ActiveDocument.Year);
		}

		[Fact]
		public void BrokenFileWarnsAndKeepsTheCurrentCalendar()
		{
			string path = Ui.TempFile(".cavd");
			// Closing tags are missing and the year is not a number, so loading fails. An "Open
			// Error" box is shown and the current document stays active.
			File.WriteAllText(path, "<Document><Year>nine</Year>");
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				string caption = null;
				Ui.AnswerFile(path);
				Ui.Answer(delegate(System.Windows.Forms.Form f) { caption = f.Text; f.Close(); });
				form.menuItem_File_Open.PerformClick();
				Assert.Equal("Open Error", caption);
				Assert.Same(doc, Document.ActiveDocument);
			}
		}
	

		[Fact]
		public void ChangedCalendarAsksBeforeNewAndCancelKeepsIt()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				doc.IsChanged = true;
				// Cancel in the save prompt stops both New and Exit. No discards the changes and
				// opens an unchanged new calendar.
				Ui.AnswerButton("Cancel");
				form.menuItem_File_New.PerformClick();
				Assert.Same(doc, Document.ActiveDocument);

				Ui.AnswerButton("Cancel");
				form.menuItem_File_Exit.PerformClick();
				Assert.False(form.IsDisposed);

				Ui.AnswerButton("No");
				form.menuItem_File_New.PerformClick();
				Assert.NotSame(doc, Document.ActiveDocument);
				Assert.False(Document.ActiveDocument.IsChanged);
			}
		}
	}
}
