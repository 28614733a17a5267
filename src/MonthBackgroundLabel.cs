/*
 * Label for the month background whose styling lives in the document's CmnMonthData rather than on
 * the label. Margins, colors, font, borders, gradient and both alignments are all read and written
 * through m_doc. As a result, every such label on the same Document shares one style. Only the
 * text and the orientation are kept per instance. InitInstance must run before any doc-backed
 * member is used, since each of them dereferences m_doc.
 */
using System.ComponentModel;
using System.Drawing.Design;
using sc = System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Text;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Summary description for MonthBackgroundLabel.
	/// </summary>
	public class MonthBackgroundLabel : SimpleTextLabel
	{
		public MonthBackgroundLabel()
		{
		}

		public void InitInstance(IParent parent,Document doc)
		{
			// The document is stored first, and its View is handed to the base as this label's
			// view.
			m_doc = doc;
			base.InitInstance(doc.View, parent);
		}

		#region Overrided from Label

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

		protected override int GetInnerMargins(Common.SideType side)
		{
			return m_doc.CmnMonthData.GetMonthBackgroundLabelMargins(side);
		}
		protected override void SetInnerMargins(Common.SideType side, int value)
		{
			m_doc.CmnMonthData.SetMonthBackgroundLabelMargins(side, value);
		}
		protected override ColorEx InnerBackgroundColor 
		{
			get { return m_doc.CmnMonthData.MonthBackgroundLabelBckgColor; }
			set { m_doc.CmnMonthData.MonthBackgroundLabelBckgColor =value; }
		}
		#endregion

		#region Ovrride SimpleTextLabel
		protected override string InnerText
		{
			get
			{
				return m_szText;
			}
			set
			{
				m_szText = value;
				// The text is part of SelectItemName, so changing it also raises the name-changed
				// notification.
				DoSelectItemNameChanged();
			}
		}
		protected override FontEx InnerFont
		{
			get
			{
				return m_doc.CmnMonthData.MonthBackgroundLabelFont;
			}
			set
			{
				m_doc.CmnMonthData.MonthBackgroundLabelFont = value;
			}
		}
		protected override ColorEx InnerTextColor
		{
			get
			{
				return m_doc.CmnMonthData.MonthBackgroundLabelTextColor;
			}
			set
			{
				m_doc.CmnMonthData.MonthBackgroundLabelTextColor = value;
			}
		}
		protected override Common.Fields InnerBordersWidths
		{
			get
			{
				return m_doc.CmnMonthData.MonthBackgroundLabelBordersWidths;
			}
			set
			{
				m_doc.CmnMonthData.MonthBackgroundLabelBordersWidths = value;
			}
		}

		protected override ColorEx InnerBorderColor 
		{
			get { return m_doc.CmnMonthData.MonthBackgroundLabelBorderColor; }
			set { m_doc.CmnMonthData.MonthBackgroundLabelBorderColor =value; }
		}

		protected override ColorEx InnerBackgroundColor2 
		{
			get { return m_doc.CmnMonthData.MonthBackgroundLabelBckgColor2; }
			set { m_doc.CmnMonthData.MonthBackgroundLabelBckgColor2 =value; }
		}

		protected override bool InnerIsGradientBackground 
		{
			get { return m_doc.CmnMonthData.MonthBackgroundLabelIsGradientBckg; }
			set { m_doc.CmnMonthData.MonthBackgroundLabelIsGradientBckg =value; }
		}

		protected override int InnerGradientBackgroundAngle 
		{
			get { return m_doc.CmnMonthData.MonthBackgroundLabelGradientBckgAngle; }
			set { m_doc.CmnMonthData.MonthBackgroundLabelGradientBckgAngle =value; }
		}

		#endregion

		#region Overrided from Cell

        [ReadOnly(true), DisplayName("Name"), XmlIgnore]
        public override string SelectItemName 
        {
            get
            {
				// Text "Jan" gives "Month Background: Text=Jan". Null or empty text gives just
				// "Month Background".
				string strName = "Month Background";

				if (m_szText != null && m_szText.Length > 0)
					strName += ": Text="+m_szText;

				return strName;
            }
        }
		#endregion
		#region Overrided from TextLabel
		/// <summary>
		/// Both alignments are marked XmlIgnore, because their values are held in CmnMonthData and
		/// not on this label.
		/// </summary>
		[XmlIgnore]
		public override Common.Alignment TextHorizontalAlign
		{
			get
			{
				return m_doc.CmnMonthData.MonthBackgroundLabelTextHorizontalAlign;
			}
			set
			{
				m_doc.CmnMonthData.MonthBackgroundLabelTextHorizontalAlign = value;
			}
		}

		[XmlIgnore]
		public override Common.Alignment TextVerticalAlign
		{
			get
			{
				return m_doc.CmnMonthData.MonthBackgroundLabelTextVerticalAlign;
			}
			set
			{
				m_doc.CmnMonthData.MonthBackgroundLabelTextVerticalAlign = value;
			}
		}

		/// <summary>
		/// Orientation defaults to horizontal and, unlike the rest of the styling, belongs to this
		/// instance rather than the document.
		/// </summary>
		protected override Common.DirectionType InnerTextOrientation
		{
			get { return m_TextOrientation; }
			set { m_TextOrientation = value; }
		}

		private Document m_doc;
		private string m_szText;
		private Common.DirectionType m_TextOrientation = Common.DirectionType.Horizontal;
		#endregion

	}
}
