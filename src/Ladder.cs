/*
 * Base for a cell that lays its child cells out in a row or column, split by rungs whose positions
 * derived classes store. Rung i is the boundary between cell i and cell i + 1, measured from the
 * ladder's start along Direction, and GetChildItemRect turns rung positions into each cell's
 * rectangle. Measuring and drawing recompute rungs so each cell gets at least its minimum size,
 * SetRungPos clamps user moves to what the neighbouring cells can give up, and OnSideParamChanged
 * routes side parameters between child cells and the parent. Mouse events go to the first child
 * that handles them, key events to the ladder's own frame first.
 */
namespace CalendarVisualDesigner
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using static CalendarVisualDesigner.Common;

	/// <summary>
	/// Summary description for Ladder.
	/// </summary>
	public abstract class Ladder : Cell
	{
		/// <summary>
		/// Child cells in layout order; index 0 is at the left or top.
		/// </summary>
		private System.Collections.ArrayList m_arCells = new System.Collections.ArrayList();
		private Common.DirectionType m_Direction = Common.DirectionType.Horizontal;
		

		public Ladder()
		{
		}
		
		public override void InitInstance(IView _view, ISidePropertiesKeeper parent)
		{
			base.InitInstance(_view, parent);
		
			foreach (Cell cell in m_arCells)
			{
				// Only cells already in the list get hooked, so FillContent must come before
				// InitInstance.
				cell.ResetMeasures += 
					new ResetMeasuresEventHandler(DoResetMeasures);
			}
		}


		[System.ComponentModel.Browsable(false)]
		public System.Collections.ArrayList Cells
		{
			get
			{
				return m_arCells;
			}
			set
			{
				m_arCells = value;
			}
		}
		
		public void FillContent(Cell[] arCells)
		{
			m_arCells.AddRange(arCells);
		}
		
		public override object OnSideParamChanged(Common.SideType side, Common.SideParamTypes sideParam, object value, Cell cellSource)	
		{
			if (cellSource == this)
				return value;
				
			bool bProcessed = false;
		
			// Each flag is true when side contains that bit, so a combined side such as Left |
			// Right sets both.
			bool bLeft = side == (side | Common.SideType.Left);
			bool bRight = side == (side | Common.SideType.Right);
			bool bTop = side == (side | Common.SideType.Top);
			bool bBottom = side == (side | Common.SideType.Bottom);
				
			// Sides across the direction (top and bottom of a row) belong to every cell, so the
			// value is passed through each cell except the source in turn. For a row of A and B, a
			// Top change from A updates B and then goes to the parent.
			if ((Direction == Common.DirectionType.Horizontal) && (bTop || bBottom) ||
				(Direction == Common.DirectionType.Vertical) && (bLeft || bRight))
			{  // OR operation
				foreach (Cell cell in m_arCells)
				{
					if (cell != cellSource)
						value = cell.OnSideParamChanged(side, sideParam, value, cellSource);
				}
				bProcessed = true;
			}
			else if (bTop || bLeft)
			{ // AND operation
				// The leading side belongs to the first cell alone; an empty list throws
				// ArgumentOutOfRangeException here. A change from outside this ladder goes to the
				// first cell, and only a change from that cell itself goes on to the parent.
				Cell cellFirst = (Cell)m_arCells[0];
				if (!m_arCells.Contains(cellSource))
					value = cellFirst.OnSideParamChanged(side, sideParam, value, cellSource);
				bProcessed = cellFirst == cellSource;
			}
			else
			{ // AND operation
				// Same rule for the trailing side and the last cell: in a row of A and B, a Right
				// change from A stops here, one from B reaches the parent.
				Cell cellLast = (Cell)m_arCells[m_arCells.Count - 1];
				if (!m_arCells.Contains(cellSource))
					value = cellLast.OnSideParamChanged(side, sideParam, value, cellSource);
				bProcessed = cellLast == cellSource;
			}
		
			if (bProcessed && Parent is ISidePropertiesKeeper)
			{
				// The ladder passes itself as the source, so a parent that calls back returns at
				// once through the cellSource == this check.
				value = ((ISidePropertiesKeeper)Parent).OnSideParamChanged(side, sideParam, value, this);
			}
			
			return value;
		}
		
		public override Size GetMinSize(System.Drawing.Graphics g)
		{
			if (NeedRecalculateMeasures)
				RecalculateMeasures(g, null);
				
			System.Drawing.Size sizeCommon = new System.Drawing.Size(0, 0);
			
			// When inversed the first cell, not the last, is the one measured by its own minimum.
			bool bInverse = IsInversed;
			for (int nCell = 0; nCell <= m_arCells.Count - 1; nCell++)
			{
				Cell cell = (Cell)m_arCells[nCell];
				
				System.Drawing.Size sizeCell = cell.GetMinSize(g);
				
				System.Drawing.Size sizeLine = System.Drawing.Size.Empty;
				// Every cell but the free end counts with at least its current span, so rungs are
				// kept where they are. For a row with spans 120 and 80 and minimum widths 50 and
				// 40, the minimum width is 120 + 40 = 160.
				if ((!bInverse) && (nCell < m_arCells.Count - 1) ||
					bInverse && (nCell > 0))
				{
					System.Drawing.Size sizeRung = GetChildItemRect(cell).Size;
					if (Direction == Common.DirectionType.Horizontal)
					{
						sizeLine.Width = sizeRung.Width;
					}
					else
					{
						sizeLine.Height = sizeRung.Height;
					}
				}
				
				if (Direction == Common.DirectionType.Horizontal)
				{
					sizeCommon.Width = sizeCommon.Width +
						Math.Max(sizeCell.Width, sizeLine.Width);
					sizeCommon.Height = Math.Max(sizeCommon.Height,
						Math.Max(sizeCell.Height, sizeLine.Height));
				}
				else
				{
					sizeCommon.Height = sizeCommon.Height +
						Math.Max(sizeCell.Height, sizeLine.Height);
					sizeCommon.Width = Math.Max(sizeCommon.Width,
						Math.Max(sizeCell.Width, sizeLine.Width));
				}
			}
			
			return sizeCommon;
		}
		
		/// <summary>
		/// Cell i runs from rung i - 1 (or 0) to rung i (or the full extent). With width 300 and
		/// rungs at 100 and 220, cell 1 starts 100 in and is 120 wide, cell 2 starts at 220 and is
		/// 80 wide. A child not in the list gets the ladder's whole rectangle.
		/// </summary>
		public override Rectangle GetChildItemRect(object childItem)
		{
			System.Drawing.Rectangle rect = Parent.GetChildItemRect(this);
			
			System.Drawing.Rectangle rectResult = rect;
			
			int nBegin = 0;
			int nEnd = 0;
			
			for (int i = 0; i <= m_arCells.Count - 1; i++)
			{
				if (m_arCells[i] == childItem)
				{
					if (i > 0)
						nBegin = GetRungPos(i - 1);
					
					if (Direction == Common.DirectionType.Horizontal)
					{
						if (i < GetCellsCount() - 1)
							nEnd = GetRungPos(i);
						else
							nEnd = rect.Width;
						
						rectResult.Width = nEnd - nBegin;
						rectResult.X = rectResult.X + nBegin;
					}
					else
					{
						if (i < GetCellsCount() - 1)
							nEnd = GetRungPos(i);
						else
							nEnd = rect.Height;

						rectResult.Height = nEnd - nBegin;
						rectResult.Y = rectResult.Y + nBegin;
					}
					
					break;
				}
			}
			
			return rectResult;
		}

		public override Common.Fields GetMinFields()
		{
			// Starts at int.MaxValue so Math.Min takes the first cell's value; with no cells every
			// field stays int.MaxValue.
			Common.Fields fieldsResult = new Common.Fields(int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue);

			for (int i = 0; i <= this.GetCellsCount()-1; i++)
			{
				Common.Fields fields = GetCell(i).GetMinFields();
                
                if (Direction == Common.DirectionType.Horizontal)
                {
					fieldsResult.Top = Math.Min(fieldsResult.Top, fields.Top);
					fieldsResult.Bottom = Math.Min(fieldsResult.Bottom, fields.Bottom);
					// Along the direction the outer fields come only from the end cells; across it
					// the smallest field of any cell wins.
					if (i == 0)
					{
						fieldsResult.Left = fields.Left;
					}
					if (i == GetCellsCount() - 1)
					{
						fieldsResult.Right = fields.Right;
					}
                }
                else
                {
					fieldsResult.Left = Math.Min(fieldsResult.Left, fields.Left);
					fieldsResult.Right = Math.Min(fieldsResult.Right, fields.Right);
					if (i == 0)
					{
						fieldsResult.Top = fields.Top;
					}
					if (i == GetCellsCount() - 1)
					{
						fieldsResult.Bottom = fields.Bottom;
					}
                }
			}

			return fieldsResult;
		}

		public override void RecalculateMeasures(System.Drawing.Graphics g, Cell cellSource)
		{
			int nMinRungPos = 0;

			// Visits every cell but the last, adding minimum sizes to find how far each rung must
			// be from the start. Rungs are only pushed out: with minimum widths 50 and 70 and
			// rungs at 40 and 150, rung 0 moves to 50 while rung 1 stays, since 150 is at least
			// 120.
			for (int i = 0; i <= m_arCells.Count - 2; i++)
			{
				Cell cell = (Cell)m_arCells[i];
				// The source cell is skipped so a recalculation it started is not run again on it.
				if (cellSource != cell)
					cell.RecalculateMeasures(g, cellSource);
				System.Drawing.Size sizeCell = cell.GetMinSize(g);
				if (Direction == Common.DirectionType.Horizontal)
					nMinRungPos = nMinRungPos + sizeCell.Width;
				else
					nMinRungPos = nMinRungPos + sizeCell.Height;

				if (GetRungPos(i) < nMinRungPos)
					InnerSetRungPos(i, nMinRungPos);
			}
			
			base.RecalculateMeasures(g, cellSource);
		}
		
		protected override void InnerDraw(System.Drawing.Graphics g, System.Drawing.Graphics zoom_g)
		{
			if (NeedRecalculateMeasures)
				RecalculateMeasures(zoom_g, null);
					
			foreach (Cell Cell in m_arCells)
			{
				// Only cells whose rectangle meets the view's changed region are redrawn.
				if (View.ChangedRegion.IntersectWith(GetChildItemRect(Cell), g))
					Cell.Draw(g, zoom_g);
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public virtual Common.DirectionType Direction
		{
			get
			{
				return m_Direction;
			}
			set
			{
				m_Direction = value;
			}
		}

		public override bool OnMouseDown(MouseEventArgs e, bool bFrameCheck)
		{
			bool bProcess = false;
			foreach (Cell sItem in m_arCells)
			{
				bProcess = sItem.OnMouseDown(e, bFrameCheck);
				if (bProcess)
					break;
			}
			if (!bProcess)
			{
				bProcess = base.OnMouseDown(e, bFrameCheck);
			}
			return bProcess;
		}
		
		public override bool OnMouseUp(MouseEventArgs e)
		{
			bool bProcess = false;
			foreach (Cell sItem in m_arCells)
			{
				bProcess = sItem.OnMouseUp(e);
				if (bProcess)
					break;
			}
			if (!bProcess)
			{
				bProcess = base.OnMouseUp(e);
			}
			return bProcess;
		}
		
		public override bool OnMouseMove(MouseEventArgs e)
		{
			bool bProcess = false;
			foreach (Cell sItem in m_arCells)
			{
				bProcess = sItem.OnMouseMove(e);
				if (bProcess)
					break;
			}
			if (!bProcess)
			{
				bProcess = base.OnMouseMove(e);
			}
			return bProcess;
		}
		
		public override bool OnKeyDown(KeyEventArgs e)
		{
			// Keys go to the ladder's own handling first and reach the children only if it
			// declines, the reverse of the mouse order.
			bool bProcess = base.OnKeyDown(e);
			if (!bProcess)
			{
				foreach (Cell sItem in m_arCells)
				{
					bProcess = sItem.OnKeyDown(e);
					if (bProcess)
						break;
				}
			}
			return bProcess;
		}

		protected override object CreateSelectFrame()
		{
			return new LadderSelectFrame(this);
		}

		public Cell GetCell(int nCell)
		{
			return (Cell)m_arCells[nCell];
		}

		public abstract int GetRungPos(int nRung);

		protected abstract void InnerSetRungPos(int nRung, int nPos);

		/// <summary>
		/// Moves rung nRung by at most what the cell it shrinks can give up above its minimum. With
		/// the rung at 100, the cell before it 100 wide with minimum 60, a request for 30 stops at
		/// 60. Both nRung and nRung + 1 must be valid cell indexes.
		/// </summary>
		public void SetRungPos(int nRung, int nPos)
		{
			int nCurrentPos = GetRungPos(nRung);
			
			Size sizeCellLeft = GetCell(nRung).Rect.Size;
			Size sizeCellRight = GetCell(nRung + 1).Rect.Size;
			Size sizeCellLeftMin = GetCell(nRung).GetMinSize(null);
			Size sizeCellRightMin = GetCell(nRung + 1).GetMinSize(null);
			
			int nNewPos = nCurrentPos;
			if (Direction == Common.DirectionType.Horizontal)
			{
				if (nPos - nCurrentPos < 0)
				{
					nNewPos = nNewPos - Math.Min(sizeCellLeft.Width - sizeCellLeftMin.Width, -(nPos - nCurrentPos));
				}
				else
				{
					nNewPos = nNewPos + Math.Min(sizeCellRight.Width - sizeCellRightMin.Width, nPos - nCurrentPos);
				}
			}
			else
			{
				if (nPos - nCurrentPos < 0)
				{
					nNewPos = nNewPos - Math.Min(sizeCellLeft.Height - sizeCellLeftMin.Height, -(nPos - nCurrentPos));
				}
				else
				{
					nNewPos = nNewPos + Math.Min(sizeCellRight.Height - sizeCellRightMin.Height, nPos - nCurrentPos);
				}
			}
			
			InnerSetRungPos(nRung, nNewPos);
		}
		
		public abstract int GetCellsCount();

		public delegate void CellsSwappedEventHandler();

		public event CellsSwappedEventHandler CellsSwapped;
		
		/// <summary>
		/// Only a two-cell ladder can swap. The rung is mirrored, extent minus old position, so
		/// each cell keeps its size after moving: with width 300 and rung 100, the rung becomes
		/// 200. SetRungPos still clamps the mirrored position.
		/// </summary>
		public virtual bool SwapCells()
		{
			if (m_arCells.Count == 2)
			{
				int OldRungPos;
				OldRungPos = GetRungPos(0);
				System.Drawing.Rectangle rectContainer = Rect;
				Cell Cell = (Cell)m_arCells[1];
				m_arCells[1] = m_arCells[0];
				m_arCells[0] = Cell;
				if (Direction == Common.DirectionType.Horizontal)
				{
					OldRungPos = rectContainer.Width - OldRungPos;
				}
				else
				{
					OldRungPos = rectContainer.Height - OldRungPos;
				}

				SetRungPos(0, OldRungPos);

				if (CellsSwapped != null)
					CellsSwapped();

				DoItemChanged();

				return true;
			}
			
			return false;
		}
		
		[System.Xml.Serialization.XmlIgnore]		
		[System.ComponentModel.Browsable(false)]
		public override IChild[] Children
		{
			get
			{
				return (IChild[])m_arCells.ToArray(typeof(IChild));
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public virtual bool IsInversed
		{
			get
			{
				return false;
			}
		}
	}
}
