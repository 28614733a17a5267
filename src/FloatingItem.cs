/*
 * Abstract base for items placed freely in the view by a rectangle. Writing Rect after
 * initialization keeps the rectangle at least as large as GetMinSize and keeps the right or bottom
 * edge in place when only the opposite edge moves. It also adds the old and new frame areas to the
 * view's changed region so both get repainted. Drag support stores the rectangle at capture time
 * and measures mouse moves and cancels from it. A flag and the ResetMeasures event tell subclasses
 * when their measures must be recalculated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static CalendarVisualDesigner.Common;
using System.Xml.Serialization;


namespace CalendarVisualDesigner
{
	public abstract class FloatingItem : SelectItem, IParent
	{
		/// <summary>
		/// Starts true so the first draw recalculates measures. It is set again by DoResetMinSize
		/// and cleared only by RecalculateMeasures when it gets a non-null Graphics.
		/// </summary>
		bool m_bNeedRecalculateMeasures = true;

		public FloatingItem()
		{
		}

		public override void InitInstance(IView _view)
		{
			base.InitInstance (_view);
		}

		#region Abstract members and properties

		public abstract Size GetMinSize(System.Drawing.Graphics g);

		[XmlIgnore]
		public abstract IChild[] Children
		{
			get;
		}

		#endregion

		#region Deviation section

		private Rectangle m_Rect;
		
		[XmlIgnore]
		public override Rectangle Rect 
		{
			get
			{
				return InnerRect; 
			}
			set
			{
				Rectangle rc;
				Rectangle rcOld = InnerRect; 
				// Before initialization the value is stored exactly as given, with no minimum
				// clamp and no repaint.
				if (IsInitialized)
				{
					Rectangle rcOldIn = rcOld;
					Size sizeMin;
					// The minimum size is asked for with no Graphics.
					sizeMin = GetMinSize(null);
					rc = new Rectangle(rcOldIn.X,rcOldIn.Y,rcOldIn.Width,rcOldIn.Height);
					rc.Width = Math.Max(value.Width,sizeMin.Width);
					rc.Height = Math.Max(value.Height,sizeMin.Height);
					bool bFrameChanged = false;
					if (rcOldIn.Right == value.Right && rcOldIn.Left != value.Left)
					{
						// This branch covers a drag of the left edge: the right edge is pinned.
						// Example: old X=100, W=50 (right edge 150), new value X=120, W=30,
						// minimum width 40. Width becomes 40 and X becomes 100-(40-50)=110, so the
						// right edge stays at 150.
						rc.X -= rc.Width - rcOldIn.Width;
						bFrameChanged = true;
					}
					if (rcOldIn.Bottom == value.Bottom && rcOldIn.Top != value.Top)
					{
						rc.Y -= rc.Height - rcOldIn.Height;
						bFrameChanged = true;
					}
					// If neither edge was pinned the whole rectangle moved, so its position comes
					// from value. If an edge was pinned, the other axis keeps its old position.
					if (!bFrameChanged)
					{
						rc.X = value.X;
						rc.Y = value.Y;
					}
					AddInvalidateRectChanging(rcOld,rc);
				}
				else
				{
					rc = value;
				}
				// InnerRect is written only when the rectangle really changed.
				if (!rc.Equals(rcOld))
				{
					InnerRect = rc;
				}
			}
		}


		[Browsable(false)]
		public Point Location
		{
			get
			{
				return Rect.Location;
			}
			set
			{
				Rectangle rc = Rect;
				rc.Location = value;
				Rect = rc;
			}
		}

		/// <summary>
		/// Both rectangles are first widened to the selection frame's clip so the frame and its
		/// handles are repainted too. Nothing is added when the rectangles are equal.
		/// </summary>
		protected void AddInvalidateRectChanging(Rectangle rcOld, Rectangle rcNew)
		{
			if (
				rcNew.X != rcOld.X ||
				rcNew.Y != rcOld.Y ||
				rcNew.Width != rcOld.Width ||
				rcNew.Height != rcOld.Height
				)
			{
				rcOld = GetSelectFrame().InflateToSelectFrameClip(rcOld);
				rcNew = GetSelectFrame().InflateToSelectFrameClip(rcNew);
				View.ChangedRegion.AddRect(rcNew);
				View.ChangedRegion.AddRect(rcOld);
			}
		}

		/// <summary>
		/// Raw storage behind Rect. Writing it directly skips the minimum-size clamp and the
		/// repaint bookkeeping that the Rect setter does.
		/// </summary>
		protected virtual Rectangle InnerRect
		{
			get
			{
				return m_Rect;
			}
			set
			{
				if (!m_Rect.Equals(value))
				{
					m_Rect = value;
				}
			}
		}
		#endregion

		#region Measures Region


		private ResetMeasuresEventHandler evResetMeasures;
		public virtual Rectangle GetChildItemRect(Object childItem)
		{
			return Rect;
		}
		public void DoResetMeasures()
		{
			DoResetMinSize();
		}

		/// <summary>
		/// Marks the measures stale and notifies subscribers, for example a parent that must lay
		/// itself out again.
		/// </summary>
		public void DoResetMinSize()
		{
			m_bNeedRecalculateMeasures = true;
			if (evResetMeasures !=null)
				evResetMeasures();
		}
		[Browsable(false)]
		public bool NeedRecalculateMeasures
		{
			get
			{
				return m_bNeedRecalculateMeasures;
			}
		}

		/// <summary>
		/// Without a Graphics nothing can be measured, so the item stays marked for recalculation.
		/// </summary>
		public virtual void RecalculateMeasures(Graphics g, Cell cellSource)
		{
			if (g != null)
			{
				m_bNeedRecalculateMeasures = false;
			}
		}
		#endregion

		protected override object CreateSelectFrame()
		{
			return new FloatingItemSelectFrame(this);
		}
		#region Drag Region
		protected Rectangle m_DragCapturedRect;
		/// <summary>
		/// For a mouse drag, sizeMove is the total offset since OnDragPositionCapture, applied to
		/// the captured rectangle. Otherwise it is a step applied to the current one, such as a key
		/// press. A mouse drag therefore needs a capture first.
		/// </summary>
		public override void OnDragPositionMove(Size sizeMove, bool bMouse)
		{
			Rectangle rc;
			if (bMouse)
				rc = m_DragCapturedRect;
			else
				rc = Rect;
			rc.Offset(sizeMove.Width, sizeMove.Height);
			Rect = rc;
			DoSelectItemPropertyChanged();
		}

		/// <summary>
		/// Restores the rectangle saved at capture and reports the property change.
		/// </summary>
		public override void OnDragPositionCancel()
		{
			Rect = m_DragCapturedRect;
			DoSelectItemPropertyChanged();
		}

		public override void OnDragPositionCapture()
		{
			m_DragCapturedRect = Rect;
		}

		#endregion

		#region ResetMeasures Event

		/// <summary>
		/// Adding and removing handlers take a lock on this object.
		/// </summary>
		public event ResetMeasuresEventHandler ResetMeasures
		{
			add{lock(this){evResetMeasures+=value;}}
			remove{lock(this){evResetMeasures-=value;}}
		}
		#endregion
	}
}
