/*
 * Writes the game's log to files under persistentDataPath/Logs, one series of files per session:
 * log_<session>_<part>.txt. A session's file that would grow past MaxLogFileSize kilobytes is
 * closed and the session goes on in its next part; after each new file, the oldest files beyond
 * MaxLogFiles are deleted. A value of 0 or less switches that limit off. StartNewSession begins a
 * new series, and GetPrevSessionLog reads back the series before the current one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Elravan.Log
{
    public class Logger : IDisposable
    {
        private const string Folder = "Logs";

        private static Logger _instance;

        private readonly string _dir;
        private int _session;
        private int _part;
        private StreamWriter _writer;
        private long _size;

        public static Logger Instance
        {
            get { return _instance ?? (_instance = new Logger()); }
        }

        /// <summary>
        /// In kilobytes.
        /// </summary>
        public int MaxLogFileSize { get; set; }

        public int MaxLogFiles { get; set; }

        private Logger()
        {
            _dir = Path.Combine(Application.persistentDataPath, Folder);
            Directory.CreateDirectory(_dir);
            MaxLogFileSize = 512;
            MaxLogFiles = 10;
            StartNewSession();
        }

        /// <summary>
        /// A session that has written nothing yet goes on as the new one.
        /// </summary>
        public void StartNewSession()
        {
            if (_writer != null && _size == 0 && _part == 0)
            {
                return;
            }
            Close();
            var sessions = GetSessions();
            _session = sessions.Count > 0 ? sessions.Max() + 1 : 1;
            _part = 0;
            OpenPart();
        }

        public void OnLogging(string condition, string stackTrace, LogType type)
        {
            var line = new StringBuilder();
            line.Append(DateTime.Now.ToString("HH:mm:ss.fff")).Append(" [").Append(type).Append("] ").Append(condition);
            if (type != LogType.Log && type != LogType.Warning && !string.IsNullOrEmpty(stackTrace))
            {
                line.Append('\n').Append(stackTrace.TrimEnd());
            }
            Write(line.ToString());
        }

        /// <summary>
        /// Writes the message as a marked line, easy to find in the file.
        /// </summary>
        public void Highlight(string message)
        {
            Write("********** " + message + " **********");
        }

        public string GetCurSessionLog()
        {
            if (_writer != null)
            {
                _writer.Flush();
            }
            return ReadSession(_session);
        }

        public string GetPrevSessionLog()
        {
            var earlier = GetSessions().Where(s => s < _session).ToList();
            return earlier.Count > 0 ? ReadSession(earlier.Max()) : null;
        }

        /// <summary>
        /// Closes the file; lines logged after this are dropped until StartNewSession.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        private void Write(string line)
        {
            if (_writer == null)
            {
                return;
            }
            long bytes = Encoding.UTF8.GetByteCount(line) + 1;
            if (MaxLogFileSize > 0 && _size > 0 && _size + bytes > MaxLogFileSize * 1024L)
            {
                Close();
                _part++;
                OpenPart();
            }
            _writer.WriteLine(line);
            _writer.Flush();
            _size += bytes;
        }

        private void OpenPart()
        {
            string path = Path.Combine(_dir, string.Format("log_{0}_{1}.txt", _session, _part));
            _writer = new StreamWriter(path, false, new UTF8Encoding(false));
            _writer.NewLine = "\n";
            _size = 0;
            DeleteOldFiles();
        }

        private void Close()
        {
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }
        }

        private void DeleteOldFiles()
        {
            if (MaxLogFiles <= 0)
            {
                return;
            }
            var files = GetFiles().OrderBy(f => f.Key.Key).ThenBy(f => f.Key.Value).ToList();
            for (int i = 0; i < files.Count - MaxLogFiles; i++)
            {
                File.Delete(files[i].Value);
            }
        }

        private string ReadSession(int session)
        {
            var text = new StringBuilder();
            foreach (var file in GetFiles().Where(f => f.Key.Key == session).OrderBy(f => f.Key.Value))
            {
                using (var stream = new FileStream(file.Value, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                {
                    text.Append(reader.ReadToEnd());
                }
            }
            return text.ToString();
        }

        private List<int> GetSessions()
        {
            return GetFiles().Select(f => f.Key.Key).Distinct().ToList();
        }

        /// <summary>
        /// Every log file with its (session, part) numbers.
        /// </summary>
        private List<KeyValuePair<KeyValuePair<int, int>, string>> GetFiles()
        {
            var result = new List<KeyValuePair<KeyValuePair<int, int>, string>>();
            foreach (var path in Directory.GetFiles(_dir, "log_*_*.txt"))
            {
                var parts = Path.GetFileNameWithoutExtension(path).Split('_');
                int session, part;
                if (parts.Length == 3 && int.TryParse(parts[1], out session) && int.TryParse(parts[2], out part))
                {
                    result.Add(new KeyValuePair<KeyValuePair<int, int>, string>(new KeyValuePair<int, int>(session, part), path));
                }
            }
            return result;
        }
    }
}
