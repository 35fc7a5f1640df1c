namespace ccToDoReassignForm {
    partial class ReassignForm {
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
            this.pbReassign = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.cbFollowup = new System.Windows.Forms.CheckBox();
            this.btOk = new ccToDoButtonControl.RevisedGradientButton();
            this.btCancel = new ccToDoButtonControl.RevisedGradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbReassign)).BeginInit();
            this.SuspendLayout();
            // 
            // pbReassign
            // 
            this.pbReassign.BackColor = System.Drawing.Color.Transparent;
            this.pbReassign.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbReassign.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbReassign.Location = new System.Drawing.Point(0, 0);
            this.pbReassign.Name = "pbReassign";
            this.pbReassign.Size = new System.Drawing.Size(292, 50);
            this.pbReassign.TabIndex = 5;
            this.pbReassign.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 30);
            this.label2.TabIndex = 6;
            this.label2.Text = "REASSIGN";
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbEmail.Location = new System.Drawing.Point(13, 60);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(39, 15);
            this.lbEmail.TabIndex = 0;
            this.lbEmail.Text = "Email";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(13, 76);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(266, 20);
            this.tbEmail.TabIndex = 1;
            // 
            // cbFollowup
            // 
            this.cbFollowup.AutoSize = true;
            this.cbFollowup.Location = new System.Drawing.Point(13, 104);
            this.cbFollowup.Name = "cbFollowup";
            this.cbFollowup.Size = new System.Drawing.Size(176, 17);
            this.cbFollowup.TabIndex = 2;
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
            this.btOk.Location = new System.Drawing.Point(121, 133);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.Synchronization = false;
            this.btOk.TabIndex = 3;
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
            this.btCancel.Location = new System.Drawing.Point(202, 133);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Synchronization = false;
            this.btCancel.TabIndex = 4;
            this.btCancel.Click += new System.EventHandler(this.CancelClicked);
            // 
            // ReassignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(292, 168);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbFollowup);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.lbEmail);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbReassign);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReassignForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ccToDo";
            ((System.ComponentModel.ISupportInitialize)(this.pbReassign)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pbReassign;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbEmail;
        public System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.CheckBox cbFollowup;
        private ccToDoButtonControl.RevisedGradientButton btOk;
        private ccToDoButtonControl.RevisedGradientButton btCancel;
    }
}
