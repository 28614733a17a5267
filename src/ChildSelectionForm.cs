/*
 * Pops up a borderless list of SelectItem entries and reports which one the user picked. The
 * constructor fills the list and presets a Cancel result; a click, or Enter, on a selected entry
 * switches the result to OK and closes the form, while Escape closes it with Cancel. While the
 * dialog runs, its ShowDialog installs a message filter that closes it with Cancel when one
 * particular message arrives with the cursor outside the form's screen rectangle, so clicking
 * elsewhere dismisses the popup. Callers read GetSelectedItem once ShowDialog has returned OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Summary description for ChildSelectionForm.
	/// </summary>
	public class ChildSelectionForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.ListBox listBox_ChildrenItems;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Application-wide filter bound to one dialog; it only watches messages and always returns
		/// false, so each message still goes on to its target.
		/// </summary>
		class MsgFilter : IMessageFilter 
		{
			private ChildSelectionForm m_dlg;

			public MsgFilter(ChildSelectionForm dlg)
			{
				m_dlg = dlg;
			}

			#region IMessageFilter Members
			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg == 0x0118)
				{
					// GetScreenRect gives screen coordinates, the same space as Cursor.Position,
					// so the two can be compared directly.
					if (!m_dlg.GetScreenRect().Contains(Cursor.Position))
					{
						m_dlg.DialogResult = DialogResult.Cancel;
						m_dlg.Close();
					}
				}

				return false;
			}
			#endregion
		}
		MsgFilter m_MsgFilter = null;

		public ChildSelectionForm(SelectItem[] selItems)
		{
			InitializeComponent();
			listBox_ChildrenItems.Items.AddRange(selItems);
			listBox_ChildrenItems.Focus();
			Size = listBox_ChildrenItems.Size;
            // Cancel is the default so that any close without a choice, such as Escape or clicking
            // away, reports Cancel.
            DialogResult = DialogResult.Cancel;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox_ChildrenItems = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox_ChildrenItems
			// 
			this.listBox_ChildrenItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox_ChildrenItems.Location = new System.Drawing.Point(0, 0);
			this.listBox_ChildrenItems.Name = "listBox_ChildrenItems";
			this.listBox_ChildrenItems.Size = new System.Drawing.Size(248, 43);
			this.listBox_ChildrenItems.TabIndex = 1;
			this.listBox_ChildrenItems.Click += new System.EventHandler(this.listBox_ChildrenItems_Click);
			this.listBox_ChildrenItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_ChildrenItems_KeyDown);
			// 
			// ChildSelectionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 48);
			this.Controls.Add(this.listBox_ChildrenItems);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ChildSelectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Child Items";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChildSelectionForm_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		#region [public] GetSelectedItem()
		public SelectItem GetSelectedItem()
		{
			// Returns null when no entry is selected.
			return (SelectItem)listBox_ChildrenItems.SelectedItem;
		}
		#endregion

		#region [private] listBox_ChildrenItems_Click()
		private void listBox_ChildrenItems_Click(object sender, EventArgs e)
		{
			// A click on empty list space leaves SelectedItem null, and the dialog stays open.
			if (listBox_ChildrenItems.SelectedItem != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion

		#region [private] ChildSelectionForm_KeyDown()
        private void ChildSelectionForm_KeyDown(object sender, KeyEventArgs e)
		{
		}
		#endregion

        #region [private] listBox_ChildrenItems_KeyDown()

		private void listBox_ChildrenItems_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
				return;
			}

			if (e.KeyCode == Keys.Return)
			{
				if (listBox_ChildrenItems.SelectedItem != null)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}
		#endregion

		#region [public] ShowDialog()
	    /// <summary>
	    /// This hides Form.ShowDialog instead of overriding it, so the filter is installed only
	    /// when the call is made through a ChildSelectionForm reference. The filter is removed once
	    /// the modal loop returns.
	    /// </summary>
	    public new DialogResult ShowDialog()
		{
			if (m_MsgFilter == null)
				m_MsgFilter = new MsgFilter(this);
			Application.AddMessageFilter(m_MsgFilter);

			DialogResult res = base.ShowDialog();

			Application.RemoveMessageFilter(m_MsgFilter);

			return res;
		}
		#endregion

		private void listBox_ChildrenItems_LostFocus(object sender, EventArgs e)
		{
			Close();
		}

		public Rectangle GetScreenRect()
		{
			Rectangle rect;
			Point pt = Location;
			// For a top-level form, Location is already in screen coordinates; only a form placed
			// inside a parent needs converting.
			rect = new Rectangle(pt.X, Location.Y, Size.Width, Size.Height);

			if (Parent != null)
				rect = Parent.RectangleToScreen(rect);

			return rect;
		}
	}
}
