using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Splits the month's days part into the days-of-week cell and the days cell. The splitter
	/// position is shared by all months through the document's common month data.
	/// </summary>
	public class MonthDoWDaysLadder : Ladder
	{
		private Document m_doc;

		public MonthDoWDaysLadder()
		{
		}

		public void InitInstance(ISidePropertiesKeeper parent, Document doc)
		{
			m_doc = doc;
			base.InitInstance(doc.View, parent);
		}

		/// <summary>
		/// Only rung 0 has a stored position. When inversed, the stored position is measured from
		/// the far edge, as MonthMainLadder does.
		/// </summary>
		public override int GetRungPos(int nRung)
		{
			if (nRung != 0)
				return 0;

			int nPos = m_doc.CmnMonthData.MonthDoWRungPos;
			if (IsInversed)
				nPos = GetLength() - nPos;
			return nPos;
		}

		protected override void InnerSetRungPos(int nRung, int nPos)
		{
			if (nRung == 0)
			{
				if (IsInversed)
					nPos = GetLength() - nPos;
				m_doc.CmnMonthData.MonthDoWRungPos = nPos;
			}
		}

		private int GetLength()
		{
			Rectangle rc = Rect;
			if (Direction == Common.DirectionType.Horizontal)
				return rc.Width;
			return rc.Height;
		}

		public override int GetCellsCount()
		{
			return 2;
		}

		/// <summary>
		/// The ladder runs across the days-of-week direction: names in a column put the column
		/// beside the days, names in a row put the row above them.
		/// </summary>
		[XmlIgnore]
		public override Common.DirectionType Direction
		{
			get
			{
				if (m_doc.DoWDirection == Common.DirectionType.Horizontal)
					return Common.DirectionType.Vertical;
				return Common.DirectionType.Horizontal;
			}
			set
			{
				if (value == Common.DirectionType.Horizontal)
					m_doc.DoWDirection = Common.DirectionType.Vertical;
				else
					m_doc.DoWDirection = Common.DirectionType.Horizontal;
				DoResetMeasures();
			}
		}

		[DisplayName("Name"), ReadOnly(true)]
		public override string SelectItemName
		{
			get
			{
				return "Days Of Week / Days Splitter";
			}
		}

		/// <summary>
		/// Inversed after the cells were swapped, when the days cell comes first.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public override bool IsInversed
		{
			get { return GetCell(0) is MonthDaysCell; }
		}
	}
}
