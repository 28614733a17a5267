/*
 * Supplies the selection frame for labels: four edge lines and four handles at the middle of the
 * edges, all around the label's interior rectangle. Handle drags and arrow keys are turned into
 * margin changes. A capture stores the starting margins; mouse moves apply their offset to that
 * snapshot and a cancel restores it, while key moves add to the current margins. The month-days
 * variant adds interior grid lines at the boundaries between day cells and can filter edges and
 * grid lines by a Mode flag set. GetGridLines applies such a filter for one pass and then restores
 * all the flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace CalendarVisualDesigner
{
    public class LabelSelectFrame : SelectFrame
    {
        /// <summary>
        /// Acts as both enumerable and enumerator: GetEnumerator resets and returns this same
        /// instance, so two loops running at once share one position.
        /// </summary>
        public class SelectLinesEnumerator : IEnumerator, IEnumerable
        {
            Label m_Label;
            int m_nCurrentHandler = -1;

            public SelectLinesEnumerator(Label _label)
            {
                m_Label = _label;
            }

            #region IEnumerable Members

            public IEnumerator GetEnumerator()
            {
                Reset();
                return this;
            }

            #endregion

            #region IEnumerator Members

            /// <summary>
            /// Rebuilds the line from the label's current interior rectangle on every read, so the
            /// lines follow resizes. Index 0 is the left edge, 1 the top, 2 the right and 3 the
            /// bottom; any other index gives a default line still marked as a resizer.
            /// </summary>
            public object Current
            {
                get
                {
                    Rectangle rect = m_Label.GetInteriorRect();
                    SelectFrame.Line line = new SelectFrame.Line();
                    line.Resizer = true;
                    if (m_nCurrentHandler == 0)
                    {
                        line.Begin.X = rect.Left; line.End.X = rect.Left;
                        line.Begin.Y = rect.Top; line.End.Y = rect.Bottom;
                    }
                    else if (m_nCurrentHandler == 1)
                    {
                        line.Begin.Y = rect.Top; line.End.Y = rect.Top;
                        line.Begin.X = rect.Left; line.End.X = rect.Right;
                    }
                    else if (m_nCurrentHandler == 2)
                    {
                        line.Begin.X = rect.Right; line.End.X = rect.Right;
                        line.Begin.Y = rect.Top; line.End.Y = rect.Bottom;
                    }
                    else if (m_nCurrentHandler == 3)
                    {
                        line.Begin.Y = rect.Bottom; line.End.Y = rect.Bottom;
                        line.Begin.X = rect.Left; line.End.X = rect.Right;
                    }

                    return line;
                }
            }

            /// <summary>
            /// Steps through 0 to 3. The fifth call returns false and resets to -1, so the next
            /// foreach can start without a separate Reset.
            /// </summary>
            public bool MoveNext()
            {
                bool result = true;

                m_nCurrentHandler++;

                if (m_nCurrentHandler == 4)
                {
                    m_nCurrentHandler = -1;
                    result = false;
                }

                return result;
            }

            public void Reset()
            {
                m_nCurrentHandler = -1;
            }

            #endregion
        }



        /// <summary>
        /// Four handles, one at the middle of each edge.
        /// </summary>
        int _nHandlersCount = 4;
        SelectLinesEnumerator m_linesEnum;
        /// <summary>
        /// Margins saved by OnHandlerCapture. Mouse moves and cancel both work from this snapshot.
        /// </summary>
        Common.Fields m_initHandledMargins;

        public LabelSelectFrame(SelectItem Item)
            : base(Item)
        {
            // The item must be a Label, or the cast throws.
            m_linesEnum = new SelectLinesEnumerator((Label)m_Item);
        }

        public override Rectangle GetSelectionArea()
        {
            return ((Label)m_Item).GetInteriorRect();
        }

        public override IEnumerable GetSelectLines()
        {
            return m_linesEnum;
        }


        public override int GetHandlersCount()
        {
            return _nHandlersCount;
        }

        /// <summary>
        /// Handler numbers follow the line order, each at the middle of its edge. Example: an
        /// interior of (10,20) to (110,60) puts handler 1 at ((10+110)/2, 20) = (60,20). An unknown
        /// number gives Point.Empty.
        /// </summary>
        public override Point GetHandlerPos(int nHandler)
        {
            Point pos = Point.Empty;

            Rectangle Rect = ((Label)m_Item).GetInteriorRect();

            if (nHandler == 0)
            {
                pos.X = Rect.Left; pos.Y = (Rect.Bottom + Rect.Top) / 2;
            }
            else if (nHandler == 1)
            {
                pos.X = (Rect.Left + Rect.Right) / 2; pos.Y = Rect.Top;
            }
            else if (nHandler == 2)
            {
                pos.X = Rect.Right; pos.Y = (Rect.Bottom + Rect.Top) / 2;
            }
            else if (nHandler == 3)
            {
                pos.X = (Rect.Left + Rect.Right) / 2; pos.Y = Rect.Bottom;
            }

            return pos;
        }

        public override Cursor GetHandlerCursor(int nHandler)
        {
            Cursor result = Cursor.Current;
            // Side handles get a horizontal resize cursor and top and bottom handles a vertical
            // one; any other number keeps the current cursor.
            if (nHandler == 0 || nHandler == 2)
            {
                result = Cursors.SizeWE;
            }
            else if (nHandler == 1 || nHandler == 3)
            {
                result = Cursors.SizeNS;
            }

            return result;
        }

        public override int GetKeyProcessHandler(Keys key)
        {
            // Reads the live modifier state, not the key argument, so the caller passes only the
            // key code.
            bool bShiftKeyIsPressed = ((Control.ModifierKeys & Keys.Shift) != 0);

            int nResizerToProcess = nNullHandler_;
            // Arrows move the left or top edge, and with Shift held the right or bottom edge
            // instead. Any other key returns nNullHandler_.
            if (key == Keys.Left || key == Keys.Right)
            {
                if (bShiftKeyIsPressed)
                {
                    nResizerToProcess = 2;
                }
                else
                {
                    nResizerToProcess = 0;
                }
            }
            else if (key == Keys.Up || key == Keys.Down)
            {
                if (bShiftKeyIsPressed)
                {
                    nResizerToProcess = 3;
                }
                else
                {
                    nResizerToProcess = 1;
                }
            }

            return nResizerToProcess;
        }

        public override void OnHandlerCapture(int nHandler)
        {
            Label label = (Label)m_Item;
            // Snapshot taken at the start of a drag, used later by mouse moves and by cancel.
            m_initHandledMargins = label.Margins;
        }

        public override void OnHandlerMove(int nHandler, Size sizeMove, bool bMouse)
        {
            Label label = (Label)m_Item;
            Common.Fields marginsToApply;
            // Mouse moves add sizeMove to the margins saved at capture, so sizeMove is taken as
            // the offset from the start of the drag. Key moves add to the current margins, so each
            // press builds on the one before.
            if (bMouse)
                marginsToApply = m_initHandledMargins;
            else
                marginsToApply = label.Margins;

            // Left and top margins grow with a positive move while right and bottom margins
            // shrink, so the edge follows the pointer. Example: a saved Left of 5 with a drag of
            // 12 requests 17, and a saved Right of 20 with the same drag requests 8.
            if (nHandler == 0 || nHandler == 2)
            {
                if (nHandler == 0)
                {
                    label.SetMargins(Common.SideType.Left, marginsToApply.Left + sizeMove.Width, false);
                }
                else if (nHandler == 2)
                {
                    label.SetMargins(Common.SideType.Right, marginsToApply.Right - sizeMove.Width, false);
                }
            }
            else if (nHandler == 1 || nHandler == 3)
            {
                if (nHandler == 1)
                {
                    label.SetMargins(Common.SideType.Top, marginsToApply.Top + sizeMove.Height, false);
                }
                else if (nHandler == 3)
                {
                    label.SetMargins(Common.SideType.Bottom, marginsToApply.Bottom - sizeMove.Height, false);
                }
            }

            // Raises the item's property-changed notification after every move.
            m_Item.DoSelectItemPropertyChanged();
        }

        public override void OnHandlerCancel(int nHandler)
        {
            Label label = (Label)m_Item;
            // Restores the snapshot from OnHandlerCapture, so a capture must come before any
            // cancel.
            label.Margins = m_initHandledMargins;
            m_Item.DoSelectItemPropertyChanged();
        }

    }

    public class MonthDaysLabelSelectFrame : LabelSelectFrame
    {
        /// <summary>
        /// Bit flags with power-of-two values, so they combine with |.
        /// </summary>
        public enum Mode
        {
            None = 0,
            HorizontalGrid = 1,
            VerticalGrid=2,
            Edges=4,
        }

        /// <summary>
        /// Index 0 to 3 are the edges, as in the label frame. Next come m_nHorzItemsCount - 1
        /// vertical lines between columns, then m_nVertItemsCount - 1 horizontal lines between
        /// rows.
        /// </summary>
        public class SelectLinesEnumeratorDays : IEnumerator<Line>, IEnumerable<Line>
        {
            public SelectLinesEnumeratorDays(MonthDaysLabel _label, Document doc)
            {
                m_MonthDaysLabel = _label;
                m_doc = doc;
            }

            #region IEnumerable Members

            System.Collections.IEnumerator IEnumerable.GetEnumerator()
            {
                Reset();
                return this;
            }

            #endregion

            #region IEnumerable<SelectFrame.Line> Members

            IEnumerator<Line> IEnumerable<Line>.GetEnumerator()
            {
                Reset();
                return this;
            }

            #endregion


            int m_nCurrentLine = -1;

            /// <summary>
            /// All kinds are enabled by default, and GetGridLines restores this default after a
            /// filtered pass.
            /// </summary>
            MonthDaysLabelSelectFrame.Mode m_Mode = MonthDaysLabelSelectFrame.Mode.HorizontalGrid | MonthDaysLabelSelectFrame.Mode.VerticalGrid | MonthDaysLabelSelectFrame.Mode.Edges;

            public MonthDaysLabelSelectFrame.Mode Mode
            {
                set { m_Mode = value; }
            }

            #region IEnumerator Members
            MonthDaysLabel m_MonthDaysLabel;

            Document m_doc;
            /// <summary>
            /// Column width and row height, worked out on the first MoveNext of each pass.
            /// </summary>
            double m_fStepX, m_fStepY;
            int m_nHorzItemsCount;
            int m_nVertItemsCount;
            /// <summary>
            /// A grid index i first gives vertical lines at Left + stepX*(i-3), then horizontal
            /// lines at Top + stepY*(i-3-columns+1). Example: 7 columns over a width of 140 give a
            /// step of 20, so index 4 lies at Left+20 and index 10 is the first row line.
            /// </summary>
            Line IEnumerator<Line>.Current
            {
                get
                {
                    Rectangle rect = m_MonthDaysLabel.GetInteriorRect();
                    SelectFrame.Line line = new SelectFrame.Line();
                    if (m_nCurrentLine <= 3)
                    {
                        line.Resizer = true;
                        if (m_nCurrentLine == 0)
                        {
                            line.Begin.X = rect.Left; line.End.X = rect.Left;
                            line.Begin.Y = rect.Top; line.End.Y = rect.Bottom;
                        }
                        else if (m_nCurrentLine == 1)
                        {
                            line.Begin.Y = rect.Top; line.End.Y = rect.Top;
                            line.Begin.X = rect.Left; line.End.X = rect.Right;
                        }
                        else if (m_nCurrentLine == 2)
                        {
                            line.Begin.X = rect.Right; line.End.X = rect.Right;
                            line.Begin.Y = rect.Top; line.End.Y = rect.Bottom;
                        }
                        else if (m_nCurrentLine == 3)
                        {
                            line.Begin.Y = rect.Bottom; line.End.Y = rect.Bottom;
                            line.Begin.X = rect.Left; line.End.X = rect.Right;
                        }
                    }
                    else
                    {
                        if (m_nCurrentLine <= 3 + m_nHorzItemsCount - 1)
                        {
                            line.Begin.X = (int)(rect.Left + m_fStepX * (m_nCurrentLine - 3)); line.End.X = line.Begin.X;
                            line.Begin.Y = rect.Top; line.End.Y = rect.Bottom;
                        }
                        else
                        {
                            line.Begin.X = rect.Left; line.End.X = rect.Right;
                            line.Begin.Y = (int)(rect.Top + m_fStepY * (m_nCurrentLine - 3 - m_nHorzItemsCount + 1)); line.End.Y = line.Begin.Y;
                        }

                    }
                    return line;
                }
            }

            object IEnumerator.Current
            {
                get { return ((IEnumerator<Line>)this).Current; }
            }

            /// <summary>
            /// On the first call of a pass the grid is sized from the document. In the vertical
            /// day-of-week direction the rows are 7 per week, using WeeksInLine when it is positive
            /// and MaxWeeksCount otherwise, and the columns are MaxWeeksCountInLine. The horizontal
            /// direction swaps the two. Example: horizontal with WeeksInLine 1 and
            /// MaxWeeksCountInLine 6 gives 7 columns and 6 rows.
            /// </summary>
            public bool MoveNext()
            {
                bool result = true;

                if (m_nCurrentLine == -1)
                {
                    Rectangle rect = m_MonthDaysLabel.GetInteriorRect();

                    int nWeeksCount = Convert.ToInt32(m_doc.WeeksInLine);
                    if (m_doc.DoWDirection == Common.DirectionType.Vertical)
                    {
                        if (nWeeksCount > 0)
                        {
                            m_nVertItemsCount = 7 * nWeeksCount;
                        }
                        else
                        {
                            m_nVertItemsCount = 7 * m_doc.MaxWeeksCount;
                        }
                        m_nHorzItemsCount = m_doc.MaxWeeksCountInLine;
                    }
                    else
                    {
                        m_nVertItemsCount = m_doc.MaxWeeksCountInLine;
                        if (nWeeksCount > 0)
                        {
                            m_nHorzItemsCount = 7 * nWeeksCount;
                        }
                        else
                        {
                            m_nHorzItemsCount = 7 * m_doc.MaxWeeksCount;
                        }
                    }

                    m_fStepX = (double)rect.Width / (double)m_nHorzItemsCount;
                    m_fStepY = (double)rect.Height / (double)m_nVertItemsCount;
                }


                // Skips indices whose kind is turned off in m_Mode. The end index is 4 + (columns
                // - 1) + (rows - 1), which is 15 for 7 by 6; there the call returns false and
                // resets to -1.
                while (true)
                {
                    m_nCurrentLine++;

                    if (m_nCurrentLine == 4 + m_nHorzItemsCount - 1 + m_nVertItemsCount - 1)
                    {
                        m_nCurrentLine = -1;
                        result = false;
                        break;
                    }

                    if ((m_nCurrentLine <= 3) && ((m_Mode & MonthDaysLabelSelectFrame.Mode.Edges) == 0))
                    {
                        continue;
                    }

                    if ((m_nCurrentLine > 3) && (m_nCurrentLine <= 3 + m_nHorzItemsCount - 1) && ((m_Mode & MonthDaysLabelSelectFrame.Mode.VerticalGrid) == 0))
                    {
                        continue;
                    }

                    if ((m_nCurrentLine > 3 + m_nHorzItemsCount - 1) && ((m_Mode & MonthDaysLabelSelectFrame.Mode.HorizontalGrid) == 0))
                    {
                        continue;
                    }
                    return result;
                }

                return result;
            }

            public void Reset()
            {
                m_nCurrentLine = -1;
            }

            #endregion



            #region IDisposable Members

            /// <summary>
            /// Nothing to release; present because IEnumerator&lt;Line&gt; requires it.
            /// </summary>
            public void Dispose()
            {

            }

            #endregion
        }


        SelectLinesEnumeratorDays m_linesEnumDays;
        public MonthDaysLabelSelectFrame(MonthDaysLabel Item, Document doc)
            : base(Item)
        {
            m_linesEnumDays = new SelectLinesEnumeratorDays(Item, doc);
        }

        public override IEnumerable GetSelectLines()
        {
            return m_linesEnumDays;
        }

        /// <summary>
        /// AddRange enumerates through the generic GetEnumerator, which resets first, so the list
        /// holds one complete filtered pass. All the flags are then set back so that GetSelectLines
        /// keeps returning both edges and grid lines.
        /// </summary>
        public IEnumerable<Line> GetGridLines(Mode mode)
        {
            List<Line> result = new List<Line>();

            m_linesEnumDays.Mode = mode;
            result.AddRange(m_linesEnumDays);
            m_linesEnumDays.Mode = Mode.HorizontalGrid | Mode.VerticalGrid | Mode.Edges;

            return result;
        }

    }
}
