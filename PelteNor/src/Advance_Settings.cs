/*
 * Builds the Adv Settings dialog around one AdvanceSettings control and a BatesNumbering part
 * bound to that same control. BatesNumbering lays out five labelled inputs on its own panel, and
 * StoreInfo passes their current values, in row order, to the control's getData.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RalteVik
{
    /// <summary>
    /// The Adv Settings dialog: the AdvanceSettings page-layout control, with its Bates numbering part.
    /// </summary>
    public class Advance_Settings : Form
    {
        internal BatesNumbering objBatesNumbering;

        public Advance_Settings()
        {
            AdvanceSettings objAdvanceSettings = new AdvanceSettings(this);
            // BatesNumbering gets the same AdvanceSettings instance that the form shows, so
            // StoreInfo reports to the control on screen.
            objBatesNumbering = new BatesNumbering(objAdvanceSettings);
            objAdvanceSettings.Dock = DockStyle.Fill;
            this.Controls.Add(objAdvanceSettings);
            // The form takes the control's own size as its client size; with Dock Fill the control
            // then covers the whole client area.
            this.ClientSize = objAdvanceSettings.Size;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = RalteVik.Models.Common.ADVANCE_SETTINGS;
        }
    }

    /// <summary>
    /// Bates numbering: start number, increment, position, date position and format, stored through AdvanceSettings.getData.
    /// </summary>
    internal class BatesNumbering
    {
        private readonly AdvanceSettings m_objAdvanceSettings;
        internal Panel pnl_BatesNumber;
        private NumericUpDown num_start;
        private NumericUpDown num_increment;
        private ComboBox cmb_position;
        private ComboBox cmb_datePosition;
        private TextBox txt_format;

        internal BatesNumbering(AdvanceSettings p_objAdvanceSettings)
        {
            m_objAdvanceSettings = p_objAdvanceSettings;
            pnl_BatesNumber = new Panel { Dock = DockStyle.Fill };
            // NumericUpDown keeps its default Minimum of 0, so the start number ranges from 0 to
            // int.MaxValue.
            num_start = new NumericUpDown { Maximum = int.MaxValue, Value = 1 };
            num_increment = new NumericUpDown { Maximum = 1000, Value = 1 };
            cmb_position = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cmb_position.Items.AddRange(new object[] { "Top Left", "Top Right", "Bottom Left", "Bottom Right" });
            // Index 3 makes Bottom Right the default position.
            cmb_position.SelectedIndex = 3;
            cmb_datePosition = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cmb_datePosition.Items.AddRange(new object[] { "None", "Top Left", "Top Right", "Bottom Left", "Bottom Right" });
            // Index 0 makes None the default, and the date list has one more entry than the
            // position list.
            cmb_datePosition.SelectedIndex = 0;
            txt_format = new TextBox { Text = "000000" };
            string[] labels = { "Start Number", "Increment", "Position", "Date Position", "Format" };
            Control[] inputs = { num_start, num_increment, cmb_position, cmb_datePosition, txt_format };
            // labels[i] names inputs[i], so both arrays must keep the same length and order. Rows
            // are 30 pixels apart, and each label sits 4 pixels below its input so the text lines
            // up; for example, i = 2 puts the label at y 74 and the combo at y 70.
            for (int i = 0; i < inputs.Length; i++)
            {
                pnl_BatesNumber.Controls.Add(new Label { Text = labels[i], Location = new Point(10, 14 + 30 * i), AutoSize = true });
                inputs[i].Location = new Point(120, 10 + 30 * i);
                inputs[i].Width = 150;
                pnl_BatesNumber.Controls.Add(inputs[i]);
            }
        }

        internal void StoreInfo()
        {
            // The entries follow the row order; the two numbers are decimals, as
            // NumericUpDown.Value returns them, and the combos give their text, not their index.
            m_objAdvanceSettings.getData(new ArrayList { num_start.Value, num_increment.Value, cmb_position.Text, cmb_datePosition.Text, txt_format.Text });
        }
    }
}
