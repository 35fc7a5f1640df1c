namespace elleLin
{
  partial class RevisedContentsBox
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RevisedContentsBox ) );
      this.lbTaskDetails = new System.Windows.Forms.Label();
      this.lbWhat = new System.Windows.Forms.Label();
      this.lbWho = new System.Windows.Forms.Label();
      this.lbToDoDate = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.lbTaskWho = new System.Windows.Forms.Label();
      this.lbTaskToDo = new System.Windows.Forms.Label();
      this.lbTags = new System.Windows.Forms.Label();
      this.lbTaskTags = new System.Windows.Forms.Label();
      ( ( System.ComponentModel.ISupportInitialize )( this.pictureBox1 ) ).BeginInit();
      this.SuspendLayout();
      // 
      // lbTaskDetails
      // 
      this.lbTaskDetails.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                  | System.Windows.Forms.AnchorStyles.Left )
                  | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.lbTaskDetails.BackColor = System.Drawing.Color.Transparent;
      this.lbTaskDetails.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbTaskDetails.Location = new System.Drawing.Point( 12 , 12 );
      this.lbTaskDetails.Name = "lbTaskDetails";
      this.lbTaskDetails.Size = new System.Drawing.Size( 126 , 126 );
      this.lbTaskDetails.TabIndex = 0;
      this.lbTaskDetails.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RevisedContentsBox_MouseUp );
      // 
      // lbWhat
      // 
      this.lbWhat.AutoEllipsis = true;
      this.lbWhat.BackColor = System.Drawing.Color.Transparent;
      this.lbWhat.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbWhat.Location = new System.Drawing.Point( 12 , 10 );
      this.lbWhat.Name = "lbWhat";
      this.lbWhat.Size = new System.Drawing.Size( 94 , 15 );
      this.lbWhat.TabIndex = 2;
      this.lbWhat.Text = "<what>";
      this.lbWhat.Visible = false;
      this.lbWhat.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RevisedContentsBox_MouseUp );
      // 
      // lbWho
      // 
      this.lbWho.AutoEllipsis = true;
      this.lbWho.BackColor = System.Drawing.Color.Transparent;
      this.lbWho.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbWho.Location = new System.Drawing.Point( 12 , 26 );
      this.lbWho.Name = "lbWho";
      this.lbWho.Size = new System.Drawing.Size( 94 , 15 );
      this.lbWho.TabIndex = 3;
      this.lbWho.Text = "<Assigned> : <who>";
      this.lbWho.Visible = false;
      this.lbWho.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RevisedContentsBox_MouseUp );
      // 
      // lbToDoDate
      // 
      this.lbToDoDate.AutoEllipsis = true;
      this.lbToDoDate.BackColor = System.Drawing.Color.Transparent;
      this.lbToDoDate.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbToDoDate.Location = new System.Drawing.Point( 12 , 58 );
      this.lbToDoDate.Name = "lbToDoDate";
      this.lbToDoDate.Size = new System.Drawing.Size( 94 , 15 );
      this.lbToDoDate.TabIndex = 4;
      this.lbToDoDate.Text = "<todo> : <date>";
      this.lbToDoDate.Visible = false;
      this.lbToDoDate.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RevisedContentsBox_MouseUp );
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox1.Image = ( ( System.Drawing.Image )( resources.GetObject( "pictureBox1.Image" ) ) );
      this.pictureBox1.Location = new System.Drawing.Point( 113 , 28 );
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size( 16 , 16 );
      this.pictureBox1.TabIndex = 5;
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Visible = false;
      this.pictureBox1.Click += new System.EventHandler( this.pictureBox1_Click );
      // 
      // lbTaskWho
      // 
      this.lbTaskWho.AutoEllipsis = true;
      this.lbTaskWho.BackColor = System.Drawing.Color.Transparent;
      this.lbTaskWho.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Italic , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbTaskWho.Location = new System.Drawing.Point( 45 , 88 );
      this.lbTaskWho.Name = "lbTaskWho";
      this.lbTaskWho.Size = new System.Drawing.Size( 100 , 15 );
      this.lbTaskWho.TabIndex = 6;
      this.lbTaskWho.Visible = false;
      this.lbTaskWho.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RevisedContentsBox_MouseUp );
      // 
      // lbTaskToDo
      // 
      this.lbTaskToDo.AutoEllipsis = true;
      this.lbTaskToDo.BackColor = System.Drawing.Color.Transparent;
      this.lbTaskToDo.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Italic , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbTaskToDo.Location = new System.Drawing.Point( 45 , 118 );
      this.lbTaskToDo.Name = "lbTaskToDo";
      this.lbTaskToDo.Size = new System.Drawing.Size( 100 , 15 );
      this.lbTaskToDo.TabIndex = 7;
      this.lbTaskToDo.Visible = false;
      // 
      // lbTags
      // 
      this.lbTags.AutoEllipsis = true;
      this.lbTags.BackColor = System.Drawing.Color.Transparent;
      this.lbTags.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Regular , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbTags.Location = new System.Drawing.Point( 12 , 42 );
      this.lbTags.Name = "lbTags";
      this.lbTags.Size = new System.Drawing.Size( 94 , 15 );
      this.lbTags.TabIndex = 8;
      this.lbTags.Text = "<tags>";
      this.lbTags.Visible = false;
      // 
      // lbTaskTags
      // 
      this.lbTaskTags.AutoEllipsis = true;
      this.lbTaskTags.BackColor = System.Drawing.Color.Transparent;
      this.lbTaskTags.Font = new System.Drawing.Font( "Arial" , 12F , System.Drawing.FontStyle.Italic , System.Drawing.GraphicsUnit.Pixel , ( ( byte )( 0 ) ) );
      this.lbTaskTags.Location = new System.Drawing.Point( 45 , 103 );
      this.lbTaskTags.Name = "lbTaskTags";
      this.lbTaskTags.Size = new System.Drawing.Size( 100 , 15 );
      this.lbTaskTags.TabIndex = 9;
      this.lbTaskTags.Visible = false;
      // 
      // RevisedContentsBox
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.lbTaskTags );
      this.Controls.Add( this.lbTags );
      this.Controls.Add( this.lbTaskToDo );
      this.Controls.Add( this.pictureBox1 );
      this.Controls.Add( this.lbTaskWho );
      this.Controls.Add( this.lbToDoDate );
      this.Controls.Add( this.lbWho );
      this.Controls.Add( this.lbWhat );
      this.Controls.Add( this.lbTaskDetails );
      this.Name = "RevisedContentsBox";
      this.SizeChanged += new System.EventHandler( this.RevisedContentsBox_SizeChanged );
      this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.RevisedContentsBox_MouseUp );
      ( ( System.ComponentModel.ISupportInitialize )( this.pictureBox1 ) ).EndInit();
      this.ResumeLayout( false );
    }

    #endregion

    private System.Windows.Forms.Label lbTaskDetails;
    private System.Windows.Forms.Label lbWhat;
    private System.Windows.Forms.Label lbWho;
    private System.Windows.Forms.Label lbToDoDate;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label lbTaskWho;
    private System.Windows.Forms.Label lbTaskToDo;
    private System.Windows.Forms.Label lbTags;
    private System.Windows.Forms.Label lbTaskTags;
  }
}
