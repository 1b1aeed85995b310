/*
 * Stands in for the CUDLR remote console: a plain stand-in; no console server runs here, so the log
 * lines it is handed go nowhere.
 */
using UnityEngine;

namespace CUDLR
{
    public static class Console
    {
        public static void LogCallback(string logString, string stackTrace, LogType type)
        {
        }
    }
}
