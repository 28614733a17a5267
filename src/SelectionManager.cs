/*
 * Keeps one application-wide selection of designer items, shared through static members, and
 * mirrors it into the attached property grid. Each selected item is stored wrapped in a
 * PropObjectWrapper, marked IsSelected, and subscribed so that its property changes tell the grid
 * to refresh; Add, Remove and Clear keep these three in step. The public methods apply the
 * keyboard rules, where Ctrl extends or toggles, then push the wrappers to the grid and raise
 * SelectionChanged. AttachPropertyGrid must be called before AttachDocument or any selection,
 * since those paths use the grid without checking for null.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
    /*
     * allows to organize (from different classes) a simple way to handle
     * a group of selected objects.
     */
    public class SelectionManager
    {
        #region Private and Public declarations
        /// <summary>
        /// Iterates the selection as the unwrapped items, skipping any wrapper whose object is not
        /// a SelectItem. A single instance is shared: each GetEnumerator call restarts the same
        /// cursor and returns the instance itself, so two loops running at once share one position.
        /// </summary>
        private class Enumeration : IEnumerable, IEnumerator
        {
            private IEnumerable m_enumerable;
            private IEnumerator m_enumeratorCurrent;

            public Enumeration(IEnumerable enumerable)
            {
                m_enumerable = enumerable;
            }

            public IEnumerator GetEnumerator()
            {
                m_enumeratorCurrent = m_enumerable.GetEnumerator();
                return this;
            }

            public object Current
            {
                get
                {
                    // Unwraps, so callers see the selected item rather than its wrapper.
                    PropObjectWrapper pobj = (PropObjectWrapper)m_enumeratorCurrent.Current;
                    return pobj.Unwrap;
                }
            }

            public bool MoveNext()
            {
                bool bRes = m_enumeratorCurrent.MoveNext();
                while (bRes && !(((PropObjectWrapper)m_enumeratorCurrent.Current).Unwrap is SelectItem))
                {
                    bRes = m_enumeratorCurrent.MoveNext();
                }
                return bRes;
            }

            public void Reset()
            {
                m_enumeratorCurrent.Reset();
            }
        }

        public enum Commands
        {
            MoveSelectionToParent,
            MoveSelectionToChild
        }

        /// <summary>
        /// Flags combine, for example AllItemsWereUnselected | ItemWasSelected when a plain click
        /// replaces the selection. None and OK are both zero, so either means nothing changed.
        /// </summary>
        [Flags]
        public enum CommandResult
        {
            None = 0x00,
            OK = 0x00,
            ItemWasSelected = 0x01,
            ItemWasUnselected = 0x02,
            AllItemsWereSelected = 0x04,
            AllItemsWereUnselected = 0x08
        }
        #endregion

        #region Private fields
        /// <summary>
        /// The selection in the order items were selected, held as PropObjectWrapper objects; this
        /// list is what the property grid receives.
        /// </summary>
        private static ArrayList m_arSelectedPropObjectWrappers = new ArrayList();
        private static Enumeration m_enumeration = new Enumeration(m_arSelectedPropObjectWrappers);

        private static Document m_doc;
        private static PropertyGridEx m_propGrid;
        #endregion

        #region Public fields
        public static int SelectedItemsCount
        {
            get
            {
                return m_arSelectedPropObjectWrappers.Count;
            }
        }
        #endregion

        #region Public methods
        public static void AddSelectedItems(SelectItem[] items)
        {
            // Without Ctrl held, a group selection replaces the current one; with Ctrl it extends
            // it. Items already selected stay listed once.
            if ((Control.ModifierKeys & Keys.Control) == 0)
                Clear();
            
            foreach (SelectItem item in items)
            {
                // The Contains check keeps an item from being wrapped and subscribed twice.
                if (!SelectionManager.Contains(item, false))
                    SelectionManager.Add(item);
            }


            // The grid may not be attached yet. SelectionChanged is raised even when nothing new
            // was added.
            if (m_propGrid != null)
                UpdatePropertyGrid();

            if (SelectionChanged != null)
                SelectionChanged();
        }

        public static CommandResult AddSelectedItem(SelectItem item, bool bFromTree)
        {
            CommandResult cmdRes = CommandResult.None;
            
            // Tree selections never toggle. Without Ctrl the selection is replaced; with Ctrl the
            // item is added if missing, and an already selected item is never unselected here.
            if (bFromTree)
            {
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    Clear();
                    cmdRes |= CommandResult.AllItemsWereUnselected;
                }

                if (!SelectionManager.Contains(item, false))
                {
                    SelectionManager.Add(item);
                    cmdRes |= CommandResult.ItemWasSelected;
                }
            }
            else
            {
                // Canvas selections: an unselected item replaces the selection, or joins it when
                // Ctrl is held. A selected item is removed with Ctrl and left as it is without
                // Ctrl.
                if (!SelectionManager.Contains(item, false))
                {
                    if ((Control.ModifierKeys & Keys.Control) == 0)
                    {
                        Clear();
                        cmdRes |= CommandResult.AllItemsWereUnselected;
                    }

                    SelectionManager.Add(item);
                    cmdRes |= CommandResult.ItemWasSelected;
                }
                else if ((Control.ModifierKeys & Keys.Control) != 0)
                {
                    SelectionManager.Remove(item);
                    cmdRes |= CommandResult.ItemWasUnselected;
                }
            }


            // Example: clicking an already selected item on the canvas without Ctrl gives None,
            // and neither the grid nor SelectionChanged is touched.
            if (cmdRes != CommandResult.None)
            {
                if (m_propGrid != null)
                    UpdatePropertyGrid();

                if (SelectionChanged != null)
                    SelectionChanged();
            }

            return cmdRes;
        }

        public static bool RemoveSelectedItem(SelectItem item, bool bWithChildren)
        {
            bool bRes = false;
            if (SelectionManager.Contains(item, false))
            {
                SelectionManager.Remove(item);
                bRes = true;
            }

            // With bWithChildren the removal descends through every SelectItem child, and the
            // result is true if the item or any descendant was removed. Each nested call that
            // removed something also updates the grid and raises SelectionChanged itself.
            if (bWithChildren && item is IParent)
            {
                IChild[] arChild = ((IParent)item).Children;
                foreach (IChild child in arChild)
                {
                    if (child is SelectItem)
                        bRes |= SelectionManager.RemoveSelectedItem((SelectItem)child, bWithChildren);
                }
            }

            if (bRes)
            {
                if (m_propGrid != null)
                    UpdatePropertyGrid();

                if (SelectionChanged != null)
                    SelectionChanged();
            }
            return bRes;
        }

        private static void UpdatePropertyGrid()
        {
            // The grid gets a fresh array of wrappers and must already be attached.
            m_propGrid.SelectedObjects = SelectionManager.m_arSelectedPropObjectWrappers.ToArray();
        }


        public static IEnumerable GetEnumeration()
        {
            // Returns the shared enumeration rather than a new one.
            return SelectionManager.m_enumeration;
        }
        #endregion

        #region Internal methods
        public static void AttachPropertyGrid(PropertyGridEx propGrid)
        {
            m_propGrid = propGrid;
        }

        public static void AttachDocument(Document doc)
        {
            m_doc = doc;
            // Switching documents empties the selection and the grid. m_propGrid is used directly
            // here, so the grid must be attached first.
            SelectionManager.Clear();
            m_propGrid.SelectedObjects = SelectionManager.m_arSelectedPropObjectWrappers.ToArray();
        }


        private static void Add(SelectItem item)
        {
            item.IsSelected = true;
            // The wrapper, not the item, goes into the list. Subscribing with the grid's
            // SetNeedRefresh needs the grid attached.
            m_arSelectedPropObjectWrappers.Add(new PropObjectWrapper(item));

            item.SelectItemPropertyChanged += new SelectItem.SelectItemPropertyChangedEventHandler(m_propGrid.SetNeedRefresh);
        }

        private static void Remove(SelectItem item)
        {
            // Finds the wrapper by reference to the item and undoes the three steps of Add. A new
            // delegate instance unsubscribes correctly because delegates compare by target and
            // method.
            for (int i = 0; i < SelectionManager.m_arSelectedPropObjectWrappers.Count; i++)
            {
                PropObjectWrapper pw = (PropObjectWrapper)m_arSelectedPropObjectWrappers[i];
                if (pw.Unwrap == item)
                {
                    item.IsSelected = false;
                    m_arSelectedPropObjectWrappers.Remove(pw);


                    item.SelectItemPropertyChanged -= new SelectItem.SelectItemPropertyChangedEventHandler(m_propGrid.SetNeedRefresh);

                    // The loop stops right after removing, since the list has just changed under
                    // the index.
                    break;
                }
            }
        }

        public static bool Contains(SelectItem item, bool bOneselfOrChildren)
        {
            bool bContains = false;

            for (int i = 0; i < SelectionManager.m_arSelectedPropObjectWrappers.Count; i++)
            {
                PropObjectWrapper pw = (PropObjectWrapper)m_arSelectedPropObjectWrappers[i];
                if (pw.Unwrap == item)
                {
                    bContains = true;
                    break;
                }
            }

            if (!bContains)
            {
                // With bOneselfOrChildren, a parent counts as contained when any descendant
                // SelectItem is selected, checked recursively through every level.
                if (bOneselfOrChildren && item is IParent)
                {
                    foreach (IChild child in ((IParent)item).Children)
                    {
                        if ((child is SelectItem) &&
                            Contains((SelectItem)child, bOneselfOrChildren))
                        {
                            bContains = true;
                            break;
                        }
                    }
                }
            }
            return bContains;
        }

        private static void Clear()
        {
            // Items are unmarked and unsubscribed before the list is emptied. Updating the grid
            // and raising SelectionChanged are left to the callers.
            foreach (PropObjectWrapper pw in m_arSelectedPropObjectWrappers)
            {
                if (pw.Unwrap is SelectItem)
                {
                    SelectItem item = (SelectItem)pw.Unwrap;
                    item.IsSelected = false;

                    item.SelectItemPropertyChanged -= new SelectItem.SelectItemPropertyChangedEventHandler(m_propGrid.SetNeedRefresh);
                }
            }

            m_arSelectedPropObjectWrappers.Clear();
        }

        public static void ClearSelection()
        {
            // Unlike the private Clear, this also empties the grid and notifies listeners;
            // UpdatePropertyGrid needs an attached grid.
            Clear();

            UpdatePropertyGrid();

            if (SelectionChanged != null)
                SelectionChanged();
        }

        public static void MoveSelectionToParent()
        {
            // we have only one item selected
            PropObjectWrapper pw = (PropObjectWrapper)m_arSelectedPropObjectWrappers[0];
            // IsCommandEnabled(Commands.MoveSelectionToParent) returns true only when one item is
            // selected, it is an IChild, and its parent is a SelectItem. The casts here depend on
            // that.
            object objChild = pw.Unwrap;
            object objParent = ((IChild)objChild).Parent;

            // The parent replaces the child as the sole selection.
            Clear();
            Add((SelectItem)objParent);

            UpdatePropertyGrid();

            if (SelectionChanged != null)
                SelectionChanged();
        }

        public static void MoveSelectionToChild(Point ptDialog)
        {
            // we have only one item selected
            PropObjectWrapper pw = (PropObjectWrapper)m_arSelectedPropObjectWrappers[0];
            object objParent = pw.Unwrap;
            object[] arChild = ((IParent)objParent).Children;

            ArrayList arRealChild = new ArrayList();
            // Only SelectItem children can be selected; IsCommandEnabled requires at least one.
            foreach (object child in arChild)
            {
                if (child is SelectItem)
                    arRealChild.Add(child);
            }


            bool bShowPropertyGrid = false;
            // if count is one then we have no choice :)
            if (arRealChild.Count > 1)
            {
                // With several candidates the user picks one in a dialog placed at ptDialog. On
                // cancel the selection stays as it was and nothing is raised, and the parent
                // view's changed region is reset after the dialog in both cases.
                ChildSelectionForm frmDlg = new ChildSelectionForm((SelectItem[]) arRealChild.ToArray(typeof(SelectItem)));
                frmDlg.Location = new Point(ptDialog.X, ptDialog.Y);
                if (frmDlg.ShowDialog() == DialogResult.OK)
                {
                    Clear();
                    Add(frmDlg.GetSelectedItem());
                    bShowPropertyGrid = true;
                }
                ((SelectItem)objParent).View.ChangedRegion.Reset();
            }
            else
            {
                // A single candidate is selected without asking.
                Clear();
                Add((SelectItem)arRealChild[0]);
                bShowPropertyGrid = true;
            }

            if (bShowPropertyGrid)
            {
                m_propGrid.SelectedObjects = m_arSelectedPropObjectWrappers.ToArray();
                UpdatePropertyGrid();
                if (SelectionChanged != null)
                    SelectionChanged();
            }
        }

        #endregion

        #region Public and Internal methods
        public static bool IsCommandEnabled(Commands cmd)
        {
            bool bEnabled = false;

            if (cmd == Commands.MoveSelectionToChild)
            {
                // Moving to a child needs exactly one selected item that is an IParent with at
                // least one SelectItem child. Example: two selected items disable both commands,
                // whatever they are.
                bEnabled = (m_arSelectedPropObjectWrappers.Count == 1);

                if (bEnabled)
                {
                    object obj = ((PropObjectWrapper)m_arSelectedPropObjectWrappers[0]).Unwrap;

                    bEnabled = (obj is IParent);
                    if (bEnabled)
                    {
                        object[] arChild = ((IParent)obj).Children;
                        
                        ArrayList arRealChild = new ArrayList();
                        foreach (object child in arChild)
                        {
                            if (child is SelectItem)
                                arRealChild.Add(child);
                        }

                        bEnabled = (arRealChild.Count > 0);
                    }
                }
            }
            else if (cmd == Commands.MoveSelectionToParent)
            {
                // Moving to the parent needs exactly one selected IChild whose Parent is a
                // SelectItem; a parent of any other type disables the command.
                bEnabled = (m_arSelectedPropObjectWrappers.Count == 1);

                if (bEnabled)
                {
                    object obj = ((PropObjectWrapper)m_arSelectedPropObjectWrappers[0]).Unwrap;

                    bEnabled = (obj is IChild);
                    if (bEnabled)
                    {
                        object objParent = ((IChild)obj).Parent;
                        bEnabled = (objParent is SelectItem);
                    }
                }
            }

            return bEnabled;
        }
        #endregion

        #region Public methods
        public static void IgnoreNextSetProperty(string szPropName)
        {
            // Forwards the property name to every selected wrapper, so each of them skips its next
            // set of that property.
            foreach (PropObjectWrapper pw in m_arSelectedPropObjectWrappers)
            {
                pw.IgnoreNextSetProperty(szPropName);
            }
        }
        #endregion


        #region Public events
        public delegate void SelectionChangedEventHandler();
        /// <summary>
        /// Static, so handlers stay attached when AttachDocument switches documents. In each method
        /// it is raised after the grid update.
        /// </summary>
        public static event SelectionChangedEventHandler SelectionChanged;
        #endregion


        
    }
}
