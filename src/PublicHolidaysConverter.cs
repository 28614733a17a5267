/*
 * Shows an array of Common.DayInYear in the property grid as a holiday count, with no
 * sub-properties to expand. Any other conversion is handed to ExpandableObjectConverterEx.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Summary description for PublicHolidaysConverter.
	/// </summary>
	public class PublicHolidaysConverter : ExpandableObjectConverterEx
	{

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destType)
		{
			if (CheckRuntimeType(destType, typeof(System.String)) && value is Common.DayInYear[])
			{
                int cnt = ((Common.DayInYear[])value).Length;

                // An empty array gives "no holidays", one item gives "1 holiday", and three give
                // "3 holidays".
                string strReturn = "no holidays";
                if (1 == cnt)
                    strReturn = 1 + " holiday";
                else if (1 < cnt)
                    strReturn = cnt.ToString() + " holidays";

                return strReturn;
			}

			return base.ConvertTo(context, culture, value, destType);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        { 
            // Returning false keeps the grid from offering to expand this entry.
            return false; 
        } 
       
	}
}
