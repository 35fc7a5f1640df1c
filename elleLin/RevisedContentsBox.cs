/*
 * Windows Forms control that draws one task as a rounded white box holding its notes and,
 * optionally, a detail block and a grey inset describing the task it follows up on. Assigning Data
 * lays out the detail labels, looks up the referenced task through GetReferTaskDataDelegate, then
 * calls SetText to position every label and compute CurrentContentsBoxHeight before invalidating.
 * OnPaint draws the outer outline first and the inset second, and the child labels sit on top with
 * transparent backgrounds. TaskDetails and the delegate are only read inside the Data setter, so
 * they must be set before Data. A resize reruns SetText, and right clicks or the icon click raise
 * the two public events.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace elleLin
{
  ///<summary>
  /// Represents the contents of a box item where task data is displayed.
  ///</summary>
  public partial class RevisedContentsBox : UserControl
  {
    /// <summary>
    /// Task currently shown; the Data setter and SetText both dereference it, so SetText must only
    /// run while it is non-null.
    /// </summary>
    private ccToDoUtilityClass.Data m_taskData = null;
    /// <summary>
    /// Task referenced by m_taskData.refer, as returned by the delegate; null when there is no
    /// reference or the lookup found nothing.
    /// </summary>
    private ccToDoUtilityClass.Data m_referData = null;

    private Color m_borderColor = Color.FromArgb(147, 144, 135);
    private Size m_cornerSize = new Size(5, 5);
    private float m_borderSize = 1;
    private int m_textMarginLeft = 16;
    private int m_textMarginRight = 16;
    /// <summary>
    /// m_drawReferBox makes WriteTaskInfo paint the grey inset, while m_drawReferDetails makes
    /// SetText fill and place its labels.
    /// </summary>
    private bool m_drawReferBox = false;
    private bool m_drawReferDetails = false;
    /// <summary>
    /// Inset geometry written by SetText and read by WriteTaskInfo during the next paint.
    /// </summary>
    private Size m_referBoxSize;
    private Point m_referBoxLocation;
    private bool m_taskDetails = false;

    /// <summary>
    /// Height the content needs, as computed by SetText; nothing in this class applies it to the
    /// control's own Height.
    /// </summary>
    private int m_currentContentsBoxHeight = 0;

    private Font m_font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
    public event EventHandler ContentsBoxRightClicked;

    public event EventHandler TaskDetailsClicked;

    /// <summary>
    /// Callback that maps a referenced task id to its data; returning null leaves the inset empty
    /// of details.
    /// </summary>
    public delegate ccToDoUtilityClass.Data OnGetReferTaskData(object sender, string taskId);
    private OnGetReferTaskData m_onGetReferTaskData;
    public OnGetReferTaskData GetReferTaskDataDelegate
    {
      get { return m_onGetReferTaskData; }
      set { m_onGetReferTaskData = value; }
    }

    ///<summary>
    /// Constructor
    ///</summary>
    public RevisedContentsBox()
    {
      InitializeComponent();
    }
    ///<summary>
    /// Gets or sets the task data assigned to the box contents
    ///</summary>
    public ccToDoUtilityClass.Data Data
    {
      get
      {
        return m_taskData;
      }
      set
      {
        m_taskData = value;
        if(m_taskData != null) {
          if ( m_taskDetails ) {
            // Detail labels are laid out only when the task has a non-empty assignee; each label
            // is one measured line of the assignee text tall, stacked from the top-left margin.
            if ( Data.who != "" ) {
              using( Graphics graphics = this.CreateGraphics() ) {
                SizeF size = graphics.MeasureString(m_taskData.who , lbTaskWho.Font);
                lbTaskWho.Text = "Assigned to " + m_taskData.who;
                lbTaskWho.Location = new Point( m_textMarginLeft , m_textMarginLeft );
                lbTaskWho.Size = new Size( this.Width - m_textMarginLeft - m_textMarginRight , Convert.ToInt32(size.Height) );
                lbTaskWho.Visible = true;
                lbTaskTags.Text = "Tags: " + m_taskData.tags;
                lbTaskTags.Location = new Point( lbTaskWho.Location.X , lbTaskWho.Location.Y + Convert.ToInt32(size.Height) );
                lbTaskTags.Size = new Size( this.Width - m_textMarginLeft - m_textMarginRight , Convert.ToInt32(size.Height) );
                lbTaskTags.Visible = true;
                lbTaskToDo.Text = ( m_taskData.done ? "Done : " : "ToDo : " ) + GetDateString( m_taskData.when );
                lbTaskToDo.Location = new Point( lbTaskTags.Location.X , lbTaskTags.Location.Y + Convert.ToInt32(size.Height) );
                lbTaskToDo.Size = new Size( this.Width - m_textMarginLeft - m_textMarginRight , Convert.ToInt32(size.Height) );
                lbTaskToDo.Visible = true;
              }
            }
          }

          // Reference state is reset on every assignment so nothing from a previously shown task
          // is kept.
          m_drawReferBox = false;
          m_drawReferDetails = false;
          m_referData = null;
          if ( Data.refer != null ) {
            // A reference equal to "0-0-0-0" is handled the same as a null reference, and
            // CheckData uses the same rule.
            if ( Data.refer != "0-0-0-0" ) {
              m_drawReferBox = true;
              // The inset is flagged for painting even when the lookup is skipped or returns null,
              // but its labels are filled only when referenced data was found.
              if ( Data.who != "" ) {
                if ( GetReferTaskDataDelegate != null )
                  m_referData = GetReferTaskDataDelegate( this , Data.refer );
                m_drawReferDetails = m_referData != null;
                if ( m_drawReferDetails ) {
                  // These four labels are hidden again by CheckData only when the reference is
                  // null or "0-0-0-0".
                  lbWhat.Visible = lbWho.Visible = lbTags.Visible = lbToDoDate.Visible = true;
                }
              }
            }
          }
          SetText();
          this.Invalidate();
        }
      }
    }
    ///<summary>
    /// Gets or sets the height of the contents box (depends on text size)
    ///</summary>
    public int CurrentContentsBoxHeight
    {
      get { return m_currentContentsBoxHeight; }
      set { m_currentContentsBoxHeight = value; }
    }
    ///<summary>
    /// Gets or sets the flag that tells if the task should be displayed in details.
    ///</summary>
    public bool TaskDetails
    {
      get { return m_taskDetails; }
      set { m_taskDetails = value; }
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
        // SetText later assigns m_font to lbTaskDetails, so a font set here is replaced the next
        // time the text is laid out.
        lbTaskDetails.Font = value;
        this.Invalidate();
      }
    }
    ///<summary>
    /// Gets or sets the color for the contents box border
    ///</summary>
    [Category( "Appearance" )]
    [DefaultValue( typeof( Color ) , "White" )]
    public Color BorderColor
    {
      get
      {
        return m_borderColor;
      }
      set
      {
        m_borderColor = value;
        this.Invalidate();
      }
    }
    ///<summary>
    /// Gets or sets the border thickness size in pixel units
    ///</summary>
    [Category( "Appearance" )]
    [DefaultValue( 1.0f )]
    public float BorderSize
    {
      get { return m_borderSize; }
      set
      {
        m_borderSize = value;
        this.Invalidate();
      }
    }
    ///<summary>
    /// Gets or sets the size in pixel units for the contents box border corner
    ///</summary>
    [Category( "Appearance" )]
    [DefaultValue( typeof( Size ) , "5,5" )]
    public Size CornerSize
    {
      get { return m_cornerSize; }
      set
      {
        m_cornerSize = value;
        this.Invalidate();
      }
    }
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams param = base.CreateParams;
        // With the transparent extended style and an empty OnPaintBackground, the control never
        // erases its background; PaintBackground fills only the rounded outline, so the area
        // outside the corners stays unpainted.
        param.ExStyle |= 0x20; // Turn on WS_EX_TRANSPARENT
        return param;
      }
    }

    protected override void OnPaintBackground( PaintEventArgs pevent )
    {
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      base.OnPaint( e );

      this.PaintBackground( e.Graphics );
      this.WriteTaskInfo( e.Graphics );
    }
    private void PaintBackground( Graphics g )
    {
      g.InterpolationMode = InterpolationMode.HighQualityBilinear;
      g.PixelOffsetMode = PixelOffsetMode.HighQuality;
      g.SmoothingMode = SmoothingMode.HighQuality;

      using( GraphicsPath path = MakeOutlinePath() )
      {
        using( Brush brush = MakeFillBrush() )
        {
          using( Pen pen = new Pen( this.BorderColor , this.BorderSize ) )
          {
            g.FillPath( brush , path );
            g.DrawPath( pen , path );
          }
        }
      }
    }
    private GraphicsPath MakeOutlinePath()
    {
      GraphicsPath path = new GraphicsPath();

      int width = this.Width;
      int height = this.Height;
      // Arcs on the right and bottom start one pixel further in, so the pen stays inside the
      // client area; with width 150 and corner 5 the right arcs begin at x=144 and end at 149.
      int roundBoxWidth = width - ( CornerSize.Width + 1 );
      int roundBoxHeight = height - ( CornerSize.Height + 1 );

      Rectangle topLeftArc = new Rectangle( 0 , 0 , CornerSize.Width , CornerSize.Height );
      Rectangle topRightArc = new Rectangle( roundBoxWidth , 0 , CornerSize.Width , CornerSize.Height );
      Rectangle bottomLeftArc = new Rectangle( 0 , roundBoxHeight , CornerSize.Width , CornerSize.Height );
      Rectangle bottomRightArc = new Rectangle( roundBoxWidth , roundBoxHeight , CornerSize.Width , CornerSize.Height );
      float curveSize = 90.0f;

      // Four 90-degree arcs go clockwise from the top-left corner, and CloseAllFigures joins them
      // with straight edges.
      path.AddArc( topLeftArc , 180f , curveSize );
      path.AddArc( topRightArc , 270f , curveSize );
      path.AddArc( bottomRightArc , 360f , curveSize );
      path.AddArc( bottomLeftArc , 90f , curveSize );
      path.CloseAllFigures();

      return path;
    }

    private Brush MakeFillBrush()
    {
      Color fillColour = this.GetBaseColor();
      return new SolidBrush( fillColour );
    }
    private Color GetBaseColor()
    {
      Color baseColor = Color.White;
      return baseColor;
    }

    private void WriteTaskInfo( Graphics g )
    {
      if ( m_drawReferBox ) {
        g.InterpolationMode = InterpolationMode.HighQualityBilinear;
        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
        g.SmoothingMode = SmoothingMode.HighQuality;

        using( GraphicsPath path = MakeReferBoxOutlinePath( m_referBoxSize , m_referBoxLocation ) ) {
          // The light grey fill is drawn over the white background that PaintBackground has
          // already painted.
          using( Brush brush = new SolidBrush( Color.FromArgb(225 , 225 , 225 ) ) ) {
            using( Pen pen = new Pen( this.BorderColor , this.BorderSize ) ) {
              g.FillPath( brush , path );
              g.DrawPath( pen , path );
            }
          }
        }
      }
    }
    private GraphicsPath MakeReferBoxOutlinePath( Size referBoxSize , Point location )
    {
      GraphicsPath path = new GraphicsPath();

      int width = referBoxSize.Width;
      int height = referBoxSize.Height;
      // Same corner arithmetic as MakeOutlinePath, but offset by the inset location and sized to
      // the inset rather than the control.
      int roundBoxWidth = width - ( CornerSize.Width + 1 );
      int roundBoxHeight = height - ( CornerSize.Height + 1 );

      Rectangle topLeftArc = new Rectangle( location.X , location.Y , CornerSize.Width , CornerSize.Height );
      Rectangle topRightArc = new Rectangle( location.X + roundBoxWidth , location.Y , CornerSize.Width , CornerSize.Height );
      Rectangle bottomLeftArc = new Rectangle( location.X , location.Y + roundBoxHeight , CornerSize.Width , CornerSize.Height );
      Rectangle bottomRightArc = new Rectangle( location.X + roundBoxWidth , location.Y + roundBoxHeight , CornerSize.Width , CornerSize.Height );
      float curveSize = 90.0f;

      path.AddArc( topLeftArc , 180f , curveSize );
      path.AddArc( topRightArc , 270f , curveSize );
      path.AddArc( bottomRightArc , 360f , curveSize );
      path.AddArc( bottomLeftArc , 90f , curveSize );
      path.CloseAllFigures();

      return path;
    }
    private void SetText()
    {
      // CheckData runs first so that, without a reference, the detail and inset labels start
      // hidden before visibility is set below.
      CheckData();
      using( Graphics graphics = this.CreateGraphics() ) {
        int height = 0;
        // The notes height comes from GetTextSize, which estimates wrapped lines across the
        // control width minus two margins.
        int textHeight = GetTextSize( Data.notes , m_font ).Height;
        lbTaskDetails.Text = Data.notes;
        lbTaskDetails.Location = new Point( m_textMarginLeft , m_textMarginLeft );
        lbTaskDetails.Height = height = textHeight;
        lbTaskDetails.Width = this.Width - m_textMarginLeft - m_textMarginRight;
        lbTaskWho.Visible = m_taskDetails;
        lbTaskDetails.Font = m_font;
        lbTaskTags.Width = lbTaskToDo.Width = lbTaskWho.Width = this.Width - m_textMarginLeft - m_textMarginRight;
        if ( m_taskDetails ) {
          lbTaskToDo.Visible = lbTaskTags.Visible = true;
          // In detail mode the notes start one margin below the to-do label, and the height grows
          // by the label block plus top and bottom margins.
          lbTaskDetails.Location = new Point( m_textMarginLeft , lbTaskToDo.Location.Y + lbTaskToDo.Height + m_textMarginLeft );
          // Notes fill the space that remains below the to-do label, leaving a margin at the top
          // and at the bottom.
          lbTaskDetails.Size = new Size( this.Width - m_textMarginLeft - m_textMarginRight , this.Height - lbTaskToDo.Location.Y - // offset to top
                                                                                                                            2 * m_textMarginLeft - // m_textMarginLeft * 2 ( top & bottom m_textMarginLeft size )
                                                                                                                            lbTaskToDo.Height ); // diff between above 2 values and contents ( task when )
          height = textHeight + lbTaskToDo.Location.Y + lbTaskToDo.Height + 2 * m_textMarginLeft;
        }
        if ( m_drawReferDetails ) {
          m_referBoxSize = new Size( this.Width - m_textMarginLeft - m_textMarginRight , Convert.ToInt32( Font.Size * 2 ) );
          // The inset goes under the detail block when it is shown, and at the top margin
          // otherwise.
          m_referBoxLocation = new Point( m_textMarginLeft , m_taskDetails ? lbTaskToDo.Location.Y + lbTaskToDo.Height + m_textMarginLeft : m_textMarginLeft );
          string doDate = GetDateString( m_referData.when );

          lbWhat.Text = "Follows up on \"" + m_referData.what + "\"";
          lbWho.Text = "Assigned to " + m_referData.who;
          lbTags.Text = "Tags: " + m_referData.tags;
          lbToDoDate.Text = (m_referData.done ? "Done : " : "ToDo : ") + doDate;

          SizeF size = graphics.MeasureString( lbWhat.Text , lbWhat.Font );

          // Inset height is two margins plus four measured lines, one for each label; with margin
          // 16 and a 14-pixel line that gives 32 + 56 = 88, replacing the font-based height set
          // above.
          m_referBoxSize.Height = Convert.ToInt32( m_textMarginLeft * 2 + size.Height * 4 );

          lbWhat.Location = new Point( m_referBoxLocation.X + m_textMarginLeft , m_referBoxLocation.Y + m_textMarginLeft );
          lbWho.Location = new Point( lbWhat.Location.X , lbWhat.Location.Y + lbWhat.Height );
          lbTags.Location = new Point( lbWho.Location.X , lbWho.Location.Y + lbWho.Height );
          lbToDoDate.Location = new Point( lbTags.Location.X , lbTags.Location.Y + lbTags.Height );
          lbToDoDate.Width = lbTags.Width = lbWho.Width = lbWhat.Width = m_referBoxSize.Width - m_textMarginLeft - m_textMarginRight;
          lbTaskDetails.Location = new Point( m_textMarginLeft , m_referBoxLocation.Y + m_referBoxSize.Height + m_textMarginLeft );
          lbTaskDetails.Height = textHeight;
          // The icon is placed at the right end of the to-do date line inside the inset.
          pictureBox1.Location = new Point( lbToDoDate.Location.X + 10 + lbToDoDate.Width - ( m_textMarginRight / 2 ), lbToDoDate.Location.Y );
          pictureBox1.Visible = true;
          // With an inset, the needed height runs to the bottom of the notes plus half a margin
          // and overrides the detail-mode value.
          height = lbTaskDetails.Location.Y + lbTaskDetails.Height + m_textMarginLeft/2;
          lbTaskTags.Width = lbTaskToDo.Width = lbTaskWho.Width = lbTaskDetails.Width;
        }

        // With neither detail block nor inset, top and bottom margins are added here; notes 40
        // pixels tall give 40 + 32 = 72.
        if( !( m_taskDetails || m_drawReferDetails ) )
          this.CurrentContentsBoxHeight = (height + ( m_textMarginLeft * 2 ) );
        else this.CurrentContentsBoxHeight = height;
      }
    }
    private void CheckData()
    {
      // With no usable reference, all reference state is cleared and every detail, inset and icon
      // control is hidden.
      if ( Data.refer == null || Data.refer == "0-0-0-0" ) {
        m_referData = null;
        m_drawReferBox = false;
        m_drawReferDetails = false;
        lbTaskToDo.Visible = lbTaskWho.Visible = lbTaskTags.Visible = lbWho.Visible = lbWhat.Visible = lbTags.Visible = lbToDoDate.Visible = pictureBox1.Visible = false;
      }
    }
    /// <summary>
    /// Gives "day Mon year", using the current culture's month name cut to at most three letters
    /// with the first one capitalised.
    /// </summary>
    private string GetDateString( DateTime date )
    {
      string day = date.Date.Day.ToString();
      string month = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName( date.Month );
      string year = date.Year.ToString();
      // Only the first letter is uppercased and at most two more are kept, so "March" gives "Mar",
      // a two-letter name keeps both letters, and the day and year are joined with spaces around
      // it.
      string label = day + " " + ( month.Substring( 0 , 1 ).ToUpper() + month.Substring(1, Math.Min(2, month.Length - 1)) ) + " " + year;
      return label;
    }
    private Size GetTextSize( string text , Font textFont )
    {
      Size sizeOfText;

      int lineCount = 0;
      // The available width is the control width minus the left margin counted twice, not the left
      // plus right margin.
      int width = this.Width - 2*m_textMarginLeft;
      float maxHeight = 0;
      float maxWidth = 0;

      // Null text is measured as empty, which counts as one line of the empty string's measured
      // height.
      if ( text == null ) text = "";
      foreach ( string txt in text.Split( '\n' ) ) {
        using ( Graphics graphics = this.CreateGraphics() ) {
          SizeF size = graphics.MeasureString( txt , textFont );

          // A segment that fits counts as one line; a wider one counts Round(w/width + 0.5) lines,
          // using banker's rounding on a decimal.
          if ( size.Width > width ) {
            // For width 200, a 450-pixel segment gives 2.25 + 0.5 = 2.75, so 3 lines, and a
            // 300-pixel segment gives exactly 2.0, so 2 lines.
            int lines = Convert.ToInt32( Math.Round( Convert.ToDecimal( ( size.Width / width ) + 0.5 ) ) );
            lineCount += lines;
          }
          else lineCount += 1;

          if ( size.Width > maxWidth )
            maxWidth = width;
          if ( size.Height > maxHeight )
            maxHeight = size.Height;
        }
      }
      // Height is the tallest measured segment times the total line count, which assumes every
      // line is that tall.
      sizeOfText = new Size(Convert.ToInt32( maxWidth ), Convert.ToInt32( maxHeight ) * lineCount );

      return sizeOfText;
    }

    private void RevisedContentsBox_SizeChanged(object sender , EventArgs e)
    {
      // SetText dereferences Data, so re-layout is skipped until a task has been assigned, while
      // the repaint still happens.
      if ( Data != null )
        this.SetText();
      this.Invalidate();
    }

    private void RevisedContentsBox_MouseUp(object sender , MouseEventArgs e)
    {
      // Only the right button raises the event, and the designer wires this handler to the control
      // and several of its labels, so right clicks on those labels count too; null is passed as
      // the event arguments.
      if ( e.Button == MouseButtons.Right ) {
        if ( ContentsBoxRightClicked != null )
          ContentsBoxRightClicked( this , null );
      }
    }

    private void pictureBox1_Click(object sender , EventArgs e)
    {
      // Clicking the icon inside the inset raises TaskDetailsClicked with null event arguments.
      if( TaskDetailsClicked != null )
        TaskDetailsClicked( this , null );
    }
  }
}
