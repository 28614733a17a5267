using System;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Base of the project's converters: an ExpandableObjectConverter that can tell whether a
	/// type asked for is the one a converter handles.
	/// </summary>
	public class ExpandableObjectConverterEx : ExpandableObjectConverter
	{
		/// <summary>
		/// True when t is the expected type or derives from it.
		/// </summary>
		protected static bool CheckRuntimeType(Type t, Type expected)
		{
			return t != null && expected.IsAssignableFrom(t);
		}
	}
}
