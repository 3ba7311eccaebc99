using System;
using System.Threading;
using System.IO;

namespace LandaLix
{
    /// <summary>
    /// Convenience wrappper for writting to a log file
    /// </summary>
    public static class LogManager
    {
        #region Default stuff

        /// <summary>
        /// Relative path, resolved against the current working directory.
        /// </summary>
        private static readonly String logFileName = "logs.txt";

        private static ReaderWriterLock locker = new ReaderWriterLock();

        #endregion

        /// <summary>
        /// Append the given string to the log file
        /// </summary>
        /// <param name="message"></param>
        public static void Write(String message)
        {
            try
            {
                // int.MaxValue as timeout means waiting effectively forever, so writes from
                // several threads are serialized rather than failing.
                locker.AcquireWriterLock(int.MaxValue); // Lock the file
                // Local time in the current culture format, one entry per line.
                String line = String.Format("{0}: {1}\r\n", DateTime.Now.ToString(), message);

                if (!File.Exists(logFileName)) // If the file doesn't exist, write to a new file
                {
                    File.WriteAllText(logFileName, line);
                }
                else // Else append to existing file
                {
                    File.AppendAllText(logFileName, line);
                }
            }
            finally
            {
                // Runs even if acquiring the lock threw, in which case releasing a lock not held
                // raises its own exception.
                locker.ReleaseWriterLock(); // Unlock the file
            }
        }

    }

}
