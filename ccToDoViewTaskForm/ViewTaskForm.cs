/*
 * Shows the tasks for one date in an accordion control and turns button, menu and dialog actions
 * into calls on callbacks that a host sets through the public delegate properties. Actions flow
 * out along one path: a right-click records the task id, a context-menu handler routes it through
 * ContextMenuItemClicked, and from there it reaches the host through RunDelegate or the edit,
 * reassign and reschedule callbacks. Results flow back in through the public update methods, which
 * re-post themselves to the accordion's thread when called from another thread. Shared fields tie
 * these steps together: the clicked task ids, a snapshot of the accordion list taken at each menu
 * action, the done/to-do flag, the tag filter and the selected date. Delete and done/to-do changes
 * can follow chains of linked tasks through the refer field and the follow-up lookup, and a timer
 * animates the sync button between StartAnimation and StopAnimation.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using elleLin;
using ccToDoMessageDialog;
using ccToDoUtilityClass;
using ccToDoButtonControl;
using ccToDoCalendarForm;
using ccToDoReassignForm;
using ccToDoAddEditTaskForm;
using ccToDoTaskDetailsForm;
using ccToDoViewTaskForm.Properties;

namespace ccToDoViewTaskForm
{
    public class ViewTaskForm : Form
    {
        /// <summary>
        /// Owns the timer and context menus created with it in InitializeComponent, so Dispose
        /// frees them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private PictureBox pbLogin;
        public Label lblDate;
        /// <summary>
        /// Created on the first tag-filter click and reused on later clicks.
        /// </summary>
        private UtilityClass uc = null;
        /// <summary>
        /// The add/edit dialog that is currently open; CancelAddEditTask closes the dialog through
        /// this field, so the field must point at that dialog while it is shown.
        /// </summary>
        private AddEditTaskForm addEditTaskForm = null;
        private MessageDialog dialog = null;

        /// <summary>
        /// Delegate types whose signatures match the public update methods, so each method can pass
        /// itself to BeginInvoke and run again on the control's thread.
        /// </summary>
        private delegate void AccordionListInvoker(List<Data> list);
        private delegate void AccordionInvokerString(string taskId);
        private delegate void AccordionInvokerSingleData(Data newData);
        private delegate void AccordionInvokerListData(List<Data> newData);
        private delegate void ButtonInvoker();

        /// <summary>
        /// Snapshot of the accordion's elements, refreshed at the start of every
        /// ContextMenuItemClicked call; GetNewTaskWho later reads this same snapshot after the
        /// reassign dialog closes.
        /// </summary>
        private List<Data> data = new List<Data>();
        private List<Image> syncImageList = new List<Image>();
        /// <summary>
        /// Task being edited or reassigned; set in ContextMenuItemClicked, read by the Submit or OK
        /// handler of that dialog, then set to null.
        /// </summary>
        private string clickedItemTaskId = "0-0-0-0";
        /// <summary>
        /// Task under the last right-click; each context-menu item handler reads it, and it is null
        /// when the lookup for the clicked task found nothing.
        /// </summary>
        private string clickedElementTaskId;
        private ContextMenuStrip contextMenuToday;
        private ToolStripMenuItem tomorrowToolStripMenuItem;
        private ToolStripMenuItem selectDateToolStripMenuItem;

        private ContextMenuStrip contextMenuTomorrow;
        private ToolStripMenuItem todayToolStripMenuItem;
        private ToolStripMenuItem selectOtherDateToolStripMenuItem;
        private Timer syncTimer;
        private RevisedAccordion revisedAccordion1;
        private ContextMenuStrip contextMenuDone;
        private ToolStripMenuItem notDoneToolStripMenuItem;
        /// <summary>
        /// Starts at today, so the constructor's assignment of today to SelectedDate leaves the
        /// buttons untouched; the setter only acts on a change.
        /// </summary>
        private DateTime m_selectedDate = DateTime.Today;
        private string currentUser;
        /// <summary>
        /// Read and written through ShowDoneList, whose setter asks the host to reload; several
        /// date handlers write the field directly to reset it without that reload.
        /// </summary>
        private bool showDone = false;
        private bool m_connected = false;
        /// <summary>
        /// Whether the follow-up option was checked when the reassign dialog opened; GetNewTaskWho
        /// compares the dialog's final state with it.
        /// </summary>
        private bool beginChecked = false;

        public ContextMenuStrip contextMenuToDo;
        private ToolStripMenuItem doneToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem rescheduleTomorrowToolStripMenuItem;
        private ToolStripMenuItem rescheduleTodayToolStripMenuItem;
        private ToolStripMenuItem reassignToToolStripMenuItem;
        private ToolStripMenuItem rescheduleOtherDateToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private RevisedGradientButton btCalendarForm;
        private RevisedGradientButton btSync;
        private RevisedGradientButton btNewTask;
        private RevisedGradientButton btTodo;
        private RevisedGradientButton btDone;
        private RevisedGradientButton btFilterByTags;
        /// <summary>
        /// Index of the next sync animation frame; it wraps to 0 in OnTick and is reset by
        /// StopAnimation.
        /// </summary>
        private int currentImage = 0;
        /// <summary>
        /// Tag passed with every host call that loads tasks; it is set to an empty string when the
        /// filter is removed.
        /// </summary>
        private string m_currentTagFilter = "";

        public Label lbTagFilter;

        public delegate void OnShowTasksNewDate(DateTime date, bool done, string tagFilter);
        public delegate void OnUpdateRefer(Data data, string tid);
        public delegate void OnSynchronize();
        public delegate string OnNewTask(Data data, bool followup, string tagFilter);
        public delegate void OnChangeView(bool done, string tagFilter);
        public delegate void OnSetTaskNotDone(string taskId);
        public delegate void OnSetTaskDone(string taskId);
        public delegate void OnEditTask(Data taskData, string tagFilter);
        public delegate void OnReschedule(string taskId, DateTime newDate);
        public delegate void OnDelete(string taskId);
        public delegate void OnReassign(Data taskData);
        public delegate Data OnGetTaskInfo(string tid);
        public delegate List<Data> OnGetTasksForTag(DateTime date, bool done, string tag);
        public delegate string OnGetFollowupTaskFor(string tid);
        public delegate void OnAddFollowupTaskFor(string tid);
        public delegate Data OnGetReferTaskData(string taskId);
        public delegate string OnGetTagsForDate(DateTime date);
        public delegate DateTime OnGetSelectedDate();

        /// <summary>
        /// Callbacks supplied by the host; every read and write of task data outside this form goes
        /// through them.
        /// </summary>
        private OnShowTasksNewDate newDateDelegate = null;
        private OnUpdateRefer updateReferDelegate = null;
        private OnSynchronize synchronizeDelegate = null;
        private OnNewTask newTaskDelegate = null;
        private OnChangeView changeViewDelegate = null;
        private OnSetTaskNotDone setTaskNotDelegate = null;
        private OnSetTaskDone setTaskDoneDelegate = null;
        private OnEditTask editTaskDelegate = null;
        private OnDelete deleteTaskDelegate = null;
        private OnReschedule rescheduleDelegate = null;
        private OnReassign reassignDelegate = null;
        private OnGetTaskInfo getTaskInfo = null;
        private OnGetTasksForTag getTasksForTag = null;
        private OnGetFollowupTaskFor getFollowupTaskFor = null;
        private OnAddFollowupTaskFor addFollowupTaskFor = null;
        private OnGetReferTaskData getReferTaskData = null;
        private OnGetTagsForDate getTagsForDate = null;
        private OnGetSelectedDate getSelectedDate = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            syncTimer = new Timer(components);
            lblDate = new Label();
            contextMenuToday = new ContextMenuStrip(components);
            tomorrowToolStripMenuItem = new ToolStripMenuItem();
            selectDateToolStripMenuItem = new ToolStripMenuItem();
            contextMenuTomorrow = new ContextMenuStrip(components);
            todayToolStripMenuItem = new ToolStripMenuItem();
            selectOtherDateToolStripMenuItem = new ToolStripMenuItem();
            contextMenuDone = new ContextMenuStrip(components);
            notDoneToolStripMenuItem = new ToolStripMenuItem();
            contextMenuToDo = new ContextMenuStrip(components);
            doneToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            rescheduleTomorrowToolStripMenuItem = new ToolStripMenuItem();
            rescheduleTodayToolStripMenuItem = new ToolStripMenuItem();
            rescheduleOtherDateToolStripMenuItem = new ToolStripMenuItem();
            reassignToToolStripMenuItem = new ToolStripMenuItem();
            editToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            pbLogin = new PictureBox();
            lbTagFilter = new Label();
            btFilterByTags = new RevisedGradientButton();
            btDone = new RevisedGradientButton();
            btTodo = new RevisedGradientButton();
            btNewTask = new RevisedGradientButton();
            btCalendarForm = new RevisedGradientButton();
            revisedAccordion1 = new RevisedAccordion();
            btSync = new RevisedGradientButton();
            contextMenuToday.SuspendLayout();
            this.contextMenuTomorrow.SuspendLayout();
            this.contextMenuDone.SuspendLayout();
            this.contextMenuToDo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogin)).BeginInit();
            this.SuspendLayout();
            // 
            // syncTimer
            // 
            this.syncTimer.Interval = 70;
            this.syncTimer.Tick += new EventHandler(this.OnTick);
            // 
            // lblDate
            // 
            this.lblDate.Font = new Font("Arial", 26f, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDate.Location = new System.Drawing.Point(59, 10);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(174, 30);
            this.lblDate.TabIndex = 0;
            this.lblDate.Text = "TODAY";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // contextMenuToday
            // 
            this.contextMenuToday.Items.AddRange(new ToolStripItem[] { tomorrowToolStripMenuItem, selectDateToolStripMenuItem });
            this.contextMenuToday.Name = "contextMenuToday";
            this.contextMenuToday.Size = new System.Drawing.Size(142, 48);
            // 
            // tomorrowToolStripMenuItem
            // 
            this.tomorrowToolStripMenuItem.Name = "tomorrowToolStripMenuItem";
            this.tomorrowToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.tomorrowToolStripMenuItem.Text = "Tomorrow";
            this.tomorrowToolStripMenuItem.Click += new System.EventHandler(this.tomorrowToolStripMenuItem_Click);
            // 
            // selectDateToolStripMenuItem
            // 
            this.selectDateToolStripMenuItem.Name = "selectDateToolStripMenuItem";
            this.selectDateToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.selectDateToolStripMenuItem.Text = "Select Date...";
            this.selectDateToolStripMenuItem.Click += new EventHandler(this.selectDateToolStripMenuItem_Click);
            // 
            // contextMenuTomorrow
            // 
            this.contextMenuTomorrow.Items.AddRange(new ToolStripItem[] { this.todayToolStripMenuItem, this.selectOtherDateToolStripMenuItem });
            this.contextMenuTomorrow.Name = "contextMenuTomorrow";
            this.contextMenuTomorrow.Size = new System.Drawing.Size(142, 48);
            // 
            // todayToolStripMenuItem
            // 
            this.todayToolStripMenuItem.Name = "todayToolStripMenuItem";
            this.todayToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.todayToolStripMenuItem.Text = "Today";
            this.todayToolStripMenuItem.Click += new System.EventHandler(this.todayToolStripMenuItem_Click);
            // 
            // selectOtherDateToolStripMenuItem
            // 
            this.selectOtherDateToolStripMenuItem.Name = "selectOtherDateToolStripMenuItem";
            this.selectOtherDateToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.selectOtherDateToolStripMenuItem.Text = "Select Date...";
            this.selectOtherDateToolStripMenuItem.Click += new EventHandler(this.selectDateToolStripMenuItem_Click);
            // 
            // contextMenuDone
            // 
            this.contextMenuDone.Items.AddRange(new ToolStripItem[] { this.notDoneToolStripMenuItem});
            this.contextMenuDone.Name = "contextMenuDone";
            this.contextMenuDone.Size = new System.Drawing.Size(134, 26);
            // 
            // notDoneToolStripMenuItem
            // 
            this.notDoneToolStripMenuItem.Name = "notDoneToolStripMenuItem";
            this.notDoneToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.notDoneToolStripMenuItem.Text = "Mark ToDo";
            this.notDoneToolStripMenuItem.Click += new EventHandler(this.notDoneToolStripMenuItem_Click);
            // 
            // contextMenuToDo
            // 
            this.contextMenuToDo.Items.AddRange(new ToolStripItem[] { this.doneToolStripMenuItem, this.toolStripMenuItem1, this.rescheduleTomorrowToolStripMenuItem, this.rescheduleTodayToolStripMenuItem, this.rescheduleOtherDateToolStripMenuItem, this.reassignToToolStripMenuItem, this.editToolStripMenuItem, this.deleteToolStripMenuItem});
            this.contextMenuToDo.Name = "contextMenuToDo";
            this.contextMenuToDo.Size = new System.Drawing.Size(184, 164);
            // 
            // doneToolStripMenuItem
            // 
            this.doneToolStripMenuItem.Name = "doneToolStripMenuItem";
            this.doneToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.doneToolStripMenuItem.Text = "Mark Done";
            this.doneToolStripMenuItem.Click += new System.EventHandler(this.doneToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 6);
            // 
            // rescheduleTomorrowToolStripMenuItem
            // 
            this.rescheduleTomorrowToolStripMenuItem.Name = "rescheduleTomorrowToolStripMenuItem";
            this.rescheduleTomorrowToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.rescheduleTomorrowToolStripMenuItem.Text = "Redate to Tomorrow";
            this.rescheduleTomorrowToolStripMenuItem.Click += new System.EventHandler(this.rescheduleTomorrowToolStripMenuItem_Click);
            // 
            // rescheduleTodayToolStripMenuItem
            // 
            this.rescheduleTodayToolStripMenuItem.Name = "rescheduleTodayToolStripMenuItem";
            this.rescheduleTodayToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.rescheduleTodayToolStripMenuItem.Text = "Redate to Today";
            this.rescheduleTodayToolStripMenuItem.Click += new System.EventHandler(this.rescheduleTodayToolStripMenuItem_Click);
            // 
            // rescheduleOtherDateToolStripMenuItem
            // 
            this.rescheduleOtherDateToolStripMenuItem.Name = "rescheduleOtherDateToolStripMenuItem";
            this.rescheduleOtherDateToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.rescheduleOtherDateToolStripMenuItem.Text = "Redate to...";
            this.rescheduleOtherDateToolStripMenuItem.Click += new System.EventHandler(this.rescheduleOtherDateToolStripMenuItem_Click);
            // 
            // reassignToToolStripMenuItem
            // 
            this.reassignToToolStripMenuItem.Name = "reassignToToolStripMenuItem";
            this.reassignToToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.reassignToToolStripMenuItem.Text = "Reassign";
            this.reassignToToolStripMenuItem.Click += new System.EventHandler(this.reassignToToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // pbLogin
            // 
            this.pbLogin.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pbLogin.Location = new Point(0, 0);
            this.pbLogin.Name = "pbLogin";
            this.pbLogin.Size = new Size(292, 50);
            this.pbLogin.TabIndex = 12;
            this.pbLogin.TabStop = false;
            // 
            // lbTagFilter
            // 
            this.lbTagFilter.Font = new Font("Arial", 13, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbTagFilter.Location = new Point(59, 29);
            this.lbTagFilter.Name = "lbTagFilter";
            this.lbTagFilter.Size = new Size(174, 18);
            this.lbTagFilter.TabIndex = 13;
            this.lbTagFilter.Text = "<tag filter>";
            this.lbTagFilter.TextAlign = ContentAlignment.TopCenter;
            this.lbTagFilter.Visible = false;
            // 
            // btFilterByTags
            // 
            this.btFilterByTags.BackgroundImageNormal = Resources.icon_tag_normal;
            this.btFilterByTags.BackgroundImageOver = Resources.icon_tag_mouse_over;
            this.btFilterByTags.BackgroundImagePressed = Resources.icon_tag_pressed;
            this.btFilterByTags.BorderColor = Color.FromArgb(147, 144, 135);
            this.btFilterByTags.Caption = "";
            this.btFilterByTags.Clicked = false;
            this.btFilterByTags.CurrentBackgroundImage = null;
            this.btFilterByTags.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btFilterByTags.Font = new Font("Arial", 12, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            this.btFilterByTags.IsDefault = false;
            this.btFilterByTags.Location = new Point(12, 10);
            this.btFilterByTags.Name = "btFilterByTags";
            this.btFilterByTags.Size = new Size(45, 28);
            this.btFilterByTags.Synchronization = false;
            this.btFilterByTags.TabIndex = 1;
            this.btFilterByTags.Click += new EventHandler(this.btFilterByTags_Click);
            // 
            // btDone
            // 
            this.btDone.Anchor = AnchorStyles.Bottom;
            this.btDone.BackgroundImageNormal = null;
            this.btDone.BackgroundImageOver = null;
            this.btDone.BackgroundImagePressed = null;
            this.btDone.BorderColor = Color.FromArgb(147, 144, 135);
            this.btDone.Caption = "Done";
            this.btDone.Clicked = false;
            this.btDone.CurrentBackgroundImage = null;
            this.btDone.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btDone.Font = new Font("Arial", 12, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            this.btDone.IsDefault = false;
            this.btDone.IsToggleButton = true;
            this.btDone.Location = new Point(146, 510);
            this.btDone.Name = "btDone";
            this.btDone.RoundedLeft = false;
            this.btDone.Size = new Size(73, 28);
            this.btDone.Synchronization = false;
            this.btDone.TabIndex = 6;
            this.btDone.Click += new EventHandler(this.btDone_Click);
            // 
            // btTodo
            // 
            this.btTodo.Anchor = AnchorStyles.Bottom;
            this.btTodo.BackgroundImageNormal = null;
            this.btTodo.BackgroundImageOver = null;
            this.btTodo.BackgroundImagePressed = null;
            this.btTodo.BorderColor = Color.FromArgb(147, 144, 135);
            this.btTodo.Caption = "ToDo";
            this.btTodo.Clicked = false;
            this.btTodo.CurrentBackgroundImage = null;
            this.btTodo.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btTodo.Font = new Font("Arial", 12, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            this.btTodo.IsDefault = false;
            this.btTodo.IsToggleButton = true;
            this.btTodo.Location = new Point(73, 510);
            this.btTodo.Name = "btTodo";
            this.btTodo.RoundedRight = false;
            this.btTodo.Size = new Size(73, 28);
            this.btTodo.Synchronization = false;
            this.btTodo.TabIndex = 5;
            this.btTodo.Click += new EventHandler(this.btTodo_Click);
            // 
            // btNewTask
            // 
            this.btNewTask.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btNewTask.BackgroundImageNormal = Resources.icon_add_task_normal;
            this.btNewTask.BackgroundImageOver = Resources.icon_add_mouse_over;
            this.btNewTask.BackgroundImagePressed = Resources.icon_add_task_pressed;
            this.btNewTask.BorderColor = Color.FromArgb(147, 144, 135);
            this.btNewTask.Caption = "";
            this.btNewTask.Clicked = false;
            this.btNewTask.CurrentBackgroundImage = null;
            this.btNewTask.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btNewTask.Font = new Font("Arial", 12, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            this.btNewTask.IsDefault = false;
            this.btNewTask.Location = new Point(235, 510);
            this.btNewTask.Name = "btNewTask";
            this.btNewTask.Size = new Size(45, 28);
            this.btNewTask.Synchronization = false;
            this.btNewTask.TabIndex = 7;
            this.btNewTask.Click += new EventHandler(this.btNewTask_Click);
            // 
            // btCalendarForm
            // 
            this.btCalendarForm.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btCalendarForm.BackgroundImageNormal = Resources.icon_date_normal;
            this.btCalendarForm.BackgroundImageOver = Resources.icon_date_mouse_over;
            this.btCalendarForm.BackgroundImagePressed = Resources.icon_date_pressed;
            this.btCalendarForm.BorderColor = Color.FromArgb(147, 144, 135);
            this.btCalendarForm.Caption = "";
            this.btCalendarForm.Clicked = false;
            this.btCalendarForm.CurrentBackgroundImage = null;
            this.btCalendarForm.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btCalendarForm.Font = new Font("Arial", 12, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            this.btCalendarForm.IsDefault = false;
            this.btCalendarForm.Location = new Point(235, 10);
            this.btCalendarForm.Name = "btCalendarForm";
            this.btCalendarForm.Size = new Size(45, 28);
            this.btCalendarForm.Synchronization = false;
            this.btCalendarForm.TabIndex = 2;
            this.btCalendarForm.Click += new EventHandler(this.btCalendarForm_ButtonClicked);
            // 
            // revisedAccordion1
            // 
            this.revisedAccordion1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.revisedAccordion1.AutoScroll = true;
            this.revisedAccordion1.ContentsBoxFont = new Font("Microsoft Sans Serif", 8.25f);
            this.revisedAccordion1.ElementRightClickedDelegate = null;
            this.revisedAccordion1.GetReferTaskDataDelegate = null;
            this.revisedAccordion1.Location = new Point(13, 56);
            this.revisedAccordion1.Margin = new Padding(4);
            this.revisedAccordion1.Name = "revisedAccordion1";
            this.revisedAccordion1.Size = new Size(267, 442);
            this.revisedAccordion1.TabIndex = 3;
            this.revisedAccordion1.TaskDetails = false;
            this.revisedAccordion1.TaskDetailsClickedDelegate = null;
            this.revisedAccordion1.TitleBarFont = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // 
            // btSync
            // 
            this.btSync.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btSync.BackgroundImageNormal = Resources.icon_sync_normal;
            this.btSync.BackgroundImageOver = Resources.icon_sync_mouse_over;
            this.btSync.BackgroundImagePressed = Resources.icon_sync_pressed;
            this.btSync.BorderColor = Color.FromArgb(147, 144, 135);
            this.btSync.Caption = "";
            this.btSync.Clicked = false;
            this.btSync.CurrentBackgroundImage = null;
            this.btSync.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btSync.Font = new Font("Arial", 12, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
            this.btSync.IsDefault = false;
            this.btSync.Location = new Point(12, 510);
            this.btSync.Name = "btSync";
            this.btSync.Size = new Size(45, 28);
            this.btSync.Synchronization = false;
            this.btSync.TabIndex = 4;
            this.btSync.Click += new EventHandler(this.btSync_Click);
            // 
            // ViewTaskForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new Size(292, 550);
            this.Controls.Add(this.lbTagFilter);
            this.Controls.Add(this.btFilterByTags);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.btDone);
            this.Controls.Add(this.btTodo);
            this.Controls.Add(this.btNewTask);
            this.Controls.Add(this.btCalendarForm);
            this.Controls.Add(this.revisedAccordion1);
            this.Controls.Add(this.btSync);
            this.Controls.Add(this.pbLogin);
            this.MinimumSize = new Size(308, 359);
            this.Name = "ViewTaskForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ccToDo";
            this.TransparencyKey = Color.FromArgb(192, 192, 255);
            this.SizeChanged += new EventHandler(this.ViewTaskForm_SizeChanged);
            this.contextMenuToday.ResumeLayout(false);
            this.contextMenuTomorrow.ResumeLayout(false);
            this.contextMenuDone.ResumeLayout(false);
            this.contextMenuToDo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogin)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// This property and the ones after it up to GetSelectedDateDelegate plainly read and write
        /// the matching callback field.
        /// </summary>
        public OnUpdateRefer UpdateReferDelegate
        {
            get { return updateReferDelegate; }
            set { updateReferDelegate = value; }
        }

        public OnNewTask NewTaskDelegate
        {
            get { return newTaskDelegate; }
            set { newTaskDelegate = value; }
        }

        public OnSynchronize SynchronizeDelegate
        {
            get { return synchronizeDelegate; }
            set { synchronizeDelegate = value; }
        }

        public OnShowTasksNewDate NewDateDelegate
        {
            get { return newDateDelegate; }
            set { newDateDelegate = value; }
        }

        public OnChangeView ChangeViewDelegate
        {
            get { return changeViewDelegate; }
            set { changeViewDelegate = value; }
        }

        public OnSetTaskNotDone SetTaskNotDoneDelegate
        {
            get { return setTaskNotDelegate; }
            set { setTaskNotDelegate = value; }
        }

        public OnSetTaskDone SetTaskDoneDelegate
        {
            get { return setTaskDoneDelegate; }
            set { setTaskDoneDelegate = value; }
        }

        public OnEditTask EditTaskDelegate
        {
            get { return editTaskDelegate; }
            set { editTaskDelegate = value; }
        }

        public OnDelete DeleteTaskDelegate
        {
            get { return deleteTaskDelegate; }
            set { deleteTaskDelegate = value; }
        }

        public OnReschedule RescheduleDelegate
        {
            get { return rescheduleDelegate; }
            set { rescheduleDelegate = value; }
        }

        public OnReassign ReassignDelegate
        {
            get { return reassignDelegate; }
            set { reassignDelegate = value; }
        }

        public OnGetTaskInfo GetTaskInfoDelegate
        {
            get { return getTaskInfo; }
            set { getTaskInfo = value; }
        }

        public OnGetTasksForTag GetTasksForTagDelegate
        {
            get { return getTasksForTag; }
            set { getTasksForTag = value; }
        }

        public OnGetFollowupTaskFor GetFollowupTaskForDelegate
        {
            get { return getFollowupTaskFor; }
            set { getFollowupTaskFor = value; }
        }

        public OnAddFollowupTaskFor AddFollowupTaskForDelegate
        {
            get { return addFollowupTaskFor; }
            set { addFollowupTaskFor = value; }
        }

        public OnGetReferTaskData GetReferTaskDataDelegate
        {
            get { return getReferTaskData; }
            set { getReferTaskData = value; }
        }

        public OnGetTagsForDate GetTagsForDateDelegate
        {
            get { return getTagsForDate; }
            set { getTagsForDate = value; }
        }

        public OnGetSelectedDate GetSelectedDateDelegate
        {
            get { return getSelectedDate; }
            set { getSelectedDate = value; }
        }

        public DateTime SelectedDate
        {
            get
            {
                // When the host supplies a date source, each read overwrites the cached field with
                // it, so the host's date wins over anything assigned here.
                if (this.GetSelectedDateDelegate != null)
                    m_selectedDate = this.GetSelectedDateDelegate();
                return m_selectedDate;
            }
            set
            {
                if (m_selectedDate != value)
                {
                    m_selectedDate = value;

                    // DateTime.Compare below zero means the new date is earlier than today; above
                    // zero means later.
                    if (DateTime.Compare(m_selectedDate, DateTime.Today) < 0)
                    {
                        btTodo.Visible = false;
                        btDone.Visible = false;
                    }
                    else if (DateTime.Compare(m_selectedDate, DateTime.Today) > 0)
                    {
                        btTodo.Visible = false;
                        btDone.Visible = false;
                    }
                    else
                    {
                        this.btTodo.Enabled = true;
                        this.btTodo.Clicked = true;
                        this.btTodo.Visible = true;
                        this.btDone.Enabled = true;
                        this.btDone.Clicked = false;
                        this.btDone.Visible = true;
                    }
                }
            }
        }

        public string CurrentTagFilter
        {
            get 
            {
                return m_currentTagFilter;
            }
            set
            {
                m_currentTagFilter = value;
            }
        }

        public bool Connected
        {
            get 
            {
                return m_connected;
            }
            set
            {
                if (m_connected != value)
                    m_connected = value;
            }
        }

        /// <summary>
        /// Wires the accordion's right-click, details and refer lookups to this form, registers a
        /// message filter built around the accordion, and loads the sync animation frames.
        /// </summary>
        public ViewTaskForm(string loggedInUser, bool isConnected)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Icon = Resources.AppIcon;
            this.currentUser = loggedInUser;
            this.Connected = isConnected;
            // Has no effect on the buttons, because m_selectedDate already holds today, so the
            // next two lines set the toggle state directly.
            this.SelectedDate = DateTime.Today;
            this.btTodo.Clicked = true;
            this.btDone.Clicked = false;

            revisedAccordion1.ElementRightClickedDelegate = new RevisedAccordion.OnElementRightClicked(ElementRightClicked);
            revisedAccordion1.TaskDetailsClickedDelegate = new RevisedAccordion.OnTaskDetailsClicked(TaskDetailsClicked);
            revisedAccordion1.GetReferTaskDataDelegate = new RevisedAccordion.OnGetReferTaskData(GetReferTaskData);

            // AddMessageFilter makes the filter see the application's messages before they are
            // dispatched, for as long as the application runs.
            System.Windows.Forms.Application.AddMessageFilter(new MyScroll(revisedAccordion1));

            // sync animation data
            syncImageList.Add(Resources.icon_sync_1);
            syncImageList.Add(Resources.icon_sync_2);
            syncImageList.Add(Resources.icon_sync_3);
            syncImageList.Add(Resources.icon_sync_4);
            syncImageList.Add(Resources.icon_sync_5);
            syncImageList.Add(Resources.icon_sync_6);
            syncImageList.Add(Resources.icon_sync_7);
            syncImageList.Add(Resources.icon_sync_8);         
       }

        /// <summary>
        /// Passes the accordion's or details form's refer lookup on to the host, and returns null
        /// when no host callback is set.
        /// </summary>
        private Data GetReferTaskData(string taskId)
        {
            Data tempData = null;
            if (this.GetReferTaskDataDelegate != null) 
                tempData = this.GetReferTaskDataDelegate(taskId);

            return tempData;
        }

        private void btTodo_Click(object sender, EventArgs e)
        {
            if (this.ShowDoneList)
            {
                this.btDone.Clicked = false;
                btTodo.Clicked = true;
                this.ShowDoneList = false;
            }
        }

        private void btDone_Click(object sender, EventArgs e)
        {
            if (!this.ShowDoneList)
            {
                this.btDone.Clicked = true;
                this.btTodo.Clicked = false;
                this.ShowDoneList = true;
            }
        }

        private void btSync_Click(object sender, EventArgs e)
        {
            if (this.SynchronizeDelegate != null) this.SynchronizeDelegate();
        }

        /// <summary>
        /// Opens a modal add dialog whose date starts at SelectedDate; GetTaskData handles Submit
        /// and CancelAddEditTask handles cancel. The dialog is disposed as soon as ShowDialog
        /// returns.
        /// </summary>
        private void btNewTask_Click(object sender, EventArgs e)
        {
            this.addEditTaskForm = new AddEditTaskForm(this.currentUser, this.Connected);
            this.addEditTaskForm.Submit += new AddEditTaskForm.NewEventHandler(this.GetTaskData);
            this.addEditTaskForm.OnCancel += new EventHandler(this.CancelAddEditTask);
            this.addEditTaskForm.StartPosition = FormStartPosition.CenterParent;
            this.addEditTaskForm.ShowInTaskbar = false;
            this.addEditTaskForm.ShowIcon = false;
            this.addEditTaskForm.When = SelectedDate;

            this.addEditTaskForm.ShowDialog();
            this.addEditTaskForm.Dispose();
        }

        /// <summary>
        /// Builds a new task from the dialog fields and closes the dialog before any host call. The
        /// host returns the new id, which the follow-up request uses. If the task was dated away
        /// from the shown day, the view moves to that day. Example: with today shown and a task for
        /// tomorrow, NewDateDelegate gets tomorrow, false and the current tag.
        /// </summary>
        private void GetTaskData(object sender, CustomArgs ca)
        {
            AddEditTaskForm form = (AddEditTaskForm)sender;
            string taskId = "0-0-0-0";
            Data newTask = new Data();

            newTask.what = form.What;
            newTask.when = form.When;
            newTask.notes = form.Notes;
            newTask.tags = form.Tags;
            newTask.done = false;
            newTask.who = form.Who;
            form.Close();

            if (this.NewTaskDelegate != null)
            {
                // The id stays unset on newTask when no NewTaskDelegate is set, so the follow-up
                // call below then receives newTask.taskId as it was.
                taskId = NewTaskDelegate(newTask, ca.Followup(), CurrentTagFilter);
                newTask.taskId = taskId;
            }

            if (ca.Followup())
            {             
                if (this.AddFollowupTaskForDelegate != null) AddFollowupTaskForDelegate(newTask.taskId);
            }

            // Setting the showDone field directly rather than ShowDoneList avoids an extra
            // ChangeViewDelegate reload before the date switch, and passes false as the done flag.
            if (newTask.when != this.SelectedDate)
            {
                if (this.NewDateDelegate != null)
                {
                    this.showDone = false;
                    this.NewDateDelegate(newTask.when, this.ShowDoneList, CurrentTagFilter);
                }
            }
        }

        /// <summary>
        /// Variant of GetTaskData without tags, follow-up or date switch; the id returned by
        /// NewTaskDelegate is dropped.
        /// </summary>
        private void GetNewTaskData(object sender, EventArgs args)
        {
            AddEditTaskForm form = (AddEditTaskForm)sender;
            Data newTask = new Data();

            newTask.what = form.What;
            newTask.when = form.When;
            newTask.notes = form.Notes;
            newTask.done = false;
            newTask.who = form.Who;
            form.Close();

            if (this.NewTaskDelegate != null) this.NewTaskDelegate(newTask, false, CurrentTagFilter);
        }

        /// <summary>
        /// Submit handler for the edit dialog opened from the Edit menu case: it copies the dialog
        /// fields onto the id saved in clickedItemTaskId and always marks the task not done.
        /// </summary>
        private void GetEditedTaskData(object sender, EventArgs args)
        {
            AddEditTaskForm form = sender as AddEditTaskForm;
            Data editedTask = new Data();

            editedTask.what = form.What;
            editedTask.when = form.When;
            editedTask.notes = form.Notes;
            editedTask.tags = form.Tags;
            // The dialog shows the current user as "Me", so that value is mapped back to the user
            // name; any other text is kept as entered.
            editedTask.who = (form.Who == "Me") ? currentUser : form.Who;
            editedTask.done = false;
            editedTask.taskId = clickedItemTaskId;
            // Cleared here so the saved id cannot be reused by a later dialog.
            clickedItemTaskId = null;

            if (this.EditTaskDelegate != null) EditTaskDelegate(editedTask, CurrentTagFilter);
        }

        /// <summary>
        /// Shared cancel handler for the add and edit dialogs; it closes whichever dialog
        /// addEditTaskForm currently holds.
        /// </summary>
        private void CancelAddEditTask(object sender, EventArgs args)
        {
            this.addEditTaskForm.Close();
        }

        /// <summary>
        /// Returns the accordion's element list; GetAccordionList below does the same.
        /// </summary>
        public List<Data> GetTaskData()
        {
            return revisedAccordion1.GetListAccordionElements();
        }

        public List<Data> GetAccordionList()
        {
            return revisedAccordion1.GetListAccordionElements();
        }

        /// <summary>
        /// Each update method follows one pattern: off the UI thread it queues itself on the
        /// accordion with BeginInvoke and returns at once, so the accordion changes later; on the
        /// UI thread it calls the accordion directly.
        /// </summary>
        public void SyncData(List<Data> myData)
        {
            if (revisedAccordion1.InvokeRequired == true)
                revisedAccordion1.BeginInvoke(new AccordionInvokerListData(this.SyncData), new[] { myData });
            else
                revisedAccordion1.SyncData(myData);
        }

        /// <summary>
        /// Replaces the shown list with myData, for a date or done/to-do change.
        /// </summary>
        public void ChangeView(List<Data> myData)
        {
            if (revisedAccordion1.InvokeRequired == true)
                revisedAccordion1.BeginInvoke(new AccordionInvokerListData
                                                  (this.ChangeView),
                                              new[] { myData });
            else
                revisedAccordion1.ChangeView(myData);
        }

        /// <summary>
        /// Makes the same accordion call as ChangeView; TagFilterMenuItem_Click uses it for the
        /// filtered list.
        /// </summary>
        public void ChangeViewWithTagFilter(List<Data> myData)
        {
            if (revisedAccordion1.InvokeRequired == true)
                revisedAccordion1.BeginInvoke(new AccordionInvokerListData
                                                  (this.ChangeViewWithTagFilter),
                                              new[] { myData });
            else
                revisedAccordion1.ChangeView(myData);
        }


        /// <summary>
        /// Adds one element, marshalled to the UI thread in the same way as SyncData.
        /// </summary>
        public void AddTask(Data myData)
        {
            if (revisedAccordion1.InvokeRequired == true)
                revisedAccordion1.BeginInvoke(new AccordionInvokerSingleData(this.AddTask), new[] { myData });
            else
                revisedAccordion1.AddElement(myData);
        }

        /// <summary>
        /// Updates one element in place, marshalled in the same way as SyncData.
        /// </summary>
        public void EditTask(Data myData)
        {
            if (revisedAccordion1.InvokeRequired == true)
                revisedAccordion1.BeginInvoke(new AccordionInvokerSingleData(this.EditTask), new[] { myData });
            else
                revisedAccordion1.EditElement(myData);
        }

        /// <summary>
        /// Removes the element with this id, marshalled in the same way as SyncData.
        /// </summary>
        public void Remove(string taskId)
        {
            if (revisedAccordion1.InvokeRequired == true)
                revisedAccordion1.BeginInvoke(new AccordionInvokerString(this.Remove), new[] { taskId });
            else
                revisedAccordion1.RemoveElement(taskId);
        }

        /// <summary>
        /// Only a real change stores the flag and asks the host to reload the list with the current
        /// tag filter; assigning the current value does nothing.
        /// </summary>
        public bool ShowDoneList
        {
            get { return this.showDone; }
            set
            {
                if (this.showDone != value)
                {
                    this.showDone = value;
                    ChangeViewDelegate(this.showDone, CurrentTagFilter);
                }
            }
        }

        /// <summary>
        /// Right-click handler from the accordion: it asks the host for the task, remembers its id
        /// for the menu handlers, and opens the done menu or the to-do menu at the cursor. If the
        /// host returns nothing, the id is cleared and no menu appears.
        /// </summary>
        private void ElementRightClicked(object sender, string clickedTid)
        {
            Data taskData = GetTaskInfoDelegate(clickedTid);
            if (taskData != null)
            {
                // Only the option that moves the task away from the shown date is offered.
                rescheduleTodayToolStripMenuItem.Visible = SelectedDate != DateTime.Today;
                rescheduleTomorrowToolStripMenuItem.Visible = SelectedDate == DateTime.Today;
                this.clickedElementTaskId = clickedTid;
                if (taskData.done)
                    contextMenuDone.Show(Cursor.Position);
                else
                    contextMenuToDo.Show(Cursor.Position);
            }
            else
                this.clickedElementTaskId = null;
        }

         /// <summary>
         /// Looks up the clicked task and then the task it refers to. When that referred task
         /// exists, a modal details form shows it, and the form's clicks and right-clicks come back
         /// to this form's handlers, so details can open further details. When the lookup returns
         /// null, a message says the task is gone.
         /// </summary>
         private void TaskDetailsClicked(object sender, string taskId)
        {
            if (this.GetTaskInfoDelegate != null)
            {
                Data taskData = GetTaskInfoDelegate(taskId);
                Data taskDataRefer = GetTaskInfoDelegate(taskData.refer);

                    if (taskDataRefer != null)
                    {
                        this.clickedElementTaskId = taskId;
                        TaskDetailsForm form = new TaskDetailsForm(this);
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.TaskDetailsRightClickedDelegate = new TaskDetailsForm.OnTaskDetailsRightClicked(TaskDetailsRightClicked);
                        form.TaskDetailsClickedDelegate = new TaskDetailsForm.OnTaskDetailsRightClicked(TaskDetailsClicked);
                        form.GetReferTaskDataDelegate = new TaskDetailsForm.OnGetReferTaskData(GetReferTaskData);

                        // The details form shows the referred task, not the one that was clicked.
                        form.Add(taskDataRefer);
                        form.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("The selected task does no longer exist", "Task does not exist", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
            }
        }

        /// <summary>
        /// Same as ElementRightClicked, but it leaves the reschedule items' visibility as the last
        /// accordion right-click set it.
        /// </summary>
        private void TaskDetailsRightClicked(object sender, string taskId)
        {            
            Data taskData = GetTaskInfoDelegate(taskId);
            if (taskData != null)
            {
                clickedElementTaskId = taskId;
                if (taskData.done)
                    contextMenuDone.Show(Cursor.Position);
                else
                    contextMenuToDo.Show(Cursor.Position);
            }
            else
                clickedElementTaskId = null;
        }

        /// <summary>
        /// Dispatches one context-menu action by its key for the given task. NotDone, Done and
        /// Delete go through the chain logic in CheckTaskRecursive. Edit and Reassign open dialogs
        /// whose handlers finish the work later. The reschedule cases call the host directly.
        /// </summary>
        private void ContextMenuItemClicked(object sender, string itemText, string taskId)
        {
            string clickedTid = taskId;
            Data localData = new Data();
            // Refreshes the snapshot first, because the Edit and Reassign lookups below and
            // GetNewTaskWho later read it.
            this.data = GetAccordionList();

            switch (itemText)
            {
                case "NotDone":
                    this.CheckTaskRecursive(itemText, clickedTid); 
                    break;
                case "Done":
                    this.CheckTaskRecursive(itemText, clickedTid);
                    break;
                case "Edit":
                    // The id is kept in the field because GetEditedTaskData, which runs when the
                    // dialog is submitted, needs it.
                    this.clickedItemTaskId = clickedTid;

                    // first, check if task is in task list
                    foreach (Data tempData in data)
                    {
                        if (TaskIdsEqual(tempData.taskId, this.clickedItemTaskId))
                        {
                            localData = tempData;
                            break;
                        }
                    }

                    // otherwise ask for the task info
                    if (localData.taskId == null)
                    {
                        if (this.GetTaskInfoDelegate != null) localData = this.GetTaskInfoDelegate(this.clickedItemTaskId);
                    }

                    // Opens the edit dialog filled from the listed task or from the host's copy;
                    // GetEditedTaskData receives the result.
                    this.addEditTaskForm = new AddEditTaskForm(localData, this.currentUser, this.Connected);
                    this.addEditTaskForm.Submit += new AddEditTaskForm.NewEventHandler(this.GetEditedTaskData);
                    this.addEditTaskForm.OnCancel += new EventHandler(this.CancelAddEditTask);
                    this.addEditTaskForm.StartPosition = FormStartPosition.CenterParent;
                    this.addEditTaskForm.ShowInTaskbar = false;
                    this.addEditTaskForm.ShowIcon = false;
                    this.addEditTaskForm.ShowDialog();
                    this.addEditTaskForm.Dispose();
                    break;
                case "Delete":
                    this.CheckTaskRecursive(itemText, clickedTid);
                    break;
                case "RescheduleTomorrow":
                    if (rescheduleDelegate != null) rescheduleDelegate(clickedTid, DateTime.Today.AddDays(1));
                    break;
                case "RescheduleToday":
                    if (rescheduleDelegate != null) rescheduleDelegate(clickedTid, DateTime.Today);
                    break;
                case "RescheduleOtherDate":
                    // Earlier days cannot be picked, so a task can only be moved to today or
                    // later; nothing happens if the calendar is not closed with OK.
                    CalendarForm form = new CalendarForm(DateTime.Today);
                    form.customCalendar.MinDate = DateTime.Today;
                    form.StartPosition = FormStartPosition.CenterParent;
                    if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        rescheduleDelegate(clickedTid, form.Date);

                    break;
                case "Reassign":
                    // When not connected, reassigning is replaced by a subscription notice.
                    if (Connected)
                    {
                        this.clickedItemTaskId = clickedTid;

                        // Sets beginChecked to true when any listed task refers to the clicked
                        // task, and false otherwise. With an empty snapshot the loop does not run
                        // and beginChecked keeps its value from the previous reassign.
                        foreach (Data tempData in this.data)
                        {
                            if (TaskIdsEqual(this.clickedItemTaskId, tempData.refer))
                            {
                                this.beginChecked = true;
                                break;                               
                            }
                            else
                                this.beginChecked = false;
                        }
                             
                        // The dialog's follow-up option starts checked when beginChecked is true;
                        // GetNewTaskWho handles OK.
                        ReassignForm reassignform = new ReassignForm(this.currentUser, this.beginChecked);
                        reassignform.OnOk += new EventHandler(this.GetNewTaskWho);
                        reassignform.OnCancel += new EventHandler(this.CancelReassignTask);
                        reassignform.StartPosition = FormStartPosition.CenterParent;

                        foreach (Data tempData in this.data)
                        {
                            if (TaskIdsEqual(tempData.taskId, clickedTid))
                            {
                                // Shows "Me" when the assignee, lower-cased, equals the current
                                // user; otherwise it shows the lower-cased address. The text stays
                                // empty when the task is not in the snapshot.
                                reassignform.tbEmail.Text = (tempData.who.ToLower() == this.currentUser) ? "Me" : tempData.who.ToLower();
                                break;
                            }
                        }
                        reassignform.ShowDialog();
                    }
                    else
                    {
                        // Modal notice shown instead of the reassign dialog; it is closed after
                        // OK.
                        dialog = new MessageDialog();
                        dialog.lb.Text = "To utilize this feature, a subscription is required.";
                        dialog.Text = "Subscription required";
                        dialog.llb.Text = "Visit the ccToDo website to upgrade your subscription.";

                        if (dialog.ShowDialog() == DialogResult.OK)
                            dialog.Close();
                    }
                    break;                
            }
        }

        /// <summary>
        /// Applies Delete, Done or NotDone to a task and, when the user agrees, to the chain it
        /// refers to and its chain of follow-ups. One Yes/No/Cancel question covers both chains. It
        /// does nothing unless both the info and follow-up callbacks are set.
        /// </summary>
        private void CheckTaskRecursive(string itemText, string clickedItemTaskId)
        {
            // check for Delegate set
            if (this.GetTaskInfoDelegate != null && this.GetFollowupTaskForDelegate != null)
            {
                // Abort here means no question has been asked yet; it stays Abort when the task
                // has neither a reachable reference nor a follow-up.
                DialogResult dialogResult = DialogResult.Abort;
                Data taskData = this.GetTaskInfoDelegate(clickedItemTaskId);
                Data referTaskData = null; 
                // The "0-0-0-0" id here means the task has no follow-up.
                string followupTaskId = this.GetFollowupTaskForDelegate(taskData.taskId);
                bool references = false;
                bool followups = false;

                // check for references
                if (!TaskIdEqualsZero(taskData.refer))
                {
                    // The reference counts only if the host still knows the referred task;
                    // otherwise no question is asked for it.
                    referTaskData = this.GetTaskInfoDelegate(taskData.refer);

                    if (referTaskData != null)
                    {
                        references = true;

                        // set message for reference dialog
                        switch (itemText)
                        {
                            case "Delete":
                                dialogResult = MessageBox.Show("Delete all known references as well?", "Delete all references", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                break;
                            case "Done":
                                dialogResult = MessageBox.Show("Mark all known references 'Done' as well?", "Mark all references 'Done'", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                break;
                            case "NotDone":
                                dialogResult = MessageBox.Show ("Mark all known references 'ToDo' as well?", "Mark all references 'ToDo'", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                break;
                        }

                        // delete/check all references
                        if (dialogResult == DialogResult.Yes)
                        {
                            Data iterationTaskData = taskData;
                            Data moveForwardTaskData;

                            // Walks the refer chain and applies the action to each task except the
                            // selected one, which is handled after both chains. Example: A refers
                            // to B, B to C, C to "0-0-0-0". The loop applies the action to B,
                            // stops on C, and the call below applies it to C; A gets it at the
                            // end.
                            while (!TaskIdEqualsZero(iterationTaskData.refer))
                            {
                                moveForwardTaskData = GetTaskInfoDelegate(iterationTaskData.refer);
                                // Skips the selected task, so it is not handled twice.
                                if (!this.TaskIdsEqual(taskData.taskId, iterationTaskData.taskId)) RunDelegate(itemText, iterationTaskData.taskId);

                                if (moveForwardTaskData != null)
                                {
                                    iterationTaskData = moveForwardTaskData;
                                }
                                else
                                {
                                    // the loop has just handled the last task found
                                    iterationTaskData = null;
                                    break;
                                }
                            }
                            // After the loop, iterationTaskData is the last task reached, one
                            // whose refer is "0-0-0-0", or null when a lookup returned nothing.
                            // This call applies the action to that task.
                            if (iterationTaskData != null) RunDelegate(itemText, iterationTaskData.taskId);
                        }
                    }
                }

               // check for followups
                if (!TaskIdEqualsZero(followupTaskId))
                {
                    followups = true;

                    // The follow-up question appears only when the reference question was not
                    // asked, so a single answer decides both chains.
                    if (dialogResult == DialogResult.Abort)
                    {
                        switch (itemText)
                        {
                            case "Delete":
                                dialogResult = MessageBox.Show("Delete all known references as well?", "Delete all references",
                                                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                break;
                            case "Done":
                                dialogResult =
                                    MessageBox.Show("Mark all known references 'Done' as well?", "Mark all references 'Done'",
                                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                break;
                            case "NotDone":
                                dialogResult = MessageBox.Show("Mark all known references 'ToDo' as well?", "Mark all references 'ToDo'",
                                                               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                break;
                        }
                    }

                    // delete/check all followup tasks
                    if (dialogResult == DialogResult.Yes)
                    {
                        string iterationTaskID = followupTaskId;
                        string forwardIterationTaskID = "0-0-0-0";

                        // Walks the follow-up chain from the first follow-up. Example: F1's
                        // follow-up is F2 and F2's is "0-0-0-0", so the action runs on F1 and then
                        // F2. The loop also stops, without acting, when a task is reported as its
                        // own follow-up.
                        while (!TaskIdEqualsZero(iterationTaskID))
                        {
                            forwardIterationTaskID = GetFollowupTaskForDelegate(iterationTaskID);

                            if (iterationTaskID == forwardIterationTaskID)
                            {
                                break;
                            }

                            RunDelegate(itemText, iterationTaskID);
                            iterationTaskID = forwardIterationTaskID;
                        }
                    }
                }

                // just delete/check the selected task
                if (!followups && !references)
                {
                    // With no chains, Delete still asks its own Yes/No question while Done and
                    // NotDone apply at once. With chains, the selected task is handled after a Yes
                    // or a No and skipped after Cancel.
                    if (itemText == "Delete")
                    {
                        if (System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete the selected task?", "Delete task?",
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            RunDelegate("Delete", taskData.taskId);
                        }
                    }
                    else
                        RunDelegate(itemText, taskData.taskId);
                }
                // cancellation of one of many message boxes
                else if (dialogResult != DialogResult.Cancel && dialogResult != DialogResult.Abort)
                    RunDelegate(itemText, taskData.taskId);
            }
        }

        /// <summary>
        /// Maps an action key to the matching host callback; keys it does not know, and callbacks
        /// left unset, do nothing.
        /// </summary>
        private void RunDelegate(string itemText, string tid)
        {
            switch (itemText)
            {
                case "Delete":
                    if (this.DeleteTaskDelegate != null) DeleteTaskDelegate(tid);
                    break;
                case "Done":
                    if (this.SetTaskDoneDelegate != null) SetTaskDoneDelegate(tid);
                    break;
                case "NotDone":
                    if (this.SetTaskNotDoneDelegate != null) SetTaskNotDoneDelegate(tid);
                    break;
            }
        }

        /// <summary>
        /// Opens the same add dialog as the new-task button; the null event args are never read
        /// there.
        /// </summary>
        private void AddTaskLinkClicked(object sender)
        {
            btNewTask_Click(this, null);
        }

        /// <summary>
        /// OK handler of the reassign dialog: it sends the task with the new assignee to the host
        /// and then settles the follow-up according to how the follow-up option changed from
        /// beginChecked.
        /// </summary>
        private void GetNewTaskWho(object sender, EventArgs e)
        {
            ReassignForm form = sender as ReassignForm;
            Data newTask = new Data();
            bool addFollowup = form.CreateFollowUpTask;

            // Copies from the snapshot taken when the menu action ran; tags and the refer field
            // are not copied into the task sent to the host.
            foreach (Data tempData in this.data)
            {
                if (tempData.taskId == clickedItemTaskId)
                {                    
                    newTask.done = tempData.done;
                    newTask.notes = tempData.notes;
                    newTask.taskId = tempData.taskId;
                    newTask.what = tempData.what;
                    newTask.when = tempData.when;
                    newTask.who = form.tbEmail.Text;     
                    break;
                }
            }

            // The null-id check relies on a new Data having no id, which means the task was not in
            // the snapshot and the host's copy is used instead.
            if (newTask.taskId == null)
            {
                if (this.GetTaskInfoDelegate != null)
                {
                    newTask = this.GetTaskInfoDelegate(clickedItemTaskId);
                    newTask.who = form.tbEmail.Text;
                }
            }

            if (this.ReassignDelegate != null)
                this.ReassignDelegate(newTask);

            if (newTask.taskId != null)
            {
                // Newly checked adds a follow-up for the task. Newly unchecked offers to delete
                // the existing follow-up, which is looked up by the reassigned task's id. Any
                // other combination leaves the follow-up as it was.
                if (addFollowup && beginChecked == false)
                {
                    if (this.AddFollowupTaskForDelegate != null) AddFollowupTaskForDelegate(newTask.taskId);
                }
                else if (!addFollowup && beginChecked == true)
                {
                    // ask if the original task should be deleted
                    if (System.Windows.Forms.MessageBox.Show("Delete original followup task?", "Delete followup task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // get original followup task id
                        if (this.GetFollowupTaskForDelegate != null)
                        {
                            string followupTID = this.GetFollowupTaskForDelegate(clickedItemTaskId);

                            // if there was an answer, delete the task
                            if (!TaskIdEqualsZero(followupTID))
                            {
                                if (this.DeleteTaskDelegate != null) DeleteTaskDelegate(followupTID);
                            }
                            else
                                System.Windows.Forms.MessageBox.Show("Could not delete followup task", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // Cleared so the id cannot leak into the next dialog.
            clickedItemTaskId = null;
        }

        /// <summary>
        /// Cancel handler of the reassign dialog; it closes only the dialog that raised it.
        /// </summary>
        private void CancelReassignTask(object sender, EventArgs e)
        {
            ReassignForm form = sender as ReassignForm;
            form.Close();
        }

        private void selectDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CalendarForm calForm = new CalendarForm(DateTime.Today);
            calForm.StartPosition = FormStartPosition.CenterParent;

            if (calForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                if (this.NewDateDelegate != null)
                {
                    this.showDone = false;
                    this.NewDateDelegate(calForm.Date, this.ShowDoneList, CurrentTagFilter);
                }
            }
        }
        
        private void tomorrowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.NewDateDelegate != null) {
                this.showDone = false;
                this.NewDateDelegate(DateTime.Today.AddDays(1), this.ShowDoneList, CurrentTagFilter);
            }
        }

        private void todayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.NewDateDelegate != null) {
                this.showDone = false;
                this.NewDateDelegate(DateTime.Today, this.ShowDoneList, CurrentTagFilter);
            }
        }

        /// <summary>
        /// Safe to call from a worker thread: the start is queued on the button's thread, where the
        /// timer then ticks every 70 ms.
        /// </summary>
        public void StartAnimation()
        {
            if (this.btSync.InvokeRequired)
                btSync.BeginInvoke(new ButtonInvoker(this.StartAnimation));
            else
                syncTimer.Start();
        }

        public void StopAnimation()
        {
            // Calls from other threads are posted to the button's thread.
            if (this.btSync.InvokeRequired)
            {
                btSync.BeginInvoke(new ButtonInvoker(this.StopAnimation));
                return;
            }

            syncTimer.Stop();
            btSync.Synchronization = false;

            // Resets to the first frame so the next start begins from the same image.
            btSync.CurrentBackgroundImage = Resources.icon_sync_1;
            currentImage = 0;
        }

        /// <summary>
        /// Shows one frame per tick. Example with the eight frames loaded in the constructor: the
        /// index runs 0 through 7, then returns to 0 on the eighth tick.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            btSync.Synchronization = true;
            
            btSync.CurrentBackgroundImage = syncImageList[currentImage];

            currentImage++;

            // Wraps after the frames loaded in the constructor.
            if (currentImage == syncImageList.Count)
                currentImage = 0;     
        }

        /// <summary>
        /// Stops the animation once the window starts closing, even if a sync is still running.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            syncTimer.Stop();
        }

        /// <summary>
        /// Shows the date menu under the button. On today it offers Tomorrow and Select Date; on
        /// any other day it offers Today and Select Date. The menu is also assigned to the button,
        /// so a right-click afterwards opens the same menu.
        /// </summary>
        private void btCalendarForm_ButtonClicked(object sender, EventArgs e)
        {
            if (SelectedDate == DateTime.Today)
                this.btCalendarForm.ContextMenuStrip = contextMenuToday;
            else
                this.btCalendarForm.ContextMenuStrip = contextMenuTomorrow;

            this.btCalendarForm.ContextMenuStrip.Show(btCalendarForm, new Point(0, this.btCalendarForm.Height));
        }

        /// <summary>
        /// True only for the exact "0-0-0-0" id, the value this form treats as no task; null gives
        /// false.
        /// </summary>
        private bool TaskIdEqualsZero(string tid)
        {
            bool result = false;

            if (tid == "0-0-0-0")
                result = true;

            return result;
        }

        /// <summary>
        /// Plain string equality, so two null ids count as equal.
        /// </summary>
        private bool TaskIdsEqual(string tid1, string tid2)
        {
            bool result = false;

            if (tid1 == tid2)
                result = true;

            return result;
        }

        /// <summary>
        /// Each menu item handler below ignores a missing or "0-0-0-0" target and otherwise passes
        /// its action key to ContextMenuItemClicked.
        /// </summary>
        private void doneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "Done", clickedElementTaskId);
        }

        private void rescheduleTomorrowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "RescheduleTomorrow", clickedElementTaskId);
        }

        private void rescheduleTodayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "RescheduleToday", clickedElementTaskId);
        }

        private void reassignToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "Reassign", clickedElementTaskId);
        }

        private void rescheduleOtherDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "RescheduleOtherDate", clickedElementTaskId);
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "Edit", clickedElementTaskId);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
            {
                if (!TaskIdEqualsZero(clickedElementTaskId))
                {
                    ContextMenuItemClicked(this, "Delete", clickedElementTaskId);
                }
            }
        }

        private void notDoneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (clickedElementTaskId != null)
                if (!TaskIdEqualsZero(clickedElementTaskId))
                    ContextMenuItemClicked(this, "NotDone", clickedElementTaskId);
        }

        /// <summary>
        /// Repaints the whole form on every size change, not only invalidated parts.
        /// </summary>
        private void ViewTaskForm_SizeChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }     

        /// <summary>
        /// Builds a new popup on each click. "Remove Tag Filter" is always item 0, followed by
        /// every non-empty tag for the shown date. Nothing is shown when the host returns null for
        /// the tags.
        /// </summary>
        private void btFilterByTags_Click(object sender, EventArgs e)
        {
            List<string> tagList = new List<string>();
            string tags = "";
            
            // Get tags for the selected date
            if (getTagsForDate != null)
                tags = getTagsForDate(SelectedDate); 

            // Convert to list of strings and show
            if (tags != null)
            {
                // Init utility class
                if (uc == null)
                    uc = new UtilityClass();

                // Convert all tags into list items
                tagList = uc.GetTagListFromString(tags);

                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add("Remove Tag Filter");
                menu.Items[0].Click += new EventHandler(TagFilterMenuItem_Click);

                // Tracks the index of the next added item, since skipped empty tags leave no item.
                // Example: tags work, "" and home give item 1 work, item 2 home, and the count
                // ends at 3.
                int cnt = 1;

                // Add all tags to the popup menu
                foreach (string tag in tagList)
                {
                    if (tag != null && tag != "")
                    {
                        menu.Items.Add(tag);
                        menu.Items[cnt].Click += new EventHandler(TagFilterMenuItem_Click);
                        cnt++;
                    }
                }

                // Show the menu 
                menu.Show(btFilterByTags, new Point(0, btFilterByTags.Height));
            }
        }

        /// <summary>
        /// Uses the clicked item's text, which ToolStripItem.ToString returns, as the new filter.
        /// The removal entry is matched by its text, so a tag spelled the same would also remove
        /// the filter.
        /// </summary>
        private void TagFilterMenuItem_Click(object sender, EventArgs e)
        {
            List<Data> tasksWithFilter = new List<Data>();

            if (sender.ToString() == "Remove Tag Filter")
                CurrentTagFilter = "";
            else
                CurrentTagFilter = sender.ToString();

            if (sender.ToString() == "Remove Tag Filter")
            {
                // Removal asks the host to reload the unfiltered list for the current done/to-do
                // state, then restores the 26 px date label and hides the tag label.
                if (this.ChangeViewDelegate != null) this.ChangeViewDelegate(this.showDone, CurrentTagFilter);
                lblDate.Font = new Font("Arial", 26f, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
                lblDate.Height = 30;
                lbTagFilter.Visible = false;
            }
            else
            {
                // Without a host callback the list stays empty, so applying a tag clears the
                // accordion.
                if (getTasksForTag != null)
                {
                    tasksWithFilter = getTasksForTag(SelectedDate, this.showDone, sender.ToString()); 
                }

                // The filtered list goes straight to the accordion. The date label shrinks to 20
                // px while the tag name is shown in brackets beneath it.
                ChangeViewWithTagFilter(tasksWithFilter);
                lblDate.Font = new Font("Arial", 20f, System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel);
                lblDate.Height = 25;
                lbTagFilter.Text = "(" + sender.ToString() + ")";
                lbTagFilter.Visible = true;
            }
        }

        /// <summary>
        /// A message with this id and wParam closes the form instead of getting the default
        /// handling; every other message goes to the base class.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 274 && m.WParam.ToInt32() == 61472)
                Close();
            else
                base.WndProc(ref m);
        }        
    }
}
