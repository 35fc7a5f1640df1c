using System;
using System.Windows.Forms;

namespace ccToDoMessageDialog {
    /// <summary>
    /// MessageDialog shows a message (lb) with a link beneath it (llb), hidden unless the
    /// caller shows it; what the link does is up to the caller, through LinkClickedDelegate.
    /// </summary>
    public partial class MessageDialog : Form {
        public delegate void OnLinkClicked(object sender);

        private OnLinkClicked linkClickedDelegate = null;

        public OnLinkClicked LinkClickedDelegate {
            get { return linkClickedDelegate; }
            set { linkClickedDelegate = value; }
        }

        public MessageDialog() {
            InitializeComponent();
        }

        private void llb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (this.LinkClickedDelegate != null) this.LinkClickedDelegate(this);
        }

        private void OkClicked(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
        }
    }
}
