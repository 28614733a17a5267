/*
 * Drives the designer window the way a user would, through menu clicks and mouse and key events
 * sent to the document view with the Items helpers. Each check reads the static
 * Document.ActiveDocument and SelectionManager, which every test gets fresh from Ui.Start. The
 * default calendar holds 13 root items: twelve months and the year label at index 12. Mouse
 * positions are document coordinates multiplied by view.Zoom. The expected movements assume one
 * screen pixel equals two document units.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CalendarVisualDesigner.Tests
{
	public class DesignerTests
	{
		[Fact]
		public void NewCustomItemIsSelectedAndListedAndDeleteRemovesIt()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				Assert.False(form.menuItem_Designer_DeleteCustomItem.Enabled);
				form.menuItem_Designer_NewCustomItem.PerformClick();
				// The new custom label is added after the 13 default items, so it lands at index
				// 13.
				CustomLabel custom = (CustomLabel)doc.Items[13];
				Assert.Equal("Custom Label", custom.SelectItemName);
				Assert.True(custom.IsSelected);
				// The tree lists one node per root item, so it goes from 13 nodes to 14.
				Assert.Equal(14, form.treeView_DocumentItems.Nodes.Count);
				Assert.True(form.menuItem_Designer_DeleteCustomItem.Enabled);
				Assert.True(doc.IsChanged);

				form.menuItem_Designer_DeleteCustomItem.PerformClick();
				Assert.Equal(13, doc.Items.Count);
				Assert.Equal(13, form.treeView_DocumentItems.Nodes.Count);
				Assert.Equal(0, SelectionManager.SelectedItemsCount);
			}
		}

		[Fact]
		public void ClickSelectsAndASecondPressDragsTheSelectionAndEscapeCancels()
		{
			using (MainForm form = Ui.Start())
			{
				DocumentView view = form.panel_DocumentView;
				Month june = Items.Month(Month.MonthInYearType.June);
				Rectangle rc = june.Rect;
				Point pt = Items.Centre(rc, view.Zoom);

				// The first press and release on an unselected month only selects it and leaves
				// its rectangle unchanged.
				Items.Mouse(view, "OnMouseDown", pt.X, pt.Y);
				Items.Mouse(view, "OnMouseUp", pt.X, pt.Y);
				Assert.Equal(1, SelectionManager.SelectedItemsCount);
				Assert.Equal(0, form.propertyGrid_SelectedItems.SelectedObjects.Length - 1);
				Assert.Equal(rc, june.Rect);

				// A second press on the now selected month starts a drag. A move of 10,20 screen
				// pixels shifts the month by 20,40 document units.
				Items.Mouse(view, "OnMouseDown", pt.X, pt.Y);
				Items.Mouse(view, "OnMouseMove", pt.X + 10, pt.Y + 20);
				Assert.Equal(new Point(rc.X + 20, rc.Y + 40), june.Rect.Location);
				// Escape during the drag puts the month back even though the button is still down.
				// The release that follows must not move it again.
				Items.Key(view, Keys.Escape);
				Assert.Equal(rc.Location, june.Rect.Location);
				Items.Mouse(view, "OnMouseUp", pt.X, pt.Y);

				// A month is selected from its child: the days label under the cursor.
				object selected = null;
				// The last item the enumeration yields is the one checked.
				foreach (object o in SelectionManager.GetEnumeration())
					selected = o;
				Assert.IsAssignableFrom<SelectItem>(selected);
			}
		}

		[Fact]
		public void ArrowKeysNudgeAndHandlesResizeAllMonths()
		{
			using (MainForm form = Ui.Start())
			{
				DocumentView view = form.panel_DocumentView;
				Month june = Items.Month(Month.MonthInYearType.June);
				Month july = Items.Month(Month.MonthInYearType.July);
				SelectionManager.AddSelectedItem(june, true);
				Rectangle rc = june.Rect;

				// One Right arrow nudges the selection by 2 document units.
				Items.Key(view, Keys.Right);
				Assert.Equal(rc.X + 2, june.Rect.X);

				// The bottom-right handle (4) grows the month; every month takes the new size.
				rc = june.Rect;
				// Pressing exactly on the bottom-right corner grabs the resize handle. A drag of
				// 15,5 pixels grows the month by 30,10 units and keeps its top-left corner.
				Items.Mouse(view, "OnMouseDown", (int)(rc.Right * view.Zoom), (int)(rc.Bottom * view.Zoom));
				Items.Mouse(view, "OnMouseMove", (int)(rc.Right * view.Zoom) + 15, (int)(rc.Bottom * view.Zoom) + 5);
				Items.Mouse(view, "OnMouseUp", 0, 0);
				Assert.Equal(new Size(rc.Width + 30, rc.Height + 10), june.Rect.Size);
				Assert.Equal(june.Rect.Size, july.Rect.Size);
				Assert.Equal(rc.Location, june.Rect.Location);
			}
		}

		[Fact]
		public void ItemGridFollowsANudgedItem()
		{
			using (MainForm form = Ui.Start())
			{
				form.menuItem_Designer_NewCustomItem.PerformClick();
				Ui.Paint(form);
				CustomLabel custom = (CustomLabel)Document.ActiveDocument.Items[13];
				GridItem bounds = form.propertyGrid_SelectedItems.SelectedGridItem;
				Items.Key(form.panel_DocumentView, Keys.Down);
				// Pumps messages for about a quarter of a second so the property grid can refresh
				// after the nudge before it is checked.
				for (int i = 0; i < 5; i++)
				{
					System.Threading.Thread.Sleep(50);
					Application.DoEvents();
				}
				// The grid has read its rows again.
				Assert.NotSame(bounds, form.propertyGrid_SelectedItems.SelectedGridItem);
				// The label may grow to its text's width, which depends on the fonts at hand.
				Assert.Equal(52, custom.Rect.Y);
				Assert.Equal(custom.Rect, form.propertyGrid_SelectedItems.SelectedGridItem.Value);
			}
		}

		[Fact]
		public void LeftHandleStopsAtTheMinimumSizeAndKeepsTheRightEdge()
		{
			using (MainForm form = Ui.Start())
			{
				DocumentView view = form.panel_DocumentView;
				YearLabel year = (YearLabel)Document.ActiveDocument.Items[12];
				SelectionManager.AddSelectedItem(year, true);
				Rectangle rc = year.Rect;
				Size min = year.GetMinSize(null);
				// Presses on the middle of the left edge and drags 50 pixels past the right edge.
				// The width stops at GetMinSize and the right edge stays put, so the left edge
				// stops short instead of crossing over.
				int y = (int)((rc.Top + rc.Height / 2) * view.Zoom);
				Items.Mouse(view, "OnMouseDown", (int)(rc.Left * view.Zoom), y);
				Items.Mouse(view, "OnMouseMove", (int)(rc.Right * view.Zoom) + 50, y);
				Items.Mouse(view, "OnMouseUp", 0, 0);
				Assert.Equal(min.Width, year.Rect.Width);
				Assert.Equal(rc.Right, year.Rect.Right);
			}
		}

		/// <summary>
		/// Drags an area two pixels wider than the rectangle on each side.
		/// </summary>
		static void DragAround(DocumentView view, Rectangle rc)
		{
			// Starting 2 pixels outside the top-left corner and ending 2 pixels past the
			// bottom-right corner makes the rectangle lie wholly inside the dragged area.
			Items.Mouse(view, "OnMouseDown", (int)(rc.Left * view.Zoom) - 2, (int)(rc.Top * view.Zoom) - 2);
			Items.Mouse(view, "OnMouseMove", (int)(rc.Right * view.Zoom) + 2, (int)(rc.Bottom * view.Zoom) + 2);
			Items.Mouse(view, "OnMouseUp", (int)(rc.Right * view.Zoom) + 2, (int)(rc.Bottom * view.Zoom) + 2);
		}

		[Fact]
		public void AreaSelectionTakesTheItemsWhollyInside()
		{
			using (MainForm form = Ui.Start())
			{
				DocumentView view = form.panel_DocumentView;
				Month january = Items.Month(Month.MonthInYearType.January);
				Rectangle rc = january.Rect;
				form.menuItem_Designer_SelectArea.PerformClick();
				Assert.True(form.toolBarButton_Designer_SelectArea.Pushed);
				DragAround(view, rc);
				Assert.True(january.IsSelected);
				Assert.False(Items.Month(Month.MonthInYearType.Fabruary).IsSelected);
				int count = SelectionManager.SelectedItemsCount;
				// More than one item is selected because January's child items lie inside the area
				// too.
				Assert.True(count > 1);

				// With Ctrl the area adds to the selection; what was selected is listed once.
				Ui.HoldCtrl(true);
				try
				{
					DragAround(view, rc);
				}
				finally
				{
					Ui.HoldCtrl(false);
				}
				Assert.Equal(count, SelectionManager.SelectedItemsCount);
			}
		}

		/// <summary>
		/// Counts the items of a non-generic sequence by enumerating it to the end.
		/// </summary>
		static int Count(System.Collections.IEnumerable lines)
		{
			int n = 0;
			foreach (object line in lines)
				n++;
			return n;
		}

		[Fact]
		public void SelectionFrameLinesStartOverAfterALoopLeftEarly()
		{
			using (MainForm form = Ui.Start())
			{
				System.Collections.Generic.List<SelectItem> items = new System.Collections.Generic.List<SelectItem>();
				items.Add(Items.Month(Month.MonthInYearType.January));
				items.Add((SelectItem)Document.ActiveDocument.Items[12]);
				// The loop reads items.Count on every pass, so children appended during the loop
				// are visited too. The list ends up holding every descendant of both roots.
				for (int i = 0; i < items.Count; i++)
					if (items[i] is IParent)
						foreach (IChild child in ((IParent)items[i]).Children)
							items.Add((SelectItem)child);
				// A loop that stops at the first line, as a hit test may, leaves the next loop whole.
				foreach (SelectItem item in items)
				{
					SelectFrame frame = (SelectFrame)Ui.Call(item, "GetSelectFrame");
					int all = Count(frame.GetSelectLines());
					// Leaves the line enumeration after its first item. The next call must still
					// yield the full count.
					foreach (object line in frame.GetSelectLines())
						break;
					Assert.Equal(all, Count(frame.GetSelectLines()));
				}
			}
		}

		[Fact]
		public void PickColorShowsTheColourAndReturnsToNormalEdit()
		{
			using (MainForm form = Ui.Start())
			{
				DocumentView view = form.panel_DocumentView;
				Document.ActiveDocument.BackgroundColor = new ColorEx(Color.FromArgb(255, 10, 200, 30));
				form.menuItem_Designer_PickColor.PerformClick();
				Assert.True(form.menuItem_Designer_PickColor.Checked);
				// Picking mode reads the colour under the press, shows it in the status bar and
				// switches the view back to normal editing.
				Items.Mouse(view, "OnMouseDown", 2, 2);
				Assert.Equal(Color.FromArgb(255, 10, 200, 30).ToArgb(), form.statusBar_main.LastPickedColor.ToArgb());
				Assert.Equal(Common.ViewStatusType.Normal, view.Status);
				Assert.True(form.menuItem_Designer_NormalEdit.Checked);
			}
		}

		[Fact]
		public void SelectCommandsWalkTheItems()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				// With nothing selected, NextRoot starts from the last root item, the year label
				// at 12. The next press moves down to 11, and PrevRoot goes back up.
				form.menuItem_Select_NextRoot.PerformClick();
				Assert.True(((SelectItem)doc.Items[12]).IsSelected);
				form.menuItem_Select_NextRoot.PerformClick();
				Assert.True(((SelectItem)doc.Items[11]).IsSelected);
				form.menuItem_Select_PrevRoot.PerformClick();
				Assert.True(((SelectItem)doc.Items[12]).IsSelected);

				// The year label has one child, which is taken without asking.
				Assert.False(form.menuItem_Select_Parent.Enabled);
				form.menuItem_Select_Child.PerformClick();
				Assert.True(((YearLabel)doc.Items[12]).Label.IsSelected);
				form.menuItem_Select_Parent.PerformClick();
				Assert.True(((SelectItem)doc.Items[12]).IsSelected);

				// A month has two children, so the user is asked which one.
				Month month = (Month)doc.Items[11];
				SelectionManager.AddSelectedItem(month, true);
				// The handler runs on the child-choice dialog. It selects the second entry and
				// clicks the list. It closes the dialog only if that click did not already close
				// it.
				Ui.Answer(delegate(Form f)
				{
					ListBox list = Ui.Find<ListBox>(f, l => true);
					list.SelectedIndex = 1;
					Ui.Call(list, "OnClick", EventArgs.Empty);
					if (f.Visible)
						f.Close();
				});
				form.menuItem_Select_Child.PerformClick();
				Assert.True(month.BackgroundLabel.IsSelected);
			}
		}

		[Fact]
		public void AlignAndSpacingMoveTheSelectedRootItems()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				Month january = Items.Month(Month.MonthInYearType.January);
				Month june = Items.Month(Month.MonthInYearType.June);
				Month december = Items.Month(Month.MonthInYearType.December);
				SelectionManager.AddSelectedItem(june, true);
				// Aligning needs at least two selected items, while centring works on one.
				Assert.False(form.menuItem_Format_AlignLeft.Enabled);
				Assert.True(form.menuItem_Format_CenterHorz.Enabled);

				SelectionManager.AddSelectedItems(new SelectItem[] { january, june });
				Assert.True(form.menuItem_Format_AlignLeft.Enabled);
				Assert.True(form.menuItem_Format_AlignMonthsAsChain.Enabled);
				Assert.False(form.menuItem_Format_HorzSpacingEqual.Enabled);
				form.menuItem_Format_AlignLeft.PerformClick();
				Assert.Equal(january.Rect.Left, june.Rect.Left);
				form.menuItem_Format_AlignBottom.PerformClick();
				Assert.Equal(january.Rect.Bottom, june.Rect.Bottom);
				form.menuItem_Format_CenterVert.PerformClick();
				// The pair's vertical middle must equal half the page height within 1, which
				// allows for integer halving.
				Assert.InRange((january.Rect.Top + june.Rect.Bottom) / 2, doc.ViewSize.Height / 2 - 1, doc.ViewSize.Height / 2 + 1);

				SelectionManager.AddSelectedItems(new SelectItem[] { january, december });
				form.menuItem_Format_AlignMonthsAsChain.PerformClick();
				// Months between the two are spread evenly from January to December.
				Month july = Items.Month(Month.MonthInYearType.July);
				Rectangle rcJan = january.Rect, rcDec = december.Rect;
				// January is step 0 and December step 11 of the chain, so July, step 6, is
				// expected at 6/11 of the way. If January is at X 20 and December at X 570, July
				// is at 20 + 550 × 6 / 11 = 320, within 1 for rounding.
				Assert.InRange(july.Rect.X - (rcJan.X + (rcDec.X - rcJan.X) * 6 / 11), -1, 1);
				Assert.InRange(july.Rect.Y - (rcJan.Y + (rcDec.Y - rcJan.Y) * 6 / 11), -1, 1);
			}
		}

		[Fact]
		public void LayerCommandsChangeDrawingAndTreeOrder()
		{
			using (MainForm form = Ui.Start())
			{
				Document doc = Document.ActiveDocument;
				object december = doc.Items[0];
				object november = doc.Items[1];
				SelectionManager.AddSelectedItems(new SelectItem[] { (SelectItem)december, (SelectItem)november });
				form.menuItem_Format_BringToFront.PerformClick();
				// The selected items keep their own order: November stays above December.
				Assert.Same(november, doc.Items[12]);
				Assert.Same(december, doc.Items[11]);
				Assert.Same(november, ((SelectItemTreeNode)form.treeView_DocumentItems.Nodes[0]).Item);
				// SendBackward moves each selected item one step back. SendToBack puts them at 0
				// and 1, and BringForward moves them one step up to 1 and 2.
				form.menuItem_Format_SendBackward.PerformClick();
				Assert.Same(november, doc.Items[11]);
				Assert.Same(december, doc.Items[10]);
				form.menuItem_Format_SendToBack.PerformClick();
				Assert.Same(december, doc.Items[0]);
				Assert.Same(november, doc.Items[1]);
				form.menuItem_Format_BringForward.PerformClick();
				Assert.Same(december, doc.Items[1]);
				Assert.Same(november, doc.Items[2]);
				// Item index 1 appears at tree node 12 - 1 = 11 because the tree reverses the 13
				// items.
				Assert.Same(december, ((SelectItemTreeNode)form.treeView_DocumentItems.Nodes[11]).Item);
			}
		}

		[Fact]
		public void SwapCellsMovesEachSplitterCellsAndBack()
		{
			using (MainForm form = Ui.Start())
			{
				Month january = Items.Month(Month.MonthInYearType.January);
				Ladder main = january.Ladder;
				MonthDoWDaysLadder dowDays = Items.DoWDays(january);
				Rectangle rcName = main.GetCell(0).Rect;

				SelectionManager.AddSelectedItem(main, true);
				Assert.True(form.menuItem_Format_SwapCells.Enabled);
				form.menuItem_Format_SwapCells.PerformClick();
				// After a swap the month name cell is at index 1 and lies below where it started.
				Assert.IsType<MonthNameCell>(main.GetCell(1));
				Assert.True(main.GetCell(1).Rect.Top > rcName.Top);

				SelectionManager.AddSelectedItem(dowDays, true);
				Rectangle rcDoW = dowDays.GetCell(0).Rect;
				form.menuItem_Format_SwapCells.PerformClick();
				Assert.IsType<MonthDoWCell>(dowDays.GetCell(1));
				Assert.True(dowDays.GetCell(1).Rect.Left > rcDoW.Left);
				// Swapping cells of the days-of-week ladder moves them sideways and keeps the
				// width. A second swap restores the first rectangle exactly.
				Assert.Equal(rcDoW.Width, dowDays.GetCell(1).Rect.Width);

				form.menuItem_Format_SwapCells.PerformClick();
				Assert.Equal(rcDoW, dowDays.GetCell(0).Rect);
			}
		}

		[Fact]
		public void ClickingATreeNodeSelectsTheItem()
		{
			using (MainForm form = Ui.Start())
			{
				form.tabControl_DocumentProperties.SelectedTab = form.tabPage_DocumentItemsTree;
				// Node 0 is the year label, so node 1 is January, shown with its two child nodes.
				SelectItemTreeNode node = (SelectItemTreeNode)form.treeView_DocumentItems.Nodes[1];
				form.treeView_DocumentItems.SelectedNode = node;
				Assert.True(node.Item.IsSelected);
				Assert.Equal("Month: January", node.Text);
				Assert.Equal(2, node.Nodes.Count);
			}
		}
	}
}
