/*
 * Hosts the document's resize frame on a panel. It wraps a Document in a Document_SelectItemProxy,
 * sizes itself to the document's zoomed view size plus room for the frame handlers, and passes
 * painting, mouse and key input to the proxy, which drives a Document_SelectFrame. The document's
 * ResetViewSize event and its view's NewZoom event both lead back to OnResetViewSize, so the panel
 * follows size and zoom changes. AttachDocument must run before the panel paints or takes input,
 * because those handlers dereference the proxy without a null check. As an IView it reports fixed
 * values for zoom, markers, status and changed region.
 */
namespace CalendarVisualDesigner
{
	using System.Drawing;
	using System.Windows.Forms;
	using System;
	using static CalendarVisualDesigner.Common;

	/// <summary>
	/// Summary description for DocumentView_SelectItemProxy.
	/// </summary>
	public class DocumentView_SelectItemProxy : System.Windows.Forms.Panel, IView
	{
		/// <summary>
		/// Set by AttachDocument and replaced on each later call; null until the first attach.
		/// </summary>
		private Document_SelectItemProxy m_docSelItemProxy;


		public void AttachDocument(Document doc)
		{
			// detach document
			if (m_docSelItemProxy != null)
			{
				// Unhooks the previous document before it is replaced, so its size resets and its
				// view's zoom changes no longer reach this panel.
				m_docSelItemProxy.Document.ResetViewSize -= 
					new Document.ResetViewSizeEventHandler(OnResetViewSize);
				m_docSelItemProxy.Document.View.NewZoom -= 
					new DocumentView.NewZoomEventHandler(OnNewZoom);
			}

			// attach the document
			m_docSelItemProxy = new Document_SelectItemProxy(doc);

			// The proxy's View must point back at this panel; SetView casts it to this class.
			m_docSelItemProxy.SetView(this);
			
			m_docSelItemProxy.Document.ResetViewSize += 
				new Document.ResetViewSizeEventHandler(OnResetViewSize);
				
			// Subscribes through doc.View, the same object the detach branch reaches as
			// Document.View.
			doc.View.NewZoom += 
				new DocumentView.NewZoomEventHandler(OnNewZoom);
		
			// Sizes the panel at once, without waiting for the first resize or zoom event.
			OnResetViewSize();
			
			// Fired by Document_SelectFrame.OnHandlerMove after each drag or key step.
			m_docSelItemProxy.DocumentSizeIsChanged += 
				new Document_SelectItemProxy.DocumentSizeIsChangedEventHandler(OnDocumentSizeIsChanged);
		}
	
		/// <summary>
		/// Width and height are the view size times the view's zoom, plus one handler diameter and
		/// one pixel. For a 400 wide view at zoom 1.5 and handler radius r, the panel is (int)(600
		/// + 2r + 1) wide.
		/// </summary>
		private void OnResetViewSize()
		{
			this.Size = new System.Drawing.Size(
				(int)(m_docSelItemProxy.Document.ViewSize.Width * m_docSelItemProxy.Document.View.Zoom + SelectFrame.nHandlerRadius_ * 2+1),
				(int)(m_docSelItemProxy.Document.ViewSize.Height * m_docSelItemProxy.Document.View.Zoom + SelectFrame.nHandlerRadius_ * 2+1));
			
			this.Invalidate();
		}
		
		private void OnNewZoom(float dZoom)
		{
			// The new zoom is read again from the document's view, so the argument is not needed.
			OnResetViewSize();
		}
		
		/// <summary>
		/// Left empty so the whole client area is not erased; OnPaint fills only the handler
		/// strips.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs  e) 
		{
		}
		
		protected override void OnPaint(PaintEventArgs  e)
		{
			// set the drawing mode
			e.Graphics.PageUnit = GraphicsUnit.Pixel;
			
			// fill all with control color
			System.Drawing.SolidBrush brControl = 
				new System.Drawing.SolidBrush(SystemColors.Control);
			// Only the right and bottom strips from GetVisibleRegion get the control color.
			Region rgnVisible = GetVisibleRegion();
			e.Graphics.FillRegion(brControl, rgnVisible);
			rgnVisible.Dispose();
			brControl.Dispose();
			
			m_docSelItemProxy.Draw(e.Graphics, e.Graphics);
		}
		
		protected override void OnMouseDown(MouseEventArgs  e) 
		{
			// take the focus
			this.Focus();
  
			// true is passed as the frame-check flag for every click on this panel.
			m_docSelItemProxy.OnMouseDown(e, true);
		}
		
		protected override void OnMouseUp(MouseEventArgs  e)
		{
			m_docSelItemProxy.OnMouseUp(e);
		}
		
		protected override void OnMouseMove(MouseEventArgs  e)
		{
			m_docSelItemProxy.OnMouseMove(e);
		}
		
		protected override void OnKeyDown(KeyEventArgs  e)
		{
			m_docSelItemProxy.OnKeyDown(e);
		}

		/// <summary>
		/// This panel keeps no changed region: the getter gives null and writes are dropped.
		/// </summary>
		public ChangedRegionStorage ChangedRegion
		{
			get
			{
				return null;
			}
			set
			{
			}
			
		}
		
		/// <summary>
		/// The new modifier lets IView's Cursor map onto the control's own cursor.
		/// </summary>
		public new System.Windows.Forms.Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

		public System.Windows.Forms.Cursor StatusCursor
		{
			get
			{
				return System.Windows.Forms.Cursors.Default;
			}
		}

		public System.Drawing.Point PointToClient(System.Drawing.Point p)
		{
			return base.PointToClient(p);
		}

		public System.Drawing.Rectangle RectangleToClient(System.Drawing.Rectangle r)
		{
			return base.RectangleToClient(r);
		}
		
		public bool ShowMarkers
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		
		/// <summary>
		/// The panel's own zoom stays at 1; the document zoom is read from Document.View instead.
		/// </summary>
		public float Zoom
		{
			get
			{
				return 1;
			}
			set
			{
			}
		}
		
		public Document_SelectItemProxy Document_Proxy
		{
			get
			{
				return m_docSelItemProxy;
			}
		}

		/// <summary>
		/// Invalidates every child control after the frame resizes the document.
		/// </summary>
		public void OnDocumentSizeIsChanged()
		{
			foreach (Control control in this.Controls)
			{
				control.Invalidate();
			}
		}
		
		/// <summary>
		/// Builds an L-shaped region covering the right and bottom strips where the handlers sit.
		/// Each strip is 2r + 1 pixels thick; for a 607 pixel wide panel and radius 3, the right
		/// strip starts at x = 600.
		/// </summary>
		private Region GetVisibleRegion()
		{
			int nSelectAreaWidth = SelectFrame.nHandlerRadius_ * 2;
			
			System.Drawing.Rectangle rectRight = 
				new System.Drawing.Rectangle(
					Size.Width - nSelectAreaWidth - 1,
					0, nSelectAreaWidth + 1, Size.Height);
			
			System.Drawing.Rectangle rectBottom = 
				new System.Drawing.Rectangle(
					0,
					Size.Height - nSelectAreaWidth - 1,
					Size.Width, nSelectAreaWidth + 1);
					
			Region rgn = new Region(rectRight);
			rgn.Union(rectBottom);
			
			return rgn;
		}

		public ViewStatusType Status
		{
			get
			{
				return ViewStatusType.Unknown;
			}
			set
			{
			}
		}

        protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Messages with id 0x7 stop here and never reach the base handler.
			if (m.Msg == 0x7)
				return;
			
			base.WndProc(ref m);
		}
		
		protected override void OnMouseLeave(System.EventArgs e) 
		{
			((IView)this).Cursor = ((IView)this).StatusCursor;
		}
	}
}
