/*
 * Fills a ListBox with the cultures the runtime reports, wrapping each in an item that shows the
 * culture's display name and keeps its CultureInfo, and selects the entry whose LCID matches the
 * one passed in.
 */
using System.Windows.Forms;
using System.Globalization;

namespace CalendarVisualDesigner
{
	public class CulturesManager
	{
		#region вспомогательный класс
		public class CultureInfoItem
		{
			public CultureInfoItem(CultureInfo ci)
			{
				m_ci = ci;
			}
			public CultureInfo Info
			{
				get { return m_ci; }
			}
			public override string ToString()
			{
				return m_ci.DisplayName;
			}
			private CultureInfo m_ci;
		}
		#endregion
		#region static методы
		public static void FillCulturesListBox__(ListBox listBox, int nCurrentLCID)
		{
			foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
			{
				// Neutral cultures and the invariant culture are left out, so every listed entry
				// is a specific culture.
				if (!ci.IsNeutralCulture && ci.LCID != CultureInfo.InvariantCulture.LCID)
				{
					CultureInfoItem item = new CultureInfoItem(ci);
					listBox.Items.Add(item);
					if (ci.LCID == nCurrentLCID)
					{
						listBox.SelectedItem = item;
					}
				}
			}

		}
		#endregion	
	}
}
