/*
 * Logging contract with five levels from Debug to Fatal. Every level has one overload that takes
 * only a message and one that also takes an exception.
 */
using System;
using System.Diagnostics;

namespace Ralrarex.Common.Logging
{
    public interface ILogger
    {
        void Debug(string message);
        void Debug(Exception exception, string message);
        void Info(string message);
        void Info(Exception exception, string message);
        void Warning(string message);
        void Warning(Exception exception, string message);
        void Error(string message);
        void Error(Exception exception, string message);
        void Fatal(string message);
        void Fatal(Exception exception, string message);
    }
}
