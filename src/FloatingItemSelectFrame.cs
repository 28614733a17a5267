using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Selection frame of a freely placed item: its outline and eight handles, 0 to 7 clockwise
	/// from the top-left corner. Each handle moves the edges it lies on.
	/// </summary>
	public class FloatingItemSelectFrame : SelectFrame
	{
		private const int _nHandlersCount = 8;
		private SelectLinesEnumerator m_linesEnum;
		private Rectangle m_initHandledRect;

		public FloatingItemSelectFrame(SelectItem Item) : base(Item)
		{
			m_linesEnum = new SelectLinesEnumerator(Item);
		}

		#region SelectFrame Overriders
		public override Rectangle GetSelectionArea()
		{
			return m_Item.Rect;
		}

		public override IEnumerable GetSelectLines()
		{
			return m_linesEnum;
		}

		public override int GetHandlersCount()
		{
			return _nHandlersCount;
		}

		private static bool IsLeftHandler(int nHandler)
		{
			return nHandler == 0 || nHandler == 6 || nHandler == 7;
		}
		private static bool IsRightHandler(int nHandler)
		{
			return nHandler == 2 || nHandler == 3 || nHandler == 4;
		}
		private static bool IsTopHandler(int nHandler)
		{
			return nHandler == 0 || nHandler == 1 || nHandler == 2;
		}
		private static bool IsBottomHandler(int nHandler)
		{
			return nHandler == 4 || nHandler == 5 || nHandler == 6;
		}

		/// <summary>
		/// Corner handles sit on the corners and the others in the middle of their edge.
		/// </summary>
		public override Point GetHandlerPos(int nHandler)
		{
			Rectangle rc = m_Item.Rect;
			Point pt = new Point((rc.Left + rc.Right) / 2, (rc.Top + rc.Bottom) / 2);
			if (IsLeftHandler(nHandler))
				pt.X = rc.Left;
			else if (IsRightHandler(nHandler))
				pt.X = rc.Right;
			if (IsTopHandler(nHandler))
				pt.Y = rc.Top;
			else if (IsBottomHandler(nHandler))
				pt.Y = rc.Bottom;
			return pt;
		}

		public override Cursor GetHandlerCursor(int nHandler)
		{
			Cursor cursor = Cursors.SizeWE;
			if (nHandler == 0 || nHandler == 4)
				cursor = Cursors.SizeNWSE;
			else if (nHandler == 2 || nHandler == 6)
				cursor = Cursors.SizeNESW;
			else if (nHandler == 1 || nHandler == 5)
				cursor = Cursors.SizeNS;
			return cursor;
		}

		/// <summary>
		/// The arrow keys move the whole selection.
		/// </summary>
		public override int GetKeyProcessHandler(Keys key)
		{
			int nHandler = nNullHandler_;
			if (key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down)
				nHandler = nDragMovingHandler_;
			return nHandler;
		}

		public override void OnHandlerCapture(int nHandler)
		{
			m_initHandledRect = m_Item.Rect;
		}

		/// <summary>
		/// A mouse move is the total offset since capture, so it is applied to the captured rect.
		/// The item's Rect keeps its minimum size and the opposite edge.
		/// </summary>
		public override void OnHandlerMove(int nHandler, Size sizeMove, bool bMouse)
		{
			Rectangle rc;
			if (bMouse)
				rc = m_initHandledRect;
			else
				rc = m_Item.Rect;

			if (IsLeftHandler(nHandler))
			{
				rc.X += sizeMove.Width;
				rc.Width -= sizeMove.Width;
			}
			else if (IsRightHandler(nHandler))
				rc.Width += sizeMove.Width;
			if (IsTopHandler(nHandler))
			{
				rc.Y += sizeMove.Height;
				rc.Height -= sizeMove.Height;
			}
			else if (IsBottomHandler(nHandler))
				rc.Height += sizeMove.Height;

			m_Item.Rect = rc;
			m_Item.DoSelectItemPropertyChanged();
		}

		public override void OnHandlerCancel(int nHandler)
		{
			m_Item.Rect = m_initHandledRect;
			m_Item.DoSelectItemPropertyChanged();
		}
		#endregion

		/// <summary>
		/// Yields the four edges of the item. It is its own enumerator and rewinds itself at the
		/// end, like the other frames' enumerators.
		/// </summary>
		public class SelectLinesEnumerator : IEnumerable, IEnumerator
		{
			private SelectItem m_Item;
			private int m_nCurrentLine = -1;

			public SelectLinesEnumerator(SelectItem _item)
			{
				m_Item = _item;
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
					Rectangle rc = m_Item.Rect;
					Line line = new Line();
					line.Resizer = true;
					line.Begin = new Point(rc.Left, rc.Top);
					line.End = new Point(rc.Right, rc.Bottom);
					if (m_nCurrentLine == 0)
						line.End.X = rc.Left;
					else if (m_nCurrentLine == 1)
						line.End.Y = rc.Top;
					else if (m_nCurrentLine == 2)
						line.Begin.X = rc.Right;
					else
						line.Begin.Y = rc.Bottom;
					return line;
				}
			}

			public bool MoveNext()
			{
				m_nCurrentLine++;
				if (m_nCurrentLine == 4)
				{
					m_nCurrentLine = -1;
					return false;
				}
				return true;
			}

			public void Reset()
			{
				m_nCurrentLine = -1;
			}
		}
	}
}
