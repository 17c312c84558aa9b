namespace RalteVik
{
    partial class AdvanceSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AdvanceSettingPanel = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_pdfSettings = new System.Windows.Forms.TabPage();
            this.pnl_Main = new System.Windows.Forms.Panel();
            this.pnl_actionbuttons = new System.Windows.Forms.Panel();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.tableLayoutPanel_main = new System.Windows.Forms.TableLayoutPanel();
            this.pnl_settingsbuttons = new System.Windows.Forms.Panel();
            this.btn_BatesNumber = new System.Windows.Forms.Button();
            this.btn_PageLayout = new System.Windows.Forms.Button();
            this.pnl_pagelayout = new System.Windows.Forms.Panel();
            this.groupBox_PaperLayout = new System.Windows.Forms.GroupBox();
            this.groupBox_PageSize = new System.Windows.Forms.GroupBox();
            this.comboBox_PageSize = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbl_Portrait = new System.Windows.Forms.Label();
            this.lbl_Landscape = new System.Windows.Forms.Label();
            this.radioButton_Portrait = new System.Windows.Forms.RadioButton();
            this.radioButton_LandScape = new System.Windows.Forms.RadioButton();
            this.groupBox_NamingConvantion = new System.Windows.Forms.GroupBox();
            this.numericUpDown_bottom = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_right = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_left = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_top = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_NamingConvation = new System.Windows.Forms.Label();
            this.AdvanceSettingPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_pdfSettings.SuspendLayout();
            this.pnl_Main.SuspendLayout();
            this.pnl_actionbuttons.SuspendLayout();
            this.tableLayoutPanel_main.SuspendLayout();
            this.pnl_settingsbuttons.SuspendLayout();
            this.pnl_pagelayout.SuspendLayout();
            this.groupBox_PaperLayout.SuspendLayout();
            this.groupBox_PageSize.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_NamingConvantion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_bottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_right)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_left)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_top)).BeginInit();
            this.SuspendLayout();
            // 
            // AdvanceSettingPanel
            // 
            this.AdvanceSettingPanel.Controls.Add(this.tabControl1);
            this.AdvanceSettingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdvanceSettingPanel.Location = new System.Drawing.Point(0, 0);
            this.AdvanceSettingPanel.Margin = new System.Windows.Forms.Padding(0);
            this.AdvanceSettingPanel.Name = "AdvanceSettingPanel";
            this.AdvanceSettingPanel.Size = new System.Drawing.Size(800, 378);
            this.AdvanceSettingPanel.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_pdfSettings);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(800, 378);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage_pdfSettings
            // 
            this.tabPage_pdfSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabPage_pdfSettings.Controls.Add(this.pnl_Main);
            this.tabPage_pdfSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPage_pdfSettings.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage_pdfSettings.Name = "tabPage_pdfSettings";
            this.tabPage_pdfSettings.Size = new System.Drawing.Size(792, 352);
            this.tabPage_pdfSettings.TabIndex = 0;
            this.tabPage_pdfSettings.Text = "PDF Settings";
            this.tabPage_pdfSettings.UseVisualStyleBackColor = true;
            // 
            // pnl_Main
            // 
            this.pnl_Main.Controls.Add(this.pnl_actionbuttons);
            this.pnl_Main.Controls.Add(this.tableLayoutPanel_main);
            this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Main.Location = new System.Drawing.Point(0, 0);
            this.pnl_Main.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Main.Name = "pnl_Main";
            this.pnl_Main.Size = new System.Drawing.Size(790, 350);
            this.pnl_Main.TabIndex = 0;
            // 
            // pnl_actionbuttons
            // 
            this.pnl_actionbuttons.BackgroundImage = global::RalteVik.Properties.Resources.back3;
            this.pnl_actionbuttons.Controls.Add(this.btn_cancel);
            this.pnl_actionbuttons.Controls.Add(this.btn_Save);
            this.pnl_actionbuttons.Location = new System.Drawing.Point(-1, 305);
            this.pnl_actionbuttons.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_actionbuttons.Name = "pnl_actionbuttons";
            this.pnl_actionbuttons.Size = new System.Drawing.Size(792, 45);
            this.pnl_actionbuttons.TabIndex = 1;
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.White;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_cancel.Location = new System.Drawing.Point(686, 9);
            this.btn_cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(91, 29);
            this.btn_cancel.TabIndex = 1;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = System.Drawing.Color.White;
            this.btn_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_Save.Location = new System.Drawing.Point(545, 9);
            this.btn_Save.Margin = new System.Windows.Forms.Padding(0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(91, 29);
            this.btn_Save.TabIndex = 2;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // tableLayoutPanel_main
            // 
            this.tableLayoutPanel_main.ColumnCount = 2;
            this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.20253F));
            this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 83.79747F));
            this.tableLayoutPanel_main.Controls.Add(this.pnl_settingsbuttons, 0, 0);
            this.tableLayoutPanel_main.Controls.Add(this.pnl_pagelayout, 1, 0);
            this.tableLayoutPanel_main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_main.Name = "tableLayoutPanel_main";
            this.tableLayoutPanel_main.RowCount = 1;
            this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_main.Size = new System.Drawing.Size(787, 305);
            this.tableLayoutPanel_main.TabIndex = 0;
            // 
            // pnl_settingsbuttons
            // 
            this.pnl_settingsbuttons.Controls.Add(this.btn_BatesNumber);
            this.pnl_settingsbuttons.Controls.Add(this.btn_PageLayout);
            this.pnl_settingsbuttons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_settingsbuttons.Location = new System.Drawing.Point(0, 0);
            this.pnl_settingsbuttons.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_settingsbuttons.Name = "pnl_settingsbuttons";
            this.pnl_settingsbuttons.Size = new System.Drawing.Size(127, 305);
            this.pnl_settingsbuttons.TabIndex = 0;
            // 
            // btn_BatesNumber
            // 
            this.btn_BatesNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_BatesNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_BatesNumber.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_BatesNumber.Location = new System.Drawing.Point(7, 81);
            this.btn_BatesNumber.Margin = new System.Windows.Forms.Padding(0);
            this.btn_BatesNumber.Name = "btn_BatesNumber";
            this.btn_BatesNumber.Size = new System.Drawing.Size(115, 29);
            this.btn_BatesNumber.TabIndex = 1;
            this.btn_BatesNumber.Text = "Bates Number";
            this.btn_BatesNumber.UseVisualStyleBackColor = true;
            this.btn_BatesNumber.Click += new System.EventHandler(this.btn_BatesNumber_Click);
            // 
            // btn_PageLayout
            // 
            this.btn_PageLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_PageLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_PageLayout.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_PageLayout.Location = new System.Drawing.Point(7, 22);
            this.btn_PageLayout.Margin = new System.Windows.Forms.Padding(0);
            this.btn_PageLayout.Name = "btn_PageLayout";
            this.btn_PageLayout.Size = new System.Drawing.Size(115, 29);
            this.btn_PageLayout.TabIndex = 2;
            this.btn_PageLayout.Text = "Page Layout";
            this.btn_PageLayout.UseVisualStyleBackColor = true;
            this.btn_PageLayout.Click += new System.EventHandler(this.btn_PageLayout_Click);
            // 
            // pnl_pagelayout
            // 
            this.pnl_pagelayout.Controls.Add(this.groupBox_PaperLayout);
            this.pnl_pagelayout.Controls.Add(this.groupBox_NamingConvantion);
            this.pnl_pagelayout.Location = new System.Drawing.Point(127, 0);
            this.pnl_pagelayout.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_pagelayout.Name = "pnl_pagelayout";
            this.pnl_pagelayout.Size = new System.Drawing.Size(660, 305);
            this.pnl_pagelayout.TabIndex = 0;
            // 
            // groupBox_PaperLayout
            // 
            this.groupBox_PaperLayout.Controls.Add(this.groupBox_PageSize);
            this.groupBox_PaperLayout.Controls.Add(this.groupBox1);
            this.groupBox_PaperLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_PaperLayout.Location = new System.Drawing.Point(15, 152);
            this.groupBox_PaperLayout.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox_PaperLayout.Name = "groupBox_PaperLayout";
            this.groupBox_PaperLayout.Size = new System.Drawing.Size(634, 135);
            this.groupBox_PaperLayout.TabIndex = 1;
            this.groupBox_PaperLayout.TabStop = false;
            this.groupBox_PaperLayout.Text = "Paper Layout";
            // 
            // groupBox_PageSize
            // 
            this.groupBox_PageSize.Controls.Add(this.comboBox_PageSize);
            this.groupBox_PageSize.Location = new System.Drawing.Point(342, 35);
            this.groupBox_PageSize.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox_PageSize.Name = "groupBox_PageSize";
            this.groupBox_PageSize.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox_PageSize.Size = new System.Drawing.Size(252, 75);
            this.groupBox_PageSize.TabIndex = 1;
            this.groupBox_PageSize.TabStop = false;
            this.groupBox_PageSize.Text = "Page Size";
            // 
            // comboBox_PageSize
            // 
            this.comboBox_PageSize.FormattingEnabled = true;
            this.comboBox_PageSize.Items.AddRange(new object[] {
            "Letter",
            "A4",
            "A3"});
            this.comboBox_PageSize.Location = new System.Drawing.Point(33, 25);
            this.comboBox_PageSize.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox_PageSize.Name = "comboBox_PageSize";
            this.comboBox_PageSize.Size = new System.Drawing.Size(184, 21);
            this.comboBox_PageSize.TabIndex = 0;
            this.comboBox_PageSize.Text = "A4";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbl_Portrait);
            this.groupBox1.Controls.Add(this.lbl_Landscape);
            this.groupBox1.Controls.Add(this.radioButton_Portrait);
            this.groupBox1.Controls.Add(this.radioButton_LandScape);
            this.groupBox1.Location = new System.Drawing.Point(31, 35);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox1.Size = new System.Drawing.Size(252, 75);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Paper Orientation";
            // 
            // lbl_Portrait
            // 
            this.lbl_Portrait.AutoSize = true;
            this.lbl_Portrait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Portrait.Location = new System.Drawing.Point(71, 50);
            this.lbl_Portrait.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Portrait.Name = "lbl_Portrait";
            this.lbl_Portrait.Size = new System.Drawing.Size(40, 13);
            this.lbl_Portrait.TabIndex = 3;
            this.lbl_Portrait.Text = "Portrait";
            // 
            // lbl_Landscape
            // 
            this.lbl_Landscape.AutoSize = true;
            this.lbl_Landscape.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Landscape.Location = new System.Drawing.Point(71, 22);
            this.lbl_Landscape.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Landscape.Name = "lbl_Landscape";
            this.lbl_Landscape.Size = new System.Drawing.Size(60, 13);
            this.lbl_Landscape.TabIndex = 2;
            this.lbl_Landscape.Text = "Landscape";
            // 
            // radioButton_Portrait
            // 
            this.radioButton_Portrait.AutoSize = true;
            this.radioButton_Portrait.Location = new System.Drawing.Point(51, 50);
            this.radioButton_Portrait.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_Portrait.Name = "radioButton_Portrait";
            this.radioButton_Portrait.Size = new System.Drawing.Size(14, 13);
            this.radioButton_Portrait.TabIndex = 1;
            this.radioButton_Portrait.TabStop = true;
            this.radioButton_Portrait.UseVisualStyleBackColor = true;
            // 
            // radioButton_LandScape
            // 
            this.radioButton_LandScape.AutoSize = true;
            this.radioButton_LandScape.Location = new System.Drawing.Point(51, 23);
            this.radioButton_LandScape.Margin = new System.Windows.Forms.Padding(0);
            this.radioButton_LandScape.Name = "radioButton_LandScape";
            this.radioButton_LandScape.Size = new System.Drawing.Size(14, 13);
            this.radioButton_LandScape.TabIndex = 0;
            this.radioButton_LandScape.TabStop = true;
            this.radioButton_LandScape.UseVisualStyleBackColor = true;
            // 
            // groupBox_NamingConvantion
            // 
            this.groupBox_NamingConvantion.Controls.Add(this.numericUpDown_bottom);
            this.groupBox_NamingConvantion.Controls.Add(this.numericUpDown_right);
            this.groupBox_NamingConvantion.Controls.Add(this.numericUpDown_left);
            this.groupBox_NamingConvantion.Controls.Add(this.numericUpDown_top);
            this.groupBox_NamingConvantion.Controls.Add(this.label3);
            this.groupBox_NamingConvantion.Controls.Add(this.label1);
            this.groupBox_NamingConvantion.Controls.Add(this.label2);
            this.groupBox_NamingConvantion.Controls.Add(this.lbl_NamingConvation);
            this.groupBox_NamingConvantion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_NamingConvantion.Location = new System.Drawing.Point(15, 11);
            this.groupBox_NamingConvantion.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox_NamingConvantion.Name = "groupBox_NamingConvantion";
            this.groupBox_NamingConvantion.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox_NamingConvantion.Size = new System.Drawing.Size(634, 121);
            this.groupBox_NamingConvantion.TabIndex = 0;
            this.groupBox_NamingConvantion.TabStop = false;
            this.groupBox_NamingConvantion.Text = "Margin (max upto 10.0 mm)";
            // 
            // numericUpDown_bottom
            // 
            this.numericUpDown_bottom.DecimalPlaces = 1;
            this.numericUpDown_bottom.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown_bottom.Location = new System.Drawing.Point(204, 74);
            this.numericUpDown_bottom.Margin = new System.Windows.Forms.Padding(0);
            this.numericUpDown_bottom.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.numericUpDown_bottom.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericUpDown_bottom.Name = "numericUpDown_bottom";
            this.numericUpDown_bottom.Size = new System.Drawing.Size(58, 20);
            this.numericUpDown_bottom.TabIndex = 1;
            this.numericUpDown_bottom.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // numericUpDown_right
            // 
            this.numericUpDown_right.DecimalPlaces = 1;
            this.numericUpDown_right.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.numericUpDown_right.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown_right.Location = new System.Drawing.Point(438, 72);
            this.numericUpDown_right.Margin = new System.Windows.Forms.Padding(0);
            this.numericUpDown_right.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.numericUpDown_right.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericUpDown_right.Name = "numericUpDown_right";
            this.numericUpDown_right.Size = new System.Drawing.Size(55, 20);
            this.numericUpDown_right.TabIndex = 1;
            this.numericUpDown_right.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // numericUpDown_left
            // 
            this.numericUpDown_left.DecimalPlaces = 1;
            this.numericUpDown_left.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown_left.Location = new System.Drawing.Point(438, 31);
            this.numericUpDown_left.Margin = new System.Windows.Forms.Padding(0);
            this.numericUpDown_left.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.numericUpDown_left.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericUpDown_left.Name = "numericUpDown_left";
            this.numericUpDown_left.Size = new System.Drawing.Size(55, 20);
            this.numericUpDown_left.TabIndex = 1;
            this.numericUpDown_left.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // numericUpDown_top
            // 
            this.numericUpDown_top.DecimalPlaces = 1;
            this.numericUpDown_top.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDown_top.Location = new System.Drawing.Point(204, 31);
            this.numericUpDown_top.Margin = new System.Windows.Forms.Padding(0);
            this.numericUpDown_top.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            65536});
            this.numericUpDown_top.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numericUpDown_top.Name = "numericUpDown_top";
            this.numericUpDown_top.Size = new System.Drawing.Size(58, 20);
            this.numericUpDown_top.TabIndex = 1;
            this.numericUpDown_top.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(317, 72);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Right Margin";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(325, 32);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Left Margin";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(76, 74);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Bottom Margin";
            // 
            // lbl_NamingConvation
            // 
            this.lbl_NamingConvation.AutoSize = true;
            this.lbl_NamingConvation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NamingConvation.Location = new System.Drawing.Point(93, 32);
            this.lbl_NamingConvation.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_NamingConvation.Name = "lbl_NamingConvation";
            this.lbl_NamingConvation.Size = new System.Drawing.Size(61, 13);
            this.lbl_NamingConvation.TabIndex = 0;
            this.lbl_NamingConvation.Text = "Top Margin";
            // 
            // AdvanceSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AdvanceSettingPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AdvanceSettings";
            this.Size = new System.Drawing.Size(800, 378);
            this.AdvanceSettingPanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_pdfSettings.ResumeLayout(false);
            this.pnl_Main.ResumeLayout(false);
            this.pnl_actionbuttons.ResumeLayout(false);
            this.tableLayoutPanel_main.ResumeLayout(false);
            this.pnl_settingsbuttons.ResumeLayout(false);
            this.pnl_pagelayout.ResumeLayout(false);
            this.groupBox_PaperLayout.ResumeLayout(false);
            this.groupBox_PageSize.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_NamingConvantion.ResumeLayout(false);
            this.groupBox_NamingConvantion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_bottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_right)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_left)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_top)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Create an Instance of the Panel, AdvanceSettingPanel.
        /// </summary>
        private System.Windows.Forms.Panel AdvanceSettingPanel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_pdfSettings;
        private System.Windows.Forms.Panel pnl_Main;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_main;
        private System.Windows.Forms.Panel pnl_settingsbuttons;
        private System.Windows.Forms.Button btn_BatesNumber;
        private System.Windows.Forms.Button btn_PageLayout;
        private System.Windows.Forms.Panel pnl_pagelayout;
        private System.Windows.Forms.GroupBox groupBox_PaperLayout;
        private System.Windows.Forms.GroupBox groupBox_PageSize;
        private System.Windows.Forms.ComboBox comboBox_PageSize;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbl_Portrait;
        private System.Windows.Forms.Label lbl_Landscape;
        private System.Windows.Forms.RadioButton radioButton_Portrait;
        private System.Windows.Forms.RadioButton radioButton_LandScape;
        private System.Windows.Forms.GroupBox groupBox_NamingConvantion;
        private System.Windows.Forms.NumericUpDown numericUpDown_bottom;
        private System.Windows.Forms.NumericUpDown numericUpDown_right;
        private System.Windows.Forms.NumericUpDown numericUpDown_left;
        private System.Windows.Forms.NumericUpDown numericUpDown_top;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_NamingConvation;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Panel pnl_actionbuttons;
    }
}
