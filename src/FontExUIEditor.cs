/*
 * Property-grid editor that opens a modal font dialog seeded from the current FontEx. One dialog
 * instance is reused for every edit. On OK it returns a new FontEx; on cancel it returns the
 * incoming value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Text;

namespace CalendarVisualDesigner
{
	public class FontExUIEditor : UITypeEditor 
	{
		private FontDialog m_ui = new FontDialog();

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider sp, object value)
		{ 
			if (value == null)
				m_ui.Font = null; 
			else
				m_ui.Font = ((FontEx)value).FontValue; 

			if (m_ui.ShowDialog() == DialogResult.OK)
				value = new FontEx(m_ui.Font);

			return value;
		}
		public override UITypeEditorEditStyle GetEditStyle(
			ITypeDescriptorContext context) 
		{ 
			return UITypeEditorEditStyle.Modal ;
		} 
	}
}
