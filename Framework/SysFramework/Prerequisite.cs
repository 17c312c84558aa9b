using System;
using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools
{
    /// <summary>
    /// The Lotus Notes components that the NSF product needs, and whether the last check found them.
    /// </summary>
    public class Requisite
    {
        public bool LotusNotes;
        public bool NLSXBE;
        internal bool LotusNotesFound;
        internal bool NLSXBEFound;
    }

    public static class SysUtil
    {
        /// <summary>
        /// Checks that the required Lotus Notes COM classes are registered: the Notes client ("Notes.NotesSession")
        /// and its back-end classes from nlsxbe.dll ("Lotus.NotesSession"). Names what is missing when asked to.
        /// </summary>
        public static bool CheckPrerequisite(Requisite p_objRequisite, bool p_blShowMissing)
        {
            p_objRequisite.LotusNotesFound = IsRegistered("Notes.NotesSession");
            p_objRequisite.NLSXBEFound = IsRegistered("Lotus.NotesSession");
            bool blComplete = (!p_objRequisite.LotusNotes || p_objRequisite.LotusNotesFound) && (!p_objRequisite.NLSXBE || p_objRequisite.NLSXBEFound);
            if (!blComplete && p_blShowMissing)
                MessageBox.Show("Lotus Notes is not installed or its APIs (nlsxbe.dll) are not registered.", "Prerequisite", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return blComplete;
        }

        private static bool IsRegistered(string p_strProgID)
        {
            try
            {
                return Type.GetTypeFromProgID(p_strProgID) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

namespace SysFramework.Tools.SysPrerequesite
{
    /// <summary>
    /// Shows each required component with whether it was found.
    /// </summary>
    public class Prerequesite : Form
    {
        public Prerequesite(SysFramework.Tools.Requisite p_objRequisite)
        {
            Text = "Prerequisite";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            MaximizeBox = MinimizeBox = false;
            Label lblStatus = new Label { Location = new Point(12, 12), Size = new Size(296, 50) };
            Shown += (sender, e) => lblStatus.Text =
                (p_objRequisite.LotusNotes ? "Lotus Notes: " + (p_objRequisite.LotusNotesFound ? "found" : "not found") + Environment.NewLine : "") +
                (p_objRequisite.NLSXBE ? "Lotus Notes APIs (nlsxbe.dll): " + (p_objRequisite.NLSXBEFound ? "registered" : "not registered") : "");
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(233, 72) };
            Controls.Add(lblStatus);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }
    }
}
