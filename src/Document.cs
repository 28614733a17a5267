/*
 * Holds a calendar design: an ordered list of floating items (twelve months, a year label and
 * custom labels) plus the settings shared by all of them, such as year, culture, week layout and
 * background. The list order is also the layer order: Draw paints from the first item to the last,
 * and the mouse and key handlers ask items from the last to the first, so later items are on top.
 * Setters for shared settings raise private delegate events so items can drop cached layout.
 * Layer, align, spacing and area-selection commands act on the selection held by SelectionManager.
 * Static methods open, save and close documents through XML serialization and file dialogs.
 */
namespace CalendarVisualDesigner
{
	using System;
	using System.IO;
	using System.ComponentModel;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.Collections;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Windows.Forms.Design;

	//////////////////////////////////////////////////////////
	//===========================================
	/// Document 
	//===========================================
	[XmlInclude(typeof(MonthDaysLabel))]
	[XmlInclude(typeof(MonthMainLadder))]
	[XmlInclude(typeof(MonthBackgroundLabel))]
	[XmlInclude(typeof(YearLabel))]
	[XmlInclude(typeof(YearTextLabel))]
	[XmlInclude(typeof(CustomLabel))]
	[XmlInclude(typeof(CustomTextLabel))]
	[XmlInclude(typeof(MonthNameCell))]
	[XmlInclude(typeof(MonthNameLabel))]
	[XmlInclude(typeof(MonthDoWCell))]
	[XmlInclude(typeof(MonthDoWLabel))]
	[XmlInclude(typeof(MonthDaysCell))]
	[XmlInclude(typeof(Month))]
	[XmlInclude(typeof(MonthDoWDaysLadder))]
	[XmlInclude(typeof(MonthMainLadder))]
	public class Document
	{
		//----- nested, delegate type -------
		public delegate void ResetDoWDirectionEventHandler();
		/// <summary>
		/// Compares two items along a direction; SpaceItems uses it to order items before spreading
		/// them out.
		/// </summary>
		private delegate int SelectItemCompareFunc(SelectItem item1, SelectItem item2, Common.DirectionType dir);
		public delegate void ResetDoWNameTypeEventHandler();
		public delegate void ResetMaxWeeksCountEventHandler();
		public delegate void ResetMonthNameDirectionEventHandler();
		public delegate void ResetViewSizeEventHandler();		
		public delegate void ResetWeeksInLineEventHandler();
		public delegate void ResetYearEventHandler();		
		public delegate void CustomItemIsAddedEventHandler(SelectItem item);
		public delegate void CustomItemsAreRemovedEventHandler(SelectItem[] items);
		public delegate void LayerPositionIsChangedEventHandler(SelectItem item, int nPos);
		//----- nested, class definition ----
		private class SelectItemComparer : IComparer
		{
			/// <summary>
			/// The comparison to run; SelectItemComparer only adapts it.
			/// </summary>
			private SelectItemCompareFunc m_func;
			/// <summary>
			/// Fixed direction passed to every comparison, since IComparer.Compare has no slot for
			/// it.
			/// </summary>
			private Common.DirectionType m_dir;
			public SelectItemComparer(SelectItemCompareFunc func, Common.DirectionType dir)
			{
				m_func = func;
				m_dir = dir;
			}
			#region IComparer Members
			/// <summary>
			/// Lets ArrayList.Sort use the three-argument delegate. Every element must be a
			/// SelectItem, or the cast throws.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				return m_func((SelectItem)x, (SelectItem)y, m_dir);
			}
			#endregion
		}
		//----- enum ---
		public enum Commands
		{
			AddItem,
			DeleteItem,
			DesignerMove,
			/// <summary>
			/// IsCommandEnabled tests the range BringForwardItem..SendToBackItem with &lt;=
			/// comparisons, so these four members must stay next to each other and in this order.
			/// </summary>
			BringForwardItem,
			SendBackwardItem,
			BringToFrontItem,
			SendToBackItem,
			AlignLeftItems,
			AlignTopItems,
			AlignRightItems,
			AlignBottomItems,
			CenterHorizontallyItems,
			CenterVerticallyItems,
			HorzSpacingEqualItems,
			VertSpacingEqualItems,
			AlignMonthsInChain,
			SwapCells,
		}
		//----- class definition ------
		//----- class variable --------
		private static Document m_ActiveDocument;
		private CultureInfo m_Culture = CultureInfo.CurrentCulture;
		/// <summary>
		/// Every item in the design, in layer order: index 0 is painted first and lies at the back.
		/// </summary>
		private ArrayList m_arItems = new ArrayList();
		private int m_nYear = DateTime.Now.Year;
		private int m_nMaxWeeksCount;
		/// <summary>
		/// Set whenever year, culture or first day of week changes; MaxWeeksCount recomputes only
		/// while it is true.
		/// </summary>
		private bool m_bNeedRecalcMaxWeeksCount = true;
		/// <summary>
		/// Canvas size in document units; ViewSize keeps each side at 50 or more.
		/// </summary>
		private Size m_ViewSize = new Size(1000,1000);
		private ResetMaxWeeksCountEventHandler m_ResetMaxWeeksCount;
		private ResetYearEventHandler m_ResetYear;
		private ResetDoWDirectionEventHandler m_ResetDoWDirection;
		private ResetMonthNameDirectionEventHandler m_ResetMonthNameDirection;
		private ResetDoWNameTypeEventHandler m_ResetDoWNameType;
		private ResetWeeksInLineEventHandler m_ResetWeeksInLine;
		private ResetViewSizeEventHandler m_ResetViewSize;
		private CustomItemIsAddedEventHandler m_CustomItemIsAdded;
		private CustomItemsAreRemovedEventHandler m_CustomItemsAreRemoved;
		private LayerPositionIsChangedEventHandler m_LayerPositionIsChanged;
		private DocumentView m_View;
		private DayOfWeek m_FirstDayOfWeek;
		private Common.DirectionType m_DoWDirection = Common.DirectionType.Vertical;
		private Common.DirectionType m_MonthNameDirection = Common.DirectionType.Horizontal;
		private Common.DayOfWeekType m_DoWNameType;
		private Common.WeeksInLineType m_WeeksInLine = Common.WeeksInLineType.One;
		private Common.DayInYear[] m_arPublicHolidays = new Common.DayInYear[0];
		//------- backgroud -------------------------------
		private ColorEx m_clrBckgColor = new ColorEx(Color.White);
		private ColorEx m_clrBckgColor2 = new ColorEx(Color.Black);
		private int m_nGradientBckgAngle = 90; //degree 
		private bool m_bIsGradientBckg = false;
		private ImageFromFile m_imgBackgroundImage = new ImageFromFile();
		/// <summary>
		/// Background image already laid out at the view size with transparency applied. Any setter
		/// that changes how the image looks sets this to null so that DrawBackground builds it
		/// again.
		/// </summary>
		private Bitmap m_imgBackgroundImageCash = null;
		/// <summary>
		/// Has no color matrix until BackgroundImageTransparency is set.
		/// </summary>
		ImageAttributes m_bckgImageAtt = new ImageAttributes(); //coefficients of transparency
		private float m_fBackgroundImageTransparency = 0f;
		private bool m_bBackgroundImage_ResizeToBounds = false;
		private bool m_bBackgroundImage_PreserveAspectRatio = true;
		private Common.Alignment m_BackgroundImage_HorzAlign = Common.Alignment.Center;
		private Common.Alignment m_BackgroundImage_VertAlign = Common.Alignment.Center;
		private CommonMonthData m_commonMonthData;
		/// <summary>
		/// Start and end of a rubber-band drag in document coordinates; m_bAreaSelection tells
		/// whether a drag is in progress.
		/// </summary>
		private Point m_ptAreaSelectionBegin = new Point();
		private Point m_ptAreaSelectionEnd = new Point();
		private bool m_bAreaSelection = false;
		private bool m_bInitialized = false;
		private bool m_bChanged = false;
		private string m_szDocumentFilePath = null;
		//----- class constructor -----
		public Document()
		{
			// Created here so that setters such as Culture can call into it, including while a
			// document is being deserialized.
			m_commonMonthData = new CommonMonthData(this);
		}
		//----- class property -----
		public static Document ActiveDocument
		{
			set{m_ActiveDocument = value;}
			get{return m_ActiveDocument;}
		}
		//----- class method ------
		public void InitInstance(bool bNew)
		{
			// A new document gets a fresh layout. A loaded document keeps its items and only links
			// each of them back to this document.
			if (bNew)
			{
				//--- creat new instance ---------------
				m_arItems.Clear();
				// Months are placed from December back to January, 250 apart, starting at (750,
				// 600). After May and after September the row moves up 250 and X returns to 750.
				// Trace: December 750,600 … September 0,600; August 750,350 … May 0,350; April
				// 750,100 … January 0,100. The result is a 4x3 grid with January at the top left,
				// and December is first in the list.
				Point pt = new Point(750, 600);
				for (Month.MonthInYearType mnth = Month.MonthInYearType.December; 
					mnth >= Month.MonthInYearType.January; mnth--)
				{
					Month month = new Month(mnth, pt);
					month.InitInstance(this);
					m_arItems.Add(month);
					if (mnth == Month.MonthInYearType.May || 
						mnth == Month.MonthInYearType.September)
					{
						pt.X = 750;
						pt.Y = pt.Y - 250;
					}
					else pt.X = pt.X - 250;
				}
				// Zero height and full width at y 20; appended last, so it is drawn above the
				// months.
				YearLabel year = new YearLabel();
				year.Rect = new Rectangle(0, 20, 1000, 0);
				year.InitInstance(this);
				m_arItems.Add(year);
			}
			else
			{
				foreach (SelectItem item in m_arItems)
				{
					if (item is IDocumentDependedItem)
						((IDocumentDependedItem)item).InitInstance(this);
				}
			}
			// From now on, assigning BackgroundImage may ask whether to resize the view. Setters
			// run during deserialization come before this point, so they never show that dialog.
			IsInitialized = true;
		}
		/// <summary>
		/// Paints only the bounds of the view's changed region, truncated to whole pixels. It fills
		/// the color or gradient first, then draws the matching part of the cached background
		/// image.
		/// </summary>
		protected virtual void DrawBackground(Graphics g)
		{
			//----- main rect is drawing -----
			RectangleF rcFChangedBounds = View.ChangedRegion.Rgn.GetBounds(g);
			Rectangle rcChangedBounds = new Rectangle(
				(int)rcFChangedBounds.X, (int)rcFChangedBounds.Y,
				(int)rcFChangedBounds.Width, (int)rcFChangedBounds.Height);
			Rectangle rcViewBounds = new Rectangle(0, 0, ViewSize.Width, ViewSize.Height);
			Brush mainBckgBrush;
			if (IsGradientBackground)
			{
				// The gradient rectangle is the view grown by one pixel to the left and top.
				Rectangle rcBckgGradient = rcViewBounds;
				rcBckgGradient.X -= 1;
				rcBckgGradient.Y -= 1;
				rcBckgGradient.Width += 1;
				rcBckgGradient.Height += 1;
				mainBckgBrush = new LinearGradientBrush(rcBckgGradient, 
					BackgroundColor.ColorValue, BackgroundColor2.ColorValue, GradientBackgroundAngle);
			}
			else mainBckgBrush = new SolidBrush(BackgroundColor.ColorValue);

			g.FillRectangle(mainBckgBrush, rcChangedBounds);
			//----- image background is drawing -----
			if (!m_imgBackgroundImage.IsErrorLoadBitmap)
			{
				//------- cashing -------------
				if (m_imgBackgroundImageCash != null)
				{
					// A cache made for another view size is thrown away and rebuilt at the current
					// size.
					if (!m_imgBackgroundImageCash.Size.Equals(rcViewBounds.Size))
					{
						ResetBackgroundImageCash();
					}
				}
				if (m_imgBackgroundImageCash == null)
				{
					m_imgBackgroundImageCash = Common.DrawImageCash(
						m_imgBackgroundImage.Bitmap, rcViewBounds, m_bckgImageAtt,
						m_BackgroundImage_HorzAlign, m_BackgroundImage_VertAlign,
						m_bBackgroundImage_ResizeToBounds, m_bBackgroundImage_PreserveAspectRatio);
				}
				if (m_imgBackgroundImageCash != null)
				{
					// Only the part of the changed bounds inside the view is copied. The view
					// starts at 0,0, so source and destination rectangles match, e.g. changed
					// 100,50,200,80 copies 100,50,200,80 from the cache.
					rcChangedBounds.Intersect(rcViewBounds);
					if (rcChangedBounds.Width > 0 && rcChangedBounds.Height > 0)
					{
						Rectangle rcSource = new Rectangle(
							rcChangedBounds.X - rcViewBounds.X, rcChangedBounds.Y - rcViewBounds.Y,
							rcChangedBounds.Width, rcChangedBounds.Height);

						g.DrawImage(m_imgBackgroundImageCash,
							rcChangedBounds, rcSource, GraphicsUnit.Pixel);
					}
				}
			}
			else //-------- draw checker background ------------------
				Common.DrawErrorLoadImage(g, rcViewBounds);
			// The brush is made on every call, so it is disposed here.
			mainBckgBrush.Dispose();
		}
		//----- class property -----
		[XmlIgnore,BrowsableAttribute(false)]
		public DocumentView View
		{
			set{m_View = value;}
			get{return m_View;}
		}
		//----- class method ------
		public void Draw(Graphics g, Graphics zoom_g)
		{
			// The background goes to g. zoom_g is cleared to transparent so items and the
			// selection band can paint on it afresh.
			DrawBackground(g);
			if (zoom_g != null)
				zoom_g.Clear(Color.Transparent);
			int nCount = m_arItems.Count;
			// Drawing in list order puts later items on top. Every entry must be a FloatingItem or
			// the cast throws.
			for (int i = 0; i <= nCount - 1; i++)
			{
				FloatingItem item = (FloatingItem)m_arItems[i];
				item.Draw(g, zoom_g);
			}
			if (m_bAreaSelection)
			{
				// The band is kept in document coordinates and scaled by View.Zoom only for
				// drawing on the zoomed surface.
				Rectangle rc = GetNormalRectangle(m_ptAreaSelectionBegin, m_ptAreaSelectionEnd);
				Common.ZoomTransform(ref rc, View.Zoom);
				Point pt0 = new Point(rc.Left, rc.Top);
				Point pt1 = new Point(rc.Left, rc.Bottom);
				Point pt2 = new Point(rc.Right, rc.Top);
				Point pt3 = new Point(rc.Right, rc.Bottom);
				SelectFrame.DrawSelectLine(zoom_g, pt0, pt1);
				SelectFrame.DrawSelectLine(zoom_g, pt1, pt3);
				SelectFrame.DrawSelectLine(zoom_g, pt3, pt2);
				SelectFrame.DrawSelectLine(zoom_g, pt2, pt0);
			}
		}
		//----- class property -----
		[Browsable(false)]
		public ArrayList Items
		{
			get{return m_arItems;}
			set{m_arItems = value;}
		}
		[DisplayName("Calendar Image Size")]
		public Size ViewSize
		{
			get{return m_ViewSize;}
			set
			{
				// Each side is clamped to at least 50, e.g. (20, 800) becomes (50, 800); listeners
				// are then told to adapt to the new size.
				if (value.Width < 50) value.Width = 50;
				if (value.Height < 50) value.Height = 50;
				m_ViewSize = value;
				if (m_ResetViewSize != null) m_ResetViewSize();
			}
		}
		[Browsable(false)]
		public CommonMonthData CmnMonthData
		{
			get{return m_commonMonthData;}
			// A deserialized CommonMonthData is linked back to this document so its resets can
			// reach it.
			set
			{
				m_commonMonthData = value;
				m_commonMonthData.AttachDocument(this);
			}
		}
		/// <summary>
		/// Not written to XML itself; CultureLCID carries it through save and load.
		/// </summary>
		[XmlIgnore]
		public CultureInfo Culture
		{
			get{return m_Culture;}
			set
			{
				// A neutral culture has no calendar formatting, so it is swapped for the first
				// specific culture whose parent has the same LCID. If none is found, the invariant
				// culture is used.
				if (value.IsNeutralCulture)
				{
					foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
					{
						if (ci.Parent.LCID == value.LCID)
						{
							value = ci;
							break;
						}
					}
					if (value.IsNeutralCulture)
						value = CultureInfo.InvariantCulture;
				}
				m_Culture = value;
				// The culture changes the calendar and the name texts, so the week count and the
				// cached name and day sizes are all reset.
				DoResetMaxWeeksCount();
				m_commonMonthData.DoResetDoWNameMaxSize();
				m_commonMonthData.DoResetMonthNameMaxSize();
				m_commonMonthData.DoResetOneDayMaxSize();
			}
		}
		[Browsable(false)]
		public int CultureLCID
		{
			// Used by XML loading; it goes through the Culture setter, so neutral cultures are
			// replaced there too.
			set{Culture = new CultureInfo(value);}
			get{return m_Culture.LCID;}
		}
		public int Year
		{
			get{return m_nYear;}
			set
			{
				// Listeners hear of the year change first; the week count is then marked stale and
				// its event raised.
				m_nYear = value;
				DoResetYear();
				DoResetMaxWeeksCount();
			}
		}
		public void DoResetYear()
		{
			if (m_ResetYear != null)
				m_ResetYear();
		}
		[DisplayName("First Day of Week")]
		public DayOfWeek FirstDayOfWeek
		{
			get{return m_FirstDayOfWeek;}
			set
			{
				m_FirstDayOfWeek = value;
				DoResetMaxWeeksCount();
			}
		}
		/// <summary>
		/// Largest number of week rows any month of the year needs, cached until
		/// DoResetMaxWeeksCount marks it stale.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public int MaxWeeksCount
		{
			get
			{
				if (m_bNeedRecalcMaxWeeksCount)
				{
					m_nMaxWeeksCount = 0;
					// Walks every day of the year. Month and year borders come from the DateTime's
					// own Month and Year, while weekdays and stepping come from the culture's
					// calendar.
					DateTime dt = new DateTime(m_nYear, 1, 1);
					while (dt.Year == m_nYear)
					{
						int nWeeksCount = 0;
						int nCurrMonth = dt.Month;
						while (dt.Month == nCurrMonth)
						{
							// A month's first day opens its first row, and each later day that
							// falls on FirstDayOfWeek opens a new one. Example: a 31-day month
							// starting on Saturday with Monday first gives day 1 plus Mondays 3,
							// 10, 17, 24 and 31, so 6 rows.
							if (nWeeksCount == 0 || 
								m_Culture.Calendar.GetDayOfWeek(dt) == m_FirstDayOfWeek)
							{
								nWeeksCount++;
							}
							dt = m_Culture.Calendar.AddDays(dt, 1);
						}
						m_nMaxWeeksCount = Math.Max(m_nMaxWeeksCount, nWeeksCount);
					}
					m_bNeedRecalcMaxWeeksCount = false;
				}
				return m_nMaxWeeksCount;
			}
		}
		/// <summary>
		/// Rows needed when weeks are split into groups of WeeksInLine's numeric value, rounded up.
		/// Example: 6 weeks with 4 in a line gives 6/4 = 1, remainder 2, so 2. Zero or a negative
		/// value gives 1.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public int MaxWeeksCountInLine
		{
			get
			{
				int nTotalWeekCount = MaxWeeksCount;
				int nResult = nTotalWeekCount;
				int nWeeksInLineCount = Convert.ToInt32(WeeksInLine);
				if (nWeeksInLineCount > 0)
				{
					nResult = nTotalWeekCount / nWeeksInLineCount;
					if (nTotalWeekCount % nWeeksInLineCount > 0)
						nResult++;
				}
				else nResult = 1;
				return nResult;
			}
		}
		/// <summary>
		/// Only marks the value stale; the year walk runs on the next read of MaxWeeksCount.
		/// </summary>
		public void DoResetMaxWeeksCount()
		{
			m_bNeedRecalcMaxWeeksCount = true;
			if (m_ResetMaxWeeksCount != null)
				m_ResetMaxWeeksCount();
		}
		[XmlIgnore, Browsable(false)]
		public int CultureYear
		{
			get
			{
				// Reads m_nYear as a year of the culture's calendar and returns the Gregorian year
				// in which its first day falls; for a Gregorian culture that is m_nYear itself.
				DateTime dt = new DateTime(m_nYear, 1, 1, m_Culture.Calendar);
				return dt.Year;
			}
		}
		[DisplayName("Days of Week Direction")]
		public Common.DirectionType DoWDirection
		{
			get{return m_DoWDirection;}
			set
			{
				m_DoWDirection = value;
				if (m_ResetDoWDirection != null)
					m_ResetDoWDirection();
			}
		}
		[DisplayName("Month Name Direction")]
		public Common.DirectionType MonthNameDirection
		{
			get{return m_MonthNameDirection;}
			set
			{
				m_MonthNameDirection = value;
				if (m_ResetMonthNameDirection != null)
					m_ResetMonthNameDirection();
			}
		}
		[DisplayName("Days of Week Name Type")]
		public Common.DayOfWeekType DoWNameType
		{
			get{return m_DoWNameType;}
			set
			{
				// The widest day-name size depends on the name type, so it is reset before
				// listeners re-layout.
				m_DoWNameType = value;
				m_commonMonthData.DoResetDoWNameMaxSize();
				if (m_ResetDoWNameType != null)
					m_ResetDoWNameType();
			}
		}
		[DisplayName("Public Holidays"), 
		TypeConverter(typeof(PublicHolidaysConverter)),
		Editor(typeof(PublicHolidaysUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Common.DayInYear[] PublicHolidays
		{
			get{return m_arPublicHolidays;}
			set{m_arPublicHolidays = value;}
		}
		[Category("Background"), 
		DisplayName("Bkg Image"), 
		TypeConverter(typeof(ImageFromFileConverter)),
		Editor(typeof(ImageFromFileUIEditor), typeof(System.Drawing.Design.UITypeEditor)),
		RefreshProperties(RefreshProperties.Repaint)]
		public ImageFromFile BackgroundImage
		{
			get
			{
				return m_imgBackgroundImage;
			}
			set
			{
				// The resize question is asked only after InitInstance, never while a file is
				// being loaded.
				SetBackgroundImage(IsInitialized, value);
			}
		}
		/// <summary>
		/// With a bitmap and bSizeChangingRequest true, a Yes/No/Cancel dialog decides. Yes also
		/// resizes the view to the bitmap (still clamped to 50), No keeps the view size, and Cancel
		/// keeps the old image. In every case the cached image is dropped.
		/// </summary>
		public void SetBackgroundImage(bool bSizeChangingRequest, ImageFromFile value)
		{
			if (value.Bitmap != null && bSizeChangingRequest != false)
			{
				DialogResult result = MessageBox.Show("Reset view size to the image background size?",
					"New background image", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					m_imgBackgroundImage = value;
					ViewSize = m_imgBackgroundImage.Bitmap.Size;
				}
				else if (result == DialogResult.No)
				{
					m_imgBackgroundImage = value;
				}
			}
			else m_imgBackgroundImage = value;
			ResetBackgroundImageCash();
		}
		private void OnBackgroundImageChanged()
		{
			ResetBackgroundImageCash();
		}
		[Category("Background"),
		Editor(typeof(SliderUIEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DisplayName("Bkg Image Transparency")]
		public float BackgroundImageTransparency
		{
			get{return m_fBackgroundImageTransparency;}
			set
			{
				// Clamped to 0..1. The matrix scales each pixel's alpha by 1 minus this value,
				// e.g. 0.25 leaves 75% of the alpha and 1 makes the image invisible.
				if (value < 0f)
					value = 0f; 
				if (value > 1f)
					value = 1f;
				m_fBackgroundImageTransparency = value;
				//--------- creat transparency attributes -------------
				ColorMatrix clrMatrix;
				float[][] a = 
				{
					new float[] {1, 0, 0, 0, 0},
					new float[] {0, 1, 0, 0, 0 },
					new float[] {0, 0, 1, 0, 0 },
					new float[] {0, 0, 0, 1 - m_fBackgroundImageTransparency, 0 },
					new float[] {0, 0, 0, 0, 1}
				};
				clrMatrix = new ColorMatrix(a);
				m_bckgImageAtt.SetColorMatrix(clrMatrix, 
					ColorMatrixFlag.Default,
					ColorAdjustType.Bitmap);
				// The cache was built with the old attributes, so it must be rebuilt.
				ResetBackgroundImageCash();
			}
		}
		[Category("Background"),
		DisplayName("Bkg Image Is Resized To Bounds")]
		public bool BackgroundImage_ResizeToBounds
		{
			get{return m_bBackgroundImage_ResizeToBounds;}
			set
			{
				m_bBackgroundImage_ResizeToBounds = value;
				ResetBackgroundImageCash();
			}
		}
		[Category("Background"),
		DisplayName("Bkg Image Preserve Aspect Ratio")]
		public bool BackgroundImage_PreserveAspectRatio
		{
			get{return m_bBackgroundImage_PreserveAspectRatio;}
			set
			{
				m_bBackgroundImage_PreserveAspectRatio = value;
				ResetBackgroundImageCash();
			}
		}
		[Category("Background"),
		DisplayName("Bkg Image Horizontal Alignment")]
		public Common.Alignment BackgroundImage_HorzAlign
		{
			get{return m_BackgroundImage_HorzAlign;}
			set
			{
				m_BackgroundImage_HorzAlign = value;
				ResetBackgroundImageCash();
			}
		}
		[Category("Background"),
		DisplayName("Bkg Image Vertical Alignment")]
		public Common.Alignment BackgroundImage_VertAlign
		{
			get{return m_BackgroundImage_VertAlign;}
			set
			{
				m_BackgroundImage_VertAlign = value;
				ResetBackgroundImageCash();
			}
		}
		[Category("Background"), AlphaChanging(false), 
		DisplayName("Bkg Color"), 
		TypeConverter(typeof(ColorExConverter)),
		Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ColorEx BackgroundColor
		{
			get{return m_clrBckgColor;}
			set 
			{	
				// A fully transparent color is made opaque with the same RGB, since
				// Color.FromArgb(r, g, b) gives alpha 255.
				if (value.ColorValue.A == 0)
				{
					value.ColorValue = Color.FromArgb(value.ColorValue.R, 
						value.ColorValue.G, value.ColorValue.B);
				}
				m_clrBckgColor = value;
			}
		}
		[Category("Background"), AlphaChanging(false), 
		DisplayName("Bkg Color 2"),
		TypeConverter(typeof(ColorExConverter)),
		Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ColorEx BackgroundColor2
		{
			get{return m_clrBckgColor2;}
			set
			{
				if (value.ColorValue.A == 0)
				{
					value.ColorValue = Color.FromArgb(value.ColorValue.R, 
						value.ColorValue.G, value.ColorValue.B);
				}
				m_clrBckgColor2 = value;
			}
		}
		[Category("Background"),
		DisplayName("Bkg Is Gradient")]
		public bool IsGradientBackground
		{
			get{return m_bIsGradientBckg;}
			set{m_bIsGradientBckg = value;}
		}
		[Category("Background"),
		DisplayName("Bkg Gradient Angle")]
		public int GradientBackgroundAngle
		{
			get{return m_nGradientBckgAngle;}
			set
			{
				// Out-of-range angles become 0 and do not wrap, e.g. 360 and 400 both give 0.
				if (value < 0 || value >= 360 )
					value = 0;
				m_nGradientBckgAngle = value;
			}
		}
		[DisplayName("Weeks In Line Count")]
		public Common.WeeksInLineType WeeksInLine
		{
			get{return m_WeeksInLine;}
			set
			{
				m_WeeksInLine = value;
				if (m_ResetWeeksInLine != null)
					m_ResetWeeksInLine();
			}
		}
		/// <summary>
		/// An item holding the mouse capture gets every move. Otherwise items are asked from top to
		/// bottom until one handles the move.
		/// </summary>
		public virtual bool OnMouseMove(MouseEventArgs e)
		{
			bool bRet = false;
			if (SelectFrame.CapturedItem != null)
			{
				bRet = SelectFrame.CapturedItem.OnMouseMove(e);
			}
			else
			{
				for (int i = m_arItems.Count - 1; i>= 0; i--)
				{
					object item = m_arItems[i];
					if (item is SelectItem)
					{
						bRet = ((SelectItem)item).OnMouseMove(e);
						if (bRet)
							break;
					}
				}
			}
			return bRet;
		}
		public virtual bool OnMouseUp(MouseEventArgs e)
		{
			bool bRet = false;
			// Top to bottom; the first item that returns true stops the search.
			for (int i = m_arItems.Count - 1; i>= 0; i--)
			{
				object item = m_arItems[i];
				if (item is SelectItem)
				{
					bRet = ((SelectItem)item).OnMouseUp(e);
					if (bRet)
						break;
				}
			}
			return bRet;
		}
		public virtual bool OnMouseDown(MouseEventArgs e)
		{
			bool bRet = false;
			// First pass passes true to every item from top to bottom. Only if none handles it
			// does a second pass repeat the walk with false.
			for (int i = m_arItems.Count - 1; i >= 0; i--)
			{
				object item = m_arItems[i];
				if (item is SelectItem)
				{
					bRet = ((SelectItem)item).OnMouseDown(e, true);
					if (bRet)
						break;
				}
			}
			if (!bRet)
			{
				for (int i = m_arItems.Count - 1; i >= 0; i--)
				{
					object item = m_arItems[i];
					if (item is SelectItem)
					{
						bRet = ((SelectItem)item).OnMouseDown(e, false);
						if (bRet)
							break;
					}
				}
			}
			return bRet;
		}
		public virtual bool OnKeyDown(KeyEventArgs e)
		{
			bool bRet = false;
			for (int i = m_arItems.Count - 1; i >= 0; i--)
			{
				object item = m_arItems[i];
				if (item is SelectItem)
				{
					bRet = ((SelectItem)item).OnKeyDown(e);
					if (bRet)
						break;
				}
			}
			return bRet;
		}
		/// <summary>
		/// Shifts the position of every Month by the given offsets, except the one passed in; null
		/// moves them all.
		/// </summary>
		public void MoveAllMonths(int nXMove, int nYMove, Month except)
		{
			foreach (object obj in m_arItems)
			{
				if (obj is Month)
				{
					Month month = (Month)obj;
					if (month != except)
					{
						Point pt = month.Pos;
						pt.Offset(nXMove, nYMove);
						month.Pos = pt;
					}
				}
			}
		}
		/// <summary>
		/// LongName uses the culture's full day name ("dddd"); other types use the abbreviation
		/// ("ddd"). FirstLetter then keeps one character, e.g. "Mon" in en-US gives "M".
		/// </summary>
		public string GetDayOfWeekName(DateTime dt)
		{
			string szFormat;
			if (DoWNameType == Common.DayOfWeekType.LongName)
				szFormat = "dddd";
			else szFormat = "ddd";
			string szDayOfWeekName =
				dt.ToString(szFormat, Culture);
			if (DoWNameType == Common.DayOfWeekType.FirstLetter)
				szDayOfWeekName = szDayOfWeekName.Substring(0, 1);
			return szDayOfWeekName;
		}
		/// <summary>
		/// Add is always enabled. The other commands depend on the selection: any removable items
		/// for delete, at least 2 root items for edge align, 3 for equal spacing, 1 for centering,
		/// exactly two months for the chain, and any selected Ladder for swapping.
		/// </summary>
		public bool IsCommandEnabled(Commands cmd)
		{
			bool bRes = false;
			if (cmd == Commands.AddItem)
				return true;
			if (cmd == Commands.DeleteItem)
			{
				// Needs at least one selected item, and any item that cannot be removed disables
				// the command for the whole selection.
				bRes = SelectionManager.SelectedItemsCount > 0;
				foreach(SelectItem item in SelectionManager.GetEnumeration())
				{
					if (!item.CanBeRemoved)
					{
						bRes = false;
						break;
					}
				}
			}
			else if ((Document.Commands.BringForwardItem <= cmd && cmd <= Document.Commands.SendToBackItem)
				|| cmd == Commands.DesignerMove)
			{
				bRes = SelectionManager.SelectedItemsCount > 0;
			}
			else if (cmd == Commands.AlignLeftItems || cmd == Commands.AlignTopItems ||
				cmd == Commands.AlignRightItems || cmd == Commands.AlignBottomItems)
			{
				bRes = GetSelectedRootItems().Count > 1;
			}
			else if (cmd == Commands.HorzSpacingEqualItems || cmd == Commands.VertSpacingEqualItems)
			{
				bRes = GetSelectedRootItems().Count > 2;
			}
			else if (cmd == Commands.CenterHorizontallyItems || cmd == Commands.CenterVerticallyItems)
			{
				bRes = GetSelectedRootItems().Count > 0;
			}
			else if (cmd == Commands.AlignMonthsInChain)
			{
				ArrayList ar = GetSelectedRootItems();
				if (ar.Count == 2)
					bRes = ar[0] is Month && ar[1] is Month;
			}
			else if (cmd == Commands.SwapCells)
			{
				// Selected items at any depth count here, not only root items.
				foreach (SelectItem item in SelectionManager.GetEnumeration())
				{
					if (item is Ladder)
					{
						bRes = true;
						break;
					}
				}
			}
			return bRes;
		}
		//-------- align & space & other method ---------------
		public ArrayList GetSelectedRootItems()
		{
			ArrayList ar = new ArrayList();
			for (int i = 0; i <= m_arItems.Count - 1; i++)
			{
				object item = m_arItems[i];
				if (item is SelectItem && SelectionManager.Contains((SelectItem)item, true))
					ar.Add(item);
			}
			return ar;
		}
		public void AddCustomItem()
		{
			// The new label is appended, so it lies on top, and it becomes the selection before
			// listeners are told.
			CustomLabel lb = new CustomLabel();
			lb.InitInstance(this);
			m_arItems.Add(lb);
			SelectionManager.AddSelectedItem(lb, false);
			if (m_CustomItemIsAdded != null)
				m_CustomItemIsAdded(lb);
			IsChanged = true;
		}
		public void DeleteCustomItem()
		{
			ArrayList ar = new ArrayList();
			// Removable items are collected first, so the selection is not changed while it is
			// being enumerated. Each removed item's rectangle is queued for repaint.
			foreach (FloatingItem item in SelectionManager.GetEnumeration())
			{
				if (item.CanBeRemoved)
					ar.Add(item);
			}
			foreach (FloatingItem item in ar)
			{
				SelectionManager.RemoveSelectedItem(item, true);
				m_arItems.Remove(item);
				View.ChangedRegion.AddRect(item.Rect);
			}
			// Listeners are told even when nothing was removed, but the document counts as changed
			// only when something was.
			if (m_CustomItemsAreRemoved != null)
				m_CustomItemsAreRemoved((SelectItem[])ar.ToArray(typeof(SelectItem)));
			if (ar.Count > 0) IsChanged = true;
		}
		/// <summary>
		/// Walks from the top down and swaps each selected item with the unselected item just above
		/// it. A group of adjacent selected items moves up together. Example: [A*, B*, C] gives
		/// [A*, C, B*] and then [C, A*, B*].
		/// </summary>
		public void BringForwardItem()
		{
			bool bModified = false;
			for (int i = m_arItems.Count - 1; i >= 1; i--)
			{
				object o1 = m_arItems[i];
				if (o1 is SelectItem && !SelectionManager.Contains((SelectItem)o1, true))
				{
					object item = m_arItems[i-1];
					if (item is SelectItem && SelectionManager.Contains((SelectItem)item, true))
					{
						m_arItems.RemoveAt(i-1);
						m_arItems.Insert(i, item);
						if (m_LayerPositionIsChanged != null)
							m_LayerPositionIsChanged((SelectItem)item, i);
						bModified = true;
					}
				}
			}
			if (bModified)
				IsChanged = true;
		}
		/// <summary>
		/// Mirror of BringForwardItem: walks from the bottom up and moves each selected item one
		/// place below the unselected item just beneath it.
		/// </summary>
		public void SendBackwardItem()
		{
			bool bModified = false;
			for (int i = 0; i <= m_arItems.Count - 2; i++)
			{
				object o1 = m_arItems[i];
				if (o1 is SelectItem && !SelectionManager.Contains((SelectItem)o1, true))
				{
					object item = m_arItems[i+1];
					if (item is SelectItem && SelectionManager.Contains((SelectItem)item, true))
					{
						m_arItems.RemoveAt(i+1);
						m_arItems.Insert(i, item);
						if (m_LayerPositionIsChanged != null)
							m_LayerPositionIsChanged((SelectItem)item, i);
						bModified = true;
					}
				}
			}
			if (bModified)
				IsChanged = true;
		}
		/// <summary>
		/// Moves selected items to the top while keeping their order. Example: [A*, B, C*, D] gives
		/// C* at index 3, then A* at index 2, ending as [B, D, A*, C*].
		/// </summary>
		public void BringToFrontItem()
		{
			bool bModified = false;
			int nPos = m_arItems.Count - 1;
			for (int i = m_arItems.Count - 1; i >= 0; i--)
			{
				object item = m_arItems[i];
				if (item is SelectItem && SelectionManager.Contains((SelectItem)item, true))
				{
					m_arItems.RemoveAt(i);
					m_arItems.Insert(nPos, item);
					if (m_LayerPositionIsChanged != null)
						m_LayerPositionIsChanged((SelectItem)item, nPos);
					nPos--;
					bModified = true;
				}
			}
			if (bModified)
				IsChanged = true;
		}
		/// <summary>
		/// Moves selected items to the bottom in their current order. Each item is put at nPos,
		/// which is never past i, so the next index is still the next unvisited item.
		/// </summary>
		public void SendToBackItem()
		{
			bool bModified = false;
			int nPos = 0;
			for (int i = 0; i <= m_arItems.Count - 1; i++)
			{
				object item = m_arItems[i];
				if (item is SelectItem && SelectionManager.Contains((SelectItem)item, true))
				{
					m_arItems.RemoveAt(i);
					m_arItems.Insert(nPos, item);
					if (m_LayerPositionIsChanged != null)
						m_LayerPositionIsChanged((SelectItem)item, nPos);
					nPos++;
					bModified = true;
				}
			}
			if (bModified)
				IsChanged = true;
		}
		/// <summary>
		/// Selects the neighbour of the lowest selected root item: Next goes one layer down and
		/// Previous one layer up, wrapping at both ends. With nothing selected, Next picks the last
		/// item and Previous the first.
		/// </summary>
		public void RootItemSelectionMove(bool bNext)
		{
			int nIndex;
			if (bNext)
				nIndex = m_arItems.Count; 
			else nIndex = -1;
			for (int i = 0; i <= m_arItems.Count - 1; i++)
			{
				object item = m_arItems[i];
				if (item is SelectItem && SelectionManager.Contains((SelectItem)item, true))
				{
					nIndex = i;
					break;
				}
			}
			if (bNext)
			{
				nIndex--;
				if (nIndex < 0) nIndex = m_arItems.Count - 1;
			}
			else
			{
				nIndex++;
				if (nIndex > m_arItems.Count - 1) nIndex = 0;
			}
			SelectionManager.AddSelectedItem((SelectItem)m_arItems[nIndex], false);
		}
		/// <summary>
		/// Finds the outermost edge among the selected root items (smallest Left or Top, largest
		/// Right or Bottom) and moves each item so that edge lines up. Right and Bottom subtract
		/// the item's size, so sizes never change.
		/// </summary>
		public void AlignItems(Common.SideType side)
		{
			int nPos = 0;
			bool bIsFirst = true;
			ArrayList ar = GetSelectedRootItems();
			foreach (SelectItem item in ar)
			{
				if (bIsFirst)
				{
					if (side == Common.SideType.Left)
						nPos = item.Rect.Left;
					else if (side == Common.SideType.Top)
						nPos = item.Rect.Top;
					else if (side == Common.SideType.Right)
						nPos = item.Rect.Right;
					else if (side == Common.SideType.Bottom)
						nPos = item.Rect.Bottom;
					bIsFirst = false;
				}
				else if (side == Common.SideType.Left)
					nPos = Math.Min(nPos, item.Rect.Left);
				else if (side == Common.SideType.Top)
					nPos = Math.Min(nPos, item.Rect.Top);
				else if (side == Common.SideType.Right)
					nPos = Math.Max(nPos, item.Rect.Right);
				else if (side == Common.SideType.Bottom)
					nPos = Math.Max(nPos, item.Rect.Bottom);
			}
			foreach (SelectItem item in ar)
			{
				Rectangle rc = item.Rect;
				if (side == Common.SideType.Left)
					rc.X = nPos;
				else if (side == Common.SideType.Top)
					rc.Y = nPos;
				else if (side == Common.SideType.Right)
					rc.X = nPos - rc.Width;
				else if (side == Common.SideType.Bottom)
					rc.Y = nPos - rc.Height;
				item.Rect = rc;
				item.DoSelectItemPropertyChanged();
			}
		}
		/// <summary>
		/// Moves the selection as one block so the middle of its bounding span sits at the middle
		/// of the view. Example: items spanning 100..300 in a 1000-wide view have centre 200, so
		/// each shifts by +300.
		/// </summary>
		public void CenterItems(Common.DirectionType dir)
		{
			ArrayList ar = GetSelectedRootItems();
			if (ar.Count > 0)
			{
				int nMin = 0;
				int nMax = 0;
				int nItemLength = 0;
				bool bIsFirst = true;
				foreach (SelectItem item in ar)
				{
					Rectangle rc = item.Rect;
					if (bIsFirst)
					{
						if (dir == Common.DirectionType.Horizontal)
						{
							nMin = rc.Left;
							nMax = rc.Right;
						}
						else
						{
							nMin = rc.Top;
							nMax = rc.Bottom;
						}
						bIsFirst = false;
					}
					else
					{
						if (dir == Common.DirectionType.Horizontal)
						{
							nMin = Math.Min(nMin, rc.Left);
							nMax = Math.Max(nMax, rc.Right);
						}
						else 
						{
							nMin = Math.Min(nMin, rc.Top);
							nMax = Math.Max(nMax, rc.Bottom);
						}
					}
					if (dir == Common.DirectionType.Horizontal)
						nItemLength += rc.Width;
					else nItemLength += rc.Height;
				}
				int nCenter = (nMin + nMax) / 2;
				int nDistance;
				if (dir == Common.DirectionType.Horizontal)
					nDistance = ViewSize.Width / 2 - nCenter;
				else nDistance = ViewSize.Height / 2 - nCenter;
				foreach (SelectItem item in ar)
				{
					Rectangle rc = item.Rect;
					if (dir == Common.DirectionType.Horizontal)
						rc.Offset(nDistance, 0);
					else rc.Offset(0, nDistance);
					item.Rect = rc;
					item.DoSelectItemPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Keeps the first item at the start of the items' span and the last at its end, with equal
		/// gaps between. The gap is (span - total size) / (count - 1). Example: widths 10, 20 and
		/// 30 over 0..100 give (100 - 60) / 2 = 20, so X = 0, 30, 70. itemHead and itemTail, when
		/// given, set the start and end instead.
		/// </summary>
		private void SpaceItems(ArrayList items, Common.DirectionType dir, 
			SelectItemCompareFunc comparer, SelectItem itemHead, SelectItem itemTail)
		{
			if (items.Count > 1)
			{
				ArrayList ar = new ArrayList();
				int nStartX = 0;
				int nEndX = 0;
				int nStartY = 0;
				int nEndY = 0;
				int nXLen = 0;
				int nYLen = 0;
				bool bFirst = true;
				foreach (SelectItem item in items)
				{
					Rectangle rc = item.Rect;
					if (bFirst)
					{
						nStartX = rc.Left;
						nEndX = rc.Right;
						nStartY = rc.Top;
						nEndY = rc.Bottom;
						bFirst = false;
					}
					else
					{
						nStartX = Math.Min(nStartX, rc.Left);
						nEndX = Math.Max(nEndX, rc.Right);
						nStartY = Math.Min(nStartY, rc.Top);
						nEndY = Math.Max(nEndY, rc.Bottom);
					}
					nXLen += rc.Width;
					nYLen += rc.Height;
					ar.Add(item);
				}
				if (itemHead != null)
				{
					nStartX = itemHead.Rect.Left;
					nStartY = itemHead.Rect.Top;
				}
				if (itemTail != null)
				{
					nEndX = itemTail.Rect.Right;
					nEndY = itemTail.Rect.Bottom;
				}
				// Items are ordered before positioning; without a comparer they keep their list
				// order.
				if (comparer != null)
					ar.Sort(new SelectItemComparer(comparer, dir));
				double dbSpaceX = ((double)nEndX - (double)nStartX - (double)nXLen)/
					((double)ar.Count - 1);
				double dbSpaceY = ((double)nEndY - (double)nStartY - (double)nYLen)/
					((double)ar.Count - 1);
				double dbX = nStartX;
				double dbY = nStartY;
				for (int i = 0; i <= ar.Count - 1; i++)
				{
					SelectItem current = (SelectItem)ar[i];
					SelectItem prev = null;
					if (i > 0) prev = (SelectItem)ar[i-1];
					Rectangle rc = current.Rect;
					if (prev != null)
					{
						// Positions build up from the previous item's size plus the gap, kept as
						// double and rounded per item, so rounding error does not add up.
						dbX = dbX + prev.Rect.Width + dbSpaceX;
						dbY = dbY + prev.Rect.Height + dbSpaceY;
					}
					// Only the axes set in dir are written; the other coordinate stays as it was.
					if ((dir & Common.DirectionType.Horizontal) != 0)
						rc.X = (int)Math.Round(dbX);
					if ((dir & Common.DirectionType.Vertical) != 0)
						rc.Y = (int)Math.Round(dbY);
					current.Rect = rc;
					current.DoSelectItemPropertyChanged();
				}
			}
		}
		/// <summary>
		/// Orders by the centre of each item along the axis. When both direction flags are set, the
		/// horizontal axis wins.
		/// </summary>
		private int SelectItemCompareFunc_SelectedItems(SelectItem item1, 
			SelectItem item2, Common.DirectionType dir)
		{
			Rectangle rc1 = item1.Rect;
			Rectangle rc2 = item2.Rect;
			int x1, x2;
			if ((dir & Common.DirectionType.Horizontal) != 0)
			{
				x1 = rc1.X + rc1.Width / 2;
				x2 = rc2.X + rc2.Width / 2;
			}
			else
			{
				x1 = rc1.Y + rc1.Height / 2;
				x2 = rc2.Y + rc2.Height / 2;
			}
			return x1 - x2;
		}
		public void SpaceSelectedItems(Common.DirectionType dir)
		{
			ArrayList ar = GetSelectedRootItems();
			if (ar.Count > 1)
				SpaceItems(ar, dir, new SelectItemCompareFunc(SelectItemCompareFunc_SelectedItems),
					null, null);
		}
		private int SelectItemCompareFunc_Months(SelectItem item1, 
			SelectItem item2, Common.DirectionType dir)
		{
			Month m1 = (Month)item1;
			Month m2 = (Month)item2;
			return (int)m1.MonthInYear - (int)m2.MonthInYear;
		}
		/// <summary>
		/// Needs exactly two selected root items that are both months, as IsCommandEnabled checks.
		/// Months strictly between them are added, all are sorted by month, and the earlier month
		/// stays put while the later keeps its right and bottom edge. Example: March and July bring
		/// in April to June, spaced evenly on both axes.
		/// </summary>
		public void AlignMonthsInChain()
		{
			ArrayList ar = GetSelectedRootItems();
			Month item1 = (Month)ar[0];
			Month item2 = (Month)ar[1];
			if (item1.MonthInYear > item2.MonthInYear)
			{
				Month t = item1;
				item1 = item2;
				item2 = t;
			}
			Month.MonthInYearType mnth1 = (Month.MonthInYearType)Math.Min((int)item1.MonthInYear, (int)item2.MonthInYear);
			Month.MonthInYearType mnth2 = (Month.MonthInYearType)Math.Max((int)item1.MonthInYear, (int)item2.MonthInYear);
			// Each top-level item must be a SelectItem for this loop's cast.
			foreach (SelectItem obj in m_arItems)
			{
				if (obj is Month)
				{
					Month month = (Month)obj;
					if (month.MonthInYear > mnth1 && month.MonthInYear < mnth2)
						ar.Add(month);
				}
			}
			SpaceItems(ar, Common.DirectionType.Horizontal | Common.DirectionType.Vertical, 
				new SelectItemCompareFunc(SelectItemCompareFunc_Months), item1, item2);
		}
		public void SwapCells()
		{
			foreach (SelectItem item in SelectionManager.GetEnumeration())
			{
				if (item is Ladder)
				{
					Ladder ladder = (Ladder)item;
					// Repaint is queued only for ladders whose swap reported a change.
					if (ladder.SwapCells())
						View.ChangedRegion.AddRect(ladder.Rect);
				}
			}
		}
		//---- area selection -------------
		public void StartAreaSelection(int x, int y)
		{
			m_ptAreaSelectionBegin.X = x;
			m_ptAreaSelectionBegin.Y = y;
			m_ptAreaSelectionEnd.X = x;
			m_ptAreaSelectionEnd.Y = y;
			m_bAreaSelection = true;
		}
		public void DoAreaSelection(int x, int y)
		{
			if (m_bAreaSelection)
			{
				Rectangle rcTmp = GetNormalRectangle(
					m_ptAreaSelectionBegin, m_ptAreaSelectionEnd);
				m_ptAreaSelectionEnd.X = x;
				m_ptAreaSelectionEnd.Y = y;
				Rectangle rcNew = GetNormalRectangle(
					m_ptAreaSelectionBegin, m_ptAreaSelectionEnd);
				// Invalidates only where the band's border could change. The common inside of the
				// old and new rectangles is cut from their union. The shrink and grow steps are 1
				// and 2 divided by the zoom, truncated, so at zoom 1 this leaves a one-pixel
				// margin.
				rcTmp.Inflate((int)(-1 / View.Zoom), (int)(-1 / View.Zoom));
				rcNew.Inflate((int)(-1/ View.Zoom), (int)(-1 / View.Zoom));
				Region rgn = new Region(Rectangle.Intersect(rcTmp, rcNew));
				//--- invalidate ---
				rcTmp.Inflate((int)(2 / View.Zoom), (int)(2 / View.Zoom));
				rcNew.Inflate((int)(2 / View.Zoom), (int)(2 / View.Zoom));
				Region tmpRgn = new Region(rcTmp);
				tmpRgn.Union(rcNew);
				rgn.Complement(tmpRgn);
				View.ZoomTransform(rgn);
				View.Invalidate(rgn);
				tmpRgn.Dispose();
				rgn.Dispose();
			}
		}
		public void StopAreaSelection()
		{
			Rectangle rc = GetNormalRectangle(m_ptAreaSelectionBegin, m_ptAreaSelectionEnd);
			// With Shift held, a parent that lies fully inside the band stands for its whole
			// family, so its children are not added.
			bool bOnlyElder = (Control.ModifierKeys & Keys.Shift) != 0;
			ArrayList ar = new ArrayList();
			for (int i = 0; i <= m_arItems.Count - 1; i++)
			{
				SelectItem item = (SelectItem)m_arItems[i];
				ar.AddRange(GetFamilyInArea(rc, item, bOnlyElder));
			}
			SelectionManager.AddSelectedItems((SelectItem[])ar.ToArray(typeof(SelectItem)));
			m_ptAreaSelectionBegin = Point.Empty;
			m_ptAreaSelectionEnd = Point.Empty;
			m_bAreaSelection = false;
			// The band's area, plus a margin, is queued for repaint so the band disappears.
			rc.Inflate((int)(1 / View.Zoom), (int)(1 / View.Zoom));
			View.ChangedRegion.AddRect(rc);
			View.Invalidate();
		}
		/// <summary>
		/// Builds a rectangle with non-negative size from any two corners, e.g. (50,80) and (10,20)
		/// give X 10, Y 20, width 40, height 60.
		/// </summary>
		private Rectangle GetNormalRectangle(Point pt1, Point pt2)
		{
			Point ptRC1 = new Point(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y));
			Point ptRC2 = new Point(Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y));
			return new Rectangle(ptRC1.X, ptRC1.Y, ptRC2.X - ptRC1.X, ptRC2.Y - ptRC1.Y);
		}
		/// <summary>
		/// Adds the item if the band fully contains its rectangle, then descends into IParent
		/// children; with bOnlyElder this happens only when the parent itself was not taken.
		/// </summary>
		private ArrayList GetFamilyInArea(Rectangle rc, SelectItem item, 
			bool bOnlyElder)
		{
			ArrayList ar = new ArrayList();
			if (rc.Contains(item.Rect))
				ar.Add(item);
			if (item is IParent)
			{
				if (!bOnlyElder || ar.Count == 0)
				{
					IParent p = (IParent)item;
					foreach (IChild obj in p.Children)
					{
						if (obj is SelectItem)
						{
							ar.AddRange(GetFamilyInArea(rc, (SelectItem)obj, bOnlyElder));
						}
					}
				}
			}
			return ar;
		}
		//--- static file methods ---------------
		public static Document OpenDocument(string filePath)
		{
			// Without a path the user picks a file; cancelling leaves the path null, and the
			// method returns null.
			if (filePath == null)
			{
				OpenFileDialog fd = new OpenFileDialog();
				fd.Title = "Open Calendar";
				fd.Filter = "Calendar VD Files(*.cavd)|*.cavd|All files (*.*)|*.*";
				fd.InitialDirectory = Options.FolderPathForDocuments;
				if (fd.ShowDialog() == DialogResult.OK)
					filePath = fd.FileName;
			}
			Document doc = null;
			if (filePath != null)
			{
				Options.FolderPathForDocuments = new System.IO.FileInfo(filePath).DirectoryName;
				// ImageFromFile.DefaultActiveFolder is set to the document's folder only while
				// deserializing and is cleared afterwards.
				ImageFromFile.DefaultActiveFolder = Options.FolderPathForDocuments;
				FileStream stream = null;
				try
				{
					stream = new FileStream(filePath, FileMode.Open);
					XmlSerializer serializer = new XmlSerializer(typeof(Document));
					XmlReaderSettings settings = new XmlReaderSettings();
					// DTD processing is prohibited and no resolver is given, so the document
					// cannot pull in external entities.
					settings.DtdProcessing = DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					XmlReader reader = XmlReader.Create(stream, settings);
					doc = (Document)serializer.Deserialize(reader);
					doc.DocumentFilePath = filePath;
				}
				catch (Exception)
				{
					MessageBox.Show("Calendar can't be opened", "Open Error", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					if (stream != null) stream.Close();
				}
				ImageFromFile.DefaultActiveFolder = null;
			}
			return doc;
		}
		public static bool SaveDocument(Document doc, bool bNewFilePath)
		{
			bool isSaved = false;
			string filePath = null;
			// A dialog is shown for an untitled document or when a new path is requested;
			// cancelling skips saving and returns false.
			if (doc.DocumentFilePath == null || bNewFilePath)
			{
				SaveFileDialog saveDlg = new SaveFileDialog();
				saveDlg.Title = "Save Calendar";
				saveDlg.Filter = "Calendar VD Files(*.cavd)|*.cavd|All files (*.*)|*.*";
				saveDlg.InitialDirectory = Options.FolderPathForDocuments;
				if (doc.DocumentFilePath != null)
					saveDlg.FileName = doc.DocumentFilePath;
				if (saveDlg.ShowDialog() == DialogResult.OK)
				{
					filePath = saveDlg.FileName;
					Options.FolderPathForDocuments = new System.IO.FileInfo(filePath).DirectoryName;
				}
			}
			else
			{
				filePath = doc.DocumentFilePath;
			}
			if (filePath != null)
			{
				FileStream stream = null;
				try
				{
					// FileMode.Create overwrites an existing file. The changed flag and the stored
					// path are updated only after serialization succeeds.
					stream = new FileStream(filePath, FileMode.Create);
					XmlSerializer serializer = new XmlSerializer(typeof(Document));
					serializer.Serialize(stream, doc);
					doc.IsChanged = false;
					doc.DocumentFilePath = filePath;
					isSaved = true;
				}
				catch (Exception)
				{
					MessageBox.Show("Calendar can't be saved", "Save Error", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally
				{
					if (stream != null) stream.Close();
				}
			}
			return isSaved;
		}
		/// <summary>
		/// True when the document is unchanged, the user declines to save, or saving succeeds.
		/// Cancel or a failed save returns false.
		/// </summary>
		public static bool CanBeClosed(Document doc)
		{
			bool bResult = false;
			if (doc.IsChanged)
			{
				DialogResult result = MessageBox.Show("Calendar " +
					doc.DocumentTitle + " has changed.\nDo you want to save the changes?",
					"Calendar Visual Designer", MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					bResult = SaveDocument(doc, false);
				}
				else if (result == DialogResult.No)
					bResult = true;
			}
			else bResult = true;
			return bResult;
		}
		//----- class property -----
		private bool IsInitialized
		{
			// Every assignment sets the flag to true; the value assigned is not used.
			set{m_bInitialized = true;}
			get{return m_bInitialized;}
		}
		[XmlIgnore, Browsable(false)]
		public bool IsChanged
		{
			set{m_bChanged = value;}
			get{return m_bChanged;}
		}
		/// <summary>
		/// Private and excluded from XML, so a loaded document gets its path from OpenDocument.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		private string DocumentFilePath
		{
			set{m_szDocumentFilePath = value;}
			get{return m_szDocumentFilePath;}
		}
		[XmlIgnore, Browsable(false)]
		public object DocumentTitle
		{
			// Shows only the file name of the saved path, or "Untitled" when there is none.
			get
			{
				string szTitle;
				if (IsUntitled)
					szTitle = "Untitled";
				else
				{
					System.IO.FileInfo fi = new System.IO.FileInfo(DocumentFilePath);
					szTitle = fi.Name;
				}
				return szTitle;
			}
		}
		private bool IsUntitled
		{
			get{return m_szDocumentFilePath == null;}
		}
		/// <summary>
		/// Disposes the cached bitmap before dropping it; DrawBackground rebuilds it on its next
		/// call.
		/// </summary>
		private void ResetBackgroundImageCash()
		{
			if (m_imgBackgroundImageCash != null)
				m_imgBackgroundImageCash.Dispose();
			m_imgBackgroundImageCash = null;
		}
		/// <summary>
		/// Each event adds to or removes from a private delegate that the matching setter or
		/// DoReset method invokes when it is not null.
		/// </summary>
		public event ResetMaxWeeksCountEventHandler ResetMaxWeeksCount
		{
			add { m_ResetMaxWeeksCount += value; }
			remove { m_ResetMaxWeeksCount -= value; }
		}
		public event ResetYearEventHandler ResetYear
		{
			add { m_ResetYear += value; }
			remove { m_ResetYear -= value; }
		}
		public event ResetDoWDirectionEventHandler ResetDoWDirection
		{
			add { m_ResetDoWDirection += value; }
			remove { m_ResetDoWDirection -= value; }
		}
		public event ResetMonthNameDirectionEventHandler ResetMonthNameDirection
		{
			add { m_ResetMonthNameDirection += value; }
			remove { m_ResetMonthNameDirection -= value; }
		}
		public event ResetDoWNameTypeEventHandler ResetDoWNameType
		{
			add { m_ResetDoWNameType += value; }
			remove { m_ResetDoWNameType -= value; }
		}
		public event ResetWeeksInLineEventHandler ResetWeeksInLine
		{
			add { m_ResetWeeksInLine += value; }
			remove { m_ResetWeeksInLine -= value; }
		}
		public event ResetViewSizeEventHandler ResetViewSize
		{
			add { m_ResetViewSize += value; }
			remove { m_ResetViewSize -= value; }
		}
		public event CustomItemIsAddedEventHandler CustomItemIsAdded
		{
			add { m_CustomItemIsAdded += value; }
			remove { m_CustomItemIsAdded -= value; }
		}
		public event CustomItemsAreRemovedEventHandler CustomItemsAreRemoved
		{
			add { m_CustomItemsAreRemoved += value; }
			remove { m_CustomItemsAreRemoved -= value; }
		}
		public event LayerPositionIsChangedEventHandler LayerPositionIsChanged
		{
			add { m_LayerPositionIsChanged += value; }
			remove { m_LayerPositionIsChanged -= value; }
		}
	}
}
