using System;
using System.IO;

namespace InfoDiffusion
{
    /// <summary>
    /// 日志
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 日志类型
        /// </summary>
        public enum LogType
        {
            File,
            Layout
        }

        /// <summary>
        /// 写入日志，每天一个文件；在catch中调用，自身不抛出异常
        /// </summary>
        public void WriteLog(string message, LogType type, string position)
        {
            // Every failure is swallowed, including an unwritable folder. Logging from a catch
            // block therefore never raises a second exception.
            try
            {
                string folder = UtileTool.getAppPath("\\log\\");
                Directory.CreateDirectory(folder);
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + type + "] " + message + " (" + position + ")" + Environment.NewLine;
                // The file name is the local date, so entries start a new file at midnight.
                File.AppendAllText(folder + DateTime.Now.ToString("yyyy-MM-dd") + ".log", line);
            }
            catch (Exception)
            {
            }
        }
    }
}
