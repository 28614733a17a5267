/*
 * Stores the shared style and layout settings for a calendar month block, which has four sections:
 * the month-name header, the day-of-week row, the day-number grid and a background label. It also
 * measures the largest text each section can need. Every setter stores its value and then raises a
 * parameterless event for the section it affects, and subscribers read the new values back through
 * the getters. Three measuring methods use a Graphics to find the maximum size of all twelve month
 * names, the day numbers 1 to 31 and the seven weekday names, and cache each result until its
 * reset method runs. The measurements read the year, culture and weekday names from the attached
 * Document, so AttachDocument must run before any of them is called. The month item size is the
 * one setting whose event carries data: the old size, the new size and two move offsets.
 */
using System;
using System.Drawing;

using static CalendarVisualDesigner.Common;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// The settings fall into four parallel groups: name, DoW, days and background. Each group has
	/// margins, font, colours, border widths, alignments and a gradient flag and angle, and each
	/// group raises its own invalidate event. No setter compares the new value with the old one, so
	/// assigning an unchanged value still raises the event.
	/// </summary>
	public class CommonMonthData
	{
        /// <summary>
        /// This flag is true at construction and again after DoResetOneDayMaxSize. While it is
        /// false, GetOneDayMaxSize returns m_OneDayMaxSize at once and does not measure.
        /// </summary>
        private bool m_bNeedRecalcOneDayMaxSize = true;
        /// <summary>
        /// This field holds the cached maximum width and height over the day numbers 1 to 31,
        /// measured with the days font. It is only meaningful while m_bNeedRecalcOneDayMaxSize is
        /// false.
        /// </summary>
        private SizeF m_OneDayMaxSize;
        public delegate void ResetOneDayMaxSizeEventHandler();
        /// <summary>
        /// This event is raised by DoResetOneDayMaxSize after the flag is set, so a handler that
        /// calls GetOneDayMaxSize gets a fresh measurement.
        /// </summary>
        public event ResetOneDayMaxSizeEventHandler ResetOneDayMaxSize;
        /// <summary>
        /// This works the same way as the one-day flag, but for the weekday names measured by
        /// GetDoWNameMaxSize.
        /// </summary>
        private bool m_bNeedRecalcDoWNameMaxSize = true;
        private SizeF m_DoWNameMaxSize;
        public delegate void ResetDoWNameMaxSizeEventHandler();
        /// <summary>
        /// This event is raised by DoResetDoWNameMaxSize, which also runs when MonthDoWLabelFont is
        /// assigned.
        /// </summary>
        public event ResetDoWNameMaxSizeEventHandler ResetDoWNameMaxSize;
        /// <summary>
        /// This works the same way as the one-day flag, but for the twelve month names measured by
        /// GetMonthNameMaxSize.
        /// </summary>
        private bool m_bNeedRecalcMonthNameMaxSize = true;
        private SizeF m_MonthNameMaxSize;
        public delegate void ResetMonthNameMaxSizeEventHandler();
        /// <summary>
        /// This event is raised by DoResetMonthNameMaxSize, which also runs when MonthNameLabelFont
        /// is assigned.
        /// </summary>
        public event ResetMonthNameMaxSizeEventHandler ResetMonthNameMaxSize;


        /// <summary>
        /// Each of the four NeedInvalidate events below covers one section of the month block. A
        /// setter raises only the event for the section whose value it changed.
        /// </summary>
        public delegate void MonthNameLabelNeedInvalidateEventHandler();
        public event MonthNameLabelNeedInvalidateEventHandler MonthNameLabelNeedInvalidate;
        public delegate void MonthDoWLabelNeedInvalidateEventHandler();
        public event MonthDoWLabelNeedInvalidateEventHandler MonthDoWLabelNeedInvalidate;
        public delegate void MonthDaysLabelNeedInvalidateEventHandler();
        public event MonthDaysLabelNeedInvalidateEventHandler MonthDaysLabelNeedInvalidate;
        public delegate void MonthBackgroundLabelNeedInvalidateEventHandler();
        public event MonthBackgroundLabelNeedInvalidateEventHandler MonthBackgroundLabelNeedInvalidate;
        /// <summary>
        /// szOld and szNew come straight from SetMonthItemSize. nLeftMove and nTopMove pass through
        /// unchanged, and the MonthItemSize property setter always passes 0 for both.
        /// </summary>
        public delegate void ResetMonthSizeEventHandler(Size szOld, Size szNew, int nLeftMove, int nTopMove);
        public event ResetMonthSizeEventHandler ResetMonthSize;
        /// <summary>
        /// The two rung-position events are raised by the MonthNameRungPos and MonthDoWRungPos
        /// setters on every assignment.
        /// </summary>
        public delegate void ResetMonthNameRungPosEventHandler();
        public event ResetMonthNameRungPosEventHandler ResetMonthNameRungPos;
        public delegate void ResetMonthDoWRungPosEventHandler();
        public event ResetMonthDoWRungPosEventHandler ResetMonthDoWRungPos;

        /// <summary>
        /// This starts as the default Size with zero width and height, so the first
        /// SetMonthItemSize with a non-zero size raises ResetMonthSize.
        /// </summary>
        private Size m_MonthItemSize;

        /// <summary>
        /// All four sides start at 5 here, so the order of the constructor arguments does not
        /// matter for this default. The side accessors below read and write Left, Top, Right and
        /// Bottom by name.
        /// </summary>
        private Fields m_MonthNameCellFields = new Fields(5, 5, 5, 5);
        private Fields m_MonthNameLabelMargins = new Fields(5, 5, 5, 5);
        /// <summary>
        /// The font size is given in GraphicsUnit.Pixel, so the 24 is pixels rather than points.
        /// MeasureString results in GetMonthNameMaxSize depend on this font.
        /// </summary>
        private FontEx m_MonthNameLabelFont = new FontEx(new Font(new FontFamily("Arial"), 24, GraphicsUnit.Pixel));
		/// <summary>
		/// Color.FromArgb takes alpha first. Alpha 255 makes the colour fully opaque.
		/// </summary>
		private ColorEx m_clrMonthNameLabelTextColor = new ColorEx(Color.FromArgb(255, 128, 0, 0));
        /// <summary>
        /// Alpha 0 makes this background colour fully transparent by default. The second background
        /// colour below uses alpha 128, which is half transparent.
        /// </summary>
        private ColorEx m_clrMonthNameLabelBckgColor = new ColorEx(Color.FromArgb(0, 0, 255, 255));
        private ColorEx m_clrMonthNameLabelBckgColor2 = new ColorEx(Color.FromArgb(128, 255, 0, 0));
        private ColorEx m_clrMonthNameLabelBorderColor = new ColorEx(Color.FromArgb(255, 255, 0, 0));
        private Fields m_MonthNameLabelBordersWidths = new Fields(0, 0, 0, 1);
		/// <summary>
		/// Alignment fields with no initializer hold the enum's zero value.
		/// </summary>
		private Alignment m_MonthNameLabelTextVerticalAlign;
		private Alignment m_MonthNameLabelTextHorizontalAlign;
        private bool m_bMonthNameLabelIsGradientBckg = false;
        /// <summary>
        /// The gradient angle is stored in degrees and starts at 270.
        /// </summary>
        private int m_nMonthNameLabelGradientBckgAngle = 270;

        private Fields m_MonthDoWCellFields = new Fields(5, 5, 5, 5);
		private Fields m_MonthDoWLabelMargins = new Fields(5, 5, 5, 5);
		/// <summary>
		/// The DoW font is bold and 15 pixels high. Assigning a new one through MonthDoWLabelFont
		/// clears the cached weekday-name size.
		/// </summary>
		private FontEx m_MonthDoWLabelFont = new FontEx(new Font(new FontFamily("Times New Roman"), 15, FontStyle.Bold, GraphicsUnit.Pixel));
        private ColorEx m_clrMonthDoWLabelTextColor = new ColorEx(Color.FromArgb(255, 0, 0, 128));
        /// <summary>
        /// Sunday has its own text colour, kept apart from the general DoW text colour above.
        /// </summary>
        private ColorEx m_clrMonthDoWLabelSundayTextColor = new ColorEx(Color.FromArgb(255, 255, 0, 0));
        private ColorEx m_clrMonthDoWLabelBckgColor = new ColorEx(Color.FromArgb(0, 255, 255, 0));
        private ColorEx m_clrMonthDoWLabelBckgColor2 = new ColorEx(Color.FromArgb(128, 0, 0, 255));
        /// <summary>
        /// The border colour has alpha 0, so DoW borders are fully transparent by default even
        /// though each border width starts at 1.
        /// </summary>
        private ColorEx m_clrMonthDoWLabelBorderColor = new ColorEx(Color.FromArgb(0, 0, 0, 255));
        private Fields m_MonthDoWLabelBordersWidths = new Fields(1, 1, 1, 1);
        private Alignment m_MonthDoWLabelTextVerticalAlign;
		/// <summary>
		/// Unlike the other alignment fields, the DoW horizontal alignment is set explicitly to
		/// Near.
		/// </summary>
		private Alignment m_MonthDoWLabelTextHorizontalAlign = Alignment.Near;
        private bool m_bMonthDoWLabelIsGradientBckg = false;
        private int m_nMonthDoWLabelGradientBckgAngle = 270;

        private Fields m_MonthDaysCellFields = new Fields(5, 5, 5, 5);
        private Fields m_MonthDaysLabelMargins = new Fields(5, 5, 5, 5);
        /// <summary>
        /// This font is the one GetOneDayMaxSize measures with.
        /// </summary>
        private FontEx m_MonthDaysLabelFont = new FontEx(new Font(new FontFamily("Courier New"), 15, FontStyle.Bold, GraphicsUnit.Pixel));
        private ColorEx m_clrMonthDaysLabelTextColor = new ColorEx(Color.FromArgb(255, 0, 0, 0));
        /// <summary>
        /// Holidays get their own text colour, separate from the ordinary day-number colour.
        /// </summary>
        private ColorEx m_clrMonthDaysLabelHolidaysTextColor = new ColorEx(Color.FromArgb(255, 255, 0, 0));
        private ColorEx m_clrMonthDaysLabelBckgColor = new ColorEx(Color.FromArgb(0, 255, 0, 255));
        private ColorEx m_clrMonthDaysLabelBckgColor2 = new ColorEx(Color.FromArgb(128, 0, 255, 0));
        /// <summary>
        /// Alpha 0 makes the day borders transparent by default.
        /// </summary>
        private ColorEx m_clrMonthDaysLabelBorderColor = new ColorEx(Color.FromArgb(0, 0, 255, 0));
        private Fields m_MonthDaysLabelBordersWidths = new Fields(1, 1, 1, 1);
		private Alignment m_MonthDaysLabelTextVerticalAlign;
		private Alignment m_MonthDaysLabelTextHorizontalAlign;
        private bool m_bMonthDaysLabelIsGradientBckg = false;
        private int m_nMonthDaysLabelGradientBckgAngle = 270;

        private Fields m_MonthBackgroundLabelMargins = new Fields(5, 5, 5, 5);
        /// <summary>
        /// No cached size depends on the background font, so its setter raises only the invalidate
        /// event.
        /// </summary>
        private FontEx m_MonthBackgroundLabelFont = new FontEx(new Font(new FontFamily("Times New Roman"), 28, GraphicsUnit.Pixel));
        private ColorEx m_clrMonthBackgroundLabelTextColor = new ColorEx(Color.FromArgb(255, 128, 128, 128));
        private ColorEx m_clrMonthBackgroundLabelBckgColor = new ColorEx(Color.FromArgb(0, 255, 128, 0));
        private ColorEx m_clrMonthBackgroundLabelBckgColor2 = new ColorEx(Color.FromArgb(128, 0, 128, 255));
        private ColorEx m_clrMonthBackgroundLabelBorderColor = new ColorEx(Color.FromArgb(0, 0, 128, 255));
        private Fields m_MonthBackgroundLabelBordersWidths = new Fields(1, 1, 1, 1);
        private Alignment m_MonthBackgroundLabelTextVerticalAlign;
		private Alignment m_MonthBackgroundLabelTextHorizontalAlign;
        private bool m_bMonthBackgroundLabelIsGradientBckg = false;
        /// <summary>
        /// This field has no initializer, so the background gradient angle starts at 0, unlike the
        /// 270 used by the other three sections.
        /// </summary>
        private int m_nMonthBackgroundLabelGradientBckgAngle;

        /// <summary>
        /// Both day-grid colours start with alpha 0, so the grid lines are transparent even at
        /// width 1.
        /// </summary>
        private ColorEx m_clrMonthDaysLabelHorizontalGridColor = new ColorEx(Color.FromArgb(0, 0, 0, 255));
        private ColorEx m_clrMonthDaysLabelVerticalGridColor = new ColorEx(Color.FromArgb(0, 0, 0, 255));
        private int m_nMonthDaysLabelHorizontalGridWidth = 1;
        private int m_nMonthDaysLabelVerticalGridWidth = 1;

        /// <summary>
        /// Both rung positions start at 0. Their setters raise the matching Reset...RungPos event
        /// and do no validation.
        /// </summary>
        private int m_nMonthNameRungPos = 0;
        private int m_nMonthDoWRungPos = 0;

        /// <summary>
        /// The DoW grid colour also has alpha 0. Its setters raise MonthDoWLabelNeedInvalidate, not
        /// the days event.
        /// </summary>
        private ColorEx m_clrMonthDoWLabelGridColor = new ColorEx(Color.FromArgb(0, 0, 0, 255));
        private int m_nMonthDoWLabelGridWidth = 1;

        /// <summary>
        /// This field is null until AttachDocument or the Document constructor sets it. All three
        /// measuring methods dereference it.
        /// </summary>
        private Document m_doc; 
		/// <summary>
		/// This constructor leaves m_doc null, so AttachDocument must be called before any
		/// Get...MaxSize method, or that call throws NullReferenceException.
		/// </summary>
		public CommonMonthData()
		{
		}

		public CommonMonthData(Document doc)
		{
			AttachDocument(doc);
		}

		/// <summary>
		/// This only replaces the reference. It does not clear the cached sizes, so sizes measured
		/// for a previous document stay until the matching DoReset method runs.
		/// </summary>
		public void AttachDocument(Document doc)
		{
			m_doc = doc;
		}

        /// <summary>
        /// This returns the largest width and the largest height over the full month names of the
        /// document's year and culture. The Graphics argument is used only when a recalculation is
        /// needed; a cached result is returned whatever Graphics is passed. A change of the
        /// document's year or culture takes effect here only after DoResetMonthNameMaxSize.
        /// </summary>
        public SizeF GetMonthNameMaxSize(Graphics g)
        {
            if (!m_bNeedRecalcMonthNameMaxSize)
                return m_MonthNameMaxSize;

            // Resetting to empty before taking maxima stops a larger size from an earlier font or
            // culture from surviving the recalculation.
            m_MonthNameMaxSize = SizeF.Empty;
            for (int i = 1; i <= 12; i++)
            {
                // Day 1 exists in every month, so this constructor cannot fail on the month or
                // day. A document year outside 1 to 9999 throws ArgumentOutOfRangeException, and
                // the cache flag is left set.
                DateTime dt = new DateTime(m_doc.Year,i,1);
                // The format "MMMM" gives the full month name in the document's culture rather
                // than the current thread culture.
                String strMonthName = dt.ToString("MMMM", m_doc.Culture);
                SizeF sz = g.MeasureString(strMonthName, m_MonthNameLabelFont.FontValue);
                // Width and height are maximised separately, so the result can pair one name's
                // width with another name's height. For example, sizes (80, 28) and (120, 27) give
                // (120, 28).
                m_MonthNameMaxSize.Width = Math.Max(m_MonthNameMaxSize.Width, sz.Width);
                m_MonthNameMaxSize.Height = Math.Max(m_MonthNameMaxSize.Height, sz.Height);
            }
            // The flag is cleared only after all twelve names have been measured, so the cache
            // never holds a partial maximum.
            m_bNeedRecalcMonthNameMaxSize = false;

            return m_MonthNameMaxSize;
        }

        /// <summary>
        /// The flag is set before the event is raised, so a handler that asks for the size during
        /// the event triggers a new measurement instead of getting the stale cache.
        /// </summary>
        public void DoResetMonthNameMaxSize()
        {
            m_bNeedRecalcMonthNameMaxSize = true;
            if (ResetMonthNameMaxSize != null)
                ResetMonthNameMaxSize();
        }

        /// <summary>
        /// This measures the strings "1" through "31" with the days font and keeps the largest
        /// width and the largest height. It is cached in the same way as GetMonthNameMaxSize and
        /// does not depend on m_doc.
        /// </summary>
        public SizeF GetOneDayMaxSize(Graphics g)
        {
            if (!m_bNeedRecalcOneDayMaxSize)
                return m_OneDayMaxSize;

            // Resetting to empty first means only the current font's measurements contribute to
            // the maxima.
            m_OneDayMaxSize = SizeF.Empty;
            for (int i = 1; i <= 31; i++)
            {
                // Int32.ToString with no arguments formats using the current thread culture, not
                // the document culture.
                String strDay = i.ToString();
                SizeF sz = g.MeasureString(strDay, m_MonthDaysLabelFont.FontValue);
                m_OneDayMaxSize.Width = Math.Max(m_OneDayMaxSize.Width, sz.Width);
                m_OneDayMaxSize.Height = Math.Max(m_OneDayMaxSize.Height, sz.Height);
            }
            // The flag is cleared only after all 31 numbers have been measured.
            m_bNeedRecalcOneDayMaxSize = false;

            return m_OneDayMaxSize;
        }

        /// <summary>
        /// Setting the flag before raising the event means handlers that remeasure during the event
        /// see the new value. MonthDaysLabelFont calls this when it is assigned.
        /// </summary>
        public void DoResetOneDayMaxSize()
        {
            m_bNeedRecalcOneDayMaxSize = true;
            if (ResetOneDayMaxSize != null)
                ResetOneDayMaxSize();
        }
        /// <summary>
        /// This returns the largest width and the largest height over the seven weekday names that
        /// Document.GetDayOfWeekName produces, measured with the DoW font. It walks dates with the
        /// calendar of the document's culture and needs m_doc to be attached.
        /// </summary>
        public SizeF GetDoWNameMaxSize(Graphics g)
        {
            if (!m_bNeedRecalcDoWNameMaxSize)
                return m_DoWNameMaxSize;

            // Resetting to empty first keeps a larger size from an earlier font out of the result.
            m_DoWNameMaxSize = SizeF.Empty;

            DateTime dt = new DateTime(m_doc.Year, 1, 1);
            // This loop moves forward from 1 January to the first Sunday of the year, which takes
            // at most six steps.
            while (m_doc.Culture.Calendar.GetDayOfWeek(dt) != DayOfWeek.Sunday)
                dt = m_doc.Culture.Calendar.AddDays(dt, 1); 
            // The do-while runs its body before testing, so the Sunday found above is measured
            // even though the test stops at Sunday. The loop measures Sunday through Saturday,
            // exactly seven dates, and ends when the next Sunday is reached.
            do
            {
                // The name text comes from the document, so its form (full or abbreviated) is
                // whatever Document returns for that date.
                String strDoW = m_doc.GetDayOfWeekName(dt);
                SizeF sz = g.MeasureString(strDoW, m_MonthDoWLabelFont.FontValue);
                m_DoWNameMaxSize.Width = Math.Max(m_DoWNameMaxSize.Width, sz.Width);
                m_DoWNameMaxSize.Height = Math.Max(m_DoWNameMaxSize.Height, sz.Height);
                // Each step adds one day through the culture's calendar, so the weekday sequence
                // advances by one each pass.
                dt = m_doc.Culture.Calendar.AddDays(dt, 1); 
            }
            while (m_doc.Culture.Calendar.GetDayOfWeek(dt) != DayOfWeek.Sunday);

            // The flag is cleared only after all seven names have been measured.
            m_bNeedRecalcDoWNameMaxSize = false;

            return m_DoWNameMaxSize;
        }

        /// <summary>
        /// Setting the flag before raising the event lets handlers that call GetDoWNameMaxSize
        /// during the event get a fresh measurement.
        /// </summary>
        public void DoResetDoWNameMaxSize()
        {
            m_bNeedRecalcDoWNameMaxSize = true;
            if (ResetDoWNameMaxSize != null)
                ResetDoWNameMaxSize();
        }

        /// <summary>
        /// This stores the new size first and raises ResetMonthSize only when it differs from the
        /// old one. Handlers that read MonthItemSize during the event therefore see the new value.
        /// For example, going from 200x150 to 220x150 with offsets 10 and 0 raises the event with
        /// (200x150, 220x150, 10, 0). Setting the same size raises nothing, and any offsets passed
        /// are dropped.
        /// </summary>
        public void SetMonthItemSize(Size sz, int nLeftMove, int nTopMove)
        {
            Size szOld = m_MonthItemSize;
            m_MonthItemSize = sz;

            // Size.Equals compares width and height, so a change in either dimension counts as a
            // change.
            if (!(szOld.Equals(sz)))
            {
                if (ResetMonthSize != null)
                    ResetMonthSize(szOld, sz, nLeftMove, nTopMove); 
            }
        }

        /// <summary>
        /// The setter routes through SetMonthItemSize with zero offsets, so a change made through
        /// this property always reports no move.
        /// </summary>
        public Size MonthItemSize
        {
            get
            {
                return m_MonthItemSize;
            }
            set
            {
                SetMonthItemSize(value, 0, 0);
            }
        }

        /// <summary>
        /// This reads one side of the name cell fields. Any SideType other than the four sides
        /// returns 0.
        /// </summary>
        public int GetMonthNameCellFields(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthNameCellFields.Left;
            else if (side == SideType.Top)
                return m_MonthNameCellFields.Top;
            else if (side == SideType.Right)
                return m_MonthNameCellFields.Right;
            else  if (side == SideType.Bottom)
                return m_MonthNameCellFields.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This writes one side. For a SideType other than the four sides, nothing is stored, but
        /// MonthNameLabelNeedInvalidate is still raised.
        /// </summary>
        public void SetMonthNameCellFields(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthNameCellFields.Left = value;
            else if (side == SideType.Top)
                m_MonthNameCellFields.Top = value;
            else if (side == SideType.Right)
                m_MonthNameCellFields.Right = value;
            else if (side == SideType.Bottom)
                m_MonthNameCellFields.Bottom = value;

            if (MonthNameLabelNeedInvalidate != null)
                MonthNameLabelNeedInvalidate();
        }

        /// <summary>
        /// Replacing the whole Fields object raises the same invalidate event as a per-side change.
        /// </summary>
        public Fields MonthNameCellFields
        {
            get
            {
                return m_MonthNameCellFields;
            }
            set
            {
                m_MonthNameCellFields = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// The margin accessors are virtual, so a derived class may change how each side is read.
        /// An unknown side returns 0 here.
        /// </summary>
        public virtual int GetMonthNameLabelMargins(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthNameLabelMargins.Left;
            else if (side == SideType.Top)
                return m_MonthNameLabelMargins.Top;
            else if (side == SideType.Right)
                return m_MonthNameLabelMargins.Right;
            else if (side == SideType.Bottom)
                return m_MonthNameLabelMargins.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This stores one side and then raises MonthNameLabelNeedInvalidate. For an unknown side
        /// it only raises the event.
        /// </summary>
        public virtual void SetMonthNameLabelMargins(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthNameLabelMargins.Left = value;
            else if (side == SideType.Top)
                m_MonthNameLabelMargins.Top = value;
            else if (side == SideType.Right)
                m_MonthNameLabelMargins.Right = value;
            else if (side == SideType.Bottom)
                m_MonthNameLabelMargins.Bottom = value;

            if (MonthNameLabelNeedInvalidate != null)
                MonthNameLabelNeedInvalidate();
        }

        /// <summary>
        /// This setter only stores the object. It raises no event, unlike SetMonthNameLabelMargins.
        /// </summary>
        public Fields MonthNameLabelMargins
        {
            get
            {
                return m_MonthNameLabelMargins;
            }
            set
            {
                m_MonthNameLabelMargins = value;
            }
        }
		
		/// <summary>
		/// The setter clears the cached month-name size before raising the invalidate event. A
		/// redraw triggered by that event will then measure with the new font instead of using
		/// sizes from the old one.
		/// </summary>
		public FontEx MonthNameLabelFont
		{
			get
			{
				return m_MonthNameLabelFont;
            }
			set
			{
				m_MonthNameLabelFont = value;
                DoResetMonthNameMaxSize();
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
			}
		}
		
		/// <summary>
		/// The colour, border, alignment and gradient setters of the name section all follow one
		/// pattern: store the value, then raise MonthNameLabelNeedInvalidate.
		/// </summary>
		public ColorEx MonthNameLabelTextColor
		{
			get
			{
				return m_clrMonthNameLabelTextColor;
            }
			set
			{
				m_clrMonthNameLabelTextColor = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
			}
		}

        /// <summary>
        /// This is the first background colour of the name label. MonthNameLabelBckgColor2 and the
        /// gradient settings sit beside it.
        /// </summary>
        public ColorEx MonthNameLabelBckgColor
        {
            get
            {
                return m_clrMonthNameLabelBckgColor;
            }
            set
            {
                m_clrMonthNameLabelBckgColor = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

       public ColorEx MonthNameLabelBorderColor
        {
            get
            {
                return m_clrMonthNameLabelBorderColor;
            }
            set
            {
                m_clrMonthNameLabelBorderColor = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

		/// <summary>
		/// Replacing the border widths only stores the object and raises the invalidate event. No
		/// cached size is reset.
		/// </summary>
		public Fields MonthNameLabelBordersWidths
		{
			get
			{
				return m_MonthNameLabelBordersWidths;
			}
			set
			{
				m_MonthNameLabelBordersWidths = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
			}
		}

        /// <summary>
        /// Alignment changes affect only drawing, so they raise the invalidate event but clear no
        /// measured size.
        /// </summary>
        public Alignment MonthNameLabelTextHorizontalAlign
        {
            get
            {
                return m_MonthNameLabelTextHorizontalAlign;
            }
            set
            {
                m_MonthNameLabelTextHorizontalAlign = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

        public Alignment MonthNameLabelTextVerticalAlign
        {
            get
            {
                return m_MonthNameLabelTextVerticalAlign;
            }
            set
            {
                m_MonthNameLabelTextVerticalAlign = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

        public ColorEx MonthNameLabelBckgColor2
        {
            get
            {
                return m_clrMonthNameLabelBckgColor2;
            }
            set
            {
                m_clrMonthNameLabelBckgColor2 = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// This flag is kept alongside MonthNameLabelGradientBckgAngle and the two background
        /// colours, and changing it raises the same invalidate event.
        /// </summary>
        public bool MonthNameLabelIsGradientBckg
        {
            get
            {
                return m_bMonthNameLabelIsGradientBckg;
            }
            set
            {
                m_bMonthNameLabelIsGradientBckg = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// Any int is accepted here as the angle; the setter checks no range.
        /// </summary>
        public int MonthNameLabelGradientBckgAngle
        {
            get
            {
                return m_nMonthNameLabelGradientBckgAngle;
            }
            set
            {
                m_nMonthNameLabelGradientBckgAngle = value;
                if (MonthNameLabelNeedInvalidate != null)
                    MonthNameLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// The DoW cell fields follow the same side-switch pattern as the name cell fields: an
        /// unknown side reads as 0, and setters raise MonthDoWLabelNeedInvalidate.
        /// </summary>
        public int GetMonthDoWCellFields(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthDoWCellFields.Left;
            else if (side == SideType.Top)
                return m_MonthDoWCellFields.Top;
            else if (side == SideType.Right)
                return m_MonthDoWCellFields.Right;
            else if (side == SideType.Bottom)
                return m_MonthDoWCellFields.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This stores one side and then raises MonthDoWLabelNeedInvalidate. For an unknown side it
        /// only raises the event.
        /// </summary>
        public void SetMonthDoWCellFields(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthDoWCellFields.Left = value;
            else if (side == SideType.Top)
                m_MonthDoWCellFields.Top = value;
            else if (side == SideType.Right)
                m_MonthDoWCellFields.Right = value;
            else if (side == SideType.Bottom)
                m_MonthDoWCellFields.Bottom = value;

            if (MonthDoWLabelNeedInvalidate != null)
                MonthDoWLabelNeedInvalidate();
        }

        public Fields MonthDoWCellFields
        {
            get
            {
                return m_MonthDoWCellFields;
            }
            set
            {
                m_MonthDoWCellFields = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// This reads one side of the DoW margins and returns 0 for an unknown side. Being virtual,
        /// it can be overridden in a derived class.
        /// </summary>
        public virtual int GetMonthDoWLabelMargins(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthDoWLabelMargins.Left;
            else if (side == SideType.Top)
                return m_MonthDoWLabelMargins.Top;
            else if (side == SideType.Right)
                return m_MonthDoWLabelMargins.Right;
            else if (side == SideType.Bottom)
                return m_MonthDoWLabelMargins.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This stores one side and then raises MonthDoWLabelNeedInvalidate. An unknown side leaves
        /// the margins unchanged.
        /// </summary>
        public virtual void SetMonthDoWLabelMargins(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthDoWLabelMargins.Left = value;
            else if (side == SideType.Top)
                m_MonthDoWLabelMargins.Top = value;
            else if (side == SideType.Right)
                m_MonthDoWLabelMargins.Right = value;
            else if (side == SideType.Bottom)
                m_MonthDoWLabelMargins.Bottom = value;

            if (MonthDoWLabelNeedInvalidate != null)
                MonthDoWLabelNeedInvalidate();
        }

        /// <summary>
        /// This setter stores the object without raising MonthDoWLabelNeedInvalidate.
        /// </summary>
        public Fields MonthDoWLabelMargins
        {
            get
            {
                return m_MonthDoWLabelMargins;
            }
            set
            {
                m_MonthDoWLabelMargins = value;
            }
        }

		/// <summary>
		/// The DoW font setter clears the weekday-name size cache before raising the invalidate
		/// event, for the same reason as the name font setter.
		/// </summary>
		public FontEx MonthDoWLabelFont
		{
			get
			{
				return m_MonthDoWLabelFont;
            }
			set
			{
				m_MonthDoWLabelFont = value;
                DoResetDoWNameMaxSize();
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
			}
		}
		
		public ColorEx MonthDoWLabelTextColor
		{
			get
			{
				return m_clrMonthDoWLabelTextColor;
            }
			set
			{
				m_clrMonthDoWLabelTextColor = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
			}
		}
		
		/// <summary>
		/// The Sunday colour setter raises the general DoW invalidate event; the whole row is
		/// signalled, not just Sunday.
		/// </summary>
		public ColorEx MonthDoWLabelSundayTextColor
		{
			get
			{
				return m_clrMonthDoWLabelSundayTextColor;
            }
			set
			{
				m_clrMonthDoWLabelSundayTextColor = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
			}
		}
		
		public ColorEx MonthDoWLabelBckgColor
		{
			get
			{
				return m_clrMonthDoWLabelBckgColor;
            }
			set
			{
				m_clrMonthDoWLabelBckgColor = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
			}
		}
		
		public ColorEx MonthDoWLabelBorderColor
		{
			get
			{
				return m_clrMonthDoWLabelBorderColor;
            }
			set
			{
				m_clrMonthDoWLabelBorderColor = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
			}
		}

		/// <summary>
		/// Assigning new border widths raises MonthDoWLabelNeedInvalidate. No cached size depends
		/// on the borders.
		/// </summary>
		public Fields MonthDoWLabelBordersWidths
		{
			get
			{
				return m_MonthDoWLabelBordersWidths;
            }
			set
			{
				m_MonthDoWLabelBordersWidths = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
			}
		}
		
        /// <summary>
        /// The horizontal alignment starts at Near because of the field initializer.
        /// </summary>
        public Alignment MonthDoWLabelTextHorizontalAlign
        {
            get
            {
                return m_MonthDoWLabelTextHorizontalAlign;
            }
            set
            {
                m_MonthDoWLabelTextHorizontalAlign = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

        public Alignment MonthDoWLabelTextVerticalAlign
        {
            get
            {
                return m_MonthDoWLabelTextVerticalAlign;
            }
            set
            {
                m_MonthDoWLabelTextVerticalAlign = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

        public ColorEx MonthDoWLabelBckgColor2
        {
            get
            {
                return m_clrMonthDoWLabelBckgColor2;
            }
            set
            {
                m_clrMonthDoWLabelBckgColor2 = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// This gradient flag is stored with the DoW angle and the two DoW background colours.
        /// </summary>
        public bool MonthDoWLabelIsGradientBckg
        {
            get
            {
                return m_bMonthDoWLabelIsGradientBckg;
            }
            set
            {
                m_bMonthDoWLabelIsGradientBckg = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// The DoW gradient angle starts at 270, and the setter accepts any int.
        /// </summary>
        public int MonthDoWLabelGradientBckgAngle
        {
            get
            {
                return m_nMonthDoWLabelGradientBckgAngle;
            }
            set
            {
                m_nMonthDoWLabelGradientBckgAngle = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// The day cell fields use the same side switch, and an unknown side returns 0.
        /// </summary>
        public int GetMonthDaysCellFields(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthDaysCellFields.Left;
            else if (side == SideType.Top)
                return m_MonthDaysCellFields.Top;
            else if (side == SideType.Right)
                return m_MonthDaysCellFields.Right;
            else if (side == SideType.Bottom)
                return m_MonthDaysCellFields.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This stores one side and then raises MonthDaysLabelNeedInvalidate. An unknown side
        /// changes nothing but still raises the event.
        /// </summary>
        public void SetMonthDaysCellFields(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthDaysCellFields.Left = value;
            else if (side == SideType.Top)
                m_MonthDaysCellFields.Top = value;
            else if (side == SideType.Right)
                m_MonthDaysCellFields.Right = value;
            else if (side == SideType.Bottom)
                m_MonthDaysCellFields.Bottom = value;

            if (MonthDaysLabelNeedInvalidate != null)
                MonthDaysLabelNeedInvalidate();
        }

        public Fields MonthDaysCellFields
        {
            get
            {
                return m_MonthDaysCellFields;
            }
            set
            {
                m_MonthDaysCellFields = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// This reads one side of the day margins and returns 0 for an unknown side. It is virtual,
        /// like the other margin getters.
        /// </summary>
        public virtual int GetMonthDaysLabelMargins(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthDaysLabelMargins.Left;
            else if (side == SideType.Top)
                return m_MonthDaysLabelMargins.Top;
            else if (side == SideType.Right)
                return m_MonthDaysLabelMargins.Right;
            else if (side == SideType.Bottom)
                return m_MonthDaysLabelMargins.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This stores one side and then raises MonthDaysLabelNeedInvalidate.
        /// </summary>
        public virtual void SetMonthDaysLabelMargins(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthDaysLabelMargins.Left = value;
            else if (side == SideType.Top)
                m_MonthDaysLabelMargins.Top = value;
            else if (side == SideType.Right)
                m_MonthDaysLabelMargins.Right = value;
            else if (side == SideType.Bottom)
                m_MonthDaysLabelMargins.Bottom = value;

            if (MonthDaysLabelNeedInvalidate != null)
                MonthDaysLabelNeedInvalidate();
        }

        /// <summary>
        /// Replacing the whole margins object raises no event.
        /// </summary>
        public Fields MonthDaysLabelMargins
        {
            get
            {
                return m_MonthDaysLabelMargins;
            }
            set
            {
                m_MonthDaysLabelMargins = value;
            }
        }

		/// <summary>
		/// The setter resets the one-day size cache before raising the invalidate event.
		/// GetOneDayMaxSize will then remeasure "1" to "31" with the new font on its next call.
		/// </summary>
		public FontEx MonthDaysLabelFont
		{
			get
			{
				return m_MonthDaysLabelFont;
            }
			set
			{
				m_MonthDaysLabelFont = value;
                DoResetOneDayMaxSize();
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
			}
		}
		
		public ColorEx MonthDaysLabelTextColor
		{
			get
			{
				return m_clrMonthDaysLabelTextColor;
            }
			set
			{
				m_clrMonthDaysLabelTextColor = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
			}
		}
		
		/// <summary>
		/// The holidays colour setter raises the days invalidate event, so the whole day grid is
		/// signalled.
		/// </summary>
		public ColorEx MonthDaysLabelHolidaysTextColor
		{
			get
			{
				return m_clrMonthDaysLabelHolidaysTextColor;
            }
			set
			{
				m_clrMonthDaysLabelHolidaysTextColor = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
			}
		}
		
		/// <summary>
		/// This is the first background colour of the day grid, and it starts transparent because
		/// its alpha is 0.
		/// </summary>
		public ColorEx MonthDaysLabelBckgColor
		{
			get
			{
				return m_clrMonthDaysLabelBckgColor;
            }
			set
			{
				m_clrMonthDaysLabelBckgColor = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
			}
		}
		
		public ColorEx MonthDaysLabelBorderColor
		{
			get
			{
				return m_clrMonthDaysLabelBorderColor;
            }
			set
			{
				m_clrMonthDaysLabelBorderColor = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
			}
		}

		/// <summary>
		/// Assigning new border widths raises MonthDaysLabelNeedInvalidate without touching the
		/// one-day size cache.
		/// </summary>
		public Fields MonthDaysLabelBordersWidths
		{
			get
			{
				return m_MonthDaysLabelBordersWidths;
            }
			set
			{
				m_MonthDaysLabelBordersWidths = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
			}
		}
		
        /// <summary>
        /// Both day-text alignments start at the enum's zero value because their fields have no
        /// initializer.
        /// </summary>
        public Alignment MonthDaysLabelTextHorizontalAlign
        {
            get
            {
                return m_MonthDaysLabelTextHorizontalAlign;
            }
            set
            {
                m_MonthDaysLabelTextHorizontalAlign = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }

        public Alignment MonthDaysLabelTextVerticalAlign
        {
            get
            {
                return m_MonthDaysLabelTextVerticalAlign;
            }
            set
            {
                m_MonthDaysLabelTextVerticalAlign = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }

		public ColorEx MonthDaysLabelBckgColor2
		{
			get
			{
				return m_clrMonthDaysLabelBckgColor2;
			}
			set
			{
				m_clrMonthDaysLabelBckgColor2 = value;
				if (MonthDaysLabelNeedInvalidate != null)
					MonthDaysLabelNeedInvalidate();
			}
		}

		/// <summary>
		/// This gradient flag is stored with the days angle and the two days background colours.
		/// </summary>
		public bool MonthDaysLabelIsGradientBckg
		{
			get
			{
				return m_bMonthDaysLabelIsGradientBckg;
			}
			set
			{
				m_bMonthDaysLabelIsGradientBckg = value;
				if (MonthDaysLabelNeedInvalidate != null)
					MonthDaysLabelNeedInvalidate();
			}
		}

		/// <summary>
		/// The days gradient angle starts at 270, and the setter accepts any int.
		/// </summary>
		public int MonthDaysLabelGradientBckgAngle
		{
			get
			{
				return m_nMonthDaysLabelGradientBckgAngle;
			}
			set
			{
				m_nMonthDaysLabelGradientBckgAngle = value;
				if (MonthDaysLabelNeedInvalidate != null)
					MonthDaysLabelNeedInvalidate();
			}
		}

        /// <summary>
        /// The background label has margins but no cell fields. An unknown side returns 0.
        /// </summary>
        public virtual int GetMonthBackgroundLabelMargins(SideType side)
        {
            if (side == SideType.Left)
                return m_MonthBackgroundLabelMargins.Left;
            else if (side == SideType.Top)
                return m_MonthBackgroundLabelMargins.Top;
            else if (side == SideType.Right)
                return m_MonthBackgroundLabelMargins.Right;
            else if (side == SideType.Bottom)
                return m_MonthBackgroundLabelMargins.Bottom;
            else
                return 0;
        }

        /// <summary>
        /// This stores one side and then raises MonthBackgroundLabelNeedInvalidate.
        /// </summary>
        public virtual void SetMonthBackgroundLabelMargins(SideType side, int value)
        {
            if (side == SideType.Left)
                m_MonthBackgroundLabelMargins.Left = value;
            else if (side == SideType.Top)
                m_MonthBackgroundLabelMargins.Top = value;
            else if (side == SideType.Right)
                m_MonthBackgroundLabelMargins.Right = value;
            else if (side == SideType.Bottom)
                m_MonthBackgroundLabelMargins.Bottom = value;

            if (MonthBackgroundLabelNeedInvalidate != null)
                MonthBackgroundLabelNeedInvalidate();
        }

        /// <summary>
        /// This setter stores the object and raises no event.
        /// </summary>
        public Fields MonthBackgroundLabelMargins
        {
            get
            {
                return m_MonthBackgroundLabelMargins;
            }
            set
            {
                m_MonthBackgroundLabelMargins = value;
            }
        }
		
		/// <summary>
		/// No size cache is tied to this font, so there is no DoReset call here, unlike the other
		/// three font setters.
		/// </summary>
		public FontEx MonthBackgroundLabelFont
		{
			get
			{
				return m_MonthBackgroundLabelFont;
            }
			set
			{
				m_MonthBackgroundLabelFont = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
		}
		
		/// <summary>
		/// The background text colour starts opaque, because its alpha is 255.
		/// </summary>
		public ColorEx MonthBackgroundLabelTextColor
		{
			get
			{
				return m_clrMonthBackgroundLabelTextColor;
            }
			set
			{
				m_clrMonthBackgroundLabelTextColor = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
		}
		
		/// <summary>
		/// The background label's first background colour starts transparent, because its alpha is
		/// 0.
		/// </summary>
		public ColorEx MonthBackgroundLabelBckgColor
		{
			get
			{
				return m_clrMonthBackgroundLabelBckgColor;
            }
			set
			{
				m_clrMonthBackgroundLabelBckgColor = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
		}
		
		public ColorEx MonthBackgroundLabelBorderColor
		{
			get
			{
				return m_clrMonthBackgroundLabelBorderColor;
            }
			set
			{
				m_clrMonthBackgroundLabelBorderColor = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
		}

		/// <summary>
		/// Border widths all start at 1, while the border colour starts transparent.
		/// </summary>
		public Fields MonthBackgroundLabelBordersWidths
		{
			get
			{
				return m_MonthBackgroundLabelBordersWidths;
            }
			set
			{
				m_MonthBackgroundLabelBordersWidths = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
		}
		
        /// <summary>
        /// Both background alignments start at the enum's zero value.
        /// </summary>
        public Alignment MonthBackgroundLabelTextHorizontalAlign
        {
            get
            {
                return m_MonthBackgroundLabelTextHorizontalAlign;
            }
            set
            {
                m_MonthBackgroundLabelTextHorizontalAlign = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
        }

        public Alignment MonthBackgroundLabelTextVerticalAlign
        {
            get
            {
                return m_MonthBackgroundLabelTextVerticalAlign;
            }
            set
            {
                m_MonthBackgroundLabelTextVerticalAlign = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
        }

        public ColorEx MonthBackgroundLabelBckgColor2
        {
            get
            {
                return m_clrMonthBackgroundLabelBckgColor2;
            }
            set
            {
                m_clrMonthBackgroundLabelBckgColor2 = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// The background gradient is off by default, and its angle starts at 0.
        /// </summary>
        public bool MonthBackgroundLabelIsGradientBckg
        {
            get
            {
                return m_bMonthBackgroundLabelIsGradientBckg;
            }
            set
            {
                m_bMonthBackgroundLabelIsGradientBckg = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// Any int is accepted as the background gradient angle; the setter checks no range.
        /// </summary>
        public int MonthBackgroundLabelGradientBckgAngle
        {
            get
            {
                return m_nMonthBackgroundLabelGradientBckgAngle;
            }
            set
            {
                m_nMonthBackgroundLabelGradientBckgAngle = value;
                if (MonthBackgroundLabelNeedInvalidate != null)
                    MonthBackgroundLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// The setter raises ResetMonthNameRungPos on every assignment, even when the value is
        /// unchanged. It does not raise MonthNameLabelNeedInvalidate.
        /// </summary>
        public int MonthNameRungPos
        {
            get
            {
                return m_nMonthNameRungPos;
            }
            set
            {
                m_nMonthNameRungPos = value;
                if (ResetMonthNameRungPos != null)
                    ResetMonthNameRungPos();
            }
        }

        /// <summary>
        /// This works the same way as MonthNameRungPos, but raises ResetMonthDoWRungPos.
        /// </summary>
        public int MonthDoWRungPos
        {
            get
            {
                return m_nMonthDoWRungPos;
            }
            set
            {
                m_nMonthDoWRungPos = value;
                if (ResetMonthDoWRungPos != null)
                    ResetMonthDoWRungPos();
            }
        }

        /// <summary>
        /// Both day-grid colours and both day-grid widths raise MonthDaysLabelNeedInvalidate.
        /// </summary>
        public ColorEx MonthDaysLabelHorizontalGridColor
        {
            get
            {
                return m_clrMonthDaysLabelHorizontalGridColor;
            }
            set
            {
                m_clrMonthDaysLabelHorizontalGridColor = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }
        public ColorEx MonthDaysLabelVerticalGridColor
        {
            get
            {
                return m_clrMonthDaysLabelVerticalGridColor;
            }
            set
            {
                m_clrMonthDaysLabelVerticalGridColor = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }
        /// <summary>
        /// The width setters accept any int, including zero or negative values, without checking.
        /// </summary>
        public int MonthDaysLabelHorizontalGridWidth
        {
            get
            {
                return m_nMonthDaysLabelHorizontalGridWidth;
            }
            set
            {
                m_nMonthDaysLabelHorizontalGridWidth = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }
        public int MonthDaysLabelVerticalGridWidth
        {
            get
            {
                return m_nMonthDaysLabelVerticalGridWidth;
            }
            set
            {
                m_nMonthDaysLabelVerticalGridWidth = value;
                if (MonthDaysLabelNeedInvalidate != null)
                    MonthDaysLabelNeedInvalidate();
            }
        }

        /// <summary>
        /// Although it is a grid setting, the DoW grid colour raises the DoW invalidate event
        /// rather than the days one.
        /// </summary>
        public ColorEx MonthDoWLabelGridColor
        {
            get
            {
                return m_clrMonthDoWLabelGridColor;
            }
            set
            {
                m_clrMonthDoWLabelGridColor = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }
        /// <summary>
        /// The DoW grid width starts at 1 and is stored unchecked before
        /// MonthDoWLabelNeedInvalidate is raised.
        /// </summary>
        public int MonthDoWLabelGridWidth
        {
            get
            {
                return m_nMonthDoWLabelGridWidth;
            }
            set
            {
                m_nMonthDoWLabelGridWidth = value;
                if (MonthDoWLabelNeedInvalidate != null)
                    MonthDoWLabelNeedInvalidate();
            }
        }

	}
}
