using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Base class for all labels
	/// </summary>
	public abstract class LabelCell:Cell
	{
		/// <summary>
		/// Reveives a reference value of the label
		/// </summary>
		[Browsable(false)]
		public Label Label
		{
			get {return m_Label;}
			set {m_Label = value;}
		}
		private Label m_Label;

		/// <summary>
		/// Constructor
		/// </summary>
		public LabelCell() {}

		/// <summary>
		/// Method Creates a new object m_Label must point to. 
		/// Must be overriden in derived classes
		/// </summary>
		/// <returns>New Label</returns>
		protected abstract Label CreateLabel();

		#region SideParams
		/// <summary>
		/// Receives a value of one side of margins (must be inline
		/// for efficiency reasons). (must not be serialized)
		/// </summary>
		[
		System.Xml.Serialization.XmlIgnore(),
		TypeConverter(typeof(FieldsConverter))
		]
		public Common.Fields Fields
		{
			get 
			{
				return GetFields();
			}
			set
			{
				SetFields(value, false);
			}
		}//public Common.Fields Fields
		#endregion // SideParams

		/// <summary>
		/// Receives a value of one side (kernel function)
		/// </summary>
		/// <param name="side">Side which to receive a value of</param>
		/// <returns>Value of needed side</returns>
		public abstract int GetInnerFields(Common.SideType side);

		/// <summary>
		/// Sets a value of one side (kernel function)
		/// </summary>
		/// <param name="side">Side which to set a value of</param>
		/// <param name="value">Value to set to the side</param>
		public abstract void SetInnerFields(Common.SideType side, int value);

		#region IChild members
		/// <summary>
		/// Initializes an object with reference arguments
		/// </summary>
		/// <param name="_view">view form</param>
		/// <param name="parent">parent interface</param>
		/// <remarks>
		/// Also creates an object via CreateLabel() method
		/// that must be overriden in derived classes
		/// </remarks>
		public override void InitInstance(IView _view, ISidePropertiesKeeper parent)
		{
			//base call
			base.InitInstance(_view, parent);

			// The label is created after base initialisation so it can use the initialised view
			// and parent.
			ReCreateLabel();
		}//public override void InitInstance(IView _view, ISidePropertiesKeeper parent)
		#endregion // of IChild members

		/// <summary>
		/// Recreates label item by using CreateLabel() method
		/// </summary>
		public void ReCreateLabel()
		{
			//if it isn't created yet
			if(m_Label == null)
				m_Label = CreateLabel();

			//subscribe to label's min size reset
			if(m_Label != null)
				m_Label.ResetMinSize += new CalendarVisualDesigner.Label.ResetMinSizeEventHandler(this.DoResetMeasures);
		}//public void ReCreateLabel()

		/// <summary>
		/// Receives a value of all sides (kernel function)
		/// </summary>
		public virtual Common.Fields GetFields()
		{
			return new Common.Fields(
					GetInnerFields(Common.SideType.Left),
					GetInnerFields(Common.SideType.Top),
					GetInnerFields(Common.SideType.Right),
					GetInnerFields(Common.SideType.Bottom));
		}//public virtual Common.Fields GetFields() {

		/// <summary>
		/// Sets a value of all sides (kernel function)
		/// </summary>
		/// <param name="value">Value to set</param>
		public virtual void SetFields(Common.Fields value, bool bReflectedBy_SideParamChanged) 
		{
			//for all sides
			SetFields(Common.SideType.Left, value.Left, bReflectedBy_SideParamChanged);
			SetFields(Common.SideType.Top, value.Top, bReflectedBy_SideParamChanged);
			SetFields(Common.SideType.Right, value.Right, bReflectedBy_SideParamChanged);
			SetFields(Common.SideType.Bottom, value.Bottom, bReflectedBy_SideParamChanged);
		}

		/// <summary>
		/// Receives a value of one side
		/// </summary>
		/// <param name="side">Side which to receive a value of</param>
		/// <returns>Value of needed side</returns>
		public virtual int GetFields(Common.SideType side) 
		{
			return GetInnerFields(side);
		}

		/// <summary>
		/// Sets a value of one side
		/// </summary>
		/// <param name="side">Side which to set a value of</param>
		/// <param name="value">Value to set to the side</param>
		/// <remarks>
		/// External action that must be proceeded by a parent object
		/// </remarks>
		public virtual void SetFields(Common.SideType side, int value, bool bReflectedBy_SideParamChanged) 
		{
			int nCurrFields = GetInnerFields(side);
			
			if(nCurrFields != value)
			{
				Size sizeLabelMin = GetLabelMinSize(null);
				Size sizeLabelRect = GetLabelRect().Size;
				Size sizeNewLabelRect = sizeLabelRect;
				int nFieldsDelta = value - nCurrFields;
				if(side == Common.SideType.Left || side == Common.SideType.Right)
				{//make width permit derating
					// Growing a field shrinks the label area, but never below the label's minimum
					// size, e.g. width 100, minimum 80, delta +30 gives 80.
					sizeNewLabelRect.Width = System.Math.Max(sizeNewLabelRect.Width - nFieldsDelta, sizeLabelMin.Width);
					// The delta is cut to what was really taken from the label, 20 in that
					// example.
					nFieldsDelta = sizeLabelRect.Width - sizeNewLabelRect.Width;
				} else
				if(side == Common.SideType.Top || side == Common.SideType.Bottom)
				{//make height permit derating
					sizeNewLabelRect.Height = System.Math.Max(sizeNewLabelRect.Height - nFieldsDelta, sizeLabelMin.Height);
					nFieldsDelta = sizeLabelRect.Height - sizeNewLabelRect.Height;
				}
				//modified value for new delta
				value = System.Math.Max(0, GetInnerFields(side) + nFieldsDelta);

				if(nCurrFields != value)
				{
					// A change that came from the parent is not sent back to it, which would
					// otherwise loop between parent and cell.
					if(bReflectedBy_SideParamChanged == false)
						value = (int)AdjustNeiborhoodSideParams(side, Common.SideParamTypes.FieldParam, value);

					//if after correction it is changed again
					if(nCurrFields != value)
						//set the side to the cell   
						SetInnerFields(side, value);
				}//if(nCurrFields != value)
			}
		}//public virtual void SetFields(Common.SideType side, int value) 

		/// <summary>
		/// Ajusts sides after changing size of the label
		/// </summary>
		public void AdjustFields() 
		{
			Common.Fields fm_old = Fields;
			Common.Fields fm_new = fm_old;


			// Each side is offered to the parent, which may return a corrected value.
			fm_new.Left = (int)((ISidePropertiesKeeper)Parent).OnSideParamChanged(Common.SideType.Left, Common.SideParamTypes.FieldParam, fm_new.Left, this);
			fm_new.Top = (int)((ISidePropertiesKeeper)Parent).OnSideParamChanged(Common.SideType.Top, Common.SideParamTypes.FieldParam, fm_new.Top, this);
			fm_new.Right = (int)((ISidePropertiesKeeper)Parent).OnSideParamChanged(Common.SideType.Right, Common.SideParamTypes.FieldParam, fm_new.Right, this);
			fm_new.Bottom = (int)((ISidePropertiesKeeper)Parent).OnSideParamChanged(Common.SideType.Bottom, Common.SideParamTypes.FieldParam, fm_new.Bottom, this);

			// Only sides the parent changed are written, using the raw setter so no new parent
			// round-trip starts.
			if(fm_old.Left != fm_new.Left)
				SetInnerFields(Common.SideType.Left, fm_new.Left);
			if(fm_old.Top != fm_new.Top)
				SetInnerFields(Common.SideType.Top, fm_new.Top);
			if(fm_old.Right != fm_new.Right)
				SetInnerFields(Common.SideType.Right, fm_new.Right);
			if(fm_old.Bottom != fm_new.Bottom)
				SetInnerFields(Common.SideType.Bottom, fm_new.Bottom);
		}//public void AdjustFields() 

		/// <summary>
		/// Receives item's rectangle
		/// </summary>
		/// <param name="childItem">child item</param>
		/// <returns>item's rectangle</returns>
		public override System.Drawing.Rectangle GetChildItemRect(object childItem)
		{
			// The label's box is the cell's box minus its fields on every side, e.g. 100 wide with
			// fields 5 and 10 gives 85 starting at X plus 5.
			System.Drawing.Rectangle rect_result = Parent.GetChildItemRect(this);

			rect_result.Width -= (GetFields(Common.SideType.Left) + GetFields(Common.SideType.Right));
			rect_result.Height -= (GetFields(Common.SideType.Top) + GetFields(Common.SideType.Bottom));
			rect_result.X += GetFields(Common.SideType.Left);
			rect_result.Y += GetFields(Common.SideType.Top);

			return rect_result;
		}//public System.Drawing.Rectangle GetChildItemRect(object childItem)

		/// <summary>
		/// Receives an object minimal size
		/// </summary>
		/// <param name="g">Graphics to measure</param>
		/// <returns>Minimal size</returns>
		public Size GetLabelMinSize(Graphics g)
		{
			return m_Label.GetMinSize(g);
		}//public Size GetLabelMinSize(Graphics g)

		/// <summary>
		/// Drawing method to draw object in memory 
		/// (implements IDrawable interface)
		/// </summary>
		/// <param name="g">Graphics device for drawing</param>
		/// <param name="zoom_g">Graphics device that knows about zoom</param>
		/// <remarks>
		/// Drawing shifted to cell coordinates.
		/// </remarks>
		protected override void InnerDraw(Graphics g, Graphics zoom_g)
		{
			//positions drawing
			m_Label.Draw(g, zoom_g);
		}//protected override void InnerDraw(Graphics g, Graphics zoom_g)

		/// <summary>
		/// Message on cell handling
		/// </summary>
		/// <param name="side">Cell's side that ask fields</param>
		/// <param name="sideParam">Flag of does margins or fields is asked</param>
		/// <param name="value">Value to process</param>
		/// <returns>Modified value</returns>
		public override object OnSideParamChanged(
				Common.SideType side,
				Common.SideParamTypes sideParam,
				object value,
				Cell cellSource)
		{
			// A change started by this cell is returned unchanged so it is not applied to itself
			// again.
			if(cellSource != this)
			{
				//margin
				if(sideParam == Common.SideParamTypes.MarginParam)
				{
					//delegate the side to the label
					m_Label.SetMargins(
							side, 
							Convert.ToInt32(value), 
							true);

					// The returned value is what the label really accepted, which can differ from
					// the requested one.
					value = m_Label.GetMargins(side);
				} else
				//field
				if(sideParam == Common.SideParamTypes.FieldParam)
				{
					SetFields(
							side, 
							Convert.ToInt32(value),
							true);

					// Passing true stops SetFields from asking the parent again for a change the
					// parent began.
					value = GetFields(side);
				} //if(sideParam == Common.SideParamTypes.FieldParam)
			} //if(cellSource != this)

			return value;
		}//public override object OnSideParamChanged(....

		/// <summary>
		/// Fires when a label changed own margins
		/// </summary>
		/// <param name="side">Side changed</param>
		/// <param name="value">New margin value</param>
		private void OnLabelMarginIsChanged(Common.SideType side, ref int value)
		{
			// A label margin change is checked by the parent, which may adjust the value through
			// ref.
			value = (int)AdjustNeiborhoodSideParams(side, Common.SideParamTypes.MarginParam, value);
		}//private void OnLabelMarginIsChanged(Common.SideType side, ref int value)

		/// <summary>
		/// Adjust parent and other neigborhood items' side params
		/// </summary>
		/// <param name="side">Side changing occured at</param>
		/// <param name="sideParam">Changed side param</param>
		/// <param name="value">Value</param>
		/// <returns>Adjusted value</returns>
		protected virtual object AdjustNeiborhoodSideParams(Common.SideType side, Common.SideParamTypes sideParam, object value)
		{
			//Adjustment of value by parent
			if(Parent is ISidePropertiesKeeper)
				value = (int)((ISidePropertiesKeeper)Parent).OnSideParamChanged(side, sideParam, value, this);

			return value;
		}//protected virtual object AdjustNeiborhoodSideParams(Common.SideType side, Common.SideParamTypes sideParam, object value)

		/// <summary>
		/// Recalculates measures
		/// </summary>
		/// <param name="g">Graphics to measure</param>
		/// <param name="cellSource">Cell that could generate this change</param>
		/// <remarks>
		/// This method calls in response of external event -
		/// cell measures are changed and need to be recalculated
		/// </remarks>
		public override void RecalculateMeasures(System.Drawing.Graphics g, Cell cellSource) 
		{
			base.RecalculateMeasures(g, cellSource);
		}//public override void RecalculateMeasures(System.Drawing.Graphics g, Cell cellSource) 

		/// <summary>
		/// Receives min size of minimal cell size considering label contents size
		/// </summary>
		/// <param name="g">Graphics to measure</param>
		/// <returns>Minimal possible cell size</returns>
		public override System.Drawing.Size GetMinSize(System.Drawing.Graphics g)
		{
			//label size
			Size size_label = m_Label.GetMinSize(g);

			//fill size
			size_label.Width += (Fields.Left + Fields.Right);
			// Minimum cell size is the label minimum plus the fields on both sides of each axis.
			size_label.Height += (Fields.Top + Fields.Bottom);

			return size_label;
		}

		/// <summary>
		/// Receives label rectangle
		/// </summary>
		/// <returns>Rectangle of a label</returns>
		public Rectangle GetLabelRect()
		{
			return GetChildItemRect(m_Label);
		}//public Rectangle GetLabelRect()

		/// <summary>
		/// Receives minimal fields
		/// </summary>
		/// <returns>Minimal fields</returns>
		public override Common.Fields GetMinFields()
		{
			return GetFields();
		}

		/// <summary>
		/// Creates a mouse select frame instance
		/// </summary>
		/// <returns>Mouse select frame instance</returns>
		protected override object CreateSelectFrame()
		{
			return new LabelCellSelectFrame(this);
		}

		/// <summary>
		/// Mouse cursor movement processing
		/// </summary>
		/// <param name="e">Mouse event parameters</param>
		/// <returns>Is processing stopped after</returns>
		/// <remarks>
		/// It may be that all events are handled by the select frame so,
		/// it is assumed that it at first
		/// </remarks>
		public override bool OnMouseMove(MouseEventArgs e)
		{
			// The label sees mouse events first; the cell handles them only if the label did not.
			bool result = m_Label.OnMouseMove(e);

			//call label's event handler
			if(result == false)
				result = base.OnMouseMove(e);

			return result;
		}//public override bool OnMouseMove(MouseEventArgs e)


		/// <summary>
		/// Mouse button release processing
		/// </summary>
		/// <param name="e">Mouse event parameters</param>
		/// <returns>Is processing stopped after</returns>
		/// <remarks>
		/// It may be that all events are handled by the select frame so,
		/// it is assumed that it at first
		/// </remarks>
		public override bool OnMouseUp(MouseEventArgs e)
		{
			bool result = m_Label.OnMouseUp(e);

			//call label's event handler
			if(result == false)
				result = base.OnMouseUp(e);

			return result;
		}//public override bool OnMouseUp(MouseEventArgs e)

		/// <summary>
		/// Mouse button press processing
		/// </summary>
		/// <param name="e">Mouse event parameters</param>
		/// <param name="bFrameCheck">Do we need to check whether we are over the frame</param>
		/// <returns>Is processing stopped after</returns>
		/// <remarks>
		/// It may be that all events are handled by the select frame so,
		/// it is assumed that it at first
		/// </remarks>
		public override bool OnMouseDown(MouseEventArgs e, bool bFrameCheck)
		{
			bool result = m_Label.OnMouseDown(e, bFrameCheck);

			//call label's event handler
			if(result == false)
				result = base.OnMouseDown(e, bFrameCheck);

			return result;
		}//public override bool OnMouseDown(MouseEventArgs e)

		/// <summary>
		/// Keyboard button press processing
		/// </summary>
		/// <param name="e">Keyboard event parameters</param>
		/// <returns>Is processing stopped after</returns>
		public override bool OnKeyDown(KeyEventArgs e)
		{
			// Keys go the other way round: the cell first, then the label.
			bool result = base.OnKeyDown(e);

			if(!result)
				result = m_Label.OnKeyDown(e);

			return result;
		}//public override bool OnKeyDown(KeyEventArgs e)

		#region Children
		/// <summary>
		/// Receives list of item's children
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public override IChild[] Children
		{
			get 
			{
				// A label cell always has exactly one child, its label.
				IChild [] list_result = new IChild[1];
				list_result[0] = m_Label;
				return list_result;
			}//get 
		}//public override IChild[] Children
		#endregion //Children

		/// <summary>
		/// Receives label
		/// </summary>
		/// <returns>Label of the cell</returns>
		public Label GetLabel()
		{
			return m_Label;
		}//public Label GetLabel()
	}//public abstract class LabelCell: Cell
}//namespace CalendarVisualDesigner
