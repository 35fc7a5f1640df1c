namespace ccToDoCalendarForm {
    partial class CalendarForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.pbCalendar = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.customCalendar = new ccToDoCalendar.Calendar();
            this.btCancel = new ccToDoButtonControl.RevisedGradientButton();
            this.btOk = new ccToDoButtonControl.RevisedGradientButton();
            this.btSun = new ccToDoButtonControl.RevisedGradientButton();
            this.btSat = new ccToDoButtonControl.RevisedGradientButton();
            this.btFri = new ccToDoButtonControl.RevisedGradientButton();
            this.btThu = new ccToDoButtonControl.RevisedGradientButton();
            this.btWed = new ccToDoButtonControl.RevisedGradientButton();
            this.btTue = new ccToDoButtonControl.RevisedGradientButton();
            this.btMon = new ccToDoButtonControl.RevisedGradientButton();
            this.btTomorrow = new ccToDoButtonControl.RevisedGradientButton();
            this.btToday = new ccToDoButtonControl.RevisedGradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbCalendar)).BeginInit();
            this.SuspendLayout();
            // 
            // pbCalendar
            // 
            this.pbCalendar.BackColor = System.Drawing.Color.Transparent;
            this.pbCalendar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbCalendar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbCalendar.Location = new System.Drawing.Point(0, 0);
            this.pbCalendar.Name = "pbCalendar";
            this.pbCalendar.Size = new System.Drawing.Size(292, 50);
            this.pbCalendar.TabIndex = 17;
            this.pbCalendar.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(193, 30);
            this.label2.TabIndex = 18;
            this.label2.Text = "SELECT DATE";
            // 
            // customCalendar
            // 
            this.customCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.customCalendar.ArrowsColor = System.Drawing.SystemColors.Window;
            this.customCalendar.ArrowsSelectedColor = System.Drawing.Color.Gold;
            this.customCalendar.DayBackgroundColor = System.Drawing.Color.Empty;
            this.customCalendar.DayGrayedText = System.Drawing.SystemColors.GrayText;
            this.customCalendar.DaySelectedBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(112)))), ((int)(((byte)(40)))));
            this.customCalendar.DaySelectedColor = System.Drawing.SystemColors.WindowText;
            this.customCalendar.DaySelectedTextColor = System.Drawing.SystemColors.HighlightText;
            this.customCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.customCalendar.ItemPadding = new System.Windows.Forms.Padding(2);
            this.customCalendar.Location = new System.Drawing.Point(36, 126);
            this.customCalendar.MinimumSize = new System.Drawing.Size(180, 150);
            this.customCalendar.MonthTitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(165)))), ((int)(((byte)(73)))));
            this.customCalendar.MonthTitleColorInactive = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(165)))), ((int)(((byte)(73)))));
            this.customCalendar.MonthTitleTextColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.customCalendar.MonthTitleTextColorInactive = System.Drawing.SystemColors.ActiveCaptionText;
            this.customCalendar.Name = "customCalendar";
            this.customCalendar.Size = new System.Drawing.Size(220, 150);
            this.customCalendar.TabIndex = 24;
            this.customCalendar.TodayBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(112)))), ((int)(((byte)(40)))));
            this.customCalendar.SelectionChanged += new System.EventHandler(this.customCalendar_SelectionChanged);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.BackgroundImageNormal = null;
            this.btCancel.BackgroundImageOver = null;
            this.btCancel.BackgroundImagePressed = null;
            this.btCancel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btCancel.Caption = "Cancel";
            this.btCancel.Clicked = false;
            this.btCancel.CurrentBackgroundImage = null;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btCancel.IsDefault = false;
            this.btCancel.Location = new System.Drawing.Point(202, 288);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Synchronization = false;
            this.btCancel.TabIndex = 11;
            this.btCancel.Click += new System.EventHandler(this.CancelClicked);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.BackgroundImageNormal = null;
            this.btOk.BackgroundImageOver = null;
            this.btOk.BackgroundImagePressed = null;
            this.btOk.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btOk.Caption = "OK";
            this.btOk.Clicked = false;
            this.btOk.CurrentBackgroundImage = null;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btOk.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btOk.IsDefault = false;
            this.btOk.Location = new System.Drawing.Point(121, 288);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.Synchronization = false;
            this.btOk.TabIndex = 10;
            this.btOk.Click += new System.EventHandler(this.OkClicked);
            // 
            // btSun
            // 
            this.btSun.BackgroundImageNormal = null;
            this.btSun.BackgroundImageOver = null;
            this.btSun.BackgroundImagePressed = null;
            this.btSun.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btSun.Caption = "Sun";
            this.btSun.Clicked = false;
            this.btSun.CurrentBackgroundImage = null;
            this.btSun.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btSun.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btSun.IsDefault = false;
            this.btSun.IsToggleButton = true;
            this.btSun.Location = new System.Drawing.Point(238, 91);
            this.btSun.Name = "btSun";
            this.btSun.RoundedLeft = false;
            this.btSun.Size = new System.Drawing.Size(39, 23);
            this.btSun.Synchronization = false;
            this.btSun.TabIndex = 9;
            this.btSun.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btSat
            // 
            this.btSat.BackgroundImageNormal = null;
            this.btSat.BackgroundImageOver = null;
            this.btSat.BackgroundImagePressed = null;
            this.btSat.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btSat.Caption = "Sat";
            this.btSat.Clicked = false;
            this.btSat.CurrentBackgroundImage = null;
            this.btSat.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btSat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btSat.IsDefault = false;
            this.btSat.IsToggleButton = true;
            this.btSat.Location = new System.Drawing.Point(201, 91);
            this.btSat.Name = "btSat";
            this.btSat.RoundedLeft = false;
            this.btSat.RoundedRight = false;
            this.btSat.Size = new System.Drawing.Size(37, 23);
            this.btSat.Synchronization = false;
            this.btSat.TabIndex = 8;
            this.btSat.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btFri
            // 
            this.btFri.BackgroundImageNormal = null;
            this.btFri.BackgroundImageOver = null;
            this.btFri.BackgroundImagePressed = null;
            this.btFri.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btFri.Caption = "Fri";
            this.btFri.Clicked = false;
            this.btFri.CurrentBackgroundImage = null;
            this.btFri.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btFri.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btFri.IsDefault = false;
            this.btFri.IsToggleButton = true;
            this.btFri.Location = new System.Drawing.Point(164, 91);
            this.btFri.Name = "btFri";
            this.btFri.RoundedLeft = false;
            this.btFri.RoundedRight = false;
            this.btFri.Size = new System.Drawing.Size(37, 23);
            this.btFri.Synchronization = false;
            this.btFri.TabIndex = 7;
            this.btFri.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btThu
            // 
            this.btThu.BackgroundImageNormal = null;
            this.btThu.BackgroundImageOver = null;
            this.btThu.BackgroundImagePressed = null;
            this.btThu.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btThu.Caption = "Thu";
            this.btThu.Clicked = false;
            this.btThu.CurrentBackgroundImage = null;
            this.btThu.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btThu.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btThu.IsDefault = false;
            this.btThu.IsToggleButton = true;
            this.btThu.Location = new System.Drawing.Point(127, 91);
            this.btThu.Name = "btThu";
            this.btThu.RoundedLeft = false;
            this.btThu.RoundedRight = false;
            this.btThu.Size = new System.Drawing.Size(37, 23);
            this.btThu.Synchronization = false;
            this.btThu.TabIndex = 6;
            this.btThu.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btWed
            // 
            this.btWed.BackgroundImageNormal = null;
            this.btWed.BackgroundImageOver = null;
            this.btWed.BackgroundImagePressed = null;
            this.btWed.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btWed.Caption = "Wed";
            this.btWed.Clicked = false;
            this.btWed.CurrentBackgroundImage = null;
            this.btWed.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btWed.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btWed.IsDefault = false;
            this.btWed.IsToggleButton = true;
            this.btWed.Location = new System.Drawing.Point(90, 91);
            this.btWed.Name = "btWed";
            this.btWed.RoundedLeft = false;
            this.btWed.RoundedRight = false;
            this.btWed.Size = new System.Drawing.Size(37, 23);
            this.btWed.Synchronization = false;
            this.btWed.TabIndex = 5;
            this.btWed.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btTue
            // 
            this.btTue.BackgroundImageNormal = null;
            this.btTue.BackgroundImageOver = null;
            this.btTue.BackgroundImagePressed = null;
            this.btTue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btTue.Caption = "Tue";
            this.btTue.Clicked = false;
            this.btTue.CurrentBackgroundImage = null;
            this.btTue.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btTue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btTue.IsDefault = false;
            this.btTue.IsToggleButton = true;
            this.btTue.Location = new System.Drawing.Point(53, 91);
            this.btTue.Name = "btTue";
            this.btTue.RoundedLeft = false;
            this.btTue.RoundedRight = false;
            this.btTue.Size = new System.Drawing.Size(37, 23);
            this.btTue.Synchronization = false;
            this.btTue.TabIndex = 4;
            this.btTue.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btMon
            // 
            this.btMon.BackgroundImageNormal = null;
            this.btMon.BackgroundImageOver = null;
            this.btMon.BackgroundImagePressed = null;
            this.btMon.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btMon.Caption = "Mon";
            this.btMon.Clicked = false;
            this.btMon.CurrentBackgroundImage = null;
            this.btMon.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btMon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btMon.IsDefault = false;
            this.btMon.IsToggleButton = true;
            this.btMon.Location = new System.Drawing.Point(15, 91);
            this.btMon.Name = "btMon";
            this.btMon.RoundedRight = false;
            this.btMon.Size = new System.Drawing.Size(38, 23);
            this.btMon.Synchronization = false;
            this.btMon.TabIndex = 3;
            this.btMon.Click += new System.EventHandler(this.WeekdayButtonClicked);
            // 
            // btTomorrow
            // 
            this.btTomorrow.BackgroundImageNormal = null;
            this.btTomorrow.BackgroundImageOver = null;
            this.btTomorrow.BackgroundImagePressed = null;
            this.btTomorrow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btTomorrow.Caption = "Tomorrow";
            this.btTomorrow.Clicked = false;
            this.btTomorrow.CurrentBackgroundImage = null;
            this.btTomorrow.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btTomorrow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btTomorrow.IsDefault = false;
            this.btTomorrow.IsToggleButton = true;
            this.btTomorrow.Location = new System.Drawing.Point(145, 56);
            this.btTomorrow.Name = "btTomorrow";
            this.btTomorrow.RoundedLeft = false;
            this.btTomorrow.Size = new System.Drawing.Size(132, 23);
            this.btTomorrow.Synchronization = false;
            this.btTomorrow.TabIndex = 2;
            this.btTomorrow.Click += new System.EventHandler(this.TodayTomorrowClicked);
            // 
            // btToday
            // 
            this.btToday.BackgroundImageNormal = null;
            this.btToday.BackgroundImageOver = null;
            this.btToday.BackgroundImagePressed = null;
            this.btToday.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btToday.Caption = "Today";
            this.btToday.Clicked = false;
            this.btToday.CurrentBackgroundImage = null;
            this.btToday.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btToday.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btToday.IsDefault = false;
            this.btToday.IsToggleButton = true;
            this.btToday.Location = new System.Drawing.Point(15, 56);
            this.btToday.Name = "btToday";
            this.btToday.RoundedRight = false;
            this.btToday.Size = new System.Drawing.Size(131, 23);
            this.btToday.Synchronization = false;
            this.btToday.TabIndex = 1;
            this.btToday.Click += new System.EventHandler(this.TodayTomorrowClicked);
            // 
            // CalendarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(292, 323);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btSun);
            this.Controls.Add(this.btSat);
            this.Controls.Add(this.btFri);
            this.Controls.Add(this.btThu);
            this.Controls.Add(this.btWed);
            this.Controls.Add(this.btTue);
            this.Controls.Add(this.btMon);
            this.Controls.Add(this.btTomorrow);
            this.Controls.Add(this.btToday);
            this.Controls.Add(this.customCalendar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbCalendar);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(308, 359);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(308, 359);
            this.Name = "CalendarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "ccToDo";
            ((System.ComponentModel.ISupportInitialize)(this.pbCalendar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pbCalendar;
        private System.Windows.Forms.Label label2;
        public ccToDoCalendar.Calendar customCalendar;
        private ccToDoButtonControl.RevisedGradientButton btToday;
        private ccToDoButtonControl.RevisedGradientButton btTomorrow;
        private ccToDoButtonControl.RevisedGradientButton btMon;
        private ccToDoButtonControl.RevisedGradientButton btTue;
        private ccToDoButtonControl.RevisedGradientButton btWed;
        private ccToDoButtonControl.RevisedGradientButton btThu;
        private ccToDoButtonControl.RevisedGradientButton btFri;
        private ccToDoButtonControl.RevisedGradientButton btSat;
        private ccToDoButtonControl.RevisedGradientButton btSun;
        private ccToDoButtonControl.RevisedGradientButton btOk;
        private ccToDoButtonControl.RevisedGradientButton btCancel;
    }
}
