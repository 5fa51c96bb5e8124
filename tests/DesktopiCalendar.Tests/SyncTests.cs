/*
 * Runs the calendar sync and the single CalDAV calls against CalDavDouble, a small HTTPS server on
 * a loopback port that keeps its resources in memory. Building the double changes two process-wide
 * values, the certificate validation callback and CalDavServer.Domain, so that the program's
 * requests reach it. Dispose puts both back, which is why each test holds the double in a using
 * block. Each test loads calendar files through TestCalendars and sets an access token before
 * calling, then checks the double's Resources and request Log and, for sync, the local .ics files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DDay.iCal.Components;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;
using Xunit;

namespace DesktopiCalendar.Tests
{
    // A CalDAV collection on https://127.0.0.1:<port> with a self-signed certificate: MKCOL (201), PUT (If-None-Match: * only creates),
    // DELETE, GET and the calendar-query REPORT (calendar-data and the path as getetag of the resources anywhere under the
    // request's path) on resources "<path>/<UID>.ics"; every request is logged as "METHOD path".
    sealed class CalDavDouble : IDisposable
    {
        /// <summary>
        /// Keyed by request path, with the last PUT body as the value. It is locked while a request
        /// is handled, since every connection runs on its own task.
        /// </summary>
        public readonly Dictionary<string, string> Resources = new Dictionary<string, string>();
        public readonly List<string> Log = new List<string>();
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        // Self-signed, CN=127.0.0.1, valid 100 years, PKCS#12 without password (made with openssl: Mono has no CertificateRequest).
        readonly X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(
            "MIIDSQIBAzCCAw8GCSqGSIb3DQEHAaCCAwAEggL8MIIC+DCCAe4GCSqGSIb3DQEHAaCCAd8EggHbMIIB1zCCAdMGCyqGSIb3DQEMCgEDoIIBmzCCAZcGCiqGSIb3DQEJFgGgggGHBIIBgzCCAX8wggEloAMCAQICFDvlJWgFhz3mfzU9YlzFBiaU/Vi+MAoGCCqGSM49BAMCMBQxEjAQBgNVBAMMCTEyNy4wLjAuMTAgFw0yNjEyMTQwNzEyNTZaGA8yMTI2MTEyMDA3MTI1NlowFDESMBAGA1UEAwwJMTI3LjAuMC4xMFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEZQnKx/d1Cek3lLEvsCdCuTOZ+R7A4YoA7FdQnw441eLuEXUdF+YUEAN5j2nUy9Cj03uMcyEvMnuHhpO7pX5XtqNTMFEwHQYDVR0OBBYEFI9gMJN1+wcG+oEvbUw8iRVXOvrsMB8GA1UdIwQYMBaAFI9gMJN1+wcG+oEvbUw8iRVXOvrsMA8GA1UdEwEB/wQFMAMBAf8wCgYIKoZIzj0EAwIDSAAwRQIhAPWHAbVIFYArYocdvEjkBLP+Jima/UHg/mtS1c++2wL3AiBGoPvPio93/uZZdFsXYz8Q6vHAJIHLSO8gjzCJxdQmtDElMCMGCSqGSIb3DQEJFTEWBBQM7AQsdiPY7IlTAohVM/ubu6KWrTCCAQIGCSqGSIb3DQEHAaCB9ASB8TCB7jCB6wYLKoZIhvcNAQwKAQKggbQwgbEwHAYKKoZIhvcNAQwBAzAOBAgvy76TGNkGQQICCAAEgZA7XFe4rzKfLwia06bGpH5CE324EeNeAbBjTK7940r5vyoRZAjRZBm5gcWdcxeUZ57HOBH3sSBbEQuskOw6plOdNiv81ma99KiyiOlkZbtCKsTsUfwvGOfNNfww6PA1uJmMR3sgkerFNbCaDAxx0c28BBhVqTquSel8bSnzUQNoUUs210w1ftQtnrT8Ou239ZcxJTAjBgkqhkiG9w0BCRUxFgQUDOwELHYj2OyJUwKIVTP7m7uilq0wMTAhMAkGBSsOAwIaBQAEFPfJlJQqDMv2bKrCkAPMgB6FzinKBAj4zl3D/62/NQICCAA="), "");
        /// <summary>
        /// Field initializers run before the constructor body, so these capture the values in force
        /// before the double replaces them.
        /// </summary>
        readonly RemoteCertificateValidationCallback oldCallback = ServicePointManager.ServerCertificateValidationCallback;
        readonly string oldDomain = CalDavServer.Domain;

        public CalDavDouble()
        {
            // A certificate passes only if its hash equals the double's, whatever errors the chain
            // check reported.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c.GetCertHashString() == cert.GetCertHashString();
            listener.Start();
            CalDavServer.Domain = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            // The accept loop ends when Stop in Dispose makes AcceptTcpClient throw, which the
            // empty catch absorbs.
            Task.Run(() => { try { while (true) { TcpClient client = listener.AcceptTcpClient(); Task.Run(() => Serve(client)); } } catch (Exception) { } });
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (SslStream ssl = new SslStream(client.GetStream()))
            {
                // A read or write that waits more than 10 seconds throws instead of holding the
                // task.
                ssl.ReadTimeout = ssl.WriteTimeout = 10000;
                ssl.AuthenticateAsServer(cert, false, System.Security.Authentication.SslProtocols.Tls12, false);
                string head = "";
                // Reads the header one byte at a time up to the blank line, taking each byte as
                // one character; a closed stream ends the request with no reply.
                while (!head.EndsWith("\r\n\r\n")) { int b = ssl.ReadByte(); if (b < 0) return; head += (char)b; }
                // For a request line such as "PUT /a/b.ics HTTP/1.1", line[0] is the method and
                // line[1] the path.
                string[] line = head.Split(' ');
                Match length = Regex.Match(head, @"Content-Length: *(\d+)", RegexOptions.IgnoreCase);
                // With no Content-Length header the body is empty; "Content-Length: 42" gives a
                // 42-byte buffer, which the loop below fills because Read may return fewer bytes.
                byte[] body = new byte[length.Success ? int.Parse(length.Groups[1].Value) : 0];
                for (int n = 0; n < body.Length; ) n += ssl.Read(body, n, body.Length - n);
                string text = Encoding.UTF8.GetString(body), status = "200 OK", reply = "";
                lock (Resources)
                {
                    Log.Add(line[0] + " " + line[1]);
                    // This branch must come before the plain PUT: a create-only PUT on an existing
                    // path gets 412 and leaves the stored body as it was.
                    if (line[0] == "PUT" && head.Contains("If-None-Match: *") && Resources.ContainsKey(line[1])) status = "412 Precondition Failed";
                    else if (line[0] == "PUT") { status = Resources.ContainsKey(line[1]) ? "204 No Content" : "201 Created"; Resources[line[1]] = text; }
                    else if (line[0] == "MKCOL") status = "201 Created";
                    else if (line[0] == "DELETE") status = Resources.Remove(line[1]) ? "200 OK" : "404 Not Found";
                    else if (line[0] == "GET" && Resources.ContainsKey(line[1])) reply = Resources[line[1]];
                    else if (line[0] == "REPORT")
                    {
                        // With no VEVENT or VTODO filter in single quotes, comp is empty, so every
                        // resource containing "BEGIN:" matches.
                        string comp = Regex.Match(text, "comp-filter name='(VEVENT|VTODO)'").Groups[1].Value;
                        status = "207 Multi-Status";
                        // Lists paths under the request path: for "/c/work/" the prefix is
                        // "/c/work/", so "/c/work/x.ics" is listed but "/c/workshop/x.ics" is not.
                        // Escape keeps < and & in the data from breaking the XML.
                        reply = "<D:multistatus xmlns:D='DAV:' xmlns:C='urn:ietf:params:xml:ns:caldav'>" + string.Concat(Resources
                            .Where(r => r.Key.StartsWith(line[1].TrimEnd('/') + "/") && r.Value.Contains("BEGIN:" + comp))
                            .Select(r => "<D:response><D:href>" + r.Key + "</D:href><D:propstat><D:prop><D:getetag>" + r.Key + "</D:getetag><C:calendar-data>" +
                                System.Security.SecurityElement.Escape(r.Value) + "</C:calendar-data></D:prop></D:propstat></D:response>")) + "</D:multistatus>";
                    }
                    else status = "405 Method Not Allowed";
                }
                byte[] out1 = Encoding.UTF8.GetBytes(reply);
                // Content-Length counts the UTF-8 bytes of the body, not its characters.
                byte[] out0 = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + out1.Length + "\r\nConnection: close\r\n\r\n");
                ssl.Write(out0.Concat(out1).ToArray());
            }
        }

        public void Dispose()
        {
            listener.Stop();
            ServicePointManager.ServerCertificateValidationCallback = oldCallback;
            CalDavServer.Domain = oldDomain;
        }
    }

    public class SyncTests
    {
        public SyncTests() { TestEnvironment.Init(); WpfStandIn.Install(); }

        /// <summary>
        /// Takes each UID at the start of a line, sorted so comparisons ignore component order; \S+
        /// stops before the CR.
        /// </summary>
        static string[] Uids(string ics) => Regex.Matches(ics, @"\nUID:(\S+)").Cast<Match>().Select(m => m.Groups[1].Value).OrderBy(u => u).ToArray();

        [Fact]
        public void SyncPushesLocalChangesAndWritesTheRefetchedCollection()
        {
            CalendarInfo work = TestCalendars.Load(("work", TestCalendars.Sample)).GetAllCalendars()[0];
            using (CalDavDouble server = new CalDavDouble())
            {
                string col = "/v1/radicale/" + TestCalendars.UnionId + "/work";
                // The \1 back-reference pairs each BEGIN with its own END, and Singleline lets .*?
                // span lines; each component, including the extra server-only to-do, becomes its
                // own calendar at <collection>/<UID>.ics.
                foreach (Match m in Regex.Matches(TestCalendars.Sample + "BEGIN:VTODO\r\nUID:on-server\r\nSUMMARY:Server only\r\nEND:VTODO\r\n",
                    @"BEGIN:(VEVENT|VTODO)\r\nUID:(\S+)\r\n.*?END:\1\r\n", RegexOptions.Singleline))
                    server.Resources[col + "/" + m.Groups[2].Value + ".ics"] = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" + m.Value + "END:VCALENDAR\r\n";
                LoginWindow.AccessToken = new RestClient.AccessToken { Token = "token" };

                BaseCalendar cal = work.CalObject;
                // Three local changes: an added event, single-1 deleted and allday-1 renamed; sync
                // must push each one as a single request.
                Event added = cal.CreateEvent();
                added.Summary = "Added";
                added.DTStart = new DDay.iCal.DataTypes.iCalDateTime(new DateTime(2026, 3, 20, 9, 0, 0));
                cal.SaveEvent(added);
                cal.DeleteEvent(cal.Events.Single(e => e.UID.Value == "single-1"));
                Event holiday = cal.Events.Single(e => e.UID.Value == "allday-1");
                holiday.Summary = "Holiday (changed)";
                cal.SaveEvent(holiday);

                Assert.True(cal.SyncWithRemote());
                // Both sides are sorted, so push order does not matter, and REPORTs are left out
                // so their number is not fixed.
                Assert.Equal(new[] { "DELETE " + col + "/single-1.ics", "PUT " + col + "/" + added.UID.Value + ".ics", "PUT " + col + "/allday-1.ics" }
                    .OrderBy(l => l), server.Log.Where(l => !l.StartsWith("REPORT")).OrderBy(l => l));
                Assert.Contains("Holiday (changed)", server.Resources[col + "/allday-1.ics"]);
                string[] onServer = Uids(string.Concat(server.Resources.Values));
                // Six UIDs: the added event and the rest of the sample minus single-1, plus
                // on-server, which only the server held before.
                Assert.Equal(new[] { added.UID.Value, "allday-1", "on-server", "todo-done", "todo-open", "weekly-1" }.OrderBy(u => u), onServer);
                // The calendar file and its _bak baseline must both hold the refetched collection,
                // with the server-only to-do and the edited summary.
                foreach (string path in new[] { work.LocalPath, work.LocalPath + "_bak" })
                {
                    string ics = File.ReadAllText(path);
                    Assert.Equal(onServer, Uids(ics));
                    Assert.Contains("Holiday (changed)", ics);
                }
            }
        }

        // A VTIMEZONE fetched with a mixed-case TZID folded by a tab keeps both, so the event follows the zone (+03:00).
        [Fact]
        public void FetchedTimeZoneKeepsItsTzidAndTabFold()
        {
            CalendarInfo work = TestCalendars.Load(("work", EventEditTests.Empty)).GetAllCalendars()[0];
            using (CalDavDouble server = new CalDavDouble())
            {
                // The TZID value is folded onto a continuation line that starts with a tab;
                // unfolding drops the CRLF and the tab, which gives Test/Zone, the TZID that
                // DTSTART names.
                server.Resources["/v1/radicale/" + TestCalendars.UnionId + "/work/call.ics"] = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" +
                    "BEGIN:VTIMEZONE\r\nTZID:Test/\r\n\tZone\r\nBEGIN:STANDARD\r\nDTSTART:19700101T000000\r\nTZOFFSETFROM:+0300\r\n" +
                    "TZOFFSETTO:+0300\r\nEND:STANDARD\r\nEND:VTIMEZONE\r\nBEGIN:VEVENT\r\nUID:call\r\n" +
                    "DTSTART;TZID=Test/Zone:20260304T100000\r\nSUMMARY:Call\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
                LoginWindow.AccessToken = new RestClient.AccessToken { Token = "token" };
                Assert.True(work.CalObject.SyncWithRemote());
                // 10:00 in a zone at +03:00 is 07:00 UTC.
                Assert.Equal(new DateTime(2026, 3, 4, 7, 0, 0), work.CalObject.Events.Single().DTStart.UTC);
                Assert.Contains("TZID:Test/Zone", File.ReadAllText(work.LocalPath));
            }
        }

        // Straight calls: PUTs answered 201 Created (add) or 204 No Content (modify) succeed, GET reads the component
        // from its collection, and the etag query goes as a REPORT whose filter leaves the to-do out.
        [Fact]
        public void ComponentCallsAndEtagQuery()
        {
            Event meeting = TestCalendars.Load(("work", TestCalendars.Sample)).GetAllCalendars()[0].CalObject.Events[0];
            using (CalDavDouble dav = new CalDavDouble())
            {
                LoginWindow.AccessToken = new RestClient.AccessToken { Token = "token" };
                CalDavServer server = new CalDavServer(TestCalendars.UnionId);
                // The first PUT creates the resource and gets 201; the second replaces it and gets
                // 204.
                Assert.True(server.AddUniqueComponent("work", meeting));
                Assert.True(server.ModifyUniqueComponent("work", meeting));
                Assert.Contains("SUMMARY:Team meeting", server.GetUniqueComponentByUid("work", meeting.UID.Value));
                string col = "/v1/radicale/" + TestCalendars.UnionId + "/work/";
                // Written straight into the double after the PUTs, so only the REPORT can see it.
                dav.Resources[col + "todo.ics"] = "BEGIN:VCALENDAR\r\nBEGIN:VTODO\r\nUID:todo\r\nEND:VTODO\r\nEND:VCALENDAR\r\n";
                // The double reports each resource's path as its etag, so the expected value is
                // the event's path.
                Assert.Equal(col + meeting.UID.Value + ".ics", server.GetEtag(new DateTime(2026, 3, 1), new DateTime(2026, 4, 1)));
            }
        }

        [Fact]
        public void NewCalendarOnAServerAnswering201IsAddedAtOnce()
        {
            TestCalendars.Load(("work", EventEditTests.Empty));
            using (new CalDavDouble())
            {
                LoginWindow.AccessToken = new RestClient.AccessToken { Token = "token" };
                GUI.FormCalendarManagement form = new GUI.FormCalendarManagement(Setting.Instance().AppCalendarFile);
                form.Show();
                Ui.Get<System.Windows.Forms.TextBox>(form, "txtBoxName").Text = "家庭";
                // The double answers MKCOL with 201 Created, and the new name must reach the list
                // straight after the click.
                Assert.Empty(Ui.CloseMessageBoxes(() => Ui.Click(form, "btnNew_Click")));
                Assert.Contains("家庭", Ui.Get<System.Windows.Forms.ListBox>(form, "lstCalendars").Items.Cast<string>());
                form.Close();
            }
        }
    }
}
