using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Label with the name of its month. Only the month is kept per instance; the text follows the
	/// document's culture and the style lives in the document's shared month data.
	/// </summary>
	public class MonthNameLabel : SimpleTextLabel
	{
		private Document m_doc;
		private Month m_month;

		public MonthNameLabel()
		{
		}

		/// <summary>
		/// Every change of the month name style, culture or direction recomputes the minimum size.
		/// </summary>
		public void InitInstance(IParent parent, Document doc, Month month)
		{
			m_doc = doc;
			m_month = month;
			base.InitInstance(doc.View, parent);
			m_doc.CmnMonthData.ResetMonthNameMaxSize += new CommonMonthData.ResetMonthNameMaxSizeEventHandler(DoResetMinSize);
			m_doc.CmnMonthData.MonthNameLabelNeedInvalidate += new CommonMonthData.MonthNameLabelNeedInvalidateEventHandler(DoResetMinSize);
			m_doc.ResetMonthNameDirection += new Document.ResetMonthNameDirectionEventHandler(DoResetMinSize);
		}

		#region Side inversion
		private static Common.SideType InverseSide(Common.SideType side, Common.DirectionType dir)
		{
			if (dir == Common.DirectionType.Horizontal)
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
			return side;
		}

		/// <summary>
		/// Swaps the opposite sides along the main ladder when it is inversed, and across it when
		/// the month says the name must follow an inversed days-of-week/days ladder.
		/// </summary>
		public Common.SideType GetProbablyInversedSide(Common.SideType side)
		{
			MonthMainLadder ladder = (MonthMainLadder)((IChild)Parent).Parent;

			if (ladder.IsInversed)
				side = InverseSide(side, ladder.Direction);
			if (m_month.IsMonthNameHorz_MustBeInversed)
				side = InverseSide(side, Common.DirectionType.Horizontal);
			if (m_month.IsMonthNameVert_MustBeInversed)
				side = InverseSide(side, Common.DirectionType.Vertical);

			return side;
		}
		#endregion

		#region Overrided from Label
		protected override int GetInnerMargins(Common.SideType side)
		{
			return m_doc.CmnMonthData.GetMonthNameLabelMargins(GetProbablyInversedSide(side));
		}
		protected override void SetInnerMargins(Common.SideType side, int value)
		{
			m_doc.CmnMonthData.SetMonthNameLabelMargins(GetProbablyInversedSide(side), value);
		}

		/// <summary>
		/// The widest and the tallest of the twelve names, so every month gets the same size.
		/// </summary>
		protected override Size CalculateInteriorMinSize(Graphics g)
		{
			SizeF size = m_doc.CmnMonthData.GetMonthNameMaxSize(g);
			if (TextOrientation == Common.DirectionType.Vertical)
				return new Size((int)size.Height, (int)size.Width);
			return new Size((int)size.Width, (int)size.Height);
		}

		protected override ColorEx InnerBackgroundColor
		{
			get { return m_doc.CmnMonthData.MonthNameLabelBckgColor; }
			set { m_doc.CmnMonthData.MonthNameLabelBckgColor = value; }
		}
		protected override ColorEx InnerBackgroundColor2
		{
			get { return m_doc.CmnMonthData.MonthNameLabelBckgColor2; }
			set { m_doc.CmnMonthData.MonthNameLabelBckgColor2 = value; }
		}
		protected override ColorEx InnerBorderColor
		{
			get { return m_doc.CmnMonthData.MonthNameLabelBorderColor; }
			set { m_doc.CmnMonthData.MonthNameLabelBorderColor = value; }
		}
		protected override Common.Fields InnerBordersWidths
		{
			get { return m_doc.CmnMonthData.MonthNameLabelBordersWidths; }
			set { m_doc.CmnMonthData.MonthNameLabelBordersWidths = value; }
		}
		protected override bool InnerIsGradientBackground
		{
			get { return m_doc.CmnMonthData.MonthNameLabelIsGradientBckg; }
			set { m_doc.CmnMonthData.MonthNameLabelIsGradientBckg = value; }
		}
		protected override int InnerGradientBackgroundAngle
		{
			get { return m_doc.CmnMonthData.MonthNameLabelGradientBckgAngle; }
			set { m_doc.CmnMonthData.MonthNameLabelGradientBckgAngle = value; }
		}
		#endregion

		#region Ovrride SimpleTextLabel
		/// <summary>
		/// The name is taken from the month in the document's culture; it cannot be typed.
		/// </summary>
		protected override string InnerText
		{
			get { return new DateTime(m_doc.Year, (int)m_month.MonthInYear, 1).ToString("MMMM", m_doc.Culture); }
			set { }
		}

		[Browsable(false), XmlIgnore]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		protected override FontEx InnerFont
		{
			get { return m_doc.CmnMonthData.MonthNameLabelFont; }
			set { m_doc.CmnMonthData.MonthNameLabelFont = value; }
		}
		protected override ColorEx InnerTextColor
		{
			get { return m_doc.CmnMonthData.MonthNameLabelTextColor; }
			set { m_doc.CmnMonthData.MonthNameLabelTextColor = value; }
		}

		/// <summary>
		/// The name runs along the document's month name direction.
		/// </summary>
		protected override Common.DirectionType InnerTextOrientation
		{
			get { return m_doc.MonthNameDirection; }
			set { m_doc.MonthNameDirection = value; }
		}

		[XmlIgnore]
		public override Common.Alignment TextHorizontalAlign
		{
			get { return m_doc.CmnMonthData.MonthNameLabelTextHorizontalAlign; }
			set { m_doc.CmnMonthData.MonthNameLabelTextHorizontalAlign = value; }
		}
		[XmlIgnore]
		public override Common.Alignment TextVerticalAlign
		{
			get { return m_doc.CmnMonthData.MonthNameLabelTextVerticalAlign; }
			set { m_doc.CmnMonthData.MonthNameLabelTextVerticalAlign = value; }
		}
		#endregion

		[ReadOnly(true), DisplayName("Name"), XmlIgnore]
		public override string SelectItemName
		{
			get { return "Month Name Label"; }
		}
	}
}
