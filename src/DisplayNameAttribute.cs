namespace CalendarVisualDesigner
{	
	using System;

	/// <summary>
	/// DisplayName for a Custom Attribute
	/// </summary>
	/// <remarks>
	/// Initializes a new instance of the <see cref="DisplayNameAttribute"/> class.
	/// </remarks>
	/// <param name="Text">Description for the property or event.</param>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false, Inherited=true )]
	[Serializable]
	public class DisplayNameAttribute : Attribute
	{
		/// <summary>
		/// One per property or field, inherited by overrides. It lives in this namespace, so
		/// [DisplayName] binds here unless System.ComponentModel is also imported.
		/// </summary>
		private string _sText;


		public DisplayNameAttribute(string Text)
		{
			_sText = Text;
		}
	
		/// <summary>Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString()
		{
			// Returns the text exactly as given to the constructor, null included.
			return _sText;
		}
	}
}
