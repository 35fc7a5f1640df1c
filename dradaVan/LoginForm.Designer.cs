namespace dradaVanLoginForm {
    partial class LoginForm {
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
            this.pbLogin = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.cbPublicComputer = new System.Windows.Forms.CheckBox();
            this.llSignup = new System.Windows.Forms.LinkLabel();
            this.llForgotPassword = new System.Windows.Forms.LinkLabel();
            this.btLogin = new ccToDoButtonControl.RevisedGradientButton();
            this.btCancel = new ccToDoButtonControl.RevisedGradientButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogin)).BeginInit();
            this.SuspendLayout();
            // 
            // pbLogin
            // 
            this.pbLogin.BackColor = System.Drawing.Color.Transparent;
            this.pbLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbLogin.Location = new System.Drawing.Point(0, 0);
            this.pbLogin.Name = "pbLogin";
            this.pbLogin.Size = new System.Drawing.Size(292, 50);
            this.pbLogin.TabIndex = 10;
            this.pbLogin.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 30);
            this.label2.TabIndex = 11;
            this.label2.Text = "LOGIN";
            // 
            // lbEmail
            // 
            this.lbEmail.AutoSize = true;
            this.lbEmail.Location = new System.Drawing.Point(13, 62);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(32, 13);
            this.lbEmail.TabIndex = 0;
            this.lbEmail.Text = "Email";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(16, 79);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(261, 20);
            this.tbEmail.TabIndex = 1;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(13, 108);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(53, 13);
            this.lbPassword.TabIndex = 2;
            this.lbPassword.Text = "Password";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(16, 125);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(261, 20);
            this.tbPassword.TabIndex = 3;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // cbPublicComputer
            // 
            this.cbPublicComputer.AutoSize = true;
            this.cbPublicComputer.Location = new System.Drawing.Point(16, 154);
            this.cbPublicComputer.Name = "cbPublicComputer";
            this.cbPublicComputer.Size = new System.Drawing.Size(234, 17);
            this.cbPublicComputer.TabIndex = 4;
            this.cbPublicComputer.Text = "This is a public computer (don\'t remember me)";
            this.cbPublicComputer.UseVisualStyleBackColor = true;
            // 
            // llSignup
            // 
            this.llSignup.AutoSize = true;
            this.llSignup.Location = new System.Drawing.Point(13, 184);
            this.llSignup.Name = "llSignup";
            this.llSignup.Size = new System.Drawing.Size(132, 13);
            this.llSignup.TabIndex = 5;
            this.llSignup.TabStop = true;
            this.llSignup.Text = "Sign up for a new account";
            this.llSignup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SignupLinkClicked);
            // 
            // llForgotPassword
            // 
            this.llForgotPassword.AutoSize = true;
            this.llForgotPassword.Location = new System.Drawing.Point(13, 204);
            this.llForgotPassword.Name = "llForgotPassword";
            this.llForgotPassword.Size = new System.Drawing.Size(117, 13);
            this.llForgotPassword.TabIndex = 6;
            this.llForgotPassword.TabStop = true;
            this.llForgotPassword.Text = "Forgot your password?";
            this.llForgotPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ForgotPasswordLinkClicked);
            // 
            // btLogin
            // 
            this.btLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btLogin.BackgroundImageNormal = null;
            this.btLogin.BackgroundImageOver = null;
            this.btLogin.BackgroundImagePressed = null;
            this.btLogin.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(144)))), ((int)(((byte)(135)))));
            this.btLogin.Caption = "Login";
            this.btLogin.Clicked = false;
            this.btLogin.CurrentBackgroundImage = null;
            this.btLogin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btLogin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btLogin.IsDefault = true;
            this.btLogin.Location = new System.Drawing.Point(121, 236);
            this.btLogin.Name = "btLogin";
            this.btLogin.Size = new System.Drawing.Size(75, 23);
            this.btLogin.Synchronization = false;
            this.btLogin.TabIndex = 7;
            this.btLogin.Click += new System.EventHandler(this.LoginClicked);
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
            this.btCancel.Location = new System.Drawing.Point(202, 236);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Synchronization = false;
            this.btCancel.TabIndex = 8;
            this.btCancel.Click += new System.EventHandler(this.CancelClicked);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(292, 271);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btLogin);
            this.Controls.Add(this.llForgotPassword);
            this.Controls.Add(this.llSignup);
            this.Controls.Add(this.cbPublicComputer);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.lbEmail);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pbLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "dradaVan";
            ((System.ComponentModel.ISupportInitialize)(this.pbLogin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pbLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbEmail;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.CheckBox cbPublicComputer;
        private System.Windows.Forms.LinkLabel llSignup;
        private System.Windows.Forms.LinkLabel llForgotPassword;
        private ccToDoButtonControl.RevisedGradientButton btLogin;
        private ccToDoButtonControl.RevisedGradientButton btCancel;
    }
}
