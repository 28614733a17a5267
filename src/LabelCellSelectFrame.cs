/*
 * Selection frame for a LabelCell that resizes the label through four edge handles: 0 left, 1 top,
 * 2 right, 3 bottom. Handle positions, resize cursors and the resizer lines yielded by the nested
 * enumerator are all recomputed from GetLabelRect each time they are asked for. Mouse moves work
 * from the fields saved in OnHandlerCapture, while key moves work from the current fields.
 * OnHandlerCancel writes the saved fields back, so it relies on a capture having run first.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;


namespace CalendarVisualDesigner
{
	/// <summary>
	/// Summary description for LabelCellSelectFrame.
	/// </summary>
	public class LabelCellSelectFrame : SelectFrame
	{
		public LabelCellSelectFrame(SelectItem Item)
			: base(Item)
		{
			m_linesEnum = new SelectLinesEnumerator((LabelCell)Item);
		}

		#region Overrided

        public override Rectangle GetSelectionArea() { return ((LabelCell)m_Item).GetLabelRect(); }

		public override IEnumerable GetSelectLines()
		{
			return m_linesEnum; 
		}

		int _nHandlersCount = 4;
		public override int GetHandlersCount() { return _nHandlersCount; }
		/// <summary>
		/// Each handle sits at the middle of its edge. For a rect from (10,20) to (110,60), handle
		/// 0 is at (10,40) and handle 1 is at (60,20). An index outside 0–3 returns Point.Empty.
		/// </summary>
		public override Point GetHandlerPos(int nHandler)
		{
			Point pos = Point.Empty;
			Rectangle rcLabel = ((LabelCell)m_Item).GetLabelRect();
			if (nHandler == 0)
			{
				pos.X = rcLabel.Left;
				pos.Y = (rcLabel.Bottom + rcLabel.Top)/2;
			}
			else if (nHandler == 1)
			{
				pos.X = (rcLabel.Left + rcLabel.Right)/2;
				pos.Y = rcLabel.Top;
			}
			else if (nHandler == 2)
			{
				pos.X = rcLabel.Right;
				pos.Y = (rcLabel.Bottom + rcLabel.Top)/2;
			}
			else if (nHandler == 3)
			{
				pos.X = (rcLabel.Left + rcLabel.Right)/2;
				pos.Y = rcLabel.Bottom;
			}
			return pos;
		}
		public override int GetKeyProcessHandler(Keys key)
		{
			// fAlt is true while Shift is held. With Shift, the arrow keys pick the right or
			// bottom handle; without it, the left or top one. Any other key returns nNullHandler_.
			bool fAlt = (Control.ModifierKeys & Keys.Shift) != 0;

			int handler = nNullHandler_;

			if (key == Keys.Left || key == Keys.Right)
			{
				if (fAlt)
					handler = 2;
				else
					handler = 0;
			}
			else if (key == Keys.Up || key == Keys.Down)
			{
				if (fAlt)
					handler = 3;
				else
					handler = 1;
			}
			return handler;
		}
		public override Cursor GetHandlerCursor(int nHandler)
		{
			// An index outside 0–3 keeps whatever cursor is current.
			Cursor retVal = Cursor.Current;
			if (nHandler == 0 || nHandler == 2)
				retVal = Cursors.SizeWE;
			else if (nHandler == 1 || nHandler == 3)
				retVal = Cursors.SizeNS;
			
			return retVal;
		}
        Common.Fields m_initHandledFields;
		public override void OnHandlerCapture(int nHandler)
		{
			LabelCell lbl = (LabelCell)m_Item;

			m_initHandledFields = lbl.GetFields();
		}
		public override void OnHandlerMove(int nHandler, Size sizeMove, bool bMouse)
		{
			LabelCell lbl = (LabelCell)m_Item;
            Common.Fields fld;

			// The same sizeMove lands differently by source. With the mouse it is applied to the
			// fields saved at capture, and from the keyboard to the fields as they are now.
			if (bMouse)
				fld = m_initHandledFields;
			else
				fld = lbl.Fields;
 
			if (nHandler == 0 || nHandler == 2)
			{
				// Left and Top add the offset while Right and Bottom subtract it. So a width of 5
				// adds 5 to Left for handle 0 but takes 5 from Right for handle 2.
				if (nHandler == 0)
                    lbl.SetFields(Common.SideType.Left, fld.Left + sizeMove.Width, false);
				else if (nHandler == 2)
					lbl.SetFields(Common.SideType.Right, fld.Right - sizeMove.Width, false);
			}
			else if (nHandler == 1 || nHandler == 3)
			{
				if (nHandler == 1)
					lbl.SetFields(Common.SideType.Top, fld.Top + sizeMove.Height, false);
				else if (nHandler == 3)
					lbl.SetFields(Common.SideType.Bottom, fld.Bottom - sizeMove.Height, false);
			}

			// Raises the item's property-changed notification after every move, and after cancel
			// as well.
			m_Item.DoSelectItemPropertyChanged();
		}

		public override void OnHandlerCancel(int nHandler)
		{
			LabelCell lbl = (LabelCell)m_Item;
			lbl.Fields = m_initHandledFields;
			m_Item.DoSelectItemPropertyChanged();
		}

		#endregion


		#region Enumerator & Enumerable

		/// <summary>
		/// Serves as both the enumerable and its enumerator. GetEnumerator resets this same object
		/// and returns it, so only one walk over the lines can be in progress at a time.
		/// </summary>
		public class SelectLinesEnumerator : IEnumerable, IEnumerator
		{
			private LabelCell m_LabelCell;

			private int m_nCurrentHandler = -1;

			public SelectLinesEnumerator(LabelCell _labelCell)
			{
				m_LabelCell = _labelCell;
			}

			public IEnumerator GetEnumerator()
			{
				Reset();
				return this;
			}
			public object Current
			{
				get
				{
					// A new Line is built from the current label rect on every read, so the lines
					// follow later resizes. At index -1, before the first MoveNext, only Resizer
					// is set.
					Rectangle rc = m_LabelCell.GetLabelRect();

					Line line = new Line();

					line.Resizer = true;
					if (m_nCurrentHandler == 0)	
					{
						line.Begin.X = rc.Left;
						line.End.X = rc.Left;
						line.Begin.Y = rc.Top;
						line.End.Y = rc.Bottom;
					}
					else if (m_nCurrentHandler == 1)	
					{
						line.Begin.Y = rc.Top;
						line.End.Y = rc.Top;
						line.Begin.X = rc.Left;
						line.End.X = rc.Right;
					}
					else if (m_nCurrentHandler == 2)	
					{
						line.Begin.X = rc.Right;
						line.End.X = rc.Right;
						line.Begin.Y = rc.Top;
						line.End.Y = rc.Bottom;
					}
					else if (m_nCurrentHandler == 3)	
					{
						line.Begin.Y = rc.Bottom;
						line.End.Y = rc.Bottom;
						line.Begin.X = rc.Left;
						line.End.X = rc.Right;
					}
					return line;
				}
			}

			public bool MoveNext()
			{
				bool retVal = true;

				// Steps the index through 0 to 3. The fifth call after a reset returns false and
				// puts the index back to -1, so the next loop starts clean.
				m_nCurrentHandler++;
				if (m_nCurrentHandler == 4)
				{
					m_nCurrentHandler = -1;
					retVal = false;
				}
				return retVal;
			}
			public void Reset()
			{
				m_nCurrentHandler = -1;
			}
		}
		#endregion

		private SelectLinesEnumerator m_linesEnum;
	}
}
