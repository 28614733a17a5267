/*
 * A floating item with exactly one child Label, created through CreateLabel during InitInstance.
 * The item's minimum size is the label's minimum size. When the label resets its minimum size, the
 * item's measures are reset as well. Mouse events go to the label first and fall back to the base
 * item; key events go the other way.
 */
using System.Drawing;
using System.Windows.Forms;
using static CalendarVisualDesigner.Common;
using System.Xml.Serialization;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	public abstract class FloatingLabel : FloatingItem
	{
		public FloatingLabel()
		{
		}
		public override void InitInstance(IView _view)
		{
			base.InitInstance (_view);
			// The label must exist before it can be initialized, so this call comes first.
			ReCreateLabel();
			this.Label.InitInstance(_view,this);
		}

		protected override void InnerDraw(Graphics g, Graphics zoom_g)
		{
			// Stale measures are recalculated with the zoomed Graphics. The label is drawn only if
			// its rectangle touches the view's changed region.
			if (NeedRecalculateMeasures)
				RecalculateMeasures(zoom_g, null);
			if (View.ChangedRegion.IntersectWith(GetChildItemRect(this.m_Label), g))
			{
				m_Label.Draw(g,zoom_g);
			}
		}

		/// <summary>
		/// CreateLabel runs only when there is no label yet. The reset subscription is added for
		/// whatever label exists after that. If CreateLabel returns null, there is no label and no
		/// subscription.
		/// </summary>
		public void ReCreateLabel()
		{
			if (m_Label == null)
				m_Label = CreateLabel();
			if (m_Label!=null)
			{
				m_Label.ResetMinSize +=new Label.ResetMinSizeEventHandler(DoResetMeasures);
			}
		}
		protected abstract Label CreateLabel();
		public override Size GetMinSize(System.Drawing.Graphics g)
		{
			// With no label the minimum size is zero, so no clamp applies.
			Size size = new Size(0,0);
			if (m_Label != null)
				size = m_Label.GetMinSize(g);
			return size;
		}

		private Label m_Label;
		[Browsable(false)]
		[XmlIgnore]
		public override IChild[] Children
		{
			get
			{
				// Always a one-element array. Its element is null when no label has been created.
				IChild[] children = new IChild[1];
				children[0] = m_Label;
				return children;
			}
		}

		#region Mouse & Keys Handlers

		public override bool OnMouseMove(MouseEventArgs e)
		{
			bool ret = m_Label.OnMouseMove(e);
			if (!ret)
				ret = base.OnMouseMove(e);
			return ret;
		}

		public override bool OnMouseUp(MouseEventArgs e)
		{
			bool ret = m_Label.OnMouseUp(e);
			if (!ret)
				ret = base.OnMouseUp(e);
			return ret;
		}


		public override bool OnMouseDown(MouseEventArgs e, bool bFrameCheck)
		{
			bool ret = m_Label.OnMouseDown(e,bFrameCheck);
			if (!ret)
				ret = base.OnMouseDown(e,bFrameCheck);
			return ret;
		}

		public override bool OnKeyDown(KeyEventArgs e)
		{
			// Keys go to the base item first, for example for moving the item, and reach the label
			// only if the base did not handle them.
			bool ret = base.OnKeyDown(e);
			if (!ret)
				ret = m_Label.OnKeyDown(e);
			return ret;
		}
		#endregion


		/// <summary>
		/// The rectangle only grows to fit the label's minimum size; it never shrinks. It is
		/// written to InnerRect directly, so there is no repaint bookkeeping here. The base call
		/// then clears the stale flag when g is not null.
		/// </summary>
		public override void RecalculateMeasures(Graphics g, Cell cellSource)
		{
			Size size = m_Label.GetMinSize(g);
			Rectangle rc = Rect;
			if (rc.Width < size.Width)
				rc.Width = size.Width;
			if (rc.Height < size.Height)
				rc.Height = size.Height;
			InnerRect = rc;
			base.RecalculateMeasures(g, cellSource);
		}
		[Browsable(false)]
		public Label Label
		{
			get
			{
				return m_Label;
			}
			set
			{
				m_Label = value;
			}
		}

		[Browsable(false)]
		public virtual Size Size
		{
			get
			{
				return Rect.Size;
			}
			set
			{
				Rectangle rc = Rect;
				rc.Size = value;
				Rect = rc;
			}
		}

	}
}
