/*
 * Runs the tray-resident task client's controller. It restores a saved session from the current
 * user's registry, builds the tray icon, and then shows either the login form or the task view,
 * while two Windows Forms timers drive periodic background syncs. The forms and the sync helper
 * call back through delegates wired here, so each user action (add, edit, mark done, reschedule,
 * reassign, delete) goes through the data proxy in dradaVanInterface and is then reflected into
 * the open view form. Login, logout and signup are HTTP requests whose XML replies are parsed with
 * XmlTextReader. Several property setters touch the tray icon, so sysTrayNotification must exist
 * before LoggedIn, NumTasks or NumNewTasks are assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using System.Globalization;
using System.Timers;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Media;
using System.Drawing;

/// <summary>
/// This is the controller class.
/// </summary>
namespace dradaVan
{
    class MainLoop
    {
        #region User control

        private enum ShowList { todo, done };
        /// <summary>
        /// The SelectedDate setter sets these categories relative to today.
        /// UpdateViewTaskFormAfterSync reads them so that a view showing "today" or "tomorrow"
        /// moves forward when the calendar day changes.
        /// </summary>
        private enum DateSelection { Today, Tomorrow, Future, Past};
        /// <summary>
        /// These are Win32 show-state values stored in WINDOWPLACEMENT.showCmd. ShowViewTaskDialog
        /// maps a saved minimized state to normal.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;

        /// <summary>
        /// These user32 calls read and restore the view form's placement. The placement includes
        /// the normal bounds even when the window is minimized or maximized.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd, [System.Runtime.InteropServices.In] ref WINDOWPLACEMENT lpwndpl);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);
     
        // User interface related variables
        SysTrayNotification sysTrayNotification = null;
        /// <summary>
        /// Each form field holds at most one live instance. The Show* methods reuse that instance
        /// and only build a new one when the field is null or the form is disposed.
        /// </summary>
        ccToDoViewTaskForm.ViewTaskForm viewTaskForm = null;
        ccToDoAddEditTaskForm.AddEditTaskForm addEditTaskForm = null;
        dradaVanLoginForm.LoginForm loginForm = null;
        dradaVanSignupForm.SignupForm signupForm = null;
        ccToDoMessageDialog.MessageDialog dialog = null;

        /// <summary>
        /// This is the proxy to the task store. It is null while logged out. GetTasks and
        /// GetTasksForTag return empty lists in that case, but the other task handlers call it
        /// without a null check.
        /// </summary>
        public ccToDoProxy.ccToDoBL dradaVanInterface = null;
        bool loggedIn = false;
        /// <summary>
        /// These fields back the NumTasks and NumNewTasks properties, whose setters update the tray
        /// tooltip and balloon.
        /// </summary>
        int numTasks = 0;
        int numNewTasks = 0;

        /// <summary>
        /// The periodic sync timer runs every 10 minutes once started.
        /// </summary>
        System.Windows.Forms.Timer BackgroundTimer;
        /// <summary>
        /// This short timer is used as a one-shot. After login or resume it fires once, stops
        /// itself, starts BackgroundTimer and syncs, so the first sync is not delayed by a full
        /// period.
        /// </summary>
        System.Windows.Forms.Timer NetworkTimer;
        /// <summary>
        /// This is a snapshot of today's to-do tasks taken just before a sync. BackgroundSyncAfter
        /// compares the post-sync list against it to count newly arrived tasks.
        /// </summary>
        List<ccToDoUtilityClass.Data> referenceList;

        /// <summary>
        /// These are in-memory session values. An empty string means "not loaded", and only in that
        /// case do the Persistant* getters fall back to the registry.
        /// </summary>
        string UserId = "";
        string PreviousUser = "";
        string SyncToken = "";
        /// <summary>
        /// m_isConnected is the sync-connection state reported by login or by the sync helper.
        /// m_publicComputer is the login option that disables local persistence.
        /// </summary>
        bool m_isConnected = false;
        bool m_publicComputer = false;

        /// <summary>
        /// This is the date currently shown in the view form. Assign it through SelectedDate so
        /// that m_dateSelection and the date label stay in step.
        /// </summary>
        DateTime selectedDate;
        DateSelection m_dateSelection = DateSelection.Today;

        string loggedInUser;
        /// <summary>
        /// This placement is shared by ShowViewTaskDialog (restore), viewTaskForm_FormClosing
        /// (capture) and viewTaskForm_FormClosed (save to settings).
        /// </summary>
        WINDOWPLACEMENT wp = new WINDOWPLACEMENT();

        /// <summary>
        /// The setter swaps the tray context menu to match the state. Setting true also writes
        /// LoggedInUser into the first logged-in menu item and starts BackgroundTimer, so
        /// LoggedInUser must be set before LoggedIn becomes true.
        /// </summary>
        public bool LoggedIn
        {
            get { return loggedIn; }
            set
            {
                loggedIn = value;
                
                if(!loggedIn)
                    sysTrayNotification.notifyIcon.ContextMenu = sysTrayNotification.menuLoggedOut;
                else
                {
                    sysTrayNotification.notifyIcon.ContextMenu = sysTrayNotification.menuLoggedIn;
                    sysTrayNotification.menuLoggedIn.MenuItems[0].Text = LoggedInUser;
                    BackgroundTimer.Start();
                }
            }
        }
        /// <summary>
        /// The setter also rewrites the tray tooltip with singular or plural wording. For example,
        /// 1 gives "You have 1 task remaining today" and 3 gives "You have 3 tasks remaining
        /// today".
        /// </summary>
        public int NumTasks
        {
            get { return this.numTasks; }
            set 
            { 
                numTasks = value;
                sysTrayNotification.notifyIcon.Text = "You have " + numTasks + ((numTasks == 1) ? " task" : " tasks") + " remaining today";
            }
        }
        /// <summary>
        /// A balloon is shown only for values of 1 or more, with singular or plural text. A value
        /// of 0 or less just updates the field. The timeout argument is 3600000 ms, one hour.
        /// </summary>
        public int NumNewTasks
        {
            get { return this.numNewTasks; }
            set
            {
                this.numNewTasks = value;
                if (value == 1)
                    sysTrayNotification.notifyIcon.ShowBalloonTip(3600000, "You have " + value + " new task", "New task", ToolTipIcon.Info);
                else if (value > 1)
                    sysTrayNotification.notifyIcon.ShowBalloonTip(3600000, "You have " + value + " new tasks", "New tasks", ToolTipIcon.Info);
            }
        }

        string preferedUserStorageLocation;
        /// <summary>
        /// This is a plain get/set wrapper with no validation. GetUserDatabasePath builds its own
        /// path and does not read it.
        /// </summary>
        public string UserDatabasePath
        {
            get { return preferedUserStorageLocation; }
            set { preferedUserStorageLocation = value; }
        }

        /// <summary>
        /// The setter forwards the new state to the view form only when one is open, so that the
        /// form's display follows connection changes.
        /// </summary>
        bool Connected
        {
            get { return m_isConnected; }
            set
            {
                m_isConnected = value;

                if( CheckIfViewTaskFormIsOpen() )
                    viewTaskForm.Connected = value;
            }
        }

        /// <summary>
        /// The getter returns the in-memory UserId when it is non-empty. Otherwise it reads the
        /// UserId value under HKCU\Software\dradaVan, giving "" when the key or the value is
        /// missing.
        /// </summary>
        private string PersistantUserId 
        {
            get 
            {
                if (UserId != "")
                    return UserId;

                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan");
                if (dradaVanKey != null)
                {
                    if (dradaVanKey.GetValue("UserId") != null)
                        return dradaVanKey.GetValue("UserId").ToString();
                    else
                        return "";
                }
                else
                    return "";
            }
            // If the key is missing, the setter creates it and then reopens it writable, because
            // the key returned by CreateSubKey is not kept.
            set
            {
                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);

                if (dradaVanKey == null)
                {
                    Registry.CurrentUser.CreateSubKey("Software\\dradaVan");
                    dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);
                }

                dradaVanKey.SetValue("UserId", value);
            }

        }

        /// <summary>
        /// This works like PersistantUserId but for the "PreviousUser" value, which is the last
        /// user name used to prefill the login form.
        /// </summary>
        private string PersistantPreviousUser
        {
            get
            {
                if (PreviousUser != "")
                    return PreviousUser;

                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan");
                if (dradaVanKey != null)
                {
                    if (dradaVanKey.GetValue("PreviousUser") != null)
                        return dradaVanKey.GetValue("PreviousUser").ToString();
                    else
                        return "";
                }
                else
                    return "";
            }
            set
            {
                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);

                if (dradaVanKey == null)
                {
                    Registry.CurrentUser.CreateSubKey("Software\\dradaVan");
                    dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);
                }

                dradaVanKey.SetValue("PreviousUser", value);
            }

        }

        /// <summary>
        /// Unlike the other persisted values, this has no in-memory shortcut and always reads the
        /// registry. The value is stored as bool.ToString text ("True"/"False") and read back with
        /// bool.Parse, which throws on any other text.
        /// </summary>
        private bool PersistantConnected
        {
            get
            {
                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan");
                if (dradaVanKey != null)
                {
                    if (dradaVanKey.GetValue("Connected") != null)
                        return bool.Parse(dradaVanKey.GetValue("Connected").ToString());
                    else
                        return false;
                }
                else
                    return false;

            }
            set
            {
                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);

                if (dradaVanKey == null)
                {
                    Registry.CurrentUser.CreateSubKey("Software\\dradaVan");
                    dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);
                }

                dradaVanKey.SetValue("Connected", value.ToString());
            }
        }

        /// <summary>
        /// This works like PersistantUserId but for the "SyncToken" value. The constructor treats a
        /// non-empty stored token as a saved session.
        /// </summary>
        private string PersistantSyncToken
        {
            get
            {
                if (SyncToken != "")
                    return SyncToken;

                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan");
                if (dradaVanKey != null)
                {
                    if (dradaVanKey.GetValue("SyncToken") != null)
                        return dradaVanKey.GetValue("SyncToken").ToString();
                    else
                        return "";
                }
                else
                    return "";
            }
            set
            {
                RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);

                if (dradaVanKey == null)
                {
                    Registry.CurrentUser.CreateSubKey("Software\\dradaVan");
                    dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan", true);
                }

                dradaVanKey.SetValue("SyncToken", value);
            }

        }

        private string LoggedInUser
        {
            get { return loggedInUser; }
            set
            {
                loggedInUser = value;
            }
        }

        /// <summary>
        /// The setter classifies the new date against DateTime.Today using exact equality. Values
        /// therefore need to be midnight dates for the Today and Tomorrow branches to match; any
        /// other earlier value counts as Past.
        /// </summary>
        private DateTime SelectedDate
        {
            get { return selectedDate; }
            set 
            {
                selectedDate = value;

                if (selectedDate == DateTime.Today)
                    m_dateSelection = DateSelection.Today;
                else if (selectedDate == DateTime.Today.AddDays(1))
                    m_dateSelection = DateSelection.Tomorrow;
                else if (selectedDate > DateTime.Today.AddDays(1))
                    m_dateSelection = DateSelection.Future;
                else
                    m_dateSelection = DateSelection.Past;

                // The date label is updated only when a view form object exists. The constructor
                // sets the date before any form exists, so at that point only the classification
                // runs.
                if (viewTaskForm != null)
                {
                    if (selectedDate == DateTime.Today)
                        viewTaskForm.lblDate.Text = "Today".ToUpper();
                    else if (selectedDate == DateTime.Today.AddDays(1))
                        viewTaskForm.lblDate.Text = "Tomorrow".ToUpper();
                    else
                    {
                        // The label is built as day, abbreviated month and year. For example, day
                        // 7 with month name "March" gives "7 " + "M" + "ar" + " " + year,
                        // upper-cased to "7 MAR" followed by the year.
                        string day = selectedDate.Date.Day.ToString();
                        string month = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(selectedDate.Month);
                        string year = selectedDate.Year.ToString();
                        // Math.Min(2, month.Length - 1) keeps Substring in range for short month
                        // names. For "May" it takes "ay", giving "May".
                        string completeDate = day + " " + month.Substring(0, 1).ToUpper() + month.Substring(1, Math.Min(2, month.Length - 1)) + " " + year;
                        viewTaskForm.lblDate.Text = (completeDate).ToUpper();
                    }
                }
            }
        }

        bool hasBeenSynced;
        /// <summary>
        /// This flag is public and can be set from outside. UpdateViewTaskFormAfterSync reads it to
        /// choose between a full date-aware reload and a tag-filtered refresh.
        /// </summary>
        public bool SyncHasBeenPerformed
        {
            get
            {
                return hasBeenSynced;
            }
            set { hasBeenSynced = value; }
        }

        /// <summary>
        /// The flag is set on every login attempt. When true, the session is never written to the
        /// registry, and the local data folder is deleted on logout and on application exit.
        /// </summary>
        private bool PublicComputer
        {
            get { return m_publicComputer; }
            set { m_publicComputer = value; }
        }
        #endregion

        //--------------------------------------------------------------------------------------------------------------------
        public MainLoop()
        {
            // The interval of 600000 ms is 10 minutes between automatic syncs.
            this.BackgroundTimer = new System.Windows.Forms.Timer();
            BackgroundTimer.Interval = 600000;
            BackgroundTimer.Tick += new EventHandler(BackgroundTimer_Tick);

            // This one is for when the network comes back on then we try to connect immediately
            // otherwise the next time we check would be 10 minutes away
            NetworkTimer = new System.Windows.Forms.Timer();
            // Both timers share one Tick handler, which tells them apart by sender.
            NetworkTimer.Interval = 30000;
            NetworkTimer.Tick += new EventHandler(BackgroundTimer_Tick);

            // SystemEvents.PowerModeChanged is a static event. The handler reacts to resume from
            // sleep by switching to the short network timer.
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            Application.ApplicationExit += new EventHandler(OnApplicationExit);
            //-------------------------------------------------------------------

            if (LoggedIn)
                BackgroundTimer.Start();
           
            // PreviousUser is restored first so that the login form can be prefilled even when no
            // session is saved.
            PreviousUser = PersistantPreviousUser;
            // A session is restored only when the registry key holds a non-empty SyncToken value.
            // In every other case LoggedInUser is "" and the user must log in.
            RegistryKey dradaVanKey = Registry.CurrentUser.OpenSubKey("Software\\dradaVan");
                  
            if (dradaVanKey != null)
            {
                if (dradaVanKey.GetValue("SyncToken") != null)
                {
                    if (dradaVanKey.GetValue("SyncToken").ToString() != "")
                    {
                        SyncToken = PersistantSyncToken;
                        UserId = PersistantUserId;
                        // The saved previous user name doubles as the logged-in user name for a
                        // restored session.
                        LoggedInUser = PreviousUser;
                    }
                    else
                        LoggedInUser = "";
                }
                else
                {
                    // CreateSubKey opens the key if it already exists, so this is harmless when
                    // the key is present but has no SyncToken value.
                    Registry.CurrentUser.CreateSubKey("Software\\dradaVan");
                    LoggedInUser = "";
                }
            }
            else
            {
                Registry.CurrentUser.CreateSubKey("Software\\dradaVan");
                LoggedInUser = "";
            }

            // SelectedDate is set while no view form exists, so only the Today classification is
            // recorded.
            SelectedDate = DateTime.Today;
            // The tray must be built before LoggedIn is set to true, because that setter changes
            // the tray menu.
            InitializeSysTray();
            if (LoggedInUser != "")
            {
                // Setting LoggedIn here also starts BackgroundTimer. The proxy is created right
                // after, and before PerformBackgroundSync uses it.
                LoggedIn = true;
                dradaVanInterface = new ccToDoProxy.ccToDoBL(UserId, LoggedInUser);
            }

            // On startup the user either sees the login form or an immediate sync runs for the
            // restored session.
            if (!LoggedIn)
                ShowLoginOrViewTaskDialog();
            else
                PerformBackgroundSync();
        }

        #region MainLoop functions
        /// <summary>
        /// A BackgroundTimer tick simply syncs. A NetworkTimer tick stops that timer so it acts
        /// once, hands over to the 10-minute timer, and then syncs at once.
        /// </summary>
        void BackgroundTimer_Tick(object sender, EventArgs e)
        {
            if (sender == BackgroundTimer)
                PerformBackgroundSync();
            else if(sender == NetworkTimer)
            {
                NetworkTimer.Stop();
                BackgroundTimer.Start();

                PerformBackgroundSync();
            }
        }

        /// <summary>
        /// The tray only knows these delegates. Each tray menu action routes back into this
        /// controller through them.
        /// </summary>
        void InitializeSysTray() 
        {
            // Initialize systray
            sysTrayNotification = new SysTrayNotification(LoggedInUser);
            sysTrayNotification.Visible = true;

            //Hook up event handlers
            sysTrayNotification.ShowLoginOrViewTaskDelegate = new SysTrayNotification.OnSysTrayNotify(this.ShowLoginOrViewTaskDialog);
            sysTrayNotification.AddTaskDelegate = new SysTrayNotification.OnSysTrayNotify(this.ShowAddTaskDialog);
            sysTrayNotification.ViewTaskDelegate = new SysTrayNotification.OnSysTrayNotify(this.ShowViewTaskDialog);
            sysTrayNotification.LogoutDelegate = new SysTrayNotification.OnSysTrayNotify(this.Logout);
            sysTrayNotification.ExitApplicationDelegate = new SysTrayNotification.OnSysTrayNotify(this.ExitApplication);
            sysTrayNotification.SetSysTrayMenuDelegate = new SysTrayNotification.OnSysTrayNotify(this.SetSysTrayMenu);
        }

        /// <summary>
        /// The tray's main action opens the login form when logged out, and otherwise opens or
        /// activates the task view.
        /// </summary>
        void ShowLoginOrViewTaskDialog() 
        {
            if (!LoggedIn)
                ShowLoginDialog();
            else
            {
                ShowViewTaskDialog();
            }
        }

        /// <summary>
        /// Nothing happens while logged out. Otherwise today's to-do list is snapshotted first, so
        /// that BackgroundSyncAfter can count new tasks once the sync completes.
        /// </summary>
        void PerformBackgroundSync() 
        {
            if (LoggedIn)
            {
                //make backup before syncing
                referenceList = GetTasks(DateTime.Today, false);

                Sync syncer = new Sync();
                syncer.ChangeConnectedDelegate = new Sync.OnChangeConnected(ChangeConnected);

                if (CheckIfViewTaskFormIsOpen())
                    viewTaskForm.StartAnimation();

                // The last argument, false, marks this as an automatic sync. PerformManualSync
                // passes true and also supplies a message-dialog callback.
                syncer.PerformSync(this, new DoSync(BackgroundSyncAfter), UserId, SyncToken, false);
            }
        }

        /// <summary>
        /// This refreshes the open view form after a manual sync. If the user was on "today" or
        /// "tomorrow" and the calendar day has rolled since then, SelectedDate moves forward first.
        /// For example, viewing Today on a Monday and syncing after midnight moves the view to
        /// Tuesday. Otherwise the current date is reloaded with the form's done/to-do choice and
        /// tag filter.
        /// </summary>
        void UpdateViewTaskFormAfterSync()
        {
                if (CheckIfViewTaskFormIsOpen() && SyncHasBeenPerformed)
                {
                    if ((m_dateSelection == DateSelection.Today) && (DateTime.Today != SelectedDate))
                    {
                        SelectedDate = DateTime.Today;
                        viewTaskForm.SyncData(GetTasksForTag(DateTime.Today, viewTaskForm.ShowDoneList, viewTaskForm.CurrentTagFilter));
                    }
                    else if ((m_dateSelection == DateSelection.Tomorrow) && (DateTime.Today.AddDays(1) != SelectedDate))
                    {
                        SelectedDate = DateTime.Today.AddDays(1);
                        viewTaskForm.SyncData(GetTasksForTag(SelectedDate, viewTaskForm.ShowDoneList, viewTaskForm.CurrentTagFilter));
                    }
                    else
                    {
                        if (SelectedDate == DateTime.Today)
                            viewTaskForm.SyncData(GetTasksForTag(DateTime.Today, viewTaskForm.ShowDoneList, viewTaskForm.CurrentTagFilter));
                        else if (SelectedDate == DateTime.Today.AddDays(1))
                            viewTaskForm.SyncData(GetTasksForTag(DateTime.Today.AddDays(1), viewTaskForm.ShowDoneList, viewTaskForm.CurrentTagFilter));
                        else
                            viewTaskForm.SyncData(GetTasksForTag(SelectedDate, viewTaskForm.ShowDoneList, viewTaskForm.CurrentTagFilter));
                    }
                }
                else if (CheckIfViewTaskFormIsOpen())
                    viewTaskForm.ChangeViewWithTagFilter(GetTasksForTag(selectedDate, viewTaskForm.ShowDoneList, viewTaskForm.CurrentTagFilter));
        }

        //delegate
        public void BackgroundSyncAfter()
        {
            if (CheckIfViewTaskFormIsOpen())
                viewTaskForm.StopAnimation();
            
            // Besides returning the list, GetTasks also refreshes NumTasks, because the date is
            // today and done is false.
            List<ccToDoUtilityClass.Data> newList = GetTasks(DateTime.Today, false);

            // Compare newList with referenceList and calculate difference, then set NumNewTask accordingly.
            int numNewTasks = 0;
            foreach (ccToDoUtilityClass.Data after in newList)
            {
                bool found = false;
                foreach (ccToDoUtilityClass.Data before in referenceList)
                {
                    if (after.taskId == before.taskId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    numNewTasks++;
            }
            if (numNewTasks > 0)
                NumNewTasks = numNewTasks;

        }

        // This function shows the Add Task Dialog, with services on/off according to log on/off
        void ShowAddTaskDialog()
        {
            // A new add form is created only while logged in and when no live instance exists.
            // Otherwise the existing instance is shown again.
            if( LoggedIn && (addEditTaskForm == null || addEditTaskForm.IsDisposed) )
            {
                addEditTaskForm = new ccToDoAddEditTaskForm.AddEditTaskForm(LoggedInUser, Connected);

                addEditTaskForm.Submit += this.GetNewTaskData;
                addEditTaskForm.OnCancel += this.CancelAddEditTask;
            }
            addEditTaskForm.StartPosition = FormStartPosition.CenterScreen;
               
            // With the view form open, the add form is modal and is disposed afterwards, so the
            // next call builds a fresh one. Without the view form it is modeless and gets its own
            // taskbar entry.
            if (CheckIfViewTaskFormIsOpen())
            {
                viewTaskForm.Activate();
                addEditTaskForm.ShowInTaskbar = false;
                addEditTaskForm.ShowIcon = false;
                addEditTaskForm.ShowDialog();
                addEditTaskForm.Dispose();
            }
            else
            {
                addEditTaskForm.ShowInTaskbar = true;
                addEditTaskForm.ShowIcon = true;
                addEditTaskForm.Show();
             }
        }

        //delegate
        // This function reads the new task data from the addEditTaskForm
        // and inserts it into the database
        void GetNewTaskData(object sender, EventArgs args)
        {
            // This Submit handler copies the form's fields into a new task. A Who of "me",
            // compared without regard to case or surrounding spaces, becomes the logged-in user.
            ccToDoAddEditTaskForm.AddEditTaskForm theform = (ccToDoAddEditTaskForm.AddEditTaskForm)sender;
            ccToDoUtilityClass.Data newData = new ccToDoUtilityClass.Data();
            newData.what = theform.What;
            newData.when = theform.When;
            newData.notes = theform.Notes;
            newData.done = false;
            newData.tags = theform.Tags;
            newData.who = ((theform.Who.ToLower().Trim() == "me") ? LoggedInUser : theform.Who);
            // The form is closed before the store is touched, so a failed insert is reported only
            // through the message box below.
            theform.Close();

            try
            {

                // With no view form open, the task is inserted directly, using the tagged variant
                // when the tags string is non-empty. Otherwise AddTask inserts it and also places
                // it in the visible list, respecting the current tag filter.
                if (!CheckIfViewTaskFormIsOpen())
                    newData.taskId = ((newData.tags != "") ? dradaVanInterface.AddTaskWithTag(newData) : dradaVanInterface.AddTask(newData));
                else
                {
                    viewTaskForm.Activate();
                    AddTask(newData, false, (CheckIfViewTaskFormIsOpen()) ? viewTaskForm.CurrentTagFilter : "");
                }

                // The task count is recounted after the insert so that the tray tooltip reflects
                // the new task.
                List<ccToDoUtilityClass.Data> tasks = GetTasks(DateTime.Today, false);
                NumTasks = tasks.Count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to add task", MessageBoxButtons.OK);
            }
        }

        //delegate
        // This function just cancels the addedit dialog
        void CancelAddEditTask(object sender, EventArgs args)
        {
            // This closes and disposes the add/edit form, so the next ShowAddTaskDialog builds a
            // new instance.
            addEditTaskForm.Close();
            addEditTaskForm.Dispose();
        }

        // This function sends a logout request to server ( if we were logged in ). If the logout
        // was a success, the user data is reset and the login dialog is shown. If it wasn't a success
        // then an error balloon will be presented and we will remain logged in.
        void Logout()
        {
            // Logout succeeds only when the reply has a "result" element whose first attribute is
            // "status" and parses as true. Any other reply, or any exception, leaves the session
            // intact and shows an error balloon.
            string logoutRequest = "http://sync.taskservice.example/logout.php?userid=" + UserId + "&token=" + Uri.EscapeDataString(SyncToken);
            bool logoutSuccess = false;
            try
            {
                XmlTextReader reader = new XmlTextReader(logoutRequest);
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.DtdProcessing = DtdProcessing.Ignore;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name.ToLower() == "result")
                        {
                            // On an element, MoveToNextAttribute moves to its first attribute, so
                            // the "status" attribute must come first on the result element.
                            reader.MoveToNextAttribute();
                            if (reader.Name.ToLower() == "status")
                                logoutSuccess = bool.Parse(reader.Value);
                        }
                    }
                }
                reader.Close();

                if (logoutSuccess)
                {
                    // LoggedIn is cleared first, which swaps the tray to the logged-out menu. The
                    // session is then wiped both in memory and in the registry. PreviousUser is
                    // kept, so the login form can still be prefilled, unless this is a public
                    // computer.
                    LoggedIn = false;
                    this.LoggedInUser = null;

                    this.SyncToken = "";
                    this.Connected = false;

                    this.PersistantConnected = false;
                    this.PersistantSyncToken = "";

                    this.UserId = "";
                    this.PersistantUserId = "";

                    this.SetSysTrayMenu();
                    if (viewTaskForm != null)
                        viewTaskForm.Close();

                    if (this.PublicComputer)
                        DestroyPersistantUserData();

                    // Both timers are stopped so that no sync runs with the now-empty user id and
                    // token.
                    BackgroundTimer.Stop();
                    NetworkTimer.Stop();

                    // destroy interface to database
                    this.dradaVanInterface = null;

                    // clear off tray text.
                    if (sysTrayNotification != null)
                    {
                        if (sysTrayNotification.notifyIcon != null)
                            sysTrayNotification.notifyIcon.Text = "";
                    }

                    ShowLoginDialog();
                }
                else
                    sysTrayNotification.notifyIcon.ShowBalloonTip(5000, "Cannot logout right now - try again later.", "Logout error", ToolTipIcon.Error);
            }
            catch(Exception ex)
            {
                sysTrayNotification.notifyIcon.ShowBalloonTip(5000, "Cannot logout right now - try again later.", "Logout error", ToolTipIcon.Error);
            }
        }

        void ExitApplication()
        {
            Application.Exit();
        }

        /// <summary>
        /// This sets the tray context menu to the logged-in or logged-out variant to match
        /// LoggedIn.
        /// </summary>
        void SetSysTrayMenu() 
        {
            if (LoggedIn)
                sysTrayNotification.notifyIcon.ContextMenu = sysTrayNotification.menuLoggedIn;
            else
                sysTrayNotification.notifyIcon.ContextMenu = sysTrayNotification.menuLoggedOut;
        }

        /// <summary>
        /// The login form is created only while logged out and when no live instance exists,
        /// prefilled with PreviousUser. It is shown modeless and centred on screen.
        /// </summary>
        void ShowLoginDialog() 
        {
            if (!LoggedIn && (loginForm == null || loginForm.IsDisposed))
            {
                loginForm = new dradaVanLoginForm.LoginForm(PreviousUser);
                loginForm.LoginDelegate = new dradaVanLoginForm.LoginForm.OnLogin(ValidateUserLogin);
                loginForm.CancelDelegate = new dradaVanLoginForm.LoginForm.OnCancel(CancelUserLogin);
                loginForm.LinkClickedDelegate = new dradaVanLoginForm.LoginForm.OnLinkClicked(ShowSignupDialog);
                loginForm.ForgotPasswordLinkClickedDelegate = new dradaVanLoginForm.LoginForm.OnLinkClicked(ForgotPasswordClicked);
            }

            loginForm.StartPosition = FormStartPosition.CenterScreen;
            loginForm.Show();
        }

        /// <summary>
        /// This is the login form's callback. The reply is read in one pass. Element nodes record
        /// their lower-cased name so that a following text node knows whether it holds the sync
        /// token or an email address. On the "result" element, attributes are expected in the order
        /// status, userid, connected, and userid and connected are read only when status is true.
        /// </summary>
        void ValidateUserLogin(object sender, string username, string password, bool publicComputer) 
        {
            PublicComputer = publicComputer;

            string validateLoginRequest = "http://sync.taskservice.example/login.php?email=" + Uri.EscapeDataString(username ?? "") + "&password=" + Uri.EscapeDataString(password ?? "");

            bool loginSuccess = false;
            bool connectionSuccess = false;
            string userId = "";
            string syncToken = "";
            List<string> emailAdresses = new List<string>();

            string currentParsedTag = "";

            XmlTextReader reader = new XmlTextReader(validateLoginRequest);
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            reader.DtdProcessing = DtdProcessing.Ignore;

            try
            {
               
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                //Read the elements from the xml
                                currentParsedTag = reader.Name.ToLower();

                                if (reader.Name.ToLower() == "result")
                                {
                                    reader.MoveToNextAttribute();
                                    if (reader.Name.ToLower() == "status")
                                    {
                                        loginSuccess = bool.Parse(reader.Value);
                                        reader.MoveToNextAttribute();
                                        if (loginSuccess && reader.Name.ToLower() == "userid")
                                        {
                                            // Read userid 
                                            userId = reader.Value;
                                            reader.MoveToNextAttribute();

                                            if (reader.Name.ToLower() == "connected")
                                                connectionSuccess = bool.Parse(reader.Value);
                                        }
                                    }
                                }

                                break;
                            }
                        case XmlNodeType.Text:
                            {
                                // On failure the server's text in the synctoken element serves as
                                // the error message shown further down.
                                if (currentParsedTag == "synctoken")
                                    syncToken = reader.Value;

                                // Every email element's text is collected, and the list is stored
                                // locally after a successful login.
                                if (currentParsedTag == "email")
                                    emailAdresses.Add(reader.Value);
                            }
                            break;
                    }
                }
                reader.Close();
                
                // succesful login
                if (loginSuccess)
                {
                    // LoggedInUser is assigned before LoggedIn becomes true, because that setter
                    // copies it into the tray menu and starts the sync timer.
                    UserId = userId;
                    LoggedInUser = username;
                    PreviousUser = username;
                    this.LoggedIn = true;
                    SyncToken = syncToken;

                    // set connected
                    this.Connected = connectionSuccess;

                    // The full database is downloaded only when the login reports a connection and
                    // no local file exists yet for this user id.
                    if (Connected)
                    {
                        // Check if there is a locally saved database. otherwise, download from server
                        if (!System.IO.File.Exists(GetUserDatabasePath(userId)))
                            DownloadBinaryDatabase(UserId, SyncToken);                        
                    }

                    // The proxy is created only if none exists, so an earlier instance is kept.
                    if( dradaVanInterface == null )
                        dradaVanInterface = new ccToDoProxy.ccToDoBL(UserId, LoggedInUser);
                    
                    // On a private computer the new session is mirrored into the registry, so that
                    // the constructor can restore it at the next start.
                    if (!PublicComputer)
                    {
                        PersistantSyncToken = syncToken;
                        PersistantUserId = userId;
                        PersistantPreviousUser = username;
                        PersistantConnected = connectionSuccess;
                    }

                    // Store all email adresses locally
                    this.dradaVanInterface.AddUserEmail(emailAdresses);

                    // Show view task dialog
                    ShowViewTaskDialog();
                    // The login form is closed only after the view form is up, and the network
                    // timer is then started. The first sync therefore happens within about 30
                    // seconds, followed by 10-minute syncs.
                    loginForm.Close();

                    NetworkTimer.Start();
                }
                else
                { 
                    // Failed login
                    LoggedIn = false;

                    // This one known server message is replaced with friendlier wording. Any other
                    // failure text is shown as sent.
                    if (syncToken == "Login failed. Reason: Email or password is unrecognized")
                        MessageBox.Show(loginForm, "The email address or password is incorrect", "Login Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show(loginForm, syncToken, "Login Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Every exception, whether from the network, XML parsing or bool.Parse, ends here
                // with the same connection message.
                MessageBox.Show("Could not connect to the server. Please try again later", "Connection error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This closes the login form without changing any session state.
        /// </summary>
        private void CancelUserLogin(object sender)
        {
            loginForm.Close();
        }

        /// <summary>
        /// The signup form opens modally at the login form's position while the login form is
        /// hidden. Signup success and cancel both bring the login form back.
        /// </summary>
        void ShowSignupDialog(object sender)
        {
            signupForm = new dradaVanSignupForm.SignupForm();
            signupForm.SignupDelegate = new dradaVanSignupForm.SignupForm.OnSignup(RegisterNewUser);
            signupForm.CancelDelegate = new dradaVanSignupForm.SignupForm.OnCancel(CancelUserSignup);
            signupForm.StartPosition = FormStartPosition.Manual;
            signupForm.Location = loginForm.Location;
            loginForm.Hide();
            signupForm.ShowDialog();
        }

        /// <summary>
        /// This opens the password reset page through the shell. A failure to launch is reported as
        /// a connectivity problem.
        /// </summary>
        void ForgotPasswordClicked(object sender)
        {
            try
            {
                Process.Start("http://app.taskservice.example/password_forgotten.php");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to open URL. Please check that you have a valid internet connection.", "Error");
            }
        }

        /// <summary>
        /// This is the signup form's callback. It sends name, email, country and a city list
        /// derived from the local time zone, then reads the XML reply. Success requires the result
        /// element's first attribute to be status with the text "true", compared without regard to
        /// case. The reason shown on failure is the last text node seen, or a connection message if
        /// the request threw.
        /// </summary>
        void RegisterNewUser(object sender, string name, string email)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            CultureInfo ci = CultureInfo.CurrentCulture;
            RegionInfo ri = new RegionInfo(ci.LCID);
            
            bool success = false;
            string reason = "";
            string username = name;
            string mailaddress = email;
            string location = "unknown";
            string country = "";
            string source = "windows";
            string cities = "";

            // Remove stuff like ', ()[] and "
            string rgx = @"(\[.*\])|("".*"")|('.*')|(\(.*\)|,)";
            cities = TimeZoneInfo.Local.DisplayName;
            cities = Regex.Replace(cities, rgx, "");
            cities = cities.Trim().Replace(" ", "-");
            
            // The country is the region's English name taken from the current culture's LCID.
            country = ri.EnglishName;

            // Request server to register new user            

            string requestUrl = "http://register.taskservice.example/?name="
                                      + Uri.EscapeDataString(username ?? "")
                                      + "&email="
                                      + Uri.EscapeDataString(mailaddress ?? "")
                                      + "&location="
                                      + location
                                      + "&country="
                                      + country
                                      + "&cities="
                                      + cities
                                      + "&source="
                                      + source;
                                      
       

            try
            {
                XmlTextReader reader = new XmlTextReader(requestUrl);
                reader.WhitespaceHandling = WhitespaceHandling.Significant;
                reader.DtdProcessing = DtdProcessing.Ignore;
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                //Read the elements from the xml
                                if (reader.Name.ToLower() == "result")
                                {
                                    reader.MoveToNextAttribute();
                                    if (reader.Name.ToLower() == "status")
                                        success = reader.Value.ToLower() == "true";
                                }

                                break;
                            }
                        case XmlNodeType.Text:
                            {
                                reason = reader.Value;
                            }

                            break;
                    }
                }
                reader.Close();
            }
            catch (Exception)
            {
                reason = "Could not connect to the server. Please try again later";
            }
            
            // On success the login form is prefilled with the registered email, so that the user
            // only needs the password from the mail.
            if (success)
                loginForm.Username = mailaddress;

            if (success)
            {
                // The information box has only an OK button, so on success the login form is shown
                // again and the signup form is closed.
                if (MessageBox.Show("An email with login details has been sent to: \n" + email.ToString() + "\n\nClick Ok to return to Login", "Signup successful", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    loginForm.Show();
                    signupForm.Close();
                }
            }
            else
            {
                MessageBox.Show(reason, "Signup failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The login form reappears where the signup form was, mirroring how ShowSignupDialog
        /// placed the signup form.
        /// </summary>
        void CancelUserSignup(object sender)
        {
            loginForm.Location = signupForm.Location;
            loginForm.Show();
            signupForm.Close();
        }

        // Shows the viewtask dialog if logged in
        void ShowViewTaskDialog() 
        {
            // A new view form is built only while logged in and when no live instance exists. All
            // of its actions are wired back to this controller, and its last saved placement is
            // restored before it is shown.
            if( LoggedIn && (viewTaskForm == null || viewTaskForm.IsDisposed) )
            {
                viewTaskForm = new ccToDoViewTaskForm.ViewTaskForm(LoggedInUser, Connected);

                viewTaskForm.NewTaskDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnNewTask(this.AddTask);
                viewTaskForm.UpdateReferDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnUpdateRefer(this.UpdateRefer);
                viewTaskForm.SynchronizeDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnSynchronize(this.PerformManualSync);
                viewTaskForm.NewDateDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnShowTasksNewDate(this.ShowTasksNewDate);
                viewTaskForm.ChangeViewDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnChangeView(this.ChangeView);
                viewTaskForm.SetTaskNotDoneDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnSetTaskNotDone(this.SetTaskNotDone);
                viewTaskForm.SetTaskDoneDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnSetTaskDone(this.SetTaskDone);
                viewTaskForm.EditTaskDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnEditTask(this.EditTask);
                viewTaskForm.DeleteTaskDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnDelete(this.DeleteTask);
                viewTaskForm.RescheduleDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnReschedule(this.RescheduleTask);
                viewTaskForm.ReassignDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnReassign(this.ReassignTask);
                viewTaskForm.GetTaskInfoDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnGetTaskInfo(this.GetTaskInfo);
                viewTaskForm.GetTasksForTagDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnGetTasksForTag(this.GetTasksForTag);
                viewTaskForm.GetFollowupTaskForDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnGetFollowupTaskFor(this.GetFollowupTask);
                viewTaskForm.GetSelectedDateDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnGetSelectedDate(this.GetSelectedDate);
                viewTaskForm.AddFollowupTaskForDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnAddFollowupTaskFor(this.AddFollowupTaskFor);
                viewTaskForm.GetReferTaskDataDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnGetReferTaskData(this.GetTaskInfo);
                viewTaskForm.GetTagsForDateDelegate = new ccToDoViewTaskForm.ViewTaskForm.OnGetTagsForDate(this.GetTagsForDate);
                
                viewTaskForm.FormClosing += new FormClosingEventHandler(viewTaskForm_FormClosing);
                viewTaskForm.FormClosed += new FormClosedEventHandler(viewTaskForm_FormClosed);
                
                // The placement is rebuilt from application settings written by
                // viewTaskForm_FormClosed. The normal rectangle is position plus size.
                wp.minPosition.X = Properties.Settings.Default.MinimizedPos.X;
                wp.minPosition.Y = Properties.Settings.Default.MinimizedPos.Y;
                
                wp.maxPosition.X = Properties.Settings.Default.MaximizedPos.X;
                wp.maxPosition.Y = Properties.Settings.Default.MaximizedPos.Y;

                wp.normalPosition.Left = Properties.Settings.Default.NormalPos.X;
                wp.normalPosition.Top = Properties.Settings.Default.NormalPos.Y;
                wp.normalPosition.Right = Properties.Settings.Default.NormalPos.X + Properties.Settings.Default.NormalSize.Width;
                wp.normalPosition.Bottom = Properties.Settings.Default.NormalPos.Y + Properties.Settings.Default.NormalSize.Height;
               
                wp.showCmd = (Properties.Settings.Default.ShowCmd);
                // Win32 requires the length field of WINDOWPLACEMENT to hold the structure size.
                wp.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
                wp.flags = 0;

                // A saved minimized state is reopened as normal, so the form never appears
                // minimized on open.
                wp.showCmd = (wp.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : wp.showCmd);

                // The placement is applied only when a positive saved width exists. A zero width,
                // such as unset default settings, leaves Windows' default placement.
                if ((wp.normalPosition.Right - wp.normalPosition.Left) > 0)
                    SetWindowPlacement(viewTaskForm.Handle, ref wp);
            }

             // If the form is already open it is just brought forward and un-minimized. Otherwise
             // the view is reset to today and loaded with the form's to-do or done choice before
             // showing.
             if (CheckIfViewTaskFormIsOpen())
             {
                viewTaskForm.Activate();
                viewTaskForm.WindowState = FormWindowState.Normal;
             }
             else
             {
                SelectedDate = DateTime.Today;
                viewTaskForm.ChangeView(GetTasks(SelectedDate, viewTaskForm.ShowDoneList));
                viewTaskForm.Show();
             }
        }

        /// <summary>
        /// This writes the placement captured in FormClosing to user settings. Any failure while
        /// saving is ignored, so closing the form never raises an error here.
        /// </summary>
        void viewTaskForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Properties.Settings.Default.MinimizedPos = new Point(wp.minPosition.X, wp.minPosition.Y);
                Properties.Settings.Default.MaximizedPos = new Point(wp.maxPosition.X, wp.maxPosition.Y);
                Properties.Settings.Default.NormalPos = new Point(wp.normalPosition.Left, wp.normalPosition.Top);
                Properties.Settings.Default.NormalSize = new Size(wp.normalPosition.Right - wp.normalPosition.Left, wp.normalPosition.Bottom - wp.normalPosition.Top);
                Properties.Settings.Default.ShowCmd = wp.showCmd;
                Properties.Settings.Default.Save();
            }
            catch { }
        }

        // Remember position of window.
        void viewTaskForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The placement is captured while the window handle still exists. FormClosed then
            // persists it.
            ccToDoViewTaskForm.ViewTaskForm form = (ccToDoViewTaskForm.ViewTaskForm)sender;
            GetWindowPlacement(form.Handle, out wp);        
        }

        #region ViewTaskForm delegates
        // This function ends up with creating a dradaVanUtilityClass.Data from user input data, sends it to be stored in the database.
        // The created data is then updated with the taskid from database.
        string AddTask(ccToDoUtilityClass.Data data, bool followup, string tagFilter) 
        {
            try
            {
                // Insert new task into database
                if (data.who.ToLower().Trim() == "me")
                    data.who = LoggedInUser;
                
                data.taskId = ((data.tags != null) ? dradaVanInterface.AddTaskWithTag(data) : dradaVanInterface.AddTask(data));

                // Add the new task to the viewTaskForm.
                if (!followup && data.who == LoggedInUser)
                {
                    // The task is re-read from the store, so the view shows the stored form of the
                    // task rather than the caller's copy.
                    ccToDoUtilityClass.Data tempData = GetTaskInfo(data.taskId);
                    if (tagFilter == "")
                        viewTaskForm.AddTask(tempData);
                    else if (tempData.tags != null && tempData.tags != "")
                    {
                        if (TaskContainsTagFilter(tempData.taskId, tagFilter))
                            viewTaskForm.AddTask(tempData);
                    }
                }

                List<ccToDoUtilityClass.Data> tasks = GetTasks(DateTime.Today, false);
                NumTasks = tasks.Count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to add task", MessageBoxButtons.OK);
            }
            return data.taskId;
        }

        // Update the refer task.
        void UpdateRefer(ccToDoUtilityClass.Data data, string tid) 
        {
            try
            {
                dradaVanInterface.UpdateRefer(data, tid);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to update refer", MessageBoxButtons.OK);
            }
            viewTaskForm.EditTask(data);
        }

 

        // Perform syncing on behalf of user
        void PerformManualSync()
        {
            //make backup before syncing
            referenceList = GetTasks(DateTime.Today, false);            

            Sync syncer = new Sync();
            syncer.ChangeConnectedDelegate = new Sync.OnChangeConnected(ChangeConnected);
            syncer.ShowMessageDialogDelegate = new Sync.OnShowMessageDialog(ShowMessageDialog);
            viewTaskForm.StartAnimation();
            syncer.PerformSync(this, new DoSync(ManualSyncAfter), UserId, SyncToken, true);
        }

        // Sets connected to true/false
        // If the user is not in public computer mode, the connected is stored in registry
        void ChangeConnected(object sender, bool isConnected)
        {
            this.Connected = isConnected;
            if (!PublicComputer)
                PersistantConnected = isConnected;
        }

        /// <summary>
        /// At most one subscription dialog is shown at a time. It is centred on the view form when
        /// that is open, for example a view at X=100 that is 800 wide with a dialog 300 wide gives
        /// X = 100 + (800 − 300)/2 = 350.
        /// </summary>
        void ShowMessageDialog(object sender)
        {
            bool alreadyOpen = false;
            foreach (Form form in Application.OpenForms)
            {
                if (form is ccToDoMessageDialog.MessageDialog)
                {
                    alreadyOpen = true;
                    break;
                }
            }

            if (!alreadyOpen)
            {
                dialog = new ccToDoMessageDialog.MessageDialog();
                dialog.StartPosition = FormStartPosition.Manual;                
                if (CheckIfViewTaskFormIsOpen())
                    dialog.Location = new System.Drawing.Point(viewTaskForm.Location.X + ((viewTaskForm.Width - dialog.Width) / 2), viewTaskForm.Location.Y + ((viewTaskForm.Height - dialog.Height) / 2));
                
                dialog.lb.Text = "To utilize this feature, a subscription is required.";
                dialog.Text = "Subscription required";
                dialog.llb.Visible = true;
                dialog.llb.Text = "Visit the dradaVan website to upgrade your subscription.";
                dialog.LinkClickedDelegate = new ccToDoMessageDialog.MessageDialog.OnLinkClicked(OpenSignupWebpage);

                if (dialog.ShowDialog() == DialogResult.OK)
                    dialog.Close();
            }
        }

        /// <summary>
        /// The dialog's link opens the subscription upgrade page in the shell.
        /// </summary>
        void OpenSignupWebpage(object sender)
        {
            System.Diagnostics.Process.Start("http://app.taskservice.example/upgrade.php");
        }

        /// <summary>
        /// This is the completion callback for manual syncs. Stopping and restarting
        /// BackgroundTimer pushes the next automatic sync a full 10 minutes past this one.
        /// </summary>
        public void ManualSyncAfter()
        {
            UpdateViewTaskFormAfterSync();

            // Reset timer - we wait another 10 minutes since a manual sync was performed.
            BackgroundTimer.Stop();
            BackgroundTimer.Start();

            viewTaskForm.StopAnimation();
        }

        // This function is invoked after the user presses the previous/next arrows in ViewTaskForm
        void ShowTasksNewDate(DateTime date, bool done, string tagFilter)
        {            
            SelectedDate = date;
            viewTaskForm.SelectedDate = date;
                if (tagFilter == "" || tagFilter == null)
                    viewTaskForm.ChangeView(GetTasks(SelectedDate, done));
                else
                    viewTaskForm.ChangeView(GetTasksForTag(SelectedDate, done, tagFilter));
        }

        // This function changes all tasks for the selected day, but with toggled done
        void ChangeView(bool done, string tagFilter)
        {
            if (tagFilter == "" || tagFilter == null)
                viewTaskForm.ChangeView(GetTasks(SelectedDate, done));
            else
                viewTaskForm.ChangeView(GetTasksForTag(SelectedDate, done, tagFilter));
        }

        // This function toggles a finished task to not finished
        void SetTaskNotDone(string taskId)
        {
            try
            {
                dradaVanInterface.SetTaskToDo(taskId);
                GetTasks(DateTime.Today, false);
                viewTaskForm.Remove(taskId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to set task todo", MessageBoxButtons.OK);
            }
        }

        // This function toggles a todo task to a finished task
        void SetTaskDone(string taskId)
        {
            try
            {
                dradaVanInterface.SetTaskDone(taskId);
                GetTasks(DateTime.Today, false);

                // Find out if the task is shown in the current list - only then play the sound and remove it.
                List<ccToDoUtilityClass.Data> taskData = viewTaskForm.GetTaskData();
                foreach (ccToDoUtilityClass.Data data in taskData)
                {
                    if (data.taskId == taskId)
                    {
                        PlayDoneSound();

                        viewTaskForm.Remove(taskId);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to set task done", MessageBoxButtons.OK);
            }
        }

        // This function edits a task. It also finds out if the "assign"-relation is longer valid.
        void EditTask(ccToDoUtilityClass.Data taskData, string tagFilter)
        {
            try
            {
                // check for differences, only execute methods when changing what i need to. the less server calls - the better

                ccToDoUtilityClass.Data previousTask = GetTaskInfo(taskData.taskId);
                if (previousTask.tags != taskData.tags)
                {
                    dradaVanInterface.UpdateTaskTags(taskData.taskId, taskData.tags);

                    string updatedTagsForDay = GetTagsForDate(SelectedDate);
                    taskData.tags = dradaVanInterface.GetTaskInfo(taskData.taskId).tags;
                }
                

                if (previousTask.what != taskData.what)
                    dradaVanInterface.UpdateTaskWhat(taskData.taskId, taskData.what);

                if (previousTask.notes != taskData.notes)
                    dradaVanInterface.UpdateTaskNotes(taskData.taskId, taskData.notes);               

                if (previousTask.when != taskData.when)
                    dradaVanInterface.UpdateTaskWhen(taskData.taskId, taskData.when);

                if (taskData.who != null)
                {
                    if (taskData.who.Trim() != "Myself") //"Myself" won't be changed
                    {
                        if (previousTask.who != taskData.who)
                            dradaVanInterface.UpdateTaskWho(taskData);
                    }
                }

                ccToDoUtilityClass.Data updatedTask = GetTaskInfo(taskData.taskId);

                if (tagFilter == "")
                    viewTaskForm.EditTask(updatedTask);
                else if (updatedTask.tags != null && updatedTask.tags != "")
                {
                    if (TaskContainsTagFilter(updatedTask.taskId, tagFilter))
                        viewTaskForm.EditTask(updatedTask);
                    else
                        viewTaskForm.ChangeViewWithTagFilter(GetTasksForTag(SelectedDate, viewTaskForm.ShowDoneList, tagFilter));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to edit task", MessageBoxButtons.OK);
            }
        }

        // This function removes a task from database
        void DeleteTask(string taskId)
        {
            try
            {
                dradaVanInterface.DeleteTask(taskId);
                viewTaskForm.Remove(taskId);
                GetTasks(DateTime.Today, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to delete task", MessageBoxButtons.OK);
            }
        }

        // This function reschedules a task to a new date
        void RescheduleTask(string taskId, DateTime newDate)
        {
            try
            {
                dradaVanInterface.UpdateTaskWhen(taskId, newDate);
                // Task schedule changed - remove it from selected tasklist
                viewTaskForm.Remove(taskId);
                GetTasks(DateTime.Today, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to reschedule task", MessageBoxButtons.OK);
            }
        }

        // This function reassigns a task to another email-adress
        void ReassignTask(ccToDoUtilityClass.Data taskData)
        {
            try
            {
                if (taskData.who != LoggedInUser || taskData.who.ToLower().Trim() == "me")
                {
                    if (taskData.who.ToLower().Trim() == "me")
                        taskData.who = LoggedInUser;

                    dradaVanInterface.UpdateTaskWho(taskData);

                    viewTaskForm.Remove(taskData.taskId);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Failed to reassign task", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// These are thin pass-throughs to the proxy, used by the view form through its delegates.
        /// </summary>
        ccToDoUtilityClass.Data GetTaskInfo(string tid)
        {
            return dradaVanInterface.GetTaskInfo(tid);
        }

        string GetTagsForDate(DateTime date)
        {
            return dradaVanInterface.GetTagsForDate(date);
        }

        // Gets the taskid of the followup task (if it exists) for the specified taskid
        string GetFollowupTask(string tid)
        {
            return dradaVanInterface.GetFollowupTaskFor(tid);
        }

        DateTime GetSelectedDate()
        {
            return SelectedDate;
        }


        // Creates a copy of the task (without refer etc) and sets it to date+1
        void AddFollowupTaskFor(string tid)
        {
            dradaVanInterface.AddFollowupTaskWithTag(tid);
            viewTaskForm.AddTask(dradaVanInterface.GetTaskInfo(dradaVanInterface.GetFollowupTaskFor(tid)));
        }
        #endregion

        bool DataEquals(ccToDoUtilityClass.Data data1, ccToDoUtilityClass.Data data2)
        {
            bool compareResult = false;
            if (data1.what != data2.what
                || data1.who != data2.who
                || data1.when != data2.when
                || data1.done != data2.done
                || data1.notes != data2.notes
                || data1.taskId != data2.taskId
                || data1.refer != data2.refer)
                compareResult = true;

            return compareResult;
        }

        /// <summary>
        /// This returns full task objects for a date. It makes one GetTasks call for the ids and
        /// then one GetTaskInfo call per id. It returns an empty list while logged out. For today's
        /// to-do list it also sets NumTasks, which is why several callers invoke it and ignore the
        /// result.
        /// </summary>
        List<ccToDoUtilityClass.Data> GetTasks(System.DateTime date, bool done)
        {
            List<string> temp = new List<string>();
            List<ccToDoUtilityClass.Data> tasks = new List<ccToDoUtilityClass.Data>();

            if (dradaVanInterface != null)
            {
                temp = dradaVanInterface.GetTasks(date, done);

                foreach (string tid in temp)
                {
                    tasks.Add(dradaVanInterface.GetTaskInfo(tid));
                }

                if (date == DateTime.Today && !done)
                    NumTasks = tasks.Count;
            }
            return tasks;
        }

        /// <summary>
        /// This works like GetTasks, except that an empty tag returns all tasks for the date. Any
        /// other tag, including null, is passed to the proxy's tag query.
        /// </summary>
        List<ccToDoUtilityClass.Data> GetTasksForTag(System.DateTime date, bool done, string tag)
        {
            List<string> temp = new List<string>();
            List<ccToDoUtilityClass.Data> tasks = new List<ccToDoUtilityClass.Data>();

            if (dradaVanInterface != null)
            {
                if (tag == "")
                    temp = dradaVanInterface.GetTasks(date, done);
                else
                    temp = dradaVanInterface.GetTasksForTag(date, done, tag);

                foreach (string tid in temp)
                {
                    tasks.Add(dradaVanInterface.GetTaskInfo(tid));
                }
                if (date == DateTime.Today && !done)
                    NumTasks = tasks.Count;
            }

            return tasks;
        }

        /// <summary>
        /// This returns the next date whose DayOfWeek name equals weekday, such as "Friday" on a
        /// Wednesday giving today plus 2. The same weekday as today gives today plus 7. The
        /// argument must be exactly one of the English DayOfWeek names, because the loop ends only
        /// on a match.
        /// </summary>
        DateTime GetNextWeekdayInstance(string weekday)
        {
            DateTime date = DateTime.Today;

            // If day is next week, add a week.
            if (date.DayOfWeek.ToString() == weekday)
                date = date.AddDays(7);
            else
            {
                // Run from today and until weekday match up - optimally 1-6 times
                while (date.DayOfWeek.ToString() != weekday)
                    date = date.AddDays(1);
            }
            return date;
        }

        /// <summary>
        /// This scans Application.OpenForms by type instead of testing the field, so a closed or
        /// disposed viewTaskForm counts as not open.
        /// </summary>
        bool CheckIfViewTaskFormIsOpen()
        {
            bool isopen = false;
            foreach (Form form in Application.OpenForms)
            {
                // Go through all open forms in the application and look for a ViewTaskForm
                if (form is ccToDoViewTaskForm.ViewTaskForm)
                {
                    isopen = true;
                    break;
                }
            }
            return isopen;
        }

        // This function compares two tasklists and returns the difference based on the fact that what is NEW items in the second list
        int CompareTaskListAfterSync(List<ccToDoUtilityClass.Data> before, List<ccToDoUtilityClass.Data> after)
        {
            int counter = 0;
            bool found = false;

            if (before != null && after != null)
            {
                foreach (ccToDoUtilityClass.Data di in after)
                {
                    foreach (ccToDoUtilityClass.Data dj in before)
                    {
                        if (di.taskId == dj.taskId)
                        {
                            found = true;
                            break;
                        }
                        else
                            found = false;
                    }
                    if (!found)
                        counter++;
                }
            }

            return counter;
        }

        #region EventHandlers

        /// <summary>
        /// On resume from sleep the 10-minute timer is stopped and the 30-second timer started, so
        /// a sync follows soon after the network is back.
        /// </summary>
        void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == Microsoft.Win32.PowerModes.Resume)
            {
                // Resumed from sleep mode
                BackgroundTimer.Stop();
                
                // Let the network timer make the next jump.
                NetworkTimer.Start();
            }
        }

        /// <summary>
        /// The tray icon is hidden so it does not linger after exit. Public sessions also have
        /// their local data removed.
        /// </summary>
        void OnApplicationExit(object sender, EventArgs e)
        {
            sysTrayNotification.Visible = false;

            if (PublicComputer)
             DestroyPersistantUserData();
        }

        #endregion


        /// <summary>
        /// This plays the embedded completion sound. SoundPlayer.Play does not block the UI thread.
        /// </summary>
        void PlayDoneSound()
        {
            SoundPlayer player = new SoundPlayer(dradaVan.Properties.Resources._checked);
            player.Play();
        }

        /// <summary>
        /// This clears the remembered user name in memory and in the registry, then recursively
        /// deletes the ccToDo folder under the roaming AppData folder. That is the same folder
        /// GetUserDatabasePath uses. A deletion failure is reported but not retried.
        /// </summary>
        void DestroyPersistantUserData()
        {
            PreviousUser = "";
            PersistantPreviousUser = "";
            string dradaVanUserFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ccToDo";
            
            if (Directory.Exists(dradaVanUserFolder))
            {
                try
                {
                    Directory.Delete(dradaVanUserFolder, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to clean up personal files: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        // This function returns the path of the user's local database, creating the folder if needed
        string GetUserDatabasePath(string username)
        {
            string databasepath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            databasepath = Path.Combine(databasepath, "ccToDo");

            if (!Directory.Exists(databasepath))
                Directory.CreateDirectory(databasepath);
            
            return Path.Combine(databasepath, username);
        }

        /// This function contacts the server and exchanges token for information whether the client is connected or not. The information is returned
        bool GetConnected(string token)
        {
            bool result = false;

            if (token != null)
            {
                if (token != "")
                {
                    try
                    {
                        com.dradavan.soap.ccprofileService sp = new dradaVan.com.dradavan.soap.ccprofileService();
                        result = sp.OnConnected(token);
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// This function is used to check if taskid has the tag / tag+category tag+person checked
        bool TaskContainsTagFilter(string taskId, string tagFilter)
        {
            bool doesTaskContainTag = false;

            List<string> taskTagList;
            ccToDoUtilityClass.UtilityClass utilityclass = new ccToDoUtilityClass.UtilityClass();

            taskTagList = utilityclass.GetTagListFromString(dradaVanInterface.GetTaskInfo(taskId).tags);
            foreach (string tag in taskTagList)
            {
                if (tag == tagFilter)
                {
                    doesTaskContainTag = true;
                    break;
                }
            }
            return doesTaskContainTag;
        }

        /// <summary>
        /// This downloads the user's database file. A first request reads the content length to
        /// size the progress bar and the buffer. The progress form is centred over the login form
        /// when that is open. A second request then streams the body into the local file, replacing
        /// any existing one.
        /// </summary>
        void DownloadBinaryDatabase(string databasename, string token)
        {
            /** Get current database binary from server. */

            // Configure a dialog to show downloading information.
            // Download the file

            // Save a copy in the local data storage in the user directory.
            dradaVanSyncProgressForm.SyncProgressForm form = null;
            try
            {
                string dbrequest = "http://sync.taskservice.example/pull_binary.php?userid=" + databasename + "&token=" + Uri.EscapeDataString(token);
                string savepath = GetUserDatabasePath(databasename);

                // Download database and save it in dradaVanUserFolder.

                // Determine the selected database size - done in preparation for downloading the binary file - and setting the URL
                System.Uri url = new System.Uri(dbrequest);
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(url);
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
                Int64 iSize = response.ContentLength;
                response.Close();
                Int64 iRunningByteTotal = 0;

                // Show a form informing the user as soon as something happens.
                form = new dradaVanSyncProgressForm.SyncProgressForm();
                form.TitleText = "Downloading database";
                form.Explanation = "Connecting...";
                foreach (Form f in Application.OpenForms)
                {
                    if (f is dradaVanLoginForm.LoginForm)
                    {
                        form.StartPosition = FormStartPosition.Manual;

                        System.Drawing.Point p = new System.Drawing.Point(f.Location.X + ((f.Width - form.Width) / 2), f.Location.Y + ((f.Height - form.Height) / 2));
                        form.Location = p;
                        break;
                    }
                }

                form.Show();
                // DoEvents lets the progress form paint, because the download runs on the UI
                // thread.
                Application.DoEvents();
                form.ProgressBarMax = (int)iSize;
                form.ProgressBarValue = 0;
                form.Explanation = "Downloading...";

                Application.DoEvents();

                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    using (Stream strmResponse = wc.OpenRead(new Uri(dbrequest)))
                    {
                        using (Stream strmLocal = new FileStream(savepath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            int iByteSize = 0;
                            byte[] byteBuffer = new byte[iSize];

                            while (strmResponse.CanRead && (iByteSize = strmResponse.Read(byteBuffer, 0, byteBuffer.Length)) > 0)
                            {
                                strmLocal.Write(byteBuffer, 0, iByteSize);
                                iRunningByteTotal += iByteSize;

                                // The progress bar is set to the running byte total after each
                                // read, matching ProgressBarMax set from the content length.
                                form.progressBar.Value = (int)iRunningByteTotal;
                            }

                            strmLocal.Close();
                        }
                        strmResponse.Close();
                    }
                }

                form.Close();
            }
            catch (Exception ex)
            {
                // On any failure the progress form is closed, if it was created, and a generic
                // message is shown.
                if (form != null)
                    form.Close();
                MessageBox.Show("There was a problem downloading the database. Please try again later");
            }
        }
        #endregion

    }

}
