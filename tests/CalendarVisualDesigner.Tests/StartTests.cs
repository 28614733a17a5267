using System;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalendarVisualDesigner.Tests
{
	public class StartTests
	{
		[Fact]
		public void NewCalendarShowsTwelveMonthsAndTheYear()
		{
			using (MainForm form = new MainForm(new string[0]))
			{
				Assert.Equal("Calendar Visual Designer - Untitled", form.Text);
				Document doc = Document.ActiveDocument;
				Assert.Equal(13, doc.Items.Count);
			}
		}
	}
}
