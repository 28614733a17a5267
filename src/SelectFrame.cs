/*
 * An abstract base for the selection frame drawn around a designer item. Subclasses supply the
 * outline lines, the handles with their positions and cursors, and what moving a handle does; this
 * class draws them at the view's zoom and turns mouse and key input into handle moves or drags of
 * the whole selection. A mouse-down on a handle or in the selection area captures either a handle
 * index or the drag marker, together with the press position. Later mouse moves turn the offset
 * from that position into document units and pass it on, and mouse-up or Escape ends the capture.
 * The mouse-down flag, the captured item and the pens are static and shared by all frames, while
 * the captured handle index is kept per frame.
 */
using System;
using System.Collections.Generic;

namespace CalendarVisualDesigner
{
    public abstract class SelectFrame
    {
        public abstract System.Collections.IEnumerable GetSelectLines();
        public abstract int GetHandlersCount();
        public abstract System.Drawing.Point GetHandlerPos(int nHandler);
        public abstract System.Windows.Forms.Cursor GetHandlerCursor(int nHandler);
        public abstract int GetKeyProcessHandler(System.Windows.Forms.Keys key);
        public abstract void OnHandlerCapture(int nHandler);
        public abstract void OnHandlerMove(int nHandler, System.Drawing.Size sizeMove, bool bMouse);
        public abstract void OnHandlerCancel(int nHandler);
        public abstract System.Drawing.Rectangle GetSelectionArea();

        /// <summary>
        /// Half the side of a handle square in screen pixels; handles are drawn and hit-tested as
        /// 6-by-6 squares centred on their zoomed position.
        /// </summary>
        public static readonly int nHandlerRadius_ = 3;
        private static readonly System.Drawing.Color clrSelectPenColor_ = System.Drawing.Color.Black;
        private static readonly System.Drawing.Color clrSelectPenBackColor_ = System.Drawing.Color.White;
        /// <summary>
        /// Negative handle values are markers: -2 means the whole selection is being dragged and -1
        /// means nothing is captured. Real handles count from 0.
        /// </summary>
        protected static readonly int nDragMovingHandler_ = -2;
        protected static readonly int nNullHandler_ = -1;

        private int m_nCapturedHandler = nNullHandler_;
        protected SelectItem m_Item = null;
        /// <summary>
        /// Screen position of the press that started the capture; move offsets are measured from
        /// it, not from the previous move.
        /// </summary>
        private System.Drawing.Point m_ptCapturedPos;
        /// <summary>
        /// Static, so a press seen by any frame suppresses cursor updates and arrow-key nudges in
        /// every frame until mouse-up or Escape.
        /// </summary>
        private static bool m_bMouseIsDown = false;

        /// <summary>
        /// Pens are built once and shared. Each line is drawn first solid white and then dotted
        /// black, so the gaps between dots show white.
        /// </summary>
        static SelectFrame()
        {
            m_pen_dot = new System.Drawing.Pen(clrSelectPenColor_);
            m_pen_dot.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            m_pen_back_solid = new System.Drawing.Pen(clrSelectPenBackColor_);

            m_pen_dot_bold = new System.Drawing.Pen(clrSelectPenColor_, 3.0f);
            m_pen_dot_bold.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            m_pen_back_solid_bold = new System.Drawing.Pen(clrSelectPenBackColor_, 3.0f);

            m_pen_solid = new System.Drawing.Pen(clrSelectPenColor_);
        }

        public SelectFrame(SelectItem Item)
        {
            m_Item = Item;
        }

        /// <summary>
        /// Passes each axis through Common.ZoomTransform; Point is a struct, so the caller's value
        /// stays unchanged.
        /// </summary>
        private static System.Drawing.Point ZoomPoint(System.Drawing.Point pt, float dZoom)
        {
            pt.X = Common.ZoomTransform(pt.X, dZoom);
            pt.Y = Common.ZoomTransform(pt.Y, dZoom);
            return pt;
        }

        /// <summary>
        /// Outline lines are drawn whenever the view shows markers, bold for resizer lines of a
        /// selected item; without markers, they are drawn only for a selected item. Handles are
        /// drawn only for a selected item.
        /// </summary>
        public virtual void Draw(System.Drawing.Graphics g, float dZoom)
        {
            if (GetSelectLines() != null)
            {
                foreach (Line line in GetSelectLines())
                {
                    System.Drawing.Pen pen = null;
                    System.Drawing.Pen pen_back = null;

                    if (m_Item.View.ShowMarkers)
                    {
                        if (m_Item.IsSelected && line.Resizer)
                        {
                            pen = m_pen_dot_bold;
                            pen_back = m_pen_back_solid_bold;
                        }
                        else
                        {
                            pen = m_pen_dot;
                            pen_back = m_pen_back_solid;
                        }
                    }
                    else if (m_Item.IsSelected)
                    {
                        pen = m_pen_dot;
                        pen_back = m_pen_back_solid;
                    }

                    if (pen != null)
                    {
                        System.Drawing.Point begin = ZoomPoint(line.Begin, dZoom);
                        System.Drawing.Point end = ZoomPoint(line.End, dZoom);

                        g.DrawLine(pen_back, begin, end);
                        g.DrawLine(pen, begin, end);
                    }
                }
            }

            {
                if (m_Item.IsSelected)
                {
                    for (int nHandler = 0; nHandler < GetHandlersCount(); ++nHandler) 
                    {
                        System.Drawing.Point pt = GetHandlerPos(nHandler);
                        pt = ZoomPoint(pt, dZoom);

                        System.Drawing.Rectangle rc = new System.Drawing.Rectangle(
                            pt.X - nHandlerRadius_,
                            pt.Y - nHandlerRadius_ ,
                            nHandlerRadius_ * 2,
                            nHandlerRadius_ * 2 );
                        // Each handle is a black square with a white square drawn one pixel inside
                        // it.
                        g.DrawRectangle(m_pen_solid, rc);
                        rc.Inflate(-1, -1);
                        g.DrawRectangle(m_pen_back_solid, rc);
                    }	
                }
            }
        }

        /// <summary>
        /// Draws one dotted outline with the same white-then-black pens as Draw, but applies no
        /// zoom to the points.
        /// </summary>
        public static void DrawSelectLine(
            System.Drawing.Graphics g, 
            System.Drawing.Point ptBegin,
            System.Drawing.Point ptEnd)
        {
            g.DrawLine(m_pen_back_solid, ptBegin, ptEnd);
            g.DrawLine(m_pen_dot, ptBegin, ptEnd);
        }

	    /// <summary>
	    /// While something is captured, converts the screen offset from the press point to document
	    /// units, e.g. a 30-pixel move at zoom 2 gives 15. Without a capture, a selected item only
	    /// updates the cursor, and only while no button is down. Returns whether this frame
	    /// consumed the event.
	    /// </summary>
	    public virtual bool OnMouseMove(
            System.Windows.Forms.MouseEventArgs e,
            float dZoom)
        {
            bool bHandled = false;

            Common.ViewStatusType viewStatus = m_Item.View.Status;
		
		    if( m_nCapturedHandler != nNullHandler_ )
		    {
			    System.Drawing.Size sizeMove = new System.Drawing.Size(
				    (int)((e.X - m_ptCapturedPos.X) / dZoom),
				    (int)((e.Y - m_ptCapturedPos.Y) / dZoom) );

                if (m_nCapturedHandler == nDragMovingHandler_)
                { 
                    // With Shift held, the drag keeps only the larger axis: (12, -5) becomes (12,
                    // 0), and on a tie the width is zeroed.
                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0)
                    {
                        if (Math.Abs(sizeMove.Width) > Math.Abs(sizeMove.Height))
                        {
                            sizeMove.Height = 0;
                        }
                        else
                        {
                            sizeMove.Width = 0;
                        }
                    }
				    // Every selected item moves by the same offset, not just this one; true marks
				    // the move as coming from the mouse.
				    foreach (SelectItem item in SelectionManager.GetEnumeration())
					    item.OnDragPositionMove(sizeMove, true);
                }
                else if (viewStatus != Common.ViewStatusType.Move)
				    OnHandlerMove(m_nCapturedHandler, sizeMove, true);		

			    bHandled = true;
		    }
		    else if( m_Item.IsSelected && !m_bMouseIsDown )
		    {
                bHandled = UpdateCursor(e.X, e.Y, dZoom);
		    }
            return bHandled;
	    }

        /// <summary>
        /// In Move status, the view's status cursor is shown inside the selection area. Otherwise
        /// the cursor of the first handle under the point is used, and the default cursor
        /// everywhere else. The view's cursor is assigned only when it differs.
        /// </summary>
        private bool UpdateCursor(int x, int y, float dZoom)
        {
            bool bHandled = false;
            System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursors.Default;
            Common.ViewStatusType viewStatus = m_Item.View.Status;

            if (viewStatus == Common.ViewStatusType.Move)
            {
                if (m_Item.IsSelected && IsCursorInSelectionArea(x, y, dZoom))
                {
                    cursor = m_Item.View.StatusCursor;
                    
                    bHandled = true;
                }
            }
            else
            {
                for (int nHandler = 0; nHandler < GetHandlersCount(); ++nHandler)
                {
                    if (IsMouseOverHandler(x, y, nHandler, dZoom))
                    {
                        cursor = GetHandlerCursor(nHandler);
                        bHandled = true;
                        break;
                    }
                }
            }
            if (m_Item.View.Cursor != cursor)
            {
                m_Item.View.Cursor = cursor;
            }

            return bHandled;
        }

	    /// <summary>
	    /// Clears the shared mouse-down flag and ends any handle or drag capture held by this
	    /// frame.
	    /// </summary>
	    public virtual bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            m_bMouseIsDown = false;

            bool bHandled = false;
		
		    if( m_nCapturedHandler != nNullHandler_ )
		    {
			    m_nCapturedHandler = nNullHandler_;
                m_CapturedItem = null;
			    bHandled = true;
		    }	
		
		    return bHandled;
        }

	    /// <summary>
	    /// With bFrameCheck true, only the handles of a selected item are tested; with false, only
	    /// the selection area is. A hit in the area in Normal status asks SelectionManager to add
	    /// the item, and only an OK result starts a drag of all selected items. In Move status, a
	    /// click on an unselected item is left unhandled, and a click on a selected one is consumed
	    /// without starting a drag.
	    /// </summary>
	    public virtual bool OnMouseDown(
            System.Windows.Forms.MouseEventArgs e,
            float dZoom,
            bool bFrameCheck)
        {
            m_bMouseIsDown = true;

            bool bHandled = false;
		
		    if( bFrameCheck && m_Item.IsSelected )
		    {
			    for( int nHandler = 0; nHandler < GetHandlersCount(); ++nHandler )
			    {
				    if( IsMouseOverHandler( e.X, e.Y, nHandler, dZoom ) )
				    {
					    m_nCapturedHandler = nHandler;
                        m_CapturedItem = m_Item;
					    OnHandlerCapture( nHandler );

					    bHandled = true;
					    break;
				    }
			    }
		    }
		
            if (!bHandled && !bFrameCheck && IsCursorInSelectionArea(e, dZoom))
            {
                SelectionManager.CommandResult cmd = SelectionManager.CommandResult.None;

                bool bDragOnly = false;

                Common.ViewStatusType viewStatus = m_Item.View.Status;

                if (viewStatus == Common.ViewStatusType.Normal)
                {
                    cmd = SelectionManager.AddSelectedItem(m_Item, false);
                }
                else if (viewStatus == Common.ViewStatusType.Move && !m_Item.IsSelected)
                {
                    bDragOnly = true;
                }
                    
                if (!bDragOnly)
                {
                    if (cmd == SelectionManager.CommandResult.OK)
                    {
                        m_nCapturedHandler = nDragMovingHandler_;
                        m_CapturedItem = m_Item;
                        foreach (SelectItem item in SelectionManager.GetEnumeration())
                        {
                            item.OnDragPositionCapture();
                        }
                    }
                    if (cmd == SelectionManager.CommandResult.OK)
                    {
                        m_Item.View.ChangedRegion.AddRect(System.Drawing.Rectangle.Empty);
                    }
                    bHandled = true;
                }
            }

            // The press position is recorded whenever a capture is active after this press, and it
            // becomes the origin for OnMouseMove offsets.
            if (m_nCapturedHandler != nNullHandler_)
            {
                m_ptCapturedPos.X = e.X;
                m_ptCapturedPos.Y = e.Y;
            }

            return bHandled;
        }

        /// <summary>
        /// Escape during a capture cancels it: a drag tells every selected item to cancel, and a
        /// handle capture calls OnHandlerCancel. Then the cursor is refreshed and all capture
        /// state, including the mouse-down flag, is cleared. Without a capture, arrow keys nudge a
        /// selected item while no button is down.
        /// </summary>
        public virtual bool OnKeyDown (System.Windows.Forms.KeyEventArgs e)
        {
            bool bHandled = false;

            if (m_nCapturedHandler != nNullHandler_ && e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                if (m_nCapturedHandler == nDragMovingHandler_)
                {
                    foreach (SelectItem item in SelectionManager.GetEnumeration())
                        item.OnDragPositionCancel();

                    bHandled = true;
                }
                else if (m_nCapturedHandler != nNullHandler_)
                {
                    OnHandlerCancel(m_nCapturedHandler);
                    bHandled = true;
                }
                {	
                    // The captured item is static, so the view and zoom used are those of the item
                    // that started the capture.
                    System.Drawing.Point pt = m_CapturedItem.View.PointToClient(System.Windows.Forms.Cursor.Position);
                    UpdateCursor(pt.X, pt.Y, m_CapturedItem.View.Zoom);
                    
                    m_nCapturedHandler = nNullHandler_;
                    m_CapturedItem = null;
                    m_bMouseIsDown = false;
                    bHandled = true;
                }
            }
            else if (m_Item.IsSelected && !m_bMouseIsDown)
            {
                System.Drawing.Size sizeMove = new System.Drawing.Size();
                float dZoom = m_Item.View.Zoom;
                // Zoom is capped at 1, so a nudge is at least one document unit. At zoom 0.5, Left
                // gives -1 / 0.5 = -2; at zoom 3, the cap gives -1.
                if (dZoom > 1.0f) dZoom = 1.0f;
                if (e.KeyCode == System.Windows.Forms.Keys.Left)
                {
                    sizeMove.Width = (int)(-1.0f / dZoom);
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Up)
                {
                    sizeMove.Height = (int)(-1.0f / dZoom);
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    sizeMove.Width = (int)(1.0f / dZoom);
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Down)
                {
                    sizeMove.Height = (int)(1.0f / dZoom);
                }
                // Other keys leave the size empty and go unhandled.
                if (!sizeMove.IsEmpty)
                {
                    int nHandler = nNullHandler_;
                    Common.ViewStatusType viewStatus = m_Item.View.Status;
                    if (viewStatus == Common.ViewStatusType.Move)
                    {
                        nHandler = nDragMovingHandler_;
                    }
                    else
                    {
                        // The subclass maps the key to a handle, to the drag marker, or to -1 to
                        // ignore it.
                        nHandler = GetKeyProcessHandler(e.KeyCode);
                    }
                    if (nHandler == nDragMovingHandler_)
                    {
                        // Keyboard drags go to the document's selected root items, whereas mouse
                        // drags go to SelectionManager's enumeration; false marks the move as not
                        // coming from the mouse.
                        System.Collections.ArrayList array = Document.ActiveDocument.GetSelectedRootItems();
                        foreach (SelectItem item in array)
                            item.OnDragPositionMove(sizeMove, false);

                        bHandled = true;
                    }
                    else if (nHandler != nNullHandler_)
                    {
                        OnHandlerMove(nHandler, sizeMove, false);
                        bHandled = true;
                    }
                }
            }
            return bHandled;
        }

	    /// <summary>
	    /// Hit-tests the same square that Draw paints. Rectangle.Contains excludes the right and
	    /// bottom edges, so x from pt.X - 3 through pt.X + 2 counts.
	    /// </summary>
	    private bool IsMouseOverHandler( int x, int y, int nHandler, float dZoom )
	    {
		    System.Drawing.Point pt = GetHandlerPos( nHandler );
		    pt = ZoomPoint( pt, dZoom );
		    
		    System.Drawing.Rectangle rc = new System.Drawing.Rectangle(
			    pt.X - nHandlerRadius_,
			    pt.Y - nHandlerRadius_ ,
			    nHandlerRadius_ * 2,
			    nHandlerRadius_ * 2 );

		    return rc.Contains( x, y );
	    }

        public bool IsCursorInSelectionArea(System.Windows.Forms.MouseEventArgs e, float dZoom)
        {
            return IsCursorInSelectionArea(e.X, e.Y, dZoom);
        }

        /// <summary>
        /// Zooms the top-left and bottom-right corners separately, rebuilds the rectangle from
        /// them, and then tests the screen point against it.
        /// </summary>
        public bool IsCursorInSelectionArea(int x, int y, float dZoom)
        {
            System.Drawing.Rectangle rc = GetSelectionArea();
            System.Drawing.Point ptTopLeft = new System.Drawing.Point(rc.Left, rc.Top);
            System.Drawing.Point ptBottomRight = new System.Drawing.Point(rc.Right, rc.Bottom);

            ptTopLeft = ZoomPoint(ptTopLeft, dZoom);
            ptBottomRight = ZoomPoint(ptBottomRight, dZoom);

            rc.X = ptTopLeft.X;
            rc.Y = ptTopLeft.Y;
            rc.Width = ptBottomRight.X - ptTopLeft.X;
            rc.Height = ptBottomRight.Y - ptTopLeft.Y;

            return rc.Contains(x, y);
        }

        /// <summary>
        /// One outline segment in document coordinates; Resizer lines are drawn bold when markers
        /// are shown and the item is selected.
        /// </summary>
        public struct Line
        {
            public System.Drawing.Point Begin;
            public System.Drawing.Point End;
            public bool Resizer;
        };

        /// <summary>
        /// Grows a document rectangle by the handle radius plus one pixel, converted to document
        /// units, so it also covers the handle squares that stick out past the frame. At zoom 2
        /// that is (3 + 1) / 2 = 2 on each side.
        /// </summary>
        public System.Drawing.Rectangle InflateToSelectFrameClip(
            System.Drawing.Rectangle rc)
        {
            float dZoom = m_Item.View.Zoom;
            rc.Inflate(
                (int)((nHandlerRadius_ + 1) / dZoom),
                (int)((nHandlerRadius_ + 1) / dZoom));
            return rc;
        }

        private static System.Drawing.Pen m_pen_dot;
        private static System.Drawing.Pen m_pen_back_solid;
        private static System.Drawing.Pen m_pen_dot_bold;
        private static System.Drawing.Pen m_pen_back_solid_bold;
        private static System.Drawing.Pen m_pen_solid;
        /// <summary>
        /// The item whose frame holds the current capture, shared by all frames; null when nothing
        /// is captured.
        /// </summary>
        private static SelectItem m_CapturedItem = null;
        public static SelectItem CapturedItem
        {
            get
            {
                return m_CapturedItem;
            }
        }
    }
}
