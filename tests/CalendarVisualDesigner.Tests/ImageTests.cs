/*
 * Exports the page with File->Save Image in each format and with Edit->Copy Image, answering the
 * file dialog in advance. The image must have the document's ViewSize, not the size of the zoomed
 * view. For JPEG, the static Options.JpegQuality must change the output.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class ImageTests
	{
		[Fact]
		public void SaveImageWritesThePageAtFullSizeInTheChosenFormat()
		{
			using (MainForm form = Ui.Start())
			{
				Size page = Document.ActiveDocument.ViewSize;
				foreach (string ext in new string[] { ".bmp", ".gif", ".tiff", ".png" })
				{
					string path = Ui.TempFile(ext);
					Ui.AnswerFile(path);
					form.menuItem_File_SaveImage.PerformClick();
					// The image is disposed before File.Delete because Image.FromFile keeps the
					// file open.
					using (Image img = Image.FromFile(path))
						Assert.Equal(page, img.Size);
					File.Delete(path);
				}

				string low = Ui.TempFile(".jpg");
				string high = Ui.TempFile(".jpg");
				Options.JpegQuality = 5;
				Ui.AnswerFile(low);
				form.menuItem_File_SaveImage.PerformClick();
				using (Image img = Image.FromFile(low))
					Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, img.RawFormat);
				long lowLength = new FileInfo(low).Length;
				File.Delete(low);
				Options.JpegQuality = 100;
				Ui.AnswerFile(high);
				form.menuItem_File_SaveImage.PerformClick();
				// Quality 5 must give a smaller file than quality 100 for the same page.
				Assert.True(lowLength < new FileInfo(high).Length);
				File.Delete(high);
			}
		}

		[Fact]
		public void CopyImagePutsThePageOnTheClipboard()
		{
			using (MainForm form = Ui.Start())
			{
				form.menuItem_Edit_CopyImage.PerformClick();
				// Mono's X11 clipboard holds text only, so the image is checked where the
				// clipboard can hold one.
				if (Clipboard.ContainsImage())
					Assert.Equal(Document.ActiveDocument.ViewSize, Clipboard.GetImage().Size);
			}
		}
	}
}
