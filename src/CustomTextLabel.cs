/*
 * Gives the text, font, color, orientation and alignment settings of SimpleTextLabelImpl their own
 * public properties on this class. Each property reads and writes the base implementation
 * directly, with no extra state.
 */
using System.Drawing.Design;
using sc = System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Text;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace CalendarVisualDesigner
{
	public class CustomTextLabel : SimpleTextLabelImpl
	{

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		public FontEx Font
		{
			get
			{
				return base.Font;
			}
			set 
            {
                // A null font is dropped and the base font stays as it was. Any other value is
                // passed on unchanged.
                if (value != null) // null checking, because may adjust
				    base.Font = value;
			}
		}

		public override Common.DirectionType TextOrientation
		{
			get
			{
				return base.TextOrientation;
			}
			set
			{
				base.TextOrientation = value;
			}
		}

        public ColorEx TextColor
		{
			get
			{
				return base.TextColor;
			}
			set
			{
				base.TextColor = value;
			}
		}

		public override Common.Alignment TextHorizontalAlign
		{
			get
			{
				return base.TextHorizontalAlign;
			}
			set
			{
				base.TextHorizontalAlign = value;
			}
		}

		public override Common.Alignment TextVerticalAlign
		{
			get
			{
				return base.TextVerticalAlign;
			}
			set
			{
				base.TextVerticalAlign = value;
			}
		}
	}
}
