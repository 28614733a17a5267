/*
 * Adapts the whole Document to the selection-item model so the generic frame code can resize it.
 * Rect turns the document's ViewSize into a zoomed rectangle padded by one handler radius on every
 * side, and its setter turns a rectangle back into ViewSize and marks the document changed. The
 * item always reports itself selected and draws nothing; only its Document_SelectFrame is visible.
 */
namespace CalendarVisualDesigner
{
	using System.Drawing;
	using static CalendarVisualDesigner.Common;

	/// <summary>
	/// Summary description for Document_SelectFrame.
	/// </summary>
	public class Document_SelectItemProxy : SelectItem
	{
		private Document m_doc;
		
		public Document_SelectItemProxy(Document _doc)
		{
			// The document is set before the frame is created, because Rect, which the frame
			// reads, depends on it.
			m_doc = _doc;
			
			ReCreateSelectFrame();
		}
		
		protected override object CreateSelectFrame()
		{
			return new Document_SelectFrame(this);
		}
		
		protected override void InnerDraw(System.Drawing.Graphics g, System.Drawing.Graphics zoom_g)
		{
		}

		/// <summary>
		/// At zoom 1.5 a 200x100 view gives a rectangle at (-r,-r) of (int)(300 + 2r) by (int)(150
		/// + 2r).
		/// </summary>
		public override System.Drawing.Rectangle Rect
		{
			get
			{
				float dZoom = m_doc.View.Zoom;
				Rectangle rectViewSize = 
					new Rectangle(
						-SelectFrame.nHandlerRadius_, -SelectFrame.nHandlerRadius_, 
						(int)(m_doc.ViewSize.Width * dZoom + SelectFrame.nHandlerRadius_ * 2), 
						(int)(m_doc.ViewSize.Height * dZoom + SelectFrame.nHandlerRadius_ * 2));
				return rectViewSize;
			}
			set
			{
				float dZoom = m_doc.View.Zoom;
				// Only the size of value is used, and the division truncates: at zoom 2 a width of
				// 2r + 401 stores 200, and reading Rect then gives 2r + 400.
				m_doc.ViewSize = new Size(
					(int)((value.Size.Width - SelectFrame.nHandlerRadius_ * 2) / dZoom),
					(int)((value.Size.Height - SelectFrame.nHandlerRadius_ * 2) / dZoom));

				m_doc.IsChanged = true;
			}
		}

		public override void OnDragPositionCapture()
		{
		}

		public override void OnDragPositionMove(System.Drawing.Size sizeMove, bool bMouse)
		{
		}

		public override void OnDragPositionCancel()
		{
		}
		
		public override string SelectItemName
		{
			get
			{
				return "Document";
			}
		}

		public override IView View
		{
			get
			{
				return m_View;
			}
		}

		private DocumentView_SelectItemProxy m_View;
		/// <summary>
		/// Any IView other than DocumentView_SelectItemProxy makes this cast throw
		/// InvalidCastException.
		/// </summary>
		public void SetView(IView _view)
		{
			m_View = (DocumentView_SelectItemProxy)_view;
		}

		public Document Document
		{
			get
			{
				return m_doc;
			}
		}

		public override bool IsSelected
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public delegate void DocumentSizeIsChangedEventHandler();

		public event DocumentSizeIsChangedEventHandler DocumentSizeIsChanged;
		
		public void DoDocumentSizeIsChanged()
		{
			// The check skips the call when no handler is subscribed.
			if (DocumentSizeIsChanged != null)
				DocumentSizeIsChanged();
		}
	}
}
