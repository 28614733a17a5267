/*
 * Two-cell ladder that splits the month name from the days-of-week/days part with a single rung,
 * rung 0. That rung's position is stored in the document's CmnMonthData.MonthNameRungPos. When the
 * first cell is a MonthDoWDaysLadder, the ladder counts as inversed and the stored value is
 * mirrored against the ladder's width or height. The ladder's direction is always the opposite of
 * the document's MonthNameDirection. InitInstance must set m_doc before any of these members is
 * used.
 */
using System.ComponentModel;
using System.Drawing.Design;
using sc = System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Text;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Summary description for MonthMainLadder.
	/// </summary>
	public class MonthMainLadder : Ladder
	{
		private Document m_doc;

        public MonthMainLadder()
        {
        }

        public void InitInstance(ISidePropertiesKeeper parent,Document doc)
        {
			m_doc = doc;
			base.InitInstance(doc.View,parent);
        }

        public override int GetRungPos(int nRung)
        {
            // For example, a stored value of 30 in an inversed horizontal ladder 200 wide reads as
            // 170. Any rung other than 0 reports 0.
            if (nRung == 0)
            {
                int nPos = m_doc.CmnMonthData.MonthNameRungPos;
                if (IsInversed)
                {
                    Rectangle rc = Rect;

                    if (Direction == Common.DirectionType.Horizontal)
                        nPos = rc.Width - nPos;
                    else
                        nPos = rc.Height - nPos;
                }
                return nPos;
            }
            else
                return 0;
        }

        protected override void InnerSetRungPos(int nRung, int nPos)
        {
            if (nRung == 0)
            {
                // Applies the same mirroring as GetRungPos before storing, so reading back gives
                // the value just set as long as Rect has not changed. Rungs other than 0 are
                // ignored.
                if (IsInversed)
                {
                    Rectangle rc = Rect;

                    if (Direction == Common.DirectionType.Horizontal)
                        nPos = rc.Width - nPos;
                    else
                        nPos = rc.Height - nPos;
                }

                m_doc.CmnMonthData.MonthNameRungPos = nPos;
            }
        }

        public override int GetCellsCount()
        {
            return 2;
        }


		#region Copied from Ladder 
        [XmlIgnore]
        public override Common.DirectionType Direction
        {
            get
            {
                Common.DirectionType retVal;
                // A horizontal month name needs a vertical split, and the reverse. The setter
                // inverts the same way and then calls DoResetMeasures.
                if( m_doc.MonthNameDirection == Common.DirectionType.Horizontal)
                    retVal = Common.DirectionType.Vertical;
                else
                    retVal = Common.DirectionType.Horizontal;
                return retVal;
            }
            set
            {
                if( value == Common.DirectionType.Horizontal)
                    m_doc.MonthNameDirection = Common.DirectionType.Vertical;
                else
                    m_doc.MonthNameDirection = Common.DirectionType.Horizontal;
				DoResetMeasures();
            }
        }
        [XmlIgnore]
        public int SplitterPos
        {
            get
            {
                // Alias for rung 0, going through GetRungPos and SetRungPos.
                return GetRungPos(0);
            }
            set
            {
                SetRungPos(0,value);
            }
        }
		#endregion

		#region Copied from Cell
        [DisplayName("Name"), ReadOnly(true)]
        public override string SelectItemName 
        {
            get
            {
                return "Month Name - Days Of Week / Days Splitter";
            }
        }

        [XmlIgnore, Browsable(false)]
        public override bool IsInversed { get { return (GetCell(0) as MonthDoWDaysLadder) != null; } }

		#endregion

	}
}
