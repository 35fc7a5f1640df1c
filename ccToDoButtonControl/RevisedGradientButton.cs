/*
 * Draws a push or toggle button with rounded ends, a vertical gradient fill, a shadowed centered
 * caption and optional per-state images, and raises Click through the IButtonControl contract.
 * Mouse, keyboard, focus and enabled events move m_ButtonState among Normal, Highlighted, Pressed
 * and Disabled. They then call OnStateChange, which repaints only when that state differs from the
 * last one it saw. OnPaint reads the state through the Get*Color helpers and GetCurrentImage, so
 * every look is chosen at paint time from the one state field. m_clicked records a latched press,
 * which lets a toggle button keep its pressed look after the mouse leaves or moves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace ccToDoButtonControl
{
	public class RevisedGradientButton : UserControl, IButtonControl
	{
		#region field
		private DialogResult m_DialogResult;

		private GradientButtonState m_ButtonState = GradientButtonState.Normal;
		private Size m_cornerSize = new Size(5, 5);
		private Color m_borderColor = Color.FromArgb(147, 144, 135);

		private Image m_currentBackgroundImage = null;
		private Image m_backgroundImageNormal = null;
		private Image m_backgroundImageOver = null;
		private Image m_backgroundImagePressed = null;
		/// <summary>
		/// Last state OnStateChange acted on; comparing against it skips repaints when an event
		/// leaves the state unchanged.
		/// </summary>
		private GradientButtonState currentState;
		private bool m_roundedLeft = true;
		private bool m_roundedRight = true;
		private bool m_isToggleButton = false;
		private bool m_clicked = false;
		/// <summary>
		/// When true, PaintBackgroundImage shows CurrentBackgroundImage instead of the image picked
		/// from the button state.
		/// </summary>
		private bool m_synchronization = false;
		/// <summary>
		/// Set by OnKeyDown only when the last key pressed was Return, so OnKeyUp ignores a Return
		/// release whose press went elsewhere.
		/// </summary>
		private bool m_returnPressed = false;
		private bool m_IsDefault;
		private string m_caption = "Untitled";
		private float m_borderSize = 1.0f;
		private System.ComponentModel.IContainer components = null;
		[DllImport("user32.dll")]
		private static extern void SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, ref UInt32 pvParam, UInt32 fWinIni);
		#endregion

		#region constructor
		public RevisedGradientButton()
		{
			// UserPaint with DoubleBuffer makes OnPaint draw the whole control without flicker,
			// and ResizeRedraw repaints it on every resize so the outline path is rebuilt for the
			// new size.
			this.SetStyle(ControlStyles.UserPaint |
						  ControlStyles.ResizeRedraw |
						  ControlStyles.StandardClick |
						  ControlStyles.Selectable |
						  ControlStyles.SupportsTransparentBackColor |
						  ControlStyles.DoubleBuffer, true);
			// Size is given in pixels, not points, so the caption keeps the same pixel height
			// regardless of display DPI.
			this.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
		}
		#endregion

		#region DialogResult
		public DialogResult DialogResult
		{
			get
			{
				return m_DialogResult;
			}
			set
			{
				// Values outside the DialogResult enum are silently ignored, keeping the previous
				// result.
				if (Enum.IsDefined(typeof(DialogResult), value))
					m_DialogResult = value;
			}
		}

		/// <summary>
		/// The buutons parent control is notifing this button
		/// that it is or is not the dialog's default button so
		/// that this button can update it's highlighted state if needed
		/// </summary>
		/// <param name="value">
		/// TRUE = This button IS the button that is the one the receives
		///	       the users Enter key press
		///	
		/// FALSE = Some other button is the dialog box's default button
		/// </param>
		public void NotifyDefault(bool value)
		{
			//
			// If the ae notification state changed...
			// NOTE: Not really sure why this is important but the sample
			// from the BCL art actually had this if stmt in it so I am keeping it
			if (m_IsDefault != value)
				m_IsDefault = value;

			//
			// This button just got the notification that
			// it is the parent dialog's default button!
			// so it needs to update its hightlighted or not highlighted
			// state if necessary
			//
			Invalidate();
		}

		/// <summary>
		/// Called by a button when it received a WM_LBUTTONUP message
		/// or an on enter key press
		/// </summary>
		public void PerformClick()
		{
			// Calls base.OnClick directly rather than this.OnClick, so the Click event is raised
			// without re-entering the override below, which itself calls PerformClick.
			if (this.CanSelect)
				base.OnClick(EventArgs.Empty);
		}
		#endregion

		#region Property
		[Category("Appearance")]
		[DefaultValue(true)]
		public bool RoundedLeft
		{
			get
			{
				return m_roundedLeft;
			}
			set
			{
				m_roundedLeft = value;
				Invalidate();
			}
		}
		[Category("Appearance")]
		[DefaultValue(true)]
		public bool RoundedRight
		{
			get
			{
				return m_roundedRight;
			}
			set
			{
				m_roundedRight = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[DefaultValue("Untitled")]
		public string Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				m_caption = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Size), "5,5")]
		public Size CornerSize
		{
			get
			{
				return m_cornerSize;
			}
			set
			{
				m_cornerSize = value;
				Invalidate();
			}
		}

		[Category("Appearance")]
		[DefaultValue(typeof(Color), "147, 144, 135")]
		public Color BorderColor
		{
			get
			{
				return m_borderColor;
			}
			set
			{
				m_borderColor = value;
				Invalidate();
			}
		}
		[Category("Appearance")]
		[DefaultValue(1.0f)]
		public float BorderSize
		{
			get
			{
				return m_borderSize;
			}
			set
			{
				m_borderSize = value;
				Invalidate();
			}
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		public bool IsToggleButton
		{
			get
			{
				return m_isToggleButton;
			}
			set
			{
				m_isToggleButton = value;
				Invalidate();
			}
		}

		public bool Synchronization
		{
			get
			{
				return m_synchronization;
			}
			set
			{
				m_synchronization = value;
			}
		}

		public Image CurrentBackgroundImage
		{
			get
			{
				return m_currentBackgroundImage;
			}
			set
			{
				m_currentBackgroundImage = value;
				// An image replaces the caption: setting a non-null image clears Caption, and
				// setting null later does not restore it.
				if (m_currentBackgroundImage != null)
					Caption = "";
				Invalidate();
			}
		}

		public System.Drawing.Image BackgroundImageNormal
		{
			get
			{
				return m_backgroundImageNormal;
			}
			set
			{
				m_backgroundImageNormal = value;
			}
		}

		public System.Drawing.Image BackgroundImageOver
		{
			get
			{
				return m_backgroundImageOver;
			}
			set
			{
				m_backgroundImageOver = value;
			}
		}

		public System.Drawing.Image BackgroundImagePressed
		{
			get
			{
				return m_backgroundImagePressed;
			}
			set
			{
				m_backgroundImagePressed = value;
			}
		}

		public bool Clicked
		{
			get
			{
				return m_clicked;
			}
			set
			{
				// Ignored while disabled, so code cannot put a disabled button into the Pressed
				// state through this property.
				if (this.Enabled)
				{
					m_clicked = value;
					// Unlike the event handlers, this setter invalidates directly and does not
					// update currentState.
					if (m_clicked)
						m_ButtonState = GradientButtonState.Pressed;
					else
						m_ButtonState = GradientButtonState.Normal;
					Invalidate();
				}
			}
		}

        public GradientButtonState ButtonState {
            get {
                return m_ButtonState;
            }
        }
		public bool IsDefault
		{
			get
			{
				return m_IsDefault;
			}
			set
			{
				m_IsDefault = value;
			}
		}
		#endregion

		#region helper method
		/// <summary>
		/// Traces the outline clockwise from the lower-left corner. With Width 100, Height 30 and
		/// CornerSize 5,5 the lower-left arc sits in the 10x10 box at (0,19) and sweeps from 90 to
		/// 180 degrees. The left edge runs from y 25 to 5, then the top-left arc follows. The top
		/// edge spans x 5 to 94, and the right-hand arcs sit at x 89. The -1 offsets keep the right
		/// and bottom edges at 99 and 29, inside the client area.
		/// </summary>
		private GraphicsPath MakeOutlinePath()
		{
			GraphicsPath gp = new GraphicsPath();

			if (RoundedLeft)
			{
				gp.AddArc(0, this.Height - CornerSize.Height * 2 - 1,
						CornerSize.Width * 2, CornerSize.Height * 2, 90f, 90f);
				gp.AddLine(0, this.Height - CornerSize.Height, 0, CornerSize.Height);
				gp.AddArc(0, 0, CornerSize.Width * 2, CornerSize.Height * 2, 180f, 90f);
			}

			// A square end starts or stops the edge at the control border instead of after the
			// corner arc.
			gp.AddLine(RoundedLeft ? CornerSize.Width : 0, 0, RoundedRight ? this.Width - CornerSize.Width - 1 : this.Width, 0);

			if (RoundedRight)
			{
				gp.AddArc(this.Width - CornerSize.Width * 2 - 1, 0,
						  CornerSize.Width * 2, CornerSize.Height * 2, 270f, 90f);
				gp.AddLine(this.Width - 1, this.Height - CornerSize.Height, this.Width - 1, CornerSize.Height);
				gp.AddArc(this.Width - CornerSize.Width * 2 - 1, this.Height - CornerSize.Height * 2 - 1,
						  CornerSize.Width * 2, CornerSize.Height * 2, 0f, 90f);
			}

			gp.AddLine(RoundedRight ? this.Width - CornerSize.Width - 1 : this.Width, this.Height - 1, RoundedLeft ? CornerSize.Width : 0, this.Height - 1);

			// Joins the open ends so FillPath and DrawPath treat the outline as one closed shape.
			gp.CloseAllFigures();

			return gp;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT
				return cp;
			}
		}

		/// <summary>
		/// Left empty so BackColor is never painted; with the transparent style above, the area
		/// outside the rounded outline shows what lies beneath.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{

		}

		private Color GetBaseColor()
		{
			Color result = Color.Black;

			// Disabled gets its own base color here, while the gradient and font helpers below
			// have no Disabled case and fall back to their initial White.
			switch (m_ButtonState)
			{
				case GradientButtonState.Normal:
					result = Color.White;
					break;
				case GradientButtonState.Highlighted:
					result = ColorTranslator.FromHtml("0xBBBBBB");
					break;
				case GradientButtonState.Pressed:
					result = ColorTranslator.FromHtml("0xFFA84B");
					break;
				case GradientButtonState.Disabled:
					result = Color.FromArgb(244, 244, 244);
					break;
			}

			return result;
		}

		private Color GetGradientColor()
		{
			Color result = Color.White;

			switch (m_ButtonState)
			{
				case GradientButtonState.Normal:
					result = ColorTranslator.FromHtml("0xC9C9C9");
					break;
				case GradientButtonState.Highlighted:
					result = ColorTranslator.FromHtml("0x8E8E8E");
					break;
				case GradientButtonState.Pressed:
					result = ColorTranslator.FromHtml("0xF17028");
					break;
			}

			return result;
		}

		private Color GetFontColor()
		{
			Color result = Color.White;

			switch (m_ButtonState)
			{
				case GradientButtonState.Normal:
					result = ColorTranslator.FromHtml("0x525252");
					break;
				case GradientButtonState.Highlighted:
					result = ColorTranslator.FromHtml("0x363231");
					break;
				case GradientButtonState.Pressed:
					result = ColorTranslator.FromHtml("0xFFFFFF");
					break;
			}

			return result;
		}

		private Color GetFontShadowColor()
		{
			Color result = Color.White;

			switch (m_ButtonState)
			{
				case GradientButtonState.Normal:
					result = ColorTranslator.FromHtml("0xFFFFFF");
					break;
				case GradientButtonState.Highlighted:
					result = ColorTranslator.FromHtml("0xC8C8C8");
					break;
				case GradientButtonState.Pressed:
					result = ColorTranslator.FromHtml("0x9C4414");
					break;
			}

			return result;
		}


		private Brush MakeFillBrush()
		{
			// A toggle button swaps the two colors, so its gradient runs the opposite way to a
			// plain button in the same state.
			if (IsToggleButton)
				return new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), GetGradientColor(), GetBaseColor());
			return new LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), GetBaseColor(), GetGradientColor());
		}

		private void PaintButtonBackground(Graphics g)
		{
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			// Path drawing uses smoothing for anti-aliased arcs; PaintBackgroundImage resets these
			// modes before drawing images.
			g.PixelOffsetMode = PixelOffsetMode.HighSpeed;
			g.SmoothingMode = SmoothingMode.HighQuality;

			GraphicsPath gp = MakeOutlinePath();
			Brush fb = MakeFillBrush();
			// Each brush, pen and path is created per paint and disposed right after use, because
			// they depend on the current size and state.
			g.FillPath(fb, gp); fb.Dispose();
			Pen p = new Pen(BorderColor, BorderSize);
			g.DrawPath(p, gp); p.Dispose();
			gp.Dispose();
		}

		private void PaintCaption(Graphics g)
		{
			if (Caption.Length > 0)
			{
				SolidBrush fb = new SolidBrush(GetFontColor());
				SolidBrush sb = new SolidBrush(GetFontShadowColor());
				StringFormat sf = new StringFormat();
				// The unconstrained string size is used to center the text: with Width 100 and a
				// 40-pixel-wide caption the text starts at x 30.
				SizeF size = g.MeasureString(Caption, this.Font);

				sf.Trimming = StringTrimming.EllipsisCharacter;

				g.TextRenderingHint = IsClearTypeEnabled() ? TextRenderingHint.ClearTypeGridFit : TextRenderingHint.AntiAliasGridFit;

				// The shadow is drawn first, one pixel above the text when pressed and one pixel
				// below otherwise. The text is then drawn over it at the centered position.
				if (m_ButtonState == GradientButtonState.Pressed)
				{
					g.DrawString(Caption, this.Font, sb, (this.Width - size.Width) / 2, (this.Height - size.Height) / 2 - 1, sf);
					g.DrawString(Caption, this.Font, fb, (this.Width - size.Width) / 2, (this.Height - size.Height) / 2, sf);
				}
				else
				{
					g.DrawString(Caption, this.Font, sb, (this.Width - size.Width) / 2, (this.Height - size.Height) / 2 + 1, sf);
					g.DrawString(Caption, this.Font, fb, (this.Width - size.Width) / 2, (this.Height - size.Height) / 2, sf);
				}

				fb.Dispose();
				sb.Dispose();
				sf.Dispose();
			}

			// Runs even when Caption is empty, so an image-only button still shows focus.
			if (Focused)
				DrawFocus(g);
		}

		private System.Drawing.Image GetCurrentImage()
		{
			System.Drawing.Image result = null;

			switch (m_ButtonState)
			{
				case GradientButtonState.Normal:	result = BackgroundImageNormal;		break;
				case GradientButtonState.Highlighted: result = BackgroundImageOver;		break;
				case GradientButtonState.Pressed:	result = BackgroundImagePressed;	break;
				// A disabled button reuses the normal image.
				case GradientButtonState.Disabled:	result = BackgroundImageNormal;		break;
			}

			return result;
		}

		private void PaintBackgroundImage(Graphics g)
		{
			Image image = m_synchronization ? CurrentBackgroundImage : GetCurrentImage();

			if (image != null)
			{
				g.InterpolationMode = InterpolationMode.Default;
				g.PixelOffsetMode = PixelOffsetMode.Default;
				g.SmoothingMode = SmoothingMode.Default;

				// Drawn at the image's own size and centered; a larger image extends beyond the
				// control and is cut off at its edges.
				g.DrawImageUnscaled(image, (this.Width - image.Width) / 2, (this.Height - image.Height) / 2);
			}
		}

		public bool IsClearTypeEnabled()
		{
			const UInt32 SPI_GETFONTSMOOTHING = 0x004A;
			const UInt32 SPI_GETFONTSMOOTHINGTYPE = 0x200a;
			const UInt32 FE_FONTSMOOTHINGCLEARTYPE = 0x0002;

			UInt32 state1 = 0;
			UInt32 state2 = 0;
			SystemParametersInfo(SPI_GETFONTSMOOTHING, 0, ref state1, 0);
			SystemParametersInfo(SPI_GETFONTSMOOTHINGTYPE, 0, ref state2, 0);

			// True only when font smoothing is on and its type is ClearType; PaintCaption uses
			// this to pick the text rendering hint.
			if ((state1 != 0) && (state2 == FE_FONTSMOOTHINGCLEARTYPE))
				return true;

			return false;
		}

		#endregion

		#region override method
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PaintButtonBackground(e.Graphics);
			PaintCaption(e.Graphics);
			// Images are painted last, so they cover both the gradient fill and any caption.
			PaintBackgroundImage(e.Graphics);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Space latches m_clicked immediately so the pressed look survives mouse moves until
			// the key is released.
			if (e.KeyCode == Keys.Space)
			{
				m_clicked = true;
				m_ButtonState = GradientButtonState.Pressed;
			}

			if (e.KeyCode == Keys.Return)
				m_returnPressed = true;
			else
				m_returnPressed = false;
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Space always completes a click on release; Return does so only when its press also
			// reached this control.
			if (e.KeyCode == Keys.Space || (e.KeyCode == Keys.Return && m_returnPressed))
			{
				base.OnKeyUp(e);

				if ((e.KeyCode == Keys.Space) || (e.KeyCode == Keys.Return))
				{
					PerformClick();
					// A plain button returns to Normal after the click; a toggle button stays
					// Pressed.
					if (!IsToggleButton)
					{
						m_clicked = false;
						m_ButtonState = GradientButtonState.Normal;
					}
					else
						m_ButtonState = GradientButtonState.Pressed;
				}
				OnStateChange(EventArgs.Empty);
			}
			else
				base.OnKeyUp(e);
			return;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// A latched press keeps its pressed look while the pointer enters or leaves.
			if (!m_clicked)
				m_ButtonState = GradientButtonState.Highlighted;
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (!m_clicked)
				m_ButtonState = GradientButtonState.Normal;
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// Focus is taken on a left press so keyboard handling and the focus rectangle
				// follow the mouse.
				this.Focus();
				m_ButtonState = GradientButtonState.Pressed;
			}
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Left)
			{
				if (!IsToggleButton)
				{
					m_clicked = false;
					m_ButtonState = GradientButtonState.Normal;
				}
				else
				{
					// For a toggle button, releasing inside the bounds latches the press.
					// Releasing outside leaves the state Pressed with m_clicked false, so the next
					// mouse move or leave resets it.
					if (new Rectangle(Point.Empty, this.Size).Contains(e.X, e.Y))
					{
						m_ButtonState = GradientButtonState.Pressed;
						m_clicked = true;
					}
					else
					{
						m_ButtonState = GradientButtonState.Pressed;
						m_clicked = false;
					}
				}
			}
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Dragging with the left button held inside the bounds shows Pressed; any other move
			// shows Highlighted unless a latched press is held.
			if (new Rectangle(Point.Empty, this.Size).Contains(e.X, e.Y) &&
				e.Button == MouseButtons.Left)
				m_ButtonState = GradientButtonState.Pressed;
			else
			{
				if (m_clicked)
					return;
				m_ButtonState = GradientButtonState.Highlighted;
			}
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.Focus();
			// NotifyDefault invalidates, so gaining focus repaints the focus rectangle.
			NotifyDefault(true);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			NotifyDefault(false);
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			// Re-enabling always returns to Normal, regardless of any latched m_clicked value.
			if (this.Enabled)
				m_ButtonState = GradientButtonState.Normal;
			else
				m_ButtonState = GradientButtonState.Disabled;
			OnStateChange(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			// The base Click is raised only through PerformClick and only when the button is in
			// the Pressed state. A click from any other state is swallowed.
			if (ButtonState == GradientButtonState.Pressed)
			{
				this.Focus();
				PerformClick();
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (ButtonState == GradientButtonState.Pressed)
			{
				this.Focus();
				PerformClick();
			}
		}


		protected override bool ProcessMnemonic(char charCode)
		{
			// The mnemonic is matched against the control's Text property, which is separate from
			// Caption.
			if (Control.IsMnemonic(charCode, this.Text))
			{
				base.OnClick(EventArgs.Empty);
				return true;
			}
			else
			{
				return base.ProcessMnemonic(charCode);
			}
		}
		#endregion

		#region private method

		/// <summary>
		/// When this button has focus draw a focus rectangle in it's
		/// client area
		/// </summary>
		/// <param name="g">
		/// object to any form of drawing
		/// </param>
		private void DrawFocus(Graphics g)
		{
			Rectangle r = new Rectangle(Point.Empty, this.Size);
			// The rectangle is inset 3 pixels so it stays inside the rounded border.
			r.Inflate(-3, -3);
			if (this.Focused && this.TabStop)
				ControlPaint.DrawFocusRectangle(g, r, this.ForeColor, this.BackColor);
		}

		private void OnStateChange(EventArgs e)
		{
			// Used by every input handler as the single point that decides whether to repaint.
			if (ButtonState == currentState)
				return;

			currentState = ButtonState;
			Invalidate();
		}
		#endregion


		protected override void Dispose(bool disposing)
		{
			// components is disposed only if it was created; otherwise only the base control is
			// disposed.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}
}
