using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Shows a bitmap in the grid as its size only; it cannot be typed in.
	/// </summary>
	public class ReadOnlyBitmapConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			return false;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string))
			{
				if (value is Bitmap)
					return string.Format("{0} x {1}", ((Bitmap)value).Width, ((Bitmap)value).Height);
				return "(none)";
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
