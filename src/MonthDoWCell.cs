/*
 * A label cell for the days of the week. Its inner field widths are stored in the document's
 * shared month data rather than in the cell, and the side is first passed through the label's
 * GetProbablyInversedSide. Alignment edits made on the label are sent up to the parent
 * ISidePropertiesKeeper, which can change them. Alignment changes coming from a MonthDaysCell are
 * copied down to this label along the days-of-week direction.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using static CalendarVisualDesigner.Common;
using System.Xml.Serialization;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	public class MonthDoWCell : LabelCell
	{
		private Document m_doc;

		public MonthDoWCell()
		{
		}
		/// <summary>
		/// m_doc must be set before ReCreateLabel, because CreateLabel returns no label without a
		/// document.
		/// </summary>
		public void InitInstance(ISidePropertiesKeeper parent, Document doc)
		{
			m_doc = doc;
			base.InitInstance(doc.View,parent);
			ReCreateLabel();
			((MonthDoWLabel)Label).InitInstance(this,m_doc);
		}

		protected override Label CreateLabel()
		{
			if (m_doc == null)
				return null;

			MonthDoWLabel dowLabel = new MonthDoWLabel();
			// Lets the parent see, and possibly replace, each alignment the label is about to
			// take.
			dowLabel.TextAlignIsChanged += new SimpleTextLabel.TextAlignIsChangedEventHandler(this.OnLabelTextAlignIsChanged);
			return dowLabel;
		}
		/// <summary>
		/// The side is translated by the label before the lookup, so reading and writing go through
		/// the document's month data for the same translated side.
		/// </summary>
		public override int GetInnerFields(SideType side)
		{
			side = ((MonthDoWLabel)Label).GetProbablyInversedSide(side);
			return m_doc.CmnMonthData.GetMonthDoWCellFields(side);
		}
		public override void SetInnerFields(SideType side, int value)
		{
			side = ((MonthDoWLabel)Label).GetProbablyInversedSide(side);
			m_doc.CmnMonthData.SetMonthDoWCellFields(side,value);
		}

		[DisplayName("Name")]
		[ReadOnly(true)]
		public override string SelectItemName
		{
			get
			{
				return "Days of Week Cell";
			}
		}

		#region Custom Handlers

		private void OnLabelTextAlignIsChanged(bool bHorz, ref Alignment value)
		{
			// Without an ISidePropertiesKeeper parent the requested alignment is kept unchanged.
			// With one, the value the parent returns replaces it through the ref parameter. A
			// horizontal change is reported for the Left and Right sides, a vertical one for Top
			// and Bottom.
			if (Parent is ISidePropertiesKeeper)
			{
				SideType side;
				if (bHorz)
					side = SideType.Left | SideType.Right;
				else
					side = SideType.Top | SideType.Bottom;
				value = (Alignment)((ISidePropertiesKeeper)Parent).OnSideParamChanged(side,SideParamTypes.TextAlignParam,value,this);
			}
		}

		public override object OnSideParamChanged(SideType side, SideParamTypes sideParam, object value, Cell cellSource)
		{
			value = base.OnSideParamChanged (side, sideParam, value, cellSource);
			// Only alignment changes that come from a MonthDaysCell are copied into this label.
			// The base result is returned in every case.
			if (cellSource is MonthDaysCell)
			{
				if (sideParam == SideParamTypes.TextAlignParam)
				{
					bool bLeft = (0 != (side & SideType.Left));
					bool bRight = (0 != (side & SideType.Right));
					bool bTop = (0 != (side & SideType.Top));
					bool bBottom = (0 != (side & SideType.Bottom));
					if (bLeft || bRight)
					{
						// A horizontal alignment is copied only when the days of the week run
						// horizontally, and a vertical one only when they run vertically.
						if (m_doc.DoWDirection == DirectionType.Horizontal)
						{
							//change the alignment of the label
							MonthDoWLabel mdl = (MonthDoWLabel)this.GetLabel();
							// The flag is set just around the assignment and cleared right after
							// it.
							mdl.AlienAlignChangingIsProcessed = true;
							mdl.TextHorizontalAlign = (Alignment)value;
							mdl.AlienAlignChangingIsProcessed = false;
						}
					}
					if (bTop || bBottom)
					{
						if (m_doc.DoWDirection == DirectionType.Vertical)
						{
							//change the alignment of the label
							MonthDoWLabel mdl = (MonthDoWLabel)this.GetLabel();
							mdl.AlienAlignChangingIsProcessed = true;
							mdl.TextVerticalAlign = (Alignment)value;
							mdl.AlienAlignChangingIsProcessed = false;
						}
					}
				}
			}
			return value;
		}

		#endregion
	}
}
