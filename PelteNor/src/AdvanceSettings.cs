using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RalteVik.Models;

namespace RalteVik
{
    /// <summary>
    /// class Definition for AdvanceSettings.
    /// </summary>
    /// 
    public partial class AdvanceSettings : UserControl
    {
        /// <summary>
        /// Create an Instance of the Class, Advance_Settings.
        /// </summary>
        private Advance_Settings m_objAdv_Settings;
        private AdvSettings m_objAdvSettings;
        private System.Collections.ArrayList m_PageLayout;
        // Constructor:
         /// <summary>
         /// Constructor.
         /// </summary>
         /// <param name="p_objAdv_Settings"></param>
        public AdvanceSettings(Advance_Settings p_objAdv_Settings = null)
        {
            InitializeComponent();
            // May be null. Bates navigation, the Bates save branch and Cancel all dereference it.
            m_objAdv_Settings = p_objAdv_Settings;
            m_objAdvSettings = new AdvSettings();
            m_PageLayout = new System.Collections.ArrayList();
           
        }

        #region control event handlers
       
       /// <summary>
       /// Saving Bates,paperLayout data.
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       /// 
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                //Page Layout button is selected by default.
                if(pnl_pagelayout.Visible)  
                {
                    // Consumers read this list by position: top, bottom, left, right margin, page
                    // size text, then orientation. Each margin is a decimal from 1.0 to 10.0 in
                    // steps of 0.1, as the designer limits set.
                    System.Collections.ArrayList values = new System.Collections.ArrayList();
                    values.Add(this.numericUpDown_top.Value);
                    values.Add(this.numericUpDown_bottom.Value);
                    values.Add(this.numericUpDown_left.Value);
                    values.Add(this.numericUpDown_right.Value);
                    values.Add(comboBox_PageSize.Text);
                   if (radioButton_LandScape.Checked ==true)
                   {
                       // The orientation is stored as the label text ("Landscape" or "Portrait"),
                       // not as a flag.
                       values.Add(this.lbl_Landscape.Text);
                   }
                   else if(this.radioButton_Portrait.Checked == true)
                   {
                       values.Add(this.lbl_Portrait.Text);
                   }
                   else
                   {
                       // Neither radio button starts checked, so until the user picks one, Save
                       // shows this prompt and returns without storing anything.
                       Prompt_Messages objMessage = new Prompt_Messages("Advance Settings");
                       objMessage.ShowPrompt("Please select page orientation", null);
                       objMessage = null;
                       return;
                   }
                    m_objAdvSettings.PageLayoutData(values);
                }
                else
                    m_objAdv_Settings.objBatesNumbering.StoreInfo();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Navigate to another UI panel in advanced settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void btn_BatesNumber_Click(object sender, EventArgs e)
        {
            pnl_pagelayout.Visible = false;
            // The Bates panel takes the same cell (1, 0) as the page layout panel. Hiding the page
            // layout panel is what makes Save store Bates data instead.
            tableLayoutPanel_main.Controls.Add(m_objAdv_Settings.objBatesNumbering.pnl_BatesNumber, 1, 0);
            tableLayoutPanel_main.Refresh();
        }

        /// <summary>
        /// Navigate to another panel in advanced settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void btn_PageLayout_Click(object sender, EventArgs e)
        {
            pnl_pagelayout.Visible = true;
            // Making the page layout panel visible again points Save back at the layout branch.
            tableLayoutPanel_main.Controls.Remove(m_objAdv_Settings.objBatesNumbering.pnl_BatesNumber);
        }
        

        /// <summary>
        /// Get data from information UI.
        /// </summary>
        /// <param name="p_objArrList"></param>
        /// 
        public void getData(System.Collections.ArrayList p_objArrList)
        {
            m_objAdvSettings.BatesNumberData(p_objArrList);
        }

        #endregion
        /// <summary>
        /// Close the UIControl.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            m_objAdv_Settings.Close();
        }
    }
}
