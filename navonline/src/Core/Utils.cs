using System;
using System.IO;
using System.Text;

namespace navonline.core
{
    public class Utils
    {
        /// <summary>
        /// Folder for the saved request and invoice copies; NavMainManager points it at its own
        /// folder, so until then copies go to the working folder.
        /// </summary>
        public static string xmlpath = "";
        public static string loggerpath = "onlineszamlalog.txt";

        /// <summary>
        /// Writes one time-stamped line to the log file; with newfile the file starts anew.
        /// </summary>
        public static void Logger(string text, string path, bool newfile)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine;
            if (newfile)
            {
                File.WriteAllText(path, line);
            }
            else
            {
                File.AppendAllText(path, line);
            }
        }

        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }
    }
}
