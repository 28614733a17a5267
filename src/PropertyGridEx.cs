using System.Windows.Forms;
using System.Timers;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Summary description for PropertyGridEx.
	/// </summary>
	public class PropertyGridEx : PropertyGrid
	{
		/// <summary>
		/// The interval is in milliseconds, so 100 means at most ten checks per second.
		/// </summary>
		System.Timers.Timer m_Timer = new System.Timers.Timer(100); // Проверяем не чаще чем раз в 1/10 секунды
		public PropertyGridEx()
		{
			m_Timer.Enabled = true;
			m_Timer.AutoReset = true;
			m_Timer.SynchronizingObject = this;
			m_Timer.Elapsed += new ElapsedEventHandler(TimerRefresh);
		}

		/// <summary>
		/// The timer stops with the grid, so it no longer ticks for a closed window.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_Timer.Dispose();
			}
			base.Dispose( disposing );
		}

		bool m_bNeedRefresh = false;
		public void SetNeedRefresh()
		{
			m_bNeedRefresh = true;
		}

		/// <summary>
		/// Refreshes every child control once per request, clearing the flag first so a request
		/// made during the walk is kept for the next tick.
		/// </summary>
		private void TimerRefresh(object sender, ElapsedEventArgs e)
		{
			if (m_bNeedRefresh)
			{
				m_bNeedRefresh = false;
				// Mono's grid reads the values again only when the grid itself is refreshed.
				Refresh();
				Control control = null;
				for (;;)
				{
					control = GetNextControl(control, true);
					if (control == null)
						break;
					else
						control.Refresh();
				}
			}
		}

		/// <summary>
		/// The grid lays out its own parts, so only its bounds are scaled; Mono's grid would scale
		/// its inner view as well, past the grid's right edge.
		/// </summary>
		protected override void ScaleCore(float dx, float dy)
		{
			SetBounds((int)System.Math.Round(Left * dx), (int)System.Math.Round(Top * dy),
				(int)System.Math.Round(Width * dx), (int)System.Math.Round(Height * dy));
		}

		/// <summary>
		/// The grid that hosts a drop-down editor service; under Mono the service sits one
		/// control deeper than in .NET.
		/// </summary>
		public static PropertyGridEx FromEditorService(System.Windows.Forms.Design.IWindowsFormsEditorService svc)
		{
			Control control = (Control)svc;
			while (!(control is PropertyGridEx))
				control = control.Parent;
			return (PropertyGridEx)control;
		}

		/// <summary>
		/// Every selected object is cast to PropObjectWrapper, so a selection holding any other
		/// type throws here.
		/// </summary>
		public void IgnoreNextSetProperty(string szPropName)
		{
			for (int i = 0; i < SelectedObjects.Length; i++)
			{
				((PropObjectWrapper)SelectedObjects[i]).IgnoreNextSetProperty(szPropName);
			}
		}

	}
}
