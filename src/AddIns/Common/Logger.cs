/*
 * The add-in's error log: one file per product in the user's local application data folder, to
 * which exceptions are appended with the time, the product version and where they were caught.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace AddIns.Common
{
    [ComVisible(false)]
    public class Logger
    {
        private readonly string fileName;
        private readonly string version;
        private readonly bool enabled;

        public Logger(string product, string version, bool isCollection, bool enabled)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), product);
            this.fileName = Path.Combine(folder, product + ".log");
            this.version = version;
            this.enabled = enabled;
        }

        public void AddException(string context, Exception exception)
        {
            if (!this.enabled)
                return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this.fileName));
                File.AppendAllText(this.fileName, String.Format("{0:u} {1} {2}: {3}{4}",
                    DateTime.Now, this.version, context, exception, Environment.NewLine));
            }
            catch (IOException)
            {
                // The log must never stop the add-in.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
