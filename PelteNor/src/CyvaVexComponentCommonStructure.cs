using Logger;

namespace RalteVik
{
    /// <summary>
    /// Class to hold RalteVik Common Structures.
    /// </summary>
    internal class CyvaVexComponentCommonStructure
    {
        /// <summary>
        /// Name given to the logger.
        /// </summary>
        private const string CLASS_NAME = "CyvaVexComponentCommonStructure";

        /// <summary>
        /// Created by the first GetInstance call, then reused by every later call.
        /// </summary>
        private static CyvaVexComponentCommonStructure m_objCommonStructures;

        private ExceptionLogger m_objLogger;

        /// <summary>
        /// Private, so GetInstance is the only way to get an instance and its one logger.
        /// </summary>
        private CyvaVexComponentCommonStructure()
        {
            m_objLogger = new ExceptionLogger(CLASS_NAME);
        }

        /// <summary>
        /// Returns singleton instance
        /// </summary>
        /// <returns></returns>
        internal static CyvaVexComponentCommonStructure GetInstance()
        {
            if(null == m_objCommonStructures)
                m_objCommonStructures = new CyvaVexComponentCommonStructure();

            return m_objCommonStructures;
        }

        /// <summary>
        /// Returns the Logger instance.
        /// </summary>
        /// <returns></returns>
        internal ExceptionLogger GetLoggerInstance()
        {
            return m_objLogger;
        }
    }
}
