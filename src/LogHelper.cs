using System;
using System.IO;

namespace Common.Log
{
    public static class LogHelper
    {
        private static readonly object syncRoot = new Object();

        /// <summary>
        /// Appends one line (time, source, exception) to the log file in the program's folder.
        /// </summary>
        public static void WriteLog(string source, Exception ex)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3}{4}", DateTime.Now, source, ex.GetType().FullName, ex.Message, Environment.NewLine);
            lock (syncRoot)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControllerParamOperate.log"), line);
            }
        }
    }
}
