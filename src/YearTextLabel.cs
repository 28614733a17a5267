using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Class defines an object that holds one year number and other year Text properties.
	/// </summary>
	public class YearTextLabel: SimpleTextLabelImpl
	{
		Document m_doc;//hosting document

		/// <summary>
		/// Constructor
		/// </summary>
		public YearTextLabel(): base() 
		{
			// Year labels default to a larger font than the base label; the size is in pixels, not
			// points.
			Font = new FontEx(new Font(new FontFamily("Arial"), 36.0f, GraphicsUnit.Pixel));
			BackgroundColor = new ColorEx(Color.FromArgb(0, 255, 0, 128));
			BackgroundColor2 = new ColorEx(Color.FromArgb(192, 0, 255, 128));
			GradientBackgroundAngle = 0;
			BorderColor = new ColorEx(Color.FromArgb(0, 255, 0, 128));
		}

		/// <summary>
		/// Initializes an object with reference arguments
		/// </summary>
		/// <param name="parent">parent interface</param>
		/// <param name="doc">Document that keeps the year</param>
		public virtual void InitInstance(IParent parent, Document doc)
		{
			m_doc = doc;
			// The document has to be set first, because the text getter reads the year from it.
			base.InitInstance(doc.View, parent);

			//subscribe to document ResetYear event
			m_doc.ResetYear += new Document.ResetYearEventHandler(this.DoResetMinSize);
		}

		#region Text properties
		/// <summary>
		/// Year Value of the text (inner value)
		/// </summary>
		protected override string InnerText
		{
			get 
			{
				// The text always mirrors the document year; it fails if the label is used before
				// InitInstance sets the document.
				return m_doc.Year.ToString();
			}
			// The setter drops the value, so the year text cannot be edited through Text.
			set
			{
			}//set 
		}

		/// <summary>
		/// Value of the text field (cl must not be serialized)
		/// </summary>
		[Browsable(false), System.Xml.Serialization.XmlIgnore()]
		public override string Text
		{
			get {return base.Text;}
			set {base.Text = value;}
		}
		#endregion //Text properties

		#region ISelectItem Members
		/// <summary>
		/// Name of the item for selector
		/// </summary>
		[DisplayName("Name"), ReadOnly(true)]
		public override string SelectItemName
		{
			get 
			{
				// Fixed name, because the text is the year and not something the user types.
				return "Year Text Label";
			}//get 
		}
		#endregion
	}//public class YearTextLabel
}//namespace CalendarVisualDesigner
