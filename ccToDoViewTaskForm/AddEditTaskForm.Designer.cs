namespace ccToDoAddEditTaskForm {
    partial class AddEditTaskForm {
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
            this.pbAddEditTask = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbWhat = new System.Windows.Forms.Label();
            this.tbWhat = new System.Windows.Forms.TextBox();
            this.lbWho = new System.Windows.Forms.Label();
            this.tbWho = new System.Windows.Forms.TextBox();
            this.lbWhen = new System.Windows.Forms.Label();
            this.btWhen = new ccToDoButtonControl.RevisedGradientButton();
            this.lbTags = new System.Windows.Forms.Label();
            this.tbTags = new System.Windows.Forms.TextBox();
            this.lbNotes = new System.Windows.Forms.Label();
            this.tbNotes = new System.Windows.Forms.TextBox();
            this.cbFollowup = new System.Windows.Forms.CheckBox();
            this.btOk = new ccToDoButtonControl.RevisedGradientButton();
            this.btCancel = new ccToDoButtonControl.RevisedGradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddEditTask)).BeginInit();
            this.SuspendLayout();
            // 
            // pbAddEditTask
            // 
            this.pbAddEditTask.BackColor = System.Drawing.Color.Transparent;
            this.pbAddEditTask.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbAddEditTask.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbAddEditTask.Location = new System.Drawing.Point(0, 0);
            this.pbAddEditTask.Name = "pbAddEditTask";
            this.pbAddEditTask.Size = new System.Drawing.Size(292, 50);
            this.pbAddEditTask.TabIndex = 14;
            this.pbAddEditTask.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 30);
            this.label2.TabIndex = 15;
            this.label2.Text = "ADD TASK";
            // 
            // lbWhat
            // 
            this.lbWhat.AutoSize = true;
            this.lbWhat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbWhat.Location = new System.Drawing.Point(13, 60);
            this.lbWhat.Name = "lbWhat";
            this.lbWhat.Size = new System.Drawing.Size(36, 15);
            this.lbWhat.TabIndex = 0;
            this.lbWhat.Text = "What";
            // 
            // tbWhat
            // 
            this.tbWhat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWhat.Location = new System.Drawing.Point(13, 76);
            this.tbWhat.Name = "tbWhat";
            this.tbWhat.Size = new System.Drawing.Size(266, 20);
            this.tbWhat.TabIndex = 1;
            // 
            // lbWho
            // 
            this.lbWho.AutoSize = true;
            this.lbWho.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbWho.Location = new System.Drawing.Point(13, 104);
            this.lbWho.Name = "lbWho";
            this.lbWho.Size = new System.Drawing.Size(32, 15);
            this.lbWho.TabIndex = 2;
            this.lbWho.Text = "Who";
            // 
            // tbWho
            // 
            this.tbWho.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbWho.Location = new System.Drawing.Point(13, 120);
            this.tbWho.Name = "tbWho";
            this.tbWho.Size = new System.Drawing.Size(266, 20);
            this.tbWho.TabIndex = 3;
            // 
            // lbWhen
            // 
            this.lbWhen.AutoSize = true;
            this.lbWhen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbWhen.Location = new System.Drawing.Point(13, 148);
            this.lbWhen.Name = "lbWhen";
            this.lbWhen.Size = new System.Drawing.Size(38, 15);
            this.lbWhen.TabIndex = 4;
            this.lbWhen.Text = "When";
            // 
            // btWhen
            // 
            this.btWhen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btWhen.BackgroundImageNormal = null;
            this.btWhen.BackgroundImageOver = null;
            this.btWhen.BackgroundImagePressed = null;
            this.btWhen.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btWhen.Caption = "";
            this.btWhen.Clicked = false;
            this.btWhen.CurrentBackgroundImage = null;
            this.btWhen.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btWhen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btWhen.IsDefault = false;
            this.btWhen.Location = new System.Drawing.Point(13, 164);
            this.btWhen.Name = "btWhen";
            this.btWhen.Size = new System.Drawing.Size(266, 23);
            this.btWhen.Synchronization = false;
            this.btWhen.TabIndex = 5;
            this.btWhen.Click += new System.EventHandler(this.WhenClicked);
            // 
            // lbTags
            // 
            this.lbTags.AutoSize = true;
            this.lbTags.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbTags.Location = new System.Drawing.Point(13, 195);
            this.lbTags.Name = "lbTags";
            this.lbTags.Size = new System.Drawing.Size(35, 15);
            this.lbTags.TabIndex = 6;
            this.lbTags.Text = "Tags";
            // 
            // tbTags
            // 
            this.tbTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTags.Location = new System.Drawing.Point(13, 211);
            this.tbTags.Name = "tbTags";
            this.tbTags.Size = new System.Drawing.Size(266, 20);
            this.tbTags.TabIndex = 7;
            // 
            // lbNotes
            // 
            this.lbNotes.AutoSize = true;
            this.lbNotes.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbNotes.Location = new System.Drawing.Point(13, 239);
            this.lbNotes.Name = "lbNotes";
            this.lbNotes.Size = new System.Drawing.Size(40, 15);
            this.lbNotes.TabIndex = 8;
            this.lbNotes.Text = "Notes";
            // 
            // tbNotes
            // 
            this.tbNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNotes.Location = new System.Drawing.Point(13, 255);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNotes.Size = new System.Drawing.Size(266, 80);
            this.tbNotes.TabIndex = 9;
            // 
            // cbFollowup
            // 
            this.cbFollowup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFollowup.AutoSize = true;
            this.cbFollowup.Location = new System.Drawing.Point(13, 341);
            this.cbFollowup.Name = "cbFollowup";
            this.cbFollowup.Size = new System.Drawing.Size(176, 17);
            this.cbFollowup.TabIndex = 10;
            this.cbFollowup.Text = "Create a followup task for me";
            this.cbFollowup.UseVisualStyleBackColor = true;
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
            this.btOk.Location = new System.Drawing.Point(121, 366);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.Synchronization = false;
            this.btOk.TabIndex = 11;
            this.btOk.Click += new System.EventHandler(this.OkClicked);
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
            this.btCancel.Location = new System.Drawing.Point(202, 366);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Synchronization = false;
            this.btCancel.TabIndex = 12;
            this.btCancel.Click += new System.EventHandler(this.CancelClicked);
            // 
            // AddEditTaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(292, 401);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbFollowup);
            this.Controls.Add(this.tbNotes);
            this.Controls.Add(this.lbNotes);
            this.Controls.Add(this.tbTags);
            this.Controls.Add(this.lbTags);
            this.Controls.Add(this.btWhen);
            this.Controls.Add(this.lbWhen);
            this.Controls.Add(this.tbWho);
            this.Controls.Add(this.lbWho);
            this.Controls.Add(this.tbWhat);
            this.Controls.Add(this.lbWhat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbAddEditTask);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(308, 437);
            this.Name = "AddEditTaskForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ccToDo";
            ((System.ComponentModel.ISupportInitialize)(this.pbAddEditTask)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pbAddEditTask;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbWhat;
        private System.Windows.Forms.TextBox tbWhat;
        private System.Windows.Forms.Label lbWho;
        private System.Windows.Forms.TextBox tbWho;
        private System.Windows.Forms.Label lbWhen;
        private ccToDoButtonControl.RevisedGradientButton btWhen;
        private System.Windows.Forms.Label lbTags;
        private System.Windows.Forms.TextBox tbTags;
        private System.Windows.Forms.Label lbNotes;
        private System.Windows.Forms.TextBox tbNotes;
        private System.Windows.Forms.CheckBox cbFollowup;
        private ccToDoButtonControl.RevisedGradientButton btOk;
        private ccToDoButtonControl.RevisedGradientButton btCancel;
    }
}
