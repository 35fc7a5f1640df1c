/*
 * Collects a name and an email. Sign up, or Enter through AcceptButton, hands them to
 * SignupDelegate, and the form neither checks nor closes them itself. Cancel calls CancelDelegate
 * if one is set, and otherwise closes the form.
 */
using System;
using System.Windows.Forms;

namespace dradaVanSignupForm
{
    /// <summary>
    /// The sign up dialog: name and email. MainLoop sends the register request through the
    /// delegates; the login details come by mail.
    /// </summary>
    public partial class SignupForm : Form
    {
        public delegate void OnSignup(object sender, string name, string email);
        public delegate void OnCancel(object sender);

        private OnSignup signupDelegate = null;
        private OnCancel cancelDelegate = null;

        public OnSignup SignupDelegate
        {
            get { return signupDelegate; }
            set { signupDelegate = value; }
        }

        public OnCancel CancelDelegate
        {
            get { return cancelDelegate; }
            set { cancelDelegate = value; }
        }

        public SignupForm()
        {
            InitializeComponent();
            this.Icon = dradaVan.Properties.Resources.AppIcon;
        }

        private void SignupClicked(object sender, EventArgs e)
        {
            // The texts go as typed, even when empty. With no delegate set, the click does
            // nothing.
            if (this.SignupDelegate != null) this.SignupDelegate(this, tbName.Text, tbEmail.Text);
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            // Once a delegate is set, closing is up to it.
            if (this.CancelDelegate != null) this.CancelDelegate(this);
            else this.Close();
        }
    }
}
