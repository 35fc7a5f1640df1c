/*
 * End-to-end tests of MainLoop that drive its forms as a user would. When the class is first used,
 * its static fields start a stub server on a free loopback port, make it the default web proxy,
 * and start one STA thread that runs queued actions. Each test body goes to that thread through
 * OnUi, which blocks the caller and rethrows any failure. Most tests create an account through the
 * stub's HTTP endpoints, seed tasks with ccToDoBL, then start MainLoop and work its controls by
 * name or through reflection. Modal runs a timer that answers dialogs while the user step blocks
 * inside them. Dispose stops each loop's timers, disposes the open forms and fails the test if the
 * guard had to close a dialog no step answered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ccToDoButtonControl;
using ccToDoProxy;
using ccToDoStubServer;
using ccToDoUtilityClass;
using ccToDoViewTaskForm;
using dradaVanLoginForm;
using elleLin;
using Microsoft.Win32;
using Xunit;

namespace dradaVan.Tests
{
    /// <summary>The jobs as a user does them: MainLoop as Program starts it, its forms driven through their controls,
    /// the server stand-in in-process (HOME is a test folder: dradaVan.Tests.runsettings).</summary>
    public class MainLoopTests : IDisposable
    {
        /// <summary>
        /// Collects the mail text the stub server writes; Password reads the password sent to an
        /// address from it.
        /// </summary>
        static readonly StringWriter Mail = new StringWriter();
        /// <summary>
        /// Initialised once per test run, before any test uses the class: the folder checks, the
        /// database wipe and the port choice all happen here, only once.
        /// </summary>
        static readonly StubServer Server = Start();
        /// <summary>
        /// Every MainLoop a test started, so that Dispose can stop its timers and hide its tray
        /// icon.
        /// </summary>
        readonly List<MainLoop> loops = new List<MainLoop>();
        /// <summary>
        /// Texts of dialogs the guard timer had to close; Dispose asserts this is empty after
        /// cleanup.
        /// </summary>
        readonly List<string> unexpected = new List<string>();
        /// <summary>
        /// Created by the first StartProgram of a test instance and disposed in Dispose.
        /// </summary>
        System.Windows.Forms.Timer guard;

        /// <summary>
        /// Runs the safety checks, then wipes the local databases and brings the stub up on a port
        /// the OS just reported as free.
        /// </summary>
        static StubServer Start()
        {
            // never the user's registry or files; and no databases left from an earlier run
            if (!Environment.GetFolderPath(Environment.SpecialFolder.Personal).EndsWith("dradaVan.Tests.home"))
                throw new InvalidOperationException("HOME is not the one of dradaVan.Tests.runsettings");
            string dbs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ccToDo");
            if (Directory.Exists(dbs))
                Directory.Delete(dbs, true);
            // Binding to port 0 makes the OS choose a free port; the listener is stopped at once
            // so that the stub can bind that port itself.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var s = new StubServer(port) { Mail = Mail };
            s.Start();
            // Requests that use the default proxy, including the WebClient calls to the test host
            // names below, go to the stub.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            return s;
        }

        // One UI thread for the whole run, as the program has: Mono posts every WindowsFormsSynchronizationContext
        // (the BackgroundWorker's events) to the thread that made the first one.
        static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        /// <summary>
        /// Initialising this field starts the UI thread when the class is first used.
        /// </summary>
        static readonly Thread Ui = StartUi();

        /// <summary>
        /// The thread installs the synchronization context first, so that forms and
        /// BackgroundWorkers created later post to it, then runs queued actions one at a time.
        /// Being a background thread, it does not keep the test process alive.
        /// </summary>
        static Thread StartUi()
        {
            var t = new Thread(() => {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // GetConsumingEnumerable blocks while Work is empty; the loop has no exit, because
                // nothing here completes the collection.
                foreach (Action a in Work.GetConsumingEnumerable()) a();
            }) { IsBackground = true };
            // Windows Forms expects its controls on a single-threaded apartment thread.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            return t;
        }

        /// <summary>
        /// Queues body on the UI thread and waits for it. An exception is captured there and
        /// rethrown here with its original stack, so xUnit reports the real failure. Calling this
        /// from the UI thread itself would hang, because the queued action could not run while
        /// done.Wait blocks that thread.
        /// </summary>
        static void OnUi(Action body)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            // finally sets done even when body throws, so the waiting caller is always released.
            Work.Add(() => { try { body(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with no saved session;
        /// false means a missing key is not an error.
        /// </summary>
        public MainLoopTests() => Registry.CurrentUser.DeleteSubKeyTree(@"Software\dradaVan", false);

        /// <summary>
        /// Runs on the UI thread after each test, in three steps that depend on their order.
        /// </summary>
        public void Dispose() => OnUi(() =>
        {
            // Pumps messages for a full second, because the predicate is always false, so that
            // posted acts and pending events finish before teardown.
            Pump(() => false, 1);
            guard?.Dispose();
            foreach (MainLoop loop in loops)
            {
                // Stops the timers through their private fields, so that no tick runs into the
                // next test's forms.
                Field<System.Windows.Forms.Timer>(loop, "BackgroundTimer").Stop();
                Field<System.Windows.Forms.Timer>(loop, "NetworkTimer").Stop();
                Field<SysTrayNotification>(loop, "sysTrayNotification").Visible = false;
            }
            // The forms are copied to a list first, because disposing a form removes it from
            // OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            // The assert comes last, so that cleanup runs even when a dialog went unanswered.
            Assert.Empty(unexpected);
        });

        /// <summary>
        /// Reads a private instance field by its exact name; a wrong name gives a null FieldInfo
        /// and so a NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Searches all nested controls; no match throws IndexOutOfRangeException rather than
        /// returning null.
        /// </summary>
        static T Ctl<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];
        /// <summary>
        /// Returns null when no form of the type is visible, so hidden forms, such as the login
        /// form after a sign-in, are not returned.
        /// </summary>
        static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
        static void Click(Control f, string button) => Ctl<RevisedGradientButton>(f, button).PerformClick();
        static void Type(Control f, string box, string text) => Ctl<TextBox>(f, box).Text = text;
        /// <summary>
        /// Message boxes are recognised by the runtime's type name, because no public type is used
        /// for them here.
        /// </summary>
        static bool IsMessageBox(Form w) => w.GetType().Name == "MessageBoxForm";
        /// <summary>
        /// Gives caption and message joined by "|", as in "Login Error|The email address or
        /// password is incorrect". A form without the private msgbox_text field yields the caption
        /// followed by an empty part.
        /// </summary>
        static string MessageText(Form w) => string.Join("|", w.Text, w.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(w));

        /// <summary>
        /// Calls DoEvents every 10 ms until done returns true or the time is up. A timeout is not
        /// an error here; the callers' asserts catch it.
        /// </summary>
        static void Pump(Func<bool> done, int seconds = 30)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        // Runs a user step that opens modal windows: a timer finds each window, in order, once it shows (Mono's
        // MessageBoxForm is in OpenForms too) and posts the act to the window's thread, so that the timer is free
        // for the next window while the act waits in a nested dialog; the windows are left to the program.
        static void Modal(Action run, params (Func<Form, bool> pick, Action<Form> act)[] steps)
        {
            // i is the index of the next step whose window is awaited; seen keeps windows already
            // handled, so that one still closing is not matched twice.
            int i = 0;
            var seen = new List<Form>();
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) => {
                // Takes the newest visible, unseen form that the current step accepts, or nothing
                // once all steps are used.
                Form w = i < steps.Length ? Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && !seen.Contains(x) && steps[i].pick(x)) : null;
                // BeginInvoke lets the tick return at once. An act that opens a nested dialog then
                // blocks inside it, while this timer keeps ticking and finds that dialog as the
                // next step.
                if (w != null) { seen.Add(w); w.BeginInvoke(steps[i++].act, w); }
            };
            t.Start();
            // run returns only after the dialogs it opened have closed, because ShowDialog runs
            // its own message loop. Pump then waits until every step has been matched and every
            // matched window is hidden.
            try { run(); Pump(() => i == steps.Length && seen.All(w => !w.Visible)); }
            finally { t.Dispose(); }
            // Fails when a window never appeared, for example when only one of two expected
            // dialogs showed before Pump's 30 seconds ran out.
            Assert.Equal(steps.Length, i);
        }

        /// <summary>
        /// A step that takes any message box, records its text and closes it with answer by setting
        /// its DialogResult.
        /// </summary>
        static (Func<Form, bool>, Action<Form>) Box(List<string> said, DialogResult answer = DialogResult.OK) =>
            (IsMessageBox, w => { said.Add(MessageText(w)); w.DialogResult = answer; });

        /// <summary>
        /// Reads ToolStripManager's private static list of weak references to its tool strips and
        /// keeps the live, visible drop-downs. It returns the last item with exactly this text and
        /// throws when there is none.
        /// </summary>
        static ToolStripItem MenuItem(string text)
        {
            var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return strips.Select(w => w.Target).OfType<ToolStripDropDown>().Where(m => m.Visible).SelectMany(m => m.Items.Cast<ToolStripItem>()).Last(i => i.Text == text);
        }

        // The user picks an item of the menu that is open.
        static void Pick(string text) => MenuItem(text).PerformClick();

        /// <summary>
        /// Clicks the tray menu item with exactly this text; Single throws if the item is missing
        /// or appears twice.
        /// </summary>
        static void Tray(MainLoop loop, string text) =>
            Field<SysTrayNotification>(loop, "sysTrayNotification").notifyIcon.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();

        static string TrayText(MainLoop loop) => Field<SysTrayNotification>(loop, "sysTrayNotification").notifyIcon.Text;

        /// <summary>
        /// Raises the protected OnMouseUp with one click at (2, 2), as if the button were released
        /// over the control.
        /// </summary>
        static void Mouse(Control c, MouseButtons b) =>
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(b, 1, 2, 2, 0) });

        /// <summary>
        /// Each title bar's Tag holds its contents box; the bar returned is the only one whose box
        /// holds the task id.
        /// </summary>
        static RevisedTitleBar Bar(Form f, string tid) =>
            Field<RevisedAccordion>(f, "revisedAccordion1").Controls.OfType<RevisedTitleBar>().Single(b => ((RevisedContentsBox)b.Tag).Data.taskId == tid);

        static void RightClick(Form f, string tid) => Mouse(Bar(f, tid), MouseButtons.Right);

        /// <summary>
        /// Sorted, so the asserts do not depend on the order in which the list shows the tasks.
        /// </summary>
        static string[] Whats(ViewTaskForm f) => f.GetAccordionList().Select(d => d.what).OrderBy(w => w).ToArray();

        /// <summary>
        /// Waits, for up to 30 seconds, until the form's syncTimer is disabled; the tests take that
        /// as the end of a sync.
        /// </summary>
        static void WaitSync(ViewTaskForm f) => Pump(() => !Field<System.Windows.Forms.Timer>(f, "syncTimer").Enabled);

        /// <summary>
        /// Clicks the weekday button named from the enum's English name, which does not depend on
        /// culture; for a Thursday the button is btThu. Then it confirms.
        /// </summary>
        static (Func<Form, bool>, Action<Form>) Calendar(DateTime day) =>
            (w => w is ccToDoCalendarForm.CalendarForm, w => { Click(w, "bt" + day.DayOfWeek.ToString().Substring(0, 3)); Click(w, "btOk"); });

        /// <summary>
        /// Asks the stub, through the proxy, for the server's head and returns the text between the
        /// first &gt; and &lt;, or an empty string when there is no match.
        /// </summary>
        static string Head(string userId, string token) =>
            Regex.Match(new WebClient().DownloadString("http://head.dradavan.com/?userid=" + userId + "&token=" + token), ">([^<]*)<").Groups[1].Value;

        string me, password, userId;
        ccToDoBL db;

        // A registered user; the tasks of Add are in the database before the login opens it.
        void Account(bool paid = false)
        {
            // Eight random hex characters make the address new on every run, so registration never
            // clashes with an earlier one.
            me = Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
            new WebClient().DownloadString("http://register.taskservice.example/?name=Tester&email=" + me);
            // The stub mails the new password; it is read back from Mail.
            password = Password(me);
            // The user id is the userid attribute of the login reply.
            userId = Regex.Match(new WebClient().DownloadString("http://sync.taskservice.example/login.php?email=" + me + "&password=" + password), "userid=\"(\\w+)\"").Groups[1].Value;
            if (paid)
                Server.SetPaid(me, true);
        }

        /// <summary>
        /// The task's date is today plus days; the new task id is returned. db is created on the
        /// first call of a test for that user and reused after it.
        /// </summary>
        string Add(string what, int days = 0, string tags = "")
        {
            db = db ?? new ccToDoBL(userId, me);
            return db.AddTaskWithTag(new Data { what = what, when = DateTime.Today.AddDays(days), who = me, notes = "notes of " + what, tags = tags });
        }

        /// <summary>
        /// The last match is taken, so a password mailed later to the same address wins;
        /// Regex.Escape keeps the dots of the address literal.
        /// </summary>
        static string Password(string email) => Regex.Matches(Mail.ToString(), "Email: " + Regex.Escape(email) + "\nPassword: (\\S+)").Cast<Match>().Last().Groups[1].Value;

        /// <summary>
        /// Starts the program. On its first call in a test, it also creates the guard timer.
        /// </summary>
        MainLoop StartProgram()
        {
            // a dialog no step answers, open on two ticks running, is closed and fails the test
            var open = new List<Form>();
            if (guard == null)
            {
                // Every 3 seconds the guard lists the visible modal forms. Any form also on the
                // previous tick's list has stayed open across two ticks; its text is recorded and
                // it is closed.
                guard = new System.Windows.Forms.Timer { Interval = 3000, Enabled = true };
                guard.Tick += (s, e) => {
                    var now = Application.OpenForms.Cast<Form>().Where(w => w.Modal && w.Visible).ToList();
                    foreach (Form w in now.Intersect(open)) { unexpected.Add(MessageText(w)); w.BeginInvoke(new Action(w.Close)); }
                    open = now;
                };
            }
            // The tests read the login or list form right after this constructor, so it is
            // expected to show them before it returns.
            var loop = new MainLoop();
            loops.Add(loop);
            return loop;
        }

        // The program started with no saved session: the login dialog, filled and sent.
        (MainLoop, ViewTaskForm) LogIn()
        {
            MainLoop loop = StartProgram();
            LoginForm login = Open<LoginForm>();
            Type(login, "tbEmail", me);
            Type(login, "tbPassword", password);
            Click(login, "btLogin");
            // The login is expected to finish inside the click, because the list form is looked up
            // right after it.
            return (loop, Open<ViewTaskForm>());
        }

        /// <summary>
        /// Throws NullReferenceException when the program has not yet created its registry key.
        /// </summary>
        static string Saved(string name) => (string)Registry.CurrentUser.OpenSubKey(@"Software\dradaVan").GetValue(name);

        static void ClickLink(Control f, string name)
        {
            LinkLabel link = Ctl<LinkLabel>(f, name);
            // Raises the protected OnLinkClicked with the label's first link, as a user's click on
            // it does.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        // Jobs 1-3: the login dialog at a start with no saved session; sign up (and a refused second sign-up),
        // a wrong password refused, then the login that opens the list and saves the session.
        [Fact]
        public void SignUpThenLogIn() => OnUi(() =>
        {
            StartProgram();
            LoginForm login = Open<LoginForm>();
            var said = new List<string>();
            string email = Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Port 1 is closed, so the first sign-up fails to connect; the proxy is restored
            // before the next ones.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1"); // the server out of reach
            Modal(() => ClickLink(login, "llSignup"), (w => w is dradaVanSignupForm.SignupForm, w => {
                // Clicking btSignup shows the failure box inside this act; the timer answers it as
                // the next step, then Cancel closes the sign-up form.
                Type(w, "tbName", "Ann"); Type(w, "tbEmail", email); Click(w, "btSignup"); Click(w, "btCancel"); }), Box(said));
            WebRequest.DefaultWebProxy = proxy;
            // The first pass registers the address, and the success box ends the sign-up. The
            // second pass is refused as a duplicate, so Cancel closes the form.
            foreach (bool again in new[] { false, true })
                Modal(() => ClickLink(login, "llSignup"), (w => w is dradaVanSignupForm.SignupForm, w => {
                    Type(w, "tbName", "Ann");
                    Type(w, "tbEmail", email);
                    Click(w, "btSignup");
                    if (again) Click(w, "btCancel");
                }), Box(said));
            // The address used at sign-up is expected in the login form's email box.
            Assert.Equal(email, Ctl<TextBox>(login, "tbEmail").Text);
            Assert.True(login.Visible);

            Type(login, "tbPassword", "wrong");
            Modal(() => Click(login, "btLogin"), Box(said));
            Assert.Null(Open<ViewTaskForm>());
            Assert.Equal(new[] {
                "Signup failed|Could not connect to the server. Please try again later",
                "Signup successful|An email with login details has been sent to: \n" + email + "\n\nClick Ok to return to Login",
                "Signup failed|The email address " + email + " is already registered",
                "Login Error|The email address or password is incorrect" }, said);

            // The password comes from the mail the stub sent at sign-up.
            Type(login, "tbPassword", Password(email));
            Click(login, "btLogin");
            Assert.Equal("TODAY", Open<ViewTaskForm>().lblDate.Text);
            Assert.False(login.Visible);
            Assert.Equal(32, Saved("SyncToken").Length);
            Assert.Equal(32, Saved("UserId").Length);
            Assert.Equal(email, Saved("PreviousUser"));
        });

        // Jobs 1 and 5: the next start logs straight in with the saved session; the tray opens the day's open
        // tasks, and its tooltip counts them.
        [Fact]
        public void SavedSessionLogsInAndTheListShowsTheDay() => OnUi(() =>
        {
            Account();
            // Only a and b are today's open tasks: "later" is due tomorrow and "done" is marked
            // done.
            Add("a"); Add("b"); Add("later", 1); db.SetTaskDone(Add("done"));
            // This first start logs in and saves the session; the second start reads that session
            // and shows no login dialog.
            LogIn().Item2.Close();
            MainLoop loop = StartProgram();
            Assert.Null(Open<LoginForm>());
            Tray(loop, "View Tasks");
            ViewTaskForm list = Open<ViewTaskForm>();
            Assert.Equal(new[] { "a", "b" }, Whats(list));
            Assert.Equal("TODAY", list.lblDate.Text);
            Assert.Equal("You have 2 tasks remaining today", TrayText(loop));
        });

        // Jobs 6 and 7: add from the list and from the tray, then edit through the right-click menu.
        [Fact]
        public void AddThenEdit() => OnUi(() =>
        {
            Account();
            var (loop, list) = LogIn();
            Modal(() => Click(list, "btNewTask"), (w => w is ccToDoAddEditTaskForm.AddEditTaskForm, w => {
                Type(w, "tbWhat", "call Bob"); Type(w, "tbTags", "work"); Type(w, "tbNotes", "the plan"); Click(w, "btOk"); }));
            foreach (string what in new[] { "buy milk", "buy bread" })
                Modal(() => Tray(loop, "Add Task"), (w => w is ccToDoAddEditTaskForm.AddEditTaskForm, w => { Assert.Equal("", Ctl<TextBox>(w, "tbWhat").Text); Type(w, "tbWhat", what); Click(w, "btOk"); }));
            Assert.Equal(new[] { "buy bread", "buy milk", "call Bob" }, Whats(list));
            // From here on the program's own database is read, so the asserts see what the forms
            // wrote.
            db = loop.dradaVanInterface;
            string id = db.GetTasks(DateTime.Today, false).Single(t => db.GetTaskInfo(t).what == "call Bob");
            Data d = db.GetTaskInfo(id);
            // The task gets the logged-in user as who, along with the tag and notes that were
            // typed.
            Assert.Equal((me, "work", "the plan"), (d.who, d.tags, d.notes));

            string shown = null;
            RightClick(list, id);
            Modal(() => Pick("Edit"), (w => w is ccToDoAddEditTaskForm.AddEditTaskForm, w => {
                shown = Ctl<TextBox>(w, "tbWhat").Text + "," + Ctl<TextBox>(w, "tbTags").Text;
                Type(w, "tbWhat", "call Bob at 5"); Click(w, "btOk"); }));
            Assert.Equal("call Bob,work", shown);
            Assert.Equal("call Bob at 5", db.GetTaskInfo(id).what);
            Assert.Equal(new[] { "buy bread", "buy milk", "call Bob at 5" }, Whats(list));
        });

        // Jobs 8 and 13: Mark Done leaves the list, the Done list shows it, Mark ToDo brings it back.
        [Fact]
        public void DoneThenToDoThroughTheDoneList() => OnUi(() =>
        {
            Account();
            string a = Add("a"); Add("b");
            var (loop, list) = LogIn();
            RightClick(list, a);
            Pick("Mark Done");
            Assert.Equal(new[] { "b" }, Whats(list));
            Assert.True(db.GetTaskInfo(a).done);
            Assert.Equal("You have 1 task remaining today", TrayText(loop));
            Click(list, "btDone");
            Assert.Equal(new[] { "a" }, Whats(list));
            RightClick(list, a);
            Pick("Mark ToDo");
            Assert.Empty(Whats(list));
            Click(list, "btTodo");
            Assert.Equal(new[] { "a", "b" }, Whats(list));
            Assert.False(db.GetTaskInfo(a).done);
        });

        // Job 9
        [Fact]
        public void DeleteAfterConfirmation() => OnUi(() =>
        {
            Account();
            string a = Add("a");
            var (loop, list) = LogIn();
            var said = new List<string>();
            RightClick(list, a);
            Modal(() => Pick("Delete"), Box(said, DialogResult.Yes));
            Assert.Equal(new[] { "Delete task?|Are you sure you want to delete the selected task?" }, said);
            Assert.Empty(Whats(list));
            Assert.Empty(db.GetTasks(DateTime.Today, false));
            Assert.Equal("You have 0 tasks remaining today", TrayText(loop));
        });

        // Job 10: Redate to Tomorrow and Redate to... (the calendar) leave today's list; Redate to Today from
        // tomorrow's list.
        [Fact]
        public void Redate() => OnUi(() =>
        {
            Account();
            string a = Add("a"), b = Add("b"), c = Add("c", 1);
            var (loop, list) = LogIn();
            RightClick(list, a);
            Pick("Redate to Tomorrow");
            RightClick(list, b);
            // Three days ahead goes through the calendar dialog that the step answers.
            Modal(() => Pick("Redate to..."), Calendar(DateTime.Today.AddDays(3)));
            Assert.Empty(Whats(list));
            Assert.Equal(DateTime.Today.AddDays(1), db.GetTaskInfo(a).when);
            Assert.Equal(DateTime.Today.AddDays(3), db.GetTaskInfo(b).when);
            Assert.Equal("You have 0 tasks remaining today", TrayText(loop));

            Click(list, "btCalendarForm");
            Pick("Tomorrow");
            Assert.Equal(new[] { "a", "c" }, Whats(list));
            RightClick(list, c);
            // While the list shows tomorrow, the menu hides Redate to Tomorrow.
            Assert.False(MenuItem("Redate to Tomorrow").Visible);
            Pick("Redate to Today");
            Assert.Equal(new[] { "a" }, Whats(list));
            Assert.Equal(DateTime.Today, db.GetTaskInfo(c).when);
            Assert.Equal("You have 1 task remaining today", TrayText(loop));
        });

        // Job 12: the calendar button's Tomorrow, Today and Select Date... show that day's list.
        [Fact]
        public void ChangeDay() => OnUi(() =>
        {
            Account();
            Add("today"); Add("tomorrow", 1); Add("in 3 days", 3);
            var (loop, list) = LogIn();
            Click(list, "btCalendarForm");
            Pick("Tomorrow");
            Assert.Equal(("TOMORROW", "tomorrow"), (list.lblDate.Text, Whats(list).Single()));
            Click(list, "btCalendarForm");
            Pick("Today");
            Assert.Equal(("TODAY", "today"), (list.lblDate.Text, Whats(list).Single()));
            Click(list, "btCalendarForm");
            DateTime day = DateTime.Today.AddDays(3);
            Modal(() => Pick("Select Date..."), Calendar(day));
            // The label is the date in the "d MMM yyyy" pattern, upper-cased.
            Assert.Equal((day.ToString("d MMM yyyy").ToUpper(), "in 3 days"), (list.lblDate.Text, Whats(list).Single()));

            // a month name shorter than three letters
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // In ja-JP the abbreviated month name is two characters, as in "1月", and the label
            // must still show it whole.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
            DateTime january = new DateTime(DateTime.Today.Year + 1, 1, 5);
            try
            {
                Click(list, "btCalendarForm");
                // Sets the calendar's Date directly, because a January day may not be among the
                // weekday buttons.
                Modal(() => Pick("Select Date..."), (w => w is ccToDoCalendarForm.CalendarForm, w => { ((ccToDoCalendarForm.CalendarForm)w).Date = january; Click(w, "btOk"); }));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            Assert.Equal("5 1月 " + january.Year, list.lblDate.Text);
        });

        // Job 14
        [Fact]
        public void TagFilter() => OnUi(() =>
        {
            Account();
            Add("a", 0, "work"); Add("b", 0, "home"); Add("c");
            var (loop, list) = LogIn();
            Click(list, "btFilterByTags");
            Pick("home");
            Assert.Equal(new[] { "b" }, Whats(list));
            // The label shows the active tag filter in parentheses.
            Assert.Equal("(home)", list.lbTagFilter.Text);
            Click(list, "btFilterByTags");
            Pick("Remove Tag Filter");
            Assert.Equal(new[] { "a", "b", "c" }, Whats(list));
        });

        // Job 15: the icon in a followup's refer box opens the task it follows.
        [Fact]
        public void TaskDetailsOfAFollowup() => OnUi(() =>
        {
            Account();
            string first = Add("call Bob", -1);
            // The follow-up of yesterday's task is the one expected in today's list.
            db.AddFollowupTaskWithTag(first);
            var (loop, list) = LogIn();
            RevisedTitleBar bar = Bar(list, db.GetFollowupTaskFor(first));
            // The left click opens the bar's contents box, where the icon is shown.
            Mouse(bar, MouseButtons.Left);
            PictureBox icon = Ctl<PictureBox>((Control)bar.Tag, "pictureBox1");
            Assert.True(icon.Visible);
            List<Data> shown = null;
            // The icon's protected OnClick is raised directly; the details form's accordion is
            // expected to hold only the task followed.
            Modal(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { EventArgs.Empty }),
                (w => w is ccToDoTaskDetailsForm.TaskDetailsForm, w => { shown = Field<RevisedAccordion>(w, "revisedAccordion1").GetListAccordionElements(); w.Close(); }));
            Assert.Equal(first, shown.Single().taskId);
        });

        // Jobs 11 and 16 without a subscription: reassign and the sync button end at "Subscription required";
        // only the sync button's dialog shows the upgrade link.
        [Fact]
        public void ReassignAndSyncUnpaidAskForASubscription() => OnUi(() =>
        {
            Account();
            string a = Add("a");
            var (loop, list) = LogIn();
            var said = new List<string>();
            (Func<Form, bool>, Action<Form>) dialog = (w => w is ccToDoMessageDialog.MessageDialog, w => { said.Add(w.Text + (((ccToDoMessageDialog.MessageDialog)w).llb.Visible ? " with link" : "")); Click(w, "btOk"); });
            RightClick(list, a);
            Modal(() => Pick("Reassign"), dialog);
            Modal(() => Click(list, "btSync"), dialog);
            // The sync button starts a sync that is still running after its dialog closes; waiting
            // for it keeps it out of the next test.
            WaitSync(list);
            Assert.Equal(new[] { "Subscription required", "Subscription required with link" }, said);
            Assert.Equal(me, db.GetTaskInfo(a).who);
            Assert.Equal(new[] { "a" }, Whats(list));
        });

        // Job 16 with a subscription (set by the test): a task added in a second database of the user and synced
        // (Sync.PerformSync) reaches the list with its sync button; both databases' heads equal the server's.
        [Fact]
        public void PaidSyncBringsATaskFromAnotherDatabase() => OnUi(() =>
        {
            Account(paid: true);
            var (loop, list) = LogIn();
            // A second database of the same user under another id stands for another device.
            ccToDoBL mine = loop.dradaVanInterface, other = new ccToDoBL(userId + "-phone", me);
            other.AddTaskWithTag(new Data { what = "from the phone", when = DateTime.Today, who = me, notes = "", tags = "" });

            bool done = false;
            // PerformSync syncs the database that the loop points to, so the loop is pointed at
            // the other database for that sync and back afterwards.
            loop.dradaVanInterface = other;
            new Sync().PerformSync(loop, () => done = true, Saved("UserId"), Saved("SyncToken"), false);
            Pump(() => done);
            loop.dradaVanInterface = mine;
            Click(list, "btSync");
            WaitSync(list);
            Assert.Equal(new[] { "from the phone" }, Whats(list));
            string head = Head(Saved("UserId"), Saved("SyncToken"));
            Assert.Equal(head, mine.GetLocalHead());
            Assert.Equal(head, other.GetLocalHead());

            // the ten-minute sync while the list shows tomorrow finds no new task: today's lists are compared
            Add("tomorrow", 1);
            Click(list, "btCalendarForm");
            Pick("Tomorrow");
            // Calls the private tick handler directly, instead of waiting for the timer's
            // interval.
            typeof(MainLoop).GetMethod("BackgroundTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(loop, new object[] { Field<System.Windows.Forms.Timer>(loop, "BackgroundTimer"), EventArgs.Empty });
            WaitSync(list);
            // "tomorrow" is not in today's list, so the sync counts no new task even though
            // tomorrow's list is shown.
            Assert.Equal(0, loop.NumNewTasks);
        });

        // Job 17: the tray's Logout ends the session at the server, clears it here and shows the login dialog.
        [Fact]
        public void LogoutBackToTheLoginDialog() => OnUi(() =>
        {
            Account();
            var (loop, list) = LogIn();
            string id = Saved("UserId"), token = Saved("SyncToken");
            Tray(loop, "Logout");
            Assert.True(list.IsDisposed);
            Assert.NotNull(Open<LoginForm>());
            // Logout leaves the saved values empty, not deleted.
            Assert.Equal(("", ""), (Saved("UserId"), Saved("SyncToken")));
            Assert.Equal("Login", Field<SysTrayNotification>(loop, "sysTrayNotification").notifyIcon.ContextMenu.MenuItems[0].Text);
            // The server now refuses the old token.
            Assert.Equal("Invalid Sync Token", Head(id, token));
            // and the dialog logs in again
            Type(Open<LoginForm>(), "tbPassword", password);
            Click(Open<LoginForm>(), "btLogin");
            Assert.NotNull(Open<ViewTaskForm>());
        });
    }
}
