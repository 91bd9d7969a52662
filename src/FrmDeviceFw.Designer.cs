using System.Windows.Forms;
namespace evmeTo
{
    partial class FrmDeviceFw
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cBoxDevType = new System.Windows.Forms.ComboBox();
            this.LbDevType = new System.Windows.Forms.Label();
            this.pBoxStatus = new System.Windows.Forms.PictureBox();
            this.BtnConnect = new System.Windows.Forms.Button();
            this.lBDevID = new System.Windows.Forms.Label();
            this.cBoxDevID = new System.Windows.Forms.ComboBox();
            this.BtnFile = new System.Windows.Forms.Button();
            this.cBoxCfg = new System.Windows.Forms.CheckBox();
            this.lBFile = new System.Windows.Forms.Label();
            this.tBoxFileName = new System.Windows.Forms.TextBox();
            this.BtnUpGradeAll = new System.Windows.Forms.Button();
            this.bTnDownLoad = new System.Windows.Forms.Button();
            this.gBoxCurrentDev = new System.Windows.Forms.GroupBox();
            this.cBoxCurtainCtrl = new System.Windows.Forms.ComboBox();
            this.lblCurtainCtrl = new System.Windows.Forms.Label();
            this.BtnCondOff = new System.Windows.Forms.Button();
            this.BtnCondOn = new System.Windows.Forms.Button();
            this.lblRfDevSubSet = new System.Windows.Forms.Label();
            this.cBoxRfType = new System.Windows.Forms.ComboBox();
            this.LBDebug = new System.Windows.Forms.Label();
            this.LBIrdaCmd = new System.Windows.Forms.Label();
            this.cBoxIrdaCmd = new System.Windows.Forms.ComboBox();
            this.cBoxSystem = new System.Windows.Forms.CheckBox();
            this.BtnSend = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.nudCurtainDelay = new System.Windows.Forms.NumericUpDown();
            this.BtnPwrOff = new System.Windows.Forms.Button();
            this.curtRfDevSubSet = new System.Windows.Forms.Label();
            this.BtnPwrOn = new System.Windows.Forms.Button();
            this.BtnStudy = new System.Windows.Forms.Button();
            this.lblCurtainDelay = new System.Windows.Forms.Label();
            this.BtnImport = new System.Windows.Forms.Button();
            this.btnRfDevSubSet = new System.Windows.Forms.Button();
            this.BtnExport = new System.Windows.Forms.Button();
            this.lBState = new System.Windows.Forms.Label();
            this.pBDownload = new System.Windows.Forms.ProgressBar();
            this.oPenFirmware = new System.Windows.Forms.OpenFileDialog();
            this.gBoxDev = new System.Windows.Forms.GroupBox();
            this.Btn86BoxCfg = new System.Windows.Forms.Button();
            this.DeviceList = new System.Windows.Forms.ListView();
            this.Col1 = new System.Windows.Forms.ColumnHeader();
            this.Col = new System.Windows.Forms.ColumnHeader();
            this.Col2 = new System.Windows.Forms.ColumnHeader();
            this.LBCurrentDev = new System.Windows.Forms.Label();
            this.SaveCfgFile = new System.Windows.Forms.SaveFileDialog();
            this.OpenCfgFile = new System.Windows.Forms.OpenFileDialog();
            this.LbDevName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxStatus)).BeginInit();
            this.gBoxCurrentDev.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCurtainDelay)).BeginInit();
            this.gBoxDev.SuspendLayout();
            this.SuspendLayout();
            // 
            // cBoxDevType
            // 
            this.cBoxDevType.Enabled = false;
            this.cBoxDevType.FormattingEnabled = true;
            this.cBoxDevType.Items.AddRange(new object[] {
            "主机",
            "控制面板",
            "控制器",
            "无线电子钟",
            "解码板",
            "无线麦克风充电桩",
            "无线麦克风"});
            this.cBoxDevType.Location = new System.Drawing.Point(67, 22);
            this.cBoxDevType.Name = "cBoxDevType";
            this.cBoxDevType.Size = new System.Drawing.Size(103, 28);
            this.cBoxDevType.TabIndex = 7;
            this.cBoxDevType.SelectedIndexChanged += new System.EventHandler(this.cBoxDevType_SelectedIndexChanged);
            // 
            // LbDevType
            // 
            this.LbDevType.AutoSize = true;
            this.LbDevType.Location = new System.Drawing.Point(6, 25);
            this.LbDevType.Name = "LbDevType";
            this.LbDevType.Size = new System.Drawing.Size(73, 20);
            this.LbDevType.TabIndex = 6;
            this.LbDevType.Text = "设备类型";
            // 
            // pBoxStatus
            // 
            this.pBoxStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pBoxStatus.ErrorImage = null;
            this.pBoxStatus.Image = global::evmeTo.Properties.Resources.ball_red;
            this.pBoxStatus.Location = new System.Drawing.Point(183, 23);
            this.pBoxStatus.Name = "pBoxStatus";
            this.pBoxStatus.Size = new System.Drawing.Size(20, 20);
            this.pBoxStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pBoxStatus.TabIndex = 3;
            this.pBoxStatus.TabStop = false;
            // 
            // BtnConnect
            // 
            this.BtnConnect.Enabled = false;
            this.BtnConnect.Location = new System.Drawing.Point(106, 79);
            this.BtnConnect.Name = "BtnConnect";
            this.BtnConnect.Size = new System.Drawing.Size(106, 23);
            this.BtnConnect.TabIndex = 2;
            this.BtnConnect.Text = "手动连接";
            this.BtnConnect.UseVisualStyleBackColor = true;
            this.BtnConnect.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // lBDevID
            // 
            this.lBDevID.AutoSize = true;
            this.lBDevID.Location = new System.Drawing.Point(6, 50);
            this.lBDevID.Name = "lBDevID";
            this.lBDevID.Size = new System.Drawing.Size(58, 20);
            this.lBDevID.TabIndex = 6;
            this.lBDevID.Text = "设备ID";
            // 
            // cBoxDevID
            // 
            this.cBoxDevID.FormattingEnabled = true;
            this.cBoxDevID.Location = new System.Drawing.Point(67, 47);
            this.cBoxDevID.Name = "cBoxDevID";
            this.cBoxDevID.Size = new System.Drawing.Size(87, 28);
            this.cBoxDevID.TabIndex = 7;
            this.cBoxDevID.SelectedIndexChanged += new System.EventHandler(this.cBoxDevID_SelectedIndexChanged);
            // 
            // BtnFile
            // 
            this.BtnFile.Location = new System.Drawing.Point(406, 192);
            this.BtnFile.Name = "BtnFile";
            this.BtnFile.Size = new System.Drawing.Size(75, 23);
            this.BtnFile.TabIndex = 2;
            this.BtnFile.Text = "...";
            this.BtnFile.UseVisualStyleBackColor = true;
            this.BtnFile.Click += new System.EventHandler(this.BtnFile_Click);
            // 
            // cBoxCfg
            // 
            this.cBoxCfg.AutoSize = true;
            this.cBoxCfg.Enabled = false;
            this.cBoxCfg.Location = new System.Drawing.Point(9, 83);
            this.cBoxCfg.Name = "cBoxCfg";
            this.cBoxCfg.Size = new System.Drawing.Size(99, 24);
            this.cBoxCfg.TabIndex = 10;
            this.cBoxCfg.Text = "自动配置";
            this.cBoxCfg.UseVisualStyleBackColor = true;
            // 
            // lBFile
            // 
            this.lBFile.AutoSize = true;
            this.lBFile.Location = new System.Drawing.Point(6, 197);
            this.lBFile.Name = "lBFile";
            this.lBFile.Size = new System.Drawing.Size(41, 20);
            this.lBFile.TabIndex = 9;
            this.lBFile.Text = "文件";
            // 
            // tBoxFileName
            // 
            this.tBoxFileName.Location = new System.Drawing.Point(43, 194);
            this.tBoxFileName.Name = "tBoxFileName";
            this.tBoxFileName.ReadOnly = true;
            this.tBoxFileName.Size = new System.Drawing.Size(353, 26);
            this.tBoxFileName.TabIndex = 5;
            // 
            // BtnUpGradeAll
            // 
            this.BtnUpGradeAll.Location = new System.Drawing.Point(406, 108);
            this.BtnUpGradeAll.Name = "BtnUpGradeAll";
            this.BtnUpGradeAll.Size = new System.Drawing.Size(75, 76);
            this.BtnUpGradeAll.TabIndex = 18;
            this.BtnUpGradeAll.Text = "一键升级";
            this.BtnUpGradeAll.UseVisualStyleBackColor = true;
            this.BtnUpGradeAll.Click += new System.EventHandler(this.BtnUpGradeAll_Click);
            // 
            // bTnDownLoad
            // 
            this.bTnDownLoad.Enabled = false;
            this.bTnDownLoad.Location = new System.Drawing.Point(106, 108);
            this.bTnDownLoad.Name = "bTnDownLoad";
            this.bTnDownLoad.Size = new System.Drawing.Size(106, 23);
            this.bTnDownLoad.TabIndex = 2;
            this.bTnDownLoad.Text = "手动升级";
            this.bTnDownLoad.UseVisualStyleBackColor = true;
            this.bTnDownLoad.Click += new System.EventHandler(this.bTnDownLoad_Click);
            // 
            // gBoxCurrentDev
            // 
            this.gBoxCurrentDev.Controls.Add(this.cBoxCurtainCtrl);
            this.gBoxCurrentDev.Controls.Add(this.lblCurtainCtrl);
            this.gBoxCurrentDev.Controls.Add(this.BtnCondOff);
            this.gBoxCurrentDev.Controls.Add(this.BtnCondOn);
            this.gBoxCurrentDev.Controls.Add(this.lblRfDevSubSet);
            this.gBoxCurrentDev.Controls.Add(this.cBoxRfType);
            this.gBoxCurrentDev.Controls.Add(this.LBDebug);
            this.gBoxCurrentDev.Controls.Add(this.LBIrdaCmd);
            this.gBoxCurrentDev.Controls.Add(this.cBoxIrdaCmd);
            this.gBoxCurrentDev.Controls.Add(this.cBoxSystem);
            this.gBoxCurrentDev.Controls.Add(this.BtnSend);
            this.gBoxCurrentDev.Controls.Add(this.label17);
            this.gBoxCurrentDev.Controls.Add(this.cBoxDevType);
            this.gBoxCurrentDev.Controls.Add(this.bTnDownLoad);
            this.gBoxCurrentDev.Controls.Add(this.pBoxStatus);
            this.gBoxCurrentDev.Controls.Add(this.BtnConnect);
            this.gBoxCurrentDev.Controls.Add(this.LbDevType);
            this.gBoxCurrentDev.Controls.Add(this.cBoxCfg);
            this.gBoxCurrentDev.Controls.Add(this.lBDevID);
            this.gBoxCurrentDev.Controls.Add(this.cBoxDevID);
            this.gBoxCurrentDev.Controls.Add(this.nudCurtainDelay);
            this.gBoxCurrentDev.Controls.Add(this.BtnPwrOff);
            this.gBoxCurrentDev.Controls.Add(this.curtRfDevSubSet);
            this.gBoxCurrentDev.Controls.Add(this.BtnPwrOn);
            this.gBoxCurrentDev.Controls.Add(this.BtnStudy);
            this.gBoxCurrentDev.Controls.Add(this.lblCurtainDelay);
            this.gBoxCurrentDev.Controls.Add(this.BtnImport);
            this.gBoxCurrentDev.Controls.Add(this.btnRfDevSubSet);
            this.gBoxCurrentDev.Controls.Add(this.BtnExport);
            this.gBoxCurrentDev.Location = new System.Drawing.Point(15, 255);
            this.gBoxCurrentDev.Name = "gBoxCurrentDev";
            this.gBoxCurrentDev.Size = new System.Drawing.Size(498, 148);
            this.gBoxCurrentDev.TabIndex = 13;
            this.gBoxCurrentDev.TabStop = false;
            this.gBoxCurrentDev.Text = "当前设备";
            // 
            // cBoxCurtainCtrl
            // 
            this.cBoxCurtainCtrl.FormattingEnabled = true;
            this.cBoxCurtainCtrl.Items.AddRange(new object[] {
            "窗帘开",
            "窗帘关"});
            this.cBoxCurtainCtrl.Location = new System.Drawing.Point(334, 110);
            this.cBoxCurtainCtrl.Name = "cBoxCurtainCtrl";
            this.cBoxCurtainCtrl.Size = new System.Drawing.Size(147, 28);
            this.cBoxCurtainCtrl.TabIndex = 45;
            this.cBoxCurtainCtrl.Visible = false;
            this.cBoxCurtainCtrl.SelectedIndexChanged += new System.EventHandler(this.cBoxCurtainCtrl_SelectedIndexChanged_1);
            // 
            // lblCurtainCtrl
            // 
            this.lblCurtainCtrl.Location = new System.Drawing.Point(239, 113);
            this.lblCurtainCtrl.Name = "lblCurtainCtrl";
            this.lblCurtainCtrl.Size = new System.Drawing.Size(80, 18);
            this.lblCurtainCtrl.TabIndex = 44;
            this.lblCurtainCtrl.Text = "窗帘开关";
            this.lblCurtainCtrl.Visible = false;
            // 
            // BtnCondOff
            // 
            this.BtnCondOff.Enabled = false;
            this.BtnCondOff.Location = new System.Drawing.Point(429, 109);
            this.BtnCondOff.Name = "BtnCondOff";
            this.BtnCondOff.Size = new System.Drawing.Size(52, 23);
            this.BtnCondOff.TabIndex = 38;
            this.BtnCondOff.Text = "电源关";
            this.BtnCondOff.UseVisualStyleBackColor = true;
            this.BtnCondOff.Click += new System.EventHandler(this.BtnCondOff_Click);
            // 
            // BtnCondOn
            // 
            this.BtnCondOn.Enabled = false;
            this.BtnCondOn.Location = new System.Drawing.Point(429, 80);
            this.BtnCondOn.Name = "BtnCondOn";
            this.BtnCondOn.Size = new System.Drawing.Size(52, 23);
            this.BtnCondOn.TabIndex = 37;
            this.BtnCondOn.Text = "电源开";
            this.BtnCondOn.UseVisualStyleBackColor = true;
            this.BtnCondOn.Click += new System.EventHandler(this.BtnCondOn_Click);
            // 
            // lblRfDevSubSet
            // 
            this.lblRfDevSubSet.Location = new System.Drawing.Point(341, 16);
            this.lblRfDevSubSet.Name = "lblRfDevSubSet";
            this.lblRfDevSubSet.Size = new System.Drawing.Size(130, 18);
            this.lblRfDevSubSet.TabIndex = 36;
            this.lblRfDevSubSet.Text = "电源控制器";
            this.lblRfDevSubSet.Visible = false;
            // 
            // cBoxRfType
            // 
            this.cBoxRfType.Enabled = false;
            this.cBoxRfType.FormattingEnabled = true;
            this.cBoxRfType.Items.AddRange(new object[] {
            "空调",
            "电源",
            "窗帘"});
            this.cBoxRfType.Location = new System.Drawing.Point(160, 47);
            this.cBoxRfType.Name = "cBoxRfType";
            this.cBoxRfType.Size = new System.Drawing.Size(52, 28);
            this.cBoxRfType.TabIndex = 28;
            this.cBoxRfType.Visible = false;
            this.cBoxRfType.SelectedIndexChanged += new System.EventHandler(this.cBoxRfType_SelectedIndexChanged);
            // 
            // LBDebug
            // 
            this.LBDebug.Location = new System.Drawing.Point(328, 17);
            this.LBDebug.Name = "LBDebug";
            this.LBDebug.Size = new System.Drawing.Size(91, 18);
            this.LBDebug.TabIndex = 27;
            this.LBDebug.Text = "空调控制器测试";
            // 
            // LBIrdaCmd
            // 
            this.LBIrdaCmd.Location = new System.Drawing.Point(239, 41);
            this.LBIrdaCmd.Name = "LBIrdaCmd";
            this.LBIrdaCmd.Size = new System.Drawing.Size(75, 18);
            this.LBIrdaCmd.TabIndex = 18;
            this.LBIrdaCmd.Text = "红外指令";
            // 
            // cBoxIrdaCmd
            // 
            this.cBoxIrdaCmd.Enabled = false;
            this.cBoxIrdaCmd.FormattingEnabled = true;
            this.cBoxIrdaCmd.Items.AddRange(new object[] {
            "关机",
            "模式1",
            "模式2",
            "模式3",
            "模式4"});
            this.cBoxIrdaCmd.Location = new System.Drawing.Point(320, 38);
            this.cBoxIrdaCmd.Name = "cBoxIrdaCmd";
            this.cBoxIrdaCmd.Size = new System.Drawing.Size(96, 28);
            this.cBoxIrdaCmd.TabIndex = 26;
            // 
            // cBoxSystem
            // 
            this.cBoxSystem.AutoSize = true;
            this.cBoxSystem.Enabled = false;
            this.cBoxSystem.Location = new System.Drawing.Point(9, 112);
            this.cBoxSystem.Name = "cBoxSystem";
            this.cBoxSystem.Size = new System.Drawing.Size(99, 24);
            this.cBoxSystem.TabIndex = 25;
            this.cBoxSystem.Text = "升级系统";
            this.cBoxSystem.UseVisualStyleBackColor = true;
            // 
            // BtnSend
            // 
            this.BtnSend.Enabled = false;
            this.BtnSend.Location = new System.Drawing.Point(334, 79);
            this.BtnSend.Name = "BtnSend";
            this.BtnSend.Size = new System.Drawing.Size(75, 23);
            this.BtnSend.TabIndex = 15;
            this.BtnSend.Text = "红外发送";
            this.BtnSend.UseVisualStyleBackColor = true;
            this.BtnSend.Click += new System.EventHandler(this.BtnSend_Click);
            // 
            // label17
            // 
            this.label17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label17.Location = new System.Drawing.Point(227, 22);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(3, 110);
            this.label17.TabIndex = 11;
            // 
            // nudCurtainDelay
            // 
            this.nudCurtainDelay.Location = new System.Drawing.Point(334, 37);
            this.nudCurtainDelay.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.nudCurtainDelay.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCurtainDelay.Name = "nudCurtainDelay";
            this.nudCurtainDelay.Size = new System.Drawing.Size(147, 26);
            this.nudCurtainDelay.TabIndex = 35;
            this.nudCurtainDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudCurtainDelay.Value = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.nudCurtainDelay.Visible = false;
            // 
            // BtnPwrOff
            // 
            this.BtnPwrOff.Enabled = false;
            this.BtnPwrOff.Location = new System.Drawing.Point(384, 109);
            this.BtnPwrOff.Name = "BtnPwrOff";
            this.BtnPwrOff.Size = new System.Drawing.Size(52, 23);
            this.BtnPwrOff.TabIndex = 24;
            this.BtnPwrOff.Text = "电源关";
            this.BtnPwrOff.UseVisualStyleBackColor = true;
            this.BtnPwrOff.Visible = false;
            this.BtnPwrOff.Click += new System.EventHandler(this.BtnPwrOff_Click);
            // 
            // curtRfDevSubSet
            // 
            this.curtRfDevSubSet.Location = new System.Drawing.Point(311, 16);
            this.curtRfDevSubSet.Name = "curtRfDevSubSet";
            this.curtRfDevSubSet.Size = new System.Drawing.Size(130, 18);
            this.curtRfDevSubSet.TabIndex = 41;
            this.curtRfDevSubSet.Text = "窗帘控制器配置";
            this.curtRfDevSubSet.Visible = false;
            // 
            // BtnPwrOn
            // 
            this.BtnPwrOn.Enabled = false;
            this.BtnPwrOn.Location = new System.Drawing.Point(320, 109);
            this.BtnPwrOn.Name = "BtnPwrOn";
            this.BtnPwrOn.Size = new System.Drawing.Size(52, 23);
            this.BtnPwrOn.TabIndex = 23;
            this.BtnPwrOn.Text = "电源开";
            this.BtnPwrOn.UseVisualStyleBackColor = true;
            this.BtnPwrOn.Visible = false;
            this.BtnPwrOn.Click += new System.EventHandler(this.BtnPwrOn_Click);
            // 
            // BtnStudy
            // 
            this.BtnStudy.Enabled = false;
            this.BtnStudy.Location = new System.Drawing.Point(239, 80);
            this.BtnStudy.Name = "BtnStudy";
            this.BtnStudy.Size = new System.Drawing.Size(75, 23);
            this.BtnStudy.TabIndex = 14;
            this.BtnStudy.Text = "红外学习";
            this.BtnStudy.UseVisualStyleBackColor = true;
            this.BtnStudy.Click += new System.EventHandler(this.BtnStudy_Click);
            // 
            // lblCurtainDelay
            // 
            this.lblCurtainDelay.Location = new System.Drawing.Point(237, 38);
            this.lblCurtainDelay.Name = "lblCurtainDelay";
            this.lblCurtainDelay.Size = new System.Drawing.Size(101, 18);
            this.lblCurtainDelay.TabIndex = 29;
            this.lblCurtainDelay.Text = "开关延时(秒)";
            this.lblCurtainDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCurtainDelay.Visible = false;
            // 
            // BtnImport
            // 
            this.BtnImport.Enabled = false;
            this.BtnImport.Location = new System.Drawing.Point(334, 109);
            this.BtnImport.Name = "BtnImport";
            this.BtnImport.Size = new System.Drawing.Size(75, 23);
            this.BtnImport.TabIndex = 17;
            this.BtnImport.Text = "红外码导入";
            this.BtnImport.UseVisualStyleBackColor = true;
            this.BtnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // btnRfDevSubSet
            // 
            this.btnRfDevSubSet.Location = new System.Drawing.Point(384, 59);
            this.btnRfDevSubSet.Name = "btnRfDevSubSet";
            this.btnRfDevSubSet.Size = new System.Drawing.Size(97, 23);
            this.btnRfDevSubSet.TabIndex = 34;
            this.btnRfDevSubSet.Text = "保存配置";
            this.btnRfDevSubSet.UseVisualStyleBackColor = true;
            this.btnRfDevSubSet.Visible = false;
            this.btnRfDevSubSet.Click += new System.EventHandler(this.btnRfDevSubSet_Click);
            // 
            // BtnExport
            // 
            this.BtnExport.Enabled = false;
            this.BtnExport.Location = new System.Drawing.Point(239, 108);
            this.BtnExport.Name = "BtnExport";
            this.BtnExport.Size = new System.Drawing.Size(75, 23);
            this.BtnExport.TabIndex = 16;
            this.BtnExport.Text = "红外码导出";
            this.BtnExport.UseVisualStyleBackColor = true;
            this.BtnExport.Click += new System.EventHandler(this.BtnExport_Click);
            // 
            // lBState
            // 
            this.lBState.Location = new System.Drawing.Point(118, 412);
            this.lBState.Name = "lBState";
            this.lBState.Size = new System.Drawing.Size(67, 18);
            this.lBState.TabIndex = 14;
            this.lBState.Text = "未连接";
            // 
            // pBDownload
            // 
            this.pBDownload.Location = new System.Drawing.Point(199, 412);
            this.pBDownload.Name = "pBDownload";
            this.pBDownload.Size = new System.Drawing.Size(314, 15);
            this.pBDownload.Step = 0;
            this.pBDownload.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pBDownload.TabIndex = 15;
            // 
            // oPenFirmware
            // 
            this.oPenFirmware.Filter = "(Bin file)*.bin | *.bin";
            // 
            // gBoxDev
            // 
            this.gBoxDev.Controls.Add(this.Btn86BoxCfg);
            this.gBoxDev.Controls.Add(this.DeviceList);
            this.gBoxDev.Controls.Add(this.tBoxFileName);
            this.gBoxDev.Controls.Add(this.lBFile);
            this.gBoxDev.Controls.Add(this.BtnFile);
            this.gBoxDev.Controls.Add(this.BtnUpGradeAll);
            this.gBoxDev.Location = new System.Drawing.Point(15, 26);
            this.gBoxDev.Name = "gBoxDev";
            this.gBoxDev.Size = new System.Drawing.Size(498, 223);
            this.gBoxDev.TabIndex = 16;
            this.gBoxDev.TabStop = false;
            this.gBoxDev.Text = "设备列表";
            // 
            // Btn86BoxCfg
            // 
            this.Btn86BoxCfg.Enabled = false;
            this.Btn86BoxCfg.Location = new System.Drawing.Point(406, 79);
            this.Btn86BoxCfg.Name = "Btn86BoxCfg";
            this.Btn86BoxCfg.Size = new System.Drawing.Size(75, 23);
            this.Btn86BoxCfg.TabIndex = 20;
            this.Btn86BoxCfg.Text = "86盒配置";
            this.Btn86BoxCfg.UseVisualStyleBackColor = true;
            this.Btn86BoxCfg.Click += new System.EventHandler(this.Btn86BoxCfg_Click);
            // 
            // DeviceList
            // 
            this.DeviceList.AutoArrange = false;
            this.DeviceList.BackColor = System.Drawing.SystemColors.Window;
            this.DeviceList.CheckBoxes = true;
            this.DeviceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Col1,
            this.Col,
            this.Col2});
            this.DeviceList.GridLines = true;
            this.DeviceList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.DeviceList.HideSelection = false;
            this.DeviceList.Location = new System.Drawing.Point(12, 20);
            this.DeviceList.Name = "DeviceList";
            this.DeviceList.Size = new System.Drawing.Size(384, 164);
            this.DeviceList.TabIndex = 19;
            this.DeviceList.UseCompatibleStateImageBehavior = false;
            this.DeviceList.View = System.Windows.Forms.View.Details;
            // 
            // Col1
            // 
            this.Col1.Text = "设备名称";
            this.Col1.Width = 180;
            // 
            // Col
            // 
            this.Col.Text = "当前版本";
            this.Col.Width = 100;
            // 
            // Col2
            // 
            this.Col2.Text = "可升级版本";
            this.Col2.Width = 100;
            // 
            // LBCurrentDev
            // 
            this.LBCurrentDev.Location = new System.Drawing.Point(15, 412);
            this.LBCurrentDev.Name = "LBCurrentDev";
            this.LBCurrentDev.Size = new System.Drawing.Size(86, 18);
            this.LBCurrentDev.TabIndex = 17;
            // 
            // LbDevName
            // 
            this.LbDevName.Dock = System.Windows.Forms.DockStyle.Top;
            this.LbDevName.Location = new System.Drawing.Point(0, 0);
            this.LbDevName.Name = "LbDevName";
            this.LbDevName.Size = new System.Drawing.Size(525, 23);
            this.LbDevName.TabIndex = 0;
            this.LbDevName.Text = "    ";
            this.LbDevName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmDeviceFw
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(525, 432);
            this.Controls.Add(this.LBCurrentDev);
            this.Controls.Add(this.gBoxDev);
            this.Controls.Add(this.LbDevName);
            this.Controls.Add(this.pBDownload);
            this.Controls.Add(this.lBState);
            this.Controls.Add(this.gBoxCurrentDev);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmDeviceFw";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "固件升级";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmDeviceFw_FormClosed);
            this.Load += new System.EventHandler(this.FrmDeviceFw_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pBoxStatus)).EndInit();
            this.gBoxCurrentDev.ResumeLayout(false);
            this.gBoxCurrentDev.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCurtainDelay)).EndInit();
            this.gBoxDev.ResumeLayout(false);
            this.gBoxDev.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private ComboBox cBoxDevType;
        private Label LbDevType;
        private PictureBox pBoxStatus;
        private Button BtnConnect;
        private Label lBDevID;
        private ComboBox cBoxDevID;
        private Button BtnFile;
        private CheckBox cBoxCfg;
        private Label lBFile;
        private Button bTnDownLoad;
        private TextBox tBoxFileName;
        private GroupBox gBoxCurrentDev;
        private Label lBState;
        private ProgressBar pBDownload;
        private OpenFileDialog oPenFirmware;
        private GroupBox gBoxDev;
        private Button BtnUpGradeAll;
        private ListView DeviceList;
        private Label LBCurrentDev;
        private ColumnHeader Col1;
        private ColumnHeader Col;
        private Label label17;
        private Button BtnStudy;
        private Button BtnImport;
        private Button BtnExport;
        private Button BtnSend;
        private Button BtnPwrOff;
        private Button BtnPwrOn;
        private CheckBox cBoxSystem;
        private SaveFileDialog SaveCfgFile;
        private OpenFileDialog OpenCfgFile;
        private ColumnHeader Col2;
        private ComboBox cBoxIrdaCmd;
        private Label LBDebug;
        private Label LBIrdaCmd;
        private ComboBox cBoxRfType;
        private Label LbDevName;
        private Label lblCurtainDelay;
        private Button btnRfDevSubSet;
        private NumericUpDown nudCurtainDelay;
        private Label lblRfDevSubSet;
        private Label curtRfDevSubSet;
        private Button BtnCondOff;
        private Button BtnCondOn;
        private Button Btn86BoxCfg;
        private Label lblCurtainCtrl;
        private ComboBox cBoxCurtainCtrl;
    }
}
