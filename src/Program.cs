/*
 * Starts the WPF calendar as a single instance. The first process to create the named mutex hooks
 * the unhandled-exception handler, initializes App and runs with the login window first; any later
 * process finds the mutex already there and returns without showing anything. An exception thrown
 * during startup is logged, any main window is closed and the bug report dialog is shown.
 */
using DesktopiCalendar.GUI;
using DesktopiCalendar.Kernel;
using System;
using System.Windows;

namespace DesktopiCalendar
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                bool createdNew;
                // The using block keeps the mutex alive for the whole of app.Run, so it stays held
                // while the first instance runs.
                using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, "wJalveren iCalendar", out createdNew))
                {
                    if (createdNew)
                    {
                        //处理未捕获的异常
                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                        App.Initialize();

                        //启动程序
                        App app = new App();
                        app.InitializeComponent();

                        // Run blocks until the application shuts down.
                        app.Run(new LoginWindow());
                    }
                }
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Start app failed : " + ex.Message);
                // Both null checks are needed because startup can fail before an App or a main
                // window exists.
                Application.Current?.MainWindow?.Close();
                FormBugReport fb = new FormBugReport();
                fb.ShowDialog();
            }
        }

        /// <summary>
        /// Logs the exception and whether the runtime will terminate, then closes the main window
        /// (only on its own thread, if there is one) and shows the bug report modally.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            SysLog.AddLog("UnhandledException: " + e.ExceptionObject);
            SysLog.AddLog("IsTerminating: " + e.IsTerminating);

            if (Application.Current != null && Application.Current.Dispatcher.CheckAccess())
                Application.Current.MainWindow?.Close();
            FormBugReport fb = new FormBugReport();
            fb.ShowDialog();
        }
    }
}
