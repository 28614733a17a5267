using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Base class for a cell
	/// </summary>
	public abstract class Cell: SelectItem, ISidePropertiesKeeper, IChild
	{	
		/// <summary>
		/// Reveives a reference value of the cell's parent interface
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[Browsable(false)]
		public IParent Parent
		{
			get {return m_Parent;}
		}
		private IParent m_Parent;
		
		/// <summary>
		/// Rectangle of the cell that relative to cartridge rectangle 
		/// (must not be serialized)
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[Browsable(false)]
		public override System.Drawing.Rectangle Rect
		{
			get 
			{
				// The rectangle is always asked of the parent, so it fails if used before
				// InitInstance sets the parent.
				return Parent.GetChildItemRect(this);
			} // of Position
			// The setter is empty because the position is owned by the parent layout.
			set {}
		} // of Rectangle

		/// <summary>
		/// Event occurs when need to reset face item measures
		/// </summary>
		public event ResetMeasuresEventHandler ResetMeasures;

		/// <summary>
		/// Causes to reset of the cell measures
		/// </summary>
		public void DoResetMeasures()
		{
			// The flag is set before the event so handlers already see the cell as needing
			// recalculation.
			m_bNeedRecalculateMeasures = true;

			if(this.ResetMeasures != null)
				ResetMeasures();
		}//public void DoResetMeasures()

		private bool m_bNeedRecalculateMeasures = true;

		/// <summary>
		/// Is cell needed to recalculate own measures
		/// </summary>
		[Browsable(false)]
		public bool NeedRecalculateMeasures
		{
			get {return m_bNeedRecalculateMeasures;}
		}

		/// <summary>
		/// Recalculates measures
		/// </summary>
		/// <param name="g">Graphics to measure</param>
		/// <param name="cellSource">Cell that could generate this change</param>
		/// <remarks>
		/// This method calls in response of external event -
		/// cell measures are changed and need to be recalculated
		/// </remarks>
		public virtual void RecalculateMeasures(System.Drawing.Graphics g, Cell cellSource) 
		{
			// Only a real Graphics clears the flag; a null call leaves the cell marked for
			// recalculation.
			if(g != null)
				m_bNeedRecalculateMeasures = false;
		}

		/// <summary>
		/// Receives minimal possible cell size
		/// </summary>
		/// <param name="g">Graphics to measure</param>
		/// <returns>Minimal size</returns>
		public abstract System.Drawing.Size GetMinSize(System.Drawing.Graphics g);

		/// <summary>
		/// Message on cell handling
		/// </summary>
		/// <param name="side">Cell's side that ask fields</param>
		/// <param name="sideParam">Flag of does margins or fields is asked</param>
		/// <param name="value">Value to process</param>
		/// <returns>Modified value</returns>
		public abstract object OnSideParamChanged(
				Common.SideType side,
				Common.SideParamTypes sideParam,
				object value,
				Cell cellSource);

		/// <summary>
		/// Getting minimal fields
		/// </summary>
		/// <returns>Minimal fields</returns>
		public abstract Common.Fields GetMinFields();

		/// <summary>
		/// Receives item's rectangle
		/// </summary>
		/// <param name="childItem">child item</param>
		/// <returns>item's rectangle</returns>
		public abstract System.Drawing.Rectangle GetChildItemRect(object childItem);

		#region Children
		/// <summary>
		/// Receives list of item's children
		/// </summary>
		[XmlIgnore]
		public abstract IChild[] Children {get;}
		#endregion //Children

		#region IChild members
		/// <summary>
		/// Initializes an object with reference arguments
		/// </summary>
		/// <param name="_view">view form</param>
		/// <param name="parent">parent interface</param>
		public virtual void InitInstance(IView _view, ISidePropertiesKeeper parent)
		{
			//save reference value of formatter
			m_Parent = parent;

			// The parent is stored first so base initialisation and later layout calls can reach
			// it.
			base.InitInstance(_view);
		}//public virtual void InitInstance(...)
		#endregion // of IChild members

		/// <summary>
		/// Constructor
		/// </summary>
		public Cell() {}

		/// <summary>
		/// Drags item position on delta of a mouse position
		/// </summary>
		/// <param name="sizeMove">delta size</param>
		/// <remarks>
		/// Also pushes the cartridge's final rectangle as 
		/// it may be changed to move face
		/// </remarks>
		public override void OnDragPositionMove(System.Drawing.Size sizeMove, bool bMouse)
		{
			//if parent is SelectItem
			if(Parent is SelectItem)
			{
				// Dragging a cell moves its parent, since the cell itself has no position of its
				// own.
				SelectItem si = (SelectItem)Parent;

				//if it is mouse movement, or parent isn't selected
				if(bMouse || si.IsSelected == false)
					si.OnDragPositionMove(sizeMove, bMouse);
			}//if(Parent is SelectItem)
		}

		/// <summary>
		/// Cancels the position moving
		/// </summary>
		public override void OnDragPositionCancel()
		{
			//if parent is SelectItem
			if(Parent is SelectItem)
			{
				SelectItem si = (SelectItem)Parent;

				si.OnDragPositionCancel();
			}//if(Parent is SelectItem)
		}

		/// <summary>
		/// Captures last position of the item to provide the 
		/// opportunity of OnDragPositionMove() method realization
		/// </summary>
		/// <remarks>
		/// Calls when user starts manual dragging
		/// </remarks>
		public override void OnDragPositionCapture()
		{
			//if parent is SelectItem
			if(Parent is SelectItem)
			{
				SelectItem si = (SelectItem)Parent;

				//parent
				si.OnDragPositionCapture();
			}//if(Parent is SelectItem)
		}
	}//public class Cell: SelectItem
}//namespace CalendarVisualDesigner
