using System.Drawing;
using System.Windows.Forms;

namespace elleLin
{
    // Summary:
    //     Provides a control to be incorporated into the TitleBar control.
    public class RevisedArrow : UserControl
    {
        #region Constructors

        // Summary:
        //     UC Constructor
        public RevisedArrow()
        {
            InitializeComponent();
        }
        #endregion


        #region Properties
        /// <summary>
        /// Expand selects arrowExpanded and Collapse selects arrowCollapsed. IsExpanded is the only
        /// member shown that changes the state.
        /// </summary>
        private enum ArrowState
        {
            Expand,
            Collapse
        }
        /// <summary>
        /// The expanded state shows the icon_collapse resource, and the collapsed state shows
        /// icon_expand.
        /// </summary>
        private Image arrowExpanded = Properties.Resources.icon_collapse;
        private Image arrowCollapsed = Properties.Resources.icon_expand;
        private Image arrowMouseOver = Properties.Resources.icon_expand_mouse_over;

        private bool m_hideArrow = false;
        // Summary:
        //     Determines if the expandable arrow should be hidden from the user. Default
        //     is false
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        public bool HideArrow
        {
            get { return m_hideArrow; }
            set
            {
                m_hideArrow = value;
                // Hide clears Visible, so a hidden arrow is not painted at all. The Invalidate
                // below only matters once the arrow is shown again.
                if (m_hideArrow)
                    this.Hide();
                else
                    this.Show();
                this.Invalidate();
            }
        }

        private bool m_isExpanded = false;
        // Summary:
        //     Determine the state of the expanding widget
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        public bool IsExpanded
        {
            get { return m_isExpanded; }
            set
            {
                m_isExpanded = value;
                m_arrowState = (value == true) ? ArrowState.Expand : ArrowState.Collapse;
                this.Invalidate();
            }
        }


        /// <summary>
        /// This starts at Expand while m_isExpanded starts false. The two agree after the first
        /// IsExpanded assignment, and RevisedTitleBar makes that assignment on every paint.
        /// </summary>
        ArrowState m_arrowState = ArrowState.Expand;

        #endregion

        #region Overridden Methods

        // Summary:
        //     Gives the control's window the transparent extended style
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is the Win32 WS_EX_TRANSPARENT extended style. With the empty
                // OnPaintBackground, pixels the icon leaves untouched show the title bar's
                // gradient instead of a filled box.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        // Summary:
        //     Prevents the drawing of the user control's background.
        //
        // Parameters:
        //   pevent:
        //     PaintEventArgs that contains event data.
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        #endregion


        #region Private Methods

        // Summary:
        //     Retrieves the correct arrow image depending on the state of the spinning
        //     arrow
        private Image GetArrowImage()
        {
            Image arrowImage = null;
            switch (m_arrowState)
            {
                case (ArrowState.Expand):
                    arrowImage = arrowExpanded;
                    break;
                case (ArrowState.Collapse):
                    arrowImage = arrowCollapsed;
                    break;
            }
            return arrowImage;
        }

        // Summary:
        //     Called when the control is repainted
        //
        // Parameters:
        //   e:
        //     PaintEventArgs that provides data pertaining to the event
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintArrow(e.Graphics);
        }

        // Summary:
        //     Paints the spinning arrow
        //
        // Parameters:
        //   g:
        //     A Graphics object that is used to paint the control.
        private void PaintArrow(Graphics g)
        {
            Image img = GetArrowImage();
            // The image is drawn 4 px down and 1 px left, stretched to the control's width but
            // kept at its own height.
            g.DrawImage(img, -1, 4, this.Width, img.Height);
            g.Dispose();
        }

        #endregion

        #region Variables

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Auto-Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (!(components == null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

    }
}
