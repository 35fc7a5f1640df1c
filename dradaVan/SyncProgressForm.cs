/*
 * Shows a title, an explanation and a progress bar that the caller drives through setter-only
 * properties, which write straight into the controls. Cancel calls CancelDelegate if one is set,
 * and otherwise closes the form.
 */
using System;
using System.Windows.Forms;

namespace dradaVanSyncProgressForm
{
    /// <summary>
    /// Shows the progress of a synchronization or a database download, with a Cancel button.
    /// </summary>
    public partial class SyncProgressForm : Form
    {
        public delegate void OnCancel(object sender);

        private OnCancel cancelDelegate = null;

        public OnCancel CancelDelegate
        {
            get { return cancelDelegate; }
            set { cancelDelegate = value; }
        }

        public string TitleText
        {
            set { lbTitle.Text = value; }
        }

        public string Explanation
        {
            set { lbExplanation.Text = value; }
        }

        public int ProgressBarMax
        {
            set { progressBar.Maximum = value; }
        }

        /// <summary>
        /// ProgressBar throws ArgumentOutOfRangeException for a value outside Minimum..Maximum. Set
        /// ProgressBarMax before the value: with Maximum 10, a value of 15 throws.
        /// </summary>
        public int ProgressBarValue
        {
            set { progressBar.Value = value; }
        }

        public SyncProgressForm()
        {
            InitializeComponent();
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            // With a delegate set, the form stays open unless the delegate closes it.
            if (this.CancelDelegate != null) this.CancelDelegate(this);
            else this.Close();
        }
    }
}
