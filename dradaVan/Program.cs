using System;
using System.Windows.Forms;

namespace dradaVan
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. MainLoop puts up the tray icon and the
        /// login or task list itself; the message loop runs until Exit.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            new MainLoop();
            Application.Run();
        }
    }
}
