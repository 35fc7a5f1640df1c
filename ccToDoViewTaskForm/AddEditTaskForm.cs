using System;
using System.Windows.Forms;
using ccToDoUtilityClass;
using ccToDoCalendarForm;

namespace ccToDoAddEditTaskForm {
    /// <summary>
    /// Carries the followup choice of the add/edit dialog to the Submit handlers.
    /// </summary>
    public class CustomArgs : EventArgs {
        private bool followup;

        public CustomArgs(bool followup) {
            this.followup = followup;
        }

        /// <summary>
        /// True when the user asked for a followup task for himself.
        /// </summary>
        public bool Followup() {
            return followup;
        }
    }

    /// <summary>
    /// AddEditTaskForm lets the user enter a new task or change an existing one:
    /// what, who, when, tags and notes. Giving the task to someone else and the
    /// followup option are subscription features, open only when connected.
    /// </summary>
    public partial class AddEditTaskForm : Form {
        public delegate void NewEventHandler(object sender, CustomArgs ca);

        /// <summary>
        /// Occurs when the user selects OK. The handlers read the fields and close the form.
        /// </summary>
        public event NewEventHandler Submit;

        /// <summary>
        /// Occurs when the user selects Cancel.
        /// </summary>
        public event EventHandler OnCancel;

        private DateTime when;

        public string What {
            get { return tbWhat.Text; }
        }

        /// <summary>
        /// "Me" stands for the logged-in user.
        /// </summary>
        public string Who {
            get { return tbWho.Text; }
        }

        public string Tags {
            get { return tbTags.Text; }
        }

        public string Notes {
            get { return tbNotes.Text; }
        }

        /// <summary>
        /// The task's date, shown on the date button.
        /// </summary>
        public DateTime When {
            get { return when; }
            set {
                when = value;
                btWhen.Caption = when.ToLongDateString();
            }
        }

        /// <summary>
        /// A new task: for "Me", today.
        /// </summary>
        public AddEditTaskForm(string currentUser, bool connected) {
            InitializeComponent();

            tbWho.Text = "Me";
            When = DateTime.Today;
            tbWho.Enabled = connected;
            cbFollowup.Enabled = connected;
        }

        /// <summary>
        /// An existing task: the fields are filled from it.
        /// </summary>
        public AddEditTaskForm(Data data, string currentUser, bool connected)
            : this(currentUser, connected) {
            label2.Text = "EDIT TASK";
            tbWhat.Text = data.what;
            tbWho.Text = string.Equals(data.who, currentUser, StringComparison.OrdinalIgnoreCase) ? "Me" : data.who;
            When = data.when;
            tbTags.Text = data.tags;
            tbNotes.Text = data.notes;
        }

        /// <summary>
        /// The date is picked with the calendar.
        /// </summary>
        private void WhenClicked(object sender, EventArgs e) {
            CalendarForm calForm = new CalendarForm(When);
            calForm.StartPosition = FormStartPosition.CenterParent;

            if (calForm.ShowDialog(this) == DialogResult.OK)
                When = calForm.Date;
        }

        /// <summary>
        /// The OK button sets the dialog result to OK. If there are any
        /// Submit behaviors they are executed, otherwise the form is closed.
        /// </summary>
        private void OkClicked(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            if (Submit != null) Submit(this, new CustomArgs(cbFollowup.Checked));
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
