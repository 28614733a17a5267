using System.Drawing;

/// <summary>
/// Класс, хранящий область перерисовки
/// </summary>
public class ChangedRegionStorage
{
	//
	//Interface
	//
	public Region Rgn
	{
		get
		{
			return m_ChangedRegion;
		}
	}

	public void AddRect(Rectangle rc)
	{
		//Добавить прямоугольник в качестве зоны обновления
		m_ChangedRegion.Union(rc);
		// This flag records only whether a rectangle has been added since the last Reset; it stays
		// false even when Intersect later leaves the region empty.
		m_bInitiallyEmpty = false;
	}

	public void Reset()
	{
		//Очистить зону обновления
		m_ChangedRegion.MakeEmpty();
		m_bInitiallyEmpty = true;
	}

	public bool IntersectWith(Rectangle rc, Graphics g)
	{
		//Проверить, пересекается ли зона обновления с переданным прямоугольником
		using (Region rgn = m_ChangedRegion.Clone())
		{
			rgn.Intersect(rc);
			return (!rgn.IsEmpty(g));
		}
	}

	public void Intersect(Rectangle rc, Graphics g)
	{
		m_ChangedRegion.Intersect(rc);
	}
	public bool IsEmpty(Graphics g)
	{
		return m_ChangedRegion.IsEmpty(g);
	}

	public bool IsInitiallyEmpty()
	{
		return m_bInitiallyEmpty;
	}

	//
	//Всё - дальше только private члены
	//

	private Region m_ChangedRegion = new Region();
	private bool m_bInitiallyEmpty = true;
}
