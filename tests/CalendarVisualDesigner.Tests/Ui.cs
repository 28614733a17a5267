using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CalendarVisualDesigner.Tests
{
	/// <summary>
	/// Starts the main window as the program does and answers its modal dialogs.
	/// </summary>
	static class Ui
	{
		public static MainForm Start(params string[] args)
		{
			// Only one main window lives in a run of the program, so the static selection event
			// is cleared of the windows of earlier tests.
			Document.ActiveDocument = null;
			typeof(SelectionManager).GetField("SelectionChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			MainForm form = new MainForm(args);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Repaints the page, as the window does after every edit; minimum sizes are measured
		/// while drawing. The window hands a failed paint to Application.ThreadException; here it
		/// fails the test.
		/// </summary>
		public static void Paint(MainForm form)
		{
			Exception failed = null;
			System.Threading.ThreadExceptionEventHandler seen = delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { failed = e.Exception; };
			Application.ThreadException += seen;
			form.panel_DocumentView.Invalidate();
			form.panel_DocumentView.Update();
			Application.ThreadException -= seen;
			if (failed != null)
				throw new InvalidOperationException("The page could not be drawn", failed);
		}

		/// <summary>
		/// Runs act on the next modal window that opens.
		/// </summary>
		public static void Answer(Action<Form> act)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal && f.Visible)
					{
						timer.Stop();
						timer.Dispose();
						act(f);
						return;
					}
				}
			};
			timer.Start();
		}

		public static void AnswerButton(string text)
		{
			Answer(delegate(Form f) { Find<Button>(f, b => b.Text.Replace("&", "") == text).PerformClick(); });
		}

		/// <summary>
		/// Types the path into a file dialog and accepts it.
		/// </summary>
		public static void AnswerFile(string path)
		{
			Answer(delegate(Form f)
			{
				Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				Find<Button>(f, b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
			});
		}

		public static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && match((T)c))
					return (T)c;
				T found = Find<T>(c, match);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Holds or releases Ctrl in the keyboard state that Mono's X11 driver gives
		/// Control.ModifierKeys.
		/// </summary>
		public static void HoldCtrl(bool hold)
		{
			Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
			state[(int)Keys.ControlKey] = (byte)(hold ? 0x80 : 0);
		}

		public static object Call(object target, string method, params object[] args)
		{
			Type t = target.GetType();
			while (t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) == null)
				t = t.BaseType;
			return t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly).Invoke(target, args);
		}

		/// <summary>
		/// A path in a new folder of its own: Mono's file dialog opens in the last folder and
		/// deadlocks now and then when it is closed while it still draws thumbnails of images there.
		/// </summary>
		public static string TempFile(string ext)
		{
			string dir = Path.Combine(Path.GetTempPath(), "cvd_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, "test" + ext);
		}
	}
}

namespace CalendarVisualDesigner.Tests
{
	static class Items
	{
		public static Month Month(Month.MonthInYearType m)
		{
			foreach (object o in Document.ActiveDocument.Items)
				if (o is Month && ((Month)o).MonthInYear == m)
					return (Month)o;
			return null;
		}

		public static MonthDoWDaysLadder DoWDays(Month month)
		{
			return (MonthDoWDaysLadder)month.Ladder.GetCell(month.Ladder.GetCell(0) is MonthNameCell ? 1 : 0);
		}

		public static void Mouse(DocumentView view, string method, int x, int y)
		{
			Ui.Call(view, method, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0));
		}

		/// <summary>
		/// Sends a key as the message loop does: the window may take it first, as a dialog key.
		/// </summary>
		public static void Key(DocumentView view, System.Windows.Forms.Keys key)
		{
			System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(view.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
			if (!view.PreProcessMessage(ref m))
				Ui.Call(view, "WndProc", m);
		}

		/// <summary>
		/// The centre of a page rectangle in the view's zoomed pixels.
		/// </summary>
		public static System.Drawing.Point Centre(System.Drawing.Rectangle rc, float zoom)
		{
			return new System.Drawing.Point((int)((rc.Left + rc.Width / 2) * zoom), (int)((rc.Top + rc.Height / 2) * zoom));
		}
	}
}
