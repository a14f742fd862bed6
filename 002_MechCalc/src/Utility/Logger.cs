/*
 * Defines the logging interface and a static holder whose Log starts as the NullLogger instance
 * and can be replaced by assigning another ILogger.
 */
using System;

namespace Mechcalc.Utility
{
    /// <summary>ログ出力インターフェース</summary>
    public interface ILogger
    {
        void Debug(string message);
        void DebugFormat(string format, params object[] args);
        void Info(string message);
        void Error(string message);
        void Error(Exception ex);
    }

    /// <summary>ログ出力先</summary>
    public static class Logger
    {
        /// <summary>現在のロガー</summary>
        public static ILogger Log { get; set; } = NullLogger.GetInstance();
    }
}
