/*
 * Models one calendar month as a floating ladder: a main ladder holds the month-name cell and a
 * nested ladder of day-of-week and day cells, all drawn over a month background label.
 * InitInstance(Document) must run before use, because it stores the document, builds the parts,
 * initializes each part with its parent, and subscribes to the document's direction events and to
 * the shared month-size event. Every month reads its size from the document's common month data,
 * so resizing one month through InnerRect changes that shared size and can shift the other months.
 * Direction changes set a flag that makes the next draw recalculate measures and readjust the days
 * cell.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;


namespace CalendarVisualDesigner
{
    /*
     * Month class.
     * --> MonthDoWCell - part of Month, which include names of days of week.
     * --> MonthDaysCell - part of Month pointing to localtion of MonthDaysLadder (day names)
     * --> MonthNameCell - part of Month, which include names of months
     * --> MonthDoWDaysLadder - part of Month, which include DoW and days ladders
     * --> MonthInYearType - each month must have its type defined
     */

    public class Month : FloatingLadder, IDocumentDependedItem
    {

        /// <summary>
        /// Numeric values match calendar month numbers, 1 through 12.
        /// </summary>
        public enum MonthInYearType
        {
            January = 1,
            Fabruary = 2,
            March = 3,
            April = 4,
            May = 5,
            June = 6,
            July = 7,
            August = 8,
            September = 9,
            October = 10,
            November = 11,
            December = 12,
        }

        #region Private fields
        private MonthDoWCell m_doWCell;
        private MonthDaysCell m_daysCell;
        private MonthNameCell m_nameCell;

        private MonthDoWDaysLadder m_doWDaysLadder;
        private MonthInYearType m_monthInYear;


        /// <summary>
        /// Top-left corner of the month. The size is not stored here but in the document's common
        /// month data.
        /// </summary>
        private Point m_pos = new Point();
        private Document m_doc;
        /// <summary>
        /// Set by the direction change handlers and read by InnerDraw to readjust the days cell
        /// before painting.
        /// </summary>
        private bool m_bNeedAdjustSideParams;
        #endregion

        #region Public methods
        public Month()
        {
        }

        public Month(MonthInYearType _monthInYear, Point _pos)
        {
            m_monthInYear = _monthInYear;
            m_pos = _pos;
        }


        public void InitInstance(Document doc)
        {
            // The document must be stored before base initialization, because the ladder and label
            // factories return null while it is unset.
            m_doc = doc;
            base.InitInstance(m_doc.View);

            // A second attempt, made only when base initialization produced no ladder.
            if (this.Ladder == null)
            {
                ReCreateLadder();
                ReCreateBackgroundLabel();
            }

            // Each part is initialized top-down with the ladder that contains it; the days and
            // name cells also receive this month.
            MainLadder.InitInstance(this, m_doc);
            DoWDaysLadder.InitInstance(this.Ladder, m_doc);
            DoWCell.InitInstance(DoWDaysLadder, m_doc);
            DaysCell.InitInstance(DoWDaysLadder, m_doc, this);
            NameCell.InitInstance(MainLadder, m_doc, this);
            ((MonthBackgroundLabel) BackgroundLabel).InitInstance(this, m_doc);

            // Every month subscribes, so each instance reacts to document-wide direction and size
            // changes.
            m_doc.ResetDoWDirection += new CalendarVisualDesigner.Document.ResetDoWDirectionEventHandler(OnDoWDirectionChanged);
            m_doc.ResetMonthNameDirection += new CalendarVisualDesigner.Document.ResetMonthNameDirectionEventHandler(OnMonthNameDirectionChanged);

            m_doc.CmnMonthData.ResetMonthSize += new CommonMonthData.ResetMonthSizeEventHandler(OnMonthSizeChanged);

            // Swapping cells in the day-of-week/days ladder invalidates the whole month area.
            DoWDaysLadder.CellsSwapped += new Ladder.CellsSwappedEventHandler(OnDoWDaysLadderCellsSwapped);
        }

        protected override Ladder CreateLadder()
        {
            // Without a document nothing is built, which keeps creation from running before
            // InitInstance(Document) has stored it.
            if (m_doc == null)
                return null;

            // create ladders
            m_doWCell = new MonthDoWCell();
            m_daysCell = new MonthDaysCell();
            m_nameCell = new MonthNameCell();

            m_doWDaysLadder = new MonthDoWDaysLadder();

            MonthMainLadder main = new MonthMainLadder();
            // Builds the tree: the nested ladder holds the day-of-week cell and then the days
            // cell, and the main ladder holds the name cell and then the nested ladder. The fields
            // keep direct references, so the lazy lookups further down need not scan.
            m_doWDaysLadder.FillContent(new Cell[] { m_doWCell, m_daysCell });
            main.FillContent(new Cell[] { m_nameCell, m_doWDaysLadder });

            return main;
        }

        protected override Label CreateBackgroundLabel()
        {
            if (m_doc == null)
                return null;
            return new MonthBackgroundLabel();
        }
        #endregion








        #region Public fields
        [Browsable(false)]
        public MonthInYearType MonthInYear
        {
            get
            {
                return m_monthInYear;
            }
            set
            {
                m_monthInYear = value;
                // SelectItemName is derived from the month, so the name-change notification
                // follows each assignment.
                this.DoSelectItemNameChanged();

            }
        }

        [XmlIgnore, Browsable(false)]
        public Point Pos
        {
            get
            {
                return m_pos;
            }
            set
            {
                m_pos = value;
            }
        }
        #endregion






        #region Overrided methods

        protected override Rectangle InnerRect
        {
            get
            {
                // Position comes from this month and size from the shared month data; before
                // initialization the size is empty.
                Rectangle res = new Rectangle(m_pos, Size.Empty);
                if (IsInitialized)
                {
                    // here we get already readjusted size
                    res.Size = m_doc.CmnMonthData.MonthItemSize;
                }
                return res;
            }
            set
            {
                if (IsInitialized)
                {
                    Rectangle rectOld = Rect;
                    int nRigtMove = 0;
                    int nBottomMove = 0;
                    // When the right edge stays put, the left edge has moved. Example: old X 10
                    // with width 100 and new X 30 with width 80 share a right edge of 110, giving
                    // a move of 20.
                    if (rectOld.Right == value.Right)
                    {
                        nRigtMove = rectOld.Width - value.Width;
                    }
                        
                    // The same rule applies vertically: an unchanged bottom edge means the top
                    // edge moved by the height difference.
                    if (rectOld.Bottom == value.Bottom)
                    {
                        nBottomMove = rectOld.Height - value.Height;
                    }


                    // Only a resize from the left or top shifts the months, by those amounts, with
                    // this month passed to MoveAllMonths.
                    if (nBottomMove != 0 || nRigtMove != 0)
                    {
                        m_doc.MoveAllMonths(nRigtMove, nBottomMove, this);
                    }
                    // here width and height will adjust
                    m_doc.CmnMonthData.SetMonthItemSize(value.Size, nRigtMove, nBottomMove);
                }

                // The new rectangle's X and Y become the stored position.
                if (!m_pos.Equals(value))
                {
                    m_pos.X = value.X;
                    m_pos.Y = value.Y;
                }
            }
        }


        [XmlIgnore]
        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                base.Rect = value;
            }
        }


        [DisplayName("Name")]
        [ReadOnly(true)]
        public override string SelectItemName
        {
            get
            {
                // Example: a month of MonthInYearType.March is listed as "Month: March".
                return "Month: " + m_monthInYear.ToString(); 
            }
        }

        [DisplayName("Is Visible"), XmlIgnore]
        public bool IsVisible
        {
            get
            {
                // Reads true when any one of the four labels is visible; assigning sets all four
                // to the same value.
                return this.NameCell.Label.IsVisible
                    || this.DoWCell.Label.IsVisible
                    || this.DaysCell.Label.IsVisible
                    || this.BackgroundLabel.IsVisible;
            }
            set
            {
                this.NameCell.Label.IsVisible = value;
                this.DoWCell.Label.IsVisible = value;
                this.DaysCell.Label.IsVisible = value;
                this.BackgroundLabel.IsVisible = value;
            }
        }


        protected override void InnerDraw(Graphics g, Graphics zoom_g)
        {
            // Measures are recalculated before the adjustment so that the days cell works from the
            // current size.
            if (m_bNeedAdjustSideParams)
            {
                RecalculateMeasures(zoom_g, null);
                AdjustSideParams();
            }
            base.InnerDraw(g, zoom_g);
        }


        #endregion




        #region Private and internal fields
        private MonthDoWCell DoWCell
        {
            get
            {
                // The field is null when the ladder was not built by CreateLadder, for example one
                // assigned through the Ladder property. The cell is then found by type among the
                // nested ladder's cells and cached, and it stays null if none matches.
                if (m_doWCell == null)
                {
                    foreach (Cell cell in DoWDaysLadder.Cells)
                    {
                        if (cell is MonthDoWCell)
                        {
                            m_doWCell = (MonthDoWCell)cell;
                            break;
                        }
                    }

                }
                return m_doWCell;
            }
        }

        private MonthDaysCell DaysCell
        {
            get
            {
                // Same lazy lookup as DoWCell, searching the nested ladder for the days cell.
                if (m_daysCell == null)
                {
                    foreach (Cell cell in DoWDaysLadder.Cells)
                    {
                        if (cell is MonthDaysCell)
                        {
                            m_daysCell = (MonthDaysCell)cell;
                            break;
                        }
                    }
                }
                return m_daysCell;
            }
        }

        private MonthNameCell NameCell
        {
            get
            {
                // Searches the main ladder rather than the nested one, since the name cell sits at
                // the top level.
                if (m_nameCell == null)
                {
                    foreach (Cell cell in this.Ladder.Cells)
                    {
                        if (cell is MonthNameCell)
                        {
                            m_nameCell = (MonthNameCell)cell;
                            break;
                        }
                    }
                }
                return m_nameCell;
            }
        }


        
        
        [Browsable(false), XmlIgnore]
        private MonthDoWDaysLadder DoWDaysLadder
        {
            get
            {
                if (m_doWDaysLadder == null)
                {
                    // The nested ladder is itself a cell of the main ladder and is found the same
                    // way.
                    foreach (Cell cell in this.Ladder.Cells)
                    {
                        if (cell is MonthDoWDaysLadder)
                        {
                            m_doWDaysLadder = (MonthDoWDaysLadder)cell;
                            break;
                        }
                    }
                }
                return m_doWDaysLadder;
            }
        }

        [Browsable(false), XmlIgnore]
        private MonthMainLadder MainLadder
        {
            get
            {
                // The cast relies on the ladder being a month main ladder, as CreateLadder builds
                // it.
                return (MonthMainLadder) this.Ladder;
            }
        }


        [XmlIgnore,Browsable(false)]
        public bool IsMonthNameHorz_MustBeInversed
        {
            get
            {
                // True when the day-of-week/days ladder is inversed and runs horizontally while
                // the main ladder runs vertically.
                return this.DoWDaysLadder.IsInversed
                    && DoWDaysLadder.Direction == Common.DirectionType.Horizontal
                    && MainLadder.Direction == Common.DirectionType.Vertical;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool IsMonthNameVert_MustBeInversed
        {
            get
            {
                // The mirror case: an inversed nested ladder running vertically inside a
                // horizontal main ladder.
                return this.DoWDaysLadder.IsInversed
                    && DoWDaysLadder.Direction == Common.DirectionType.Vertical
                    && MainLadder.Direction == Common.DirectionType.Horizontal;
            }
        }


        [XmlIgnore, Browsable(false)]
        public bool IsMonthName_MustBeInversed
        {
            get
            {
                return IsMonthNameHorz_MustBeInversed || IsMonthNameVert_MustBeInversed;
            }
        }
        #endregion




        protected override void OnChildChanged(SelectItem source)
        {
            // Any change in a child part marks the document as modified.
            m_doc.IsChanged = true;
        }


        #region Implementation of IDocumentDependedItem interface
        public void OnDoWDirectionChanged()
        {
            m_bNeedAdjustSideParams = true;

            Rectangle rectCurrent = Rect;
            if (!rectCurrent.IsEmpty)
            {
                // Only the January instance swaps width and height, so the swap is made once even
                // though every month receives this event. Example: 140x100 becomes 100x140, and an
                // empty rectangle is skipped.
                if (m_monthInYear == MonthInYearType.January)
                {
                    Rectangle rectNew = new Rectangle(rectCurrent.X, rectCurrent.Y, rectCurrent.Height, rectCurrent.Width);
                    this.Rect = rectNew;
                }
            }
        }

        public void OnMonthSizeChanged(Size szOld, Size szNew, int nLeftMove, int nTopMove)
        {
            Rectangle rectOulineInvalidate;

            Rectangle rectCurrent = Rect;
            // The repaint area spans the larger of the old and new sizes, so both outlines are
            // covered.
            rectOulineInvalidate = new Rectangle(rectCurrent.X, Rect.Y, Math.Max(szOld.Width, szNew.Width), Math.Max(szOld.Height, szNew.Height));

            // A positive move shifts the area back by that amount. Example: X 50, widths 100 and
            // 120, and a left move of 20 give an area starting at 30 and 120 wide, which is then
            // grown by one pixel on each side.
            if (nLeftMove > 0)
                rectOulineInvalidate.X -= nLeftMove;
            if (nTopMove > 0)
                rectOulineInvalidate.Y -= nTopMove;

            rectOulineInvalidate.Inflate(1, 1);

            // A selected month also needs its selection frame repainted, so the area is widened to
            // the frame's clip.
            if (this.IsSelected)
            {
                rectOulineInvalidate = this.GetSelectFrame().InflateToSelectFrameClip(rectOulineInvalidate);
            }

            View.ChangedRegion.AddRect(rectOulineInvalidate);
        }


        public void OnMonthNameDirectionChanged()
        {
            m_bNeedAdjustSideParams = true;
        }
        #endregion


        private void AdjustSideParams()
        {
            // Readjusts the days cell's fields first, then its label's margins, then its text
            // alignment.
            DaysCell.AdjustFields();
            DaysCell.GetLabel().AdjustMargins();
            ((MonthDaysLabel)DaysCell.GetLabel()).AdjustTextAlign();
        }

        private void OnDoWDaysLadderCellsSwapped()
        {
            // The whole month is queued for repaint because swapped cells change positions across
            // it.
            m_doc.View.ChangedRegion.AddRect(this.Rect);
        }
    }
}
