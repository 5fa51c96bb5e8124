/*
 * Sets up one file log the first time SysLog is used. The static field initializer builds a
 * log4net file appender that writes timestamped, thread-tagged lines to log.txt under
 * Setting.UserDataPath and attaches it to the assembly's repository. AddLog then writes each
 * message at Info level.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// The program's log: log4net logger "DesktopiCalendar" (shared with CalendarManager), written to
    /// log.txt in the per-user data folder.
    /// </summary>
    public static class SysLog
    {
        private static readonly ILog log = CreateLog();

        private static ILog CreateLog()
        {
            PatternLayout layout = new PatternLayout("%date [%thread] %message%newline");
            layout.ActivateOptions();
            FileAppender appender = new FileAppender
            {
                File = Setting.UserDataPath + "log.txt",
                AppendToFile = true,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock()
            };
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(SysLog).Assembly), appender);
            return LogManager.GetLogger(typeof(SysLog).Assembly, "DesktopiCalendar");
        }

        public static void AddLog(string message)
        {
            log.Info(message);
        }
    }
}
