/*
 * Catches exceptions that nothing else handled and keeps the crash-report details of the running
 * session. Init reads the previous session's info from persistentDataPath/session_info.json into
 * LastSessionInfo, starts a fresh CurrentSessionInfo and routes unhandled exceptions to the error
 * log, where the game's log callback reports them; ErrorId is set to the exception's message.
 * SaveSessionInfo writes the current info to the same file, so it is what the next run reads as
 * the last session. ForceCrash throws on purpose, to test that path.
 */
using System;
using System.IO;
using JsonFx.Json;
using UnityEngine;

namespace Elravan.Common
{
    public static class UncaughtExceptionManager
    {
        private const string FileName = "session_info.json";

        private static bool _inited;

        static UncaughtExceptionManager()
        {
            CurrentSessionInfo = new SessionInfo();
            LastSessionInfo = new SessionInfo();
        }

        public static SessionInfo CurrentSessionInfo { get; private set; }

        public static SessionInfo LastSessionInfo { get; private set; }

        /// <summary>
        /// Whether the app was sent to the background last; saved with the session info, so a run
        /// that ended while paused can be told from one that ended by a crash.
        /// </summary>
        public static bool PausedBeforeExit
        {
            get { return CurrentSessionInfo != null && CurrentSessionInfo.PausedBeforeExit; }
            set
            {
                if (CurrentSessionInfo == null)
                {
                    return;
                }
                CurrentSessionInfo.PausedBeforeExit = value;
                SaveSessionInfo();
            }
        }

        public static void Init()
        {
            LastSessionInfo = Load() ?? new SessionInfo();
            CurrentSessionInfo = new SessionInfo();
            if (!_inited)
            {
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                _inited = true;
            }
            SaveSessionInfo();
        }

        public static void Uninit()
        {
            if (_inited)
            {
                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
                _inited = false;
            }
        }

        public static void ForceCrash()
        {
            throw new InvalidOperationException("Forced crash");
        }

        public static void SaveSessionInfo()
        {
            if (CurrentSessionInfo == null)
            {
                return;
            }
            try
            {
                File.WriteAllText(GetPath(), JsonWriter.Serialize(CurrentSessionInfo));
            }
            catch (Exception e)
            {
                Debug.LogWarning("Can't save session info: " + e.Message);
            }
        }

        private static SessionInfo Load()
        {
            try
            {
                string path = GetPath();
                return File.Exists(path) ? JsonReader.Deserialize<SessionInfo>(File.ReadAllText(path)) : null;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Can't read session info: " + e.Message);
                return null;
            }
        }

        private static string GetPath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            var exception = args.ExceptionObject as Exception;
            string message = exception != null ? exception.Message : Convert.ToString(args.ExceptionObject);
            if (CurrentSessionInfo != null)
            {
                CurrentSessionInfo.ErrorId = message;
                SaveSessionInfo();
            }
            Debug.LogError("Uncaught exception: " + message + "\n" + (exception != null ? exception.StackTrace : string.Empty));
        }

        public class SessionInfo
        {
            [JsonName("clientVersion")]
            public string ClientVersion { get; set; }

            [JsonName("clientType")]
            public string ClientType { get; set; }

            [JsonName("clientSocial")]
            public string ClientSocial { get; set; }

            [JsonName("serverVersion")]
            public string ServerVersion { get; set; }

            [JsonName("errorId")]
            public string ErrorId { get; set; }

            [JsonName("userId")]
            public string UserId { get; set; }

            [JsonName("sessionId")]
            public string SessionId { get; set; }

            [JsonName("pausedBeforeExit")]
            public bool PausedBeforeExit { get; set; }
        }
    }
}
