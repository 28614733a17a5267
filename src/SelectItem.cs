/*
 * Base for items placed in the designer view. InitInstance stores the view, creates the selection
 * frame once and marks the item initialized; drawing, mouse and key handling and the IsSelected
 * setter all use the view and frame, so it must run first. Change notices travel upward:
 * DoSelectItemPropertyChanged raises its event, then OnChildChanged hands the source item to each
 * IChild parent in turn.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace CalendarVisualDesigner
{
	public abstract class SelectItem
	{
		public delegate void SelectItemPropertyChangedEventHandler();
		public delegate void IsSelectedChangedEventHandler();
		public delegate void SelectItemNameChangedEventHandler();
		private SelectItemPropertyChangedEventHandler evSelectItemPropertyChanged;
		private IsSelectedChangedEventHandler evIsSelectedChanged;
		private SelectItemNameChangedEventHandler evSelectItemNameChanged;

		#region Selection
		/// <summary>
		/// Created from CreateSelectFrame by ReCreateSelectFrame; later calls keep the existing
		/// frame.
		/// </summary>
		private SelectFrame m_SelectFrame;
		private bool m_bSelected;

		#endregion

		private IView m_View;
		private bool m_bInitialized=false;

		public virtual void InitInstance(IView _view)
		{
			m_View=_view;
			ReCreateSelectFrame();
			// Set last, so code that checks IsInitialized, such as the clamping in
			// Label.SetMargins, treats the item as ready only once the frame exists.
			IsInitialized=true;
		}



		public virtual void Draw(Graphics g,Graphics zoom_g)
		{
			InnerDraw(g,zoom_g);
			if(zoom_g!=null)
				GetSelectFrame().Draw(zoom_g,View.Zoom);
		}
		protected abstract void InnerDraw(Graphics g,Graphics zoom_g);

		protected virtual object CreateSelectFrame()
		{
			return null;
		}
		public void ReCreateSelectFrame()
		{
			if(m_SelectFrame==null)
				m_SelectFrame=(SelectFrame)CreateSelectFrame();
		}
		protected SelectFrame GetSelectFrame()
		{
			return m_SelectFrame;
		}

		public virtual bool OnMouseMove(MouseEventArgs e)
		{
			// Mouse and key handling is delegated to the frame along with View.Zoom, and its
			// result is returned unchanged.
			bool b=GetSelectFrame().OnMouseMove(e,View.Zoom);
			return b;
		}
		//*********
		public virtual bool OnMouseUp(MouseEventArgs e)
		{
			bool b=GetSelectFrame().OnMouseUp(e);
			return b;
		}
		//*********
		public virtual bool OnMouseDown(MouseEventArgs e, bool bFrameCheck)
		{
			bool b=GetSelectFrame().OnMouseDown(e,View.Zoom,bFrameCheck);
			return b;
		}
		//*********
		public virtual bool OnKeyDown(KeyEventArgs e)
		{
			bool b=GetSelectFrame().OnKeyDown(e);
			return b;
		}

		[XmlIgnore]
		[Browsable(false)]
		public virtual bool IsSelected
		{
			get{return m_bSelected;}
			set
			{
				// Invalidates Rect inflated to the frame's clip and raises IsSelectedChanged on
				// every set, even when the value is unchanged.
				m_bSelected=value;
				View.ChangedRegion.AddRect(GetSelectFrame().InflateToSelectFrameClip(Rect));
				if(evIsSelectedChanged!=null) evIsSelectedChanged();
			}
		}

		[Browsable(false)]
		public virtual bool CanBeRemoved
		{
			get{return false;}
		}

		public override string ToString()
		{
			return SelectItemName;
		}
		[XmlIgnore]
		[Browsable(false)]
		public virtual IView View
		{
			get{return m_View;}
		}

		[XmlIgnore]
		[Browsable(false)]
		protected bool IsInitialized
		{
			get{return m_bInitialized;}
			set{m_bInitialized=value;}
		}

		[XmlIgnore]
		[DisplayName("Bounds")]
		abstract public Rectangle Rect {get; set;}
		[ReadOnly(true)]
		abstract public string SelectItemName {get;}

		abstract public void OnDragPositionCapture();
		abstract public void OnDragPositionMove(Size sizeMove,bool bMouse);
		abstract public void OnDragPositionCancel();


		protected virtual void OnChildChanged(SelectItem source)
		{
			// Forwards up the IChild chain: each initialized child passes the original source to
			// its parent, which must be a SelectItem; the walk stops at an uninitialized item, a
			// null parent or an item that is not IChild.
			if(IsInitialized && this is IChild)
			{
				IParent parent=((IChild)this).Parent;
				if(parent!=null)
					((SelectItem)parent).OnChildChanged(source);
			}
		}

		public void DoSelectItemPropertyChanged()
		{
			// Subscribers hear about the change before it is sent up to the parents.
			if(evSelectItemPropertyChanged!=null) evSelectItemPropertyChanged();
			DoItemChanged();
		}

		public void DoItemChanged()
		{
			OnChildChanged(this);
		}

		protected void DoSelectItemNameChanged()
		{
			if(evSelectItemNameChanged!=null) evSelectItemNameChanged();
		}

		public event SelectItemPropertyChangedEventHandler SelectItemPropertyChanged
		{
			// Synchronized accessors lock the instance while the handler list changes.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{evSelectItemPropertyChanged+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove    {evSelectItemPropertyChanged-=value;}
		}

		public event IsSelectedChangedEventHandler IsSelectedChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{evIsSelectedChanged+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove    {evIsSelectedChanged-=value;}
		}

		public event SelectItemNameChangedEventHandler SelectItemNameChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{evSelectItemNameChanged+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove    {evSelectItemNameChanged-=value;}
		}


	}
}
