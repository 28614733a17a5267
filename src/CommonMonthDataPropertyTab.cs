/*
 * Supplies a property-grid tab with its own caption and the month item's picture. The tab lists
 * every property that the type descriptor reports for the selected component.
 */
using System;
using System.Drawing;

namespace CalendarVisualDesigner
{
    public class CommonMonthDataPropertyTab : System.Windows.Forms.Design.PropertyTab
    {
        public override string TabName
        {
            get
            {
                return "Month Commom Properties";
            }
        }

        public override Bitmap Bitmap
        {
            get
            {
                // The tab's picture is the month item's picture, shipped with the program.
                return new System.Drawing.Bitmap(typeof(CommonMonthDataPropertyTab), "resources.docItemImage_Month.gif");
            }
        }

        /// <summary>
        /// Copies the descriptors through an ArrayList into a new PropertyDescriptorCollection. The
        /// grid gets a fresh collection holding the same descriptors in the same order.
        /// </summary>
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(object component,
            Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection props =
                System.ComponentModel.TypeDescriptor.GetProperties(component);

            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            foreach (System.ComponentModel.PropertyDescriptor prop in props)
                arrayList.Add(prop);

            props = new System.ComponentModel.PropertyDescriptorCollection((System.ComponentModel.PropertyDescriptor[])
                arrayList.ToArray(typeof(System.ComponentModel.PropertyDescriptor)));

            return props;
        }
    }
}
