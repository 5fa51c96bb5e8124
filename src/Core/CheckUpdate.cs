using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// Reads the version feed (&lt;update&gt;&lt;version&gt;1.2.3.0&lt;/version&gt;...&lt;/update&gt;) in the background.
    /// When the feed names a newer version than this program's, a message box names it and asks whether to go on checking
    /// at startup; OnResult is raised with that answer boxed in sender. Nothing is raised when there is no newer version
    /// or the feed cannot be read.
    /// </summary>
    public class CheckUpdate
    {
        private readonly string url;

        public event EventHandler OnResult;

        public CheckUpdate(string url, bool interactive)
        {
            // interactive is not read: the message box is shown on a newer version either way; the caller stores the answer.
            this.url = url;
        }

        public void Start()
        {
            Task.Run(() =>
            {
                Version remote;
                try
                {
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                    {
                        XDocument doc = XDocument.Parse(client.GetStringAsync(url).Result);
                        remote = new Version(doc.Root.Element("version").Value.Trim());
                    }
                }
                catch (Exception ex)
                {
                    SysLog.AddLog("Check update: " + ex.Message);
                    return;
                }
                if (remote <= typeof(CheckUpdate).Assembly.GetName().Version) return;
                bool again = MessageBox.Show("发现新版本 " + remote + "。\n是否继续在启动时检查更新?", "检查更新",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes;
                OnResult?.Invoke(again, EventArgs.Empty);
            });
        }
    }
}
