/*
 * Holds a font that is always stored in pixel units, converting any other unit through the active
 * document's pixels-per-point ratio. For XML the font is exposed as text produced by a shared
 * FontConverter, because the Font property itself is not serialized.
 */
using System;
using System.Drawing;

using System.Xml.Serialization;

using System.ComponentModel;

namespace CalendarVisualDesigner
{
    /*
     * This class is used as a wrapper for default Font class. It is needed to dynamically convert font units to pixels. 
     */
    public class FontEx
    {
        /// <summary>
        /// The default is 16-pixel Arial.
        /// </summary>
        private Font m_FontValue = new Font(new FontFamily("Arial"), 16, GraphicsUnit.Pixel);
        static FontConverter m_conv = new FontConverter();

        public FontEx()
        {
        }

        public FontEx(Font fnt)
        {
            m_FontValue = FontEx.ConvertToPixelPointFont(fnt);
        }



        [XmlIgnore, Browsable(false)]
        public Font FontValue
        {
            get
            {
                return m_FontValue;
            }
            set
            {
                m_FontValue = ConvertToPixelPointFont(value);
            }
        }

        private static Font ConvertToPixelPointFont(Font fnt)
        {
            // Example: a 12-point font with PixelsPerPoint of 2 becomes a 24-pixel font, rounded
            // to whole pixels. Fonts already in pixels are returned as given, and converting any
            // other font needs Document.ActiveDocument to be set.
            if (fnt.Unit != GraphicsUnit.Pixel)
            {
                // magic formula: font size is the measured in document pixels per point
                fnt = new Font(
                    fnt.FontFamily,
                    (float)Math.Round(fnt.SizeInPoints * Document.ActiveDocument.View.PixelsPerPoint),
                    fnt.Style,
                    GraphicsUnit.Pixel,
                    fnt.GdiCharSet,
                    fnt.GdiVerticalFont);
            }
            return fnt;
        }


        [Browsable(false)]
        public string FontValueText
        {
            get
            {
                string szConverted = m_conv.ConvertToString(m_FontValue);
                return szConverted;
            }
            set
            {
                FontConverter conv = new FontConverter();
                // Text that cannot be parsed leaves the current font unchanged.
                try
                {
                    m_FontValue = FontEx.ConvertToPixelPointFont((Font)m_conv.ConvertFromString(value));
                }
                catch
                {
                }
            }
        }
    }
}
