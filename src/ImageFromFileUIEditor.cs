using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Property grid editor that asks for an image file and returns a new ImageFromFile loaded
	/// from it. Cancel keeps the old value.
	/// </summary>
	public class ImageFromFileUIEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider sp, object value)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Open Image";
			dlg.Filter = "Image Files(*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff)|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff|All files (*.*)|*.*";
			dlg.InitialDirectory = Options.FolderPathForImages;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Options.FolderPathForImages = new FileInfo(dlg.FileName).DirectoryName;
				ImageFromFile img = new ImageFromFile();
				img.FilePath = dlg.FileName;
				value = img;
			}
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
