/*
 * Lets the property grid convert between FontEx and its string form, handing the text format to a
 * shared FontConverter. Strings become FontEx through its Font constructor, so parsed fonts end up
 * in pixel units, and sub-property expansion is turned off.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.ComponentModel;


namespace CalendarVisualDesigner
{
    /*
     * This class converts FontEx to/from string.
     */
    public class FontExConverter : ExpandableObjectConverterEx
    {
        static FontConverter m_conv = new FontConverter();

        /// <summary>
        /// Only string sources are handled here; any other type goes to the base converter.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            if (CheckRuntimeType(t, typeof(string)))
            {
                // we can convert a string to a font
                return true;
            }
            else
                return base.CanConvertFrom(context, t);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo info, object value)
        {
            // Example: a string in FontConverter's format is parsed to a Font and then wrapped,
            // and the wrapper rescales it to pixels if it was given in points.
            if (value is string)
            {
                // we can convert a string to a font
                FontEx font = new FontEx((Font) m_conv.ConvertFromString(Convert.ToString(value)));
                return font;
            }
            else
                return base.ConvertFrom(context, info, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destType)
        {
            // Both checks must pass, the target being a string and the value a FontEx; otherwise
            // the base converter decides.
            if (CheckRuntimeType(destType, typeof(string)) && value is FontEx)
            {
                // we can convert a font to a string
                return m_conv.ConvertToString(((FontEx)value).FontValue);
            }
            else
                return base.ConvertTo(context, culture, value, destType);
        }

        /// <summary>
        /// Returning false keeps the grid from expanding FontEx into sub-properties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
