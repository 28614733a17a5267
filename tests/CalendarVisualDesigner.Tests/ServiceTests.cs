/*
 * Checks that the Options dialog stores the JPEG quality in the static Options and in the saved
 * options read by LoadOptions. It also checks that the About box opens and closes from its OK
 * button.
 */
using System.Windows.Forms;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class ServiceTests
	{
		[Fact]
		public void OptionsKeepTheJpegQualityForTheNextRun()
		{
			// Saves default options first, so the stored value does not depend on an earlier run.
			Options.SaveOptions(new Options());
			using (MainForm form = Ui.Start())
			{
				Ui.Answer(delegate(Form f)
				{
					((OptionsForm)f).numericUpDownJpegQuality_.Value = 37;
					((OptionsForm)f).button_OK.PerformClick();
				});
				form.menuItem_Service_Options.PerformClick();
				Assert.Equal(37, Options.JpegQuality);

				// A changed calendar makes File->Exit ask first; No lets the window close.
				Document.ActiveDocument.IsChanged = true;
				Ui.AnswerButton("No");
				form.menuItem_File_Exit.PerformClick();
				// Answering No to the save prompt lets Exit close and dispose the form. The saved
				// options then hold 37.
				Assert.True(form.IsDisposed);
				Assert.Equal(37, Options.LoadOptions().JpegQuality_);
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
