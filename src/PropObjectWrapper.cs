using System;
using System.Collections;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Shows an object in a property grid through PropDescEx descriptors, so the grid lists the
	/// project's display names and can be told to skip one set of a property.
	/// </summary>
	/// <seealso cref="PropDescEx"/>
	public class PropObjectWrapper : ICustomTypeDescriptor
	{
		private object m_obj;
		/// <summary>
		/// One descriptor per property name, kept so that IgnoreNextSetProperty arms the same
		/// descriptor the grid writes through.
		/// </summary>
		private Hashtable m_htPropDescs = new Hashtable();

		public PropObjectWrapper(object obj)
		{
			m_obj = obj;
		}

		public object Unwrap
		{
			get { return m_obj; }
		}

		public void IgnoreNextSetProperty(string szPropName)
		{
			PropDescEx pd = (PropDescEx)m_htPropDescs[szPropName];
			if (pd != null)
				pd.IgnoreNextSetValue();
		}

		#region ICustomTypeDescriptor Members
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			ArrayList arProps = new ArrayList();
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(m_obj, attributes, true))
			{
				if (!pd.IsBrowsable)
					continue;
				PropDescEx pdEx = (PropDescEx)m_htPropDescs[pd.Name];
				if (pdEx == null)
				{
					pdEx = new PropDescEx(pd);
					m_htPropDescs[pd.Name] = pdEx;
				}
				arProps.Add(pdEx);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])arProps.ToArray(typeof(PropertyDescriptor)));
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(m_obj, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(m_obj, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(m_obj, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(m_obj, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(m_obj, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return null;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(m_obj, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(m_obj, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(m_obj, true);
		}
		#endregion
	}
}
