using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using DDay.iCal;
using DDay.iCal.Components;
using System.IO;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;

namespace DesktopiCalendar.Kernel.Calendars
{
    /// <summary>
    /// ICS-based multi-calendar manager
    /// </summary>
    [XmlRoot("Root")]
    public class CalendarManager
    {
        /// <summary>
        /// Guards creation in Instance(), so only one manager is built even when several threads
        /// ask at the same moment.
        /// </summary>
        private static object instanceLock = new object();
        /// <summary>
        /// Holds the single manager. When a saved file exists it is replaced by the deserialized
        /// object, so callers should keep going through Instance() instead of holding on to an
        /// earlier reference.
        /// </summary>
        private static CalendarManager instance = null;
        private static Setting objSetting = Setting.Instance();

        /// <summary>
        /// Read once when the type is initialised, so loading and SaveToFile both use the path the
        /// setting held at that moment.
        /// </summary>
        private static String cfgFilename = objSetting.AppCalendarFile;
        /// <summary>
        /// Rebuilt by BuildCalendarCollection from the active calendars that have data loaded.
        /// </summary>
        private iCalendarCollection calCollection = new iCalendarCollection();

        /// <summary>
        /// Guards reads and writes of the category lists and SaveToFile. The snapshot methods copy
        /// under it, so their callers can iterate afterwards without holding it.
        /// </summary>
        private object listMutex = new object();

        /// <summary>
        /// Filled with ten colours by InitColors during the first Instance() call. GetDefaultColor
        /// indexes it modulo 10, so it is empty until then.
        /// </summary>
        private static List<Color> colors = new List<Color>();

        /// <summary>
        /// Serialised account list. Each account carries its own UnionID and category list, and
        /// ListCategory picks the one that matches UnionId.
        /// </summary>
        [XmlArray("Bridanexs")]
        public volatile List<Bridanex> ListAccount = new List<Bridanex>();

        /// <summary>
        /// Account ID, Bridanex user ID or Google user informatio, etc.
        /// </summary>
        [XmlElement("Bridanex")]
        public String OpenId { get; set; }

        /// <summary>
        /// Bridanex union ID, only unique in Bridanex. When sync with Google, need to update this because Google open id is unique among all Google users.
        /// Bridanex ID from login, and be the last update from server (from Google) for other type accounts.
        /// </summary>
        [XmlElement("UnionID")]
        public String UnionId { get; set; }

        [XmlElement("LastLoginDT")]
        public DateTime LastLogin { get; set; }

        /// <summary>
        /// Reset to false by the constructor and written back by SaveToFile.
        /// </summary>
        [XmlElement("NeedUpdate")]
        public bool NeedUpdate { get; set; }

        /// <summary>
        /// Nothing is stored here. It returns the live category list of the account whose UnionID
        /// equals UnionId, so changes made through it change ListAccount and are saved with it. It
        /// is null when UnionId is empty or no account matches. GetAllCalendars, GetCalendars and
        /// LoadCalenar test for null; the other members that loop over it expect a matching
        /// account.
        /// </summary>
        [XmlIgnore]
        public List<CalendarCategory> ListCategory
        {
            get
            {
              if (String.IsNullOrEmpty(UnionId))
              {
                return null;
              }

                // If two accounts share the same UnionID, the first one in ListAccount wins.
                foreach (Bridanex oAccount in ListAccount)
                {
                  if (oAccount.UnionID == UnionId)
                  {
                    return oAccount.ListCategory;
                  }
                }
              return null;
            }
        }

        /// <summary>
        /// Both are raised only from SyncThread, so handlers run on the sync thread, and WinForms
        /// handlers have to marshal to the UI thread themselves.
        /// </summary>
        public event EventHandler CalendarListSyncEvent;
        public event EventHandler CalendarSyncEvent;

        private log4net.ILog log;
              
        /// <summary>
        /// Private, so managers come from Instance(). The sync thread is created here but not
        /// started until StartSyncThread. ListLock is left unset for Instance() to assign.
        /// </summary>
        private CalendarManager()
        {
            log = log4net.LogManager.GetLogger("DesktopiCalendar");
            NeedUpdate = false;
            this.SyncFailed = false;
            this.IsSyncing = false;
            syncThread = new Thread(new ThreadStart(this.SyncThread));
            // A foreground thread keeps the process running after the UI exits, so StopSyncThread
            // has to be called for the loop to return.
            syncThread.IsBackground = false;             
        }

        /// <summary>
        /// Call once on the manager returned by Instance(); Thread.Start throws if the thread was
        /// already started.
        /// </summary>
        public void StartSyncThread()
        {
            syncThread.Start();
        }

        private Thread syncThread;
        /// <summary>
        /// Set by SyncCalendars on other threads and cleared by the sync loop. It is volatile so
        /// the loop's polling sees the change without a lock.
        /// </summary>
        private volatile bool NeedSyncAllCalendars;
        /// <summary>
        /// Set by StopSyncThread. The loop checks it at several points, so a waiting thread returns
        /// within about a second.
        /// </summary>
        private volatile bool stopThread;

        /// <summary>
        /// Endless loop. Each pass reads the interval, takes a snapshot of the calendars, matches
        /// it against the server list, then either syncs the calendars that are due or waits up to
        /// two minutes. Exceptions from the per-calendar sync are not caught here.
        /// </summary>
        private void SyncThread()
        {
          // Delays the first pass by five seconds after the thread starts.
          Thread.Sleep(5000);
            while (true)
            {
                // Treated as minutes: below it is compared with elapsed seconds as interval * 60.
                int interval = objSetting.ObjGeneralSetting.SyncGoogleInterval;
                // Taken before the server matching. Calendars added in this pass are not in it and
                // are picked up on the next pass. Calendars removed in this pass stay in it until
                // the pass ends.
                List<CalendarInfo> lstOfCal = this.GetAllCalendars();
                List<CalendarInfo> syncList = new List<CalendarInfo>();

                if (stopThread)
                {
                    return;
                }

                // Between 21:00 and 05:00 the interval is at least an hour. Example: a setting of
                // 15 at 22:00 becomes 60. At 10:00 the floor below raises it to 20. A setting of
                // 90 stays 90 at any hour.
                if ((DateTime.Now.Hour >= 21 || DateTime.Now.Hour < 5) && interval < 60)
                {
                  interval = 60;
                }

                if (interval < 20)
                {
                  interval = 20;
                }

                #region Calendars add and delete sync
                try
                {
                  // Held across the server query and both loops, so RemoveCalendarInfo and
                  // CreateNewCalendar cannot run in between. The calls inside take listMutex,
                  // which keeps the ListLock-then-listMutex order.
                  lock (ListLock)
                  {
                    CalDavServer calDavServer = new CalDavServer(UnionId);
                    List<Collection> collections = calDavServer.GetCalendars();

                    // Server collections are matched to local calendars by CalendarID. Any
                    // collection with no local match is downloaded and added to the Default
                    // category.
                    foreach (Collection col in collections)
                    {
                      bool isExist = false;
                      foreach (CalendarInfo info in lstOfCal)
                      {
                        if (info.CalendarID == col.ID)
                        {
                          isExist = true;
                          break;
                        }
                      }

                      if (!isExist)
                      {
                        // AddCalDAVCalendar logs its own failures and returns false, but the save
                        // and both events follow either way. A failed collection is still missing,
                        // so the next pass tries it again.
                        this.AddCalDAVCalendar(col);
                        SaveToFile();
                        if (this.CalendarSyncEvent != null)
                        {
                          this.CalendarSyncEvent(this, new EventArgs());
                        }
                        if (this.CalendarListSyncEvent != null)
                        {
                          this.CalendarListSyncEvent(this, new EventArgs());
                        }
                      }
                    }

                    // Loops over the snapshot rather than the live lists, so RemoveCalendarInfo
                    // can change category lists without disturbing this loop.
                    foreach (CalendarInfo info in lstOfCal)
                    {
                      bool isExist = false;
                      foreach (Collection col in collections)
                      {
                        if (info.CalendarID == col.ID)
                        {
                          isExist = true;
                          break;
                        }
                      }
                      if (!isExist)
                      {
                        // false skips the server delete, because the server no longer lists this
                        // calendar. The local ICS file, its _bak copy and the registry entry are
                        // still removed.
                        this.RemoveCalendarInfo(info, false);
                        SaveToFile();
                        if (this.CalendarSyncEvent != null)
                        {
                          this.CalendarSyncEvent(this, new EventArgs());
                        }
                        if (this.CalendarListSyncEvent != null)
                        {
                          this.CalendarListSyncEvent(this, new EventArgs());
                        }
                      }
                    }
                  }
                }
                catch (Exception ex)
                {
                  // A failed server query, or a failed add or remove, ends the matching for this
                  // pass. The event sync below still runs on the snapshot.
                  SysLog.AddLog("SyncWithRemote, exception: " + ex.Message + "\n" + ex.StackTrace);
                }

                #endregion

                #region Calendar events sync

                // With no calendars the flags are cleared, so a SyncCalendars call made while the
                // list is empty only ends the wait early.
                if (lstOfCal.Count == 0)
                {
                    IsSyncing = false;
                    NeedSyncAllCalendars = false;
                    // Without a calendar the thread still waits, as below, before asking the server again.
                    for (int i = 0; i < 120 && !NeedSyncAllCalendars && !stopThread; ++i)
                    {
                        Thread.Sleep(1000);
                    }
                }
                
                else
                {
                    // Forced pass: every calendar is queued whatever its times are. The flag is
                    // cleared after queuing, so a SyncCalendars call during the uploads causes
                    // another full pass.
                    if (NeedSyncAllCalendars)
                    {
                        IsSyncing = true;
                        foreach (CalendarInfo objCal in lstOfCal)
                        {
                            syncList.Add(objCal);
                        }

                        NeedSyncAllCalendars = false;
                    }
                    
                    else
                    {
                        foreach (CalendarInfo objCal in lstOfCal)
                        {
                            // Calendars whose data is not loaded are never queued by the timed
                            // rules.
                            if (objCal.CalObject != null && objCal.CalObject.HasiCalObject)
                            {
                                // Read again on every pass, so an edit to the local ICS file is
                                // noticed through its write time.
                                objCal.LastModifyTime = File.GetLastWriteTime(objCal.LocalPath);
                                TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - objCal.LastModifyTime.Ticks);

                              //  1. user modifie locally, then sync after 10s.
                                if (objCal.LastModifyTime > objCal.LastSyncTime && ts.TotalSeconds >= 10)
                                {
                                    IsSyncing = true;
                                    syncList.Add(objCal);
                                }
                                else
                                {
                                    // Otherwise the calendar is due once a full interval has
                                    // passed since its last sync. Example: interval 20 and last
                                    // sync 11:40 → due from 12:00.
                                    ts = new TimeSpan(DateTime.Now.Ticks - (objCal.LastSyncTime).Ticks);
                                    if (ts.TotalSeconds >= interval * 60)
                                    {
                                        IsSyncing = true;
                                        syncList.Add(objCal);
                                    }
                                }
                            }
                        }


                    }

                    if (stopThread)
                    {
                        return;
                    }


                    // Nothing due: wait up to 120 one-second steps. The wait ends early for a
                    // forced sync and returns at once on stop.
                    if (syncList.Count == 0)
                    {
                        IsSyncing = false;

                        for (int i = 0; i < 120; ++i)
                        {
                            if (NeedSyncAllCalendars)
                            {
                                break;
                            }

                            if (stopThread)
                            {
                                return;
                            }
                            Thread.Sleep(1000);
                        }
                    }
                    
                    else
                    {
                        bool needSave = false;
                        foreach (CalendarInfo objCal in syncList)
                        {
                            if (stopThread)
                            {
                                return;
                            }

                            if (objCal.CalObject == null) // Just adding
                            {
                                continue;
                            }
                            // Only a true result raises CalendarSyncEvent.
                            if (objCal.CalObject.SyncWithRemote())
                            {
                                if (this.CalendarSyncEvent != null)
                                {
                                    this.CalendarSyncEvent(this, new EventArgs());
                                }
                            }

                            // Set after the call whatever the result. A failed calendar therefore
                            // waits for its next interval or a later local edit, and a file write
                            // made during SyncWithRemote is older than this time, so it does not
                            // count as a local change.
                            objCal.LastSyncTime = System.DateTime.Now;
                            // NeedSave flags are gathered so the manager file is written once
                            // after the loop, not once per calendar.
                            if (objCal.NeedSave)
                            {
                                objCal.NeedSave = false;

                                needSave = true;
                            }

                        }

                        if (needSave)
                        {
                            SaveToFile();
                        }
                    }
                }
                

                #endregion

            }
            
        }

        /// <summary>
        /// The first call creates the manager under instanceLock, gives it a ListLock and fills the
        /// colour table. If the config file exists, that object is replaced by the deserialized
        /// one, which gets its own ListLock and loads its calendars. SelectedCalendar is refreshed
        /// last.
        /// </summary>
        public static CalendarManager Instance()
        {
            lock (instanceLock)
            {
                // if there is no object, create one
                if (instance == null)
                {
                    // Thrown away when a saved file exists. Its constructor has still created an
                    // unstarted thread.
                    instance = new CalendarManager();
                    // ListLock is marked XmlIgnore and the constructor does not set it, so each
                    // new object gets one here; without it the lock statements would get null.
                    instance.ListLock = new object();
                    InitColors();

                    // if there is saved information on calendars
                    if (File.Exists(cfgFilename))
                    {
                        // Reads only the public members that are not marked XmlIgnore:
                        // ListAccount, OpenId, UnionId, LastLogin and NeedUpdate.
                        XmlSerializer oXmlSlz = new XmlSerializer(typeof(CalendarManager));

                        FileStream fs = null;
                        try
                        {
                          // Load
                          fs = new FileStream(cfgFilename, FileMode.Open,
                              FileAccess.Read, FileShare.Read);
                          // If Deserialize or LoadCalenar throws, the exception leaves Instance()
                          // after the finally closes the file. instance already holds an object,
                          // the blank one or the loaded one, so later calls return it without
                          // loading again and without setting SelectedCalendar.
                          instance = (CalendarManager)oXmlSlz.Deserialize(fs);
                          instance.ListLock = new object();
                          // Creates DavCalendar objects for CalDAV entries and sets the sync times
                          // the sync thread relies on.
                          instance.LoadCalenar();
                        }
                        finally
                        {
                          if (fs != null)
                          {
                            fs.Close();
                          }
                        }
                    }
                    // Also covers the case with no saved file, where it leaves null.
                    SelectedCalendar = GetSelectedCalendar();
                }
            }
            return instance;
        }

        /// <summary>
        /// Static cache, so XmlSerializer never stores it. RemoveCalendarInfo and RemoveCategory
        /// clear it when the selected calendar goes away.
        /// </summary>
        [XmlIgnore]
        public static CalendarInfo SelectedCalendar = null;

        /// <summary>
        /// SelectedCalendar is just a cached variable for performance. Since we has select only one calendar, 
        /// so we need to put code here
        /// </summary>
        /// <returns></returns>
        public static CalendarInfo GetSelectedCalendar()
        {
            // Returns the first calendar across all categories whose IsSelected is set. Returns
            // null if none is selected or no manager exists yet.
            if (instance != null)
            {
                List<CalendarInfo> calendars = new List<CalendarInfo>();
                instance.GetCalendars(calendars);
                foreach (CalendarInfo calendarInfo in calendars)
                {
                    if (calendarInfo.IsSelected)
                    {
                        return calendarInfo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Puts a calendar in the category with the exact name given, or in "Default" when the name
        /// is blank. If no such category exists, a new CalendarCategory is created with whatever
        /// values its constructor gives and appended. Nothing is saved and no event is raised, so
        /// the caller follows up with SaveToFile.
        /// </summary>
        public void AddCalendarInfo(CalendarInfo calendarInfo, string categoryName = "")
        {
            CalendarCategory cateGory = null;
            
            // Called outside listMutex, and calendarInfo.CalObject must already be set.
            calendarInfo.CalObject.AttachPropertiestoCalendar();
            lock (listMutex)
            {
                // A name of only spaces, such as "  ", is treated as blank and goes to "Default".
                // A null categoryName would throw at Trim.
                if (categoryName.Trim() != "")
                {
                    foreach (CalendarCategory objCategory in ListCategory)
                    {
                        if (objCategory.Name == categoryName)
                        {
                            cateGory = objCategory;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (CalendarCategory category in this.ListCategory)
                    {
                        if (category.Name == "Default")
                        {
                            cateGory = category;
                            break;
                        }
                    }
                }
                if (cateGory == null)
                {
                    cateGory = new CalendarCategory();
                    ListCategory.Add(cateGory);
                }
                cateGory.ListItem.Add(calendarInfo);
            }
      
        }

    /// <summary>
    /// Add new calendar info with new category.
    /// </summary>
    /// <param name="category"></param>
    /// <param name="item"></param>
        public void AddCalendarInfo(CalendarCategory category, CalendarInfo item)
        {
            // Matches categories by CategoryId, not by name. If no category has that id, the
            // passed category object itself, holding item, is appended to the account's list.
            bool isInCategory = false;
            CalendarCategory cateGory = null;
            item.CalObject.AttachPropertiestoCalendar();
            lock (listMutex)
            {
              foreach (CalendarCategory objCategory in ListCategory)
              {
                if (objCategory.CategoryId == category.CategoryId)
                {
                  cateGory = objCategory;
                  isInCategory = true;
                  break;
                }
              }

              if (isInCategory)
              {
                cateGory.ListItem.Add(item);
              }
              else
              {
                category.ListItem.Add(item);
                ListCategory.Add(category);
              }
            }
        }

        /// <summary>
        /// Count calendars in all categories
        /// </summary>
        /// <returns></returns>
        public int GetCalendarTotalNum()
        {
            int iNum = 0;
            lock (listMutex)
            {
                foreach (CalendarCategory objCategory in this.ListCategory)
                {
                    foreach (CalendarInfo objCalInfo in objCategory.ListItem)
                    {
                        ++iNum;
                    }
                }
            }
            return iNum;
        }

        /// <summary>
        /// set all other calendar as default = false and set this calendar as default = true
        /// </summary>
        /// <param name="info"></param>
        public void SetDefaultCalendar(CalendarInfo info)
        {
            // Matches by CalendarID, so an equal copy of the calendar works too. If nothing
            // matches, every calendar ends with AsDefault false. The flags change only in memory
            // until SaveToFile.
            List<CalendarInfo> lstCalendarInfo = new List<CalendarInfo>();
            this.GetCalendars(lstCalendarInfo);
            foreach (CalendarInfo calendarInfo in lstCalendarInfo)
            {
                if (calendarInfo.CalendarID == info.CalendarID)
                {
                    calendarInfo.AsDefault = true;
                }
                else
                {
                    calendarInfo.AsDefault = false;
                }
            }
        }

        /// <summary>
        /// Takes ListLock and then listMutex, the same order the sync thread uses; Monitor locks
        /// are reentrant, so the call from inside the sync thread's ListLock block works. Returns
        /// true only when the calendar was found and, if asked, the server delete succeeded.
        /// </summary>
        public bool RemoveCalendarInfo(CalendarInfo info, bool deleteFromServer = true)
        {
            // lock while searching the right Category and while removing
            lock (ListLock)
            lock (listMutex)
            {
                // Searches every category for this calendar and works on the first category whose
                // list contains it.
                foreach (CalendarCategory objCalCategory in ListCategory)
                {
                    if (objCalCategory.ListItem.Contains(info))
                    {
                        bool isOk = true;
                        if (deleteFromServer)
                        {
                            CalDavServer calDavServer = new CalDavServer(UnionId);
                            // Read-only calendars come from collections whose ID ends in
                            // "subscribe" (see AddCalDAVCalendar), so only the subscription is
                            // dropped and the collection is not deleted.
                            if (info.IsReadOnly)
                            {
                                isOk = calDavServer.DeleteSubscribe(info.CalendarID);
                            }
                            else
                            {
                                isOk = calDavServer.DeleteCollection(info.CalendarID);
                            }
                        }

                        // If the server refuses, nothing local changes and the method ends up
                        // returning false.
                        if (isOk)
                        {
                            if (info == SelectedCalendar)
                            {
                                SelectedCalendar = null;
                            }
                            objCalCategory.ListItem.Remove(info);
                            info.RemoveCalenarInfoInReg("");
                            try
                            {
                                // File errors are ignored. The calendar has already left the list,
                                // so the result is true even if its files remain.
                                File.Delete(info.LocalPath);
                                File.Delete(info.LocalPath + "_bak");
                            }
                            catch (System.Exception)
                            {
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Drops cal onto destCal. Within one category the two swap places: [A,B,C] moving C onto A
        /// gives [C,B,A]. Across categories cal is inserted at destCal's index: dest [X,Y], moving
        /// C onto Y gives [X,C,Y], and C leaves its source. Moving a calendar onto itself, by
        /// CalendarID, returns false.
        /// </summary>
        public bool MoveCalendarTo(CalendarInfo cal, CalendarInfo destCal)
        {
            if (cal.CalendarID == destCal.CalendarID)
            {
                return false;
            }
            CalendarCategory sourCate = GetCategoryByCalendar(cal);
            CalendarCategory destCate = GetCategoryByCalendar(destCal);

            if (sourCate == null)
            {
                return false;
            }
            if (destCate == null)
            {
                return false;
            }

            lock (listMutex)
            {
                // Whether both are in one category is decided by comparing category Names.
                if (destCate.Name == sourCate.Name)
                {
                    ExchangeItem(destCate.ListItem.IndexOf(destCal), destCate.ListItem.IndexOf(cal), destCate);
                    return true;
                }

                destCate.ListItem.Insert(destCate.ListItem.IndexOf(destCal), cal);
                sourCate.ListItem.Remove(cal);
            }
            return true;
        }

        /// <summary>
        /// Removes cal first, then inserts it at index in destCate. An index equal to Count appends
        /// and a larger one becomes 0. Example with three items left after removal: index 3
        /// appends, index 7 puts cal at the front. Returns false only when either category is
        /// missing.
        /// </summary>
        public bool MoveCalendarTo(CalendarInfo cal, CalendarCategory destCate, int index = 0)
        {
            CalendarCategory sourCate = GetCategoryByCalendar(cal);

            if (sourCate == null)
            {
                return false;
            }
            if (destCate == null)
            {
                return false;
            }
            lock (listMutex)
            {
                sourCate.ListItem.Remove(cal);
                if (index > destCate.ListItem.Count)
                {
                    index = 0;
                }
                destCate.ListItem.Insert(index, cal);
            }
            return true;
        }

        /// <summary>
        /// if the category name is existed
        /// </summary>
        public bool IsCategoryNameExist(CalendarCategory cate)
        {
            // A null category is never reported as a duplicate.
            if (cate == null)
            {
                return false;
            }
            foreach (CalendarCategory objCategory in this.ListCategory)
            {
                // Only another category, with a different CategoryId, counts as a clash, so
                // renaming a category to its current name is accepted.
                if (cate.Name == objCategory.Name && objCategory.CategoryId != cate.CategoryId)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Exact, case-sensitive comparison against a snapshot of all calendars.
        /// </summary>
        public bool IsUrlExists(string url)
        {
            foreach (CalendarInfo info in this.GetAllCalendars())
            {
                if (info.Url == url)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only takes the category out of the account's list. Its calendars' local files, registry
        /// entries and server collections stay, and nothing is saved here.
        /// </summary>
        public void RemoveCategory(CalendarCategory item)
        {
            lock (listMutex)
            {
                if (ListCategory.Contains(item))
                {
                  foreach (CalendarInfo info in item.ListItem)
                  {
                    if (info == SelectedCalendar)
                    {
                      SelectedCalendar = null;
                    }
                  }
                  ListCategory.Remove(item);
                }
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing file. Holding listMutex keeps the category lists
        /// from changing while XmlSerializer walks them.
        /// </summary>
        public void SaveToFile()
        {
            lock (listMutex)
            {
                XmlSerializer oXmlSlz = new XmlSerializer(typeof(CalendarManager));
                using (FileStream fs = new FileStream(cfgFilename, FileMode.Create))
                {
                    try
                    {
                        oXmlSlz.Serialize(fs, this);
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new flat list in category order, or an empty list when ListCategory is null.
        /// The CalendarInfo objects themselves are shared, not copied.
        /// </summary>
        public List<CalendarInfo> GetAllCalendars()
        {
            List<CalendarInfo> allCalInfos = new List<CalendarInfo>();

            lock (listMutex)
            {
                if (this.ListCategory != null)
                {
                    foreach (CalendarCategory objCalCategory in this.ListCategory)
                    {
                        allCalInfos.AddRange(objCalCategory.ListItem.ToArray());
                    }
                }

            }

            return allCalInfos;
        }

        /// <summary>
        /// Same walk as GetAllCalendars, keeping only calendars whose CanCreateEvent is true.
        /// </summary>
        public List<CalendarInfo> GetEventCalendars()
        {
            List<CalendarInfo> allCalInfos = new List<CalendarInfo>();

            lock (listMutex)
            {
                foreach (CalendarCategory objCalCategory in this.ListCategory)
                {
                  foreach (CalendarInfo info in objCalCategory.ListItem)
                  {
                    if (info.CanCreateEvent)
                      allCalInfos.Add(info);
                  }
                }
            }

            return allCalInfos;
        }

        /// <summary>
        /// Keeps only calendars whose CanCreateTodo is true.
        /// </summary>
        public List<CalendarInfo> GetTodoCalendars()
        {
            List<CalendarInfo> allCalInfos = new List<CalendarInfo>();

            lock (listMutex)
            {
                foreach (CalendarCategory objCalCategory in this.ListCategory)
                {
                    foreach (CalendarInfo info in objCalCategory.ListItem)
                    {
                        if (info.CanCreateTodo)
                            allCalInfos.Add(info);
                    }
                }
            }

            return allCalInfos;
        }

      /// <summary>
      /// Clears the caller's list first, then fills it in category order under listMutex.
      /// </summary>
      public void GetCalendars(List<CalendarInfo> calendars)
      {
        calendars.Clear();

        lock (listMutex)
        {
          if (this.ListCategory != null)
          {
            foreach (CalendarCategory objCalCategory in this.ListCategory)
            {
              foreach (CalendarInfo info in objCalCategory.ListItem)
              {
                calendars.Add(info);
              }
            }
          }
        }
      }

        /// <summary>
        /// Get all events in the specified duration 
        /// </summary>
        /// <returns></returns>
        public void GetEvents(List<CalendarEvent> calendarEventList, DateTime startDate, DateTime endDate)
        {
            // The query to each calendar covers a month before startDate to a month after endDate.
            // Afterwards only occurrences overlapping [startDate, endDate] are kept, and the
            // output list is sorted.
            DDay.iCal.DataTypes.iCalDateTime objStartDate = new DDay.iCal.DataTypes.iCalDateTime();
            DDay.iCal.DataTypes.iCalDateTime objEndDate = new DDay.iCal.DataTypes.iCalDateTime();

            // Converted to UTC only when a fresh iCalDateTime reports universal time.
            if ( objStartDate.IsUniversalTime )
            {
              objStartDate.Value = startDate.AddMonths(-1).ToUniversalTime();
            }
            else
            {
              objStartDate.Value = startDate.AddMonths(-1);
            }
            if (objEndDate.IsUniversalTime)
            {
              objEndDate.Value = endDate.AddMonths(1).ToUniversalTime();
            }
            else
            {
              objEndDate.Value = endDate.AddMonths(1);
            }
            calendarEventList.Clear();
            List<CalendarInfo> calInfoLst = new List<CalendarInfo>();
            this.GetCalendars(calInfoLst);
            foreach (CalendarInfo objCalInfo in calInfoLst)
            {
                // Inactive calendars and calendars without loaded data add nothing.
                if (objCalInfo.IsActive && objCalInfo.CalObject != null && objCalInfo.CalObject.HasiCalObject)
                {
                    List<Occurrence> objEvents = objCalInfo.CalObject.GetEvents(objStartDate, objEndDate);

                    RemoveRecurrecenIDRepeat(objEvents);

                    foreach (Occurrence oOccur in objEvents)
                    {
                      Event objEvent = oOccur.Component as Event;

                      if (objEvent != null && objEvent.IsActive())
                        {
                            // Three tests: the occurrence starts in range, ends in range, or spans
                            // the whole range. Example for 1–7 March: 5 March passes the first
                            // test, 28 Feb–2 Mar passes the second, and 25 Feb–10 Mar passes the
                            // third. An occurrence that ends exactly at startDate fails, because
                            // its end must be later than startDate.
                            if (oOccur.Period.StartTime.UTC.ToLocalTime() >= startDate && oOccur.Period.StartTime.UTC.ToLocalTime() <= endDate)
                            {
                                calendarEventList.Add(new CalendarEvent(objCalInfo, oOccur));
                            }
                            else if (oOccur.Period.EndTime.UTC.ToLocalTime() > startDate && oOccur.Period.EndTime.UTC.ToLocalTime() <= endDate)
                            {
                                calendarEventList.Add(new CalendarEvent(objCalInfo, oOccur));
                            }
                            else if (oOccur.Period.StartTime.UTC.ToLocalTime() < startDate && oOccur.Period.EndTime.UTC.ToLocalTime() > endDate)
                            {
                                calendarEventList.Add(new CalendarEvent(objCalInfo, oOccur));
                            }

                        }

                    }
                }
            }

            // Sorted with CalendarEvent.CompareEvent.
            calendarEventList.Sort(CalendarEvent.CompareEvent);
        }

        /// <summary>
        /// Get all todos in the category
        /// </summary>
        /// <returns></returns>
        public void GetTodos(List<CalendarTodo> calendarTodos)
        {
            List<CalendarInfo> calInfoLst = new List<CalendarInfo>();
            this.GetCalendars(calInfoLst);
            foreach (CalendarInfo objCalInfo in calInfoLst)
            {
                if (objCalInfo.IsActive && objCalInfo.CalObject != null && objCalInfo.CalObject.HasiCalObject)
                {
                    List<Todo> calTodos = objCalInfo.CalObject.GetTodos();

                    foreach (Todo objTodo in calTodos)
                    {
                        calendarTodos.Add(new CalendarTodo(objCalInfo, objTodo));
                    }
                }
            }
        }

        /// <summary>
        /// Get events matching with the search string
        /// </summary>
        /// <param name="searchStr">The string to search</param>
        /// <returns></returns>
        public void GetSearchResult(List<CalendarEvent> ListOccurrence, string searchStr)
        {
            // Searches events, not single occurrences, in every calendar with a CalObject,
            // including inactive ones.
            ListOccurrence.Clear();

            List<CalendarInfo> calInfoLst = new List<CalendarInfo>();
            this.GetCalendars(calInfoLst);
            foreach (CalendarInfo objCalInfo in calInfoLst)
            {
                if (objCalInfo.CalObject == null)
                {
                    continue;
                }
                foreach (Event oEvent in objCalInfo.CalObject.Events)
                {
                    bool isMatching = false;
                    // string.Contains is ordinal and case-sensitive. An empty searchStr matches
                    // every event that has a summary, location or description.
                    if (oEvent.Summary != null && oEvent.Summary.Value.Contains(searchStr))
                        isMatching = true;
                    if (oEvent.Location != null && oEvent.Location.Value.Contains(searchStr))
                        isMatching = true;
                    if (oEvent.Description != null && oEvent.Description.Value.Contains(searchStr))
                        isMatching = true;

                    if (isMatching)
                    {
                        // Only the first occurrence between DTStart and DTEnd is reported, so a
                        // recurring event appears once.
                        List<Occurrence> lstOccurrence = oEvent.GetOccurrences(oEvent.DTStart, oEvent.DTEnd);
                        if (lstOccurrence.Count > 0)
                        {
                            ListOccurrence.Add(new CalendarEvent(objCalInfo, lstOccurrence[0]));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// return the occurrences in this day
        /// </summary>
        /// <param name="occurrenceList"></param>
        /// <param name="dateTime"></param>
        public void GetOccurrenceByDate(List<Occurrence> occurrenceList, DateTime dateTime)
        {
            List<CalendarEvent> calendarEventlist = new List<CalendarEvent>();

            // Covers one local day, 00:00:00 to 23:59:59, through GetEvents.
            DateTime tStratTime = dateTime.Date;
            DateTime tEndTime = dateTime.Date;
            tEndTime = tEndTime.AddDays(1);
            tEndTime = tEndTime.AddSeconds(-1.0f);
            GetEvents(calendarEventlist, tStratTime, tEndTime);
            occurrenceList.Clear();
            foreach (CalendarEvent objCalEvent in calendarEventlist)
            {
                bool isInRange = false;

                // One second is taken off the end, so an event from 22:00 to midnight is listed
                // only on its first day. An event ending at 00:00:01 also shows on the next day.
                isInRange = objCalEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date <= dateTime.Date
                            && objCalEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().AddSeconds(-1.0f).Date >= dateTime.Date;

                if (isInRange)
                {
                    occurrenceList.Add(objCalEvent.ObjOccurrence);
                }
            }

            RemoveRecurrecenIDRepeat(occurrenceList);
        }


        /// <summary>
        /// Same filtering as GetOccurrenceByDate, but returns a new list instead of filling one.
        /// </summary>
        public List<Occurrence> FindEventByDate(DateTime dateTime)
        {
            List<Occurrence> occurrenceList = new List<Occurrence>();
            List<CalendarEvent> calendarEventList = new List<CalendarEvent>();

            DateTime tStratTime = dateTime.Date;
            DateTime tEndTime = dateTime.Date;
            tEndTime = tEndTime.AddDays(1);
            tEndTime = tEndTime.AddSeconds(-1.0f);

            GetEvents(calendarEventList, tStratTime, tEndTime);
            foreach (CalendarEvent objCalEvent in calendarEventList)
            {
                bool bIsInRange = false;

                bIsInRange = objCalEvent.ObjOccurrence.Period.StartTime.UTC.ToLocalTime().Date <= dateTime.Date
                            && objCalEvent.ObjOccurrence.Period.EndTime.UTC.ToLocalTime().AddSeconds(-1.0f).Date >= dateTime.Date;

                if (bIsInRange)
                {
                    occurrenceList.Add(objCalEvent.ObjOccurrence);
                }
            }
            
            RemoveRecurrecenIDRepeat(occurrenceList);
            return occurrenceList;
        }

        public void RemoveRecurrecenIDRepeat(List<Occurrence> list)
        {
        }

        /// <summary>
        /// Looks one month ahead from now and keeps the occurrences of active events that have at
        /// least one alarm.
        /// </summary>
        public void GetAlarmEvents(List<Occurrence> alarmEventsList)
        {
          DDay.iCal.DataTypes.iCalDateTime tStratTime = new DDay.iCal.DataTypes.iCalDateTime();
          DDay.iCal.DataTypes.iCalDateTime tEndTime = new DDay.iCal.DataTypes.iCalDateTime();
          if (tStratTime.IsUniversalTime)
          {
            tStratTime = DateTime.Now.ToUniversalTime();
          }
          else
          {
            tStratTime = DateTime.Now;
          }
          if (tEndTime.IsUniversalTime)
          {
            tEndTime = tStratTime.UTC.AddMonths(1);
          }
          else
          {
            tEndTime = tStratTime.AddMonths(1);
          }

          alarmEventsList.Clear();
          List<CalendarInfo> calInfoLst = new List<CalendarInfo>();
          this.GetCalendars(calInfoLst);
          foreach (CalendarInfo objCalInfo in calInfoLst)
          {
            if (objCalInfo.IsActive && objCalInfo.CalObject != null && objCalInfo.CalObject.HasiCalObject)
            {
              List<Occurrence> objEvents = objCalInfo.CalObject.GetEvents(tStratTime, tEndTime);
              RemoveRecurrecenIDRepeat(objEvents);

              foreach (Occurrence oOccur in objEvents)
              {
                Event objEvent = oOccur.Component as Event;

                if (objEvent != null)
                {
                  if (objEvent.IsActive() && objEvent.Alarms != null && objEvent.Alarms.Count > 0)
                  {
                    alarmEventsList.Add(oOccur);
                  }
                }
              }
            }
          }
        }

        public void GetAlarmTodos(List<Todo> alarmTodosList)
        {

            alarmTodosList.Clear();
            List<CalendarInfo> calInfoLst = new List<CalendarInfo>();
            this.GetCalendars(calInfoLst);
            foreach (CalendarInfo objCalInfo in calInfoLst)
            {
                if (objCalInfo.IsActive && objCalInfo.CalObject != null && objCalInfo.CalObject.HasiCalObject)
                {
                    alarmTodosList.AddRange(objCalInfo.CalObject.GetTodos());
                }
            }
        }

        [XmlIgnore]
        public iCalendarCollection CalendarCollection
        {
            get
            {
                return calCollection;
            }

            private set
            {
              calCollection = value;
            }
        }

        /// <summary>
        /// Build calendar collection from calendar list. It's not thread safe, need lock when call it.
        /// </summary>
        public void BuildCalendarCollection()
        {
            // Clears and refills CalendarCollection from the active calendars whose CalObject is
            // set, creating the collection if it is null.
            List<CalendarInfo> calendars = new List<CalendarInfo>();
            this.GetCalendars(calendars);
            if (CalendarCollection == null)
            {
                CalendarCollection = new iCalendarCollection();
            }
            this.CalendarCollection.Clear();
            foreach (CalendarInfo info in calendars)
            {
                if (info.IsActive && info.CalObject != null)
                {
                    this.CalendarCollection.Add(info.CalObject.iCalObject);
                }
            }
            
        }
        /// <summary>
        /// Shows syncing at once. The sync thread sees the flag within a second if it is waiting,
        /// otherwise at its next pass.
        /// </summary>
        public void SyncCalendars()
        {
            IsSyncing = true;
            this.NeedSyncAllCalendars = true;
        }
        [XmlIgnore]
        public bool SyncFailed {
            get;
            private set;
        }
        /// <summary>
        /// Set true when a pass queues calendars or SyncCalendars is called. It only turns false
        /// when a later pass finds nothing due, so it stays true while uploads run.
        /// </summary>
        [XmlIgnore]
        public bool IsSyncing
        {
            get;
            private set;
        }

        /// <summary>
        /// Does not cut short a server call or SyncWithRemote in progress; the thread returns at
        /// its next check.
        /// </summary>
        public void StopSyncThread()
        {
            this.stopThread = true;
        }

        /// <summary>
        /// Lock object for matching against the server, shared by SyncThread, RemoveCalendarInfo
        /// and CreateNewCalendar. It is assigned by Instance().
        /// </summary>
        [XmlIgnore]
        private object ListLock
        {
            get;
            set;
        }

        /// <summary>
        /// Load calendars(category, event etc.) into memory(self) from local system.
        /// </summary>
        public void LoadCalenar()
        {
            // For each calendar of type "CalDAV" a DavCalendar is created; calendars of other
            // types keep their CalObject as deserialized. LastSyncTime is set 30 minutes before
            // the file's write time, so the modified-file rule syncs each loaded calendar once on
            // the first pass. Example: file written at 09:00 → LastSyncTime 08:30.
            try
            {
              if (this.ListCategory != null)
              {
                foreach (CalendarCategory categroy in this.ListCategory)
                {
                  foreach (CalendarInfo calendar in categroy.ListItem)
                  {
                    if (calendar.CalendarType == "CalDAV")
                    {
                      SysLog.AddLog("CalDAV calendar: " + calendar.Name);
                      calendar.CalObject = new DavCalendar(calendar, null);
                    }

                    calendar.LastModifyTime = File.GetLastWriteTime(calendar.LocalPath);
                    calendar.LastSyncTime = calendar.LastModifyTime.AddMinutes(-30);
                    if (calendar.IsSelected)
                    {
                      CalendarManager.SelectedCalendar = calendar;
                    }
                  }
                }
              }
            }
            catch (Exception ex)
            {
                SysLog.AddLog("Load calendars: " + ex.Message);
                // Logged, then passed on to Instance().
                throw ex;
            }
        }

        /// <summary>
        /// Hands out the ten colours in turn and advances ColorIndex in the shared setting.
        /// Example: ColorIndex 13 → colour 3, and the setting becomes 14.
        /// </summary>
        public static Color GetDefaultColor()
        {
            int index = objSetting.ColorIndex;

            if (index >= 10)
            {
                index = index % 10;
            }
            ++objSetting.ColorIndex;
            return colors[index];
        }

        /// <summary>
        /// get CalendarInfo from object
        /// </summary>
        /// <param name="ical"></param>
        /// <returns></returns>
        public CalendarInfo GetCalendarInfoByObject(DDay.iCal.iCalendar ical)
        {
          // Calendars without a "WISGUID" property map to null; otherwise the property's value is
          // compared with each CalendarID.
          if (ical.Properties["WISGUID"] == null)
          {
            return null;
          }

            string wisGuid = ical.Properties["WISGUID"].Value.ToString();
            foreach (CalendarCategory objCategory in this.ListCategory)
            {
                foreach (CalendarInfo calendarInfo in objCategory.ListItem)
                {
                    if (wisGuid == calendarInfo.CalendarID)
                    {
                        return calendarInfo;
                    }
                }
            }

            return null;
        
        }

        /// <summary>
        /// Returns the first category that has a calendar with the same CalendarID, or null. No
        /// lock is taken here.
        /// </summary>
        private CalendarCategory GetCategoryByCalendar(CalendarInfo cal)
        {
            foreach (CalendarCategory objCategory in this.ListCategory)
            {
                foreach (CalendarInfo calendaInfo in objCategory.ListItem)
                {
                    if (calendaInfo.CalendarID == cal.CalendarID)
                    {
                        return objCategory;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Swaps two positions in the category's list.
        /// </summary>
        private void ExchangeItem(int i, int j, CalendarCategory cate)
        {
            CalendarInfo tempCal = cate.ListItem[i];
            cate.ListItem[i] = cate.ListItem[j];
            cate.ListItem[j] = tempCal;
        }

        /// <summary>
        /// Downloads a server collection's ICS data and writes it to a per-account .ics file plus a
        /// _bak copy. It then fills in the CalendarInfo and adds it to the Default category.
        /// Returns false after logging if any step throws; files already written are left.
        /// </summary>
        public bool AddCalDAVCalendar(Collection collection)
        {
          CalendarInfo info = new CalendarInfo();
          info.Name = collection.Name;
          // Case-insensitive suffix test: an ID ending in "subscribe" becomes a read-only
          // calendar.
          if (collection.ID.ToLower().EndsWith("subscribe"))
          {
            info.IsReadOnly = true;
          }
          else
          {
            info.IsReadOnly = false;
          }

          info.IsActive = true;
          info.CalendarID = collection.ID;
          try
          {
            CalDavServer calDavServer = new CalDavServer(this.UnionId);
            info.CalObject = new DavCalendar(info, calDavServer.GetCalendarICS(collection.ID));

            // Path built by plain concatenation, so AppCalendarData is expected to end with a
            // separator.
            if (!Directory.Exists(objSetting.AppCalendarData + this.UnionId))
            {
              Directory.CreateDirectory(objSetting.AppCalendarData + this.UnionId);
            }

            // The file name is the calendar ID passed through Win32.HandleInvalidString, followed
            // by ".ics".
            info.LocalPath = objSetting.AppCalendarData + this.UnionId + "\\" + Win32.HandleInvalidString(info.CalendarID) + ".ics";
            info.CalObject.SaveToIcs();

            // Overwrites any earlier _bak copy; RemoveCalendarInfo deletes both files together.
            File.Copy(info.LocalPath, info.LocalPath + "_bak", true);

            info.IsActive = true;
            info.CalendarType = "CalDAV";

            // A server colour is parsed by ColorTranslator.FromHtml; without one the next colour
            // in the rotation is used.
            if (String.IsNullOrEmpty(collection.Color))
              info.Color = CalendarManager.GetDefaultColor();
            else
              info.Color = ColorTranslator.FromHtml(collection.Color);

            info.UpdateTimeOnServer = DateTime.Now.ToUniversalTime();
            info.AccessLevel = "";
            info.Icon = objSetting.AppCalendarIcons + @"DefaultCalendar.png";

            info.LastModifyTime = File.GetLastWriteTime(info.LocalPath);
            // Equal times mean the modified-file rule does not fire. The first upload waits for
            // the full interval.
            info.LastSyncTime = info.LastModifyTime;
            AddCalendarInfo(info, "");

            return true;
          }
          catch (Exception ex)
          {
              SysLog.AddLog("Add CalDAV calendar: " + ex.Message);
          }
          return false;
        }

        /// <summary>
        /// Creates the collection on the server, then adds it locally, all under ListLock so the
        /// server matching in SyncThread cannot run in between. Errors are shown in a message box.
        /// The result reflects only the server call, not whether the local add succeeded.
        /// </summary>
        public bool CreateNewCalendar(Collection collection)
        {
          lock (ListLock)
          {
            CalDavServer calDavServer = new CalDavServer(this.UnionId);

            bool retVal = false;
            try
            {
              retVal = calDavServer.CreateCollection(collection.ID, collection.Name, collection.Color);

              if (retVal)
              {
                AddCalDAVCalendar(collection);
              }
            }
            catch (Exception ex)
            {
              MessageBox.Show(ex.Message);
            }
              return retVal;
          }
        }

        private Dictionary<String, AccountInfo> GetAccount(List<AccountInfo> list)
        {
            Dictionary<String, AccountInfo> dict = new Dictionary<string, AccountInfo>();
            foreach(AccountInfo info in list)
            {
                dict.Add(info.AccountID, info);
            }
            return dict;
        }

        private DateTime GetOldVersionSyncTime(String path)
        {
            string lastUploadTime;
            RegistryKey retkey = null;
            RegistryKey currentUser = Registry.CurrentUser;
            DateTime dtLastSync = DateTime.Now;
            try
            {
                retkey = currentUser.OpenSubKey("Software\\bridanex\\icalendar", true);
                // creat the key if it does not exist
                if (retkey == null)
                {
                    retkey = currentUser.CreateSubKey("Software\\bridanex\\icalendar");
                }
                DateTime defDay = DateTime.Now.AddDays(-1);
                lastUploadTime = (String)retkey.GetValue(Path.GetFileName(path), defDay.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),RegistryValueOptions.DoNotExpandEnvironmentNames);

                dtLastSync = DateTime.Parse(lastUploadTime);
            }
            finally
            {
                retkey.Close();
                currentUser.Close();
            }
            return dtLastSync;
        }

        /// <summary>
        /// Fills the ten-entry colour table in a fixed order. Instance() calls it once, when the
        /// first manager is created.
        /// </summary>
        private static void InitColors()
        {
            colors.Add(Color.FromArgb(0xFF5757));
            colors.Add(Color.FromArgb(int.Parse("33CCFF", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("9ABC57", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("579AFF", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("9A7957", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("9A79BC", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("FFCC00", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("999999", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("FF6600", NumberStyles.HexNumber)));
            colors.Add(Color.FromArgb(int.Parse("CC3399", NumberStyles.HexNumber)));
        }
    }
}
