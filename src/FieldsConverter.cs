/*
 * Converts Common.Fields to and from the comma-separated text shown in a property grid, so that
 * all four sides can be typed as one string. Any other source or target type is handed to
 * ExpandableObjectConverterEx.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace CalendarVisualDesigner
{
	public class FieldsConverter : ExpandableObjectConverterEx
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			if (CheckRuntimeType(t, typeof(System.String)))
				return true;

			return base.CanConvertFrom(context, t);
		}
		
		public override object ConvertFrom(
			ITypeDescriptorContext context, CultureInfo info, Object value)
		{
			if (value is System.String)
			{
				string str = (string)value;

				Common.Fields fld = new Common.Fields(0,0,0,0);

				// The first four pieces fill Left, Top, Right and Bottom in that order, and extra
				// pieces are ignored. A missing piece stays 0 and a piece that does not parse
				// becomes 0. For example, "5,x" gives Left 5, Top 0, Right 0, Bottom 0.
				string [] strs = str.Split(',');
				if (strs.Length > 0)				// left
					try { fld.Left = int.Parse(strs[0]); } 
					catch(Exception){ fld.Left = 0; } 
				if (strs.Length > 1)				// top
					try { fld.Top = int.Parse(strs[1]); } 
					catch(Exception){ fld.Top = 0; } 
				if (strs.Length > 2)				// right
					try { fld.Right = int.Parse(strs[2]); } 
					catch(Exception){ fld.Right = 0; } 
				if (strs.Length > 3)				// bottom
					try { fld.Bottom = int.Parse(strs[3]); } 
					catch(Exception){ fld.Bottom = 0; } 

				return fld;
			}

			return base.ConvertFrom(context,info,value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destType)
		{
			if (CheckRuntimeType(destType, typeof(System.String)) && value is Common.Fields)
			{
				Common.Fields fld = (Common.Fields)value;

				// Writes the sides in the same Left, Top, Right, Bottom order that ConvertFrom
				// reads, so a value turned into text can be read back unchanged.
				return string.Format("{0},{1},{2},{3}",fld.Left, fld.Top, fld.Right, fld.Bottom);
			}

			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
