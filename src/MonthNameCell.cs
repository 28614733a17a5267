/*
 * LabelCell that holds the month name label and keeps its per-side fields in the document's
 * CmnMonthData. InitInstance stores the document and month before ReCreateLabel, because
 * CreateLabel returns null while either one is missing. Only after that can the new MonthNameLabel
 * be cast and initialized.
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
	/// Summary description for MonthNameCell.
	/// </summary>
	public class MonthNameCell : LabelCell
	{
		private Document m_doc;
		private Month m_month;

		public MonthNameCell()
		{
		}

		public void InitInstance(ISidePropertiesKeeper parent, Document doc, Month month)
		{
			m_doc = doc;
			m_month=  month;

			base.InitInstance(doc.View, parent);
			ReCreateLabel();
			((MonthNameLabel)Label).InitInstance(this,m_doc,m_month);
		}

		#region Overrided from Cell

 		protected override Label CreateLabel()
		{
			if (m_doc == null || m_month == null)
				return null;

			return new MonthNameLabel();
		} 

        public override int GetInnerFields(Common.SideType side)
        {
			// The side is mapped through the label's GetProbablyInversedSide. SetInnerFields uses
			// the same mapping, so a get and a set for one side reach the same stored entry. This
			// needs Label to exist.
			side = ((MonthNameLabel)Label).GetProbablyInversedSide(side);
            return m_doc.CmnMonthData.GetMonthNameCellFields(side);
        }

        public override void SetInnerFields(Common.SideType side, int value)
        {
			side = ((MonthNameLabel)Label).GetProbablyInversedSide(side);
			m_doc.CmnMonthData.SetMonthNameCellFields(side,value);
        }

        #endregion

		#region Overrided from SelectItem

        [ReadOnly(true), DisplayName("Name")]
        public override string SelectItemName { get { return "Month Name Cell"; } }

		#endregion
		#region Overrided from SidePropertiesKeeper

        /// <summary>
        /// Both side-parameter hooks return the value unchanged, so side changes coming from other
        /// cells are not adjusted here.
        /// </summary>
        public override object OnSideParamChanged(Common.SideType side, Common.SideParamTypes sideParam,
			object value, Cell cellSource)
		{
			return value;
		}
		protected override object AdjustNeiborhoodSideParams(Common.SideType side, Common.SideParamTypes sideParam, object value)
		{
			return value;
		}
		#endregion

	}
}
