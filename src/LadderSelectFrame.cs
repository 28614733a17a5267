/*
 * The selection frame for a Ladder. Each rung between two neighboring cells gets a handle and a
 * resize line. Handles sit at the rung's position along the ladder's direction and in the middle
 * of the other axis. Dragging a handle or pressing an arrow key moves the rung through SetRungPos.
 * Cancel restores the rung position saved at capture.
 */
using System.Windows.Forms;
using static CalendarVisualDesigner.Common;
using System.Drawing;
using System.Collections;

namespace CalendarVisualDesigner
{
	public class LadderSelectFrame : SelectFrame
	{
		public LadderSelectFrame(SelectItem Item):base(Item)
		{
			m_linesEnum = new SelectLinesEnumerator((Ladder)Item);
		}

		#region SelectFrame Overriders
		
		/// <summary>
		/// The interior is the ladder rectangle minus its minimum fields on each side. Example:
		/// Rect (0,0,200,100) with fields Left 5, Right 5, Top 10, Bottom 10 gives (5,10,190,80).
		/// </summary>
		public override Rectangle GetSelectionArea()
		{
			Ladder cd = (Ladder)m_Item;
			Rectangle rc = cd.Rect;
			Fields flds = cd.GetMinFields();
			//before getting interior area
			rc.Width -= flds.Left + flds.Right;
			rc.Height -= flds.Top + flds.Bottom;
			rc.Offset(flds.Left, flds.Top);
			return rc;
		}


		private SelectLinesEnumerator m_linesEnum;
		public override IEnumerable GetSelectLines()
		{
			return m_linesEnum;
		}

		public override int GetHandlersCount()
		{
			// There is one rung between each pair of neighboring cells. Example: 4 cells give
			// handles 0 to 2.
			return ((Ladder)m_Item).GetCellsCount() - 1;
		}

		public override Point GetHandlerPos(int nHandler)
		{
			Point pt = Point.Empty;
			Ladder cd = ((Ladder)base.m_Item);
			Rectangle rcSize = cd.Rect;
			if (cd.Direction == DirectionType.Horizontal)
			{
				// Rung positions are relative to the ladder's left edge, or its top edge when
				// vertical. Example: Left 10 and rung position 50 put the handle at X=60, centered
				// vertically.
				pt.X = rcSize.Left + cd.GetRungPos(nHandler);
				pt.Y = (rcSize.Top + rcSize.Bottom)/2;
			}
			else
			{
				pt.X = (rcSize.Left + rcSize.Right)/2;
				pt.Y = rcSize.Top + cd.GetRungPos(nHandler);
			}
			return pt;
		}

		public override Cursor GetHandlerCursor(int nHandler)
		{
			Ladder cd = ((Ladder)base.m_Item);
			Cursor cursor;
			if (cd.Direction == DirectionType.Horizontal)
				cursor = Cursors.SizeWE;
			else
				cursor = Cursors.SizeNS;
			return cursor;
		}

		/// <summary>
		/// Only arrow keys along the ladder's direction are handled, and they always act on the
		/// first rung. Any other key returns -1.
		/// </summary>
		public override int GetKeyProcessHandler(Keys key)
		{
			int nHandler = -1;
			Ladder cd = ((Ladder)base.m_Item);
			if (key == Keys.Left || key == Keys.Right)
			{
				if (cd.Direction == DirectionType.Horizontal)
					nHandler = 0;
			}
			else if (key == Keys.Up || key == Keys.Down)
			{
				if (cd.Direction == DirectionType.Vertical)
					nHandler = 0;	
			}
			return nHandler;
		}

		int m_nInitHandledPos;
		Size m_initHandledBeforeCellSize;
		Size m_initHandledAfterCellSize;
		/// <summary>
		/// Saves the rung position that mouse moves and Cancel start from. GetCell(nHandler+1) must
		/// exist, which holds for every valid handle index.
		/// </summary>
		public override void OnHandlerCapture(int nHandler)
		{
			Ladder cd = ((Ladder)base.m_Item);
			m_nInitHandledPos = cd.GetRungPos(nHandler);
			m_initHandledBeforeCellSize = cd.GetCell(nHandler).Rect.Size;
			m_initHandledAfterCellSize = cd.GetCell(nHandler+1).Rect.Size;
		}

		public override void OnHandlerMove(int nHandler, Size sizeMove, bool bMouse)
		{
			Ladder cd = ((Ladder)base.m_Item);
			int nPos;
			// For a mouse drag, sizeMove is measured from the captured position. For a key press
			// it is added to the current position. Only the component along the ladder's direction
			// is used.
			if (bMouse)
				nPos = m_nInitHandledPos;
			else
				nPos = cd.GetRungPos(nHandler);

			if (cd.Direction == DirectionType.Horizontal)
			{
				nPos += sizeMove.Width;
			}
			else
			{
				nPos += sizeMove.Height;
			}

			cd.SetRungPos(nHandler,nPos);
			m_Item.DoSelectItemPropertyChanged();
		}
		public override void OnHandlerCancel(int nHandler)
		{
			Ladder cd = ((Ladder)base.m_Item);
			cd.SetRungPos(nHandler,m_nInitHandledPos);
			m_Item.DoSelectItemPropertyChanged();
		}
		#endregion
		/// <summary>
		/// A single object serves as both enumerable and enumerator, so all enumerations share one
		/// position, set back to the start by GetEnumerator.
		/// </summary>
		public class SelectLinesEnumerator:IEnumerable,IEnumerator
		{
			private Ladder m_Ladder;
			public SelectLinesEnumerator(Ladder _ladder)
			{
				m_Ladder = _ladder;
			}
			/// <summary>
			/// Each enumeration starts from the first rung, also after one that was left early.
			/// </summary>
			public IEnumerator GetEnumerator() 
			{
				Reset();
				return this;
			}
			/// <summary>
			/// -1 means before the first rung.
			/// </summary>
			private int m_nCurrentRung = -1;
			public object Current
			{
				get
				{
					// Each read builds a new Line spanning the whole cross axis at the current
					// rung, marked as a resizer.
					Rectangle rcSize = m_Ladder.Rect;
					SelectFrame.Line selectline = new SelectFrame.Line();
					selectline.Resizer = true;
					if (m_Ladder.Direction == DirectionType.Horizontal)
					{
						selectline.Begin.X = rcSize.Left + m_Ladder.GetRungPos(m_nCurrentRung);
						selectline.End.X = selectline.Begin.X;
						selectline.Begin.Y = rcSize.Top;
						selectline.End.Y = rcSize.Bottom;
					}
					else
					{
						selectline.Begin.Y = rcSize.Top + m_Ladder.GetRungPos(m_nCurrentRung);
						selectline.End.Y = selectline.Begin.Y;
						selectline.Begin.X = rcSize.Left;
						selectline.End.X = rcSize.Right;
					}
					return selectline;
				}
			}
		
			/// <summary>
			/// Reaching the cell count minus 1 ends the pass and resets the position to -1, so the
			/// next loop starts over. Example: 3 cells yield rungs 0 and 1, then false.
			/// </summary>
			public bool MoveNext()
			{
				bool ret = true;
				m_nCurrentRung += 1;
				if (m_nCurrentRung == m_Ladder.GetCellsCount() - 1)
				{
					m_nCurrentRung = -1;
					ret = false;
				}
				return ret;
			}
		
			public void Reset()
			{
				m_nCurrentRung = -1;
			}
		}
	}
}
