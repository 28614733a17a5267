using System;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Class gives access to convert an object of string type into ImageFromFile instance 
	/// </summary>
	public class ImageFromFileConverter : ExpandableObjectConverterEx
	{
		/// <summary>
		/// Converting from method
		/// </summary>
		/// <param name="context">The formatter context</param>
		/// <param name="t">Type of needed object</param>
		/// <returns>True - when conversion is possible</returns>
		/// <remarks>Provides string to ImageFromFile instance conversion possibility</remarks>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			// Only string sources are handled here; all other types fall back to the base
			// converter.
			if(CheckRuntimeType(t, typeof(string)))
			{
				return true;
			}

			return base.CanConvertFrom(context, t);
		}//public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)

		/// <summary>
		/// Converting from method
		/// </summary>
		/// <param name="context">The formatter context</param>
		/// <param name="info">A CultureInfo</param>
		/// <param name="value">A value</param>
		/// <returns>An instanstance of a new object</returns>
		/// <remarks>Provides string to ImageFromFile instance conversion</remarks>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
		{
			//creation of the container class 
			if (value is string)
			{
				// The string is taken as a file path as is, with no check that the file exists.
				ImageFromFile newObj = new ImageFromFile();
				string val = (string)value;
				newObj.FilePath = val;
				return newObj;
			}//if (value is string)

			return base.ConvertFrom(context, info, value);
		}//public override object ConvertFrom(...)

		/// <summary>
		/// Converting from ImageFromFile into string
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			// Converts only ImageFromFile values to a string, so a conversion round-trips through
			// FilePath.
			if(CheckRuntimeType(destType, typeof(string)) && value is ImageFromFile)
				return ((ImageFromFile)value).FilePath;

			return base.ConvertTo (context, culture, value, destType);
		}
	}//public class ImageFromFileConverter : ExpandableObjectConverterEx
}//namespace CalendarVisualDesigner
