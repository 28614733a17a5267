/*
 * A property-only attribute that carries one boolean flag, set by its constructor and read back
 * through Allow.
 */
using System;

namespace CalendarVisualDesigner
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AlphaChangingAttribute :Attribute
	{
		private bool m_bAllow = true;
		public AlphaChangingAttribute(bool bAllow)
		{
			m_bAllow = bAllow;
		}

		public bool Allow
		{
			get
			{
				return m_bAllow;
			}
		}
	}
}
