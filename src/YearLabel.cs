/*
 * A floating label whose child is a YearTextLabel tied to the document. Any change reported by
 * that child marks the document changed.
 */
using System.ComponentModel; //for [Browsable(false)] attribute
using System.Xml.Serialization;
using static CalendarVisualDesigner.Common;

namespace CalendarVisualDesigner
{
	public class YearLabel : FloatingLabel, IDocumentDependedItem
	{
		private Document m_doc;

		public YearLabel()
		{
		}

		/// <summary>
		/// The document must be stored first: the base InitInstance calls CreateLabel, which
		/// returns null without it. The later ReCreateLabel call finds the label already created
		/// and does not replace it.
		/// </summary>
		public void InitInstance(Document doc)
		{
			m_doc = doc;
			base.InitInstance(m_doc.View);
			ReCreateLabel();
			((YearTextLabel)this.Label).InitInstance(this,m_doc);
		}

		protected override Label CreateLabel()
		{
			if (m_doc == null)
				return null;

			return new YearTextLabel();
		}

		[XmlIgnore]
		[ReadOnly(true)]
		[DisplayName("Name")]
		public override string SelectItemName
		{
			get
			{
				return "Year Label";
			}
		}
		protected override void OnChildChanged(SelectItem source)
		{
			m_doc.IsChanged = true;
		}
	}
}
