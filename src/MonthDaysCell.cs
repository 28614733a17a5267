/*
 * Label cell for a month's day numbers. It needs the document and the month before a label can be
 * built, so InitInstance stores both, runs the base setup and then creates and fills a
 * MonthDaysLabel. Its inner fields are stored in the document's common month data. A text
 * alignment change on the label is sent up through the parent as a side parameter, and alignment
 * changes coming from a MonthDoWCell are copied onto the label along the document's day-of-week
 * direction.
 */
namespace CalendarVisualDesigner
{
	using System.Windows.Forms;
	using static CalendarVisualDesigner.Common;

	/// <summary>
	/// Summary description for MonthDaysCell.
	/// </summary>
	public class MonthDaysCell : LabelCell
	{
		private Document m_doc;
		private Month m_month;
		
		public MonthDaysCell()
		{
		}

		public void InitInstance(ISidePropertiesKeeper parent, Document doc, Month month)
		{
			// Both fields must be set before ReCreateLabel, because CreateLabel returns null while
			// either is missing.
			m_doc = doc;
			m_month = month;
			
			base.InitInstance(doc.View, parent);
			
			ReCreateLabel();
			((MonthDaysLabel)Label).InitInstance(this, m_doc, m_month);
		}
		
		protected override Label CreateLabel()
		{
			if (m_doc == null || m_month == null)
				return null;
			
			MonthDaysLabel label = new MonthDaysLabel();
			label.TextAlignIsChanged += 
				new SimpleTextLabel.TextAlignIsChangedEventHandler(OnLabelTextAlignIsChanged);
			return label;
		}
		
		public override int GetInnerFields(Common.SideType side)
		{
			// Fields are read from and written to the document's common month data, not this cell.
			return m_doc.CmnMonthData.GetMonthDaysCellFields(side);
		}
		
		public override void SetInnerFields(Common.SideType side, int value)
		{
			m_doc.CmnMonthData.SetMonthDaysCellFields(side, value);
		}

		[System.ComponentModel.ReadOnly(true)]
		[DisplayName("Name")]
		public override string SelectItemName
		{
			get
			{
				return "Days Cell";
			}
		}
		
		private void OnLabelTextAlignIsChanged(bool bHorz, ref Common.Alignment value)
		{
			if (Parent is ISidePropertiesKeeper)
			{
				Common.SideType sideParented;
				
				// A horizontal alignment maps to the Left and Right sides, a vertical one to Top
				// and Bottom; the parent's answer is written back through value.
				if (bHorz)
					sideParented = SideType.Left | SideType.Right;
				else
					sideParented = SideType.Top | SideType.Bottom;

				value = (Common.Alignment) 
					((ISidePropertiesKeeper)Parent).OnSideParamChanged(
						sideParented,
						SideParamTypes.TextAlignParam,
						value,
						this);
			}
		}
		
		public override object OnSideParamChanged(Common.SideType side, Common.SideParamTypes sideParam, object value, Cell cellSource)	
		{
			value = base.OnSideParamChanged(side, sideParam, value, cellSource);

			bool bLeft = side == (side | Common.SideType.Left);
			bool bRight = side == (side | Common.SideType.Right);
			bool bTop = side == (side | Common.SideType.Top);
			bool bBottom = side == (side | Common.SideType.Bottom);
			
			// Only alignment changes from a day-of-week cell are copied, and only on the axis
			// matching DoWDirection: Left or Right when horizontal, Top or Bottom when vertical.
			if (cellSource is MonthDoWCell && sideParam == SideParamTypes.TextAlignParam)
			{
				if (bLeft || bRight)
				{
					if (m_doc.DoWDirection == Common.DirectionType.Horizontal)
					{
						((MonthDaysLabel)GetLabel()).AlienAlignChangingIsProcessed = true;
						((MonthDaysLabel)GetLabel()).TextHorizontalAlign = (Common.Alignment)value;
						((MonthDaysLabel)GetLabel()).AlienAlignChangingIsProcessed = false;
					}
				}
				if (bTop || bBottom)
				{
					if (m_doc.DoWDirection == Common.DirectionType.Vertical)
					{
						((MonthDaysLabel)GetLabel()).AlienAlignChangingIsProcessed = true;
						((MonthDaysLabel)GetLabel()).TextVerticalAlign = (Common.Alignment)value;
						((MonthDaysLabel)GetLabel()).AlienAlignChangingIsProcessed = false;
					}
				}
			}
			
			return value;
		}
	}
}
