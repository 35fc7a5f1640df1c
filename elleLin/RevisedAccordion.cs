using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ccToDoUtilityClass;

namespace elleLin
{
  ///<summary>
  /// A list of tasks, each shown as a RevisedTitleBar with the task's what, over a RevisedContentsBox
  /// that a left click on the bar opens or closes. Elements stack downwards and scroll.
  ///</summary>
  public partial class RevisedAccordion : UserControl
  {
    public delegate void OnElementRightClicked( object sender , string taskId );
    public delegate void OnTaskDetailsClicked( object sender , string taskId );
    public delegate Data OnGetReferTaskData( string taskId );

    private OnElementRightClicked m_elementRightClicked;
    private OnTaskDetailsClicked m_taskDetailsClicked;
    private OnGetReferTaskData m_getReferTaskData;
    private bool m_taskDetails = false;
    private Font m_contentsBoxFont;
    private Font m_titleBarFont;
    private int m_elementSpacing = 2;

    // The title bars in the order shown; each bar's Tag is the contents box under it.
    private List<RevisedTitleBar> m_titleBars = new List<RevisedTitleBar>();

    ///<summary>
    /// Constructor
    ///</summary>
    public RevisedAccordion()
    {
      InitializeComponent();
      m_contentsBoxFont = m_titleBarFont = this.Font;
    }

    ///<summary>
    /// Called with the task's id when an element's title bar or contents box is right clicked
    ///</summary>
    public OnElementRightClicked ElementRightClickedDelegate
    {
      get { return m_elementRightClicked; }
      set { m_elementRightClicked = value; }
    }
    ///<summary>
    /// Called with the task's id when the details icon of an element's refer box is clicked
    ///</summary>
    public OnTaskDetailsClicked TaskDetailsClickedDelegate
    {
      get { return m_taskDetailsClicked; }
      set { m_taskDetailsClicked = value; }
    }
    ///<summary>
    /// Asked for the task that an element's task refers to
    ///</summary>
    public OnGetReferTaskData GetReferTaskDataDelegate
    {
      get { return m_getReferTaskData; }
      set { m_getReferTaskData = value; }
    }
    ///<summary>
    /// Gets or sets the flag that tells if the elements added from now on show their tasks in details
    ///</summary>
    public bool TaskDetails
    {
      get { return m_taskDetails; }
      set { m_taskDetails = value; }
    }
    public Font ContentsBoxFont
    {
      get { return m_contentsBoxFont; }
      set
      {
        m_contentsBoxFont = value;
        foreach ( RevisedTitleBar titleBar in m_titleBars )
          ( ( RevisedContentsBox )titleBar.Tag ).Font = value;
        LayoutElements();
      }
    }
    public Font TitleBarFont
    {
      get { return m_titleBarFont; }
      set
      {
        m_titleBarFont = value;
        foreach ( RevisedTitleBar titleBar in m_titleBars )
          titleBar.Font = value;
      }
    }

    ///<summary>
    /// Adds an element for the task below the others
    ///</summary>
    public void AddElement( Data data )
    {
      RevisedContentsBox contentsBox = new RevisedContentsBox();
      contentsBox.Width = GetElementWidth();
      contentsBox.Font = m_contentsBoxFont;
      contentsBox.TaskDetails = m_taskDetails;
      contentsBox.Visible = false;
      // Elements take no focus, so focusing one never scrolls the list away from where the user left it.
      contentsBox.TabStop = false;
      contentsBox.GetReferTaskDataDelegate = new RevisedContentsBox.OnGetReferTaskData( this.ContentsBox_GetReferTaskData );
      contentsBox.ContentsBoxRightClicked += new EventHandler( this.Element_RightClicked );
      contentsBox.TaskDetailsClicked += new EventHandler( this.ContentsBox_TaskDetailsClicked );

      RevisedTitleBar titleBar = new RevisedTitleBar();
      titleBar.Width = contentsBox.Width;
      titleBar.Font = m_titleBarFont;
      titleBar.Text = data.what;
      titleBar.Tag = contentsBox;
      titleBar.TabStop = false;
      titleBar.TitleBarClicked += new EventHandler( this.TitleBar_Clicked );
      titleBar.TitleBarRightClicked += new EventHandler( this.Element_RightClicked );

      this.Controls.Add( contentsBox );
      this.Controls.Add( titleBar );
      contentsBox.Data = data;
      m_titleBars.Add( titleBar );
      LayoutElements();
    }
    ///<summary>
    /// The element of the task with data's taskId takes the new data
    ///</summary>
    public void EditElement( Data data )
    {
      RevisedTitleBar titleBar = FindTitleBar( data.taskId );
      if ( titleBar != null ) {
        titleBar.Text = data.what;
        ( ( RevisedContentsBox )titleBar.Tag ).Data = data;
        LayoutElements();
      }
    }
    ///<summary>
    /// Removes the element of the task
    ///</summary>
    public void RemoveElement( string taskId )
    {
      RevisedTitleBar titleBar = FindTitleBar( taskId );
      if ( titleBar != null ) {
        m_titleBars.Remove( titleBar );
        ( ( Control )titleBar.Tag ).Dispose();
        titleBar.Dispose();
        LayoutElements();
      }
    }
    ///<summary>
    /// Shows exactly the tasks of the list, all closed
    ///</summary>
    public void ChangeView( List<Data> dataList )
    {
      SetElements( dataList , new List<string>() );
    }
    ///<summary>
    /// Shows exactly the tasks of the list after a sync, keeping open the elements that were open
    ///</summary>
    public void SyncData( List<Data> dataList )
    {
      List<string> openTaskIds = new List<string>();
      foreach ( RevisedTitleBar titleBar in m_titleBars )
        if ( titleBar.Clicked )
          openTaskIds.Add( GetTaskId( titleBar ) );
      SetElements( dataList , openTaskIds );
    }
    ///<summary>
    /// Gets the tasks shown, in order
    ///</summary>
    public List<Data> GetListAccordionElements()
    {
      List<Data> dataList = new List<Data>();
      foreach ( RevisedTitleBar titleBar in m_titleBars )
        dataList.Add( ( ( RevisedContentsBox )titleBar.Tag ).Data );
      return dataList;
    }

    private void SetElements( List<Data> dataList , List<string> openTaskIds )
    {
      this.SuspendLayout();
      foreach ( RevisedTitleBar titleBar in m_titleBars ) {
        ( ( Control )titleBar.Tag ).Dispose();
        titleBar.Dispose();
      }
      m_titleBars.Clear();
      foreach ( Data data in dataList ) {
        AddElement( data );
        if ( openTaskIds.Contains( data.taskId ) )
          m_titleBars[m_titleBars.Count - 1].Clicked = true;
      }
      LayoutElements();
      this.ResumeLayout();
    }
    ///<summary>
    /// Places the elements one under the other, from the current scroll position; a contents box
    /// shows only while its title bar is clicked, at the height its text needs.
    ///</summary>
    private void LayoutElements()
    {
      int width = GetElementWidth();
      int top = this.AutoScrollPosition.Y;
      foreach ( RevisedTitleBar titleBar in m_titleBars ) {
        RevisedContentsBox contentsBox = ( RevisedContentsBox )titleBar.Tag;
        titleBar.SetBounds( 0 , top , width , titleBar.Height );
        top += titleBar.Height;
        contentsBox.Visible = titleBar.Clicked;
        if ( titleBar.Clicked ) {
          // The width goes first: the box measures its text to it.
          contentsBox.Width = width;
          contentsBox.SetBounds( 0 , top , width , contentsBox.CurrentContentsBoxHeight );
          top += contentsBox.Height;
        }
        top += m_elementSpacing;
      }
    }
    ///<summary>
    /// Leaves room for the vertical scroll bar, so the elements keep their width when it comes and goes
    ///</summary>
    private int GetElementWidth()
    {
      return this.Width - SystemInformation.VerticalScrollBarWidth;
    }
    private RevisedTitleBar FindTitleBar( string taskId )
    {
      foreach ( RevisedTitleBar titleBar in m_titleBars )
        if ( GetTaskId( titleBar ) == taskId )
          return titleBar;
      return null;
    }
    private string GetTaskId( RevisedTitleBar titleBar )
    {
      return ( ( RevisedContentsBox )titleBar.Tag ).Data.taskId;
    }
    ///<summary>
    /// Finds the task of the title bar or contents box that raised an event
    ///</summary>
    private string GetTaskId( object sender )
    {
      RevisedContentsBox contentsBox = sender as RevisedContentsBox;
      if ( contentsBox == null )
        contentsBox = ( RevisedContentsBox )( ( RevisedTitleBar )sender ).Tag;
      return contentsBox.Data.taskId;
    }

    private void TitleBar_Clicked( object sender , EventArgs e )
    {
      RevisedTitleBar titleBar = ( RevisedTitleBar )sender;
      titleBar.Clicked = !titleBar.Clicked;
      LayoutElements();
    }
    private void Element_RightClicked( object sender , EventArgs e )
    {
      if ( m_elementRightClicked != null )
        m_elementRightClicked( this , GetTaskId( sender ) );
    }
    private void ContentsBox_TaskDetailsClicked( object sender , EventArgs e )
    {
      if ( m_taskDetailsClicked != null )
        m_taskDetailsClicked( this , GetTaskId( sender ) );
    }
    private Data ContentsBox_GetReferTaskData( object sender , string taskId )
    {
      if ( m_getReferTaskData != null )
        return m_getReferTaskData( taskId );
      return null;
    }
    ///<summary>
    /// A contents box measures its text when it takes its data, which makes its window. Boxes that
    /// took their data before the accordion had its window are added again, so that their windows
    /// are placed in the accordion's (Mono leaves them outside it otherwise).
    ///</summary>
    protected override void OnHandleCreated( EventArgs e )
    {
      base.OnHandleCreated( e );
      foreach ( RevisedTitleBar titleBar in m_titleBars ) {
        this.Controls.Remove( ( Control )titleBar.Tag );
        this.Controls.Add( ( Control )titleBar.Tag );
      }
    }
    private void RevisedAccordion_SizeChanged( object sender , EventArgs e )
    {
      LayoutElements();
    }
  }
}
