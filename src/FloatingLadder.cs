/*
 * Combines a ladder of cells with a background label into one floating item, with both parts built
 * by subclass factories during InitInstance. Drawing paints the label first and the ladder over
 * it, and the item's size is the larger of the two parts' minimum sizes in each dimension. Mouse
 * events go to the ladder, then the label, then the base item, stopping at the first that handles
 * them, while key presses reach the base item first. Subclasses supply CreateLadder and
 * CreateBackgroundLabel; either may return null, and parts already assigned through the Ladder or
 * BackgroundLabel properties are kept rather than rebuilt.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
    /*
     * This class defines floating ladder - the base class for Days Ladders. Ladders consists from cells 
     * --> each cell is defined by special Day Of Week, Day or Month parameter (like size ratio).
     */
    public abstract class FloatingLadder : FloatingItem, ISidePropertiesKeeper, IParent
    {
        #region Private fields
        private Ladder m_Ladder;
        private Label m_BackgroundLabel;
        #endregion

        #region Protected methods
        /// <summary>
        /// Called from ReCreateLadder only while no ladder exists; a null result leaves the item
        /// without a ladder.
        /// </summary>
        protected abstract Ladder CreateLadder();
        protected abstract Label CreateBackgroundLabel();
        #endregion


        #region Public methods
        public FloatingLadder()
        {
        }

        public override void InitInstance(IView _view) 
        {
            // Parts are created after base initialization, so a subclass whose factories depend on
            // its own fields must set those fields before calling this.
            base.InitInstance(_view);
            ReCreateLadder();
            ReCreateBackgroundLabel();
        }


        protected override void InnerDraw(Graphics g, Graphics zoom_g) 
        {
            // Measures are refreshed lazily, with the zoomed graphics, before anything is painted.
            if (NeedRecalculateMeasures)
                RecalculateMeasures(zoom_g, null);

            // The label is drawn first so that the ladder appears on top of it.
            m_BackgroundLabel.Draw(g, zoom_g);
            m_Ladder.Draw(g, zoom_g);
        }

        public override void RecalculateMeasures(System.Drawing.Graphics g, Cell cellSource)
        {
            Size sizeLabel = m_BackgroundLabel.GetMinSize(g);
            Size sizeLadder = m_Ladder.GetMinSize(g);

            // Example: a label minimum of 60x20 and a ladder minimum of 30x50 give 60x50.
            Size sizeMinPossible = new Size(Math.Max(sizeLabel.Width, sizeLadder.Width), Math.Max(sizeLabel.Height, sizeLadder.Height));


            // The rectangle only grows. With the example above, a current 50x40 becomes 60x50,
            // while 80x90 stays unchanged.
            Rectangle rectNewPos = Rect;
            if (rectNewPos.Width < sizeMinPossible.Width)
                rectNewPos.Width = sizeMinPossible.Width;
            if (rectNewPos.Height < sizeMinPossible.Height)
                rectNewPos.Height = sizeMinPossible.Height;

            // Assigned through InnerRect so that subclasses which store size elsewhere receive the
            // new value.
            this.InnerRect = rectNewPos;

            base.RecalculateMeasures(g, cellSource);
        }
        #endregion


        #region Public fields

        #region Public methods
        public void ReCreateLadder()
        {
            // Creates a ladder only when none exists, so one assigned through the Ladder property
            // is kept; in either case its ResetMeasures event is hooked up.
            if (m_Ladder == null)
                m_Ladder = CreateLadder(); 
            if (m_Ladder != null)
            {
                m_Ladder.ResetMeasures += new ResetMeasuresEventHandler(DoResetMeasures);
            }
        }

        public void ReCreateBackgroundLabel()
        {
            // Same rule as ReCreateLadder: an existing label is kept, and its ResetMinSize event
            // is routed to DoResetMinSize.
            if (m_BackgroundLabel == null)
                m_BackgroundLabel = CreateBackgroundLabel();
            if (m_BackgroundLabel != null)
            {
                m_BackgroundLabel.ResetMinSize += new Label.ResetMinSizeEventHandler(DoResetMinSize);
            }
        }



        [Browsable(false)]
        public Label BackgroundLabel
        {
            get
            {
                return m_BackgroundLabel;
            }
            set
            {
                m_BackgroundLabel = value;
            }
        }

        #endregion

        #endregion




        #region Implementation of ISideParamKeeper
        // from ISidePropertiesKeeper:
        object ISidePropertiesKeeper.OnSideParamChanged(Common.SideType side, Common.SideParamTypes sideParam, object value, Cell cellSource)
        {
            // Side parameter changes are accepted and ignored; the result is always a boxed zero.
            return 0;
        }
        #endregion





        #region Overrided methods
        public override Size GetMinSize(Graphics g)
        {
            Size sizeLadder = m_Ladder.GetMinSize(g);
            Size sizeLabel = m_BackgroundLabel.GetMinSize(g);

            // Same maximum rule as RecalculateMeasures, but the current rectangle is not
            // consulted.
            sizeLadder.Width = Math.Max(sizeLadder.Width, sizeLabel.Width);
            sizeLadder.Height = Math.Max(sizeLadder.Height, sizeLabel.Height);

            return sizeLadder;
        }


        public override bool OnMouseMove(MouseEventArgs e)
        {
            // The ladder has first claim on the mouse, then the label, and the base item only when
            // neither handled it.
            bool bHandled = m_Ladder.OnMouseMove(e);
            if (!bHandled)
            {
                bHandled = m_BackgroundLabel.OnMouseMove(e);
                if (!bHandled)
                    bHandled = base.OnMouseMove(e);
            }
            return bHandled;
        }

        public override bool OnMouseUp(MouseEventArgs e)
        {
            bool bHandled = m_Ladder.OnMouseUp(e);
            if (!bHandled)
            {
                bHandled = m_BackgroundLabel.OnMouseUp(e);
                if (!bHandled)
                    bHandled = base.OnMouseUp(e);
            }
            return bHandled;
        }

        public override bool OnMouseDown(MouseEventArgs e, bool bFrameCheck)
        {
            bool bHandled = m_Ladder.OnMouseDown(e, bFrameCheck);
            if (!bHandled)
            {
                bHandled = m_BackgroundLabel.OnMouseDown(e, bFrameCheck);
                if (!bHandled)
                    bHandled = base.OnMouseDown(e, bFrameCheck);
            }
            return bHandled;
        }


        public override bool OnKeyDown(KeyEventArgs e)
        {
            // Unlike the mouse handlers, the base item sees keys before the ladder and the label.
            bool bHandled = base.OnKeyDown(e);
            if (!bHandled)
            {
                bHandled = m_Ladder.OnKeyDown(e);
                if (!bHandled)
                {
                    bHandled = m_BackgroundLabel.OnKeyDown(e);
                }
            }
            return bHandled;
        }
       
        [Browsable(false), XmlIgnore]
        public override IChild[] Children
        {
            get
            {
                // Always two entries, with the ladder first; an entry is null when that part was
                // never created.
                IChild[] res = new IChild[2];
                res[0] = this.m_Ladder;
                res[1] = this.m_BackgroundLabel;

                return res;
            }
        }

        #endregion

        [Browsable(false)]
        public Ladder Ladder
        {
            get
            {
                return m_Ladder;
            }
            set
            {
                m_Ladder = value;
            }
        }
    }
}
