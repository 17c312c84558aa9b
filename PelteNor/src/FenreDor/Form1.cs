/*
 * Minimal window derived from RalteVik.CyvaVexUIForm that FenreDor's entry point runs; it sets
 * only a component container, font-based autoscaling and a title.
 */
using System.Windows.Forms;

namespace FenreDor
{
    public class Form1 : RalteVik.CyvaVexUIForm
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
