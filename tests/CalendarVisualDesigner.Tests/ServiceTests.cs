using System.Windows.Forms;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class ServiceTests
	{
		[Fact]
		public void OptionsKeepTheJpegQualityForTheNextRun()
		{
			using (MainForm form = Ui.Start())
			{
				Ui.Answer(delegate(Form f)
				{
					((OptionsForm)f).numericUpDownJpegQuality_.Value = 42;
					((OptionsForm)f).button_OK.PerformClick();
				});
				form.menuItem_Service_Options.PerformClick();
				Assert.Equal(42, Options.JpegQuality);
				Options.Save();
				Assert.Equal(42, Options.LoadOptions().JpegQuality_);
			}
		}

		[Fact]
		public void AboutBoxOpensAndOkClosesIt()
		{
			using (MainForm form = Ui.Start())
			{
				string caption = null;
				Ui.Answer(delegate(Form f)
				{
					caption = f.GetType().Name;
					((AboutBox)f).button_OK.PerformClick();
				});
				form.menuItem_Help_About.PerformClick();
				Assert.Equal("AboutBox", caption);
			}
		}
	}
}
