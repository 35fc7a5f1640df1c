/*
 * Wraps a NotifyIcon with two context menus, one for the logged-out and one for the logged-in
 * state. It turns tray clicks and menu choices into calls of public delegates that the owner
 * assigns. Each handler calls its delegate only if it is set, so unassigned actions do nothing.
 * The Login item, a double-click and a balloon-tip click all use ShowLoginOrViewTaskDelegate, and
 * every mouse-down calls SetSysTrayMenuDelegate.
 */
using System;
using System.Windows.Forms;
using dradaVan.com.dradavan.soap;

namespace dradaVan
{
    public class SysTrayNotification
    {
        #region delegates
        public delegate void OnSysTrayNotify();
        #endregion delegates

        #region events
        /// <summary>
        /// These are public delegate fields rather than events, so the owner sets each one by
        /// assignment, and that replaces any earlier target.
        /// </summary>
        public OnSysTrayNotify ShowLoginOrViewTaskDelegate;
        public OnSysTrayNotify AddTaskDelegate;
        public OnSysTrayNotify ViewTaskDelegate;
        public OnSysTrayNotify LogoutDelegate;
        public OnSysTrayNotify ExitApplicationDelegate;
        /// <summary>
        /// Called on each mouse-down on the icon. This class never assigns either menu to
        /// notifyIcon.
        /// </summary>
        public OnSysTrayNotify SetSysTrayMenuDelegate;
        #endregion events

        #region attributes
        public NotifyIcon notifyIcon = new NotifyIcon();
        public ContextMenu menuLoggedIn = new ContextMenu();
        public ContextMenu menuLoggedOut = new ContextMenu();
        #endregion attributes

        #region constructor
        /// <summary>
        /// Builds both menus once. The user name is set only here in this class.
        /// </summary>
        public SysTrayNotification(string LoggedInUser) 
        {
            #region setup
            notifyIcon.Icon = Properties.Resources.AppIcon;
            notifyIcon.MouseDown += new MouseEventHandler(notifyIcon_MouseDown);
            notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            #endregion setup

            #region menu
            // Logged out Menu
            menuLoggedOut.MenuItems.Add("Login", new EventHandler(Login));
            menuLoggedOut.MenuItems.Add("Exit", new EventHandler(Exit));

            // Logged in Menu
            menuLoggedIn.MenuItems.Add(LoggedInUser);
            // The user-name entry is disabled, so it reads as a header that cannot be clicked.
            menuLoggedIn.MenuItems[0].Enabled = false;
            // A caption of a single hyphen makes WinForms draw a separator line.
            menuLoggedIn.MenuItems.Add("-");
            menuLoggedIn.MenuItems.Add("Add Task", new EventHandler(AddTask));
            menuLoggedIn.MenuItems.Add("View Tasks", new EventHandler(ViewTask));
            menuLoggedIn.MenuItems.Add("Logout", new EventHandler(Logout));
            menuLoggedIn.MenuItems.Add("Exit", new EventHandler(Exit));
            #endregion menu

            // Text should be empty, otherwise balloon text will be displayed
            notifyIcon.Text = "";
        }
        #endregion constructor

        #region properties
        /// <summary>
        /// Passes straight through to the NotifyIcon, which shows or hides the tray icon.
        /// </summary>
        public bool Visible
        {
            set
            {
                notifyIcon.Visible = value;
            }
            get
            {
                return notifyIcon.Visible;
            }
        } 
        #endregion properties

        #region eventhandling
        private void Login(object sender, System.EventArgs e)
        {
            if (this.ShowLoginOrViewTaskDelegate != null)
                this.ShowLoginOrViewTaskDelegate();
        }
        private void AddTask(object sender, System.EventArgs e)
        {
            if (this.AddTaskDelegate != null)
                this.AddTaskDelegate();
        }
        /// <summary>
        /// Public, unlike the other menu handlers, so it can also be called directly.
        /// </summary>
        public void ViewTask(object sender, System.EventArgs e)
        {
            if (this.ViewTaskDelegate != null)
                this.ViewTaskDelegate();
        }
        private void Logout(object sender, System.EventArgs e)
        {
            if (this.LogoutDelegate != null)
                this.LogoutDelegate();
        }
        private void Exit(object sender, System.EventArgs e)
        {
            if (this.ExitApplicationDelegate != null)
                this.ExitApplicationDelegate();
        }
        private void notifyIcon_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.SetSysTrayMenuDelegate != null)
                this.SetSysTrayMenuDelegate();
        }
        /// <summary>
        /// A double-click takes the same route as the Login menu item.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.ShowLoginOrViewTaskDelegate != null)
                this.ShowLoginOrViewTaskDelegate();
        }
        void notifyIcon_BalloonTipClicked(object sender, System.EventArgs e)
        {
            if (this.ShowLoginOrViewTaskDelegate != null)
                this.ShowLoginOrViewTaskDelegate();
        }
        #endregion eventhandling
    }
}
