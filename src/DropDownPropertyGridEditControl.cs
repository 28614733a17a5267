/*
 * A base class for controls shown inside a property grid's drop-down editor, which need to know
 * whether the user dismissed the drop-down with Escape. BeforeDropDown clears the flag and
 * installs an application-wide message filter, which raises an event on an Escape key-down, and
 * that event sets the flag. AfterDropDown unhooks and removes the filter, so the two calls must
 * come as a pair around each drop-down. Key previews inside the control also set the flag and,
 * when the control sits directly on a form, close that form.
 */
using System.Windows.Forms;

namespace CalendarVisualDesigner
{
    public class DropDownPropertyGridEditControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set by either Escape path, read and reset through IsCanceled, and cleared at the start
        /// of each drop-down.
        /// </summary>
        private bool m_bEscWasPressed;

        protected void OnEscIsPressed()
        {
            m_bEscWasPressed = true;
        }

        /// <summary>
        /// Mono's property grid runs the drop-down in a message loop of its own, which passes no
        /// message filter and does not close on Escape; hiding the drop-down's form ends it.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == 0x100 && m.WParam.ToInt32() == 27 && Parent is Form) //WM_KEYDOWN, ESC key
            {
                OnEscIsPressed();
                Form form = (Form)Parent;
                form.Controls.Remove(this);
                form.Hide();
                // Returning true marks the key as consumed, so it is not processed further.
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }

        public bool IsCanceled
        {
            get
            {
                return m_bEscWasPressed;
            }
            set
            {
                m_bEscWasPressed = value;
            }
        }

        /// <summary>
        /// The field is static, so the new filter serves every instance on its next BeforeDropDown.
        /// </summary>
        protected void SetFilter(MsgFilter filter)
        {
            m_MsgFilter = filter;
        }

        public class MsgFilter : IMessageFilter
        {
            public delegate void EscIsPressedEventHandler();
            public event EscIsPressedEventHandler EscIsPressed;
            
            /// <summary>
            /// Returns false in every case, so the key-down still reaches its target; the filter
            /// only observes.
            /// </summary>
            public virtual bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == 0x100) //WM_KEYDOWN
                {
                    if (m.WParam.ToInt32() == 27 &&
                        EscIsPressed != null) //if ESC key
                    {
                        EscIsPressed();
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Creates the shared filter on first use. Each call adds one more subscription and one
        /// more registration, so it must be matched by AfterDropDown, or the handler runs once per
        /// unmatched call.
        /// </summary>
        public virtual void BeforeDropDown()
        {
            if (m_MsgFilter == null)
                m_MsgFilter = new MsgFilter();

            m_bEscWasPressed = false;

            m_MsgFilter.EscIsPressed += new MsgFilter.EscIsPressedEventHandler(OnEscIsPressed);

            Application.AddMessageFilter(m_MsgFilter);
        }

        public void AfterDropDown()
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // subscription that BeforeDropDown added for this instance.
            m_MsgFilter.EscIsPressed -= new MsgFilter.EscIsPressedEventHandler(OnEscIsPressed);
            Application.RemoveMessageFilter(m_MsgFilter);
        }

        /// <summary>
        /// Static, so one filter is shared by all instances of this control and its subclasses.
        /// </summary>
        private static MsgFilter m_MsgFilter = null;
    }
}
