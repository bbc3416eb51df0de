/*
 * Appends log lines to ControlService.log in a log folder under WebUtil.GetTempPath(). GetInstance
 * caches one logger per Type. Every level method goes through Write, which formats the message,
 * adds any exception text, stamps time, level and type name, and appends under one static lock.
 * Write catches every exception, so the log methods do not throw and a failed write is lost
 * silently.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using RalmeNo.Common.Util;
using RalmeNo.GCommon.Utility.I18N;
using RalmeNo.GCommon.Utility.I18N.EventIds.Configuration.Profile;

namespace RalmeNo.GCommon
{
    public class AveLogger
    {
        private const string LogFileName = "ControlService.log";

        /// <summary>
        /// Shared by all instances, so appends within this process do not interleave; it does not
        /// coordinate separate processes.
        /// </summary>
        private static readonly object WriteLock = new object();

        private static readonly object InstancesLock = new object();

        /// <summary>
        /// A plain Dictionary, so every read and write of it stays inside InstancesLock.
        /// </summary>
        private static readonly Dictionary<Type, AveLogger> Instances = new Dictionary<Type, AveLogger>();

        private readonly string typeName;

        private AveLogger(Type type)
        {
            typeName = type == null ? "Unknown" : type.Name;
        }

        public static AveLogger GetInstance(Type type)
        {
            // A null Type cannot be a dictionary key, so it gets a fresh, uncached logger labelled
            // Unknown.
            if (type == null)
            {
                return new AveLogger(null);
            }
            lock (InstancesLock)
            {
                AveLogger logger;
                if (!Instances.TryGetValue(type, out logger))
                {
                    logger = new AveLogger(type);
                    Instances[type] = logger;
                }
                return logger;
            }
        }

        public void Debug(string message, params object[] args)
        {
            Write("DEBUG", message, args, null);
        }

        public void Info(string message, params object[] args)
        {
            Write("INFO", message, args, null);
        }

        public void Warn(string message, params object[] args)
        {
            Write("WARN", message, args, null);
        }

        public void Warn(string message, Exception ex)
        {
            Write("WARN", message, null, ex);
        }

        public void Error(string message)
        {
            Write("ERROR", message, null, null);
        }

        public void Error(string message, Exception ex)
        {
            Write("ERROR", message, null, ex);
        }

        /// <summary>
        /// A call with exactly one Exception argument binds to Error(string, Exception) instead, so
        /// placeholders in that message stay unfilled.
        /// </summary>
        public void Error(string message, params object[] args)
        {
            Write("ERROR", message, args, null);
        }

        public void Log(EventSources source, ushort eventId, ModifyProfileFailedEventMessage message)
        {
            string text;
            try
            {
                // For example, ControlPanel, 7 and a message give [ControlPanel] [7] Failed to
                // modify... If formatting throws, the entry is dropped.
                text = string.Format(CultureInfo.InvariantCulture, "[{0}] [{1}] {2}", source, eventId, message == null ? string.Empty : message.ToString());
            }
            catch (Exception)
            {
                return;
            }
            Write("ERROR", text, null, null);
        }

        private void Write(string level, string message, object[] args, Exception ex)
        {
            try
            {
                string text = AppendException(FormatMessage(message, args), ex);
                // Gives a millisecond timestamp, then the bracketed level, the type name, a colon
                // and the text.
                string line = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} [{1}] {2}: {3}",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                    level,
                    typeName,
                    text);
                // Plain concatenation, so GetTempPath must end in a separator for log to become a
                // subfolder.
                string folder = WebUtil.GetTempPath() + "log";
                lock (WriteLock)
                {
                    Directory.CreateDirectory(folder);
                    // UTF8Encoding(false) means no byte-order mark is written when the file is
                    // created.
                    File.AppendAllText(Path.Combine(folder, LogFileName), line + Environment.NewLine, new UTF8Encoding(false));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Without args the message is kept literally, braces included. For example, a {2} with
        /// args 5 and null throws FormatException and returns a {2} 5, null.
        /// </summary>
        private static string FormatMessage(string message, object[] args)
        {
            string text = message ?? string.Empty;
            if (args == null || args.Length == 0)
            {
                return text;
            }
            try
            {
                text = string.Format(CultureInfo.CurrentCulture, text, args);
            }
            catch (FormatException)
            {
                return text + " " + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
            }
            // A trailing Exception in args serves as a format argument and is also appended in
            // full afterwards.
            return AppendException(text, args[args.Length - 1] as Exception);
        }

        private static string AppendException(string message, Exception ex)
        {
            string text = message ?? string.Empty;
            if (ex == null)
            {
                return text;
            }
            // Exception.ToString supplies type, message and stack trace.
            return text + " " + ex;
        }
    }
}
