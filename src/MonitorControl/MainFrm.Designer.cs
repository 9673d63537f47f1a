namespace MonitorControl
{
    partial class MainFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend4 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend5 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend6 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend7 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Legend legend8 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.flushMessageQueueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDeviceTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rEDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yellowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClosingTimer = new System.Windows.Forms.Timer(this.components);
            this.MutePA_CB = new System.Windows.Forms.CheckBox();
            this.FreezeStreamCB = new System.Windows.Forms.CheckBox();
            this.DeviceDetailsDG = new System.Windows.Forms.DataGridView();
            this.DevAdrCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescriptionCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MainTableCM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeviceAdrCMTB = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.GetPerformanceTS = new System.Windows.Forms.ToolStripMenuItem();
            this.SendCmdTS = new System.Windows.Forms.ToolStripMenuItem();
            this.BindToAdrTS = new System.Windows.Forms.ToolStripMenuItem();
            this.plotSensorDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteNodeFrmNWview = new System.Windows.Forms.ToolStripMenuItem();
            this.NWOrbitLB = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MainTab = new System.Windows.Forms.TabControl();
            this.StreamPage = new System.Windows.Forms.TabPage();
            this.txtClearPackageWindow = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.StatusTB = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.DeviceConfigTB = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.AvailableDevicesLB = new System.Windows.Forms.ListBox();
            this.StreamDataRTB = new System.Windows.Forms.RichTextBox();
            this.FndDevBtn = new System.Windows.Forms.Button();
            this.NodeMsgTB1 = new System.Windows.Forms.TextBox();
            this.TablePage = new System.Windows.Forms.TabPage();
            this.PerformancePage = new System.Windows.Forms.TabPage();
            this.lblSleeptime = new System.Windows.Forms.Label();
            this.lblStatistics = new System.Windows.Forms.Label();
            this.lblDeviceDetails = new System.Windows.Forms.Label();
            this.ANode_ActiveGraph = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbNodeAddrsListperf = new System.Windows.Forms.ComboBox();
            this.lblmsgDuration = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.NoStatsLbl = new System.Windows.Forms.Label();
            this.ClearGraphsBtn = new System.Windows.Forms.Button();
            this.SingleNodeAdrLbl = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblchanActivityGraph = new System.Windows.Forms.Label();
            this.ChanActivityChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ANodeDetails = new System.Windows.Forms.TextBox();
            this.TotalMsgTimeLbl = new System.Windows.Forms.Label();
            this.ANodeStatsTB = new System.Windows.Forms.TextBox();
            this.ANode_TimesGraph = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ObjRSSITxChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.SensorPage = new System.Windows.Forms.TabPage();
            this.lblSensor4 = new System.Windows.Forms.Label();
            this.lblSensor3 = new System.Windows.Forms.Label();
            this.lblSensor2 = new System.Windows.Forms.Label();
            this.lblSensor1 = new System.Windows.Forms.Label();
            this.btnClearGraphs = new System.Windows.Forms.Button();
            this.lblSensorYUnit4 = new System.Windows.Forms.Label();
            this.lblSensorXUnit4 = new System.Windows.Forms.Label();
            this.lblSensorYUnit3 = new System.Windows.Forms.Label();
            this.lblSensorXUnit3 = new System.Windows.Forms.Label();
            this.lblSensorYUnit2 = new System.Windows.Forms.Label();
            this.lblSensorXUnit2 = new System.Windows.Forms.Label();
            this.lblSensorYUnit1 = new System.Windows.Forms.Label();
            this.lblSensorXUnit1 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.cmbNodeAddrsList = new System.Windows.Forms.ComboBox();
            this.ObjSensorChart2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ObjSensorChart4 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ObjSensorChart3 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ObjSensorChart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ConfigPage = new System.Windows.Forms.TabPage();
            this.lblParameters = new System.Windows.Forms.Label();
            this.lblSelectCommand = new System.Windows.Forms.Label();
            this.SendMsgBtn = new System.Windows.Forms.Button();
            this.PostMsgBtn = new System.Windows.Forms.Button();
            this.CmdParamsDGV = new System.Windows.Forms.DataGridView();
            this.ParmType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParamVal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label10 = new System.Windows.Forms.Label();
            this.BindAdrTB = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ExampleCmdGV = new System.Windows.Forms.DataGridView();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TxMsgTB = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.DeviceAdrTB = new System.Windows.Forms.ComboBox();
            this.BroadCastCB = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.BackgroundTimer = new System.Windows.Forms.Timer(this.components);
            this.ProgVerTB = new System.Windows.Forms.TextBox();
            this.ActivityImageList = new System.Windows.Forms.ImageList(this.components);
            this.USBDetectNotify = new System.Windows.Forms.NotifyIcon(this.components);
            this.DeviceOptins = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FirmareUpdate = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceDetailsDG)).BeginInit();
            this.MainTableCM.SuspendLayout();
            this.MainTab.SuspendLayout();
            this.StreamPage.SuspendLayout();
            this.TablePage.SuspendLayout();
            this.PerformancePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ANode_ActiveGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChanActivityChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ANode_TimesGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjRSSITxChart)).BeginInit();
            this.SensorPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart1)).BeginInit();
            this.ConfigPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmdParamsDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExampleCmdGV)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.DeviceOptins.SuspendLayout();
            this.SuspendLayout();
            // 
            // flushMessageQueueToolStripMenuItem
            // 
            this.flushMessageQueueToolStripMenuItem.Name = "flushMessageQueueToolStripMenuItem";
            this.flushMessageQueueToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.flushMessageQueueToolStripMenuItem.Text = "Flush message queue";
            // 
            // clearDeviceTableToolStripMenuItem
            // 
            this.clearDeviceTableToolStripMenuItem.Name = "clearDeviceTableToolStripMenuItem";
            this.clearDeviceTableToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.clearDeviceTableToolStripMenuItem.Text = "Clear device table";
            // 
            // openMonitorToolStripMenuItem
            // 
            this.openMonitorToolStripMenuItem.Name = "openMonitorToolStripMenuItem";
            this.openMonitorToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.openMonitorToolStripMenuItem.Text = "Open monitor";
            // 
            // rEDToolStripMenuItem
            // 
            this.rEDToolStripMenuItem.Name = "rEDToolStripMenuItem";
            this.rEDToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // yellowToolStripMenuItem
            // 
            this.yellowToolStripMenuItem.Name = "yellowToolStripMenuItem";
            this.yellowToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // greenToolStripMenuItem
            // 
            this.greenToolStripMenuItem.Name = "greenToolStripMenuItem";
            this.greenToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // ClosingTimer
            // 
            this.ClosingTimer.Enabled = true;
            this.ClosingTimer.Interval = 5;
            this.ClosingTimer.Tick += new System.EventHandler(this.ClosingTimer_Tick);
            // 
            // MutePA_CB
            // 
            this.MutePA_CB.AutoSize = true;
            this.MutePA_CB.Enabled = false;
            this.MutePA_CB.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MutePA_CB.ForeColor = System.Drawing.Color.Blue;
            this.MutePA_CB.Location = new System.Drawing.Point(216, 138);
            this.MutePA_CB.Name = "MutePA_CB";
            this.MutePA_CB.Size = new System.Drawing.Size(124, 18);
            this.MutePA_CB.TabIndex = 63;
            this.MutePA_CB.Text = "Mute base station";
            this.MutePA_CB.UseVisualStyleBackColor = true;
            this.MutePA_CB.Visible = false;
            this.MutePA_CB.CheckedChanged += new System.EventHandler(this.MutePA_CB_CheckedChanged);
            // 
            // FreezeStreamCB
            // 
            this.FreezeStreamCB.AutoSize = true;
            this.FreezeStreamCB.BackColor = System.Drawing.Color.Silver;
            this.FreezeStreamCB.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.FreezeStreamCB.FlatAppearance.BorderSize = 2;
            this.FreezeStreamCB.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.FreezeStreamCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.FreezeStreamCB.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreezeStreamCB.ForeColor = System.Drawing.Color.Blue;
            this.FreezeStreamCB.Location = new System.Drawing.Point(614, 136);
            this.FreezeStreamCB.Name = "FreezeStreamCB";
            this.FreezeStreamCB.Size = new System.Drawing.Size(140, 19);
            this.FreezeStreamCB.TabIndex = 62;
            this.FreezeStreamCB.Text = "Freeze Data Stream";
            this.FreezeStreamCB.UseVisualStyleBackColor = false;
            // 
            // DeviceDetailsDG
            // 
            this.DeviceDetailsDG.AllowUserToAddRows = false;
            this.DeviceDetailsDG.AllowUserToDeleteRows = false;
            this.DeviceDetailsDG.AllowUserToResizeColumns = false;
            this.DeviceDetailsDG.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DeviceDetailsDG.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DevAdrCol,
            this.DescriptionCol,
            this.DataCol});
            this.DeviceDetailsDG.ContextMenuStrip = this.MainTableCM;
            this.DeviceDetailsDG.Location = new System.Drawing.Point(2, 0);
            this.DeviceDetailsDG.MultiSelect = false;
            this.DeviceDetailsDG.Name = "DeviceDetailsDG";
            this.DeviceDetailsDG.ReadOnly = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceDetailsDG.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DeviceDetailsDG.RowHeadersVisible = false;
            this.DeviceDetailsDG.RowHeadersWidth = 60;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceDetailsDG.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.DeviceDetailsDG.RowTemplate.Height = 120;
            this.DeviceDetailsDG.RowTemplate.ReadOnly = true;
            this.DeviceDetailsDG.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DeviceDetailsDG.Size = new System.Drawing.Size(939, 559);
            this.DeviceDetailsDG.TabIndex = 75;
            this.DeviceDetailsDG.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DeviceDetailsDG_CellMouseClick);
            this.DeviceDetailsDG.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DeviceDetailsDG_CellMouseDown);
            // 
            // DevAdrCol
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.DevAdrCol.DefaultCellStyle = dataGridViewCellStyle3;
            this.DevAdrCol.HeaderText = "Device Details";
            this.DevAdrCol.Name = "DevAdrCol";
            this.DevAdrCol.ReadOnly = true;
            this.DevAdrCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DevAdrCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DevAdrCol.Width = 210;
            // 
            // DescriptionCol
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.DescriptionCol.DefaultCellStyle = dataGridViewCellStyle4;
            this.DescriptionCol.HeaderText = "Description";
            this.DescriptionCol.Name = "DescriptionCol";
            this.DescriptionCol.ReadOnly = true;
            this.DescriptionCol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DescriptionCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DescriptionCol.Width = 420;
            // 
            // DataCol
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.DataCol.DefaultCellStyle = dataGridViewCellStyle5;
            this.DataCol.HeaderText = "Current Data";
            this.DataCol.Name = "DataCol";
            this.DataCol.ReadOnly = true;
            this.DataCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataCol.Width = 300;
            // 
            // MainTableCM
            // 
            this.MainTableCM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeviceAdrCMTB,
            this.toolStripSeparator1,
            this.GetPerformanceTS,
            this.SendCmdTS,
            this.BindToAdrTS,
            this.plotSensorDataToolStripMenuItem,
            this.deleteNodeFrmNWview});
            this.MainTableCM.Name = "MainTableCM";
            this.MainTableCM.Size = new System.Drawing.Size(241, 138);
            this.MainTableCM.Text = "No device selected";
            this.MainTableCM.Opening += new System.ComponentModel.CancelEventHandler(this.MainTableCM_Opening);
            // 
            // DeviceAdrCMTB
            // 
            this.DeviceAdrCMTB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DeviceAdrCMTB.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceAdrCMTB.ForeColor = System.Drawing.Color.Blue;
            this.DeviceAdrCMTB.Name = "DeviceAdrCMTB";
            this.DeviceAdrCMTB.ReadOnly = true;
            this.DeviceAdrCMTB.Size = new System.Drawing.Size(180, 16);
            this.DeviceAdrCMTB.Text = "No device selected";
            this.DeviceAdrCMTB.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(237, 6);
            // 
            // GetPerformanceTS
            // 
            this.GetPerformanceTS.Name = "GetPerformanceTS";
            this.GetPerformanceTS.Size = new System.Drawing.Size(240, 22);
            this.GetPerformanceTS.Text = "Get node performance";
            this.GetPerformanceTS.Click += new System.EventHandler(this.GetPerformanceTS_Click);
            // 
            // SendCmdTS
            // 
            this.SendCmdTS.Name = "SendCmdTS";
            this.SendCmdTS.Size = new System.Drawing.Size(240, 22);
            this.SendCmdTS.Text = "Send command to node";
            this.SendCmdTS.Click += new System.EventHandler(this.SendCmdTS_Click);
            // 
            // BindToAdrTS
            // 
            this.BindToAdrTS.Name = "BindToAdrTS";
            this.BindToAdrTS.Size = new System.Drawing.Size(240, 22);
            this.BindToAdrTS.Text = "Bind node to address";
            this.BindToAdrTS.Visible = false;
            this.BindToAdrTS.Click += new System.EventHandler(this.BindToAdrTS_Click);
            // 
            // plotSensorDataToolStripMenuItem
            // 
            this.plotSensorDataToolStripMenuItem.Name = "plotSensorDataToolStripMenuItem";
            this.plotSensorDataToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.plotSensorDataToolStripMenuItem.Text = "Plot sensor data";
            this.plotSensorDataToolStripMenuItem.Click += new System.EventHandler(this.plotSensorDataToolStripMenuItem_Click);
            // 
            // deleteNodeFrmNWview
            // 
            this.deleteNodeFrmNWview.Name = "deleteNodeFrmNWview";
            this.deleteNodeFrmNWview.Size = new System.Drawing.Size(240, 22);
            this.deleteNodeFrmNWview.Text = "DeleteNode";
            this.deleteNodeFrmNWview.Visible = false;
            this.deleteNodeFrmNWview.Click += new System.EventHandler(this.deleteNodeFrmNWview_Click);
            // 
            // NWOrbitLB
            // 
            this.NWOrbitLB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NWOrbitLB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NWOrbitLB.FormattingEnabled = true;
            this.NWOrbitLB.Location = new System.Drawing.Point(369, 25);
            this.NWOrbitLB.Name = "NWOrbitLB";
            this.NWOrbitLB.Size = new System.Drawing.Size(45, 21);
            this.NWOrbitLB.TabIndex = 83;
            this.NWOrbitLB.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(334, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 84;
            this.label1.Text = "Orbit";
            this.label1.Visible = false;
            // 
            // MainTab
            // 
            this.MainTab.Controls.Add(this.StreamPage);
            this.MainTab.Controls.Add(this.TablePage);
            this.MainTab.Controls.Add(this.PerformancePage);
            this.MainTab.Controls.Add(this.SensorPage);
            this.MainTab.Controls.Add(this.ConfigPage);
            this.MainTab.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainTab.Location = new System.Drawing.Point(-1, 16);
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            this.MainTab.Size = new System.Drawing.Size(949, 570);
            this.MainTab.TabIndex = 90;
            this.MainTab.SelectedIndexChanged += new System.EventHandler(this.MainTab_SelectedIndexChanged);
            // 
            // StreamPage
            // 
            this.StreamPage.Controls.Add(this.txtClearPackageWindow);
            this.StreamPage.Controls.Add(this.label14);
            this.StreamPage.Controls.Add(this.StatusTB);
            this.StreamPage.Controls.Add(this.label12);
            this.StreamPage.Controls.Add(this.label11);
            this.StreamPage.Controls.Add(this.MutePA_CB);
            this.StreamPage.Controls.Add(this.DeviceConfigTB);
            this.StreamPage.Controls.Add(this.FreezeStreamCB);
            this.StreamPage.Controls.Add(this.label5);
            this.StreamPage.Controls.Add(this.AvailableDevicesLB);
            this.StreamPage.Controls.Add(this.StreamDataRTB);
            this.StreamPage.Controls.Add(this.FndDevBtn);
            this.StreamPage.Controls.Add(this.NodeMsgTB1);
            this.StreamPage.Location = new System.Drawing.Point(4, 23);
            this.StreamPage.Name = "StreamPage";
            this.StreamPage.Padding = new System.Windows.Forms.Padding(3);
            this.StreamPage.Size = new System.Drawing.Size(941, 543);
            this.StreamPage.TabIndex = 0;
            this.StreamPage.Text = "Start";
            this.StreamPage.UseVisualStyleBackColor = true;
            // 
            // txtClearPackageWindow
            // 
            this.txtClearPackageWindow.Location = new System.Drawing.Point(792, 134);
            this.txtClearPackageWindow.Name = "txtClearPackageWindow";
            this.txtClearPackageWindow.Size = new System.Drawing.Size(149, 23);
            this.txtClearPackageWindow.TabIndex = 130;
            this.txtClearPackageWindow.Text = "Clear Data Window";
            this.txtClearPackageWindow.UseVisualStyleBackColor = true;
            this.txtClearPackageWindow.Click += new System.EventHandler(this.txtClearPackageWindow_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Blue;
            this.label14.Location = new System.Drawing.Point(805, 6);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 14);
            this.label14.TabIndex = 129;
            this.label14.Text = "UART Status";
            // 
            // StatusTB
            // 
            this.StatusTB.BackColor = System.Drawing.SystemColors.Control;
            this.StatusTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StatusTB.Location = new System.Drawing.Point(808, 23);
            this.StatusTB.Multiline = true;
            this.StatusTB.Name = "StatusTB";
            this.StatusTB.ReadOnly = true;
            this.StatusTB.Size = new System.Drawing.Size(133, 106);
            this.StatusTB.TabIndex = 128;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Blue;
            this.label12.Location = new System.Drawing.Point(446, 6);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(109, 14);
            this.label12.TabIndex = 127;
            this.label12.Text = "Network Messages";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Blue;
            this.label11.Location = new System.Drawing.Point(6, 143);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(112, 14);
            this.label11.TabIndex = 126;
            this.label11.Text = "Received Packets";
            // 
            // DeviceConfigTB
            // 
            this.DeviceConfigTB.BackColor = System.Drawing.SystemColors.Control;
            this.DeviceConfigTB.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceConfigTB.ForeColor = System.Drawing.Color.Blue;
            this.DeviceConfigTB.Location = new System.Drawing.Point(161, 23);
            this.DeviceConfigTB.Multiline = true;
            this.DeviceConfigTB.Name = "DeviceConfigTB";
            this.DeviceConfigTB.ReadOnly = true;
            this.DeviceConfigTB.Size = new System.Drawing.Size(279, 106);
            this.DeviceConfigTB.TabIndex = 125;
            this.DeviceConfigTB.WordWrap = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(158, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 14);
            this.label5.TabIndex = 124;
            this.label5.Text = "Device Details";
            // 
            // AvailableDevicesLB
            // 
            this.AvailableDevicesLB.ForeColor = System.Drawing.Color.Blue;
            this.AvailableDevicesLB.FormattingEnabled = true;
            this.AvailableDevicesLB.ItemHeight = 14;
            this.AvailableDevicesLB.Location = new System.Drawing.Point(9, 41);
            this.AvailableDevicesLB.Name = "AvailableDevicesLB";
            this.AvailableDevicesLB.Size = new System.Drawing.Size(144, 88);
            this.AvailableDevicesLB.TabIndex = 120;
            this.AvailableDevicesLB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AvailableDevicesCB_MouseClick);
            this.AvailableDevicesLB.SelectedIndexChanged += new System.EventHandler(this.AvailableDevicesCB_SelectedIndexChanged);
            this.AvailableDevicesLB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AvailableDevicesLB_MouseDown);
            // 
            // StreamDataRTB
            // 
            this.StreamDataRTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.StreamDataRTB.CausesValidation = false;
            this.StreamDataRTB.DetectUrls = false;
            this.StreamDataRTB.ForeColor = System.Drawing.Color.Blue;
            this.StreamDataRTB.Location = new System.Drawing.Point(3, 160);
            this.StreamDataRTB.Name = "StreamDataRTB";
            this.StreamDataRTB.ReadOnly = true;
            this.StreamDataRTB.Size = new System.Drawing.Size(943, 384);
            this.StreamDataRTB.TabIndex = 97;
            this.StreamDataRTB.Text = "";
            this.StreamDataRTB.MouseMove += new System.Windows.Forms.MouseEventHandler(this.StreamDataRTB_MouseMove);
            // 
            // FndDevBtn
            // 
            this.FndDevBtn.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FndDevBtn.ForeColor = System.Drawing.Color.Blue;
            this.FndDevBtn.Location = new System.Drawing.Point(9, 6);
            this.FndDevBtn.Name = "FndDevBtn";
            this.FndDevBtn.Size = new System.Drawing.Size(144, 29);
            this.FndDevBtn.TabIndex = 121;
            this.FndDevBtn.Text = "Find Devices";
            this.FndDevBtn.UseVisualStyleBackColor = true;
            this.FndDevBtn.Click += new System.EventHandler(this.FndDevBtn_Click);
            // 
            // NodeMsgTB1
            // 
            this.NodeMsgTB1.BackColor = System.Drawing.SystemColors.Control;
            this.NodeMsgTB1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NodeMsgTB1.Location = new System.Drawing.Point(449, 23);
            this.NodeMsgTB1.Multiline = true;
            this.NodeMsgTB1.Name = "NodeMsgTB1";
            this.NodeMsgTB1.ReadOnly = true;
            this.NodeMsgTB1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.NodeMsgTB1.Size = new System.Drawing.Size(350, 106);
            this.NodeMsgTB1.TabIndex = 122;
            // 
            // TablePage
            // 
            this.TablePage.Controls.Add(this.DeviceDetailsDG);
            this.TablePage.Location = new System.Drawing.Point(4, 23);
            this.TablePage.Name = "TablePage";
            this.TablePage.Padding = new System.Windows.Forms.Padding(3);
            this.TablePage.Size = new System.Drawing.Size(941, 543);
            this.TablePage.TabIndex = 1;
            this.TablePage.Text = "Network Overview";
            this.TablePage.UseVisualStyleBackColor = true;
            // 
            // PerformancePage
            // 
            this.PerformancePage.Controls.Add(this.lblSleeptime);
            this.PerformancePage.Controls.Add(this.lblStatistics);
            this.PerformancePage.Controls.Add(this.lblDeviceDetails);
            this.PerformancePage.Controls.Add(this.ANode_ActiveGraph);
            this.PerformancePage.Controls.Add(this.label18);
            this.PerformancePage.Controls.Add(this.cmbNodeAddrsListperf);
            this.PerformancePage.Controls.Add(this.lblmsgDuration);
            this.PerformancePage.Controls.Add(this.label16);
            this.PerformancePage.Controls.Add(this.label15);
            this.PerformancePage.Controls.Add(this.label3);
            this.PerformancePage.Controls.Add(this.label2);
            this.PerformancePage.Controls.Add(this.NoStatsLbl);
            this.PerformancePage.Controls.Add(this.ClearGraphsBtn);
            this.PerformancePage.Controls.Add(this.SingleNodeAdrLbl);
            this.PerformancePage.Controls.Add(this.label8);
            this.PerformancePage.Controls.Add(this.label7);
            this.PerformancePage.Controls.Add(this.lblchanActivityGraph);
            this.PerformancePage.Controls.Add(this.ChanActivityChart);
            this.PerformancePage.Controls.Add(this.ANodeDetails);
            this.PerformancePage.Controls.Add(this.TotalMsgTimeLbl);
            this.PerformancePage.Controls.Add(this.ANodeStatsTB);
            this.PerformancePage.Controls.Add(this.ANode_TimesGraph);
            this.PerformancePage.Controls.Add(this.ObjRSSITxChart);
            this.PerformancePage.Location = new System.Drawing.Point(4, 23);
            this.PerformancePage.Name = "PerformancePage";
            this.PerformancePage.Size = new System.Drawing.Size(941, 543);
            this.PerformancePage.TabIndex = 3;
            this.PerformancePage.Text = "Node Performance";
            this.PerformancePage.UseVisualStyleBackColor = true;
            // 
            // lblSleeptime
            // 
            this.lblSleeptime.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblSleeptime.ForeColor = System.Drawing.Color.Blue;
            this.lblSleeptime.Location = new System.Drawing.Point(631, 416);
            this.lblSleeptime.Name = "lblSleeptime";
            this.lblSleeptime.Size = new System.Drawing.Size(290, 24);
            this.lblSleeptime.TabIndex = 169;
            this.lblSleeptime.Text = "Sleep Time (%)";
            this.lblSleeptime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatistics
            // 
            this.lblStatistics.AutoSize = true;
            this.lblStatistics.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatistics.ForeColor = System.Drawing.Color.Blue;
            this.lblStatistics.Location = new System.Drawing.Point(342, 40);
            this.lblStatistics.Name = "lblStatistics";
            this.lblStatistics.Size = new System.Drawing.Size(55, 14);
            this.lblStatistics.TabIndex = 165;
            this.lblStatistics.Text = "Statistics";
            // 
            // lblDeviceDetails
            // 
            this.lblDeviceDetails.AutoSize = true;
            this.lblDeviceDetails.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceDetails.ForeColor = System.Drawing.Color.Blue;
            this.lblDeviceDetails.Location = new System.Drawing.Point(14, 40);
            this.lblDeviceDetails.Name = "lblDeviceDetails";
            this.lblDeviceDetails.Size = new System.Drawing.Size(82, 14);
            this.lblDeviceDetails.TabIndex = 164;
            this.lblDeviceDetails.Text = "Device Details";
            // 
            // ANode_ActiveGraph
            // 
            this.ANode_ActiveGraph.BackColor = System.Drawing.Color.Gainsboro;
            this.ANode_ActiveGraph.BorderlineColor = System.Drawing.Color.Black;
            legend1.Name = "Legend1";
            this.ANode_ActiveGraph.Legends.Add(legend1);
            this.ANode_ActiveGraph.Location = new System.Drawing.Point(582, 354);
            this.ANode_ActiveGraph.Name = "ANode_ActiveGraph";
            this.ANode_ActiveGraph.Size = new System.Drawing.Size(350, 59);
            this.ANode_ActiveGraph.TabIndex = 160;
            this.ANode_ActiveGraph.Text = "chart4";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.Blue;
            this.label18.Location = new System.Drawing.Point(14, 10);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(74, 14);
            this.label18.TabIndex = 159;
            this.label18.Text = "Select Node";
            // 
            // cmbNodeAddrsListperf
            // 
            this.cmbNodeAddrsListperf.FormattingEnabled = true;
            this.cmbNodeAddrsListperf.Location = new System.Drawing.Point(94, 7);
            this.cmbNodeAddrsListperf.Name = "cmbNodeAddrsListperf";
            this.cmbNodeAddrsListperf.Size = new System.Drawing.Size(202, 22);
            this.cmbNodeAddrsListperf.TabIndex = 158;
            this.cmbNodeAddrsListperf.SelectedIndexChanged += new System.EventHandler(this.cmbNodeAddrsListperf_SelectedIndexChanged);
            // 
            // lblmsgDuration
            // 
            this.lblmsgDuration.AutoSize = true;
            this.lblmsgDuration.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblmsgDuration.ForeColor = System.Drawing.Color.Blue;
            this.lblmsgDuration.Location = new System.Drawing.Point(715, 270);
            this.lblmsgDuration.Name = "lblmsgDuration";
            this.lblmsgDuration.Size = new System.Drawing.Size(188, 19);
            this.lblmsgDuration.TabIndex = 152;
            this.lblmsgDuration.Text = "Message Duration(%)";
            this.lblmsgDuration.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.Blue;
            this.label16.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label16.Location = new System.Drawing.Point(424, 261);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(28, 19);
            this.label16.TabIndex = 151;
            this.label16.Text = "%";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.Red;
            this.label15.Location = new System.Drawing.Point(49, 261);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(45, 19);
            this.label15.TabIndex = 150;
            this.label15.Text = "dBm";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(191, 261);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 19);
            this.label3.TabIndex = 148;
            this.label3.Text = "Signal Levels";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(230, 505);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 19);
            this.label2.TabIndex = 147;
            this.label2.Text = "Time";
            // 
            // NoStatsLbl
            // 
            this.NoStatsLbl.AutoSize = true;
            this.NoStatsLbl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoStatsLbl.ForeColor = System.Drawing.Color.Red;
            this.NoStatsLbl.Location = new System.Drawing.Point(295, 234);
            this.NoStatsLbl.Name = "NoStatsLbl";
            this.NoStatsLbl.Size = new System.Drawing.Size(347, 19);
            this.NoStatsLbl.TabIndex = 146;
            this.NoStatsLbl.Text = "Statistics are not available for this device";
            // 
            // ClearGraphsBtn
            // 
            this.ClearGraphsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ClearGraphsBtn.Location = new System.Drawing.Point(515, 6);
            this.ClearGraphsBtn.Name = "ClearGraphsBtn";
            this.ClearGraphsBtn.Size = new System.Drawing.Size(73, 23);
            this.ClearGraphsBtn.TabIndex = 144;
            this.ClearGraphsBtn.Text = "Clear Graph";
            this.ClearGraphsBtn.UseVisualStyleBackColor = true;
            this.ClearGraphsBtn.Click += new System.EventHandler(this.ClearGraphsBtn_Click);
            // 
            // SingleNodeAdrLbl
            // 
            this.SingleNodeAdrLbl.AutoSize = true;
            this.SingleNodeAdrLbl.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SingleNodeAdrLbl.ForeColor = System.Drawing.Color.Blue;
            this.SingleNodeAdrLbl.Location = new System.Drawing.Point(13, 6);
            this.SingleNodeAdrLbl.Name = "SingleNodeAdrLbl";
            this.SingleNodeAdrLbl.Size = new System.Drawing.Size(363, 23);
            this.SingleNodeAdrLbl.TabIndex = 143;
            this.SingleNodeAdrLbl.Text = "ANode adr = FF:FF:FF:FF:FF:FF:FF:FF";
            this.SingleNodeAdrLbl.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Location = new System.Drawing.Point(626, 580);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(111, 19);
            this.label8.TabIndex = 142;
            this.label8.Text = "Signal levels";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Blue;
            this.label7.Location = new System.Drawing.Point(68, 628);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(191, 19);
            this.label7.TabIndex = 141;
            this.label7.Text = "Message duration (%)";
            // 
            // lblchanActivityGraph
            // 
            this.lblchanActivityGraph.AutoSize = true;
            this.lblchanActivityGraph.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblchanActivityGraph.ForeColor = System.Drawing.Color.Blue;
            this.lblchanActivityGraph.Location = new System.Drawing.Point(695, 504);
            this.lblchanActivityGraph.Name = "lblchanActivityGraph";
            this.lblchanActivityGraph.Size = new System.Drawing.Size(180, 19);
            this.lblchanActivityGraph.TabIndex = 140;
            this.lblchanActivityGraph.Text = "Channel Activity (%)";
            // 
            // ChanActivityChart
            // 
            this.ChanActivityChart.BackColor = System.Drawing.Color.Silver;
            this.ChanActivityChart.BorderlineColor = System.Drawing.Color.Black;
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            this.ChanActivityChart.Legends.Add(legend2);
            this.ChanActivityChart.Location = new System.Drawing.Point(635, 328);
            this.ChanActivityChart.Name = "ChanActivityChart";
            this.ChanActivityChart.Size = new System.Drawing.Size(297, 173);
            this.ChanActivityChart.TabIndex = 139;
            this.ChanActivityChart.Text = "chart2";
            // 
            // ANodeDetails
            // 
            this.ANodeDetails.Location = new System.Drawing.Point(17, 57);
            this.ANodeDetails.Multiline = true;
            this.ANodeDetails.Name = "ANodeDetails";
            this.ANodeDetails.Size = new System.Drawing.Size(292, 127);
            this.ANodeDetails.TabIndex = 138;
            // 
            // TotalMsgTimeLbl
            // 
            this.TotalMsgTimeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TotalMsgTimeLbl.AutoSize = true;
            this.TotalMsgTimeLbl.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TotalMsgTimeLbl.ForeColor = System.Drawing.Color.Blue;
            this.TotalMsgTimeLbl.Location = new System.Drawing.Point(751, 148);
            this.TotalMsgTimeLbl.Name = "TotalMsgTimeLbl";
            this.TotalMsgTimeLbl.Size = new System.Drawing.Size(68, 23);
            this.TotalMsgTimeLbl.TabIndex = 137;
            this.TotalMsgTimeLbl.Text = "0.0ms";
            this.TotalMsgTimeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ANodeStatsTB
            // 
            this.ANodeStatsTB.Location = new System.Drawing.Point(345, 57);
            this.ANodeStatsTB.Multiline = true;
            this.ANodeStatsTB.Name = "ANodeStatsTB";
            this.ANodeStatsTB.Size = new System.Drawing.Size(243, 196);
            this.ANodeStatsTB.TabIndex = 136;
            // 
            // ANode_TimesGraph
            // 
            this.ANode_TimesGraph.BackColor = System.Drawing.Color.Gainsboro;
            this.ANode_TimesGraph.BorderlineColor = System.Drawing.Color.Black;
            legend3.Enabled = false;
            legend3.Name = "Legend1";
            this.ANode_TimesGraph.Legends.Add(legend3);
            this.ANode_TimesGraph.Location = new System.Drawing.Point(630, 32);
            this.ANode_TimesGraph.Name = "ANode_TimesGraph";
            this.ANode_TimesGraph.Size = new System.Drawing.Size(302, 249);
            this.ANode_TimesGraph.TabIndex = 135;
            this.ANode_TimesGraph.Text = "chart4";
            // 
            // ObjRSSITxChart
            // 
            this.ObjRSSITxChart.BackColor = System.Drawing.Color.Gainsboro;
            this.ObjRSSITxChart.BorderlineColor = System.Drawing.Color.Black;
            legend4.Alignment = System.Drawing.StringAlignment.Far;
            legend4.Name = "Legend1";
            legend4.TitleBackColor = System.Drawing.Color.White;
            this.ObjRSSITxChart.Legends.Add(legend4);
            this.ObjRSSITxChart.Location = new System.Drawing.Point(17, 283);
            this.ObjRSSITxChart.Name = "ObjRSSITxChart";
            this.ObjRSSITxChart.Size = new System.Drawing.Size(567, 228);
            this.ObjRSSITxChart.TabIndex = 127;
            this.ObjRSSITxChart.Text = "chart4";
            // 
            // SensorPage
            // 
            this.SensorPage.Controls.Add(this.lblSensor4);
            this.SensorPage.Controls.Add(this.lblSensor3);
            this.SensorPage.Controls.Add(this.lblSensor2);
            this.SensorPage.Controls.Add(this.lblSensor1);
            this.SensorPage.Controls.Add(this.btnClearGraphs);
            this.SensorPage.Controls.Add(this.lblSensorYUnit4);
            this.SensorPage.Controls.Add(this.lblSensorXUnit4);
            this.SensorPage.Controls.Add(this.lblSensorYUnit3);
            this.SensorPage.Controls.Add(this.lblSensorXUnit3);
            this.SensorPage.Controls.Add(this.lblSensorYUnit2);
            this.SensorPage.Controls.Add(this.lblSensorXUnit2);
            this.SensorPage.Controls.Add(this.lblSensorYUnit1);
            this.SensorPage.Controls.Add(this.lblSensorXUnit1);
            this.SensorPage.Controls.Add(this.label19);
            this.SensorPage.Controls.Add(this.cmbNodeAddrsList);
            this.SensorPage.Controls.Add(this.ObjSensorChart2);
            this.SensorPage.Controls.Add(this.ObjSensorChart4);
            this.SensorPage.Controls.Add(this.ObjSensorChart3);
            this.SensorPage.Controls.Add(this.ObjSensorChart1);
            this.SensorPage.Location = new System.Drawing.Point(4, 23);
            this.SensorPage.Name = "SensorPage";
            this.SensorPage.Size = new System.Drawing.Size(941, 543);
            this.SensorPage.TabIndex = 4;
            this.SensorPage.Text = "Sensor Data";
            this.SensorPage.UseVisualStyleBackColor = true;
            // 
            // lblSensor4
            // 
            this.lblSensor4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblSensor4.ForeColor = System.Drawing.Color.Blue;
            this.lblSensor4.Location = new System.Drawing.Point(485, 303);
            this.lblSensor4.Name = "lblSensor4";
            this.lblSensor4.Size = new System.Drawing.Size(390, 24);
            this.lblSensor4.TabIndex = 171;
            this.lblSensor4.Text = "Sensor4";
            this.lblSensor4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSensor3
            // 
            this.lblSensor3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblSensor3.ForeColor = System.Drawing.Color.Blue;
            this.lblSensor3.Location = new System.Drawing.Point(73, 303);
            this.lblSensor3.Name = "lblSensor3";
            this.lblSensor3.Size = new System.Drawing.Size(390, 24);
            this.lblSensor3.TabIndex = 170;
            this.lblSensor3.Text = "Sensor3";
            this.lblSensor3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSensor2
            // 
            this.lblSensor2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblSensor2.ForeColor = System.Drawing.Color.Blue;
            this.lblSensor2.Location = new System.Drawing.Point(485, 35);
            this.lblSensor2.Name = "lblSensor2";
            this.lblSensor2.Size = new System.Drawing.Size(390, 24);
            this.lblSensor2.TabIndex = 169;
            this.lblSensor2.Text = "Sensor2";
            this.lblSensor2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSensor1
            // 
            this.lblSensor1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblSensor1.ForeColor = System.Drawing.Color.Blue;
            this.lblSensor1.Location = new System.Drawing.Point(66, 35);
            this.lblSensor1.Name = "lblSensor1";
            this.lblSensor1.Size = new System.Drawing.Size(397, 24);
            this.lblSensor1.TabIndex = 168;
            this.lblSensor1.Text = "Sensor1";
            this.lblSensor1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClearGraphs
            // 
            this.btnClearGraphs.Location = new System.Drawing.Point(835, 7);
            this.btnClearGraphs.Name = "btnClearGraphs";
            this.btnClearGraphs.Size = new System.Drawing.Size(93, 23);
            this.btnClearGraphs.TabIndex = 167;
            this.btnClearGraphs.Text = "Clear Graphs";
            this.btnClearGraphs.UseVisualStyleBackColor = true;
            this.btnClearGraphs.Click += new System.EventHandler(this.btnClearGraphs_Click);
            // 
            // lblSensorYUnit4
            // 
            this.lblSensorYUnit4.AutoSize = true;
            this.lblSensorYUnit4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorYUnit4.ForeColor = System.Drawing.Color.Red;
            this.lblSensorYUnit4.Location = new System.Drawing.Point(818, 306);
            this.lblSensorYUnit4.Name = "lblSensorYUnit4";
            this.lblSensorYUnit4.Size = new System.Drawing.Size(44, 16);
            this.lblSensorYUnit4.TabIndex = 166;
            this.lblSensorYUnit4.Text = "Value";
            // 
            // lblSensorXUnit4
            // 
            this.lblSensorXUnit4.AutoSize = true;
            this.lblSensorXUnit4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorXUnit4.ForeColor = System.Drawing.Color.Red;
            this.lblSensorXUnit4.Location = new System.Drawing.Point(631, 527);
            this.lblSensorXUnit4.Name = "lblSensorXUnit4";
            this.lblSensorXUnit4.Size = new System.Drawing.Size(132, 16);
            this.lblSensorXUnit4.TabIndex = 165;
            this.lblSensorXUnit4.Text = "Number Of Samples";
            // 
            // lblSensorYUnit3
            // 
            this.lblSensorYUnit3.AutoSize = true;
            this.lblSensorYUnit3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorYUnit3.ForeColor = System.Drawing.Color.Red;
            this.lblSensorYUnit3.Location = new System.Drawing.Point(401, 309);
            this.lblSensorYUnit3.Name = "lblSensorYUnit3";
            this.lblSensorYUnit3.Size = new System.Drawing.Size(44, 16);
            this.lblSensorYUnit3.TabIndex = 164;
            this.lblSensorYUnit3.Text = "Value";
            // 
            // lblSensorXUnit3
            // 
            this.lblSensorXUnit3.AutoSize = true;
            this.lblSensorXUnit3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorXUnit3.ForeColor = System.Drawing.Color.Red;
            this.lblSensorXUnit3.Location = new System.Drawing.Point(209, 530);
            this.lblSensorXUnit3.Name = "lblSensorXUnit3";
            this.lblSensorXUnit3.Size = new System.Drawing.Size(132, 16);
            this.lblSensorXUnit3.TabIndex = 163;
            this.lblSensorXUnit3.Text = "Number Of Samples";
            // 
            // lblSensorYUnit2
            // 
            this.lblSensorYUnit2.AutoSize = true;
            this.lblSensorYUnit2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorYUnit2.ForeColor = System.Drawing.Color.Red;
            this.lblSensorYUnit2.Location = new System.Drawing.Point(818, 43);
            this.lblSensorYUnit2.Name = "lblSensorYUnit2";
            this.lblSensorYUnit2.Size = new System.Drawing.Size(44, 16);
            this.lblSensorYUnit2.TabIndex = 162;
            this.lblSensorYUnit2.Text = "Value";
            // 
            // lblSensorXUnit2
            // 
            this.lblSensorXUnit2.AutoSize = true;
            this.lblSensorXUnit2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorXUnit2.ForeColor = System.Drawing.Color.Red;
            this.lblSensorXUnit2.Location = new System.Drawing.Point(631, 264);
            this.lblSensorXUnit2.Name = "lblSensorXUnit2";
            this.lblSensorXUnit2.Size = new System.Drawing.Size(132, 16);
            this.lblSensorXUnit2.TabIndex = 161;
            this.lblSensorXUnit2.Text = "Number Of Samples";
            // 
            // lblSensorYUnit1
            // 
            this.lblSensorYUnit1.AutoSize = true;
            this.lblSensorYUnit1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorYUnit1.ForeColor = System.Drawing.Color.Red;
            this.lblSensorYUnit1.Location = new System.Drawing.Point(401, 46);
            this.lblSensorYUnit1.Name = "lblSensorYUnit1";
            this.lblSensorYUnit1.Size = new System.Drawing.Size(44, 16);
            this.lblSensorYUnit1.TabIndex = 160;
            this.lblSensorYUnit1.Text = "Value";
            // 
            // lblSensorXUnit1
            // 
            this.lblSensorXUnit1.AutoSize = true;
            this.lblSensorXUnit1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensorXUnit1.ForeColor = System.Drawing.Color.Red;
            this.lblSensorXUnit1.Location = new System.Drawing.Point(209, 264);
            this.lblSensorXUnit1.Name = "lblSensorXUnit1";
            this.lblSensorXUnit1.Size = new System.Drawing.Size(132, 16);
            this.lblSensorXUnit1.TabIndex = 159;
            this.lblSensorXUnit1.Text = "Number Of Samples";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.Color.Blue;
            this.label19.Location = new System.Drawing.Point(22, 11);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(74, 14);
            this.label19.TabIndex = 157;
            this.label19.Text = "Select Node";
            // 
            // cmbNodeAddrsList
            // 
            this.cmbNodeAddrsList.FormattingEnabled = true;
            this.cmbNodeAddrsList.Location = new System.Drawing.Point(102, 8);
            this.cmbNodeAddrsList.Name = "cmbNodeAddrsList";
            this.cmbNodeAddrsList.Size = new System.Drawing.Size(202, 22);
            this.cmbNodeAddrsList.TabIndex = 156;
            this.cmbNodeAddrsList.SelectedIndexChanged += new System.EventHandler(this.cmbNodeAddrsList_SelectedIndexChanged);
            // 
            // ObjSensorChart2
            // 
            this.ObjSensorChart2.BackColor = System.Drawing.Color.Gainsboro;
            this.ObjSensorChart2.BorderlineColor = System.Drawing.Color.Black;
            legend5.Name = "Legend1";
            this.ObjSensorChart2.Legends.Add(legend5);
            this.ObjSensorChart2.Location = new System.Drawing.Point(498, 62);
            this.ObjSensorChart2.Name = "ObjSensorChart2";
            this.ObjSensorChart2.Size = new System.Drawing.Size(364, 199);
            this.ObjSensorChart2.TabIndex = 135;
            this.ObjSensorChart2.Text = "chart4";
            // 
            // ObjSensorChart4
            // 
            this.ObjSensorChart4.BackColor = System.Drawing.Color.Gainsboro;
            this.ObjSensorChart4.BorderlineColor = System.Drawing.Color.Black;
            legend6.Name = "Legend1";
            this.ObjSensorChart4.Legends.Add(legend6);
            this.ObjSensorChart4.Location = new System.Drawing.Point(497, 325);
            this.ObjSensorChart4.Name = "ObjSensorChart4";
            this.ObjSensorChart4.Size = new System.Drawing.Size(365, 199);
            this.ObjSensorChart4.TabIndex = 133;
            this.ObjSensorChart4.Text = "chart4";
            // 
            // ObjSensorChart3
            // 
            this.ObjSensorChart3.BackColor = System.Drawing.Color.Gainsboro;
            this.ObjSensorChart3.BorderlineColor = System.Drawing.Color.Black;
            legend7.Name = "Legend1";
            this.ObjSensorChart3.Legends.Add(legend7);
            this.ObjSensorChart3.Location = new System.Drawing.Point(81, 328);
            this.ObjSensorChart3.Name = "ObjSensorChart3";
            this.ObjSensorChart3.Size = new System.Drawing.Size(364, 199);
            this.ObjSensorChart3.TabIndex = 132;
            this.ObjSensorChart3.Text = "chart4";
            // 
            // ObjSensorChart1
            // 
            this.ObjSensorChart1.BackColor = System.Drawing.Color.Gainsboro;
            this.ObjSensorChart1.BorderlineColor = System.Drawing.Color.Black;
            legend8.Name = "Legend1";
            this.ObjSensorChart1.Legends.Add(legend8);
            this.ObjSensorChart1.Location = new System.Drawing.Point(81, 62);
            this.ObjSensorChart1.Name = "ObjSensorChart1";
            this.ObjSensorChart1.Size = new System.Drawing.Size(364, 199);
            this.ObjSensorChart1.TabIndex = 131;
            this.ObjSensorChart1.Text = "chart4";
            // 
            // ConfigPage
            // 
            this.ConfigPage.Controls.Add(this.lblParameters);
            this.ConfigPage.Controls.Add(this.lblSelectCommand);
            this.ConfigPage.Controls.Add(this.SendMsgBtn);
            this.ConfigPage.Controls.Add(this.PostMsgBtn);
            this.ConfigPage.Controls.Add(this.CmdParamsDGV);
            this.ConfigPage.Controls.Add(this.label10);
            this.ConfigPage.Controls.Add(this.BindAdrTB);
            this.ConfigPage.Controls.Add(this.label9);
            this.ConfigPage.Controls.Add(this.ExampleCmdGV);
            this.ConfigPage.Controls.Add(this.TxMsgTB);
            this.ConfigPage.Controls.Add(this.groupBox3);
            this.ConfigPage.Location = new System.Drawing.Point(4, 23);
            this.ConfigPage.Name = "ConfigPage";
            this.ConfigPage.Size = new System.Drawing.Size(941, 543);
            this.ConfigPage.TabIndex = 2;
            this.ConfigPage.Text = "Config/Commands";
            this.ConfigPage.UseVisualStyleBackColor = true;
            // 
            // lblParameters
            // 
            this.lblParameters.AutoSize = true;
            this.lblParameters.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParameters.ForeColor = System.Drawing.Color.Blue;
            this.lblParameters.Location = new System.Drawing.Point(484, 107);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(125, 14);
            this.lblParameters.TabIndex = 139;
            this.lblParameters.Text = "Command Arguments";
            // 
            // lblSelectCommand
            // 
            this.lblSelectCommand.AutoSize = true;
            this.lblSelectCommand.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectCommand.ForeColor = System.Drawing.Color.Blue;
            this.lblSelectCommand.Location = new System.Drawing.Point(9, 107);
            this.lblSelectCommand.Name = "lblSelectCommand";
            this.lblSelectCommand.Size = new System.Drawing.Size(99, 14);
            this.lblSelectCommand.TabIndex = 138;
            this.lblSelectCommand.Text = "Select Command";
            // 
            // SendMsgBtn
            // 
            this.SendMsgBtn.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.SendMsgBtn.FlatAppearance.BorderSize = 0;
            this.SendMsgBtn.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SendMsgBtn.ForeColor = System.Drawing.Color.Black;
            this.SendMsgBtn.Location = new System.Drawing.Point(753, 28);
            this.SendMsgBtn.Name = "SendMsgBtn";
            this.SendMsgBtn.Size = new System.Drawing.Size(113, 28);
            this.SendMsgBtn.TabIndex = 131;
            this.SendMsgBtn.Text = "Send message";
            this.SendMsgBtn.UseVisualStyleBackColor = false;
            this.SendMsgBtn.Visible = false;
            this.SendMsgBtn.Click += new System.EventHandler(this.SendMsgBtn_Click);
            // 
            // PostMsgBtn
            // 
            this.PostMsgBtn.FlatAppearance.BorderColor = System.Drawing.Color.Red;
            this.PostMsgBtn.FlatAppearance.BorderSize = 0;
            this.PostMsgBtn.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PostMsgBtn.ForeColor = System.Drawing.Color.Black;
            this.PostMsgBtn.Location = new System.Drawing.Point(820, 220);
            this.PostMsgBtn.Name = "PostMsgBtn";
            this.PostMsgBtn.Size = new System.Drawing.Size(113, 28);
            this.PostMsgBtn.TabIndex = 134;
            this.PostMsgBtn.Text = "Issue Command";
            this.PostMsgBtn.UseVisualStyleBackColor = false;
            this.PostMsgBtn.Click += new System.EventHandler(this.PostMsgBtn_Click);
            // 
            // CmdParamsDGV
            // 
            this.CmdParamsDGV.AllowUserToAddRows = false;
            this.CmdParamsDGV.AllowUserToDeleteRows = false;
            this.CmdParamsDGV.AllowUserToResizeColumns = false;
            this.CmdParamsDGV.AllowUserToResizeRows = false;
            this.CmdParamsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CmdParamsDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ParmType,
            this.ParamVal});
            this.CmdParamsDGV.Location = new System.Drawing.Point(487, 124);
            this.CmdParamsDGV.MultiSelect = false;
            this.CmdParamsDGV.Name = "CmdParamsDGV";
            this.CmdParamsDGV.RowHeadersVisible = false;
            this.CmdParamsDGV.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmdParamsDGV.Size = new System.Drawing.Size(327, 214);
            this.CmdParamsDGV.TabIndex = 137;
            // 
            // ParmType
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.ParmType.DefaultCellStyle = dataGridViewCellStyle6;
            this.ParmType.HeaderText = "Param. type";
            this.ParmType.Name = "ParmType";
            this.ParmType.ReadOnly = true;
            // 
            // ParamVal
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            this.ParamVal.DefaultCellStyle = dataGridViewCellStyle7;
            this.ParamVal.HeaderText = "Param. value";
            this.ParamVal.Name = "ParamVal";
            this.ParamVal.Width = 350;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.Blue;
            this.label10.Location = new System.Drawing.Point(598, 273);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(68, 13);
            this.label10.TabIndex = 132;
            this.label10.Text = "Bind address";
            this.label10.Visible = false;
            // 
            // BindAdrTB
            // 
            this.BindAdrTB.BackColor = System.Drawing.SystemColors.Window;
            this.BindAdrTB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BindAdrTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BindAdrTB.Location = new System.Drawing.Point(681, 271);
            this.BindAdrTB.Name = "BindAdrTB";
            this.BindAdrTB.ReadOnly = true;
            this.BindAdrTB.Size = new System.Drawing.Size(133, 20);
            this.BindAdrTB.TabIndex = 133;
            this.BindAdrTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.BindAdrTB.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Blue;
            this.label9.Location = new System.Drawing.Point(9, 354);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(97, 14);
            this.label9.TabIndex = 134;
            this.label9.Text = "Command String";
            // 
            // ExampleCmdGV
            // 
            this.ExampleCmdGV.AllowUserToAddRows = false;
            this.ExampleCmdGV.AllowUserToDeleteRows = false;
            this.ExampleCmdGV.AllowUserToResizeColumns = false;
            this.ExampleCmdGV.AllowUserToResizeRows = false;
            this.ExampleCmdGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ExampleCmdGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Description,
            this.Port});
            this.ExampleCmdGV.Location = new System.Drawing.Point(9, 124);
            this.ExampleCmdGV.MultiSelect = false;
            this.ExampleCmdGV.Name = "ExampleCmdGV";
            this.ExampleCmdGV.ReadOnly = true;
            this.ExampleCmdGV.RowHeadersVisible = false;
            this.ExampleCmdGV.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ExampleCmdGV.Size = new System.Drawing.Size(472, 214);
            this.ExampleCmdGV.TabIndex = 133;
            this.ExampleCmdGV.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ExampleCmdGV_CellClick);
            // 
            // Description
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Description.DefaultCellStyle = dataGridViewCellStyle8;
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Description.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Description.Width = 350;
            // 
            // Port
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.Port.DefaultCellStyle = dataGridViewCellStyle9;
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            this.Port.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Port.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TxMsgTB
            // 
            this.TxMsgTB.Location = new System.Drawing.Point(9, 371);
            this.TxMsgTB.Multiline = true;
            this.TxMsgTB.Name = "TxMsgTB";
            this.TxMsgTB.Size = new System.Drawing.Size(927, 169);
            this.TxMsgTB.TabIndex = 120;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.ForeColor = System.Drawing.Color.Blue;
            this.groupBox3.Location = new System.Drawing.Point(9, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(634, 91);
            this.groupBox3.TabIndex = 132;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Target Node";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DeviceAdrTB);
            this.groupBox2.Controls.Add(this.BroadCastCB);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.NWOrbitLB);
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(10, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(609, 61);
            this.groupBox2.TabIndex = 129;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Destination node(s)";
            // 
            // DeviceAdrTB
            // 
            this.DeviceAdrTB.FormattingEnabled = true;
            this.DeviceAdrTB.Location = new System.Drawing.Point(86, 24);
            this.DeviceAdrTB.Name = "DeviceAdrTB";
            this.DeviceAdrTB.Size = new System.Drawing.Size(207, 22);
            this.DeviceAdrTB.TabIndex = 159;
            // 
            // BroadCastCB
            // 
            this.BroadCastCB.AutoSize = true;
            this.BroadCastCB.Location = new System.Drawing.Point(445, 28);
            this.BroadCastCB.Name = "BroadCastCB";
            this.BroadCastCB.Size = new System.Drawing.Size(79, 18);
            this.BroadCastCB.TabIndex = 132;
            this.BroadCastCB.Text = "Broadcast";
            this.BroadCastCB.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(7, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 111;
            this.label4.Text = "Node Address";
            // 
            // BackgroundTimer
            // 
            this.BackgroundTimer.Tick += new System.EventHandler(this.BackgroundTimer_Tick);
            // 
            // ProgVerTB
            // 
            this.ProgVerTB.Location = new System.Drawing.Point(748, 592);
            this.ProgVerTB.Name = "ProgVerTB";
            this.ProgVerTB.ReadOnly = true;
            this.ProgVerTB.Size = new System.Drawing.Size(200, 20);
            this.ProgVerTB.TabIndex = 109;
            this.ProgVerTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ActivityImageList
            // 
            this.ActivityImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ActivityImageList.ImageStream")));
            this.ActivityImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ActivityImageList.Images.SetKeyName(0, "CenterPoint_Small.ico");
            this.ActivityImageList.Images.SetKeyName(1, "ANode_Small.ico");
            // 
            // USBDetectNotify
            // 
            this.USBDetectNotify.Text = "USBDetectNotify";
            this.USBDetectNotify.Visible = true;
            this.USBDetectNotify.BalloonTipClicked += new System.EventHandler(this.USBDetectNotify_BalloonTipClicked);
            // 
            // DeviceOptins
            // 
            this.DeviceOptins.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FirmareUpdate});
            this.DeviceOptins.Name = "MainTableCM";
            this.DeviceOptins.Size = new System.Drawing.Size(165, 26);
            this.DeviceOptins.Text = "No device selected";
            // 
            // FirmareUpdate
            // 
            this.FirmareUpdate.Name = "FirmareUpdate";
            this.FirmareUpdate.Size = new System.Drawing.Size(164, 22);
            this.FirmareUpdate.Text = "Update Firmware";
            this.FirmareUpdate.Click += new System.EventHandler(this.FirmareUpdate_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 627);
            this.Controls.Add(this.MainTab);
            this.Controls.Add(this.ProgVerTB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainFrm";
            this.Text = "ANODE CENTER POINT";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceDetailsDG)).EndInit();
            this.MainTableCM.ResumeLayout(false);
            this.MainTableCM.PerformLayout();
            this.MainTab.ResumeLayout(false);
            this.StreamPage.ResumeLayout(false);
            this.StreamPage.PerformLayout();
            this.TablePage.ResumeLayout(false);
            this.PerformancePage.ResumeLayout(false);
            this.PerformancePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ANode_ActiveGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChanActivityChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ANode_TimesGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjRSSITxChart)).EndInit();
            this.SensorPage.ResumeLayout(false);
            this.SensorPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObjSensorChart1)).EndInit();
            this.ConfigPage.ResumeLayout(false);
            this.ConfigPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmdParamsDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExampleCmdGV)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.DeviceOptins.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer ClosingTimer;
        private System.Windows.Forms.CheckBox MutePA_CB;
        private System.Windows.Forms.CheckBox FreezeStreamCB;
        private System.Windows.Forms.DataGridView DeviceDetailsDG;
        private System.Windows.Forms.ToolStripMenuItem flushMessageQueueToolStripMenuItem;
        private System.Windows.Forms.ComboBox NWOrbitLB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem clearDeviceTableToolStripMenuItem;
        public System.Windows.Forms.TabControl MainTab;
        private System.Windows.Forms.TabPage StreamPage;
        private System.Windows.Forms.TabPage TablePage;
        private System.Windows.Forms.Timer BackgroundTimer;
        private System.Windows.Forms.ToolStripMenuItem rEDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yellowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greenToolStripMenuItem;
        private System.Windows.Forms.TextBox ProgVerTB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ImageList ActivityImageList;
        private System.Windows.Forms.TabPage ConfigPage;
        private System.Windows.Forms.RichTextBox StreamDataRTB;
        private System.Windows.Forms.TextBox TxMsgTB;
        private System.Windows.Forms.TabPage PerformancePage;
        private System.Windows.Forms.DataVisualization.Charting.Chart ObjRSSITxChart;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button SendMsgBtn;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridView ExampleCmdGV;
        private System.Windows.Forms.DataVisualization.Charting.Chart ANode_TimesGraph;
        private System.Windows.Forms.TextBox ANodeStatsTB;
        private System.Windows.Forms.Label TotalMsgTimeLbl;
        private System.Windows.Forms.TextBox ANodeDetails;
        private System.Windows.Forms.DataVisualization.Charting.Chart ChanActivityChart;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblchanActivityGraph;
        private System.Windows.Forms.Label SingleNodeAdrLbl;
        private System.Windows.Forms.Button ClearGraphsBtn;
        private System.Windows.Forms.ToolStripMenuItem openMonitorToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip MainTableCM;
        private System.Windows.Forms.ToolStripMenuItem GetPerformanceTS;
        private System.Windows.Forms.ToolStripMenuItem SendCmdTS;
        private System.Windows.Forms.ToolStripMenuItem BindToAdrTS;
        private System.Windows.Forms.ToolStripTextBox DeviceAdrCMTB;
        private System.Windows.Forms.TextBox BindAdrTB;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label NoStatsLbl;
        private System.Windows.Forms.TextBox NodeMsgTB1;
        private System.Windows.Forms.Button FndDevBtn;
        public System.Windows.Forms.ListBox AvailableDevicesLB;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox DeviceConfigTB;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox StatusTB;
        private System.Windows.Forms.Button PostMsgBtn;
        private System.Windows.Forms.CheckBox BroadCastCB;
        private System.Windows.Forms.DataGridView CmdParamsDGV;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParmType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamVal;
        private System.Windows.Forms.NotifyIcon USBDetectNotify;
        private System.Windows.Forms.Button txtClearPackageWindow;
        private System.Windows.Forms.TabPage SensorPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblmsgDuration;
        private System.Windows.Forms.DataVisualization.Charting.Chart ObjSensorChart2;
        private System.Windows.Forms.DataVisualization.Charting.Chart ObjSensorChart4;
        private System.Windows.Forms.DataVisualization.Charting.Chart ObjSensorChart3;
        private System.Windows.Forms.DataVisualization.Charting.Chart ObjSensorChart1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cmbNodeAddrsList;
        private System.Windows.Forms.Label lblSensorYUnit2;
        private System.Windows.Forms.Label lblSensorXUnit2;
        private System.Windows.Forms.Label lblSensorYUnit1;
        private System.Windows.Forms.Label lblSensorXUnit1;
        private System.Windows.Forms.Label lblSensorYUnit4;
        private System.Windows.Forms.Label lblSensorXUnit4;
        private System.Windows.Forms.Label lblSensorYUnit3;
        private System.Windows.Forms.Label lblSensorXUnit3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbNodeAddrsListperf;
        private System.Windows.Forms.ComboBox DeviceAdrTB;
        private System.Windows.Forms.ContextMenuStrip DeviceOptins;
        private System.Windows.Forms.ToolStripMenuItem FirmareUpdate;
        private System.Windows.Forms.Button btnClearGraphs;
        private System.Windows.Forms.DataVisualization.Charting.Chart ANode_ActiveGraph;
        private System.Windows.Forms.Label lblSelectCommand;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.ToolStripMenuItem plotSensorDataToolStripMenuItem;
        private System.Windows.Forms.Label lblSensor2;
        private System.Windows.Forms.Label lblSensor1;
        private System.Windows.Forms.Label lblSensor4;
        private System.Windows.Forms.Label lblSensor3;
        private System.Windows.Forms.Label lblStatistics;
        private System.Windows.Forms.Label lblDeviceDetails;
        private System.Windows.Forms.Label lblSleeptime;
        private System.Windows.Forms.DataGridViewTextBoxColumn DevAdrCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataCol;
        private System.Windows.Forms.ToolStripMenuItem deleteNodeFrmNWview;
    }
}
