/*
 * Draws the row or column of day-of-week names at the head of a month and exposes its styling as
 * designer properties. Every style value lives in the document's CmnMonthData rather than in the
 * label, so labels built on the same document read and write the same settings. InitInstance must
 * run before any drawing or property access, because all members read m_doc. Margin sides are
 * mirrored through the enclosing MonthDoWDaysLadder when it is inverted, and the minimum interior
 * size is recomputed whenever the document reports a change to name sizes, direction, name type or
 * weeks per line.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
    /// <summary>
    /// Summary description for MonthDoWLabel.
    /// </summary>
    public class MonthDoWLabel : Label, IInteriorAlignmentKeeper
    {

        /// <summary>
        /// Raised when either text alignment is set, unless AlienAlignChangingIsProcessed is true;
        /// the bool is true for horizontal and false for vertical alignment.
        /// </summary>
        public event SimpleTextLabel.TextAlignIsChangedEventHandler TextAlignIsChanged;

        Document m_doc = null;

        #region [public] MonthDoWLabel
        public MonthDoWLabel()
        {
        }

        public void InitInstance(IParent parent, Document doc)
        {
            // The document is stored before the base initialisation and frame re-creation, because
            // CreateSelectFrame hands m_doc to the new frame.
            m_doc = doc;
            base.InitInstance(doc.View, parent);
            ReCreateSelectFrame();
            // Each of these document changes alters the names' size or their count along the line,
            // so each one triggers DoResetMinSize.
            m_doc.CmnMonthData.ResetDoWNameMaxSize += new CommonMonthData.ResetDoWNameMaxSizeEventHandler(DoResetMinSize);
            m_doc.ResetDoWDirection += new Document.ResetDoWDirectionEventHandler(DoResetMinSize);
            m_doc.ResetDoWNameType += new Document.ResetDoWNameTypeEventHandler(DoResetMinSize);
            m_doc.ResetWeeksInLine += new Document.ResetWeeksInLineEventHandler(DoResetMinSize);

        }
        #endregion

        #region [protected] InnerDraw()
        protected override void InnerDraw(System.Drawing.Graphics g, System.Drawing.Graphics zoom_g)
        {
            base.InnerDraw(g, zoom_g);

            // Names and grid are drawn inside the interior rectangle, inside the margins and
            // borders the base class handles.
            Rectangle rect = GetInteriorRect();

            PointF pos = PointF.Empty;
            SizeF size = new SizeF(rect.Width, rect.Height);

            StringFormat format = new StringFormat();
            // NoWrap and NoClip keep each name on one line, and a name wider than its cell is
            // drawn past the cell edge rather than cut off.
            format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            format.Alignment = Common.GetStringAlignment(TextHorizontalAlign);
            format.LineAlignment = Common.GetStringAlignment(TextVerticalAlign);
            format.Trimming = StringTrimming.None;

            // Draw Grid
            if (m_doc.CmnMonthData.MonthDoWLabelGridWidth > 0)
            {
                // Grid bars are filled into a transparent bitmap the size of the interior, using
                // coordinates relative to its top-left corner, and the bitmap is then drawn onto
                // the interior rectangle in one call.
                RectangleF dest = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                Bitmap bmpDest = new Bitmap((int)dest.Width, (int)dest.Height, g);
                bmpDest.MakeTransparent();
                Graphics dest_g = Graphics.FromImage(bmpDest);
                dest_g.PageUnit = GraphicsUnit.Pixel;
                dest_g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                ArrayList rectAl = new ArrayList();
                foreach (SelectFrame.Line line in m_SelectFrame.GetGridLines(MonthDoWLabelSelectFrame.Mode.Grid))
                {
                    Rectangle r;
                    // With names laid out horizontally the grid lines run vertically, so each bar
                    // is GridWidth wide and centred on the line's x; for example, width 3, a line
                    // at x 100 and rect.Left 10 give a bar starting at 89 and covering 89 to 91
                    // around 90.
                    if (m_doc.DoWDirection != Common.DirectionType.Vertical)
                    {
                        r = new Rectangle(line.Begin.X - rect.Left - m_doc.CmnMonthData.MonthDoWLabelGridWidth / 2,
                            line.Begin.Y - rect.Top,
                            m_doc.CmnMonthData.MonthDoWLabelGridWidth,
                            line.End.Y - line.Begin.Y);
                    }
                    else
                    {
                        // With a vertical layout the bars are horizontal, GridWidth tall and
                        // centred on the line's y in the same way.
                        r = new Rectangle(line.Begin.X - rect.Left,
                            line.Begin.Y - rect.Top - m_doc.CmnMonthData.MonthDoWLabelGridWidth / 2,
                            line.End.X - line.Begin.X,
                            m_doc.CmnMonthData.MonthDoWLabelGridWidth);
                    }
                    rectAl.Add(r);

                }

                if (rectAl.Count > 0)
                {
                    SolidBrush brush = new SolidBrush(m_doc.CmnMonthData.MonthDoWLabelGridColor.ColorValue);
                    dest_g.FillRectangles(brush, (Rectangle[])rectAl.ToArray(typeof(Rectangle)));
                    brush.Dispose();

                    g.DrawImage(bmpDest, rect, 0f, 0f, dest.Width, dest.Height, GraphicsUnit.Pixel);
                }
                dest_g.Dispose();
                bmpDest.Dispose();

            }


            // One cell per name: the interior length along the layout direction is split into 7
            // times the weeks per line; when WeeksInLine converts to 0 or less, MaxWeeksCount is
            // used instead. For example, a horizontal interior 700 pixels wide with two weeks per
            // line gives 14 cells of 50 pixels.
            int weeksInLine = Convert.ToInt32(m_doc.WeeksInLine);

            if (m_doc.DoWDirection == Common.DirectionType.Vertical)
            {

                if (weeksInLine > 0)
                    size.Height /= 7 * weeksInLine;
                else
                    size.Height /= 7 * m_doc.MaxWeeksCount;
            }
            else
            {

                if (weeksInLine > 0)
                    size.Width /= 7 * weeksInLine;
                else
                    size.Width /= 7 * m_doc.MaxWeeksCount;
            }

            SolidBrush textBrush = new SolidBrush(m_doc.CmnMonthData.MonthDoWLabelTextColor.ColorValue);
            SolidBrush sundayTextBrush = new SolidBrush(m_doc.CmnMonthData.MonthDoWLabelSundayTextColor.ColorValue);

            // Only the weekday names matter here; the walk starts on the first day of the
            // document's year that falls on FirstDayOfWeek, so the first name drawn is always the
            // configured first weekday.
            DateTime date = new DateTime(m_doc.Year, 1, 1);
            while (m_doc.Culture.Calendar.GetDayOfWeek(date) != m_doc.FirstDayOfWeek)
                date = m_doc.Culture.Calendar.AddDays(date, 1);

            Bitmap bmp = new Bitmap(rect.Width, rect.Height, g);
            bmp.MakeTransparent();
            Graphics bmp_g = Graphics.FromImage(bmp);

            bmp_g.PageUnit = GraphicsUnit.Pixel;

            // Counts the weeks already drawn; the loop ends only when the date wraps back to
            // FirstDayOfWeek.
            int weekCount = 1;

            while (true)
            {
                String dayOfWeekName = m_doc.GetDayOfWeekName(date);

                Brush brush;
                // Sunday gets its own text colour.
                if (m_doc.Culture.Calendar.GetDayOfWeek(date) == DayOfWeek.Sunday)
                    brush = sundayTextBrush;
                else
                    brush = textBrush;

                RectangleF textRect = new RectangleF(pos.X, pos.Y, size.Width, size.Height);

                bmp_g.DrawString(dayOfWeekName, m_doc.CmnMonthData.MonthDoWLabelFont.FontValue, brush, textRect, format);

                if (m_doc.DoWDirection == Common.DirectionType.Vertical)
                    pos.Y += size.Height;
                else
                    pos.X += size.Width;

                date = m_doc.Culture.Calendar.AddDays(date, 1);
                // Each time the walk returns to the first weekday, a full week of 7 names has been
                // drawn; the loop stops once the count equals WeeksInLine or MaxWeeksCount,
                // whichever comes first, otherwise it starts another week. With two weeks per
                // line, 7 names raise the count to 2 and 14 names end the loop.
                if (m_doc.Culture.Calendar.GetDayOfWeek(date) == m_doc.FirstDayOfWeek)
                    if (weekCount == weeksInLine || weekCount == m_doc.MaxWeeksCount)
                        break;
                    else
                        weekCount++;

            }
            // The names are drawn into their own transparent bitmap and copied onto the interior
            // at pixel scale, after the grid, so the text lies on top of the grid bars.
            g.DrawImage(bmp, rect, 0, 0, rect.Width, rect.Height, GraphicsUnit.Pixel);

            bmp_g.Dispose();
            bmp.Dispose();
            textBrush.Dispose();
            sundayTextBrush.Dispose();


        }
        #endregion

        #region [private] IsPropertyInversed

        /// <summary>
        /// Boxed true only when the enclosing ladder is inverted and the given direction is the
        /// ladder's own; the label's parent's parent must be a MonthDoWDaysLadder, or the cast
        /// throws.
        /// </summary>
        private object IsPropertyInversed(Common.DirectionType dir)
        {
            bool bIsInversed = false;

            MonthDoWDaysLadder ladder = (MonthDoWDaysLadder)((IChild)Parent).Parent;
            if (ladder.IsInversed && dir == ladder.Direction)
                bIsInversed = true;

            return bIsInversed;
        }

        /// <summary>
        /// Mirrors a side across an inverted ladder's direction only: on a horizontal ladder Left
        /// and Right swap while Top and Bottom stay, and on a vertical ladder Top and Bottom swap.
        /// A ladder that is not inverted returns the side unchanged.
        /// </summary>
        public Common.SideType GetProbablyInversedSide(Common.SideType side)
        {
            MonthDoWDaysLadder ladder = (MonthDoWDaysLadder)((IChild)Parent).Parent;

            if (ladder.IsInversed)
            {
                if (ladder.Direction == Common.DirectionType.Horizontal)
                {
                    if (side == Common.SideType.Left)
                        side = Common.SideType.Right;
                    else if (side == Common.SideType.Right)
                        side = Common.SideType.Left;
                }
                else
                {
                    if (side == Common.SideType.Top)
                        side = Common.SideType.Bottom;
                    else if (side == Common.SideType.Bottom)
                        side = Common.SideType.Top;
                }
            }

            return side;
        }
        #endregion

        #region [protected] GetInnerMargins(), SetInnerMargins()
        /// <summary>
        /// Margins are stored in the shared data by their unmirrored side, so a margin set on a
        /// label in an inverted ladder lands on the side it appears on screen.
        /// </summary>
        protected override int GetInnerMargins(Common.SideType side)
        {
            side = GetProbablyInversedSide(side);



            return m_doc.CmnMonthData.GetMonthDoWLabelMargins(side);
        }
        protected override void SetInnerMargins(Common.SideType side, int value)
        {
            side = GetProbablyInversedSide(side);

            m_doc.CmnMonthData.SetMonthDoWLabelMargins(side, value);
        }

        #endregion

        #region InnerBackgroundColor
        protected override ColorEx InnerBackgroundColor
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelBckgColor;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelBckgColor = value;
            }
        }
        #endregion

        #region [protected] CalculateInteriorMinSize()
        /// <summary>
        /// The minimum interior holds the widest and tallest day name in every cell. Along the
        /// layout direction it is 7 times the week count times that name extent, and across it a
        /// single name. For example, a largest name of 30 by 15 in a horizontal layout with two
        /// weeks gives 420 by 15; the product is truncated to whole pixels.
        /// </summary>
        protected override Size CalculateInteriorMinSize(Graphics g)
        {
            SizeF dowMaxSize = m_doc.CmnMonthData.GetDoWNameMaxSize(g);

            int weeksInLine = Convert.ToInt32(m_doc.WeeksInLine);

            int sizeW, sizeH;
            if (m_doc.DoWDirection == Common.DirectionType.Vertical)
            {
                sizeW = (int)dowMaxSize.Width;

                if (weeksInLine > 0)
                    sizeH = (int)(7 * weeksInLine * dowMaxSize.Height);
                else
                    sizeH = (int)(7 * m_doc.MaxWeeksCount * dowMaxSize.Height);
            }
            else
            {

                if (weeksInLine > 0)
                    sizeW = (int)(7 * weeksInLine * dowMaxSize.Width);
                else
                    sizeW = (int)(7 * m_doc.MaxWeeksCount * dowMaxSize.Width);

                sizeH = (int)dowMaxSize.Height;
            }

            return new Size(sizeW, sizeH);
        }
        #endregion

        #region [protected] InnerBordersWidths
        protected override Common.Fields InnerBordersWidths
        {
            get
            {
                Common.Fields fields = m_doc.CmnMonthData.MonthDoWLabelBordersWidths;

                return fields;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelBordersWidths = value;
            }
        }
        #endregion

        #region [protected] InnerBorderColor
        protected override ColorEx InnerBorderColor
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelBorderColor;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelBorderColor = value;
            }
        }
        #endregion

        #region [protected] InnerBackgroundColor2
        protected override ColorEx InnerBackgroundColor2
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelBckgColor2;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelBckgColor2 = value;
            }
        }
        #endregion

        #region [protected] InnerIsGradientBackground
        protected override bool InnerIsGradientBackground
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelIsGradientBckg;

            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelIsGradientBckg = value;
            }
        }
        #endregion

        #region [protected] InnerGradientBackgroundAngle
        protected override int InnerGradientBackgroundAngle
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelGradientBckgAngle;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelGradientBckgAngle = value;
            }
        }
        #endregion

        #region [protected] CreateSelectFrame()
        protected override Object CreateSelectFrame()
        {
            // Without a parent no frame is made and null is returned; m_SelectFrame keeps its
            // earlier value.
            if (this.Parent == null)
                return null;

            // The typed reference is kept because InnerDraw asks this frame for the grid line
            // positions.
            m_SelectFrame = new MonthDoWLabelSelectFrame(this, m_doc);

            return m_SelectFrame;
        }
        #endregion

        #region Properties

        [Category("Text"),
		XmlIgnore,
		DisplayName("Text Font"),
		Editor(typeof(FontExUIEditor), typeof(System.Drawing.Design.UITypeEditor)),
		TypeConverter(typeof(FontExConverter))]
        public FontEx Font
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelFont;
            }
            set
            {
                // A null font is ignored, so the shared font always keeps a value.
                if (value != null)
                    m_doc.CmnMonthData.MonthDoWLabelFont = value;
            }
        }


        [Category("Text")]
        [DisplayName("Sunday Text Color")]
        [TypeConverter(typeof(ColorExConverter))]
        [XmlIgnore]
        [Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ColorEx SundayTextColor
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelSundayTextColor;

            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelSundayTextColor = value;
            }
        }

        [Category("Text")]
        [DisplayName("Text Color")]
        [TypeConverter(typeof(ColorExConverter))]
        [XmlIgnore]
        [Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ColorEx TextColor
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelTextColor;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelTextColor = value;
            }
        }

        [XmlIgnore]
        [ReadOnly(true),
		DisplayName("Name")]
        public override string SelectItemName
        {
            get
            {
                // Fixed name shown read-only in the property grid.
                return "Days of Week Label";
            }
        }

        #region Text Alignment
        [DisplayName("Text Horizontal Alignment")]
        [XmlIgnore]
        [Category("Text")]
        public virtual Common.Alignment TextHorizontalAlign
        {
            get
            {
                Common.Alignment align = m_doc.CmnMonthData.MonthDoWLabelTextHorizontalAlign;
                return align;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelTextHorizontalAlign = value;

                // When AlienAlignChangingIsProcessed is true the new value is only stored and no
                // event is raised, so a value pushed in while another alignment change is being
                // handled is not broadcast again. The handler gets the value by reference.
                if (!AlienAlignChangingIsProcessed)
                    if (this.TextAlignIsChanged != null)
                        this.TextAlignIsChanged(true, ref value);
            }
        }
        [Category("Text")]
        [DisplayName("Text Vertical Alignment")]
        [XmlIgnore]
        public virtual Common.Alignment TextVerticalAlign
        {
            get
            {
                Common.Alignment align = m_doc.CmnMonthData.MonthDoWLabelTextVerticalAlign;
                return align;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelTextVerticalAlign = value;

                // Same rule as the horizontal setter, with false passed to mark the vertical
                // alignment.
                if (!AlienAlignChangingIsProcessed)
                    if (this.TextAlignIsChanged != null)
                        this.TextAlignIsChanged(false, ref value);
            }
        }



        #endregion

        #region Grid
        [DisplayName("Grid Color")]
        [Category("Grid")]
        [XmlIgnore]
        [Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ColorExConverter))]
        public ColorEx GridColor
        {
            get
            {
                return m_doc.CmnMonthData.MonthDoWLabelGridColor;

            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelGridColor = value;
            }
        }
        [DisplayName("Grid Width")]
        [Category("Grid")]
        [XmlIgnore]
        public int GridWidth
        {
            get
            {
                // A width of 0 or less turns grid drawing off in InnerDraw.
                return m_doc.CmnMonthData.MonthDoWLabelGridWidth;
            }
            set
            {
                m_doc.CmnMonthData.MonthDoWLabelGridWidth = value;
            }
        }

        #endregion


        #region
        /// <summary>
        /// Set from outside, and left unset in this class, to silence TextAlignIsChanged while an
        /// alignment change from elsewhere is being applied.
        /// </summary>
        private bool m_bAlienAlignChangingIsProcessed = false;
        [XmlIgnore]
        [Browsable(false)]
        public bool AlienAlignChangingIsProcessed
        {
            get
            {
                return m_bAlienAlignChangingIsProcessed;
            }
            set
            {
                m_bAlienAlignChangingIsProcessed = value;
            }
        }
        #endregion

        #endregion

        MonthDoWLabelSelectFrame m_SelectFrame = null;
    }
}
