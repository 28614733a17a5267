/*
 * Wraps a Color in a struct whose ColorValueText property turns it into text and back with one
 * shared ColorConverter. ColorValue is marked XmlIgnore, so XML serialization writes and reads the
 * color only in its text form.
 */
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	public struct ColorEx
	{
		Color m_ColorValue;
		static ColorConverter m_conv ;	
		static ColorEx()
		{
			m_conv = new ColorConverter();
		}
		public ColorEx(Color clr)
		{
			m_ColorValue = clr;
		}

		[Browsable(false)]
		[XmlIgnore]
		public Color ColorValue
		{
			get
			{
				return m_ColorValue;
			}
			set
			{
				m_ColorValue = value;
			}
		}
		[Browsable(false)]
		public string ColorValueText
		{
			get
			{
				return m_conv.ConvertToString(m_ColorValue);
			}
			set
			{
				// If the converter can't parse the text, the exception is swallowed and the
				// previous color is kept.
				try
				{
					m_ColorValue = (Color)m_conv.ConvertFromString(value);

				}
				catch
				{
				}
			}


		}
	}
}
