/*
 * Shows a tray icon with a Login, About and Exit menu, and runs a login loop on a background task.
 * The loop fetches a QR code and its image through RestClient, shows the image centred in this
 * window, and polls for an OpenID until the code expires. It then exchanges the OpenID for an
 * access token and user info. On success it stores them in static fields, updates
 * CalendarManager's account list, saves, loads calendars and starts syncing, then opens MainWindow
 * or CalendarWindow depending on SidebarMode and closes itself. A 200 ms DispatcherTimer animates
 * the tray icon while the logining flag is set.
 */
using DesktopiCalendar.GUI;
using static DesktopiCalendar.Core.RestClient;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using DesktopiCalendar.Core;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace DesktopiCalendar
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        //First created on the UI thread
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// Taken from CalendarManager's saved OpenId at the start of each Login call; when it is
        /// empty, Login fills it through the QR-code flow and uses it for the token request.
        /// </summary>
        private static string OpenId = "";

        /// <summary>
        /// Assigned together with MeInfo, and only after both the token call and the user-info call
        /// have succeeded.
        /// </summary>
        public static AccessToken AccessToken = null;
        public static MeInfo MeInfo = null;

        private NotifyIcon notifyIcon;
        private ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAbout;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemExit;
        private ToolStripMenuItem toolStripMenuItemLogin;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Icon drawn from the app icon file with today's day number; the timer shows it whenever
        /// no login is running.
        /// </summary>
        private Icon defaultIcon = ImageProcessing.DrawIcon(Setting.Instance().AppIconFile, DateTime.Now.Day);
        /// <summary>
        /// Animation frames; the timer tick picks them with index % 4, so only the first four
        /// entries are shown.
        /// </summary>
        private List<Icon> icons = ImageProcessing.DrawIcons(Setting.Instance().AppIconFile, DateTime.Now.Day);
        /// <summary>
        /// Set true by Login on the worker thread and reset to false on the UI thread once every
        /// round has failed; the timer reads it to choose between animated and default icon.
        /// </summary>
        private bool logining = false;

        public LoginWindow()
        {
            InitializeComponent();
            this.InitialTray();
            // Disabled while the automatic login started below runs; Login re-enables it only
            // after all rounds fail.
            this.toolStripMenuItemLogin.Enabled = false;

            // Login blocks on sleeps and network calls, so it runs on a thread-pool task and sends
            // UI work through Dispatcher.Invoke.
            new Task(() =>
            {
                this.Login();
            }).Start();

            int index = 0;
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(200);
            dispatcherTimer.Tick += new EventHandler((object sender, EventArgs e) => {
                try
                {
                    index++;
                    if (logining)
                    {
                        // The frame advances each tick: index 1,2,3,4,5 shows
                        // icons[1],[2],[3],[0],[1].
                        notifyIcon.Icon = icons[index % 4];
                    }
                    else
                    {
                        notifyIcon.Icon = defaultIcon;
                    }
                }
                catch (Exception ex)
                {
                    SysLog.AddLog("Set icon: " + ex.Message);
                }
            });
            dispatcherTimer.Start();
        }

        /// <summary>
        /// Stops the timer that assigns icons before the tray icon and the default icon are
        /// disposed.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            dispatcherTimer.Stop();
            notifyIcon.Dispose();
            defaultIcon.Dispose();
        }

        /// <summary>
        /// Builds the tray icon and its context menu in code, in the order Login, separator, About,
        /// separator, Exit, and wires each item to its click handler.
        /// </summary>
        private void InitialTray()
        {
            this.notifyIcon = new NotifyIcon();
            this.contextMenuStrip = new ContextMenuStrip();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLogin = new System.Windows.Forms.ToolStripMenuItem();

            notifyIcon.Text = "晓日程";
            notifyIcon.Visible = true;
            notifyIcon.Icon = this.defaultIcon;

            contextMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItemLogin,
                this.toolStripSeparator1,
                this.toolStripMenuItemAbout,
                this.toolStripSeparator2,
                this.toolStripMenuItemExit});
            contextMenuStrip.Name = "晓日程";
            contextMenuStrip.Size = new System.Drawing.Size(241, 133);

            toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            toolStripMenuItemAbout.Size = new System.Drawing.Size(240, 28);
            toolStripMenuItemAbout.Text = "关于";
            toolStripMenuItemAbout.Click += new EventHandler(toolStripMenuItemAbout_Click);

            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(237, 6);

            toolStripMenuItemExit.Name = "toolStripMenuItemExit";
            toolStripMenuItemExit.Size = new System.Drawing.Size(240, 28);
            toolStripMenuItemExit.Text = "退出";
            toolStripMenuItemExit.Click += new EventHandler(toolStripMenuItemExit_Click);

            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(237, 6);

            toolStripMenuItemLogin.Name = "toolStripMenuItemLogin";
            toolStripMenuItemLogin.Size = new System.Drawing.Size(240, 28);
            toolStripMenuItemLogin.Text = "登录";
            toolStripMenuItemLogin.Click += new EventHandler(toolStripMenuItemLogin_Click);

            notifyIcon.ContextMenuStrip = contextMenuStrip;
            notifyIcon.Visible = true;
        }

        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            FormAbout formAbout = new FormAbout();
            formAbout.Show();
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            // Closing raises Window_Closing, which stops the timer and releases the tray icon.
            this.Close();
        }

        private void toolStripMenuItemLogin_Click(object sender, EventArgs e)
        {
            // Disabled again so that another click cannot start a parallel Login while this one
            // runs.
            this.toolStripMenuItemLogin.Enabled = false;

            new Task(() =>
            {
                this.Login();
            }).Start();
        }

        /// <summary>
        /// Runs up to 30 rounds, waiting 5 seconds before every round after the first; each round
        /// gets an OpenId if none is known, then requests a token and user info, and a null result
        /// from either moves on to the next round.
        /// </summary>
        private void Login()
        {
            var calendarManager = CalendarManager.Instance();
            int times = 0;
            this.logining = true;
            OpenId = calendarManager.OpenId;

            while (times++ < 30)
            {
                if (times > 1)
                {
                    Thread.Sleep(5000);
                }

                DateTime dt = DateTime.Now;
                // Repeats until an OpenId arrives; failures in this inner loop are not counted
                // toward the 30 rounds, so it keeps retrying for as long as the network calls
                // return null.
                while (String.IsNullOrEmpty(OpenId))
                {
                    Code code = RestClient.GetQRCodes();
                    if (code == null)
                    {
                        // Failed calls are retried at once; because dt is reset after each
                        // warning, the balloon warning appears at most once every 3 minutes.
                        if ((DateTime.Now - dt).TotalMinutes > 3)
                        {
                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                notifyIcon.ShowBalloonTip(5000, "提示", "网络异常, 请确保网络连接正常!", ToolTipIcon.Info);
                            }));

                            dt = DateTime.Now;
                        }
                        continue;
                    }

                    var stream = RestClient.GetQRCodesImage(code.Ticket);
                    if (stream == null)
                    {
                        if ((DateTime.Now - dt).TotalMinutes > 3)
                        {
                            Dispatcher.Invoke(new System.Action(() =>
                            {
                                notifyIcon.ShowBalloonTip(5000, "提示", "网络异常, 请确保网络连接正常!", ToolTipIcon.Info);
                            }));

                            dt = DateTime.Now;
                        }
                        continue;
                    }

                    // From here dt marks when the QR code was issued, which the expiry loop below
                    // measures against.
                    dt = DateTime.Now;

                    // The image is built on the UI thread and the window is centred on the primary
                    // work area after converting device pixels to WPF units, e.g. a corner at
                    // (1920,1040) and a 300x400 window give Left 810 and Top 320.
                    Dispatcher.Invoke(new System.Action(() =>
                    {
                        BitmapImage image = new BitmapImage();
                        image.BeginInit();
                        image.StreamSource = stream;
                        image.EndInit();

                        this.imgQRCodes.Source = image;

                        this.WindowState = WindowState.Normal;
                        this.Visibility = System.Windows.Visibility.Visible;

                        System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

                        System.Windows.Media.Matrix m = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                        System.Windows.Point corner = m.Transform(new System.Windows.Point(rect.Right, rect.Bottom));

                        this.Top = (corner.Y - this.ActualHeight) / 2;
                        this.Left = (corner.X - this.ActualWidth) / 2;
                    }));

                    // Polls every 2 seconds until the scan yields an ID or ExpireSeconds have
                    // passed since dt; with "60", about 30 polls run before the outer loop fetches
                    // a fresh QR code.
                    while ((DateTime.Now - dt).TotalSeconds < Double.Parse(code.ExpireSeconds))
                    {
                        OpenID openId = RestClient.GetOpenID(code.SceneID);
                        if (openId == null || String.IsNullOrEmpty(openId.ID))
                        {
                            Thread.Sleep(2000);
                            continue;
                        }

                        OpenId = openId.ID;
                        break;
                    }
                }

                // A null token or null user info starts the next round with the same OpenId after
                // the 5 second wait.
                var accessToken = RestClient.GetAccessToken(OpenId);
                if (accessToken == null) continue;

                var meInfo = RestClient.GetMeInfo(accessToken.Token);
                if (meInfo == null) continue;

                AccessToken = accessToken;
                MeInfo = meInfo;

                calendarManager.OpenId = OpenId;
                calendarManager.UnionId = accessToken.UnionID;

                Bridanex account = new Bridanex();
                account.UnionID = accessToken.UnionID;

                List<Bridanex> list = new List<Bridanex>();
                // Accounts with this UnionID and no categories are gathered first and removed
                // afterwards, because a List cannot be changed while it is being enumerated.
                foreach (var n in calendarManager.ListAccount)
                {
                    if (n.UnionID == accessToken.UnionID)
                    {
                        if (n.ListCategory == null || n.ListCategory.Count == 0)
                        {
                            list.Add(n);
                        }
                    }
                }

                foreach(var l in list)
                {
                    calendarManager.ListAccount.Remove(l);
                }

                // The new account is added if the list is empty or, by scanning a copy, if no
                // remaining entry has this UnionID: the add happens on reaching the last element
                // without an earlier break.
                if (calendarManager.ListAccount.Count == 0)
                {
                    calendarManager.ListAccount.Add(account);
                }
                else 
                {
                    foreach (var n in calendarManager.ListAccount.ToList())
                    {
                        if (n.UnionID == accessToken.UnionID) break;
                        if (n == calendarManager.ListAccount.Last())
                        {
                            calendarManager.ListAccount.Add(account);
                        }
                    }
                }

                calendarManager.SaveToFile();
                calendarManager.LoadCalenar();
                calendarManager.StartSyncThread();

                // The chosen window becomes App.Current.MainWindow and the tray icon is disposed
                // before this login window closes.
                Dispatcher.Invoke(new System.Action(() =>
                {
                    if (Setting.Instance().ObjGeneralSetting.SidebarMode)
                    {
                        MainWindow mainWindow = new MainWindow();
                        App.Current.MainWindow = mainWindow;
                        notifyIcon.Dispose();
                        mainWindow.Show();
                    }
                    else
                    {
                        CalendarWindow csw = new CalendarWindow(true);
                        App.Current.MainWindow = csw;
                        notifyIcon.Dispose();
                        csw.Show();
                    }

                    this.Close();
                }));
                return;
            }

            // Reached only after 30 rounds without success; clearing logining stops the animation,
            // and the re-enabled menu item lets the user retry.
            Dispatcher.Invoke(new System.Action(() =>
            {
                this.logining = false;
                notifyIcon.ShowBalloonTip(5000, "提示", "登录失败!", ToolTipIcon.Info);
                this.toolStripMenuItemLogin.Enabled = true;
            }));
        }
    }
}
