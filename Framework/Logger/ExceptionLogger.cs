/*
 * Wraps one log4net logger fetched by the name passed to the constructor. The three LogError
 * overloads put a "[Class.Method] " prefix, built by LogFormat.Place, in front of the entry and
 * log at Error level. The other methods log their text unchanged at Info level.
 */
using System;
using log4net;

namespace Logger
{
    /// <summary>
    /// The product's log, written through log4net under the name given.
    /// </summary>
    public class ExceptionLogger
    {
        private readonly ILog m_objLog;

        public ExceptionLogger(string p_strName)
        {
            m_objLog = LogManager.GetLogger(p_strName);
        }

        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            // The exception goes to log4net as its own argument, so log4net renders it after the
            // message. The message here is only the prefix, e.g. "[Reader.Scan] ".
            m_objLog.Error(SysLogger.LogFormat.Place(p_strClassName, p_strMethodName), p_objException);
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            // The text follows the prefix directly: Place("Reader", "Scan") + "failed" logs
            // "[Reader.Scan] failed".
            m_objLog.Error(SysLogger.LogFormat.Place(p_strClassName, p_strMethodName) + p_strMessage);
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage, Exception p_objException)
        {
            m_objLog.Error(SysLogger.LogFormat.Place(p_strClassName, p_strMethodName) + p_strMessage, p_objException);
        }

        public void LogInformation(string p_strMessage)
        {
            m_objLog.Info(p_strMessage);
        }

        /// <summary>
        /// Logs the machine, the operating system and the runtime the program runs on.
        /// </summary>
        public void LogMachineDetails()
        {
            // Writes one Info line of the form "Machine: …, OS: … (64-bit), CLR: …, processors:
            // …".
            m_objLog.Info("Machine: " + Environment.MachineName + ", OS: " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)") +
                ", CLR: " + Environment.Version + ", processors: " + Environment.ProcessorCount);
        }

        public void LogProductDetails(string p_strDetails)
        {
            m_objLog.Info(p_strDetails);
        }
    }
}

namespace SysLogger
{
    /// <summary>
    /// Format of the log lines.
    /// </summary>
    internal static class LogFormat
    {
        internal static string Place(string p_strClassName, string p_strMethodName)
        {
            // Concatenation turns a null name into an empty string: Place(null, "Run") gives
            // "[.Run] ".
            return "[" + p_strClassName + "." + p_strMethodName + "] ";
        }
    }
}
