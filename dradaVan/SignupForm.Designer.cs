namespace dradaVanSignupForm {
    partial class SignupForm {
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
            this.pbSignup = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.btSignup = new ccToDoButtonControl.RevisedGradientButton();
            this.btCancel = new ccToDoButtonControl.RevisedGradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbSignup)).BeginInit();
            this.SuspendLayout();
            // 
            // pbSignup
            // 
            this.pbSignup.BackColor = System.Drawing.Color.Transparent;
            this.pbSignup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbSignup.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbSignup.Location = new System.Drawing.Point(0, 0);
            this.pbSignup.Name = "pbSignup";
            this.pbSignup.Size = new System.Drawing.Size(292, 50);
            this.pbSignup.TabIndex = 6;
            this.pbSignup.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 30);
            this.label2.TabIndex = 7;
            this.label2.Text = "SIGN UP";
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(13, 62);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(35, 13);
            this.lbName.TabIndex = 0;
            this.lbName.Text = "Name";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(16, 79);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(261, 20);
            this.tbName.TabIndex = 1;
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Location = new System.Drawing.Point(13, 108);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(32, 13);
            this.lbEmail.TabIndex = 2;
            this.lbEmail.Text = "Email";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(16, 125);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(261, 20);
            this.tbEmail.TabIndex = 3;
            // 
            // btSignup
            // 
            this.btSignup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSignup.BackgroundImageNormal = null;
            this.btSignup.BackgroundImageOver = null;
            this.btSignup.BackgroundImagePressed = null;
            this.btSignup.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btSignup.Caption = "Sign up";
            this.btSignup.Clicked = false;
            this.btSignup.CurrentBackgroundImage = null;
            this.btSignup.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btSignup.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btSignup.IsDefault = true;
            this.btSignup.Location = new System.Drawing.Point(121, 166);
            this.btSignup.Name = "btSignup";
            this.btSignup.Size = new System.Drawing.Size(75, 23);
            this.btSignup.Synchronization = false;
            this.btSignup.TabIndex = 4;
            this.btSignup.Click += new System.EventHandler(this.SignupClicked);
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
            this.btCancel.Location = new System.Drawing.Point(202, 166);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Synchronization = false;
            this.btCancel.TabIndex = 5;
            this.btCancel.Click += new System.EventHandler(this.CancelClicked);
            // 
            // SignupForm
            // 
            this.AcceptButton = this.btSignup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(292, 201);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSignup);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.lbEmail);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbSignup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignupForm";
            this.Text = "dradaVan";
            ((System.ComponentModel.ISupportInitialize)(this.pbSignup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pbSignup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbEmail;
        private System.Windows.Forms.TextBox tbEmail;
        private ccToDoButtonControl.RevisedGradientButton btSignup;
        private ccToDoButtonControl.RevisedGradientButton btCancel;
    }
}
