/*
 * Appends timestamped lines to log files under a per-process folder in the user's Personal folder,
 * filtering by level unless debugging is on. Both Write overloads and Write2 share one folder and
 * one file per day. Every failure inside them is swallowed, so logging never throws. WriteRepath
 * writes unlabeled lines to a folder the caller gives, and only in debug mode.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace GalriVia
{
    public class Log
    {
        /// <summary>
        /// This field is public and mutable. While it is false, only the levels each method lets
        /// through are written, and WriteRepath writes nothing.
        /// </summary>
        public static bool isDebug = false;

        /// <summary>
        /// Computed once when Log is first used. The module name loses a lowercase ".exe", so
        /// Tool.exe gives Tool but TOOL.EXE stays whole. Reassigning this field redirects later
        /// Write and Write2 calls.
        /// </summary>
        public static string basePath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            Encrypt.TEXT("Calabash"),
            Encrypt.TEXT("log"),
            Process.GetCurrentProcess().MainModule.ModuleName.Replace(".exe", ""));

        public enum LogType
        {
            Debug = 0,
            Error,
            Info,
            Warning,
            Fatal,
            Unknown,
            SignIn
        }

        public static void Write(string message, LogType type = LogType.Unknown)
        {
            try
            {
                // Outside debug mode only Error, Fatal and SignIn pass; Debug, Info, Warning and
                // Unknown are dropped here.
                if (!isDebug && type != LogType.Error && type != LogType.Fatal && type != LogType.SignIn) return;
                var path = basePath;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // AppendText creates the day's file if it is missing and otherwise adds to its
                // end, so repeated calls on the same day share one file.
                var streamWriter =
                    File.AppendText(Path.Combine(path, DateTime.Now.ToString(Encrypt.TEXT("yyyyMMdd")) + Encrypt.TEXT(".Log")));
                string logType = "";
                // Unknown matches no case and keeps the empty label.
                switch (type)
                {
                    case LogType.Debug:
                        logType = Encrypt.TEXT("[Debug] ");
                        break;
                    case LogType.Error:
                        logType = Encrypt.TEXT("[Error] ");
                        break;
                    case LogType.Info:
                        logType = Encrypt.TEXT("[Info] ");
                        break;
                    case LogType.Warning:
                        logType = Encrypt.TEXT("[Warning] ");
                        break;
                    case LogType.Fatal:
                        logType = Encrypt.TEXT("[Fatal] ");
                        break;
                    case LogType.SignIn:
                        logType = Encrypt.TEXT("[SignIn] ");
                        break;
                }
                streamWriter.WriteLine(DateTime.Now.ToString(Encrypt.TEXT("yyyy-MM-dd HH:mm:ss: ")) + logType + message);
                streamWriter.Close();
            }
            catch
            {
            }
        }

        public static void Write2(string message, LogType type = LogType.Unknown)
        {
            try
            {
                // Unlike Write, this drops SignIn outside debug mode. Even in debug mode SignIn
                // gets no label, because the switch below has no SignIn case.
                if (!isDebug && type != LogType.Error && type != LogType.Fatal) return;

                var path = basePath;

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                var streamWriter =
                    File.AppendText(Path.Combine(path, DateTime.Now.ToString(Encrypt.TEXT("yyyyMMdd")) + Encrypt.TEXT(".Log")));
                string logType = "";
                switch (type)
                {
                    case LogType.Debug:
                        logType = Encrypt.TEXT("[Debug] ");
                        break;
                    case LogType.Error:
                        logType = Encrypt.TEXT("[Error] ");
                        break;
                    case LogType.Info:
                        logType = Encrypt.TEXT("[Info] ");
                        break;
                    case LogType.Warning:
                        logType = Encrypt.TEXT("[Warning] ");
                        break;
                    case LogType.Fatal:
                        logType = Encrypt.TEXT("[Fatal] ");
                        break;
                }
                streamWriter.WriteLine(DateTime.Now.ToString(Encrypt.TEXT("yyyy-MM-dd HH:mm:ss: ")) + logType + message);
                streamWriter.Close();
            }
            catch
            {
            }
        }

        public static void Write(Exception ex, LogType type = LogType.Unknown)
        {
            // The message is built before Write's try block, so a null exception throws to the
            // caller instead of being swallowed.
            Write(ex.Message + Environment.NewLine + ex.StackTrace, type);
        }

        public static void WriteRepath(string path, string message)
        {
            try
            {
                // Writes only in debug mode, whatever the folder.
                if (!isDebug) return;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                var streamWriter = File.AppendText(Path.Combine(path, DateTime.Now.ToString("yyyyMMdd") + Encrypt.TEXT(".Log")));
                streamWriter.WriteLine(DateTime.Now.ToString(Encrypt.TEXT("yyyy-MM-dd HH:mm:ss:  ")) + message);
                streamWriter.Close();

            }
            catch (Exception)
            {

            }
        }

        public static void WriteRepath(string path, Exception ex)
        {
            // Joins the exception's message and stack trace; as with Write(Exception), a null ex
            // throws before the inner try.
            WriteRepath(path, string.Format(Encrypt.TEXT("{0}{1}{2}"), ex.Message, Environment.NewLine, ex.StackTrace));
        }



    }
}
