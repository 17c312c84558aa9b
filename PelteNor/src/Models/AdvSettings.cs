/*
 * Holds page-layout and numbering settings that arrive as positional ArrayList entries and are
 * unpacked into private fields by two loader methods. Each loader reads fixed indexes in order and
 * swallows any failure, so a short or bad list leaves the fields read before the failure updated
 * and the rest unchanged.
 */
using System;
using System.Collections;

namespace RalteVik.Models
{
    public class AdvSettings
    {
        private float m_TopMargin;
        private float m_BottomMargin;
        private float m_LeftMargin;
        private float m_RightMargin;
        private string m_PageOrientation;
        private string m_PageSize;
        private int m_startNumber;
        private int m_IncrementCount;
        private string m_position;
        private string datePosition;
        private string m_format;
        /// <summary>
        /// Every number starts at zero and every string at null until a loader runs.
        /// </summary>
        public AdvSettings()
        {
            m_TopMargin = 0;
            m_BottomMargin = 0;
            m_LeftMargin = 0;
            m_RightMargin = 0;
            m_PageOrientation = null;
            m_PageSize = null;
            m_startNumber = 0;
            m_IncrementCount = 0;
            m_position = null;
            datePosition = null;
            m_format = null;
        }

        /// <summary>
        /// Expects indexes 0 to 3 as margins convertible to float, 4 as page size and 5 as
        /// orientation; a null list or too few entries throws inside the try and is ignored.
        /// </summary>
        public void PageLayoutData(ArrayList objAdvanceSettings)
        {
            try
            {
                m_TopMargin = Convert.ToSingle(objAdvanceSettings[0]);
                m_BottomMargin = Convert.ToSingle(objAdvanceSettings[1]);
                m_LeftMargin = Convert.ToSingle(objAdvanceSettings[2]);
                m_RightMargin = Convert.ToSingle(objAdvanceSettings[3]);
                m_PageSize = objAdvanceSettings[4].ToString();
                m_PageOrientation = objAdvanceSettings[5].ToString();            
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A null list is skipped; indexes 0 and 1 must convert to int.
        /// </summary>
        public void BatesNumberData(ArrayList objBatesNumbering)
        {
            try
            {
                if (objBatesNumbering != null)
                {
                    m_startNumber = Convert.ToInt32(objBatesNumbering[0]);
                    m_IncrementCount = Convert.ToInt32(objBatesNumbering[1]);
                    m_position = objBatesNumbering[2].ToString();
                    datePosition = objBatesNumbering[3].ToString();
                    m_format=objBatesNumbering[4].ToString();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
