using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Class defines interface for an object that holds one string and other Text properties.
	/// </summary>
	public abstract class SimpleTextLabel: Label, IInteriorAlignmentKeeper
	{
		public delegate void TextAlignIsChangedEventHandler(bool bHorz, ref Common.Alignment value);
		private TextAlignIsChangedEventHandler TextAlignIsChangedEvent;
		
		/// <summary>
		/// Property of horizontal align of the text (must not be serialized)
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		[DisplayName("Text Horizontal Alignment"), Category("Text")]
		public abstract Common.Alignment TextHorizontalAlign {get; set;}

		/// <summary>
		/// Property of vertical align of the text (must not be serialized)
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		[DisplayName("Text Vertical Alignment")]
		[Category("Text")]
		public abstract Common.Alignment TextVerticalAlign {get; set;}

		#region Text properties
		/// <summary>
		/// Receives inner value of the text (must not be serialized)
		/// </summary>
		protected abstract string InnerText {get; set;}

		/// <summary>
		/// Receives inner value of the text font (must not be serialized)
		/// </summary>
		protected abstract FontEx InnerFont {get; set;}

		/// <summary>
		/// Receives inner value of the text color (must not be serialized)
		/// </summary>
		protected abstract ColorEx InnerTextColor {get; set;}

		/// <summary>
		/// Receives inner value of the text orientation (must not be serialized)
		/// </summary>
		protected abstract Common.DirectionType InnerTextOrientation {get; set;}
		#endregion //Text properties

		/// <summary>
		/// Constructor
		/// </summary>
		public SimpleTextLabel(): base() {}

		/// <summary>
		/// Drawing method to draw object in memory 
		/// (implements IDrawable interface)
		/// </summary>
		/// <param name="g">Graphics device for drawing</param>
		/// <param name="zoom_g">Graphics device that knows about zoom</param>
		/// <remarks>
		/// Drawing shifted to cell coordinates.
		/// </remarks>
		protected override void InnerDraw(Graphics g, Graphics zoom_g)
		{
			//base drawing
			base.InnerDraw(g, zoom_g);

			//
			// Text drawing
			//
			if(Text != null)
			{
				// The interior rectangle already excludes margins and borders, so text is laid out
				// only inside that area.
				System.Drawing.Rectangle rect = GetInteriorRect();
				System.Drawing.RectangleF rectf = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

				// The brush is disposed only at the end of this block; an exception in between
				// leaves it undisposed.
				SolidBrush b = new SolidBrush(InnerTextColor.ColorValue);

				System.Drawing.StringFormat sf = new System.Drawing.StringFormat();
				// NoWrap keeps the text on one line per explicit line break, and NoClip lets
				// glyphs overhang the layout box instead of being cut.
				sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
				sf.Alignment = Common.GetStringAlignment(TextHorizontalAlign);
				sf.LineAlignment = Common.GetStringAlignment(TextVerticalAlign);
				sf.Trimming = StringTrimming.None;

				// Starts at the origin because the text is drawn into its own bitmap, not at the
				// label's position.
				System.Drawing.RectangleF text_rect = (System.Drawing.RectangleF)System.Drawing.Rectangle.Empty;
				// For vertical text the layout box is swapped, e.g. a 40x200 interior gives a
				// 200x40 text box, which becomes 40x200 again after rotation.
				if(TextOrientation == Common.DirectionType.Vertical)
				{//swap text rectangle
					text_rect.Width= rectf.Height;
					text_rect.Height = rectf.Width;
				} //if(TextOrientation == DirectionType.Vertical)
				else
				{
					text_rect.Width = rectf.Width;
					text_rect.Height = rectf.Height;
				}

				
				//create temp bitmap for text drawing
				Bitmap bmp_buff = new Bitmap((int)text_rect.Width, (int)text_rect.Height, g);
				// The bitmap has to be transparent so only the glyphs, not a filled rectangle,
				// cover the background already drawn by the base class.
				bmp_buff.MakeTransparent();
				Graphics g_buff = Graphics.FromImage(bmp_buff);
				// Pixel units keep the text box sizes, which are in pixels, matching the bitmap
				// size.
				g_buff.PageUnit = GraphicsUnit.Pixel;
				//draw text
				g_buff.DrawString(Text, InnerFont.FontValue, b, text_rect, sf);
				//flipping if it need
				if(TextOrientation == Common.DirectionType.Vertical)
					bmp_buff.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
				//stretch bitmap to main image
				g.DrawImage(bmp_buff, rect, 0, 0, rectf.Width, rectf.Height, GraphicsUnit.Pixel);
				//dispose resources
				g_buff.Dispose();//free resources
				// The bitmap is disposed after the Graphics built on it, since that Graphics draws
				// into it.
				bmp_buff.Dispose();//free resources

				sf.Dispose();
				b.Dispose();
			}//if(Text != null)
		}//protected override void InnerDraw(Graphics g)

		#region Text Properties

		/// <summary>
		/// Property of the text field (cl must not be serialized)
		/// </summary>
		[DisplayName("Text"),
		Editor(typeof(MultiLineTextUIEditor), typeof(System.Drawing.Design.UITypeEditor)),
		System.Xml.Serialization.XmlIgnore()]
		[Category("Text")]
		public virtual string Text
		{
			get {return InnerText;}
			// Setting text resets the minimum size, because the measured string size depends on
			// the text.
			set {InnerText = value; DoResetMinSize();}
		}

		/// <summary>
		/// Property of the text font (must not be serialized)
		/// </summary>
		[Category("Text")]
		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(FontExConverter)),
		Editor(typeof(FontExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Text Font")]
		public FontEx Font
		{
			get {return InnerFont;}
			set
			{
				// A null font is ignored and the current font stays, so drawing and measuring
				// always have a font to use.
				if(value != null)
				{
					InnerFont = value;
					// Font size changes the measured text size, so the minimum size is
					// recalculated.
					DoResetMinSize();
				}
			}
		}

		/// <summary>
		/// Property of the text orientation (must not be serialized)
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		[DisplayName("Text Orientation")]
		[Category("Text")]
		public virtual Common.DirectionType TextOrientation
		{
			get {return InnerTextOrientation;}
			set
			{
				InnerTextOrientation = value;
				// Orientation swaps the width and height of the measured text, so the minimum size
				// must be recalculated.
				DoResetMinSize();
			}
		}

		/// <summary>
		/// Property of the text color (must not be serialized)
		/// </summary>
		[TypeConverter(typeof(ColorExConverter)),
		Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DisplayName("Text Color")]
		[System.Xml.Serialization.XmlIgnore()]
		[Category("Text")]
		public ColorEx TextColor
		{
			get {return InnerTextColor;}
			// Colour does not affect the text size, so unlike the other setters no minimum size
			// reset is done.
			set {InnerTextColor = value;}
		}
		#endregion //Text Properties

		/// <summary>
		/// Calculates minimal size for label content
		/// </summary>
		/// <returns>Minimal size of label</returns>
		protected override Size CalculateInteriorMinSize(Graphics g)
		{
			// Measured with the same font used for drawing so the minimum size fits the drawn
			// text.
			SizeF sizef = g.MeasureString(Text, Font.FontValue);

			// Vertical text is drawn rotated, so its measured width and height are swapped, e.g.
			// 120x20 becomes 20x120.
			if(TextOrientation == Common.DirectionType.Vertical)
			{
				float tmp = sizef.Height;
				sizef.Height = sizef.Width;
				sizef.Width = tmp;
			}//if(TextOrientation == DirectionType.Vertical)

			// Truncating to int can make the minimum a fraction of a pixel smaller than the
			// measured text.
			return new Size((int)sizef.Width, (int)sizef.Height);
		}//protected override Size CalculateMinSize()

		#region IInteriorAlignmentKeeper Members

		/// <summary>
		/// Shared event to reflect align changing
		/// </summary>
		public event TextAlignIsChangedEventHandler TextAlignIsChanged
		{
			// Synchronized add and remove lock on the instance, so concurrent subscriptions do not
			// lose handlers.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add {TextAlignIsChangedEvent += value;}
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove {TextAlignIsChangedEvent -= value;}
		}

		[Browsable(false)]
		[XmlIgnore]
		public bool AlienAlignChangingIsProcessed
		{
			// Always false and the setter drops the value, so this label never reports that an
			// alignment change from elsewhere is being processed.
			get {return false;}
			set{}
		}
		#endregion		
	}//public abstract class 

	/// <summary>
	/// Class defines specific object that holds one string and other Text properties.
	/// </summary>
	public class SimpleTextLabelImpl: SimpleTextLabel
	{
		/// <summary>
		/// Inner margins of the cell
		/// </summary>
		private Common.Fields m_Margins = new Common.Fields(5, 5, 5, 5);

		/// <summary>
		/// Vertical alignment of text
		/// </summary>
		private Common.Alignment m_TextVerticalAlign;

		/// <summary>
		/// Horizontal alignment of text
		/// </summary>
		private Common.Alignment m_TextHorizontalAlign;

		#region Text properties
		/// <summary>
		/// Value of the text (inner value)
		/// </summary>
		private string m_szText = "<label text>";

		/// <summary>
		/// Value of the text font (inner value)
		/// </summary>
		private FontEx m_Font = new FontEx();

		/// <summary>
		/// Value of the text color (inner value)
		/// </summary>
		private ColorEx m_clrTextColor = new ColorEx(Color.Black);

		/// <summary>
		/// Value of the background color (inner value)
		/// </summary>
		private ColorEx m_clrBckgColor = new ColorEx(Color.FromArgb(64, 128, 255, 128));

		/// <summary>
		/// Value of the second background color (inner value)
		/// </summary>
		private ColorEx m_clrBckgColor2 = new ColorEx(Color.FromArgb(0, 0, 255, 255));

		/// <summary>
		/// Value of the background border color (inner value)
		/// </summary>
		private ColorEx m_clrBorderColor = new ColorEx(Color.Yellow);

		/// <summary>
		/// Width of the border around the cell (sides union)
		/// </summary>
		private Common.Fields m_BordersWidths = new Common.Fields(0, 0, 0, 0);

		/// <summary>
		/// Value of the text orientation (inner value)
		/// </summary>
		private Common.DirectionType m_TextOrientation = Common.DirectionType.Horizontal;

		/// <summary>
		/// Value of the background gradient angle (inner value)
		/// </summary>
		private int m_nGradientBckgAngle = +90;

		/// <summary>
		/// Value of the gradient background type (inner value)
		/// </summary>
		private bool m_bIsGradientBckg = false;
		#endregion //Text properties

		/// <summary>
		/// Constructor
		/// </summary>
		public SimpleTextLabelImpl() {}

		#region IChild members
		/// <summary>
		/// Initializes an object with reference arguments
		/// </summary>
		/// <param name="_view">view form</param>
		/// <param name="parent">parent interface</param>
		public override void InitInstance(IView _view, IParent parent)
		{
			base.InitInstance(_view, parent);
		}
		#endregion // of IChild members

		#region Text properties member
		/// <summary>
		/// Property of the text font
		/// </summary>
		public new FontEx Font
		{
			get {return base.Font;}
			set {base.Font = value;}
		}

		/// <summary>
		/// Property of the text orientation
		/// </summary>
		public override Common.DirectionType TextOrientation
		{
			get {return base.TextOrientation;}
			set {base.TextOrientation = value;}
		}

		/// <summary>
		/// Property of the text color
		/// </summary>
		public new ColorEx TextColor
		{
			get {return base.TextColor;}
			set {base.TextColor = value;}
		}
		#endregion		

		#region Label properties
		/// <summary>
		/// Property of the background color
		/// </summary>
		public new ColorEx BackgroundColor
		{
			get {return base.BackgroundColor;}
			set {base.BackgroundColor = value;}
		}

		/// <summary>
		/// Property of the second background color
		/// </summary>
		public new ColorEx BackgroundColor2
		{
			get {return base.BackgroundColor2;}
			set {base.BackgroundColor2 = value;}
		}

		/// <summary>
		/// Property of the background border color
		/// </summary>
		public new ColorEx BorderColor
		{
			get {return base.BorderColor;}
			set {base.BorderColor = value;}
		}

		/// <summary>
		/// Width of the border around the cell (parent union)
		/// </summary>
		public new Common.Fields BordersWidths
		{
			get {return base.BordersWidths;}
			set {base.BordersWidths = value;}
		}

		/// <summary>
		/// Property of the background gradient angle (offset)
		/// </summary>
		public new int GradientBackgroundAngle
		{
			get {return base.GradientBackgroundAngle;}
			set {base.GradientBackgroundAngle = value;}
		}

		/// <summary>
		/// Property overrides base class interaction
		/// </summary>
		public new bool IsGradientBackground
		{
			get {return base.IsGradientBackground;}
			set {base.IsGradientBackground = value;}
		}

		/// <summary>
		/// Inner margins of the cell
		/// </summary>
		public new Common.Fields Margins
		{
			get {return base.Margins;}
			set {base.Margins = value;}
		}
		#endregion //Label properties

		#region Label methods
		/// <summary>
		/// Returns value of one side resource
		/// </summary>
		/// <param name="side">Side of bounded resource being accessed</param>
		/// <returns>Side resource value</returns>
		protected override int GetInnerMargins(Common.SideType side) 
		{
			switch(side) 
			{
				case Common.SideType.Left:		return m_Margins.Left;
				case Common.SideType.Top:		return m_Margins.Top;
				case Common.SideType.Right:	return m_Margins.Right;
				case Common.SideType.Bottom:	return m_Margins.Bottom;
				// Any side other than the four named has no margin and reads as zero.
				default:							return 0;
			}
		}//protected override int GetInnerMargins(SideType side) 

		/// <summary>
		/// Sets value of one side resource
		/// </summary>
		/// <param name="side">Side of bounded resource being accessed</param>
		/// <param name="value">Side resource's value to be set</param>
		protected override void SetInnerMargins(Common.SideType side, int value) 
		{
			switch(side) 
			{
				case Common.SideType.Left:		m_Margins.Left = value;		break;
				case Common.SideType.Top:		m_Margins.Top = value;		break;
				case Common.SideType.Right:	m_Margins.Right = value;	break;
				// Any other side value is ignored and leaves the margins unchanged.
				case Common.SideType.Bottom:	m_Margins.Bottom = value;	break;
			}
		}
		#endregion //Label methods

		#region Text inner properties
		/// <summary>
		/// Value of the label text (Override inner value hooking)
		/// </summary>
		/// <remarks>Provides instant select item identifying via
		/// DoSelectItemNameChanged method calling</remarks>
		protected override string InnerText
		{
			get {return m_szText;}
			set 
			{
				m_szText = value;
				// The selector name is built from the text, so every text change must refresh it.
				DoSelectItemNameChanged();
			}
		}

		/// <summary>
		/// Value of the label font
		/// </summary>
		protected override FontEx InnerFont
		{
			get {return m_Font;}
			set {m_Font = value;}
		}

		/// <summary>
		/// Value of the label text color
		/// </summary>
		protected override ColorEx InnerTextColor
		{
			get {return m_clrTextColor;}
			set {m_clrTextColor = value;}
		}

		/// <summary>
		/// Value of the label background color
		/// </summary>
		protected override ColorEx InnerBackgroundColor
		{
			get {return m_clrBckgColor;}
			set {m_clrBckgColor = value;}
		}

		/// <summary>
		/// Width of the border around the cell (parent union)
		/// </summary>
		protected override Common.Fields InnerBordersWidths
		{
			get{return m_BordersWidths;}
			set{m_BordersWidths = value;}
		}

		/// <summary>
		/// Value of the label border color
		/// </summary>
		protected override ColorEx InnerBorderColor
		{
			set{m_clrBorderColor = value;}
			get{return m_clrBorderColor;}
		}

		/// <summary>
		/// Value of the label 2-d background color (gradient)
		/// </summary>
		protected override ColorEx InnerBackgroundColor2
		{
			set{m_clrBckgColor2 = value;}
			get{return m_clrBckgColor2;}
		}

		/// <summary>
		/// Is the background is gradient
		/// </summary>
		protected override bool InnerIsGradientBackground
		{
			set{m_bIsGradientBckg = value;}
			get{return m_bIsGradientBckg;}
		}

		/// <summary>
		/// Rotate angle of the gradient background
		/// </summary>
		protected override int InnerGradientBackgroundAngle
		{
			set{m_nGradientBckgAngle = value;}
			get{return m_nGradientBckgAngle;}
		}

		/// <summary>
		/// Value of the text orientation
		/// </summary>
		protected override Common.DirectionType InnerTextOrientation
		{
			get {return m_TextOrientation;}
			set 
			{
				m_TextOrientation = value;
				// The base class TextOrientation setter resets the minimum size too, so a change
				// through it resets twice.
				DoResetMinSize();
			}
		}
		#endregion //Text inner properties

		#region ISelectItem Members
		/// <summary>
		/// Name of the item for selector (must not be serialized)
		/// </summary>
		[DisplayName("Name"), ReadOnly(true)]
		public override string SelectItemName
		{
			get 
			{
				string str_result = "Label";
				// Null or empty text gives just "Label", with no empty "Text=" suffix.
				if(m_szText != null && m_szText.Length > 0)
					str_result += ": Text=" + m_szText;

				return str_result;
			}//get 
		}
		#endregion ISelectItem Members

		#region IInteriorAlignmentKeeper Members
		/// <summary>
		/// Property of horizontal align of the text (must not be serialized)
		/// </summary>
		public override Common.Alignment TextHorizontalAlign
		{
			get {return m_TextHorizontalAlign;}
			set 
			{
				// Setting alignment does not raise TextAlignIsChanged and does not reset the
				// minimum size, as alignment does not change the text size.
				m_TextHorizontalAlign = value;
			}
		}

		/// <summary>
		/// Property of vertical align of the text (must not be serialized)
		/// </summary>
		public override Common.Alignment TextVerticalAlign
		{
			get {return m_TextVerticalAlign;}
			set 
			{
				m_TextVerticalAlign = value;
			}
		}
		#endregion
	}//public class SimpleTextLabelImpl
}//namespace CalendarVisualDesigner
