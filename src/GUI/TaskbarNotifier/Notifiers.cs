/*
 * Shows reminder popups as borderless, topmost windows at the bottom right of the primary screen's
 * working area, without taking focus. Each new popup is placed just above the highest one still
 * open, tracked in a static list shared by all Notifiers instances. A popup leaves that list when
 * it closes, either after ten seconds or when the popup or one of its labels is clicked. A sound
 * file, if given and present, is played without waiting for it to finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace DesktopiCalendar.GUI.TaskbarNotifier
{
    /// <summary>
    /// Reminder popups at the bottom right of the screen, stacked upwards; each closes on a click or after a few seconds.
    /// </summary>
    public class Notifiers
    {
        const int ShowSeconds = 10;
        /// <summary>
        /// Static, so popups from every Notifiers instance stack together. When one closes, its
        /// space is freed but the others are not moved down.
        /// </summary>
        static List<Form> popups = new List<Form>();

        public void AddNotifier(string title, string text, string soundFile)
        {
            Form popup = new NotifierForm();
            popup.Size = new Size(260, 110);
            Label lblTitle = new Label { Text = title, Font = new Font(popup.Font, FontStyle.Bold), Location = new Point(8, 6), Size = new Size(244, 20) };
            Label lblText = new Label { Text = text, Location = new Point(8, 30), Size = new Size(244, 72) };
            popup.Controls.Add(lblTitle);
            popup.Controls.Add(lblText);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            int top = area.Bottom;
            foreach (Form f in popups)
            {
                // Starts from the working area's bottom and takes the smallest Top among open
                // popups. With the bottom at 1040, the first popup goes at 1040 - 110 - 4 = 926
                // and the next at 926 - 110 - 4 = 812.
                top = Math.Min(top, f.Top);
            }
            popup.Location = new Point(area.Right - popup.Width - 4, top - popup.Height - 4);

            Timer timer = new Timer { Interval = ShowSeconds * 1000 };
            timer.Tick += (s, e) => popup.Close();
            EventHandler close = (s, e) => popup.Close();
            popup.Click += close;
            lblTitle.Click += close;
            lblText.Click += close;
            // Disposing the timer stops it, and removing the popup lets later popups reuse its
            // space.
            popup.FormClosed += (s, e) => { timer.Dispose(); popups.Remove(popup); };
            popups.Add(popup);
            popup.Show();
            timer.Start();

            if (!string.IsNullOrEmpty(soundFile) && File.Exists(soundFile))
            {
                try
                {
                    // Play returns at once while the sound plays on. A file that cannot be loaded
                    // or played is ignored.
                    new SoundPlayer(soundFile).Play();
                }
                catch (Exception)
                {
                }
            }
        }

        class NotifierForm : Form
        {
            public NotifierForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                TopMost = true;
                BackColor = Color.LightYellow;
            }

            /// <summary>
            /// Lets Show display the popup without taking focus from the window in use.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }
}
