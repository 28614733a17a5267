/*
 * Holds shared pieces for property editing: a drop-down slider editor for float values, names of
 * property categories, and a label that paints a sample color. The slider editor copies the value
 * into a single SliderEditControl, shows that control in the grid's drop-down and returns the
 * control's value. When the drop-down is cancelled, it tells the PropertyGridEx to skip the next
 * set of that property.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalendarVisualDesigner
{
    public class SliderUIEditor : UITypeEditor
    {
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider sp, object value)
        {
            // Without an editor service the value is returned untouched.
            IWindowsFormsEditorService WindowsFormsEditorService = (IWindowsFormsEditorService)sp.GetService(typeof(IWindowsFormsEditorService));
            if (WindowsFormsEditorService == null)
            {
                return value;
            }

            // The value must be a boxed float; any other numeric type makes the unboxing cast
            // throw.
            m_ui.Value = (float)value;
            m_ui.BeforeDropDown();
            WindowsFormsEditorService.DropDownControl(m_ui);
            m_ui.AfterDropDown();
            if (m_ui.IsCanceled)
            {//If value is unchanged and we don't throw an exception, the PropertyGridEx'll attempt to call setProperty() method
                PropertyGridEx.FromEditorService(WindowsFormsEditorService).IgnoreNextSetProperty(context.PropertyDescriptor.Name);
            }
            return m_ui.Value;
        }

        /// <summary>
        /// One control per editor instance, reused for every drop-down.
        /// </summary>
        SliderEditControl m_ui = new SliderEditControl();

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

    }


    public class PropertiesEditingCommon
    {
        /// <summary>
        /// Category names shared by the property classes that group their properties.
        /// </summary>
        public const string szLocationPropsCategory_ = "Location";
        public const string szBackgroundPropsCategory_ = "Background";
        public const string szTextPropsCategory_ = "Text";
        public const string szBordersPropsCategory_ = "Borders";
        public const string szGridPropsCategory_ = "Grid";
    }

    public class ColorDemoLabel : System.Windows.Forms.Label
    {
        private Color m_clr;

        public Color DemoColor
        {
        	get
        	{
        		 return m_clr;
        	}
        	set
        	{
        		 // Invalidate repaints the label so the new color shows at once.
        		 m_clr = value;
                 Invalidate();
        	}
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Fills the clip rectangle after the base paint, so in that area the color covers the
            // label's own text and background.
            SolidBrush brush = new SolidBrush(m_clr);
            e.Graphics.FillRectangle(brush, e.ClipRectangle);

            brush.Dispose();
        }
    }


}
