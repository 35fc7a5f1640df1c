using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace elleLin
{
    /// <summary>
    /// Rounded gradient title bar with a caption and a child RevisedArrow. Its look follows three
    /// states: Normal, Highlighted and Pressed. A mouse-up only raises TitleBarClicked or
    /// TitleBarRightClicked and never changes Clicked itself.
    /// </summary>
    public class RevisedTitleBar : UserControl
    {
        #region Constructors

        // Summary:
        //     UC Constructor
        public RevisedTitleBar()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Definitions

        // Summary:
        //     Occurs when the mouse button is clicked from over this control
        public event System.EventHandler TitleBarClicked;

        // Summary:
        //     Occurs when the mouse right button is clicked from over this control
        public event System.EventHandler TitleBarRightClicked;

        #endregion

        #region Enums

        /// <summary>
        /// Pressed is entered and left only through Clicked. Hover changes never override it, so a
        /// pressed bar keeps its colors while the mouse moves over it and away.
        /// </summary>
        private enum TitleBarState
        {
            Normal,
            Highlighted,
            Pressed
        }
        #endregion

        #region Properties

        // Summary:
        //     The primary color of the bar
        public Color BaseTop
        {
            get { return m_baseTop; }
            set
            {
                m_baseTop = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     The base color the bar fades to
        public Color BaseBottom
        {
            get { return m_baseBottom; }
            set
            {
                m_baseBottom = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     The primary color of the bar while it's moused over
        public Color MouseOverTop
        {
            get { return m_mouseOverTop; }
            set
            {
                m_mouseOverTop = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     The base color the bar fades to while it's moused over
        public Color MouseOverBottom
        {
            get { return m_mouseOverBottom; }
            set
            {
                m_mouseOverBottom = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     The primary color of the bar when it is clicked
        public Color ClickedTop
        {
            get { return m_clickedTop; }
            set
            {
                m_clickedTop = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     The base color the bar fades to when it is clicked
        public Color ClickedBottom
        {
            get { return m_clickedBottom; }
            set
            {
                m_clickedBottom = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     Color of the border surrounding the control
        [System.ComponentModel.DefaultValue(typeof(Color), "147, 144, 135")]
        [System.ComponentModel.Category("Appearance")]
        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                m_borderColor = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     Size of the border surrounding the control. Default is 1.0f
        [System.ComponentModel.DefaultValue(1.0f)]
        [System.ComponentModel.Category("Appearance")]
        public float BorderSize
        {
            get { return m_borderSize; }
            set
            {
                m_borderSize = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     Size of the corners of the control. Default is 5,5
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(typeof(Size), "5,5")]
        public Size CornerSize
        {
            get { return m_cornerSize; }
            set
            {
                m_cornerSize = value;
                this.Invalidate();
            }
        }

        // Summary:
        //     Determines if the control is in the clicked state. Default is False
        public bool Clicked
        {
            get { return m_clicked; }
            set
            {
                m_clicked = value;
                // Clearing Clicked goes to Normal even if the mouse is still over the bar.
                // Highlighted returns on the next MouseEnter.
                m_titleBarState = (value) ? TitleBarState.Pressed : TitleBarState.Normal;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Determines if the spinning arrow is hidden
        /// </summary>
        public bool HideArrow
        {
            // This forwards to the child arrow, which hides its whole window rather than painting
            // nothing.
            get { return revisedArrow1.HideArrow; }
            set { revisedArrow1.HideArrow = value; }
        }

        private Color m_borderColor = Color.FromArgb(147, 144, 135);
        private float m_borderSize = 1.0F;
        private Size m_cornerSize = new Size(5, 5);
        private TitleBarState m_titleBarState = TitleBarState.Normal;
        private bool m_clicked = false;
        private int m_textMarginLeft = 12;
        /// <summary>
        /// This width is subtracted from the control's width to size the caption box. At the
        /// default 237 px width the caption spans x = 12 to 191, clear of the arrow at x = 211 to
        /// 227.
        /// </summary>
        private int m_textMarginRight = 58;
        private Color m_baseTop = ColorTranslator.FromHtml("0xFFFFFF");
        private Color m_baseBottom = ColorTranslator.FromHtml("0xC9C9C9");
        private Color m_mouseOverTop = ColorTranslator.FromHtml("0x8E8E8E");
        private Color m_mouseOverBottom = ColorTranslator.FromHtml("0xBBBBBB");
        private Color m_clickedTop = ColorTranslator.FromHtml("0xFFA84B");
        private Color m_clickedBottom = ColorTranslator.FromHtml("0xF17028");

        #endregion

        #region Overridden Methods

        // Summary:
        //     Gives the control's window the transparent extended style
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is WS_EX_TRANSPARENT. Together with the empty OnPaintBackground, it lets
                // the parent show through outside the rounded outline at the corners.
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

        // Summary:
        //     Used when the control is redrawn
        //
        // Parameters:
        //   e:
        //     PaintEventArgs that contains event data.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The gradient must be drawn before the caption that sits on it. PaintArrow draws
            // nothing here; it only syncs the child arrow, which paints in its own window.
            PaintBackground(e.Graphics);
            PaintArrow(e.Graphics);
            PaintCaption(e.Graphics);
        }
        #endregion

        #region Paint Methods

        // Summary:
        //     Draws the background and border of the control
        //
        // Parameters:
        //   g:
        //     A Graphics object that is used to draw the control
        private void PaintBackground(Graphics g)
        {
            // set high quality
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (GraphicsPath path = MakeOutlinePath())
            // fill and stroke the path (using anti-aliasing to do smooth lines)
            using (Brush fill = MakeFillBrush())
            using (Pen stroke = new Pen(BorderColor, BorderSize))
            {
                g.FillPath(fill, path);
                g.DrawPath(stroke, path);
            }
        }

        // Summary:
        //     Builds the rounded outline path of the title bar
        private GraphicsPath MakeOutlinePath()
        {
            GraphicsPath path = new GraphicsPath();
        
            // calculate shape
            int w = this.Width;
            int h = this.Height;

            // The right and bottom corner boxes start one pixel in, so the arcs end at Width - 1
            // and Height - 1 and the border stays inside the client area. Example: 237 x 35 with 5
            // x 5 corners gives x1 = 231 and y1 = 29, so the right arcs end at x = 236.
            int x1 = w - (CornerSize.Width + 1);
            int y1 = h - (CornerSize.Height + 1);

            // build the shape    
            Rectangle r0 = new Rectangle(0, 0, CornerSize.Width, CornerSize.Height);
            Rectangle r1 = new Rectangle(x1, 0, CornerSize.Width, CornerSize.Height);
            Rectangle r2 = new Rectangle(0, y1, CornerSize.Width, CornerSize.Height);
            Rectangle r3 = new Rectangle(x1, y1, CornerSize.Width, CornerSize.Height);
            float flat = 90; // each corner is a quarter arc
            // The arcs go clockwise from the top-left (180, 270, 360, 90 degrees), so the lines
            // the path adds between consecutive arcs form the top, right and bottom edges.
            path.AddArc(r0, 180, flat);
            path.AddArc(r1, 270, flat);
            path.AddArc(r3, 360, flat);
            path.AddArc(r2, 90, flat);

            // Closing the figure adds the left edge, from the bottom-left arc back to the top-left
            // arc.
            path.CloseAllFigures();
            return path;
        }

        // Summary:
        //     Builds the brush used to paint the background of the control
        private Brush MakeFillBrush()
        {
            // This is a vertical gradient: the state's top color at y = 0 blends to its bottom
            // color at y = Height.
            return new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), GetBaseColor(), GetGradientColor());
        }

        // Summary:
        //     Gets the starting color of the gradient, based on the control's state
        private Color GetBaseColor()
        {
            // White is returned only if the state holds a value outside the enum.
            Color c = Color.White;
            switch (m_titleBarState)
            {
                case (TitleBarState.Normal):
                    c = BaseTop;
                    break;
                case (TitleBarState.Highlighted):
                    c = MouseOverTop;
                    break;
                case (TitleBarState.Pressed):
                    c = ClickedTop;
                    break;
            }
            return c;
        }

        // Summary:
        //     Gets the control's secondary color of the gradient, based on it's state
        private Color GetGradientColor()
        {
            Color c = Color.White;
            switch (m_titleBarState)
            {
                case (TitleBarState.Normal):
                    c = BaseBottom;
                    break;
                case (TitleBarState.Highlighted):
                    c = MouseOverBottom;
                    break;
                case (TitleBarState.Pressed):
                    c = ClickedBottom;
                    break;
            }
            return c;
        }

        // Summary:
        //     Gets the primary color of the control's font, based on it's state
        private Color GetFontColor()
        {
            Color c = Color.White;
            switch (m_titleBarState)
            {
                case (TitleBarState.Normal):
                    c = ColorTranslator.FromHtml("0x525252");
                    break;
                case (TitleBarState.Highlighted):
                    c = ColorTranslator.FromHtml("0x363231");
                    break;
                case (TitleBarState.Pressed):
                    c = ColorTranslator.FromHtml("0xFFFFFF");
                    break;
            }
            return c;
        }

        // Summary:
        //     Gets the control's font shadow color, based on the its state
        private Color GetFontShadowColor()
        {
            Color c = Color.White;
            switch (m_titleBarState)
            {
                case (TitleBarState.Normal):
                    c = ColorTranslator.FromHtml("0xFFFFFF");
                    break;
                case (TitleBarState.Highlighted):
                    c = ColorTranslator.FromHtml("0xC8C8C8");
                    break;
                case (TitleBarState.Pressed):
                    c = ColorTranslator.FromHtml("0x9C4414");
                    break;
            }
            return c;
        }

        // Summary:
        //     Paints the arrow
        private void PaintArrow(Graphics g)
        {
            // This runs on every paint, so the arrow image always follows Clicked: a pressed bar
            // shows the expanded arrow.
            revisedArrow1.IsExpanded = m_clicked;
        }

        // Summary:
        //     Paints the text of the control
        private void PaintCaption(Graphics g)
        {
            if (Text.Length > 0)
            {
                // A new 14 px bold Arial font is created and disposed on each caption paint.
                using (TitleFont = new Font("Arial", 14f, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel))
                using (SolidBrush brush = new SolidBrush(GetFontColor()))
                using (SolidBrush shadowBrush = new SolidBrush(GetFontShadowColor()))
                using (StringFormat drawFormat = new StringFormat())
                {
                   

                    SizeF textSize = g.MeasureString(this.Text, TitleFont);

                    // The box is centred vertically. Example: at the default 35 px height, a
                    // measured text height of 16 puts the box at y = 9.5.
                    RectangleF r = new RectangleF(
                                            m_textMarginLeft,
                                            (this.Height - textSize.Height) / 2,
                                            this.Width - m_textMarginRight,
                                            textSize.Height);

                    // Text that does not fit the box is cut with an ellipsis instead of running
                    // under the arrow.
                    drawFormat.Trimming = StringTrimming.EllipsisCharacter;

                    // ClearType rendering is used only when win32proxy reports it enabled;
                    // otherwise grayscale antialiasing is used.
                    g.TextRenderingHint = (win32proxy.IsClearTypeEnabled()) ? System.Drawing.Text.TextRenderingHint.ClearTypeGridFit : System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    // The shadow is drawn first so the caption covers it. Normally it sits 1 px
                    // above the text, giving a raised look; when pressed it sits 1 px below,
                    // giving a sunken look.
                    if (m_titleBarState != TitleBarState.Pressed)
                    {
                        g.DrawString(Text, TitleFont, shadowBrush, new RectangleF(r.Location.X, r.Location.Y - 1, r.Width, r.Height), drawFormat);
                        g.DrawString(Text, TitleFont, brush, r, drawFormat);
                    }
                    else
                    {
                        g.DrawString(Text, TitleFont, shadowBrush, new RectangleF(r.Location.X, r.Location.Y + 1, r.Width, r.Height), drawFormat);
                        g.DrawString(Text, TitleFont, brush, r, drawFormat);
                    }
                }

            }
        }

        #endregion

        #region Control Methods

        // Summary:
        //     Determines if the mouse has entered the user control
        //
        // Parameters:
        //   sender:
        //     Object that raised the event
        //
        //   e:
        //     EventArgs that contains event data.
        private void RevisedTitleBar_MouseEnter(object sender, EventArgs e)
        {
            // Hover only switches between Normal and Highlighted, so a Pressed bar stays Pressed.
            if (!(m_titleBarState == TitleBarState.Pressed))
            {
                m_titleBarState = TitleBarState.Highlighted;
                this.Invalidate();
            }
        }

        // Summary:
        //     Determines if the mouse has left the user control
        //
        // Parameters:
        //   sender:
        //     Object that raised the event
        //
        //   e:
        //     EventArgs that contains event data.
        private void RevisedTitleBar_MouseLeave(object sender, EventArgs e)
        {
            // Only change to normal state from mouse is over and not pressed already

            if (!(m_titleBarState == TitleBarState.Pressed))
            {
                m_titleBarState = TitleBarState.Normal;
                this.Invalidate();
            }
        }

        // Summary:
        //     Determines if the control has been resized
        //
        // Parameters:
        //   sender:
        //     Object that raised the event
        //
        //   e:
        //     EventArgs that contains event data.
        private void RevisedTitleBar_SizeChanged(object sender, EventArgs e)
        {
            // The outline and gradient depend on Width and Height, and a UserControl does not
            // repaint its whole area on resize by default.
            this.Invalidate();
        }


        // Summary:
        //     Determines if the control has been clicked, or right clicked
        //
        // Parameters:
        //   sender:
        //     Object that raised the event
        //
        //   e:
        //     EventArgs that contains event data.
        private void RevisedTitleBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the left and right buttons raise events. Both pass null EventArgs, so handlers
            // must not use e. Neither branch changes the bar's state.
            switch (e.Button)
            {
                case (MouseButtons.Left):
                    if (TitleBarClicked != null)
                        TitleBarClicked(this, null);
                    break;
                case (MouseButtons.Right):
                    if (TitleBarRightClicked != null)
                        TitleBarRightClicked(this, null);
                    break;
            }
        }
        #endregion

        #region Variables

        private System.ComponentModel.IContainer components = null;
        private RevisedArrow revisedArrow1;
        private Font TitleFont;
        private Win32Proxy win32proxy = new Win32Proxy();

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
            this.revisedArrow1 = new RevisedArrow();
            this.SuspendLayout();
            // 
            // revisedArrow1
            // 
            this.revisedArrow1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.revisedArrow1.Location = new System.Drawing.Point(211, 9);
            this.revisedArrow1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.revisedArrow1.Name = "revisedArrow1";
            this.revisedArrow1.Size = new System.Drawing.Size(16, 17);
            this.revisedArrow1.TabIndex = 0;
            // 
            // RevisedTitleBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.revisedArrow1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RevisedTitleBar";
            this.Size = new System.Drawing.Size(237, 35);
            this.SizeChanged += new System.EventHandler(this.RevisedTitleBar_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.RevisedTitleBar_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.RevisedTitleBar_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RevisedTitleBar_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // The caption is painted from Text in OnPaint, so a new value needs a repaint.
                this.Invalidate();
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.Invalidate();
            }
        }
       
    }
}
