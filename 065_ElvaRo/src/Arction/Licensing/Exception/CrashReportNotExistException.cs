/*
 * Exception that carries a crash report file path, set by the constructor and read through a
 * property.
 */
using System;

namespace Arction.Licensing.Exception
{
    internal class CrashReportNotExistException : System.Exception
    {
        string FilePath;
        /// <summary>
        /// No message is passed to the base exception, so only the path is recorded.
        /// </summary>
        public CrashReportNotExistException(string FilePath)
        {
            this.FilePath = FilePath;
        }

        public string getFilePath
        {
            get { return this.FilePath; }
        }

    }
}
