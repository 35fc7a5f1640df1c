using System.Drawing;
using System.Windows.Forms;

namespace ccToDoTaskDetailsForm
{
    partial class TaskDetailsForm
    {
        private Label label2;
        private PictureBox pbTaskDetails;
        private elleLin.RevisedAccordion revisedAccordion1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.pbTaskDetails = new PictureBox();
            this.revisedAccordion1 = new elleLin.RevisedAccordion();
            ((System.ComponentModel.ISupportInitialize)this.pbTaskDetails).BeginInit();
            base.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 26f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(16, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(199, 30);
            this.label2.TabIndex = 19;
            this.label2.Text = "TASK DETAILS";
            this.pbTaskDetails.BackColor = System.Drawing.Color.Transparent;
            this.pbTaskDetails.BackgroundImageLayout = ImageLayout.None;
            this.pbTaskDetails.Dock = DockStyle.Top;
            this.pbTaskDetails.Location = new Point(0, 0);
            this.pbTaskDetails.Name = "pbTaskDetails";
            this.pbTaskDetails.Size = new Size(292, 50);
            this.pbTaskDetails.TabIndex = 18;
            this.pbTaskDetails.TabStop = false;
            this.revisedAccordion1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.revisedAccordion1.AutoScroll = true;
            this.revisedAccordion1.ContentsBoxFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            this.revisedAccordion1.ElementRightClickedDelegate = null;
            this.revisedAccordion1.GetReferTaskDataDelegate = null;
            this.revisedAccordion1.Location = new System.Drawing.Point(13, 56);
            this.revisedAccordion1.Name = "revisedAccordion1";
            this.revisedAccordion1.Size = new System.Drawing.Size(266, 338);
            this.revisedAccordion1.TabIndex = 21;
            this.revisedAccordion1.TaskDetails = false;
            this.revisedAccordion1.TaskDetailsClickedDelegate = null;
            this.revisedAccordion1.TitleBarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(292, 406);
            base.Controls.Add(this.revisedAccordion1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pbTaskDetails);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.MinimumSize = new System.Drawing.Size(308, 359);
            base.Name = "TaskDetailsForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ccToDo";
            base.SizeChanged += new System.EventHandler(this.TaskDetailsForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)this.pbTaskDetails).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
