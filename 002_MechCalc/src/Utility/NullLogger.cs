/*
 * Every method of this logger discards its input. The private constructor means the single shared
 * instance from GetInstance is the only one, and it can be passed wherever an ILogger is needed
 * without producing any output.
 */
using System;

namespace Mechcalc.Utility
{
    /// <summary>何も出力しないロガー</summary>
    public class NullLogger : ILogger
    {
        private static readonly NullLogger Instance = new NullLogger();

        private NullLogger()
        {
        }

        /// <summary>インスタンス取得</summary>
        public static NullLogger GetInstance()
        {
            return Instance;
        }

        public void Debug(string message)
        {
        }

        public void DebugFormat(string format, params object[] args)
        {
        }

        public void Info(string message)
        {
        }

        public void Error(string message)
        {
        }

        public void Error(Exception ex)
        {
        }
    }
}
