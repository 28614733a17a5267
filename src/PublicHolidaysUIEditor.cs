using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Property grid editor that edits the public holidays in PublicHolidaysEditForm. Cancel
	/// keeps the old list.
	/// </summary>
	public class PublicHolidaysUIEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider sp, object value)
		{
			PublicHolidaysEditForm form = new PublicHolidaysEditForm();
			form.SetHolidays((Common.DayInYear[])value, Document.ActiveDocument.Year);
			if (form.ShowDialog() == DialogResult.OK)
				value = form.GetHolidays();
			form.Dispose();
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
