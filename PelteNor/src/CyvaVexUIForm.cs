/*
 * Serves as the application's main window. The constructor builds a fixed-size, centred form whose
 * only panel fills the client area, then checks for another process with the same name. If one
 * exists, it shows a prompt titled with the assembly's company and title and ends this process.
 * Otherwise it puts a Main_UI, created with this form, inside the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace RalteVik
{
    public class CyvaVexUIForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel CyvaVexUI;

        public CyvaVexUIForm()
        {
            // This must run first, because it creates the CyvaVexUI panel that Main_UI is added to
            // below.
            InitializeComponent();

            //Get the running instance of the application.
            string currentProcess = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

            //  get the list of all processes by that name
            System.Diagnostics.Process[] apps = System.Diagnostics.Process.GetProcessesByName(currentProcess);

            // The list includes this process, so a count above one means another process with this
            // name is running.
            if (apps.Length > 1)
            {
                string Product_Company = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
                string Product_Name = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute), false)).Title;                

                Prompt_Messages objfrmMessages = new Prompt_Messages(Product_Company + " " + Product_Name);                
                objfrmMessages.ShowPrompt("Another instance of application is already running.",null);

                objfrmMessages = null; //Release Resource.
                System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
                // Killing the current process ends it before the form is ever shown.
                proc.Kill();
            }
            else
            {
                Main_UI CyvaVexUIObj = new Main_UI(this);

                CyvaVexUI.Controls.Add(CyvaVexUIObj);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyvaVexUIForm));
            this.CyvaVexUI = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // CyvaVexUI
            // 
            this.CyvaVexUI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CyvaVexUI.Location = new System.Drawing.Point(0, 0);
            this.CyvaVexUI.Name = "CyvaVexUI";
            this.CyvaVexUI.Size = new System.Drawing.Size(797, 623);
            this.CyvaVexUI.TabIndex = 0;
            // 
            // CyvaVexUIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(797, 623);
            this.Controls.Add(this.CyvaVexUI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CyvaVexUIForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CyvaVexUIForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
