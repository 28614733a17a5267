/*
 * Lets a ColorEx be edited as text, for example in a property grid, by reading and writing its
 * ColorValueText in both directions. Any other source or target type goes to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Converts a ColorEx to the text of its colour and back, as ColorEx.ColorValueText does.
	/// </summary>
	public class ColorExConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			if (t == typeof(string))
				return true;
			return base.CanConvertFrom(context, t);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
		{
			if (value is string)
			{
				// A new ColorEx is built and filled from the text, so each call returns a separate
				// instance.
				ColorEx clr = new ColorEx();
				clr.ColorValueText = (string)value;
				return clr;
			}
			return base.ConvertFrom(context, info, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ColorEx)
				return ((ColorEx)value).ColorValueText;
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
