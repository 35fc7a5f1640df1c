namespace ccToDoMessageDialog {
    partial class MessageDialog {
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
            this.pbMessage = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lb = new System.Windows.Forms.Label();
            this.llb = new System.Windows.Forms.LinkLabel();
            this.btOk = new ccToDoButtonControl.RevisedGradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // pbMessage
            // 
            this.pbMessage.BackColor = System.Drawing.Color.Transparent;
            this.pbMessage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbMessage.Location = new System.Drawing.Point(0, 0);
            this.pbMessage.Name = "pbMessage";
            this.pbMessage.Size = new System.Drawing.Size(292, 50);
            this.pbMessage.TabIndex = 3;
            this.pbMessage.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 30);
            this.label2.TabIndex = 4;
            this.label2.Text = "MESSAGE";
            // 
            // lb
            // 
            this.lb.Location = new System.Drawing.Point(13, 60);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(266, 36);
            this.lb.TabIndex = 0;
            // 
            // llb
            // 
            this.llb.Location = new System.Drawing.Point(13, 100);
            this.llb.Name = "llb";
            this.llb.Size = new System.Drawing.Size(266, 30);
            this.llb.TabIndex = 1;
            this.llb.TabStop = true;
            this.llb.Visible = false;
            this.llb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llb_LinkClicked);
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
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btOk.IsDefault = false;
            this.btOk.Location = new System.Drawing.Point(202, 138);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.Synchronization = false;
            this.btOk.TabIndex = 2;
            this.btOk.Click += new System.EventHandler(this.OkClicked);
            // 
            // MessageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.AcceptButton = this.btOk;
            this.ClientSize = new System.Drawing.Size(292, 173);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.llb);
            this.Controls.Add(this.lb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ccToDo";
            ((System.ComponentModel.ISupportInitialize)(this.pbMessage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pbMessage;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label lb;
        public System.Windows.Forms.LinkLabel llb;
        private ccToDoButtonControl.RevisedGradientButton btOk;
    }
}
