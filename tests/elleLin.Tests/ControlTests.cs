/*
 * Tests the custom controls alone, without the program. A RevisedAccordion in a shown form is
 * driven through its list methods and through protected On... methods raised by reflection. The
 * tests check the order of its title bars, the place and state of the contents boxes, and the
 * delegates that report clicks or fetch a follow-up's data. A RevisedGradientButton is checked for
 * when a click counts, for toggling and for the disabled state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ccToDoButtonControl;
using ccToDoUtilityClass;
using elleLin;
using Xunit;

namespace elleLin.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// The default refer marks a task that follows no other; a follow-up test shows that no
        /// data is fetched for such a task.
        /// </summary>
        static Data Task(string id, string what, string refer = "0-0-0-0", string who = "") =>
            new Data { taskId = id, what = what, who = who, notes = "notes of " + what, tags = "", refer = refer, when = DateTime.Today };

        // Calls a control's protected On... method, the way its window's messages do.
        static void Raise(Control c, string on, EventArgs e) =>
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });

        /// <summary>
        /// Sends a single click at (2, 2) to the named mouse handler.
        /// </summary>
        static void Mouse(Control c, string on, MouseButtons b) => Raise(c, on, new MouseEventArgs(b, 1, 2, 2, 0));

        // The accordion as ViewTaskForm holds it: in a form shown after the first list, scrolling.
        static RevisedAccordion ShownAccordion(params Data[] tasks)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(292, 300) };
            var accordion = new RevisedAccordion { Size = new System.Drawing.Size(267, 250), AutoScroll = true };
            form.Controls.Add(accordion);
            accordion.ChangeView(tasks.ToList());
            form.Show();
            return accordion;
        }

        static RevisedTitleBar[] Bars(RevisedAccordion a) => a.Controls.OfType<RevisedTitleBar>().OrderBy(b => b.Top).ToArray();

        /// <summary>
        /// For example "2-0-0-0:b2,3-0-0-0:c": id and text of each listed task, in list order.
        /// </summary>
        static string Shown(RevisedAccordion a) => string.Join(",", a.GetListAccordionElements().Select(d => d.taskId + ":" + d.what));

        [Fact]
        public void ListChangesShowTheListedTasksInOrder()
        {
            var a = ShownAccordion();
            a.ChangeView(new List<Data> { Task("1-0-0-0", "a"), Task("2-0-0-0", "b") });
            a.AddElement(Task("3-0-0-0", "c"));
            a.EditElement(Task("2-0-0-0", "b2"));
            a.RemoveElement("1-0-0-0");
            Assert.Equal("2-0-0-0:b2,3-0-0-0:c", Shown(a));
            Assert.Equal(new[] { "b2", "c" }, Bars(a).Select(b => b.Text));

            // Opens the bar of task 3-0-0-0; after SyncData that task's bar, now "t3", is expected
            // to stay open.
            Mouse(Bars(a)[1], "OnMouseUp", MouseButtons.Left);
            a.SyncData(Enumerable.Range(1, 12).Select(i => Task(i + "-0-0-0", "t" + i)).ToList());
            Assert.Equal(12, a.GetListAccordionElements().Count);
            Assert.Equal(new[] { "t3" }, Bars(a).Where(b => b.Clicked).Select(b => b.Text));
            // Twelve bars are taller than the 250-pixel accordion, so it must scroll.
            Assert.True(a.DisplayRectangle.Height > a.ClientSize.Height);
            a.ChangeView(new List<Data> { Task("5-0-0-0", "e") });
            Assert.Equal("5-0-0-0:e", Shown(a));
            // A new view is expected to start with no bar open.
            Assert.False(Bars(a).Single().Clicked);
        }

        [Fact]
        public void ClicksOpenCloseAndReportTheTask()
        {
            var a = ShownAccordion(Task("1-0-0-0", "a"), Task("2-0-0-0", "b"));
            var rightClicked = new List<string>();
            a.ElementRightClickedDelegate = (s, id) => rightClicked.Add(id);
            RevisedTitleBar first = Bars(a)[0], second = Bars(a)[1];
            var box = (RevisedContentsBox)first.Tag;
            int closedTop = second.Top;

            Mouse(first, "OnMouseUp", MouseButtons.Left);
            Application.DoEvents(); // paints; a paint fault would close the form
            Assert.False(a.IsDisposed);
            Assert.True(first.Clicked && box.Visible);
            // The box is placed in the accordion's own coordinates, directly under its bar.
            Assert.Equal(a.RectangleToScreen(box.Bounds), box.RectangleToScreen(box.ClientRectangle));
            Assert.Equal(first.Bottom, box.Top);
            Assert.Equal(box.CurrentContentsBoxHeight, box.Height);
            Assert.True(second.Top >= box.Bottom);

            Mouse(first, "OnMouseUp", MouseButtons.Left);
            Assert.False(first.Clicked || box.Visible);
            Assert.Equal(closedTop, second.Top);

            Mouse(second, "OnMouseUp", MouseButtons.Right);
            Mouse(box, "OnMouseUp", MouseButtons.Right);
            // A right click on an open contents box reports its task, just as one on a title bar
            // does.
            Assert.Equal(new[] { "2-0-0-0", "1-0-0-0" }, rightClicked);
        }

        [Fact]
        public void FollowupGetsItsReferDataAndOpensItsDetails()
        {
            var a = ShownAccordion();
            var asked = new List<string>();
            string details = null;
            // The delegate records each id it is asked for and returns a task with a fixed date.
            a.GetReferTaskDataDelegate = id => { asked.Add(id); Data d = Task(id, "first"); d.when = new DateTime(2027, 1, 5); return d; };
            a.TaskDetailsClickedDelegate = (s, id) => details = id;
            // a month name shorter than three letters
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
            try
            {
                a.AddElement(Task("2-0-0-0", "followup", "1-0-0-0", "me@example.org"));
                // The date uses the current culture's short month name, here two characters long.
                Assert.Equal("ToDo : 5 1月 2027", ((RevisedContentsBox)Bars(a)[0].Tag).Controls.Find("lbToDoDate", true)[0].Text);
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            a.AddElement(Task("3-0-0-0", "plain"));
            // Only the follow-up asked for its referred task; the plain task did not.
            Assert.Equal(new[] { "1-0-0-0" }, asked);

            var box = (RevisedContentsBox)Bars(a)[0].Tag;
            Mouse(Bars(a)[0], "OnMouseUp", MouseButtons.Left);
            Application.DoEvents();
            Assert.False(a.IsDisposed);
            Raise(box.Controls.OfType<PictureBox>().Single(p => p.Visible), "OnClick", EventArgs.Empty);
            Assert.Equal("2-0-0-0", details);

            // the same task, now with no reference, hides the follow-up box
            a.EditElement(Task("2-0-0-0", "followup", null, "me@example.org"));
            Assert.True(box.Visible);
            Assert.DoesNotContain(box.Controls.Cast<Control>(), c => c.Visible && (c is PictureBox || c.Name == "lbWhat"));
        }

        [Fact]
        public void GradientButtonClickToggleAndDisabledRules()
        {
            var form = new Form();
            var b = new RevisedGradientButton();
            form.Controls.Add(b);
            form.Show();
            int clicks = 0;
            b.Click += (s, e) => clicks++;

            // A click with no mouse press before it is not counted.
            Raise(b, "OnClick", EventArgs.Empty);
            Assert.Equal(0, clicks);
            Mouse(b, "OnMouseDown", MouseButtons.Left);
            Raise(b, "OnClick", EventArgs.Empty);
            Mouse(b, "OnMouseUp", MouseButtons.Left);
            Assert.Equal(1, clicks);
            // After the release the button is back in its normal state.
            Assert.Equal(GradientButtonState.Normal, b.ButtonState);

            // As a toggle, a press and release leaves it clicked and drawn pressed.
            b.IsToggleButton = true;
            Mouse(b, "OnMouseDown", MouseButtons.Left);
            Mouse(b, "OnMouseUp", MouseButtons.Left);
            Assert.True(b.Clicked);
            Assert.Equal(GradientButtonState.Pressed, b.ButtonState);

            // While disabled, clearing Clicked has no effect and the state is Disabled.
            b.Enabled = false;
            b.Clicked = false;
            Assert.True(b.Clicked);
            Assert.Equal(GradientButtonState.Disabled, b.ButtonState);
            // Painting the disabled button must not fault and close the form.
            Application.DoEvents();
            Assert.False(b.IsDisposed);
        }
    }
}
