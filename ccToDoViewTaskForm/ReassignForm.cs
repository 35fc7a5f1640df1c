using System;
using System.Windows.Forms;

namespace ccToDoReassignForm {
    /// <summary>
    /// ReassignForm asks for the email address the task goes to, and whether a
    /// followup task should be kept for the current user.
    /// </summary>
    public partial class ReassignForm : Form {
        /// <summary>
        /// Occurs if the user selects the OK button.
        /// </summary>
        public event EventHandler OnOk;

        /// <summary>
        /// Occurs if the user selects the Cancel button.
        /// </summary>
        public event EventHandler OnCancel;

        /// <summary>
        /// The user the dialog was opened for; "Me" in tbEmail stands for him.
        /// </summary>
        private string currentUser;

        /// <summary>
        /// True when the followup option is checked.
        /// </summary>
        public bool CreateFollowUpTask {
            get { return cbFollowup.Checked; }
        }

        /// <summary>
        /// The followup option starts as beginChecked, that is as whether the task
        /// already has a followup.
        /// </summary>
        public ReassignForm(string currentUser, bool beginChecked) {
            InitializeComponent();

            this.currentUser = currentUser;
            cbFollowup.Checked = beginChecked;
        }

        /// <summary>
        /// The OK button sets the dialog result to OK. If there are any
        /// OnOk behaviors they are executed, otherwise the form is closed.
        /// </summary>
        private void OkClicked(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            if (OnOk != null) OnOk(this, null);
            else this.Close();
        }

        /// <summary>
        /// The cancel button sets the dialog result to Cancel. If there are
        /// any OnCancel behaviors they are executed, otherwise the form is closed.
        /// </summary>
        private void CancelClicked(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            if (OnCancel != null) OnCancel(this, null);
            else this.Close();
        }
    }
}
