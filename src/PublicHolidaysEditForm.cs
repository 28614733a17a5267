/*
 * A dialog for editing a list of public holidays stored as DayInYear values. The user picks a date
 * in the month calendar: "<" adds it in sorted position, skipping duplicates, and ">" removes the
 * selected entry. The list can be saved to or loaded from .pbhc files as an XML-serialized
 * DayInYear array. Callers fill the dialog with SetHolidays before showing it and read the result
 * with GetHolidays.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using static CalendarVisualDesigner.Common;

namespace CalendarVisualDesigner
{
	public class PublicHolidaysEditForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.MonthCalendar monthCalendar_main;
		internal System.Windows.Forms.ListBox listBox_PublicHolidays;
		internal System.Windows.Forms.Button button_Add;
		internal System.Windows.Forms.Button button_Remove;
		internal System.Windows.Forms.Button button_OK;
		internal System.Windows.Forms.Button button_Cancel;
		internal System.Windows.Forms.Button button_Save;
		internal System.Windows.Forms.Button button_Open;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PublicHolidaysEditForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.monthCalendar_main = new System.Windows.Forms.MonthCalendar();
			this.listBox_PublicHolidays = new System.Windows.Forms.ListBox();
			this.button_Add = new System.Windows.Forms.Button();
			this.button_Remove = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_Open = new System.Windows.Forms.Button();
			this.button_Save = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// monthCalendar_main
			// 
			this.monthCalendar_main.Location = new System.Drawing.Point(208, 8);
			this.monthCalendar_main.MaxSelectionCount = 1;
			this.monthCalendar_main.Name = "monthCalendar_main";
			this.monthCalendar_main.ShowToday = false;
			this.monthCalendar_main.ShowTodayCircle = false;
			this.monthCalendar_main.TabIndex = 1;
			// 
			// listBox_PublicHolidays
			// 
			this.listBox_PublicHolidays.Location = new System.Drawing.Point(8, 8);
			this.listBox_PublicHolidays.Name = "listBox_PublicHolidays";
			this.listBox_PublicHolidays.Size = new System.Drawing.Size(120, 160);
			this.listBox_PublicHolidays.TabIndex = 0;
			this.listBox_PublicHolidays.SelectedValueChanged += new System.EventHandler(this.listBox_PublicHolidays_SelectedValueChanged);
			// 
			// button_Add
			// 
			this.button_Add.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_Add.Location = new System.Drawing.Point(136, 64);
			this.button_Add.Name = "button_Add";
			this.button_Add.Size = new System.Drawing.Size(64, 24);
			this.button_Add.TabIndex = 2;
			this.button_Add.Text = "<";
			this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
			// 
			// button_Remove
			// 
			this.button_Remove.Enabled = false;
			this.button_Remove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_Remove.Location = new System.Drawing.Point(136, 96);
			this.button_Remove.Name = "button_Remove";
			this.button_Remove.Size = new System.Drawing.Size(64, 24);
			this.button_Remove.TabIndex = 3;
			this.button_Remove.Text = ">";
			this.button_Remove.Click += new System.EventHandler(this.button_Remove_Click);
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_OK.Location = new System.Drawing.Point(8, 176);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(80, 24);
			this.button_OK.TabIndex = 4;
			this.button_OK.Text = "OK";
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_Cancel.Location = new System.Drawing.Point(96, 176);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(80, 24);
			this.button_Cancel.TabIndex = 5;
			this.button_Cancel.Text = "Cancel";
			// 
			// button_Open
			// 
			this.button_Open.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_Open.Location = new System.Drawing.Point(216, 176);
			this.button_Open.Name = "button_Open";
			this.button_Open.Size = new System.Drawing.Size(80, 24);
			this.button_Open.TabIndex = 6;
			this.button_Open.Text = "Open ...";
			this.button_Open.Click += new System.EventHandler(this.button_Open_Click);
			// 
			// button_Save
			// 
			this.button_Save.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button_Save.Location = new System.Drawing.Point(304, 176);
			this.button_Save.Name = "button_Save";
			this.button_Save.Size = new System.Drawing.Size(80, 24);
			this.button_Save.TabIndex = 7;
			this.button_Save.Text = "Save ...";
			this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
			// 
			// PublicHolidaysEditForm
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(394, 208);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Add);
			this.Controls.Add(this.listBox_PublicHolidays);
			this.Controls.Add(this.monthCalendar_main);
			this.Controls.Add(this.button_Remove);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_Open);
			this.Controls.Add(this.button_Save);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PublicHolidaysEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Public Holidays";
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Replaces the list with the given items in their given order, without sorting. A null
		/// array leaves the list empty. A year of -1 means the current year, and the calendar is
		/// moved to January 1 of that year.
		/// </summary>
		public void SetHolidays(DayInYear[] arHolidays, int nYear)
		{
			listBox_PublicHolidays.Items.Clear();
			if (arHolidays != null)
				listBox_PublicHolidays.Items.AddRange(arHolidays);

			if (nYear == -1)
				nYear = DateTime.Today.Year;

			monthCalendar_main.SelectionStart = new DateTime(nYear,1,1);
		}

		/// <summary>
		/// Copies the entries in the order they are displayed.
		/// </summary>
		public DayInYear[] GetHolidays()
		{
			DayInYear[] arHolidays = new DayInYear[listBox_PublicHolidays.Items.Count];
			listBox_PublicHolidays.Items.CopyTo(arHolidays,0);
			return arHolidays;
		}


		/// <summary>
		/// A linear scan stops at the first entry that compares equal, in which case nothing is
		/// inserted, or at the first larger entry, and inserts before it. If neither is found,
		/// nIndex ends at Count and the day is appended. Example: [Jan 1, Dec 25] plus May 1 stops
		/// at index 1, between the two. Order holds only if the list was already sorted.
		/// </summary>
		private void AddDay()
		{
			DateTime dt = monthCalendar_main.SelectionStart;
			DayInYear d = new DayInYear(dt);
			bool bAlreadyExists = false;
			//insert in order
			int nIndex;
			for(nIndex = 0;nIndex <= listBox_PublicHolidays.Items.Count - 1;nIndex++)
			{
				DayInYear dInList = (DayInYear)listBox_PublicHolidays.Items[nIndex];
				int nCmp = dInList.CompareTo(d);
				if (nCmp == 0)
				{
					bAlreadyExists = true;
					break;
				}
				else if (nCmp > 0)
				{
					break;
				}
			}
			if (!bAlreadyExists)
				listBox_PublicHolidays.Items.Insert(nIndex,d);
		}
		public void RemoveDay()
		{
			// Does nothing when no entry is selected.
			if (listBox_PublicHolidays.SelectedIndex > -1)
			{
				listBox_PublicHolidays.Items.RemoveAt(listBox_PublicHolidays.SelectedIndex);
			}
		}

		private void button_Add_Click(object sender, System.EventArgs e)
		{
			AddDay();
		}

		private void button_Remove_Click(object sender, System.EventArgs e)
		{
			RemoveDay();
		}

		private void listBox_PublicHolidays_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Remove is enabled only while an entry is selected. The designer sets it disabled at
			// first.
			button_Remove.Enabled = (listBox_PublicHolidays.SelectedIndex > -1);
		}

		private void button_Open_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Open Public Holidays Collection";
			dlg.Filter = "Public Holidays Collection Files(*.pbhc)|*.pbhc|All files (*.*)|*.*";
			dlg.InitialDirectory = Options.FolderPathForDocuments;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string strFileName = dlg.FileName;
				// The folder is remembered for the next dialog before the file is read, so it is
				// kept even if loading fails.
				Options.FolderPathForDocuments = new FileInfo(strFileName).DirectoryName;
				FileStream f = null;
				try
				{
					f = new FileStream(strFileName,FileMode.Open);
					XmlSerializer xs = new XmlSerializer(typeof(DayInYear[]));
					DayInYear[] arHolidays = (DayInYear[])xs.Deserialize(f);
					// The loaded list replaces the current one, and the calendar moves to the
					// current year.
					SetHolidays(arHolidays,-1);
				}
				catch (Exception)
				{
					// Any failure, such as an unreadable file or XML that doesn't match, only
					// shows a warning and leaves the list as it was.
					MessageBox.Show(
						"Public Holidays Collection can't be opened",
						"Open Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				finally
				{
					// The stream is closed whether or not deserialization succeeded.
					if (f != null)
						f.Close();
				}
			}		
		}

		private void button_Save_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = "Save Public Holidays Collection";
			dlg.Filter = "Public Holidays Collection Files(*.pbhc)|*.pbhc|All files (*.*)|*.*";
			dlg.InitialDirectory = Options.FolderPathForDocuments;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string strFileName = dlg.FileName;
				Options.FolderPathForDocuments = new FileInfo(strFileName).DirectoryName;
				FileStream f = null;
				try
				{
					// FileMode.Create overwrites an existing file of the same name.
					f = new FileStream(strFileName,FileMode.Create);
					XmlSerializer xs = new XmlSerializer(typeof(DayInYear[]));
					xs.Serialize(f,GetHolidays());
				}
				catch (Exception)
				{
					MessageBox.Show(
						"Public Holidays Collection can't be saved",
						"Save Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				}
				finally
				{
					if (f != null)
						f.Close();
				}
			}
		}

	}
}
