/*
 * Writes timestamped log entries both to Logcat under one tag and to a single file in the app's
 * local data folder, whose path GetLogFilePath returns. LogException records the optional source
 * and the exception's full ToString text, while Log records a plain message. Both swallow every
 * failure, so logging never raises an exception into the caller.
 */
using System;
using System.IO;

namespace SelnoFen.Clientes.Helpers
{
    public static class Logger
    {
        private const string TAG = "APP_LOGGER";
        private const string LOG_FILE = "app_crash.log";

        public static void LogException(Exception ex, string source = null)
        {
            try
            {
                string logMessage =
                    $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}]\n" +
                    $"Source: {source ?? "N/A"}\n" +
                    $"Exception: {ex}\n" +
                    $"----------------------------------------\n";

                // Log to Android Logcat
                Android.Util.Log.Error(TAG, logMessage);

                // Log to internal storage (survives app crash)
                string path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    LOG_FILE);

                // AppendAllText creates the file on first use and keeps extending it; nothing in
                // this class truncates or rotates it.
                File.AppendAllText(path, logMessage);
            }
            catch
            {
                // Nunca lanzar excepciones dentro del logger
            }
        }

        public static void Log(string message)
        {
            try
            {
                string logMessage =
                    $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}]\n" +
                    $"{message}\n" +
                    $"----------------------------------------\n";

                // Plain messages go to Logcat at Info level, while exceptions use Error.
                Android.Util.Log.Info(TAG, logMessage);

                string path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    LOG_FILE);

                File.AppendAllText(path, logMessage);
            }
            catch
            {
            }
        }

        public static string GetLogFilePath()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                LOG_FILE);
        }
    }
}
