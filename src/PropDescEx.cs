/*
 * Lets a property grid show and edit the properties of an object held inside a PropObjectWrapper
 * by passing calls on to a wrapped descriptor. Metadata calls pass straight through, while value
 * calls unwrap the component first. IgnoreNextSetValue arms a flag that makes the following
 * SetValue do nothing.
 */
using System;
using System.ComponentModel;


namespace CalendarVisualDesigner
{
	/// <summary>
	/// PropertyDescriptor derived class for wrapping a wrapped Calendar as a component so that 
	/// its properties can be viewed in a grid window
	/// </summary>
	/// <seealso cref="PropObjectWrapper"/>
	public class PropDescEx : PropertyDescriptor
	{
		private PropertyDescriptor _PropDesc;
		/// <summary>
		/// The base constructor copies the inner descriptor's name and attributes, so members not
		/// overridden here match it.
		/// </summary>
		public PropDescEx(PropertyDescriptor PropDesc) : base( (MemberDescriptor) PropDesc )
		{
			_PropDesc = PropDesc;
		}
		public override string Category
		{
			get { return _PropDesc.Category; }
		}
		public override string DisplayName
		{
			get	
			{ 
					DisplayNameAttribute attr = null;
					if ((_PropDesc.Attributes[typeof(DisplayNameAttribute)]) is DisplayNameAttribute)
					{
						attr = (DisplayNameAttribute)_PropDesc.Attributes[typeof(DisplayNameAttribute)];
					}
					if (attr != null)
						return attr.ToString();
					else
						return _PropDesc.Name; 
			}
		}
		public override Type ComponentType
		{
			get { return _PropDesc.ComponentType; }
		}
		public override bool IsReadOnly
		{
			get	{ return _PropDesc.IsReadOnly; }
		}
		public override Type PropertyType
		{
			get	{ return _PropDesc.PropertyType; }
		}
		public override bool CanResetValue(object component)
		{
			// The component must be a PropObjectWrapper, or the cast throws InvalidCastException.
			return _PropDesc.CanResetValue( ((PropObjectWrapper) component).Unwrap );
		}
		public override object GetValue(object component)
		{
			return _PropDesc.GetValue( ((PropObjectWrapper) component).Unwrap );
		}
		public override void ResetValue(object component)
		{
			_PropDesc.ResetValue( ((PropObjectWrapper) component).Unwrap );
		}
		public override void SetValue(object component, object value)
		{
			// The flag lasts for one call: a skipped call clears it, so the next SetValue writes
			// again.
			if (!m_bIgnoreNextSetValue)
				_PropDesc.SetValue( ((PropObjectWrapper) component).Unwrap , value );
			else 
				m_bIgnoreNextSetValue = false;
		}
		public override bool ShouldSerializeValue(object component)
		{
			return _PropDesc.ShouldSerializeValue( ((PropObjectWrapper) component).Unwrap );
		}
		/// <summary>
		/// Lives on the descriptor rather than the wrapper, so it affects whichever component gets
		/// the next SetValue.
		/// </summary>
		private bool m_bIgnoreNextSetValue = false;
		public void IgnoreNextSetValue()
		{
			m_bIgnoreNextSetValue = true;
		}
	}
}
