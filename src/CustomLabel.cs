/*
 * A floating label in the document that the user can remove. It creates a CustomTextLabel as its
 * single child and marks the document changed whenever that child reports a change.
 */
using System.ComponentModel;
using System.Drawing;
using static CalendarVisualDesigner.Common;
using System.Xml.Serialization;
using System.Drawing.Text;

namespace CalendarVisualDesigner
{
	public class CustomLabel : FloatingLabel, IDocumentDependedItem
	{
		private Document m_doc;
		public CustomLabel()
		{
			Rect = new Rectangle(50,50,100,100);
		}
		/// <summary>
		/// Call this before the item is used, because OnChildChanged reads m_doc. The base
		/// InitInstance creates the label through CreateLabel, so the cast to CustomTextLabel is
		/// done only after that.
		/// </summary>
		public void InitInstance(Document doc)
		{
			m_doc = doc;
			base.InitInstance(m_doc.View);
			((CustomTextLabel)this.Label).InitInstance(m_doc.View,this);
		}

		protected override Label CreateLabel()
		{
			return new CustomTextLabel();
		}

		[DisplayName("Name")]
		[ReadOnly(true)]
		public override string SelectItemName
		{
			get
			{
				return "Custom Label";
			}
		}
		[Browsable(false)]
		public override bool CanBeRemoved
		{
			get
			{
				return true;
			}
		}
		protected override void OnChildChanged(SelectItem source)
		{
			m_doc.IsChanged = true;
		}
	}
}
