/*
 * Draws the days of one month as a grid of numbered cells inside a label, and reports the minimum
 * interior size that grid needs. The label keeps no appearance state of its own. Every font,
 * colour, margin, border and grid property reads and writes the document's shared month data, so
 * any label reading that data sees the same values. InitInstance must run before drawing. It
 * stores the document and the month, and it creates the selection frame whose grid-line positions
 * InnerDraw reuses. Alignment changes go out through TextAlignIsChanged, and
 * AlienAlignChangingIsProcessed stops the echo coming back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Метка с днями месяца
	/// </summary>
	public class MonthDaysLabel : Label, IInteriorAlignmentKeeper
	{
		private Document m_doc;
		private Month m_month;
		/// <summary>
		/// Held as the concrete frame type so InnerDraw can ask it for grid lines. It is assigned
		/// only in CreateSelectFrame.
		/// </summary>
		private MonthDaysLabelSelectFrame m_SelectFrame = null;
		//-----
		public void InitInstance(IParent parent, Document doc, Month month)
		{
			m_doc = doc;
			m_month = month;
			base.InitInstance(doc.View, parent);

			ReCreateSelectFrame();
			//-----
			m_doc.CmnMonthData.ResetOneDayMaxSize +=new CommonMonthData.ResetOneDayMaxSizeEventHandler(DoResetMinSize);
			m_doc.ResetDoWDirection += new Document.ResetDoWDirectionEventHandler(DoResetMinSize);
			m_doc.ResetDoWNameType += new Document.ResetDoWNameTypeEventHandler(DoResetMinSize);
			m_doc.ResetMaxWeeksCount += new Document.ResetMaxWeeksCountEventHandler(DoResetMinSize);
			m_doc.ResetWeeksInLine += new Document.ResetWeeksInLineEventHandler(DoResetMinSize);
		}

		/// <summary>
		/// Создать представление элемента выделения для элемента
		/// </summary>
		protected override object CreateSelectFrame()
		{
			// A label that has no parent gets no selection frame.
			if (Parent == null)
			{
				return null;
			}
			// The frame is stored here as well as returned, because InnerDraw reads grid lines
			// from this field directly.
			m_SelectFrame = new MonthDaysLabelSelectFrame(this, m_doc);
			return m_SelectFrame;
		}
		#region Визуализация и рассчет размеров
		/// <summary>
		/// Прорисовать внутреннюю часть метки (всё за вычетом внешних границ)
		/// </summary>
		/// <param name="g">контекст рисования</param>
		/// <param name="zoom_g">контекст рисования с учётом масштаба представления</param>
		protected override void InnerDraw(Graphics g, Graphics zoom_g)
		{
			// Everything below is painted after the base call, so it lies on top of what the base
			// drew.
			base.InnerDraw(g, zoom_g);

			Rectangle rc = GetInteriorRect();

			// pt is the top-left corner of the current day cell, measured from the interior
			// rectangle. Both bitmaps below are the size of that rectangle.
			PointF pt = Point.Empty;
			SizeF cellSize = new SizeF(rc.Width, rc.Height);

			StringFormat strFormat = new StringFormat();
			// NoWrap and NoClip keep a day number on one line even when the cell is narrower than
			// the text.
			strFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			StringAlignment strAlign = Common.GetStringAlignment(TextHorizontalAlign);
			StringAlignment strLineAlign = Common.GetStringAlignment(TextVerticalAlign);
			strFormat.Alignment = strAlign;
			strFormat.LineAlignment = strLineAlign;
			strFormat.Trimming = StringTrimming.None;
			//---------
			ColorEx colorValue;
			//---------
			//---------
			//Вертикальные и горизонтальные линии сетки должны рисоваться, только если они заданы
			if (m_doc.CmnMonthData.MonthDaysLabelHorizontalGridWidth > 0 || m_doc.CmnMonthData.MonthDaysLabelVerticalGridWidth > 0)
			{
				RectangleF fRc = new RectangleF(rc.X, rc.Y, rc.Width, rc.Height);

				// The grid goes into an off-screen bitmap the size of the interior, which is then
				// drawn into rc. For this reason every line coordinate is shifted by rc.Left and
				// rc.Top.
				Bitmap bmp = new Bitmap((int)fRc.Width, (int)fRc.Height, g);
				bmp.MakeTransparent();

				Graphics g1 = Graphics.FromImage(bmp);
				g1.PageUnit = GraphicsUnit.Pixel;
				g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

				List<Rectangle> gridLines = new List<Rectangle>();

				//Рисуем горизонтальную сетку
				if (m_doc.CmnMonthData.MonthDaysLabelHorizontalGridWidth > 0)
				{
					foreach (SelectFrame.Line line in m_SelectFrame.GetGridLines(MonthDaysLabelSelectFrame.Mode.HorizontalGrid))
					{
						// Each horizontal grid line becomes a filled band centred on the line.
						// Example: width 3, a line at y=40 and Top 10 give a band starting at
						// 40-10-1=29 that covers rows 29 to 31.
						gridLines.Add(new Rectangle(
									line.Begin.X - rc.Left,
									line.Begin.Y - rc.Top - m_doc.CmnMonthData.MonthDaysLabelHorizontalGridWidth / 2,
									line.End.X - line.Begin.X,
									m_doc.CmnMonthData.MonthDaysLabelHorizontalGridWidth));
					}
					if (gridLines.Count > 0)
					{
						colorValue = m_doc.CmnMonthData.MonthDaysLabelHorizontalGridColor;
						using (SolidBrush brush = new SolidBrush(colorValue.ColorValue))
						{
							g1.FillRectangles(brush, gridLines.ToArray());
						}
						// The list is cleared so the horizontal lines are not filled a second time
						// in the vertical colour.
						gridLines.Clear();

					}
				}
				//Рисуем вертикальную сетку
				if (m_doc.CmnMonthData.MonthDaysLabelVerticalGridWidth > 0)
				{
					foreach (SelectFrame.Line line in m_SelectFrame.GetGridLines(MonthDaysLabelSelectFrame.Mode.VerticalGrid))
					{
						// Vertical lines are centred the same way on X. Example: width 4, a line
						// at x=50 and Left 10 give a band starting at 50-10-2=38.
						gridLines.Add(new Rectangle(
									line.Begin.X - rc.Left - m_doc.CmnMonthData.MonthDaysLabelVerticalGridWidth / 2,
									line.Begin.Y - rc.Top,
									m_doc.CmnMonthData.MonthDaysLabelVerticalGridWidth,
									line.End.Y - line.Begin.Y));
					}
					if (gridLines.Count > 0)
					{
						colorValue = m_doc.CmnMonthData.MonthDaysLabelVerticalGridColor;
						using (SolidBrush brush = new SolidBrush(colorValue.ColorValue))
						{
							g1.FillRectangles(brush, gridLines.ToArray());
						}
					}
				}
				g.DrawImage(bmp, rc, 0, 0, fRc.Width, fRc.Height, GraphicsUnit.Pixel);
				g1.Dispose();
				bmp.Dispose();
			}
			//-------------
			//рисуем дни месяца
			{
				// A WeeksInLine of zero or less falls back to MaxWeeksCount weeks per line.
				int intWeekInLines = (int)m_doc.WeeksInLine;

				//-----
				if (m_doc.DoWDirection == Common.DirectionType.Vertical)
				{
					if (intWeekInLines > 0)
					{
						cellSize.Height = cellSize.Height / (7 * intWeekInLines);
					}
					else
					{
						cellSize.Height = cellSize.Height / (7 * m_doc.MaxWeeksCount);
					}
					cellSize.Width = cellSize.Width / m_doc.MaxWeeksCountInLine;
				}
				else
				{
					cellSize.Height = cellSize.Height / m_doc.MaxWeeksCountInLine;
					if (intWeekInLines > 0)
					{
						cellSize.Width = cellSize.Width / (7 * intWeekInLines);
					}
					else
					{
						cellSize.Width = cellSize.Width / (7 * m_doc.MaxWeeksCount);
					}
				}
				//-----
				//-----
				colorValue = m_doc.CmnMonthData.MonthDaysLabelTextColor;
				System.Drawing.Brush txtBrushForDay = new SolidBrush(colorValue.ColorValue);
				System.Drawing.Brush txtBrushForHoliday = new SolidBrush(m_doc.CmnMonthData.MonthDaysLabelHolidaysTextColor.ColorValue);

				// The month is walked day by day from the 1st. Weekdays and date steps come from
				// the calendar of the document's culture.
				DateTime intrnlDate = new DateTime(m_doc.Year, (int)m_month.MonthInYear, 1);
				// The first day is moved by the number of cells it lies after the document's first
				// day of the week. Tuesday (2) with Monday first (1) gives 1. Sunday (0) with
				// Monday first gives -1, which is corrected to 6.
				int intDayOfWeekSwing = (int)(m_doc.Culture.Calendar.GetDayOfWeek(intrnlDate) - m_doc.FirstDayOfWeek);
				if (intDayOfWeekSwing < 0)
				{
					intDayOfWeekSwing += 7;
				}
				if (m_doc.DoWDirection == Common.DirectionType.Vertical)
				{
					pt.Y += cellSize.Height * intDayOfWeekSwing;
				} 
				else
				{
					pt.X += cellSize.Width * intDayOfWeekSwing;
				}
				//----
				Bitmap bitmap = new Bitmap(rc.Width, rc.Height, g);
				bitmap.MakeTransparent();
				Graphics bitmapG = Graphics.FromImage(bitmap);
				bitmapG.PageUnit = GraphicsUnit.Pixel;
				// i counts week starts within the current line. When it equals WeeksInLine at a
				// week boundary, drawing moves to the next line and i restarts at 1. With
				// WeeksInLine of zero or less, i never matches, so the whole month stays on one
				// line.
				int i = 1;
				do
				{
					// Sundays, and days that match an entry in the document's public holidays, are
					// drawn with the holiday brush.
					bool drawInRedColor = (m_doc.Culture.Calendar.GetDayOfWeek(intrnlDate) == DayOfWeek.Sunday);
					if(!drawInRedColor)
					{
						foreach(Common.DayInYear dayInYear in m_doc.PublicHolidays)
						{
							if(dayInYear.CompareTo(intrnlDate) == 0)
							{
								drawInRedColor = true;
								break;
							}
						}
					}
					//----
					System.Drawing.Brush brush = txtBrushForDay;
					if (drawInRedColor)
						brush = txtBrushForHoliday;
					//----
					RectangleF rcTxt = new RectangleF(pt.X, pt.Y, cellSize.Width, cellSize.Height);
					bitmapG.DrawString(intrnlDate.Day.ToString(), m_doc.CmnMonthData.MonthDaysLabelFont.FontValue, brush, rcTxt, strFormat);
					//-----
					intrnlDate = m_doc.Culture.Calendar.AddDays(intrnlDate, 1);
					//---
					bool goToNextLine = false;
					if (m_doc.Culture.Calendar.GetDayOfWeek(intrnlDate) == m_doc.FirstDayOfWeek)
					{
						// Example with 2 weeks per line and Monday first: the first following
						// Monday raises i to 2. The next Monday equals 2, so that day begins a new
						// line and i goes back to 1.
						if (i == intWeekInLines)
						{
							goToNextLine = true;
							i = 1;
						}
						else
						{
							i++;
						}
					}
					//-----
					if (goToNextLine)
					{
						// In the vertical direction a new line is a new column: X moves one cell
						// right and Y returns to the top. In the horizontal direction it is a new
						// row.
						if (m_doc.DoWDirection == Common.DirectionType.Vertical)
						{
							pt.X += cellSize.Width;
							pt.Y = 0;
						}
						else
						{
							pt.X = 0;
							pt.Y += cellSize.Height;
						}
					}
					else
					{
						if (m_doc.DoWDirection == Common.DirectionType.Vertical)
						{
							pt.Y += cellSize.Height;
						}
						else
						{
							pt.X += cellSize.Width;
						}
					}
				}
				while (intrnlDate.Month == (int)m_month.MonthInYear);
				//------------
				g.DrawImage(bitmap, rc, 0, 0, rc.Width, rc.Height, GraphicsUnit.Pixel);
				bitmapG.Dispose();
				bitmap.Dispose();
				//-----
				txtBrushForDay.Dispose();
				txtBrushForHoliday.Dispose();
			}
		}


		/// <summary>
		/// Вычислить минимальные размеры, необходимые для отображения метки внутри
		/// (всё за вычетом внешних границ)
		/// </summary>
		protected override Size CalculateInteriorMinSize(Graphics g)
		{
			int width;
			int height;

			//get one day size for whole document (because all months should be the same in size
			//and have uniform grid)
			SizeF oneDayMaxSize = m_doc.CmnMonthData.GetOneDayMaxSize(g);
			// Uses the same cell division as InnerDraw. The interior must hold 7 cells per week in
			// a line along the day direction and MaxWeeksCountInLine cells across it, each of the
			// largest one-day size.
			int weeksInLine = (int)m_doc.WeeksInLine;

			if (m_doc.DoWDirection == Common.DirectionType.Vertical)
			{
				width = (int)(m_doc.MaxWeeksCountInLine * oneDayMaxSize.Width);
				if (weeksInLine > 0)
				{
					// Example: 1 week per line and a one-day height of 20 need 7*1*20 = 140. Each
					// product is truncated to whole pixels.
					height = (int)(7 * weeksInLine * oneDayMaxSize.Height);
				}
				else
				{
					height = (int)(7 * m_doc.MaxWeeksCount * oneDayMaxSize.Height);
				}
			}
			else
			{
				if (weeksInLine > 0)
				{
					width = (int)(7 * weeksInLine * oneDayMaxSize.Width);
				}
				else
				{
					width = (int)(7 * m_doc.MaxWeeksCount * oneDayMaxSize.Width);
				}
				height = (int)(m_doc.MaxWeeksCountInLine * oneDayMaxSize.Height);
			}
			return new Size(width, height);
		}
		#endregion
		#region IInternalAppearanceTypeBorder Members
		/// <summary>
		/// Получить значение отступов от области со значением до внутренней
		/// размечаемой области со значениями.
		/// </summary>
		protected override int GetInnerMargins(Common.SideType side)
		{
			return m_doc.CmnMonthData.GetMonthDaysLabelMargins(side);
		}

		/// <summary>
		/// Присвоить значения отступов
		/// </summary>
		protected override void SetInnerMargins(Common.SideType side, int value)
		{
			m_doc.CmnMonthData.SetMonthDaysLabelMargins(side, value);
		}

		/// <summary>
		/// Цвет заливки области дней месяца
		/// </summary>
		protected override ColorEx InnerBackgroundColor
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelBckgColor;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelBckgColor = value;
			}
		}

		/// <summary>
		/// Ширина границ области дней месяца
		/// </summary>
		protected override Common.Fields InnerBordersWidths
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelBordersWidths;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelBordersWidths = value;
			}
		}

		/// <summary>
		/// Цвет границ области дней месяца
		/// </summary>
		protected override ColorEx InnerBorderColor
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelBorderColor;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelBorderColor = value;
			}
		}


		/// <summary>
		/// Конечный цвет градиентной заливки области дней месяца
		/// </summary>
		protected override ColorEx InnerBackgroundColor2
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelBckgColor2;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelBckgColor2 = value;
			}
		}

		/// <summary>
		/// Использование градиентной заливки для фона области дней месяца
		/// </summary>
		protected override bool InnerIsGradientBackground
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelIsGradientBckg;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelIsGradientBckg = value;
			}
		} 
		/// <summary>
		/// Задать угол градиентной заливки (при условии<see cref="InnerIsGradientBackground"/>==true).
		/// </summary>
		protected override int InnerGradientBackgroundAngle
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelGradientBckgAngle;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelGradientBckgAngle = value;
			}
		}

		#endregion
		#region Текст (реализация ITextDependentItem)
		/// <summary>
		/// Шрифт, которым написаны значения переменных (дни месяца)
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Text")]
		[DisplayName("Text Font")]
		[Editor(typeof(FontExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(FontExConverter))]
		public FontEx Font
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelFont;
			}
			set
			{
				// A null font is ignored and the shared font is kept, because InnerDraw draws with
				// its FontValue.
				if (value != null)
					m_doc.CmnMonthData.MonthDaysLabelFont = value;
			}
		}
		#endregion
		#region IInternalAppearanceTypeTextColored Members
		
		/// <summary>
		/// Цвет шрифта, которым написаны выходные и праздничные дни
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Text")]
		[DisplayName("Holyday Text Color")]
		[Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ColorExConverter))]
		public ColorEx HolidaysTextColor
		{
			get { return m_doc.CmnMonthData.MonthDaysLabelHolidaysTextColor; }
			set { m_doc.CmnMonthData.MonthDaysLabelHolidaysTextColor = value; }
		}

		/// <summary>
		/// Цвет шрифта, которым написаны текстовые поля
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Text")]
		[DisplayName("Text Color")]
		[Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ColorExConverter))]
		public ColorEx TextColor
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelTextColor;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelTextColor = value;
			}
		}
		#endregion
		#region ISelectItem Members
		/// <summary>
		/// Имя, отображаемое в двухколоночных интерфейсах в левом поле колонки
		/// </summary>
		[XmlIgnoreAttribute]
		[ReadOnly(true)]
		[DisplayName("Name")]
		public override string SelectItemName
		{
			get
			{
				return "Days Label";
			}
		}
		#endregion
		#region IInteriorAlignmentKeeper Members

		/// <summary>
		/// Выравнивание по горизонтали значений переменных (дней месяца)
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Text")]
		[DisplayName("Text Horizontal Alignment")]
		public virtual Common.Alignment TextHorizontalAlign
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelTextHorizontalAlign;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelTextHorizontalAlign = value;
				// The event fires only when this change did not come from the partner's own event,
				// which stops the two setting each other endlessly. A handler may rewrite value
				// through the ref argument, but the value stored is the one assigned above.
				if (!AlienAlignChangingIsProcessed)
				{
					if (TextAlignIsChanged != null)
					{
						TextAlignIsChanged(true, ref value);
					}
				}
			}
		}

		/// <summary>
		/// Выравнивание по вертикали значений переменных (дней месяца)
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Text")]
		[DisplayName("Text Vertical Alignment")]
		public virtual Common.Alignment TextVerticalAlign
		{
			get
			{
				return m_doc.CmnMonthData.MonthDaysLabelTextVerticalAlign;
			}
			set
			{
				m_doc.CmnMonthData.MonthDaysLabelTextVerticalAlign = value;
				if (!AlienAlignChangingIsProcessed)
				{
					if (TextAlignIsChanged != null)
					{
						TextAlignIsChanged(false, ref value);
					}
				}
			}
		}
		#endregion
		#region Сетка
		/// <summary>
		/// Цвет горизонтальной сетки дней месяца
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Grid")]
		[DisplayName("Horizontal Grid Color")]
		[Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ColorExConverter))]
		public ColorEx HorizontalGridColor
		{
			set { m_doc.CmnMonthData.MonthDaysLabelHorizontalGridColor = value; }
			get { return m_doc.CmnMonthData.MonthDaysLabelHorizontalGridColor; }
		}

		/// <summary>
		/// Цвет вертикальной сетки дней месяца
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Grid")]
		[DisplayName("Vertical Grid Color")]
		[Editor(typeof(ColorExUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(ColorExConverter))]
		public ColorEx VerticalGridColor
		{
			set { m_doc.CmnMonthData.MonthDaysLabelVerticalGridColor = value; }
			get { return m_doc.CmnMonthData.MonthDaysLabelVerticalGridColor; }
		}

		/// <summary>
		/// Ширина горизонтальной сетки дней месяца
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Grid")]
		[DisplayName("Horizontal Grid Width")]
		public int HorizontalGridWidth
		{
			set { m_doc.CmnMonthData.MonthDaysLabelHorizontalGridWidth = value; }
			get { return m_doc.CmnMonthData.MonthDaysLabelHorizontalGridWidth; }
		}

		/// <summary>
		/// Ширина вертикальной сетки дней месяца
		/// </summary>
		[XmlIgnoreAttribute]
		[Category("Grid")]
		[DisplayName("Vertical Grid Width")]
		public int VerticalGridWidth
		{
			get { return m_doc.CmnMonthData.MonthDaysLabelVerticalGridWidth; }
			set { m_doc.CmnMonthData.MonthDaysLabelVerticalGridWidth = value; }
		}
		#endregion

		#region IInteriorAlignmentKeeper Members

		/// <summary>
		/// Offers each current alignment to the subscribers, who may change it through the ref
		/// argument. The result is then stored through the setters, which raise the event again
		/// unless AlienAlignChangingIsProcessed is set.
		/// </summary>
		public void AdjustTextAlign()
		{
			if (TextAlignIsChanged != null)
			{
				Common.Alignment align = TextHorizontalAlign;
				TextAlignIsChanged(true, ref align);
				TextHorizontalAlign = align;
			}
			if (TextAlignIsChanged != null)
			{
				Common.Alignment align = TextVerticalAlign;
				TextAlignIsChanged(false, ref align);
				TextVerticalAlign = align;
			}
		}

		public event SimpleTextLabel.TextAlignIsChangedEventHandler TextAlignIsChanged;
		//-------------------------
		private bool m_bAlienAlignChangingIsProcessed = false;
		/// <summary>
		/// Если вслучае изменения выравнивания одного из двух элементов в паре выравнивания
		/// одновременно идёт и генерация события изменения выравнивания, то требуется несколько
		/// прекратить эту генерацию, чтобы избежать зацикливания. Это свойство и призвано сделать это.
		/// </summary>
		[XmlIgnoreAttribute]
		[Browsable(false)]
		public bool AlienAlignChangingIsProcessed
		{
			get { return m_bAlienAlignChangingIsProcessed; }
			set { m_bAlienAlignChangingIsProcessed = value; }
		}
		#endregion
	}
}
