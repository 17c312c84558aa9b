namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// How a reader hands items on. By default each mail is also written as an EML file, whose path the program
    /// hands on to MailManipulator and the writer (ExportProgress.ExportMail) and deletes afterwards.
    /// </summary>
    public enum Mode
    {
        EML,
        MODE_READ
    }

    public enum ScanType
    {
        TYPE_NORMAL_SCAN,
        TYPE_COMPLETE_SCAN
    }

    public enum MailItemType
    {
        IPM_NOTE
    }

    public class FilterOption
    {
        public bool bIsEmailFilter;
        public bool bIsHTML;
    }

    public class AttachFilterOptions
    {
        public bool ExcludeAll;
        public bool ExcludeSpecific;
    }

    public class CheckItemType
    {
        public bool bChkAll;
        public bool bCkhCalendar;
        public bool bCkhContact;
        public bool bCkhJournal;
        public bool bCkhMail;
        public bool bCkhTask;
    }

    public class GetParams
    {
        public Mode EnumMode;
        public FilterOption ObjectFilter;
        public AttachFilterOptions AttachFilter;
    }

    public class ScanParams
    {
        public ScanType m_objScanType;
        public int m_iLevel;
        public Mode m_objMode;
        public CheckItemType m_objCheckItemType;
        public GetParams m_objGetParams;

        public ScanParams(ScanType p_objScanType, int p_iLevel, Mode p_objMode, CheckItemType p_objCheckItemType, GetParams p_objGetParams)
        {
            m_objScanType = p_objScanType;
            m_iLevel = p_iLevel;
            m_objMode = p_objMode;
            m_objCheckItemType = p_objCheckItemType;
            m_objGetParams = p_objGetParams;
        }
    }
}
