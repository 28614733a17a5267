using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Property grid drop-down that picks a ColorEx with sliders. The alpha slider is offered
	/// unless the property carries AlphaChangingAttribute(false).
	/// </summary>
	public class ColorExUIEditor : UITypeEditor
	{
		/// <summary>
		/// One control per editor instance, reused on every drop-down.
		/// </summary>
		private ColorExEditControl m_ui = new ColorExEditControl();

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider sp, object value)
		{
			IWindowsFormsEditorService svc = (IWindowsFormsEditorService)sp.GetService(typeof(IWindowsFormsEditorService));
			if (svc == null)
				return value;

			AlphaChangingAttribute attr = (AlphaChangingAttribute)context.PropertyDescriptor.Attributes[typeof(AlphaChangingAttribute)];
			m_ui.AlphaChanging = (attr == null || attr.Allow);
			m_ui.Color = ((ColorEx)value).ColorValue;

			m_ui.BeforeDropDown();
			svc.DropDownControl(m_ui);
			m_ui.AfterDropDown();

			// As in the other drop-downs, a cancel still returns a value, so the grid is told to
			// skip the set that follows.
			if (m_ui.IsCanceled)
			{
				PropertyGridEx.FromEditorService(svc).IgnoreNextSetProperty(context.PropertyDescriptor.Name);
			}
			return new ColorEx(m_ui.Color);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value is ColorEx)
			{
				SolidBrush brush = new SolidBrush(((ColorEx)e.Value).ColorValue);
				e.Graphics.FillRectangle(brush, e.Bounds);
				brush.Dispose();
			}
		}
	}
}
