/*
 * Describes the frame that resizes the document: three handlers, right edge, bottom-right corner
 * and bottom edge, which change the document's width, both sides or height. Handler numbers 0, 1
 * and 2 map to the bit flags of HandlerIDType, so one flag test decides which side a move affects.
 * OnHandlerCapture saves the starting rectangle, OnHandlerMove writes the new rectangle to the
 * proxy item and raises its property and size events, and OnHandlerCancel restores the saved
 * rectangle. Arrow keys are mapped to the right or bottom handler.
 */
namespace CalendarVisualDesigner
{
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using static CalendarVisualDesigner.Common;

	/// <summary>
	/// Summary description for Document_SelectFrame.
	/// </summary>
	public class Document_SelectFrame : SelectFrame
	{
		public Document_SelectFrame(SelectItem Item) : base(Item)		
		{
		}

		public override System.Collections.IEnumerable GetSelectLines()
		{
			return null;
		}

		private const int _nHandlersCount = 3;
		
		public override int GetHandlersCount()
		{
			return _nHandlersCount;
		}
		
		private enum HandlerIDType
		{
			None = 0,
			/// <summary>
			/// Right (4) and Bottom (8) are single bits and RightBottom (12) is both, so a &amp;
			/// test on one flag also matches the corner.
			/// </summary>
			Right = 1 << 2,
			Bottom = 2 << 2,
			RightBottom = 3 << 2
		}
		
		/// <summary>
		/// For a rectangle at (0,0) of size 100x60, handler 0 sits at (100,30), handler 1 at
		/// (100,60) and handler 2 at (50,60).
		/// </summary>
		public override Point GetHandlerPos(int nHandler)
		{
            Point resultPnt = new Point();

            Rectangle rect = ((Document_SelectItemProxy)m_Item).Rect;

            HandlerIDType nHandlerType = GetHandlerIDFromHandlerNum(nHandler);

            if ((nHandlerType & HandlerIDType.Right) != 0)
                resultPnt.X = rect.Right; 
            else
                resultPnt.X = (rect.Right + rect.Left) / 2;

            if ((nHandlerType & HandlerIDType.Bottom) != 0)
                resultPnt.Y = rect.Bottom; 
            else
                resultPnt.Y = (rect.Bottom + rect.Top) / 2;
			return resultPnt;
		}
		
		public override Cursor GetHandlerCursor(int nHandler)
		{
			// An unknown handler number leaves the current cursor unchanged.
			Cursor cursor = Cursor.Current;

			if (nHandler == 0)
				cursor = Cursors.SizeWE;
			else if (nHandler == 1)
				cursor = Cursors.SizeNWSE;
			else if (nHandler == 2)
				cursor = Cursors.SizeNS;

			return cursor;
		}
		
		/// <summary>
		/// Left and Right move the right handler (0), Up and Down the bottom handler (2); any other
		/// key yields nNullHandler_.
		/// </summary>
		public override int GetKeyProcessHandler(System.Windows.Forms.Keys key)
		{
			HandlerIDType nProcessingHandler = HandlerIDType.None;

			if (key == System.Windows.Forms.Keys.Left || key == System.Windows.Forms.Keys.Right)
				nProcessingHandler = HandlerIDType.Right;
			else if (key == System.Windows.Forms.Keys.Up || key == System.Windows.Forms.Keys.Down)
				nProcessingHandler = HandlerIDType.Bottom;
				
			return GetHandlerNumFromHandlerID(nProcessingHandler);
		}

		/// <summary>
		/// Rectangle saved by OnHandlerCapture; mouse moves and cancel both start from it.
		/// </summary>
		private Rectangle m_initHandledRect;
		
		public override void OnHandlerCapture(int nHandler)
		{
			m_initHandledRect = ((Document_SelectItemProxy)m_Item).Rect;
		}
		
		public override void OnHandlerMove(int nHandler, System.Drawing.Size sizeMove, bool bMouse)
		{
			Rectangle rectStart;
			
			// A mouse move is applied to the rectangle saved at capture, a key step to the current
			// rectangle, so key steps add up.
			if (bMouse)
				rectStart = m_initHandledRect;
			else
				rectStart = m_Item.Rect;

			Rectangle rect = 
				new Rectangle(rectStart.X, rectStart.Y, rectStart.Width, rectStart.Height);

			HandlerIDType nHandlerType = GetHandlerIDFromHandlerNum(nHandler);

			// For handler 1 starting at 200x100, sizeMove (10,-5) gives 210x95; handler 0 would
			// give 210x100.
			if ((nHandlerType & HandlerIDType.Right) != 0)
				rect.Width += sizeMove.Width;
			if ((nHandlerType & HandlerIDType.Bottom) != 0)
				rect.Height += sizeMove.Height;

			// Setting Rect on the proxy converts the size back into the document's ViewSize.
			m_Item.Rect = rect;
			m_Item.DoSelectItemPropertyChanged();
			
			((Document_SelectItemProxy)m_Item).DoDocumentSizeIsChanged();
		}

		public override void OnHandlerCancel(int nHandler)
		{
			m_Item.Rect = m_initHandledRect;
			m_Item.DoSelectItemPropertyChanged();
		}
		
		public override System.Drawing.Rectangle GetSelectionArea()
		{
			return new Rectangle();
		}

		/// <summary>
		/// Any number other than 0, 1 or 2 maps to None, so such a handler moves nothing.
		/// </summary>
		private static HandlerIDType GetHandlerIDFromHandlerNum(int nHandler)
		{
			HandlerIDType nHandlerType = HandlerIDType.None;
			
			if (nHandler == 0) // right
				nHandlerType = HandlerIDType.Right;
			else if (nHandler == 1) // right bottom
				nHandlerType = HandlerIDType.RightBottom;
			else if (nHandler == 2) // bottom
				nHandlerType = HandlerIDType.Bottom;
				
			return nHandlerType;
		}

		private static int GetHandlerNumFromHandlerID(HandlerIDType HandlerID)
		{
			int nResult = nNullHandler_;
			
			if (HandlerID == HandlerIDType.Right)
				nResult = 0;
			else if (HandlerID == HandlerIDType.RightBottom)
				nResult = 1;
			else if (HandlerID == HandlerIDType.Bottom)
				nResult = 2;
			
			return nResult;
		}
	}
}
