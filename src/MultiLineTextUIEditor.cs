using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CalendarVisualDesigner
{
    /*
     * This MultiLineTextUIEditor is used to show a text box in the property grid (such as for
     * title and footer propertys).
     */
    public class MultiLineTextUIEditor : UITypeEditor
    {
        /// <summary>
        /// One control instance is reused for every edit, so its text and cancel state carry over
        /// unless reset here.
        /// </summary>
        private MultiLineTextEditControl m_ui = new MultiLineTextEditControl();

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider sp, object value)
        {
            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)sp.GetService(typeof(IWindowsFormsEditorService));

            // Outside a host that offers the drop-down service, the value is returned unchanged.
            if (null == svc)
            {
                return value;
            }

            // important
            m_ui.Text = Convert.ToString(value);
            // optional - gets a chance to resize dropdown before it is shown.
            // size is available on the UserControl.

            m_ui.BeforeDropDown();

            // shows the control in dropdown. 
            svc.DropDownControl(m_ui);
            m_ui.AfterDropDown();

            // EditValue must return a value even on cancel, so the grid is told to ignore the set
            // that follows. This assumes the service is a Control hosted in a PropertyGridEx.
            if (m_ui.IsCanceled)
            {
                // let who hold current property to escape set
                // thus when cancel, no invalid set event
                PropertyGridEx.FromEditorService(svc).IgnoreNextSetProperty(context.PropertyDescriptor.Name);
            }

            // important
            return m_ui.Text;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // always drop-down mode
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
