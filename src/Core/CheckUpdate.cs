using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using DesktopiCalendar.Kernel;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// Reads the version feed (&lt;update&gt;&lt;version&gt;1.2.3.0&lt;/version&gt;...&lt;/update&gt;) in the background and
    /// raises OnResult with the result boxed in sender: true when the feed names a newer version than this program's.
    /// Nothing is raised when the feed cannot be read.
    /// </summary>
    public class CheckUpdate
    {
        private readonly string url;

        public event EventHandler OnResult;

        public CheckUpdate(string url, bool interactive)
        {
            // interactive: no dialog is shown here; the caller stores the result.
            this.url = url;
        }

        public void Start()
        {
            Task.Run(() =>
            {
                bool newer;
                try
                {
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                    {
                        XDocument doc = XDocument.Parse(client.GetStringAsync(url).Result);
                        Version remote = new Version(doc.Root.Element("version").Value.Trim());
                        newer = remote > typeof(CheckUpdate).Assembly.GetName().Version;
                    }
                }
                catch (Exception ex)
                {
                    SysLog.AddLog("Check update: " + ex.Message);
                    return;
                }
                OnResult?.Invoke(newer, EventArgs.Empty);
            });
        }
    }
}
