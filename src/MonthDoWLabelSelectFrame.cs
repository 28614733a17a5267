/*
 * Builds the selection frame of a day-of-week label from a single enumerator that yields its
 * lines. The four edges of the interior rectangle come first and are marked as resizers, followed
 * by the grid lines between the day-of-week cells. The frame hands that one enumerator out from
 * GetSelectLines. GetGridLines narrows the enumerator's Mode for one pass and then restores edges
 * plus grid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Класс, представляющий выделение вокруг элемента DoWLabel
	/// </summary>
	public class MonthDoWLabelSelectFrame : LabelSelectFrame
	{
		//Mode используется только вместе с классом SelectLinesEnumeratorDoW - не пытайтесь изменять здесь
		//нестыковку, следует изменить там.
		public enum Mode
		{
			/// <summary>
			/// Values are bit flags, so Edges | Grid asks for both kinds of line.
			/// </summary>
			None = 0,
			Grid = 0x01,
			Edges = 0x02
		}
		//
		private SelectLinesEnumeratorDoW m_linesEnumDoW;
		/// <param name="Item">Элемент, который выделяется</param>
		public MonthDoWLabelSelectFrame(MonthDoWLabel Item, Document doc)
			: base(Item)
		{
			m_linesEnumDoW = new SelectLinesEnumeratorDoW(Item, doc);
		}
		/// <summary>
		/// Метод, производящий вычисление рамок элементов, обрамляющих выделяемый элемент.
		/// </summary>
		/// <returns>Итератор определённого внутреннего типа.</returns>
		public override IEnumerable GetSelectLines()
		{
			return m_linesEnumDoW;
		}
		#region дополнительные методы для прорисовки сетки
		public IEnumerable<SelectFrame.Line> GetGridLines(Mode mode)
		{
			List<SelectFrame.Line> grid = new List<SelectFrame.Line>();

			// The lines are copied into a list while the narrowed Mode is in force. Mode is then
			// set back to edges plus grid, so later callers of GetSelectLines get every line
			// again.
			m_linesEnumDoW.Mode = mode;
			grid.AddRange(m_linesEnumDoW);
			m_linesEnumDoW.Mode = Mode.Edges | Mode.Grid;

			return grid;
		}
		#endregion
		public class SelectLinesEnumeratorDoW : IEnumerable<SelectFrame.Line>, IEnumerator<SelectFrame.Line>
		{
			MonthDoWLabel m_MonthDoWLabel;
			Document m_doc;
			/// <summary>
			/// -1 means before the first line. Values 0 to 3 are the edges, and higher values are
			/// grid lines.
			/// </summary>
			int m_nCurrentLine = -1;
			int m_nItemsCount = 0;
			Mode m_Mode = Mode.Edges | Mode.Grid;
			//=======
			public SelectLinesEnumeratorDoW(MonthDoWLabel _label, Document doc)
			{
				m_MonthDoWLabel = _label;
				m_doc = doc;
			}


			#region IEnumerable<SelectFrame.Line> Members

			IEnumerator<SelectFrame.Line> IEnumerable<SelectFrame.Line>.GetEnumerator()
			{
				// Each enumeration starts from the first line, also after one that was left early.
				Reset();
				return this;
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				Reset();
				return this;
			}

			#endregion

			#region IEnumerator<SelectFrame.Line> Members

			SelectFrame.Line IEnumerator<SelectFrame.Line>.Current
			{
				get 
				{
					Rectangle rc = m_MonthDoWLabel.GetInteriorRect();
					SelectFrame.Line line = new SelectFrame.Line();

					// Indices 0, 1, 2 and 3 are the left, top, right and bottom edges of the
					// interior.
					if (m_nCurrentLine <= 3)
					{
						line.Resizer = true;

						if (m_nCurrentLine == 0)
						{
							line.Begin.X = rc.Left;
							line.End.X = rc.Left;
							line.Begin.Y = rc.Top;
							line.End.Y = rc.Bottom;
						}
						else if (m_nCurrentLine == 1)
						{
							line.Begin.Y = rc.Top;
							line.End.Y = rc.Top;
							line.Begin.X = rc.Left;
							line.End.X = rc.Right;
						}
						else if (m_nCurrentLine == 2)
						{
							line.Begin.X = rc.Right;
							line.End.X = rc.Right;
							line.Begin.Y = rc.Top;
							line.End.Y = rc.Bottom;
						}
						else if (m_nCurrentLine == 3)
						{
							line.Begin.Y = rc.Bottom;
							line.End.Y = rc.Bottom;
							line.Begin.X = rc.Left;
							line.End.X = rc.Right;
						}
					}
					else
					{
						//--
						if (m_doc.DoWDirection == Common.DirectionType.Vertical)
						{
							// Grid index n lies n-3 steps from the start, where a step is the
							// interior length divided by the cell count. Example: height 140 and 7
							// cells give a step of 20, so index 4 is at Top+20.
							double lineStep = (double)rc.Height / m_nItemsCount;
							line.Begin.X = rc.Left;
							line.End.X = rc.Right;
							line.Begin.Y = (int)(rc.Top + lineStep * (m_nCurrentLine - 3));
							line.End.Y = line.Begin.Y;

						}
						else
						{
							double lineStep = (double)rc.Width / m_nItemsCount;
							line.Begin.Y = rc.Top;
							line.End.Y = rc.Bottom;
							line.Begin.X = (int)(rc.Left + lineStep * (m_nCurrentLine - 3));
							line.End.X = line.Begin.X;
						}
					}
					//--
					return line;
				}
			}

			#endregion

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get
				{
					return ((IEnumerator<SelectFrame.Line>)this).Current;
				}
			}

			public bool MoveNext()
			{
				bool bMovement = true;

				// The cell count is worked out once per pass, at the first MoveNext. It uses
				// WeeksInLine, or MaxWeeksCount when WeeksInLine is zero or less.
				if (m_nCurrentLine == -1)
				{
					//---
					Rectangle rc = m_MonthDoWLabel.GetInteriorRect();
					//---
					int intWEinL = Convert.ToInt32(m_doc.WeeksInLine);
					if (intWEinL > 0)
					{
						m_nItemsCount = 7 * intWEinL;
					}
					else
					{
						m_nItemsCount = 7 * m_doc.MaxWeeksCount;
					}
				}

				while (true)
				{
					m_nCurrentLine++;
					// Stopping at 4 + count - 1 yields count-1 grid lines, the boundaries between
					// cells. With 7 cells, indices 4 to 9 give six lines. Resetting to -1 lets the
					// same object be enumerated again.
					if (m_nCurrentLine == 4 +
						m_nItemsCount - 1)
					{
						m_nCurrentLine = -1;
						bMovement = false;
						break;
					}
					// Indices whose kind is not in Mode are skipped without being yielded.
					if (m_nCurrentLine <= 3)
					{
						if ((m_Mode & Mode.Edges) == 0)
						{
							continue;
						}
					}
					if (m_nCurrentLine > 3)
					{
						if ((m_Mode & Mode.Grid) == 0)
						{
							continue;
						}
					}
					break;
				}
				//---------
				
				return bMovement;
			}

			public void Reset()
			{
				m_nCurrentLine = -1;
			}
			#endregion

			#region IDisposable Members

			public void Dispose()
			{
			}
			#endregion
			//------
			public Mode Mode
			{
				set { m_Mode = value; }
			}
		}
	}
}
