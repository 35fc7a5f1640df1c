/*
 * Shows task entries in a RevisedAccordion and passes the accordion's callbacks on to the form's
 * owner. The constructor points the accordion's three delegates at private handlers. Those
 * handlers forward right-clicks, clicks and refer-task lookups through the public delegate
 * properties. Owners set those properties and feed entries in through Add.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ccToDoUtilityClass;
using elleLin;
 
namespace ccToDoTaskDetailsForm
{
    public partial class TaskDetailsForm : Form
    {
        public delegate void OnTaskDetailsRightClicked(object sender, string taskId);
        public delegate Data OnGetReferTaskData(string taskId);
		
				private TaskDetailsForm.OnTaskDetailsRightClicked taskDetailsRightClickedDelegate;
				public TaskDetailsForm.OnTaskDetailsRightClicked TaskDetailsRightClickedDelegate
				{
					get
					{
						return this.taskDetailsRightClickedDelegate;
					}
					set
					{
						this.taskDetailsRightClickedDelegate = value;
					}
				}
				
				private TaskDetailsForm.OnTaskDetailsRightClicked taskDetailsClickedDelegate;
				public TaskDetailsForm.OnTaskDetailsRightClicked TaskDetailsClickedDelegate
				{
					get
					{
						return this.taskDetailsClickedDelegate;
					}
					set
					{
						this.taskDetailsClickedDelegate = value;
					}
				}
				
				private TaskDetailsForm.OnGetReferTaskData getReferTaskDataDelegate;
				public TaskDetailsForm.OnGetReferTaskData GetReferTaskDataDelegate
				{
					get
					{
						return this.getReferTaskDataDelegate;
					}
					set
					{
						this.getReferTaskDataDelegate = value;
					}
				}

        public TaskDetailsForm(object sender)
        {
            this.InitializeComponent();
            this.revisedAccordion1.ElementRightClickedDelegate = new RevisedAccordion.OnElementRightClicked(this.ElementRightClicked);
            this.revisedAccordion1.TaskDetailsClickedDelegate = new RevisedAccordion.OnTaskDetailsClicked(this.TaskDetailsClicked);
            this.revisedAccordion1.GetReferTaskDataDelegate = new RevisedAccordion.OnGetReferTaskData(this.GetReferTaskData);
            // The designer sets TaskDetails to false, so this line turns it on once the
            // accordion's delegates are wired.
            this.revisedAccordion1.TaskDetails = true;
        }

        public void Add(Data data)
        {
            this.revisedAccordion1.AddElement(data);
        }
		
				/// <summary>
				/// The accordion's sender is replaced with this form, so owners receive the form
				/// rather than the accordion.
				/// </summary>
				private void ElementRightClicked(object sender, string tid)
				{
					if (this.TaskDetailsRightClickedDelegate != null)
						this.TaskDetailsRightClickedDelegate(this, tid);
				}
				
				private void TaskDetailsClicked(object sender, string taskId)
				{
					if (this.TaskDetailsClickedDelegate != null)
						this.TaskDetailsClickedDelegate(this, taskId);
				}
				
				/// <summary>
				/// If no owner delegate is set, the accordion receives null as the lookup result.
				/// </summary>
				private Data GetReferTaskData(string taskId)
				{
					Data data = null;
					if (this.GetReferTaskDataDelegate != null)
						data = this.GetReferTaskDataDelegate(taskId);
					return data;
				}

        /// <summary>
        /// Resizing forces a full repaint of the form and its child controls.
        /// </summary>
        private void TaskDetailsForm_SizeChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private IContainer components = null;
    }
}
