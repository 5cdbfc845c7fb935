using garmeLin.Forms;
using garmeLin.Properties;
namespace garmeLin
{
	partial class frmMain
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private SkinFramework.SkinningManager currentSkin;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.NotifyIcon notifyTrayIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuTray;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuItemExit;
        private System.Windows.Forms.ImageList imageListMessages;
        private System.Windows.Forms.ToolStripMenuItem menuItemOpenAgent;
        private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.Timer timerSound;
        private System.Windows.Forms.PictureBox pictureBoxMonitor;
        private System.Windows.Forms.PictureBox pictureBoxStat;
        private System.Windows.Forms.PictureBox pictureBoxLog;
        private System.Windows.Forms.PictureBox pictureBoxHelp;
        private System.Windows.Forms.PictureBox pictureBoxSite;
        private System.Windows.Forms.PictureBox pictureBoxGear;
        private System.Windows.Forms.GroupBox groupBoxMonitor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labelInputFreq;
        private System.Windows.Forms.Label labelInputVoltage;
        private System.Windows.Forms.GroupBox groupBoxStat;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label labelOverHeating;
        private System.Windows.Forms.Label labelACInputError;
        private System.Windows.Forms.Label labelLowBatteryVoltage;
        private System.Windows.Forms.Label labelOverload;
        private System.Windows.Forms.Label labelACVoltageError;
        private System.Windows.Forms.Label labelTotalAlarms;
        private System.Windows.Forms.PictureBox pictureBoxClearCount;
        private System.Windows.Forms.Label labelStartLogDate;
        private System.Windows.Forms.GroupBox groupBoxLog;
        private System.Windows.Forms.ListView listViewMessages;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label labelErrorMsg;
        private System.Windows.Forms.PictureBox pictureBoxClearLog;
        private System.Windows.Forms.PictureBox pictureBoxExportLog;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelRadiatorTemperature;
        private System.Windows.Forms.Label labelInnerTemperature;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label labelCurrent;
        private System.Windows.Forms.Label labelPower;
        private System.Windows.Forms.Label labelOutputVoltage;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelOutputFreq;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelWorkMode;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox picModel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelGettingDataMsg;
        private System.Windows.Forms.Timer updateView;    
        private System.Windows.Forms.Timer timerService;        
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelInputPriority;
        private System.Windows.Forms.Label labelSoftwareVersion;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label labelBatteryVoltage;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label labelActivePower;
        private System.Windows.Forms.Label labelFullPower;
        private System.Windows.Forms.Label labelNomFrequency;
        private System.Windows.Forms.Label labelNomBatteryVoltage;
        private System.Windows.Forms.Label labelNomCurrent;
        private System.Windows.Forms.Label labelNomVoltage;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label labelInverterFault;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label labelShortCircut;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label labelHighBatteryVoltage;
        private System.Windows.Forms.Label labelACFreqError;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.PictureBox PicSound;
        private System.Windows.Forms.Timer TimerAbort;
        private System.Windows.Forms.PictureBox PicWarning;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.imageListMessages = new System.Windows.Forms.ImageList(this.components);
            this.notifyTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemOpenAgent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.timerSound = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxMonitor = new System.Windows.Forms.PictureBox();
            this.pictureBoxSite = new System.Windows.Forms.PictureBox();
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            this.pictureBoxLog = new System.Windows.Forms.PictureBox();
            this.pictureBoxStat = new System.Windows.Forms.PictureBox();
            this.pictureBoxGear = new System.Windows.Forms.PictureBox();
            this.groupBoxMonitor = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelRadiatorTemperature = new System.Windows.Forms.Label();
            this.labelInnerTemperature = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelActivePower = new System.Windows.Forms.Label();
            this.labelFullPower = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelOutputFreq = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.labelPower = new System.Windows.Forms.Label();
            this.labelOutputVoltage = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelBatteryVoltage = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.labelInputVoltage = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelInputFreq = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.labelInputPriority = new System.Windows.Forms.Label();
            this.labelSoftwareVersion = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.groupBoxStat = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label56 = new System.Windows.Forms.Label();
            this.labelInverterFault = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.labelShortCircut = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.labelHighBatteryVoltage = new System.Windows.Forms.Label();
            this.labelACFreqError = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.pictureBoxClearCount = new System.Windows.Forms.PictureBox();
            this.labelStartLogDate = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.labelOverHeating = new System.Windows.Forms.Label();
            this.labelACInputError = new System.Windows.Forms.Label();
            this.labelLowBatteryVoltage = new System.Windows.Forms.Label();
            this.labelOverload = new System.Windows.Forms.Label();
            this.labelACVoltageError = new System.Windows.Forms.Label();
            this.labelTotalAlarms = new System.Windows.Forms.Label();
            this.groupBoxLog = new System.Windows.Forms.GroupBox();
            this.pictureBoxExportLog = new System.Windows.Forms.PictureBox();
            this.pictureBoxClearLog = new System.Windows.Forms.PictureBox();
            this.listViewMessages = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.labelErrorMsg = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelWorkMode = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.picModel = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelGettingDataMsg = new System.Windows.Forms.Label();
            this.updateView = new System.Windows.Forms.Timer(this.components);
            this.timerService = new System.Windows.Forms.Timer(this.components);
            this.currentSkin = new SkinFramework.SkinningManager();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.labelNomVoltage = new System.Windows.Forms.Label();
            this.labelNomCurrent = new System.Windows.Forms.Label();
            this.labelNomBatteryVoltage = new System.Windows.Forms.Label();
            this.labelNomFrequency = new System.Windows.Forms.Label();
            this.PicSound = new System.Windows.Forms.PictureBox();
            this.TimerAbort = new System.Windows.Forms.Timer(this.components);
            this.PicWarning = new System.Windows.Forms.PictureBox();
            this.label11 = new System.Windows.Forms.Label();
            this.contextMenuTray.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMonitor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGear)).BeginInit();
            this.groupBoxMonitor.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxStat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClearCount)).BeginInit();
            this.groupBoxLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExportLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClearLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicSound)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicWarning)).BeginInit();
            this.SuspendLayout();
            //
            // timerUpdate
            //
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Interval = 250;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            //
            // imageListMessages
            //
            this.imageListMessages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMessages.ImageStream")));
            this.imageListMessages.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMessages.Images.SetKeyName(0, "16-dialog-information.png");
            this.imageListMessages.Images.SetKeyName(1, "16-dialog-warning.png");
            this.imageListMessages.Images.SetKeyName(2, "16-dialog-error.png");
            //
            // notifyTrayIcon
            //
            this.notifyTrayIcon.ContextMenuStrip = this.contextMenuTray;
            this.notifyTrayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyTrayIcon.Icon")));
            this.notifyTrayIcon.Text = "UPS Agent 1.2.1";
            this.notifyTrayIcon.Visible = true;
            this.notifyTrayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyTrayIcon_MouseClick);
            this.notifyTrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyTrayIcon_MouseDoubleClick);
            //
            // contextMenuTray
            //
            this.contextMenuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOpenAgent,
            this.toolStripMenuItem3,
            this.menuItemAbout,
            this.toolStripMenuItem2,
            this.menuItemExit});
            this.contextMenuTray.Name = "contextMenuTray";
            this.contextMenuTray.Size = new System.Drawing.Size(177, 82);
            //
            // menuItemOpenAgent
            //
            this.menuItemOpenAgent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.menuItemOpenAgent.Image = ((System.Drawing.Image)(resources.GetObject("menuItemOpenAgent.Image")));
            this.menuItemOpenAgent.Name = "menuItemOpenAgent";
            this.menuItemOpenAgent.Size = new System.Drawing.Size(176, 22);
            this.menuItemOpenAgent.Text = "Показать";
            this.menuItemOpenAgent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.menuItemOpenAgent.Click += new System.EventHandler(this.menuItemOpenAgent_Click);
            //
            // toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(173, 6);
            //
            // menuItemAbout
            //
            this.menuItemAbout.Image = global::garmeLin.Properties.Resources.menuItemAbout_Image;
            this.menuItemAbout.Name = "menuItemAbout";
            this.menuItemAbout.Size = new System.Drawing.Size(176, 22);
            this.menuItemAbout.Text = "О программе";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            //
            // toolStripMenuItem2
            //
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(173, 6);
            //
            // menuItemExit
            //
            this.menuItemExit.Image = ((System.Drawing.Image)(resources.GetObject("menuItemExit.Image")));
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size(176, 22);
            this.menuItemExit.Text = "Завершить работу";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            //
            // timerSound
            //
            this.timerSound.Enabled = true;
            this.timerSound.Interval = 10000;
            this.timerSound.Tick += new System.EventHandler(this.timerSound_Tick);
            //
            // pictureBoxMonitor
            //
            this.pictureBoxMonitor.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMonitor.Image = global::garmeLin.Properties.Resources._1kn1;
            this.pictureBoxMonitor.Location = new System.Drawing.Point(23, 79);
            this.pictureBoxMonitor.Name = "pictureBoxMonitor";
            this.pictureBoxMonitor.Size = new System.Drawing.Size(187, 43);
            this.pictureBoxMonitor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMonitor.TabIndex = 70;
            this.pictureBoxMonitor.TabStop = false;
            this.pictureBoxMonitor.Click += new System.EventHandler(this.pictureBoxMonitor_Click);
            this.pictureBoxMonitor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMonitor_MouseDown);
            this.pictureBoxMonitor.MouseEnter += new System.EventHandler(this.pictureBoxMonitor_MouseEnter);
            this.pictureBoxMonitor.MouseLeave += new System.EventHandler(this.pictureBoxMonitor_MouseLeave);
            this.pictureBoxMonitor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMonitor_MouseUp);
            //
            // pictureBoxSite
            //
            this.pictureBoxSite.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSite.Image = global::garmeLin.Properties.Resources._5kn1;
            this.pictureBoxSite.Location = new System.Drawing.Point(23, 251);
            this.pictureBoxSite.Name = "pictureBoxSite";
            this.pictureBoxSite.Size = new System.Drawing.Size(187, 43);
            this.pictureBoxSite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxSite.TabIndex = 71;
            this.pictureBoxSite.TabStop = false;
            this.pictureBoxSite.Click += new System.EventHandler(this.pictureBoxSite_Click);
            this.pictureBoxSite.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSite_MouseDown);
            this.pictureBoxSite.MouseEnter += new System.EventHandler(this.pictureBoxSite_MouseEnter);
            this.pictureBoxSite.MouseLeave += new System.EventHandler(this.pictureBoxSite_MouseLeave);
            this.pictureBoxSite.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSite_MouseUp);
            //
            // pictureBoxHelp
            //
            this.pictureBoxHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxHelp.Image = global::garmeLin.Properties.Resources._4kn1;
            this.pictureBoxHelp.Location = new System.Drawing.Point(23, 208);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(187, 43);
            this.pictureBoxHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHelp.TabIndex = 72;
            this.pictureBoxHelp.TabStop = false;
            this.pictureBoxHelp.Click += new System.EventHandler(this.pictureBoxHelp_Click);
            this.pictureBoxHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHelp_MouseDown);
            this.pictureBoxHelp.MouseEnter += new System.EventHandler(this.pictureBoxHelp_MouseEnter);
            this.pictureBoxHelp.MouseLeave += new System.EventHandler(this.pictureBoxHelp_MouseLeave);
            this.pictureBoxHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHelp_MouseUp);
            //
            // pictureBoxLog
            //
            this.pictureBoxLog.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLog.Image = global::garmeLin.Properties.Resources._3kn1;
            this.pictureBoxLog.Location = new System.Drawing.Point(23, 165);
            this.pictureBoxLog.Name = "pictureBoxLog";
            this.pictureBoxLog.Size = new System.Drawing.Size(187, 43);
            this.pictureBoxLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLog.TabIndex = 73;
            this.pictureBoxLog.TabStop = false;
            this.pictureBoxLog.Click += new System.EventHandler(this.pictureBoxLog_Click);
            this.pictureBoxLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxLog_MouseDown);
            this.pictureBoxLog.MouseEnter += new System.EventHandler(this.pictureBoxLog_MouseEnter);
            this.pictureBoxLog.MouseLeave += new System.EventHandler(this.pictureBoxLog_MouseLeave);
            this.pictureBoxLog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxLog_MouseUp);
            //
            // pictureBoxStat
            //
            this.pictureBoxStat.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxStat.Image = global::garmeLin.Properties.Resources._2kn1;
            this.pictureBoxStat.Location = new System.Drawing.Point(23, 122);
            this.pictureBoxStat.Name = "pictureBoxStat";
            this.pictureBoxStat.Size = new System.Drawing.Size(187, 43);
            this.pictureBoxStat.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxStat.TabIndex = 74;
            this.pictureBoxStat.TabStop = false;
            this.pictureBoxStat.Click += new System.EventHandler(this.pictureBoxStat_Click);
            this.pictureBoxStat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxStat_MouseDown);
            this.pictureBoxStat.MouseEnter += new System.EventHandler(this.pictureBoxStat_MouseEnter);
            this.pictureBoxStat.MouseLeave += new System.EventHandler(this.pictureBoxStat_MouseLeave);
            this.pictureBoxStat.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxStat_MouseUp);
            //
            // pictureBoxGear
            //
            this.pictureBoxGear.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxGear.Image = global::garmeLin.Properties.Resources._6kn1;
            this.pictureBoxGear.Location = new System.Drawing.Point(539, 30);
            this.pictureBoxGear.Name = "pictureBoxGear";
            this.pictureBoxGear.Size = new System.Drawing.Size(132, 29);
            this.pictureBoxGear.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxGear.TabIndex = 76;
            this.pictureBoxGear.TabStop = false;
            this.pictureBoxGear.Click += new System.EventHandler(this.pictureBoxGear_Click);
            this.pictureBoxGear.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxGear_MouseDown);
            this.pictureBoxGear.MouseEnter += new System.EventHandler(this.pictureBoxGear_MouseEnter);
            this.pictureBoxGear.MouseLeave += new System.EventHandler(this.pictureBoxGear_MouseLeave);
            this.pictureBoxGear.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxGear_MouseUp);
            //
            // groupBoxMonitor
            //
            this.groupBoxMonitor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(227)))), ((int)(((byte)(194)))));
            this.groupBoxMonitor.Controls.Add(this.groupBox5);
            this.groupBoxMonitor.Controls.Add(this.groupBox4);
            this.groupBoxMonitor.Controls.Add(this.groupBox1);
            this.groupBoxMonitor.Controls.Add(this.groupBox2);
            this.groupBoxMonitor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBoxMonitor.ForeColor = System.Drawing.Color.Black;
            this.groupBoxMonitor.Location = new System.Drawing.Point(219, 87);
            this.groupBoxMonitor.Name = "groupBoxMonitor";
            this.groupBoxMonitor.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.groupBoxMonitor.Size = new System.Drawing.Size(438, 359);
            this.groupBoxMonitor.TabIndex = 27;
            this.groupBoxMonitor.TabStop = false;
            this.groupBoxMonitor.Text = "Параметры инвертора";
            //
            // groupBox5
            //
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.labelRadiatorTemperature);
            this.groupBox5.Controls.Add(this.labelInnerTemperature);
            this.groupBox5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.groupBox5.Location = new System.Drawing.Point(10, 290);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox5.Size = new System.Drawing.Size(418, 60);
            this.groupBox5.TabIndex = 53;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "  Внутренние параметры  ";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(40, 32);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(130, 13);
            this.label1.TabIndex = 72;
            this.label1.Text = "Температура радиатора";
            this.toolTip1.SetToolTip(this.label1, "Температура ИБП");
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(40, 16);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(134, 13);
            this.label2.TabIndex = 71;
            this.label2.Text = "Внутренняя температура";
            //
            // labelRadiatorTemperature
            //
            this.labelRadiatorTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRadiatorTemperature.Location = new System.Drawing.Point(301, 32);
            this.labelRadiatorTemperature.Name = "labelRadiatorTemperature";
            this.labelRadiatorTemperature.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelRadiatorTemperature.Size = new System.Drawing.Size(60, 15);
            this.labelRadiatorTemperature.TabIndex = 68;
            this.labelRadiatorTemperature.Text = "0,0 °С";
            this.labelRadiatorTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelRadiatorTemperature, "Температура радиатора");
            //
            // labelInnerTemperature
            //
            this.labelInnerTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInnerTemperature.Location = new System.Drawing.Point(301, 17);
            this.labelInnerTemperature.Name = "labelInnerTemperature";
            this.labelInnerTemperature.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelInnerTemperature.Size = new System.Drawing.Size(60, 15);
            this.labelInnerTemperature.TabIndex = 67;
            this.labelInnerTemperature.Text = "0,0 °С";
            this.labelInnerTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelInnerTemperature, "Внутренняя температура");
            //
            // groupBox4
            //
            this.groupBox4.Controls.Add(this.labelActivePower);
            this.groupBox4.Controls.Add(this.labelFullPower);
            this.groupBox4.Controls.Add(this.label39);
            this.groupBox4.Controls.Add(this.label37);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.labelOutputFreq);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.labelCurrent);
            this.groupBox4.Controls.Add(this.labelPower);
            this.groupBox4.Controls.Add(this.labelOutputVoltage);
            this.groupBox4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.groupBox4.Location = new System.Drawing.Point(10, 166);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox4.Size = new System.Drawing.Size(418, 120);
            this.groupBox4.TabIndex = 52;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "  Выходные параметры  ";
            //
            // labelActivePower
            //
            this.labelActivePower.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelActivePower.Location = new System.Drawing.Point(302, 96);
            this.labelActivePower.Name = "labelActivePower";
            this.labelActivePower.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelActivePower.Size = new System.Drawing.Size(60, 15);
            this.labelActivePower.TabIndex = 66;
            this.labelActivePower.Text = "0,0 Вт";
            this.labelActivePower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelActivePower, "Активная мощность нагрузки");
            //
            // labelFullPower
            //
            this.labelFullPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelFullPower.Location = new System.Drawing.Point(304, 80);
            this.labelFullPower.Name = "labelFullPower";
            this.labelFullPower.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelFullPower.Size = new System.Drawing.Size(60, 15);
            this.labelFullPower.TabIndex = 65;
            this.labelFullPower.Text = "0,0 ВА";
            this.labelFullPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelFullPower, "Полная мощность нагрузки");
            //
            // label39
            //
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label39.Location = new System.Drawing.Point(40, 96);
            this.label39.Name = "label39";
            this.label39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label39.Size = new System.Drawing.Size(159, 13);
            this.label39.TabIndex = 64;
            this.label39.Text = "Активная мощность нагрузки";
            //
            // label37
            //
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label37.Location = new System.Drawing.Point(40, 80);
            this.label37.Name = "label37";
            this.label37.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label37.Size = new System.Drawing.Size(149, 13);
            this.label37.TabIndex = 63;
            this.label37.Text = "Полная мощность нагрузки";
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(40, 32);
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label8.Size = new System.Drawing.Size(171, 13);
            this.label8.TabIndex = 62;
            this.label8.Text = "Частота выходного напряжения";
            this.toolTip1.SetToolTip(this.label8, "Частота выходного напряжения ИБП");
            //
            // labelOutputFreq
            //
            this.labelOutputFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOutputFreq.Location = new System.Drawing.Point(302, 32);
            this.labelOutputFreq.Name = "labelOutputFreq";
            this.labelOutputFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelOutputFreq.Size = new System.Drawing.Size(60, 15);
            this.labelOutputFreq.TabIndex = 61;
            this.labelOutputFreq.Text = "0,0 Гц";
            this.labelOutputFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelOutputFreq, "Частота выходного напряжения");
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(40, 64);
            this.label6.Name = "label6";
            this.label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label6.Size = new System.Drawing.Size(75, 13);
            this.label6.TabIndex = 60;
            this.label6.Text = "Ток нагрузки";
            this.toolTip1.SetToolTip(this.label6, "Ток нагрузки ИБП");
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(40, 48);
            this.label7.Name = "label7";
            this.label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label7.Size = new System.Drawing.Size(100, 13);
            this.label7.TabIndex = 59;
            this.label7.Text = "Уровень нагрузки";
            this.toolTip1.SetToolTip(this.label7, "Уровень нагрузки ИБП");
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label10.Location = new System.Drawing.Point(40, 16);
            this.label10.Name = "label10";
            this.label10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label10.Size = new System.Drawing.Size(122, 13);
            this.label10.TabIndex = 58;
            this.label10.Text = "Выходное напряжение";
            this.toolTip1.SetToolTip(this.label10, "Выходное напряжение ИБП");
            //
            // labelCurrent
            //
            this.labelCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCurrent.Location = new System.Drawing.Point(297, 64);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelCurrent.Size = new System.Drawing.Size(60, 15);
            this.labelCurrent.TabIndex = 53;
            this.labelCurrent.Text = "0,0 А";
            this.labelCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelCurrent, "Ток нагрузки");
            //
            // labelPower
            //
            this.labelPower.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPower.Location = new System.Drawing.Point(298, 48);
            this.labelPower.Name = "labelPower";
            this.labelPower.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelPower.Size = new System.Drawing.Size(60, 15);
            this.labelPower.TabIndex = 52;
            this.labelPower.Text = "0 %";
            this.labelPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelPower, "Уровень нагрузки");
            //
            // labelOutputVoltage
            //
            this.labelOutputVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOutputVoltage.Location = new System.Drawing.Point(297, 16);
            this.labelOutputVoltage.Name = "labelOutputVoltage";
            this.labelOutputVoltage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelOutputVoltage.Size = new System.Drawing.Size(60, 15);
            this.labelOutputVoltage.TabIndex = 51;
            this.labelOutputVoltage.Text = "0,0 В";
            this.labelOutputVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelOutputVoltage, "Выходное напряжение");
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.labelBatteryVoltage);
            this.groupBox1.Controls.Add(this.label35);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.labelInputVoltage);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.labelInputFreq);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.groupBox1.Location = new System.Drawing.Point(10, 93);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox1.Size = new System.Drawing.Size(418, 70);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "  Входные параметры  ";
            //
            // labelBatteryVoltage
            //
            this.labelBatteryVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelBatteryVoltage.Location = new System.Drawing.Point(297, 48);
            this.labelBatteryVoltage.Name = "labelBatteryVoltage";
            this.labelBatteryVoltage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelBatteryVoltage.Size = new System.Drawing.Size(60, 15);
            this.labelBatteryVoltage.TabIndex = 50;
            this.labelBatteryVoltage.Text = "0,0 В";
            this.labelBatteryVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelBatteryVoltage, "Напряжение батареи");
            //
            // label35
            //
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label35.Location = new System.Drawing.Point(40, 48);
            this.label35.Name = "label35";
            this.label35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label35.Size = new System.Drawing.Size(115, 13);
            this.label35.TabIndex = 49;
            this.label35.Text = "Напряжение батареи";
            this.toolTip1.SetToolTip(this.label35, "Частота входного напряжения ИБП");
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label12.Location = new System.Drawing.Point(40, 16);
            this.label12.Name = "label12";
            this.label12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label12.Size = new System.Drawing.Size(114, 13);
            this.label12.TabIndex = 39;
            this.label12.Text = "Входное напряжение";
            this.toolTip1.SetToolTip(this.label12, "Входное напряжение ИБП");
            //
            // labelInputVoltage
            //
            this.labelInputVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInputVoltage.Location = new System.Drawing.Point(297, 16);
            this.labelInputVoltage.Name = "labelInputVoltage";
            this.labelInputVoltage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelInputVoltage.Size = new System.Drawing.Size(60, 15);
            this.labelInputVoltage.TabIndex = 27;
            this.labelInputVoltage.Text = "0,0 В";
            this.labelInputVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelInputVoltage, "Входное напряжение");
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(40, 32);
            this.label3.Name = "label3";
            this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label3.Size = new System.Drawing.Size(163, 13);
            this.label3.TabIndex = 48;
            this.label3.Text = "Частота входного напряжения";
            this.toolTip1.SetToolTip(this.label3, "Частота входного напряжения ИБП");
            //
            // labelInputFreq
            //
            this.labelInputFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInputFreq.Location = new System.Drawing.Point(302, 32);
            this.labelInputFreq.Name = "labelInputFreq";
            this.labelInputFreq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelInputFreq.Size = new System.Drawing.Size(60, 15);
            this.labelInputFreq.TabIndex = 36;
            this.labelInputFreq.Text = "0,0 Гц";
            this.labelInputFreq.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelInputFreq, "Частота входного напряжения");
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.labelInputPriority);
            this.groupBox2.Controls.Add(this.labelSoftwareVersion);
            this.groupBox2.Controls.Add(this.label36);
            this.groupBox2.Controls.Add(this.labelSerialNumber);
            this.groupBox2.Controls.Add(this.label34);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.groupBox2.Location = new System.Drawing.Point(10, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox2.Size = new System.Drawing.Size(418, 70);
            this.groupBox2.TabIndex = 54;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "  Общие параметры  ";
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label13.Location = new System.Drawing.Point(40, 16);
            this.label13.Name = "label13";
            this.label13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label13.Size = new System.Drawing.Size(93, 13);
            this.label13.TabIndex = 54;
            this.label13.Text = "Серийный номер";
            //
            // labelInputPriority
            //
            this.labelInputPriority.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInputPriority.Location = new System.Drawing.Point(306, 48);
            this.labelInputPriority.Name = "labelInputPriority";
            this.labelInputPriority.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelInputPriority.Size = new System.Drawing.Size(50, 13);
            this.labelInputPriority.TabIndex = 53;
            this.labelInputPriority.Text = "Батарея";
            this.labelInputPriority.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelInputPriority, "Приоритет входа");
            //
            // labelSoftwareVersion
            //
            this.labelSoftwareVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSoftwareVersion.Location = new System.Drawing.Point(258, 32);
            this.labelSoftwareVersion.Name = "labelSoftwareVersion";
            this.labelSoftwareVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelSoftwareVersion.Size = new System.Drawing.Size(98, 15);
            this.labelSoftwareVersion.TabIndex = 52;
            this.labelSoftwareVersion.Text = "00.02.8714";
            this.labelSoftwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelSoftwareVersion, "Версия ПО");
            //
            // label36
            //
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label36.Location = new System.Drawing.Point(40, 48);
            this.label36.Name = "label36";
            this.label36.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label36.Size = new System.Drawing.Size(93, 13);
            this.label36.TabIndex = 51;
            this.label36.Text = "Приоритет входа";
            this.toolTip1.SetToolTip(this.label36, "Приоритет входа: сеть/батарея");
            //
            // labelSerialNumber
            //
            this.labelSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSerialNumber.Location = new System.Drawing.Point(233, 16);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelSerialNumber.Size = new System.Drawing.Size(123, 15);
            this.labelSerialNumber.TabIndex = 50;
            this.labelSerialNumber.Text = "V1-12345678";
            this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelSerialNumber, "Серийный номер");
            //
            // label34
            //
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label34.Location = new System.Drawing.Point(40, 32);
            this.label34.Name = "label34";
            this.label34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label34.Size = new System.Drawing.Size(63, 13);
            this.label34.TabIndex = 49;
            this.label34.Text = "Версия ПО";
            //
            // groupBoxStat
            //
            this.groupBoxStat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(227)))), ((int)(((byte)(194)))));
            this.groupBoxStat.Controls.Add(this.pictureBox1);
            this.groupBoxStat.Controls.Add(this.label56);
            this.groupBoxStat.Controls.Add(this.labelInverterFault);
            this.groupBoxStat.Controls.Add(this.label54);
            this.groupBoxStat.Controls.Add(this.labelShortCircut);
            this.groupBoxStat.Controls.Add(this.label49);
            this.groupBoxStat.Controls.Add(this.labelHighBatteryVoltage);
            this.groupBoxStat.Controls.Add(this.labelACFreqError);
            this.groupBoxStat.Controls.Add(this.label43);
            this.groupBoxStat.Controls.Add(this.pictureBoxClearCount);
            this.groupBoxStat.Controls.Add(this.labelStartLogDate);
            this.groupBoxStat.Controls.Add(this.label19);
            this.groupBoxStat.Controls.Add(this.label20);
            this.groupBoxStat.Controls.Add(this.label21);
            this.groupBoxStat.Controls.Add(this.label22);
            this.groupBoxStat.Controls.Add(this.label23);
            this.groupBoxStat.Controls.Add(this.label24);
            this.groupBoxStat.Controls.Add(this.labelOverHeating);
            this.groupBoxStat.Controls.Add(this.labelACInputError);
            this.groupBoxStat.Controls.Add(this.labelLowBatteryVoltage);
            this.groupBoxStat.Controls.Add(this.labelOverload);
            this.groupBoxStat.Controls.Add(this.labelACVoltageError);
            this.groupBoxStat.Controls.Add(this.labelTotalAlarms);
            this.groupBoxStat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBoxStat.ForeColor = System.Drawing.Color.Black;
            this.groupBoxStat.Location = new System.Drawing.Point(219, 87);
            this.groupBoxStat.Name = "groupBoxStat";
            this.groupBoxStat.Size = new System.Drawing.Size(438, 358);
            this.groupBoxStat.TabIndex = 51;
            this.groupBoxStat.TabStop = false;
            this.groupBoxStat.Text = "Счетчик событий";
            //
            // pictureBox1
            //
            this.pictureBox1.Location = new System.Drawing.Point(31, 39);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 230);
            this.pictureBox1.TabIndex = 87;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            //
            // label56
            //
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(69, 241);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(142, 13);
            this.label56.TabIndex = 86;
            this.label56.Text = "Неисправность инвертора";
            //
            // labelInverterFault
            //
            this.labelInverterFault.AutoSize = true;
            this.labelInverterFault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInverterFault.Location = new System.Drawing.Point(363, 241);
            this.labelInverterFault.Name = "labelInverterFault";
            this.labelInverterFault.Size = new System.Drawing.Size(14, 13);
            this.labelInverterFault.TabIndex = 85;
            this.labelInverterFault.Text = "0";
            //
            // label54
            //
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(69, 197);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(116, 13);
            this.label54.TabIndex = 84;
            this.label54.Text = "Короткое замыкание";
            //
            // labelShortCircut
            //
            this.labelShortCircut.AutoSize = true;
            this.labelShortCircut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelShortCircut.Location = new System.Drawing.Point(363, 197);
            this.labelShortCircut.Name = "labelShortCircut";
            this.labelShortCircut.Size = new System.Drawing.Size(14, 13);
            this.labelShortCircut.TabIndex = 83;
            this.labelShortCircut.Text = "0";
            //
            // label49
            //
            this.label49.AutoSize = true;
            this.label49.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label49.Location = new System.Drawing.Point(69, 153);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(161, 13);
            this.label49.TabIndex = 82;
            this.label49.Text = "Высокое напряжение батареи";
            //
            // labelHighBatteryVoltage
            //
            this.labelHighBatteryVoltage.AutoSize = true;
            this.labelHighBatteryVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHighBatteryVoltage.Location = new System.Drawing.Point(363, 153);
            this.labelHighBatteryVoltage.Name = "labelHighBatteryVoltage";
            this.labelHighBatteryVoltage.Size = new System.Drawing.Size(14, 13);
            this.labelHighBatteryVoltage.TabIndex = 81;
            this.labelHighBatteryVoltage.Text = "0";
            //
            // labelACFreqError
            //
            this.labelACFreqError.AutoSize = true;
            this.labelACFreqError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelACFreqError.Location = new System.Drawing.Point(363, 87);
            this.labelACFreqError.Name = "labelACFreqError";
            this.labelACFreqError.Size = new System.Drawing.Size(14, 13);
            this.labelACFreqError.TabIndex = 80;
            this.labelACFreqError.Text = "0";
            //
            // label43
            //
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(69, 87);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(199, 13);
            this.label43.TabIndex = 79;
            this.label43.Text = "Частота напряжения сети не в норме";
            //
            // pictureBoxClearCount
            //
            this.pictureBoxClearCount.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxClearCount.Image = global::garmeLin.Properties.Resources.obnulit1;
            this.pictureBoxClearCount.Location = new System.Drawing.Point(283, 283);
            this.pictureBoxClearCount.Name = "pictureBoxClearCount";
            this.pictureBoxClearCount.Size = new System.Drawing.Size(131, 29);
            this.pictureBoxClearCount.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxClearCount.TabIndex = 77;
            this.pictureBoxClearCount.TabStop = false;
            this.pictureBoxClearCount.Click += new System.EventHandler(this.pictureBoxClearCount_Click);
            this.pictureBoxClearCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClearCount_MouseDown);
            this.pictureBoxClearCount.MouseEnter += new System.EventHandler(this.pictureBoxClearCount_MouseEnter);
            this.pictureBoxClearCount.MouseLeave += new System.EventHandler(this.pictureBoxClearCount_MouseLeave);
            this.pictureBoxClearCount.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClearCount_MouseUp);
            //
            // labelStartLogDate
            //
            this.labelStartLogDate.AutoSize = true;
            this.labelStartLogDate.Location = new System.Drawing.Point(31, 291);
            this.labelStartLogDate.Name = "labelStartLogDate";
            this.labelStartLogDate.Size = new System.Drawing.Size(131, 13);
            this.labelStartLogDate.TabIndex = 45;
            this.labelStartLogDate.Text = "Отсчет событий начат с ";
            //
            // label19
            //
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(69, 219);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(56, 13);
            this.label19.TabIndex = 44;
            this.label19.Text = "Перегрев";
            //
            // label20
            //
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(69, 109);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(202, 13);
            this.label20.TabIndex = 43;
            this.label20.Text = "Высокие искажения напряжения сети";
            //
            // label21
            //
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(69, 131);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(154, 13);
            this.label21.TabIndex = 42;
            this.label21.Text = "Низкое напряжение батареи";
            //
            // label22
            //
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(69, 175);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(67, 13);
            this.label22.TabIndex = 41;
            this.label22.Text = "Перегрузка";
            //
            // label23
            //
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(69, 65);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(156, 13);
            this.label23.TabIndex = 40;
            this.label23.Text = "Напряжение сети не в норме";
            //
            // label24
            //
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(69, 43);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(210, 13);
            this.label24.TabIndex = 39;
            this.label24.Text = "Общее число аварий и предупреждений";
            //
            // labelOverHeating
            //
            this.labelOverHeating.AutoSize = true;
            this.labelOverHeating.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOverHeating.Location = new System.Drawing.Point(363, 219);
            this.labelOverHeating.Name = "labelOverHeating";
            this.labelOverHeating.Size = new System.Drawing.Size(14, 13);
            this.labelOverHeating.TabIndex = 32;
            this.labelOverHeating.Text = "0";
            //
            // labelACInputError
            //
            this.labelACInputError.AutoSize = true;
            this.labelACInputError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelACInputError.Location = new System.Drawing.Point(363, 109);
            this.labelACInputError.Name = "labelACInputError";
            this.labelACInputError.Size = new System.Drawing.Size(14, 13);
            this.labelACInputError.TabIndex = 31;
            this.labelACInputError.Text = "0";
            //
            // labelLowBatteryVoltage
            //
            this.labelLowBatteryVoltage.AutoSize = true;
            this.labelLowBatteryVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelLowBatteryVoltage.Location = new System.Drawing.Point(363, 131);
            this.labelLowBatteryVoltage.Name = "labelLowBatteryVoltage";
            this.labelLowBatteryVoltage.Size = new System.Drawing.Size(14, 13);
            this.labelLowBatteryVoltage.TabIndex = 30;
            this.labelLowBatteryVoltage.Text = "0";
            //
            // labelOverload
            //
            this.labelOverload.AutoSize = true;
            this.labelOverload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOverload.Location = new System.Drawing.Point(363, 175);
            this.labelOverload.Name = "labelOverload";
            this.labelOverload.Size = new System.Drawing.Size(14, 13);
            this.labelOverload.TabIndex = 29;
            this.labelOverload.Text = "0";
            //
            // labelACVoltageError
            //
            this.labelACVoltageError.AutoSize = true;
            this.labelACVoltageError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelACVoltageError.Location = new System.Drawing.Point(363, 65);
            this.labelACVoltageError.Name = "labelACVoltageError";
            this.labelACVoltageError.Size = new System.Drawing.Size(14, 13);
            this.labelACVoltageError.TabIndex = 28;
            this.labelACVoltageError.Text = "0";
            //
            // labelTotalAlarms
            //
            this.labelTotalAlarms.AutoSize = true;
            this.labelTotalAlarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTotalAlarms.Location = new System.Drawing.Point(363, 43);
            this.labelTotalAlarms.Name = "labelTotalAlarms";
            this.labelTotalAlarms.Size = new System.Drawing.Size(14, 13);
            this.labelTotalAlarms.TabIndex = 27;
            this.labelTotalAlarms.Text = "0";
            //
            // groupBoxLog
            //
            this.groupBoxLog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(227)))), ((int)(((byte)(194)))));
            this.groupBoxLog.Controls.Add(this.pictureBoxExportLog);
            this.groupBoxLog.Controls.Add(this.pictureBoxClearLog);
            this.groupBoxLog.Controls.Add(this.listViewMessages);
            this.groupBoxLog.ForeColor = System.Drawing.Color.Black;
            this.groupBoxLog.Location = new System.Drawing.Point(219, 100);
            this.groupBoxLog.Name = "groupBoxLog";
            this.groupBoxLog.Padding = new System.Windows.Forms.Padding(7);
            this.groupBoxLog.Size = new System.Drawing.Size(438, 345);
            this.groupBoxLog.TabIndex = 77;
            this.groupBoxLog.TabStop = false;
            this.groupBoxLog.Text = "Журнал событий";
            //
            // pictureBoxExportLog
            //
            this.pictureBoxExportLog.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxExportLog.Image = global::garmeLin.Properties.Resources.eksport1;
            this.pictureBoxExportLog.Location = new System.Drawing.Point(300, 298);
            this.pictureBoxExportLog.Name = "pictureBoxExportLog";
            this.pictureBoxExportLog.Size = new System.Drawing.Size(131, 29);
            this.pictureBoxExportLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxExportLog.TabIndex = 78;
            this.pictureBoxExportLog.TabStop = false;
            this.pictureBoxExportLog.Click += new System.EventHandler(this.pictureBoxExportLog_Click);
            this.pictureBoxExportLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxExportLog_MouseDown);
            this.pictureBoxExportLog.MouseEnter += new System.EventHandler(this.pictureBoxExportLog_MouseEnter);
            this.pictureBoxExportLog.MouseLeave += new System.EventHandler(this.pictureBoxExportLog_MouseLeave);
            this.pictureBoxExportLog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxExportLog_MouseUp);
            //
            // pictureBoxClearLog
            //
            this.pictureBoxClearLog.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxClearLog.Image = global::garmeLin.Properties.Resources.clearLog1;
            this.pictureBoxClearLog.Location = new System.Drawing.Point(7, 298);
            this.pictureBoxClearLog.Name = "pictureBoxClearLog";
            this.pictureBoxClearLog.Size = new System.Drawing.Size(131, 29);
            this.pictureBoxClearLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxClearLog.TabIndex = 77;
            this.pictureBoxClearLog.TabStop = false;
            this.pictureBoxClearLog.Click += new System.EventHandler(this.pictureBoxClearLog_Click);
            this.pictureBoxClearLog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClearLog_MouseDown);
            this.pictureBoxClearLog.MouseEnter += new System.EventHandler(this.pictureBoxClearLog_MouseEnter);
            this.pictureBoxClearLog.MouseLeave += new System.EventHandler(this.pictureBoxClearLog_MouseLeave);
            this.pictureBoxClearLog.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClearLog_MouseUp);
            //
            // listViewMessages
            //
            this.listViewMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewMessages.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewMessages.FullRowSelect = true;
            this.listViewMessages.GridLines = true;
            this.listViewMessages.Location = new System.Drawing.Point(7, 20);
            this.listViewMessages.Name = "listViewMessages";
            this.listViewMessages.Size = new System.Drawing.Size(424, 268);
            this.listViewMessages.SmallImageList = this.imageListMessages;
            this.listViewMessages.TabIndex = 1;
            this.listViewMessages.UseCompatibleStateImageBehavior = false;
            this.listViewMessages.View = System.Windows.Forms.View.Details;
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 24;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "№";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 32;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Сообщение";
            this.columnHeader2.Width = 225;
            //
            // columnHeader3
            //
            this.columnHeader3.Text = "Время поступления";
            this.columnHeader3.Width = 115;
            //
            // labelErrorMsg
            //
            this.labelErrorMsg.AutoSize = true;
            this.labelErrorMsg.BackColor = System.Drawing.Color.Transparent;
            this.labelErrorMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.25F, System.Drawing.FontStyle.Bold);
            this.labelErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.labelErrorMsg.Location = new System.Drawing.Point(275, 248);
            this.labelErrorMsg.Name = "labelErrorMsg";
            this.labelErrorMsg.Size = new System.Drawing.Size(319, 29);
            this.labelErrorMsg.TabIndex = 81;
            this.labelErrorMsg.Text = "Нет связи с инвертором";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(19, 376);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 13);
            this.label5.TabIndex = 85;
            this.label5.Text = "Частота";
            this.label5.Visible = false;
            //
            // labelWorkMode
            //
            this.labelWorkMode.AutoSize = true;
            this.labelWorkMode.BackColor = System.Drawing.Color.Transparent;
            this.labelWorkMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelWorkMode.Location = new System.Drawing.Point(1, 473);
            this.labelWorkMode.Name = "labelWorkMode";
            this.labelWorkMode.Size = new System.Drawing.Size(51, 13);
            this.labelWorkMode.TabIndex = 83;
            this.labelWorkMode.Text = "Режим:";
            //
            // pictureBox2
            //
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Location = new System.Drawing.Point(600, 470);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(29, 17);
            this.pictureBox2.TabIndex = 87;
            this.pictureBox2.TabStop = false;
            //
            // picModel
            //
            this.picModel.BackColor = System.Drawing.Color.Transparent;
            this.picModel.Location = new System.Drawing.Point(507, 9);
            this.picModel.Name = "picModel";
            this.picModel.Size = new System.Drawing.Size(126, 15);
            this.picModel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picModel.TabIndex = 89;
            this.picModel.TabStop = false;
            //
            // labelGettingDataMsg
            //
            this.labelGettingDataMsg.AutoSize = true;
            this.labelGettingDataMsg.BackColor = System.Drawing.Color.Transparent;
            this.labelGettingDataMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 18.25F, System.Drawing.FontStyle.Bold);
            this.labelGettingDataMsg.ForeColor = System.Drawing.Color.Red;
            this.labelGettingDataMsg.Location = new System.Drawing.Point(324, 248);
            this.labelGettingDataMsg.Name = "labelGettingDataMsg";
            this.labelGettingDataMsg.Size = new System.Drawing.Size(251, 29);
            this.labelGettingDataMsg.TabIndex = 90;
            this.labelGettingDataMsg.Text = "Получение данных";
            //
            // updateView
            //
            this.updateView.Interval = 5000;
            this.updateView.Tick += new System.EventHandler(this.updateView_Tick);
            //
            // timerService
            //
            this.timerService.Enabled = true;
            this.timerService.Interval = 20000;
            this.timerService.Tick += new System.EventHandler(this.timerService_Tick);
            //
            // currentSkin
            //
            this.currentSkin.DefaultSkin = default(SkinFramework.DefaultSkin);
            this.currentSkin.ParentForm = this;
            
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(19, 336);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(122, 13);
            this.label4.TabIndex = 91;
            this.label4.Text = "Выходное напряжение";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label4.Visible = false;
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(19, 356);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 13);
            this.label9.TabIndex = 92;
            this.label9.Text = "Выходной ток";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label9.Visible = false;
            //
            // label41
            //
            this.label41.AutoSize = true;
            this.label41.BackColor = System.Drawing.Color.Transparent;
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label41.Location = new System.Drawing.Point(19, 396);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(115, 13);
            this.label41.TabIndex = 93;
            this.label41.Text = "Напряжение батареи";
            this.label41.Visible = false;
            //
            // labelNomVoltage
            //
            this.labelNomVoltage.BackColor = System.Drawing.Color.Transparent;
            this.labelNomVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNomVoltage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelNomVoltage.Location = new System.Drawing.Point(148, 336);
            this.labelNomVoltage.Name = "labelNomVoltage";
            this.labelNomVoltage.Size = new System.Drawing.Size(52, 15);
            this.labelNomVoltage.TabIndex = 94;
            this.labelNomVoltage.Text = "000,0 В";
            this.labelNomVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelNomVoltage.Visible = false;
            //
            // labelNomCurrent
            //
            this.labelNomCurrent.BackColor = System.Drawing.Color.Transparent;
            this.labelNomCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNomCurrent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelNomCurrent.Location = new System.Drawing.Point(152, 356);
            this.labelNomCurrent.Name = "labelNomCurrent";
            this.labelNomCurrent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelNomCurrent.Size = new System.Drawing.Size(48, 15);
            this.labelNomCurrent.TabIndex = 95;
            this.labelNomCurrent.Text = "0,0 А";
            this.labelNomCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelNomCurrent.Visible = false;
            //
            // labelNomBatteryVoltage
            //
            this.labelNomBatteryVoltage.BackColor = System.Drawing.Color.Transparent;
            this.labelNomBatteryVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNomBatteryVoltage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelNomBatteryVoltage.Location = new System.Drawing.Point(143, 396);
            this.labelNomBatteryVoltage.Name = "labelNomBatteryVoltage";
            this.labelNomBatteryVoltage.Size = new System.Drawing.Size(57, 15);
            this.labelNomBatteryVoltage.TabIndex = 96;
            this.labelNomBatteryVoltage.Text = "00,0 В";
            this.labelNomBatteryVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelNomBatteryVoltage.Visible = false;
            //
            // labelNomFrequency
            //
            this.labelNomFrequency.BackColor = System.Drawing.Color.Transparent;
            this.labelNomFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNomFrequency.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelNomFrequency.Location = new System.Drawing.Point(151, 376);
            this.labelNomFrequency.Name = "labelNomFrequency";
            this.labelNomFrequency.Size = new System.Drawing.Size(54, 15);
            this.labelNomFrequency.TabIndex = 97;
            this.labelNomFrequency.Text = "00,0 Гц";
            this.labelNomFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelNomFrequency.Visible = false;
            //
            // PicSound
            //
            this.PicSound.BackColor = System.Drawing.Color.Transparent;
            this.PicSound.Location = new System.Drawing.Point(631, 470);
            this.PicSound.Name = "PicSound";
            this.PicSound.Size = new System.Drawing.Size(19, 17);
            this.PicSound.TabIndex = 99;
            this.PicSound.TabStop = false;
            //
            // TimerAbort
            //
            this.TimerAbort.Interval = 3000;
            this.TimerAbort.Tick += new System.EventHandler(this.TimerAbort_Tick);
            //
            // PicWarning
            //
            this.PicWarning.BackColor = System.Drawing.Color.Transparent;
            this.PicWarning.Location = new System.Drawing.Point(652, 470);
            this.PicWarning.Name = "PicWarning";
            this.PicWarning.Size = new System.Drawing.Size(20, 17);
            this.PicWarning.TabIndex = 100;
            this.PicWarning.TabStop = false;
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(19, 310);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(160, 13);
            this.label11.TabIndex = 101;
            this.label11.Text = "Номинальные параметры";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label11.Visible = false;
            //
            // frmMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = garmeLin.Properties.Resources._001;
            this.ClientSize = new System.Drawing.Size(676, 482);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.PicWarning);
            this.Controls.Add(this.PicSound);
            this.Controls.Add(this.labelNomFrequency);
            this.Controls.Add(this.labelNomBatteryVoltage);
            this.Controls.Add(this.labelNomCurrent);
            this.Controls.Add(this.labelNomVoltage);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.picModel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.labelWorkMode);
            this.Controls.Add(this.pictureBoxGear);
            this.Controls.Add(this.pictureBoxHelp);
            this.Controls.Add(this.pictureBoxSite);
            this.Controls.Add(this.pictureBoxMonitor);
            this.Controls.Add(this.pictureBoxLog);
            this.Controls.Add(this.pictureBoxStat);
            this.Controls.Add(this.groupBoxMonitor);
            this.Controls.Add(this.groupBoxStat);
            this.Controls.Add(this.groupBoxLog);
            this.Controls.Add(this.labelGettingDataMsg);
            this.Controls.Add(this.labelErrorMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(692, 520);
            this.MinimumSize = new System.Drawing.Size(692, 520);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Power Agent PS 1.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.contextMenuTray.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMonitor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGear)).EndInit();
            this.groupBoxMonitor.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxStat.ResumeLayout(false);
            this.groupBoxStat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClearCount)).EndInit();
            this.groupBoxLog.ResumeLayout(false);
            this.groupBoxLog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxExportLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClearLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picModel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicSound)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
