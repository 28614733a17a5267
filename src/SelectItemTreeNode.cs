/*
 * Shows one selectable document item as a tree node. The node takes an icon index from the item's
 * exact type, copies the item's name into its text and shows its selection with highlight colours.
 * It updates the text and colours whenever the item raises its change events. For ladders, swapped
 * cells are passed on to the owning tree view.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CalendarVisualDesigner
{
	public class SelectItemTreeNode : TreeNode
	{
		private SelectItem m_item;

		public SelectItemTreeNode(SelectItem item)
		{
			m_item = item;
			this.ImageIndex = GetImageNum(item);
			this.SelectedImageIndex = this.ImageIndex;

			m_item.SelectItemNameChanged += new SelectItem.SelectItemNameChangedEventHandler(OnSelectItemNameChanged);
			m_item.IsSelectedChanged += new SelectItem.IsSelectedChangedEventHandler(OnIsSelectedChanged);
			if (item is Ladder)
				((Ladder)item).CellsSwapped+=new Ladder.CellsSwappedEventHandler(ChildrenOrderIsChanged);

			// Both handlers are called once directly so the node starts with the item's current
			// name and selection.
			OnSelectItemNameChanged();
			OnIsSelectedChanged();
		}
		public SelectItem Item
		{
			get { return m_item; }
		}
		private void OnIsSelectedChanged()
		{
			if (m_item.IsSelected)
			{
				BackColor = SystemColors.Highlight;
				ForeColor = SystemColors.HighlightText;
				if (TreeView != null)
				{
					DocumentItemsTreeView dtv = (DocumentItemsTreeView)TreeView;
					// IgnoreAfterSelect is set only while this node is selected from code, and it
					// is cleared straight after.
					dtv.IgnoreAfterSelect = true;
					dtv.SelectedNode = this;
					dtv.IgnoreAfterSelect = false;
				}
			}
			else
			{
				BackColor = SystemColors.Window;
				ForeColor = SystemColors.WindowText;				
			}

		}
		private void OnSelectItemNameChanged()
		{
			Text = m_item.SelectItemName;
		}
		private void ChildrenOrderIsChanged()
		{
			if (TreeView != null)
			{
				DocumentItemsTreeView dtv = (DocumentItemsTreeView)TreeView;
				dtv.ChildrenOrderIsChanged(this);
			}
		}
		private int GetImageNum(SelectItem item)
		{
			int i = -1;
			Type tp = item.GetType();
			// Types are compared exactly, so a subclass of any listed type gets -1.
			if(tp == typeof(Month))
				i = 0;
			if(tp == typeof(MonthMainLadder))
				i = 1;
			if(tp == typeof(MonthDoWDaysLadder))
				i = 2;
			if(tp == typeof(MonthNameCell))
				i = 3;
			if(tp == typeof(MonthDoWCell))
				i = 4;
			if(tp == typeof(MonthDaysCell))
				i = 5;
			if(tp == typeof(MonthNameLabel))
				i = 6;
			if(tp == typeof(MonthDoWLabel))
				i = 7;
			if(tp == typeof(MonthDaysLabel))
				i = 8;
			if(tp == typeof(MonthBackgroundLabel))
				i = 9;
			if(tp == typeof(YearLabel))
				i = 10;
			if(tp == typeof(YearTextLabel))
				i = 11;
			if(tp == typeof(CustomLabel))
				i = 12;
			if(tp == typeof(CustomTextLabel))
				i = 13;

			return i;
		}

	}
}
