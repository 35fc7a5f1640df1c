using System;
using System.Windows.Forms;

namespace dradaVanLoginForm
{
    /// <summary>
    /// The login dialog: email and password, whether this is a public computer, and the links
    /// to sign up and to the forgotten password page. MainLoop does the login itself through
    /// the delegates.
    /// </summary>
    public partial class LoginForm : Form
    {
        public delegate void OnLogin(object sender, string username, string password, bool publicComputer);
        public delegate void OnCancel(object sender);
        public delegate void OnLinkClicked(object sender);

        private OnLogin loginDelegate = null;
        private OnCancel cancelDelegate = null;
        private OnLinkClicked linkClickedDelegate = null;
        private OnLinkClicked forgotPasswordLinkClickedDelegate = null;

        public OnLogin LoginDelegate
        {
            get { return loginDelegate; }
            set { loginDelegate = value; }
        }

        public OnCancel CancelDelegate
        {
            get { return cancelDelegate; }
            set { cancelDelegate = value; }
        }

        /// <summary>
        /// The sign up link.
        /// </summary>
        public OnLinkClicked LinkClickedDelegate
        {
            get { return linkClickedDelegate; }
            set { linkClickedDelegate = value; }
        }

        public OnLinkClicked ForgotPasswordLinkClickedDelegate
        {
            get { return forgotPasswordLinkClickedDelegate; }
            set { forgotPasswordLinkClickedDelegate = value; }
        }

        /// <summary>
        /// Fills the email field, as after a sign up.
        /// </summary>
        public string Username
        {
            set { tbEmail.Text = value; }
        }

        public LoginForm(string previousUser)
        {
            InitializeComponent();
            this.Icon = dradaVan.Properties.Resources.AppIcon;
            tbEmail.Text = previousUser;
        }

        private void LoginClicked(object sender, EventArgs e)
        {
            if (this.LoginDelegate != null) this.LoginDelegate(this, tbEmail.Text, tbPassword.Text, cbPublicComputer.Checked);
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            if (this.CancelDelegate != null) this.CancelDelegate(this);
            else this.Close();
        }

        private void SignupLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.LinkClickedDelegate != null) this.LinkClickedDelegate(this);
        }

        private void ForgotPasswordLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.ForgotPasswordLinkClickedDelegate != null) this.ForgotPasswordLinkClickedDelegate(this);
        }
    }
}
