/*
 * Speaks CalDAV over HTTP for one signed-in user: it lists calendar collections, downloads their
 * events and to-dos as a single iCalendar, reads ETag and CTag change markers, and creates,
 * updates and deletes collections and components. Every request comes from GetHttpWebRequest,
 * which adds the common headers and the access token from LoginWindow; most methods then write a
 * UTF-8 XML or iCalendar body before reading the response. All calls share the instance field
 * urlPath, which is the base address plus the id given to the constructor. Methods that address
 * children append a trailing slash to it in place. GetUniqueComponentFromStream turns REPORT
 * replies back into iCalendar text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using DDay.iCal;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// One calendar collection as listed by GetCalendars. ID is the path segment derived from its
    /// href, Name is its display name, and Color is the calendar-color value, left null when the
    /// server sends none.
    /// </summary>
    public class Collection
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
    }

    public class CalDavServer
    {
        /// <summary>
        /// Kept apart from urlPath so that GetCalendars can strip it out of returned hrefs when it
        /// derives collection IDs.
        /// </summary>
        private string openID;

        /// <summary>
        /// Domain is static, so it is already set when this initializer runs for each new instance;
        /// assigning Domain later affects only instances created afterwards.
        /// </summary>
        private string urlPath = "https://" + Domain + "/v1/radicale/";

        private string subscribeUrlPath = "https://" + Domain + "/v1/subscribe/";

        public CalDavServer(string openid)
        {
            this.openID = openid;
            // urlPath now ends with the id and no slash; for example, openid abc gives
            // .../v1/radicale/abc, and methods that address children add the slash later.
            urlPath += openid;
        }

        public static string Domain = "bridanex.cytetra.example";

        /// <summary>
        /// Sends a Depth 1 PROPFIND for current-user-principal and returns the trimmed href text.
        /// It returns an empty string when the reply has no multistatus root or no such href. HTTP
        /// and XML errors propagate to the caller.
        /// </summary>
        public string GetPrincipal(string url)
        {
            string ret = "";

            //set the Http Reqeust header including useragent, credentials
            HttpWebRequest _http_request = GetHttpWebRequest(url, "PROPFIND", "text/xml; charset=utf-8", false, "", "1");

            string requestString = @"
                <A:propfind xmlns:A='DAV:'>
                <A:prop>
                <A:current-user-principal/>
                </A:prop>
                </A:propfind>";
            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);
            // ContentLength is the UTF-8 byte count and must be set before GetRequestStream is
            // opened; closing the stream completes the body so that GetResponse can send the
            // request.
            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            using (WebResponse response = _http_request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = new XmlDocument();
                doc.Load(stm);

                XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
                nsm.AddNamespace("D", "DAV:");

                //Query the prop xml node for modify Event ETag and URL 
                if (doc.SelectSingleNode("D:multistatus", nsm) != null)
                {
                    // This absolute path matches only the first response, so a reply listing
                    // several principals yields the first one.
                    string xmlPath = "/D:multistatus/D:response/D:propstat/D:prop/D:current-user-principal/D:href";
                    XmlNode _value = doc.SelectSingleNode(xmlPath, nsm);
                    if (_value != null)
                    {
                        ret = _value.InnerText;
                    }
                }
                return ret.Trim();
            }
        }

        /// <summary>
        /// Lists the collections under urlPath with a Depth 1 PROPFIND for displayname and
        /// calendar-color, and returns an empty list when the reply has no multistatus root.
        /// </summary>
        public List<Collection> GetCalendars()
        {
            List<Collection> res = new List<Collection>();

            //set the Http Reqeust header including useragent, credentials
            HttpWebRequest _http_request = GetHttpWebRequest(urlPath, "PROPFIND", "text/xml; charset=utf-8", false, "", "1");

            string requestString = @"
                    <A:propfind xmlns:A='DAV:' xmlns:I='http://apple.com/ns/ical/'>
                    <A:prop>
                    <A:displayname/>
                    <A:posterImage/>
                    <I:calendar-color/>
                    </A:prop>
                    </A:propfind>";
            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);
            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();
            using (WebResponse response = _http_request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = new XmlDocument();
                doc.Load(stm);

                XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
                nsm.AddNamespace("D", "DAV:");
                nsm.AddNamespace("I", "http://apple.com/ns/ical/");

                //Query the prop xml node for modify Event ETag and URL 
                XmlNode prop = doc.SelectSingleNode("D:multistatus", nsm);

                if (prop != null)
                {
                    // XPath positions are 1-based, so response[i] walks the multistatus children;
                    // when a position has no response, its lookups return null and the check below
                    // skips it.
                    for (int i = 1; i <= prop.ChildNodes.Count; i++)
                    {
                        string hrefXmlPath = "/D:multistatus/D:response[" + i + "]/D:href";
                        string displayNameXmlPath = "/D:multistatus/D:response[" + i + "]/D:propstat/D:prop/D:displayname";
                        string colorXmlPath = "/D:multistatus/D:response[" + i + "]/D:propstat/D:prop/I:calendar-color";
                        XmlNode _href = prop.SelectSingleNode(hrefXmlPath, nsm);
                        XmlNode _displayname = prop.SelectSingleNode(displayNameXmlPath, nsm);
                        XmlNode _color = prop.SelectSingleNode(colorXmlPath, nsm);

                        // Entries without a non-empty href or displayname are dropped, so a
                        // collection reported without a display name never appears in the list.
                        if (_href != null && _displayname != null
                            && !string.IsNullOrEmpty(_href.InnerText)
                            && !string.IsNullOrEmpty(_displayname.InnerText))
                        {
                            Collection collection = new Collection();
                            collection.Name = _displayname.InnerText;
                            // Every occurrence of openID is removed from the href and the
                            // surrounding slashes are trimmed; for example, an href of /abc/work/
                            // with openID abc becomes work.
                            collection.ID = _href.InnerText.Replace(this.openID, "").Trim(new char[] { '/' });

                            // 包含有分隔符，需判断是否是substribe的数据
                            if (_displayname.InnerText.Contains(";"))
                            {
                                // Only a display name with exactly three ';'-separated parts is
                                // cut to its first part: Holidays;x;y gives Holidays, while a;b
                                // keeps the full text.
                                string[] strInfos = _displayname.InnerText.Split(';');
                                if (strInfos.Length == 3)
                                {
                                    collection.Name = strInfos[0];
                                }                                        
                            }

                            if (_color != null)
                            {
                                collection.Color = _color.InnerText;
                            }
                            
                            res.Add(collection);

                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Builds one iCalendar holding a collection's events and to-dos. Two REPORT
        /// calendar-queries run in turn, one filtered to VEVENT and one to VTODO. The component
        /// text from both replies goes between a VCALENDAR header and END:VCALENDAR, and the result
        /// is parsed by BaseCalendar.LoadFromString.
        /// </summary>
        public iCalendar GetCalendarICS(string collection)
        {
            //set the Http Reqeust header including useragent, credentials
            string xmlPath = urlPath + "/" + collection;
            string Depth = "1";
            HttpWebRequest _http_request = GetHttpWebRequest(xmlPath, "REPORT", "text/xml; charset=utf-8", false, "", Depth);
            // A second request object is needed because an HttpWebRequest can be sent only once.
            HttpWebRequest _http_request2 = GetHttpWebRequest(xmlPath, "REPORT", "text/xml; charset=utf-8", false, "", Depth);

            string requestString = @"<?xml version='1.0' encoding='utf-8' ?>
                        <C:calendar-query xmlns:D='DAV:'
                        xmlns:C='urn:ietf:params:xml:ns:caldav'>
                            <D:prop>
                                <C:calendar-data />
                            </D:prop>
                            <C:filter>
                                <C:comp-filter name='VCALENDAR'>
                                    <C:comp-filter name='VEVENT'/>
                                </C:comp-filter>
                            </C:filter>
                        </C:calendar-query>";

            string requestString2 = @"<?xml version='1.0' encoding='utf-8' ?>
                        <C:calendar-query xmlns:D='DAV:'
                        xmlns:C='urn:ietf:params:xml:ns:caldav'>
                            <D:prop>
                                
                                <C:calendar-data />
                            </D:prop>
                            <C:filter>
                                <C:comp-filter name='VCALENDAR'>
                                    <C:comp-filter name='VTODO'/>
                                </C:comp-filter>
                            </C:filter>
                        </C:calendar-query>";

            // The header ends in CRLF so that the first appended component starts on its own line.
            string icsString = "BEGIN:VCALENDAR\r\n" +
            "PRODID:-//Jalveren Inc//Desktop iCalendar//EN\r\nVERSION:2.0\r\n";

            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);
            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            using (WebResponse response = _http_request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                // When the reply is not parseable XML or lacks a multistatus root, the helper
                // returns null; appending null to a string adds nothing, so that half of the
                // calendar simply stays empty.
                icsString += GetUniqueComponentFromStream(stm);

                // The VTODO body is written while the first response is still open, but its
                // response is read only after this block has closed the first one.
                byte[] requestbuffer2 = Encoding.UTF8.GetBytes(requestString2);
                _http_request2.ContentLength = requestbuffer2.Length;
                Stream requestStream2 = _http_request2.GetRequestStream();
                requestStream2.Write(requestbuffer2, 0, requestbuffer2.Length);
                requestStream2.Close();
            }
            
            using (WebResponse response2 = _http_request2.GetResponse())
            {
                Stream stm = response2.GetResponseStream();
                icsString += GetUniqueComponentFromStream(stm);
                icsString += "END:VCALENDAR";
                return BaseCalendar.LoadFromString(icsString);
            }
        }

        /// <summary>
        /// Asks the user's root collection, at Depth 1, for the ETags of events overlapping the
        /// time range. It returns them joined with no separator, so the result can only be compared
        /// as a whole to detect a change.
        /// </summary>
        public string GetEtag(DateTime start, DateTime end)
        {

            // The slash is added to the shared field, so it stays for later calls, and EndsWith
            // keeps it from doubling.
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            //set the Http Reqeust header including useragent, credentials
            HttpWebRequest _http_request = GetHttpWebRequest(urlPath, @"REPORT", @"text/xml; charset=utf-8", false, "text/xml", "1");

            string requestString = @"<?xml version='1.0' encoding='utf-8' ?>
                        <C:calendar-query xmlns:D='DAV:'
                        xmlns:C='urn:ietf:params:xml:ns:caldav'>
                            <D:prop>
                                <D:getetag />
                             </D:prop>
                            <C:filter>
                                <C:comp-filter name='VCALENDAR'>
                                    <C:comp-filter name='VEVENT'>
                                        <C:time-range start='{0}' end='{1}'/>
                                    </C:comp-filter>
                                </C:comp-filter>
                            </C:filter>
                        </C:calendar-query>";
            // The time-range takes UTC times with a trailing "Z", so the caller's DateTime is
            // converted first. For example, 2:30 pm on the 5th at UTC+8 is sent as yyyyMMdd
            // followed by "T063000Z".
            requestString = string.Format(requestString,
                  start.ToUniversalTime().ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture),
                  end.ToUniversalTime().ToString("yyyyMMddTHHmmssZ", CultureInfo.InvariantCulture));

            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);

            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            using (WebResponse response = _http_request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = GetXMLFromStream(stm);
                return ParseEtags(doc);
            }
        }

        /// <summary>
        /// Reads the collection tag of the user's root with a Depth 0 PROPFIND, so only the root's
        /// own properties come back.
        /// </summary>
        public string GetCTag()
        {
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            //set the Http Reqeust header including useragent, credentials
            HttpWebRequest _http_request = GetHttpWebRequest(urlPath, @"PROPFIND", @"text/xml; charset=utf-8", false, "text/xml", "0");

            string requestString = @"<?xml version='1.0' encoding='utf-8' ?>
                        <D:propfind xmlns:D='DAV:'
                        xmlns:CS='http://calendarserver.org/ns/'>
                            <D:prop>
                                <CS:getctag />
                            </D:prop>
                        </D:propfind>";

            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);

            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            using (WebResponse response = _http_request.GetResponse())
            {
                Stream stm = response.GetResponseStream();
                XmlDocument doc = GetXMLFromStream(stm);
                return ParseCTags(doc);
            }
        }

        /// <summary>
        /// Creates a calendar collection that accepts both VEVENT and VTODO. It returns true only
        /// on 200 OK or 201 Created.
        /// </summary>
        public bool CreateCollection(string collection,string name, string color)
        {
            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            // The collection name is appended as given, so it must already be a valid path
            // segment.
            var url = urlPath + collection;

            HttpWebRequest _http_request = GetHttpWebRequest(url, @"MKCOL", @"application/xml; charset=utf-8", false, "", "1");

            // SecurityElement.Escape turns XML metacharacters into entities, so a name such as A&B
            // is sent as A&amp;B and cannot break the markup.
            string requestString = "<mkcol xmlns=\"DAV:\" xmlns:C=\"urn:ietf:params:xml:ns:caldav\" xmlns:CR=\"urn:ietf:params:xml:ns:carddav\" xmlns:I=\"http://apple.com/ns/ical/\" xmlns:INF=\"http://inf-it.com/ns/ab/\">\n  <set>\n    <prop>\n      <resourcetype>\n        <collection/>\n        <C:calendar/>\n      </resourcetype>\n      <C:supported-calendar-component-set>\n        <C:comp name=\"VEVENT\"/>\n        <C:comp name=\"VTODO\"/>\n      </C:supported-calendar-component-set>\n      <displayname>" + System.Security.SecurityElement.Escape(name) + "</displayname>\n      <I:calendar-color>" + System.Security.SecurityElement.Escape(color) + "</I:calendar-color>\n      <C:calendar-description></C:calendar-description>\n    </prop>\n  </set>\n</mkcol>";
            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);

            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            HttpWebResponse response = null;

            try
            {
                // Error statuses make GetResponse throw a WebException, which is not caught here
                // and reaches the caller; the finally block still closes any response.
                response = (HttpWebResponse) _http_request.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
                {
                    return false;
                }
            }
            finally
            {
                if (response != null) response.Close();
            }

            return true;
        }

        // 删除
        public bool DeleteCollection(string collection)
        {
            // 默认不能删除
            if ("f63f6721-5b6e-4760-8c85-231bf095ff6a-default" == collection)
            {
                // The fixed default collection id is refused locally, without sending any request.
                return false;
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            // 创建http请求
            var requestUrl = urlPath + collection;
            // Unlike CreateCollection, this method logs failures through SysLog and returns false.
            // Only 200 OK counts as success, so a 204 No Content reply also returns false.
            HttpWebRequest _http_request = GetHttpWebRequest(requestUrl, @"DELETE", @"application/xml; charset=utf-8", false, "", "1");

            string requestString = @"<?xml version='1.0' encoding='utf-8'?>
                          <propfind xmlns='AV:'
                                  xmlns:C='urn:ietf:params:xml:ns:caldav'
                                  xmlns:CR='urn:ietf:params:xml:ns:carddav'
                                  xmlns:I='http://apple.com/ns/ical/'
                                  xmlns:INF='http://inf-it.com/ns/ab/'
                                  xmlns:RADICALE='http://radicale.org/ns/' >
                                <prop>
                                    <resourcetype/>
                                    <RADICALE:displayname/>
                                    <I:calendar-color/>
                                    <INF:addressbook-color/>
                                    <C:calendar-description/>
                                    <C:supported-calendar-component-set/>
                                    <CR:addressbook-description/>
                                </prop>
                            </propfind>";

            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);
            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse) _http_request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
            }
            catch (WebException ex)
            {
                SysLog.AddLog(ex.Message);
            }
            catch (Exception ex)
            {
                SysLog.AddLog(ex.Message);
            }
            finally
            {
                if (response != null) response.Close();
            }
            return false;
        }


        // 取消订阅
        public bool DeleteSubscribe(string collection)
        {
            // 默认不能删除
            if ("f63f6721-5b6e-4760-8c85-231bf095ff6a-subscribe" == collection)
            {
                // The fixed subscribe collection id is refused locally.
                return false;
            }

            // Subscriptions live under subscribeUrlPath, which has no user id in it, and the slash
            // is added to that field in place.
            if (!subscribeUrlPath.EndsWith("/"))
            {
                subscribeUrlPath += "/";
            }

            // 创建http请求
            var requestUrl = subscribeUrlPath + collection;
            // An empty content type means no Content-Type header is set, and no body is written;
            // here only 204 No Content counts as success.
            HttpWebRequest _http_request = GetHttpWebRequest(requestUrl, @"DELETE", @"", false, "", "1");

            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)_http_request.GetResponse();
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return true;
                }
            }
            catch (WebException ex)
            {
                SysLog.AddLog(ex.Message);
            }
            catch (Exception ex)
            {
                SysLog.AddLog(ex.Message);
            }
            finally
            {
                if (response != null) response.Close();
            }
            return false;
        }

        /// <summary>
        /// Uploads the component with PUT to collection/UID.ics; because no If-None-Match is sent,
        /// this creates or overwrites the resource. A null component returns false, while a missing
        /// or blank UID throws.
        /// </summary>
        public bool ModifyUniqueComponent(string collection, DDay.iCal.Components.UniqueComponent component)
        {
            if (null == component)
            {
                return false;
            }
            if (null == component.UID.Value || component.UID.Value.Trim() == "")
            {
                throw new System.Exception("Invalid UID.");
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            //set the Http Reqeust header including useragent, credentials
            var url = urlPath + collection + "/" + component.UID.Value + ".ics";
            HttpWebRequest _http_request = GetHttpWebRequest(url, @"PUT", @"text/plain; charset=utf-8", false, "", "1");

            string requestString = ParseUniqueComponentToString(component);
            // A TRIGGER value of bare P is not a valid RFC 5545 duration, so it is rewritten as
            // PT0S, a zero-length offset; requiring CRLF right after P leaves values such as P1D
            // untouched.
            requestString = requestString.Replace("TRIGGER:P\r\n", "TRIGGER:PT0S\r\n");
            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);
            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            using (HttpWebResponse response = (HttpWebResponse) _http_request.GetResponse())
            {
                // 200, 201 and 204 count as success. Error statuses throw from GetResponse.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created
                    || response.StatusCode == HttpStatusCode.NoContent)
                {
                     return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the component and its UID, then hands off to the UID overload, which builds the
        /// URL and sends the DELETE.
        /// </summary>
        public bool DeleteUniqueComponent(string collection, DDay.iCal.Components.UniqueComponent component)
        {
            if (null == component)
            {
                return false;
            }
            if (null == component.UID.Value || component.UID.Value.Trim() == "")
            {
                throw new System.Exception("Invalid UID.");
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            return DeleteUniqueComponent(collection, component.UID.Value);
        }

        /// <summary>
        /// Sends DELETE for collection/UID.ics. Only 200 OK returns true, so a 204 No Content reply
        /// yields false, and error statuses throw from GetResponse.
        /// </summary>
        public bool DeleteUniqueComponent(string collection, string UID)
        {
            if (null == UID || UID.Trim() == "")
            {
                throw new System.Exception("Invalid UID.");
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            var url = urlPath + collection + "/" + UID + ".ics";
            //set the Http Reqeust header including useragent, credentials
            HttpWebRequest _http_request = GetHttpWebRequest(url, @"DELETE", @"text/plain; charset=utf-8", false, "", "1");

            using (WebResponse response = _http_request.GetResponse())
            using (HttpWebResponse responseHttp = (HttpWebResponse) response)
            {
                if (responseHttp.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Creates the component with a create-only PUT: If-None-Match: * asks the server to refuse
        /// when collection/UID.ics already exists, and GetResponse then throws instead of
        /// overwriting.
        /// </summary>
        public bool AddUniqueComponent(string collection, DDay.iCal.Components.UniqueComponent component)
        {
            if (null == component)
            {
                return false;
            }
            if (null == component.UID.Value || component.UID.Value.Trim() == "")
            {
                throw new System.Exception("Invalid UID.");
            }

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }
            
            //set the Http Reqeust header including useragent, credentials
            var url = urlPath + collection + "/" + component.UID.Value + ".ics";
            HttpWebRequest _http_request = GetHttpWebRequest(url, @"PUT", @"text/plain; charset=utf-8", true, "", "0");

            string requestString = ParseUniqueComponentToString(component);
            requestString = requestString.Replace("TRIGGER:P\r\n", "TRIGGER:PT0S\r\n");
            byte[] requestbuffer = Encoding.UTF8.GetBytes(requestString);
            _http_request.ContentLength = requestbuffer.Length;
            Stream requestStream = _http_request.GetRequestStream();
            requestStream.Write(requestbuffer, 0, requestbuffer.Length);
            requestStream.Close();

            using (HttpWebResponse response = (HttpWebResponse)_http_request.GetResponse())
            {
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created)
                {
                     return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Fetches collection/UID.ics. The "Entity" header value becomes the stored tag.
        /// </summary>
        public string GetUniqueComponentByUid(string collection, string UID)
        {

            if (!urlPath.EndsWith("/"))
            {
                urlPath += "/";
            }

            //set the Http Reqeust header including useragent, credentials
            var url = urlPath + collection + "/" + UID + ".ics";
            // A GET carries no body, but the shared builder still sets the content type and the
            // Accept header.
            HttpWebRequest _http_request = GetHttpWebRequest(url, @"GET",
                @"text/calendar; charset=utf-8", false, "text/xml", "1");

            using (WebResponse response = _http_request.GetResponse())
            {
                StreamReader readStream = new StreamReader(response.GetResponseStream());
                // When the reply has no Entity header, the indexer yields null, so the inserted
                // line is just DCETAG: with an empty value.
                return GetUniqueComponentFromString(readStream.ReadToEnd(), response.Headers["Entity"]);
            }
        }

        /// <summary>
        /// Replaces every occurrence of the fixed invalid CREATED value with the first DTSTAMP's
        /// date-time plus Z, or with a fixed fallback stamp when the text has no DTSTAMP. Text
        /// without that value is returned unchanged.
        /// </summary>
        private string HandleInvalidCreatedTime(string icalString)
        {
            if (icalString.Contains("CREATED:00001231T000000Z"))
            {
                string strResult;
                int strIndex = icalString.IndexOf("DTSTAMP:");
                if (strIndex >= 0)
                {
                    // strIndex + 8 skips the DTSTAMP: prefix, and 15 characters cover exactly
                    // yyyyMMddTHHmmss, so a stamp that ends in Z still gets only one Z.
                    string strTime = icalString.Substring(strIndex + 8, 15) + "Z";
                    strResult = icalString.Replace("CREATED:00001231T000000Z",
                        "CREATED:" + strTime);
                } else
                {
                    strResult = icalString.Replace("CREATED:00001231T000000Z",
                        "CREATED:19801231T000000Z");
                }

                return strResult;
            }

            return icalString;
        }

        #region support functions
        /// <summary>
        /// Builds every request this class sends. depth fills the WebDAV Depth header, where 0
        /// targets only the resource and 1 also its direct children. ifNoneMatch adds
        /// If-None-Match: * for create-only PUTs.
        /// </summary>
        private HttpWebRequest GetHttpWebRequest(
            string url, string method, string contentType, bool ifNoneMatch, string accept, string depth)
        {
            HttpWebRequest __http_request = (HttpWebRequest)WebRequest.Create(url);


            //一定要设置，否则速度特别慢
            __http_request.ServicePoint.Expect100Continue = false;
            // With Expect100Continue off, the body goes out at once instead of after a 100
            // Continue round trip; keep-alive, shared authenticated connections and
            // pre-authentication let later requests reuse one connection.
            __http_request.KeepAlive = true;
            __http_request.UnsafeAuthenticatedConnectionSharing = true;
            __http_request.PreAuthenticate = true;

            __http_request.Method = method;
            if (!string.IsNullOrEmpty(contentType))
            {
                __http_request.ContentType = contentType;
            }
            if (ifNoneMatch)
            {
                __http_request.Headers.Set("If-None-Match", "*");
            }
            __http_request.Headers.Set("Pragma", "no-cache");
            __http_request.Headers.Set("Cache-Control", "no-cache");
            // An empty accept leaves the default Accept header in place.
            if (accept != "")
            {
                __http_request.Accept = accept;
            }

            __http_request.Headers.Add("Accept-Charset",
               "utf-8,*;q=0.1");
            __http_request.Headers.Add("Accept-Language",
                "en-us,en;q=0.5");
            // This Add overload takes a single name:value string.
            __http_request.Headers.Add("Depth:" + depth);
            // The token is read from LoginWindow.AccessToken each time a request is built and is
            // used as the whole Authorization value, with no scheme added here.
            __http_request.Headers.Add(HttpRequestHeader.Authorization,
                LoginWindow.AccessToken.Token);

            __http_request.UserAgent = "Desktop iCalendar";

            return __http_request;
        }

        /// <summary>
        /// Wraps one component in a VCALENDAR envelope, placing every time zone of its owning
        /// iCalendar before the component text. A serialization exception is swallowed and leaves
        /// that part empty, so the envelope is still returned without the missing text.
        /// </summary>
        string ParseUniqueComponentToString(DDay.iCal.Components.UniqueComponent component)
        {
            DDay.iCal.Serialization.iCalendar.Components.UniqueComponentSerializer serializer = new DDay.iCal.Serialization.iCalendar.Components.UniqueComponentSerializer(component);
            string strTimeZones = "";
            string strResult = "";
            try
            {
                foreach (DDay.iCal.Components.iCalTimeZone currTimeZone in component.iCalendar.TimeZones)
                {
                     DDay.iCal.Serialization.iCalendar.Components.ComponentBaseSerializer zoneSerializer = new DDay.iCal.Serialization.iCalendar.Components.ComponentBaseSerializer(currTimeZone);
                    strTimeZones = strTimeZones + zoneSerializer.SerializeToString();
                }
            }
            catch { }
            try
            {

                strResult = serializer.SerializeToString();
            }
            catch { }
            return @"BEGIN:VCALENDAR
PRODID:-Bridanex//Desktop iCalendar
VERSION:2.0
CALSCALE:GREGORIAN
" + strTimeZones + strResult
 + @"END:VCALENDAR
";
        }
        /// <summary>
        /// Extracts the VEVENT span, or failing that the VTODO span, from the first BEGIN line to
        /// the last END line. Unless the text already has a DCETAG line, it inserts one with the
        /// given etag right after BEGIN; for example, BEGIN:VEVENT CRLF UID:x with etag "e1"
        /// becomes BEGIN:VEVENT CRLF DCETAG:"e1" CRLF UID:x. The result is empty when neither kind
        /// is present or any exception occurs.
        /// </summary>
        private string GetUniqueComponentFromString(string pString, string etag)
        {
            // Tabs become spaces; iCalendar accepts both as the lead character of a folded line,
            // so folded lines stay folded.
            string iCalString = pString.Replace('\t', ' ');

            try
            {
                string strEventString = "";
                if (iCalString.Contains("BEGIN:VEVENT"))
                {
                    int strBeginIndex = iCalString.IndexOf("BEGIN:VEVENT");
                    if (!iCalString.Contains("DCETAG:"))
                    {
                        // 12 is the length of BEGIN:VEVENT, so the new line follows it directly;
                        // because the insert happens before END is searched, the END index already
                        // includes the added text.
                        iCalString = iCalString.Insert(strBeginIndex + 12, "\r\nDCETAG:" + etag);
                    }
                    
                    // 10 is the length of END:VEVENT, so the span includes the closing line.
                    int strEndIndex = iCalString.LastIndexOf("END:VEVENT") + 10;
                    strEventString = iCalString.Substring(strBeginIndex, strEndIndex - strBeginIndex);
                } else if (iCalString.Contains("BEGIN:VTODO"))
                {
                    int strBeginIndex = iCalString.IndexOf("BEGIN:VTODO");
                    if (!iCalString.Contains("DCETAG:"))
                    {
                        // 11 and 9 are the lengths of BEGIN:VTODO and END:VTODO, used the same way
                        // as in the VEVENT branch.
                        iCalString = iCalString.Insert(strBeginIndex + 11, "\r\nDCETAG:" + etag);
                    }
                    int strEndIndex = iCalString.LastIndexOf("END:VTODO") + 9;
                    strEventString = iCalString.Substring(strBeginIndex, strEndIndex - strBeginIndex);
                }
                return strEventString;

            }
            catch { }

            return "";
        }

        /// <summary>
        /// Returns the first VTIMEZONE block, or null when there is none.
        /// </summary>
        private string GetTimeZoneFromString(string pString)
        {
            string iCalString = pString.Replace('\t', ' ');

            try
            {
                if (iCalString.Contains("BEGIN:VTIMEZONE") && iCalString.Contains("END:VTIMEZONE"))
                {
                    int strBeginIndex = iCalString.IndexOf("BEGIN:VTIMEZONE");
                    // Only the first END:VTIMEZONE is used, 13 being its length, so a second time
                    // zone in the same data is ignored.
                    int strEndIndex = iCalString.IndexOf("END:VTIMEZONE") + 13;
                    return iCalString.Substring(strBeginIndex, strEndIndex - strBeginIndex);
                }
            }
            catch { }
            return null;
        }

        private XmlDocument GetXMLFromStream(Stream stm)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stm);
            return doc;
        }

        /// <summary>
        /// Joins every getetag value in the document with no separator, so "a" and "b" give "a""b";
        /// no matches give an empty string.
        /// </summary>
        private string ParseEtags(XmlDocument doc)
        {
            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("D", "DAV:");

            XmlNodeList nodeList = doc.SelectNodes("//D:getetag", nsm);
            string etags = "";
            foreach (XmlNode node in nodeList)
            {

                etags += node.InnerText;
            }

            return etags;
        }

        /// <summary>
        /// Takes the first response's prop element and returns the text of its first child whose
        /// qualified name contains getctag, so any namespace prefix matches; it returns an empty
        /// string when none does.
        /// </summary>
        private string ParseCTags(XmlDocument doc)
        {
            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("D", "DAV:");

            XmlNode prop = doc.SelectSingleNode("//D:response/D:propstat/D:prop", nsm);
            string ctag = "";
            foreach (XmlNode node in prop.ChildNodes)
            {
                if (node.Name.Contains("getctag"))
                {
                    ctag = node.InnerText;
                    break;
                }
            }

            return ctag;
        }

        /// <summary>
        /// Turns a calendar-query multistatus reply into joined iCalendar component text. For each
        /// response with calendar-data it adds that data's VTIMEZONE once, then the extracted
        /// component tagged with the response's getetag, each followed by CRLF. Unparseable XML or
        /// a missing multistatus root gives null.
        /// </summary>
        private string GetUniqueComponentFromStream(Stream stm)
        {
            XmlDocument doc;
            try
            {
                doc = new XmlDocument();
                doc.Load(stm);
            }
            catch (Exception)
            {
                return null;
            }

            XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("D", "DAV:");
            nsm.AddNamespace("C", "urn:ietf:params:xml:ns;caldav");

            //Query the prop xml node for modify Event ETag and URL 
            XmlNode prop = doc.SelectSingleNode("D:multistatus", nsm);

            if (null == prop)
            {
                return null;
            }
            string strComponents = "";
            for (int i = 1; i <= prop.ChildNodes.Count; i++)
            {
                string xmlPath = "/D:multistatus/D:response[" + i + "]/D:propstat/D:prop";
                XmlNode _prop = doc.SelectSingleNode(xmlPath, nsm);
                XmlNode _calenarData = null;
                string _etag = "";
                // Children are matched by qualified names containing calendar-data or getetag, so
                // the server's choice of prefix does not matter; _etag stays empty when there is
                // no getetag.
                if (_prop != null)
                {
                    foreach (XmlNode node in _prop.ChildNodes)
                    {
                        if (node.Name.Contains("calendar-data"))
                        {
                            _calenarData = node;
                        } else if (node.Name.Contains("getetag"))
                        {
                            _etag = node.InnerText;
                        }
                    }
                    if (_calenarData != null)
                    {
                        string strTimeZone = GetTimeZoneFromString(_calenarData.InnerText);
                        // A time zone is skipped when its exact text is already present, so
                        // several events that share one zone add it only once.
                        if (null != strTimeZone && !strComponents.Contains(strTimeZone))
                        {
                            strComponents += strTimeZone + "\r\n";
                        }

                        strComponents += GetUniqueComponentFromString(_calenarData.InnerText, _etag) + "\r\n";
                    }                        


                }
            }

            // The CREATED values are replaced over the combined text, after all components are
            // collected.
            return HandleInvalidCreatedTime(strComponents);
        }
        #endregion
    }
}
