using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Class represents a treeview control that reflects a current document items
	/// vertical cascade
	/// </summary>
	public class DocumentItemsTreeView : TreeView
	{
		#region Images
		/// <summary>
		/// Indexing of images
		/// </summary>
		public enum ImagesNums
		{
			//Month
			Month,
			MonthNameDoWDaysSplitter,
			MonthDoWDaysSplitter,
			MonthNameCell,
			MonthDoWCell,
			MonthDaysCell,
			MonthNameLabel,
			MonthDoWLabel,
			MonthDaysLabel,
			MonthBackgroundLabel,
			//Year
			YearLabel,
			YearTextLabel,
			//Custom
			CustomLabel,
			CustomTextLabel
		}

		/// <summary>
		/// Image list
		/// </summary>
		private ImageList m_imageList = new ImageList();
		#endregion //Images

		/// <summary>
		/// Attached document
		/// </summary>
		private Document m_doc;

		/// <summary>
		/// Constructor
		/// </summary>
		public DocumentItemsTreeView() 
		{
			#region Images
			//resources names set
			#region Enough large code
			string [] imagesNames = new string[]
			{	
					//Month
					"docItemImage_Month.gif"
					, "docItemImage_MonthNameDoWDaysSplitter.gif"
					, "docItemImage_MonthDoWDaysSplitter.gif"
					, "docItemImage_MonthNameCell.gif"
					, "docItemImage_MonthDoWCell.gif"
					, "docItemImage_MonthDaysCell.gif"
					, "docItemImage_MonthNameLabel.gif"
					, "docItemImage_MonthDoWLabel.gif"
					, "docItemImage_MonthDaysLabel.gif"
					, "docItemImage_MonthBackgroundLabel.gif"
					//Year
					, "docItemImage_YearLabel.gif"
					, "docItemImage_YearTextLabel.gif"
					//Custom
					, "docItemImage_CustomLabel.gif"
					, "docItemImage_CustomTextLabel.gif"
			};
			#endregion //Enough large code

			//current assembly
			Assembly assm = Assembly.GetExecutingAssembly();

			//add all images of the asm to image list
			foreach(string resName in imagesNames)
				m_imageList.Images.Add(new Bitmap(assm.GetManifestResourceStream("CalendarVisualDesigner.resources." + 
						resName)));
			#endregion //Images

			// The image order must match ImagesNums, because nodes pick images by that index.
			ImageList = m_imageList;
		}//public DocumentItemsTreeView() 

		/// <summary>
		/// Attachs tree view to document
		/// </summary>
		/// <param name="doc">Document</param>
		public void AttachDocument(Document doc)
		{
			m_doc = doc;

			// Nodes are rebuilt from scratch so a newly attached document shows no nodes from an
			// earlier one.
			Nodes.Clear();

			//add item nodes
			foreach(SelectItem si in m_doc.Items)
				AddItem(si, null, false);
		}//public void AttachDocument(Document doc)	

		/// <summary>
		/// Adds item to the items tree
		/// </summary>
		/// <param name="item">Added item</param>
		/// <param name="parentNode">Parent node or null - if it root than</param>
		/// <param name="bOldDocument">If it is an old document where item may be not resided at the right order position</param>
		private void AddItem(SelectItem item, TreeNode parentNode, bool bOldDocument)
		{
			//create SelectItemTreeNode with current view name
			SelectItemTreeNode treeNode = new SelectItemTreeNode(item);

			//add node to parent collection or to root one
			TreeNodeCollection parentNodesCollection;
			if(parentNode == null)
			{
				// Root items go in at index 0, so the document item list appears reversed in the
				// tree.
				parentNodesCollection = Nodes;
				//insert at first position
				Nodes.Insert(0, treeNode);
				//show node as focused
				if(bOldDocument)
					SelectProcess(item);
			}//if(parentNode == null)
			else
			{
				parentNodesCollection = parentNode.Nodes;
				//add
				parentNodesCollection.Add(treeNode);
			}//else of if(parentNode == null)

			//if parent add children nodes
			if(item is IParent)
			{
				// Children are added depth-first under the node just made, in the order the parent
				// lists them.
				foreach(IChild child in ((IParent)item).Children)
					AddItem((SelectItem)child, treeNode, bOldDocument);
			}//if(item is IParent)
		}//private void AddItem(SelectItem si, TreeNode parentNode)

		/// <summary>
		/// Forses rebuilding children nodes
		/// </summary>
		/// <param name="node">Node that children were changed</param>
		public void ChildrenOrderIsChanged(SelectItemTreeNode node)
		{
			if(node.Item is IParent)
			{
				// The subtree is rebuilt rather than reordered, which is simpler since the child
				// order changed.
				node.Nodes.Clear();
				foreach(IChild child in ((IParent)node.Item).Children)
					AddItem((SelectItem)child, node, false);
			}//if(node.Item is IParent)
		}//public void ChildrenOrderIsChanged(SelectItemTreeNode node)

		/// <summary>
		/// Occurs after user selection made
		/// </summary>
		/// <param name="e">Event attributes</param>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			//if it isn't selected explicitly
			if(IgnoreAfterSelect == false)
			{
				//remove from the set of selection and recalculate the frame
				SelectItem si = ((SelectItemTreeNode)e.Node).Item;

				// Guarded so that setting SelectedNode from code does not change the document
				// selection.
				SelectProcess(si);
			}//if(IgnoreAfterSelect == false)

			base.OnAfterSelect(e);
		}//protected override void OnAfterSelect(TreeViewEventArgs e)

		/// <summary>
		/// Mouse click handler
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnClick(EventArgs e)
		{
			//System.Windows.Forms.Cursor.Position - mouse position in abs coords
			//get rect coords in abs coords
			//PointToClient(System.Windows.Forms.Cursor.Position) - mouse point in bitmap
			Point mousePnt = Cursor.Position;
			// The cursor position is in screen coordinates; GetNodeAt needs client coordinates.
			mousePnt = this.PointToClient(mousePnt);
			TreeNode mousedNode = GetNodeAt(mousePnt);
			
			if(mousedNode != null)
			{
				//remove from the set of selection and recalculate the frame
				SelectItem si = ((SelectItemTreeNode)mousedNode).Item;
				// Clicking selects the item even when the node is already selected and AfterSelect
				// would not fire.
				SelectProcess(si);
			}//if(mousedNode != null)

			base.OnClick(e);
		}//protected override void OnClick(EventArgs e)

		/// <summary>
		/// Does select procedures by item
		/// </summary>
		/// <param name="item">item to select</param>
		private void SelectProcess(SelectItem item)
		{
			//remove from the set of selection and recalculate the frame
			SelectionManager.AddSelectedItem(item, true);

			DoNodeStatusChanged();
		}//private void SelectProcess(SelectItem si)

		/// <summary>
		/// Is we need to ignore event occured after selection change
		/// </summary>
		private bool m_bIgnoreAfterSelect = false;	

		/// <summary>
		/// Is we need to ignore event occured after selection change
		/// </summary>
		public bool IgnoreAfterSelect
		{
			get {return m_bIgnoreAfterSelect;}
			set {m_bIgnoreAfterSelect = value;}
		}//public bool IgnoreAfterSelect

		#region Window Event Handling Methods
		/// <summary>
		/// Node status change event delegate
		/// </summary>
		public delegate void NodeStatusChangedEventHandler();

		/// <summary>
		/// Node status change event
		/// </summary>
		private NodeStatusChangedEventHandler NodeStatusChangedEvent;

		/// <summary>
		/// Node status change event
		/// </summary>
		public event NodeStatusChangedEventHandler NodeStatusChanged 
		{
			// Synchronized add and remove lock on the instance, so concurrent subscriptions do not
			// lose handlers.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { NodeStatusChangedEvent += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { NodeStatusChangedEvent -= value; }
		}

		/// <summary>
		/// Causes NodeStatusChanged event to occur
		/// </summary>
		public void DoNodeStatusChanged()
		{
			// Checks for subscribers first, since invoking a null delegate would throw.
			if(NodeStatusChangedEvent != null)
				NodeStatusChangedEvent();
		}
		#endregion //Window Event Handling Methods

		/// <summary>
		/// Finds node by item reference value
		/// </summary>
		/// <param name="item">Item to search for</param>
		/// <param name="bRootOnly">Searching only root items</param>
		/// <returns>Found node or null value</returns>
		private SelectItemTreeNode FindNode(SelectItem item, bool bRootOnly)
		{
			return FindNode(item, Nodes, bRootOnly);
		}//private void FindNode(Common.SelectItem item, bool RootOnly)

		/// <summary>
		/// Finds node by item reference value in current search level
		/// </summary>
		/// <param name="item">Item to search for</param>
		/// <param name="itemCollection">Nodes under serch</param>
		/// <param name="bRootOnly">Searching only root items</param>
		/// <returns>Found node or null value</returns>
		private SelectItemTreeNode FindNode(SelectItem item, TreeNodeCollection itemCollection, bool bRootOnly)
		{
			//for all nodes of the level
			if(itemCollection != null)
			{
				// The cast in foreach needs every node in the tree to be a SelectItemTreeNode.
				foreach(SelectItemTreeNode node in itemCollection)
				{
					// Matches by reference, not by name, so items with the same text stay apart.
					if(node.Item == item)
						return node;
					else
					if(bRootOnly == false)
					{
						// Depth-first search; the first match in tree order wins.
						SelectItemTreeNode resultNode = FindNode(item, node.Nodes, bRootOnly);
						if(resultNode != null)
							return resultNode;
					}//if(bRootOnly == false)
				}//foreach(SelectItemTreeNode node in itemCollection)
			}//if(itemCollection != null)

			return null;
		}//private void FindNode(Common.SelectItem item, bool RootOnly, TreeNodeCollection itemCollection)

		/// <summary>
		/// Adds custom item into document
		/// </summary>
		/// <param name="item">item we need to add</param>
		public void OnCustomItemIsAdded(SelectItem item)
		{
			AddItem(item, null, true);
		}//public void OnCustomItemIsAdded(SelectItem item)

		/// <summary>
		/// Removes custom items from document
		/// </summary>
		/// <param name="items">items we need to remove</param>
		public void OnCustomItemsAreRemoved(SelectItem[] items)
		{
			foreach(SelectItem item in items)
			{
				//remove any root items only
				SelectItemTreeNode treeNode = FindNode(item, true);
				//remove item
				Nodes.Remove(treeNode);
			}//foreach(SelectItem item in items)
		}//public void OnCustomItemsAreRemoved(SelectItem[] items)

		/// <summary>
		/// Moves items to the tail of the list in the Y direction
		/// </summary>
		/// <param name="item">Item to move</param>
		/// <param name="nPos">End position</param>
		/// <remarks>excluding doesn't work for now</remarks>
		public void OnLayerPositionIsChanged(SelectItem item, int nPos)
		{
			// Stops the node move and the restore of SelectedNode from starting a document
			// selection through OnAfterSelect.
			IgnoreAfterSelect = true;

			//remember selected
			TreeNode selectedNode = SelectedNode;

			//search for node for only RootItems
			SelectItemTreeNode node = FindNode(item, true);
			Nodes.Remove(node);//remove item
			// Position is counted from the end, e.g. with 5 nodes left after removal, nPos 0
			// inserts last and nPos 5 inserts first.
			Nodes.Insert(Nodes.Count - nPos, node);//insert at the end

			//restore selected
			SelectedNode = selectedNode;

			IgnoreAfterSelect = false;
		}//public void OnLayerPositionIsChanged(SelectItem item, int nPos)
	}//public class DocumentItemsTreeView : TreeView
}//namespace CalendarVisualDesigner
