/*
 * Keeps a configured set of applications and Windows services running and shows their status in
 * one window. Form1_Load loads the watch list from the XML file named by the ConfigSetFile
 * setting, applies the saved UI culture, fills the settings controls through InitSettings and
 * starts timerCheckProcesses. Each full timer pass starts, restarts or schedules restarts of the
 * watched programs, and it can reboot the machine. The edit controls on the process tab feed
 * btnAdd_Click and btnOk_Click. Both write into _settings.WatchedApplications, keyed by name, save
 * it back to configFile and redraw both list views. User-scope settings in
 * Properties.Settings.Default hold the start style, update interval, log length, reboot schedule,
 * language and trial start, and are shared by most methods.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Web;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Management;
using System.Globalization;
using System.Threading;
using System.Xml.Serialization;
using System.Diagnostics;
using Microsoft.Win32;

namespace ProcessGuardAngel
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
      /// <summary>
      /// ID that RegisterHotkey returned for Ctrl+F1; OnHotkey compares each incoming hotkey ID
      /// with it.
      /// </summary>
      private int key1;
      private Hotkey hotkey;
		/// <summary>
		/// Watch list keyed by application name; it is loaded in Form1_Load and saved to configFile
		/// after every add, edit or delete.
		/// </summary>
		private WatchDogSettings _settings = new WatchDogSettings();
		/// <summary>
		/// Set when the form is created; each watch's startup delay and the running-time display in
		/// the status bar are both measured from this moment.
		/// </summary>
		private DateTime _dtWatchStart = DateTime.Now;
		/// <summary>
		/// Tick counter for timerCheckProcesses; it starts above the threshold of 6 so the very
		/// first tick runs a full check instead of waiting six ticks.
		/// </summary>
		private int _timerCount = 100;
      /// <summary>
      /// Folder scanned for *.xml watch sets by InitSettings, which creates it if it does not
      /// exist.
      /// </summary>
      private string configFilePath = Path.Combine(Application.StartupPath, "config");
		/// <summary>
		/// Fixed once, when the form is constructed, from the ConfigSetFile setting; this is why
		/// btnSave_Click restarts the application when a different file is chosen.
		/// </summary>
		private string configFile = Path.Combine(Application.StartupPath + "\\config", Properties.Settings.Default.ConfigSetFile);
      /// <summary>
      /// Looks up localized text; stored keys such as "Application", "Service", "NoAction" and
      /// "RestartComputer" are also passed through it for display, so those names must exist as
      /// resource keys.
      /// </summary>
      private System.Resources.ResourceManager rm = new System.Resources.ResourceManager("ProcessGuardAngel.Properties.Resources", typeof(Form1).Assembly);
      /// <summary>
      /// Holds a resource key, not display text; SetCaption looks up both _title and _license in
      /// rm.
      /// </summary>
      public string _title = string.Empty;
      public string _license = string.Empty;
      private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Timer timerCheckProcesses;
      private System.Windows.Forms.Timer timerHideStartup;
      private System.Windows.Forms.ToolStrip toolStrip1;
      private System.Windows.Forms.ToolStripButton tbHide;
      private System.Windows.Forms.ToolStripButton tbExit;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripButton tbAbout;
      private System.Windows.Forms.ToolStripButton tbHelp;
      private System.Windows.Forms.TabControl tab;
      private System.Windows.Forms.TabPage tpRecord;
      private System.Windows.Forms.TabPage tpProcess;
      private System.Windows.Forms.StatusStrip statusStrip1;
      private System.Windows.Forms.GroupBox groupBox2;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.GroupBox groupBox4;
      private System.Windows.Forms.GroupBox groupBox3;
      private System.Windows.Forms.ToolStripStatusLabel tslTime;
		private System.Windows.Forms.ToolStripStatusLabel tslNow;
      private System.Windows.Forms.ToolStripStatusLabel tslTotalTime;
      private System.Windows.Forms.NotifyIcon notifyIcon1;
      private System.Windows.Forms.ListView lvWatches;
      private System.Windows.Forms.ColumnHeader name;
      private System.Windows.Forms.ColumnHeader status;
      private System.Windows.Forms.ListView lvLog;
      private System.Windows.Forms.ColumnHeader time;
      private System.Windows.Forms.ColumnHeader log;
      private System.Windows.Forms.ColumnHeader type;
      private System.Windows.Forms.ListView lvWatchList;
      private System.Windows.Forms.ColumnHeader colname;
      private System.Windows.Forms.ColumnHeader coltype;
      private System.Windows.Forms.ColumnHeader colpath;
      private System.Windows.Forms.ColumnHeader colstart;
      private System.Windows.Forms.ColumnHeader coldelay;
      private System.Windows.Forms.ComboBox comboType;
      internal System.Windows.Forms.TextBox textName;
      internal System.Windows.Forms.TextBox textPath;      
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Button btnPath;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label2;
      internal System.Windows.Forms.TextBox textSDelay;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label tex;
      internal System.Windows.Forms.TextBox textRDelay;
      private System.Windows.Forms.ComboBox comboAction;
      private System.Windows.Forms.ComboBox comboCount;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Button btnOk;
      private System.Windows.Forms.OpenFileDialog openFileDialog;
      private System.Windows.Forms.Timer timer1;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.ToolStripButton tbNotify;
      private System.Windows.Forms.TabPage tabSet;
      private System.Windows.Forms.GroupBox groupBox5;
      private System.Windows.Forms.CheckBox checkStartWithWindows;      
      private System.Windows.Forms.TabPage tabHelp;
      private System.Windows.Forms.RichTextBox richTextBox1;
      private System.Windows.Forms.Button btn_Del;
      private System.Windows.Forms.Button btnAdd;
      private System.Windows.Forms.ColumnHeader colAction;
      private System.Windows.Forms.ComboBox comboLogLength;
      private System.Windows.Forms.RadioButton rbStartHide;      
      private System.Windows.Forms.RadioButton rbStartToast;
      private System.Windows.Forms.Label label12;
      private System.Windows.Forms.ComboBox comboConfigSetFile;
      private System.Windows.Forms.Label label11;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.RadioButton rbStartWindow;
      private System.Windows.Forms.ComboBox comboUpdateCheck;
      private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
      private System.Windows.Forms.Button btnSave;
      private System.Windows.Forms.Label label15;
      private System.Windows.Forms.Button btnReset;
      private System.Windows.Forms.ToolTip toolTip1;
      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
      private System.Windows.Forms.ToolStripMenuItem menuLangCN;
      private System.Windows.Forms.ToolStripMenuItem menuLanB5;
      private System.Windows.Forms.ToolStripMenuItem menuLangEn;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      private Troschuetz.UICultureChanger uiCultureChanger1;
      private Label label16;
      private Label label19;
      private ComboBox comboRestartTime;
      private Label label18;
      private ComboBox comboRestartDays;
      private Label label17;
      private Label label9;
      private ComboBox comboRebootHour;
      private Label label20;
      private ComboBox comboRebootDays;
      private Label label21;
      private ColumnHeader colRestart;
      private Button button2;      

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
         // Resource key for the product name; SetCaption uses it once _license is known.
         _title = "ProcessGuardAngel";
         // Reading this.Handle forces the native window to exist, so the hotkey can be bound to it
         // before the form is shown.
         hotkey = new Hotkey(this.Handle);
         // Ctrl+F1 toggles the window and the tray icon, so it is the only way back after
         // tbHide_Click or start style 2 hides both.
         key1 = hotkey.RegisterHotkey(Keys.F1, Hotkey.KeyFlags.MOD_CONTROL);
         hotkey.OnHotkey += new HotkeyEventHandler(this.OnHotkey);

         // Static event; the result of the check begun in CheckForUpdate arrives in
         // OnApplicationUpdateAvailable through this subscription.
         UpdateManager.OnUpdateAvailable += OnApplicationUpdateAvailable;
		}

      /// <summary>
      /// Sets _license to FreeLicense, PersonalLicense or BusinessLicense from license.bin, or
      /// closes the form. A missing file with no recorded trial start counts as a first run; a
      /// machine mismatch falls back to a 30-day trial counted from LicenseStart.
      /// </summary>
      public void CheckForLicense()
      {
         // Default tier; it is raised below only when the file's machine code matches this
         // machine.
         _license = "FreeLicense";
         string PathToLicense = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.bin");
         if (!File.Exists(PathToLicense))
         {
            // The first run is recognized by the unset setting (DateTime.MinValue). If the file is
            // missing but a start date was already recorded, the user gets a message and the form
            // closes.
            if (Properties.Settings.Default.LicenseStart == DateTime.MinValue)
            {
               // The file holds three strings, each encrypted and written with
               // BinaryWriter.Write(string), which prefixes the length; the reader below must read
               // them back in this same order.
               FileStream fs = File.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "license.bin"));
               BinaryWriter bin = new BinaryWriter(fs);
               DateTime t = DateTime.Now;
               // The trial start is kept in user settings, not in the file, and the 30-day check
               // below reads it from here.
               Properties.Settings.Default.LicenseStart = t;
               Properties.Settings.Default.Save();
               bin.Write(CryptHelper.Encrypt(DateTime.Now.ToString()));
               bin.Write(CryptHelper.Encrypt("machinecode"));
               bin.Write(CryptHelper.Encrypt("regNum"));
               bin.Close();
               fs.Close();
            }
            else
            {
               MessageBox.Show(rm.GetString("LoseFileWrong"));
               // Close does not end this method; because the file still does not exist, the block
               // below is skipped and only SetCaption runs.
               this.Close();
            }
         }
         // Reached both for a file created just above and for one left by an earlier run.
         if (File.Exists(PathToLicense))
         {
            FileStream fs = File.OpenRead(PathToLicense);
            BinaryReader bin = new BinaryReader(fs);
            DateTime t = DateTime.Parse(CryptHelper.Decrypt(bin.ReadString()));
            string machcode = CryptHelper.Decrypt(bin.ReadString());
            string reg = CryptHelper.Decrypt(bin.ReadString());
            bin.Close();
            fs.Close();
            // A tier is granted only when the decrypted machine code equals the one computed for
            // this machine; BusinessLicense is tested second, so it wins if both checks pass.
            if (LicenseForm.GetMachineCode("") == machcode)
            {
               if (LicenseForm.CheckRegHead(machcode, reg, "PersonalLicense"))
               {
                  _license = "PersonalLicense";
               }
               if (LicenseForm.CheckRegHead(machcode, reg, "BusinessLicense"))
               {
                  _license = "BusinessLicense";
               }
            }
            else
            {
               // Trial case. For example, if LicenseStart is day 0, then from just after day 30
               // the sum lies before now, so the expiry message and LicenseForm appear; choosing
               // Cancel in that dialog closes the main form.
               DateTime dateTime1 = Properties.Settings.Default.LicenseStart;
               DateTime dateTime2 = dateTime1.AddDays(30);
               if (DateTime.Compare(dateTime2, DateTime.Now) < 0)
               {
                  MessageBox.Show(rm.GetString("ExpireDateWrong"));
                  LicenseForm ls = new LicenseForm();
                  if (DialogResult.Cancel == ls.ShowDialog(this))
                     this.Close();
               }
            }
         }
         // The caption shows the tier in effect after the checks above.
         SetCaption();
      }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns the timers, the tray icon and the tooltip, because each was
				// created with it in InitializeComponent.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
         this.timerCheckProcesses = new System.Windows.Forms.Timer(this.components);
         this.timerHideStartup = new System.Windows.Forms.Timer(this.components);
         this.toolStrip1 = new System.Windows.Forms.ToolStrip();
         this.tbNotify = new System.Windows.Forms.ToolStripButton();
         this.tbHide = new System.Windows.Forms.ToolStripButton();
         this.tbExit = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
         this.menuLangCN = new System.Windows.Forms.ToolStripMenuItem();
         this.menuLanB5 = new System.Windows.Forms.ToolStripMenuItem();
         this.menuLangEn = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this.tbHelp = new System.Windows.Forms.ToolStripButton();
         this.tbAbout = new System.Windows.Forms.ToolStripButton();
         this.tab = new System.Windows.Forms.TabControl();
         this.tpRecord = new System.Windows.Forms.TabPage();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.lvLog = new System.Windows.Forms.ListView();
         this.time = new System.Windows.Forms.ColumnHeader();
         this.log = new System.Windows.Forms.ColumnHeader();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.lvWatches = new System.Windows.Forms.ListView();
         this.name = new System.Windows.Forms.ColumnHeader();
         this.type = new System.Windows.Forms.ColumnHeader();
         this.status = new System.Windows.Forms.ColumnHeader();
         this.tpProcess = new System.Windows.Forms.TabPage();
         this.groupBox4 = new System.Windows.Forms.GroupBox();
         this.label19 = new System.Windows.Forms.Label();
         this.comboRestartTime = new System.Windows.Forms.ComboBox();
         this.label18 = new System.Windows.Forms.Label();
         this.comboRestartDays = new System.Windows.Forms.ComboBox();
         this.label17 = new System.Windows.Forms.Label();
         this.label7 = new System.Windows.Forms.Label();
         this.button1 = new System.Windows.Forms.Button();
         this.btnAdd = new System.Windows.Forms.Button();
         this.btn_Del = new System.Windows.Forms.Button();
         this.textRDelay = new System.Windows.Forms.TextBox();
         this.label8 = new System.Windows.Forms.Label();
         this.textPath = new System.Windows.Forms.TextBox();
         this.label3 = new System.Windows.Forms.Label();
         this.btnPath = new System.Windows.Forms.Button();
         this.btnOk = new System.Windows.Forms.Button();
         this.comboAction = new System.Windows.Forms.ComboBox();
         this.comboCount = new System.Windows.Forms.ComboBox();
         this.label4 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.textSDelay = new System.Windows.Forms.TextBox();
         this.label1 = new System.Windows.Forms.Label();
         this.tex = new System.Windows.Forms.Label();
         this.comboType = new System.Windows.Forms.ComboBox();
         this.textName = new System.Windows.Forms.TextBox();
         this.label5 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.groupBox3 = new System.Windows.Forms.GroupBox();
         this.lvWatchList = new System.Windows.Forms.ListView();
         this.colname = new System.Windows.Forms.ColumnHeader();
         this.coltype = new System.Windows.Forms.ColumnHeader();
         this.colpath = new System.Windows.Forms.ColumnHeader();
         this.colstart = new System.Windows.Forms.ColumnHeader();
         this.coldelay = new System.Windows.Forms.ColumnHeader();
         this.colAction = new System.Windows.Forms.ColumnHeader();
         this.colRestart = new System.Windows.Forms.ColumnHeader();
         this.tabSet = new System.Windows.Forms.TabPage();
         this.groupBox5 = new System.Windows.Forms.GroupBox();
         this.button2 = new System.Windows.Forms.Button();
         this.label9 = new System.Windows.Forms.Label();
         this.comboRebootHour = new System.Windows.Forms.ComboBox();
         this.label20 = new System.Windows.Forms.Label();
         this.comboRebootDays = new System.Windows.Forms.ComboBox();
         this.label21 = new System.Windows.Forms.Label();
         this.label16 = new System.Windows.Forms.Label();
         this.btnReset = new System.Windows.Forms.Button();
         this.label15 = new System.Windows.Forms.Label();
         this.btnSave = new System.Windows.Forms.Button();
         this.label14 = new System.Windows.Forms.Label();
         this.comboUpdateCheck = new System.Windows.Forms.ComboBox();
         this.label13 = new System.Windows.Forms.Label();
         this.label12 = new System.Windows.Forms.Label();
         this.comboConfigSetFile = new System.Windows.Forms.ComboBox();
         this.label11 = new System.Windows.Forms.Label();
         this.label10 = new System.Windows.Forms.Label();
         this.rbStartWindow = new System.Windows.Forms.RadioButton();
         this.rbStartHide = new System.Windows.Forms.RadioButton();
         this.rbStartToast = new System.Windows.Forms.RadioButton();
         this.comboLogLength = new System.Windows.Forms.ComboBox();
         this.checkStartWithWindows = new System.Windows.Forms.CheckBox();
         this.tabHelp = new System.Windows.Forms.TabPage();
         this.richTextBox1 = new System.Windows.Forms.RichTextBox();
         this.statusStrip1 = new System.Windows.Forms.StatusStrip();
         this.tslTime = new System.Windows.Forms.ToolStripStatusLabel();
         this.tslNow = new System.Windows.Forms.ToolStripStatusLabel();
         this.tslTotalTime = new System.Windows.Forms.ToolStripStatusLabel();
         this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
         this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
         this.timer1 = new System.Windows.Forms.Timer(this.components);
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.uiCultureChanger1 = new Troschuetz.UICultureChanger();
         this.toolStrip1.SuspendLayout();
         this.tab.SuspendLayout();
         this.tpRecord.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.tpProcess.SuspendLayout();
         this.groupBox4.SuspendLayout();
         this.groupBox3.SuspendLayout();
         this.tabSet.SuspendLayout();
         this.groupBox5.SuspendLayout();
         this.tabHelp.SuspendLayout();
         this.statusStrip1.SuspendLayout();
         this.SuspendLayout();
         // 
         // timerCheckProcesses
         // 
         this.timerCheckProcesses.Interval = 10000;
         this.timerCheckProcesses.Tick += new System.EventHandler(this.timerCheckProcesses_Tick);
         // 
         // timerHideStartup
         // 
         this.timerHideStartup.Enabled = true;
         this.timerHideStartup.Interval = 1;
         this.timerHideStartup.Tick += new System.EventHandler(this.timerHideStartup_Tick);
         // 
         // toolStrip1
         // 
         this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbNotify,
            this.tbHide,
            this.tbExit,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.toolStripSeparator2,
            this.tbHelp,
            this.tbAbout});
         resources.ApplyResources(this.toolStrip1, "toolStrip1");
         this.toolStrip1.Name = "toolStrip1";
         // 
         // tbNotify
         // 
         resources.ApplyResources(this.tbNotify, "tbNotify");
         this.tbNotify.Name = "tbNotify";
         this.tbNotify.Click += new System.EventHandler(this.tbNotify_Click);
         // 
         // tbHide
         // 
         resources.ApplyResources(this.tbHide, "tbHide");
         this.tbHide.Name = "tbHide";
         this.tbHide.Click += new System.EventHandler(this.tbHide_Click);
         // 
         // tbExit
         // 
         resources.ApplyResources(this.tbExit, "tbExit");
         this.tbExit.Name = "tbExit";
         this.tbExit.Click += new System.EventHandler(this.menuItemExit_Click);
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
         // 
         // toolStripDropDownButton1
         // 
         this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLangCN,
            this.menuLanB5,
            this.menuLangEn});
         resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
         this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
         this.toolStripDropDownButton1.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpening);
         // 
         // menuLangCN
         // 
         this.menuLangCN.Name = "menuLangCN";
         resources.ApplyResources(this.menuLangCN, "menuLangCN");
         this.menuLangCN.Click += new System.EventHandler(this.menuLangCN_Click);
         // 
         // menuLanB5
         // 
         this.menuLanB5.Name = "menuLanB5";
         resources.ApplyResources(this.menuLanB5, "menuLanB5");
         this.menuLanB5.Click += new System.EventHandler(this.menuLanB5_Click);
         // 
         // menuLangEn
         // 
         this.menuLangEn.Name = "menuLangEn";
         resources.ApplyResources(this.menuLangEn, "menuLangEn");
         this.menuLangEn.Click += new System.EventHandler(this.menuLangEn_Click);
         // 
         // toolStripSeparator2
         // 
         this.toolStripSeparator2.Name = "toolStripSeparator2";
         resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
         // 
         // tbHelp
         // 
         resources.ApplyResources(this.tbHelp, "tbHelp");
         this.tbHelp.Name = "tbHelp";
         this.tbHelp.Click += new System.EventHandler(this.tbHelp_Click);
         // 
         // tbAbout
         // 
         resources.ApplyResources(this.tbAbout, "tbAbout");
         this.tbAbout.Name = "tbAbout";
         this.tbAbout.Click += new System.EventHandler(this.tbAbout_Click);
         // 
         // tab
         // 
         this.tab.Controls.Add(this.tpRecord);
         this.tab.Controls.Add(this.tpProcess);
         this.tab.Controls.Add(this.tabSet);
         this.tab.Controls.Add(this.tabHelp);
         resources.ApplyResources(this.tab, "tab");
         this.tab.Name = "tab";
         this.tab.SelectedIndex = 0;
         this.tab.SelectedIndexChanged += new System.EventHandler(this.tab_SelectedIndexChanged);
         // 
         // tpRecord
         // 
         this.tpRecord.Controls.Add(this.groupBox2);
         this.tpRecord.Controls.Add(this.groupBox1);
         resources.ApplyResources(this.tpRecord, "tpRecord");
         this.tpRecord.Name = "tpRecord";
         this.tpRecord.UseVisualStyleBackColor = true;
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.lvLog);
         resources.ApplyResources(this.groupBox2, "groupBox2");
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.TabStop = false;
         // 
         // lvLog
         // 
         this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.time,
            this.log});
         resources.ApplyResources(this.lvLog, "lvLog");
         this.lvLog.Name = "lvLog";
         this.lvLog.UseCompatibleStateImageBehavior = false;
         this.lvLog.View = System.Windows.Forms.View.Details;
         // 
         // time
         // 
         resources.ApplyResources(this.time, "time");
         // 
         // log
         // 
         resources.ApplyResources(this.log, "log");
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.lvWatches);
         resources.ApplyResources(this.groupBox1, "groupBox1");
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.TabStop = false;
         // 
         // lvWatches
         // 
         this.lvWatches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.type,
            this.status});
         resources.ApplyResources(this.lvWatches, "lvWatches");
         this.lvWatches.FullRowSelect = true;
         this.lvWatches.MultiSelect = false;
         this.lvWatches.Name = "lvWatches";
         this.lvWatches.UseCompatibleStateImageBehavior = false;
         this.lvWatches.View = System.Windows.Forms.View.Details;
         // 
         // name
         // 
         resources.ApplyResources(this.name, "name");
         // 
         // type
         // 
         resources.ApplyResources(this.type, "type");
         // 
         // status
         // 
         resources.ApplyResources(this.status, "status");
         // 
         // tpProcess
         // 
         this.tpProcess.Controls.Add(this.groupBox4);
         this.tpProcess.Controls.Add(this.groupBox3);
         resources.ApplyResources(this.tpProcess, "tpProcess");
         this.tpProcess.Name = "tpProcess";
         this.tpProcess.UseVisualStyleBackColor = true;
         // 
         // groupBox4
         // 
         this.groupBox4.Controls.Add(this.label19);
         this.groupBox4.Controls.Add(this.comboRestartTime);
         this.groupBox4.Controls.Add(this.label18);
         this.groupBox4.Controls.Add(this.comboRestartDays);
         this.groupBox4.Controls.Add(this.label17);
         this.groupBox4.Controls.Add(this.label7);
         this.groupBox4.Controls.Add(this.button1);
         this.groupBox4.Controls.Add(this.btnAdd);
         this.groupBox4.Controls.Add(this.btn_Del);
         this.groupBox4.Controls.Add(this.textRDelay);
         this.groupBox4.Controls.Add(this.label8);
         this.groupBox4.Controls.Add(this.textPath);
         this.groupBox4.Controls.Add(this.label3);
         this.groupBox4.Controls.Add(this.btnPath);
         this.groupBox4.Controls.Add(this.btnOk);
         this.groupBox4.Controls.Add(this.comboAction);
         this.groupBox4.Controls.Add(this.comboCount);
         this.groupBox4.Controls.Add(this.label4);
         this.groupBox4.Controls.Add(this.label6);
         this.groupBox4.Controls.Add(this.textSDelay);
         this.groupBox4.Controls.Add(this.label1);
         this.groupBox4.Controls.Add(this.tex);
         this.groupBox4.Controls.Add(this.comboType);
         this.groupBox4.Controls.Add(this.textName);
         this.groupBox4.Controls.Add(this.label5);
         this.groupBox4.Controls.Add(this.label2);
         resources.ApplyResources(this.groupBox4, "groupBox4");
         this.groupBox4.Name = "groupBox4";
         this.groupBox4.TabStop = false;
         // 
         // label19
         // 
         resources.ApplyResources(this.label19, "label19");
         this.label19.Name = "label19";
         // 
         // comboRestartTime
         // 
         this.comboRestartTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboRestartTime.FormattingEnabled = true;
         this.comboRestartTime.Items.AddRange(new object[] {
            resources.GetString("comboRestartTime.Items"),
            resources.GetString("comboRestartTime.Items1"),
            resources.GetString("comboRestartTime.Items2"),
            resources.GetString("comboRestartTime.Items3"),
            resources.GetString("comboRestartTime.Items4"),
            resources.GetString("comboRestartTime.Items5"),
            resources.GetString("comboRestartTime.Items6"),
            resources.GetString("comboRestartTime.Items7"),
            resources.GetString("comboRestartTime.Items8"),
            resources.GetString("comboRestartTime.Items9"),
            resources.GetString("comboRestartTime.Items10"),
            resources.GetString("comboRestartTime.Items11"),
            resources.GetString("comboRestartTime.Items12"),
            resources.GetString("comboRestartTime.Items13"),
            resources.GetString("comboRestartTime.Items14"),
            resources.GetString("comboRestartTime.Items15"),
            resources.GetString("comboRestartTime.Items16"),
            resources.GetString("comboRestartTime.Items17"),
            resources.GetString("comboRestartTime.Items18"),
            resources.GetString("comboRestartTime.Items19"),
            resources.GetString("comboRestartTime.Items20"),
            resources.GetString("comboRestartTime.Items21"),
            resources.GetString("comboRestartTime.Items22"),
            resources.GetString("comboRestartTime.Items23")});
         resources.ApplyResources(this.comboRestartTime, "comboRestartTime");
         this.comboRestartTime.Name = "comboRestartTime";
         // 
         // label18
         // 
         resources.ApplyResources(this.label18, "label18");
         this.label18.Name = "label18";
         // 
         // comboRestartDays
         // 
         this.comboRestartDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboRestartDays.FormattingEnabled = true;
         resources.ApplyResources(this.comboRestartDays, "comboRestartDays");
         this.comboRestartDays.Name = "comboRestartDays";
         // 
         // label17
         // 
         resources.ApplyResources(this.label17, "label17");
         this.label17.Name = "label17";
         // 
         // label7
         // 
         this.label7.BackColor = System.Drawing.Color.Cornsilk;
         this.label7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         resources.ApplyResources(this.label7, "label7");
         this.label7.Name = "label7";
         // 
         // button1
         // 
         resources.ApplyResources(this.button1, "button1");
         this.button1.Name = "button1";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.MouseLeave += new System.EventHandler(this.button1_MouseLeave);
         this.button1.MouseEnter += new System.EventHandler(this.button1_MouseEnter);
         // 
         // btnAdd
         // 
         resources.ApplyResources(this.btnAdd, "btnAdd");
         this.btnAdd.Name = "btnAdd";
         this.btnAdd.UseVisualStyleBackColor = true;
         this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
         // 
         // btn_Del
         // 
         resources.ApplyResources(this.btn_Del, "btn_Del");
         this.btn_Del.Name = "btn_Del";
         this.btn_Del.UseVisualStyleBackColor = true;
         this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
         // 
         // textRDelay
         // 
         resources.ApplyResources(this.textRDelay, "textRDelay");
         this.textRDelay.Name = "textRDelay";
         // 
         // label8
         // 
         this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label8, "label8");
         this.label8.Name = "label8";
         // 
         // textPath
         // 
         resources.ApplyResources(this.textPath, "textPath");
         this.textPath.Name = "textPath";
         // 
         // label3
         // 
         this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label3, "label3");
         this.label3.Name = "label3";
         // 
         // btnPath
         // 
         resources.ApplyResources(this.btnPath, "btnPath");
         this.btnPath.Name = "btnPath";
         this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
         // 
         // btnOk
         // 
         resources.ApplyResources(this.btnOk, "btnOk");
         this.btnOk.Name = "btnOk";
         this.btnOk.UseVisualStyleBackColor = true;
         this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
         // 
         // comboAction
         // 
         this.comboAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboAction.FormattingEnabled = true;
         this.comboAction.Items.AddRange(new object[] {
            resources.GetString("comboAction.Items"),
            resources.GetString("comboAction.Items1")});
         resources.ApplyResources(this.comboAction, "comboAction");
         this.comboAction.Name = "comboAction";
         // 
         // comboCount
         // 
         this.comboCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboCount.FormattingEnabled = true;
         this.comboCount.Items.AddRange(new object[] {
            resources.GetString("comboCount.Items"),
            resources.GetString("comboCount.Items1"),
            resources.GetString("comboCount.Items2"),
            resources.GetString("comboCount.Items3"),
            resources.GetString("comboCount.Items4"),
            resources.GetString("comboCount.Items5"),
            resources.GetString("comboCount.Items6"),
            resources.GetString("comboCount.Items7"),
            resources.GetString("comboCount.Items8"),
            resources.GetString("comboCount.Items9")});
         resources.ApplyResources(this.comboCount, "comboCount");
         this.comboCount.Name = "comboCount";
         // 
         // label4
         // 
         this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label4, "label4");
         this.label4.Name = "label4";
         // 
         // label6
         // 
         this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label6, "label6");
         this.label6.Name = "label6";
         // 
         // textSDelay
         // 
         resources.ApplyResources(this.textSDelay, "textSDelay");
         this.textSDelay.Name = "textSDelay";
         // 
         // label1
         // 
         this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // tex
         // 
         this.tex.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.tex, "tex");
         this.tex.Name = "tex";
         // 
         // comboType
         // 
         this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboType.FormattingEnabled = true;
         this.comboType.Items.AddRange(new object[] {
            resources.GetString("comboType.Items"),
            resources.GetString("comboType.Items1")});
         resources.ApplyResources(this.comboType, "comboType");
         this.comboType.Name = "comboType";
         this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
         // 
         // textName
         // 
         resources.ApplyResources(this.textName, "textName");
         this.textName.Name = "textName";
         this.toolTip1.SetToolTip(this.textName, resources.GetString("textName.ToolTip"));
         // 
         // label5
         // 
         this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label5, "label5");
         this.label5.Name = "label5";
         // 
         // label2
         // 
         this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         // 
         // groupBox3
         // 
         this.groupBox3.Controls.Add(this.lvWatchList);
         resources.ApplyResources(this.groupBox3, "groupBox3");
         this.groupBox3.Name = "groupBox3";
         this.groupBox3.TabStop = false;
         // 
         // lvWatchList
         // 
         this.lvWatchList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colname,
            this.coltype,
            this.colpath,
            this.colstart,
            this.coldelay,
            this.colAction,
            this.colRestart});
         resources.ApplyResources(this.lvWatchList, "lvWatchList");
         this.lvWatchList.FullRowSelect = true;
         this.lvWatchList.HideSelection = false;
         this.lvWatchList.MultiSelect = false;
         this.lvWatchList.Name = "lvWatchList";
         this.lvWatchList.UseCompatibleStateImageBehavior = false;
         this.lvWatchList.View = System.Windows.Forms.View.Details;
         this.lvWatchList.SelectedIndexChanged += new System.EventHandler(this.lvWatchList_SelectedIndexChanged);
         // 
         // colname
         // 
         resources.ApplyResources(this.colname, "colname");
         // 
         // coltype
         // 
         resources.ApplyResources(this.coltype, "coltype");
         // 
         // colpath
         // 
         resources.ApplyResources(this.colpath, "colpath");
         // 
         // colstart
         // 
         resources.ApplyResources(this.colstart, "colstart");
         // 
         // coldelay
         // 
         resources.ApplyResources(this.coldelay, "coldelay");
         // 
         // colAction
         // 
         resources.ApplyResources(this.colAction, "colAction");
         // 
         // colRestart
         // 
         resources.ApplyResources(this.colRestart, "colRestart");
         // 
         // tabSet
         // 
         this.tabSet.Controls.Add(this.groupBox5);
         resources.ApplyResources(this.tabSet, "tabSet");
         this.tabSet.Name = "tabSet";
         this.tabSet.UseVisualStyleBackColor = true;
         // 
         // groupBox5
         // 
         this.groupBox5.Controls.Add(this.button2);
         this.groupBox5.Controls.Add(this.label9);
         this.groupBox5.Controls.Add(this.comboRebootHour);
         this.groupBox5.Controls.Add(this.label20);
         this.groupBox5.Controls.Add(this.comboRebootDays);
         this.groupBox5.Controls.Add(this.label21);
         this.groupBox5.Controls.Add(this.label16);
         this.groupBox5.Controls.Add(this.btnReset);
         this.groupBox5.Controls.Add(this.label15);
         this.groupBox5.Controls.Add(this.btnSave);
         this.groupBox5.Controls.Add(this.label14);
         this.groupBox5.Controls.Add(this.comboUpdateCheck);
         this.groupBox5.Controls.Add(this.label13);
         this.groupBox5.Controls.Add(this.label12);
         this.groupBox5.Controls.Add(this.comboConfigSetFile);
         this.groupBox5.Controls.Add(this.label11);
         this.groupBox5.Controls.Add(this.label10);
         this.groupBox5.Controls.Add(this.rbStartWindow);
         this.groupBox5.Controls.Add(this.rbStartHide);
         this.groupBox5.Controls.Add(this.rbStartToast);
         this.groupBox5.Controls.Add(this.comboLogLength);
         this.groupBox5.Controls.Add(this.checkStartWithWindows);
         resources.ApplyResources(this.groupBox5, "groupBox5");
         this.groupBox5.Name = "groupBox5";
         this.groupBox5.TabStop = false;
         // 
         // button2
         // 
         resources.ApplyResources(this.button2, "button2");
         this.button2.Name = "button2";
         this.button2.UseVisualStyleBackColor = true;
         this.button2.Click += new System.EventHandler(this.button2_Click);
         // 
         // label9
         // 
         resources.ApplyResources(this.label9, "label9");
         this.label9.Name = "label9";
         // 
         // comboRebootHour
         // 
         this.comboRebootHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboRebootHour.FormattingEnabled = true;
         this.comboRebootHour.Items.AddRange(new object[] {
            resources.GetString("comboRebootHour.Items"),
            resources.GetString("comboRebootHour.Items1"),
            resources.GetString("comboRebootHour.Items2"),
            resources.GetString("comboRebootHour.Items3"),
            resources.GetString("comboRebootHour.Items4"),
            resources.GetString("comboRebootHour.Items5"),
            resources.GetString("comboRebootHour.Items6"),
            resources.GetString("comboRebootHour.Items7"),
            resources.GetString("comboRebootHour.Items8"),
            resources.GetString("comboRebootHour.Items9"),
            resources.GetString("comboRebootHour.Items10"),
            resources.GetString("comboRebootHour.Items11"),
            resources.GetString("comboRebootHour.Items12"),
            resources.GetString("comboRebootHour.Items13"),
            resources.GetString("comboRebootHour.Items14"),
            resources.GetString("comboRebootHour.Items15"),
            resources.GetString("comboRebootHour.Items16"),
            resources.GetString("comboRebootHour.Items17"),
            resources.GetString("comboRebootHour.Items18"),
            resources.GetString("comboRebootHour.Items19"),
            resources.GetString("comboRebootHour.Items20"),
            resources.GetString("comboRebootHour.Items21"),
            resources.GetString("comboRebootHour.Items22"),
            resources.GetString("comboRebootHour.Items23")});
         resources.ApplyResources(this.comboRebootHour, "comboRebootHour");
         this.comboRebootHour.Name = "comboRebootHour";
         // 
         // label20
         // 
         resources.ApplyResources(this.label20, "label20");
         this.label20.Name = "label20";
         // 
         // comboRebootDays
         // 
         this.comboRebootDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboRebootDays.FormattingEnabled = true;
         resources.ApplyResources(this.comboRebootDays, "comboRebootDays");
         this.comboRebootDays.Name = "comboRebootDays";
         // 
         // label21
         // 
         resources.ApplyResources(this.label21, "label21");
         this.label21.Name = "label21";
         // 
         // label16
         // 
         this.label16.BackColor = System.Drawing.SystemColors.AppWorkspace;
         resources.ApplyResources(this.label16, "label16");
         this.label16.Name = "label16";
         // 
         // btnReset
         // 
         resources.ApplyResources(this.btnReset, "btnReset");
         this.btnReset.Name = "btnReset";
         this.toolTip1.SetToolTip(this.btnReset, resources.GetString("btnReset.ToolTip"));
         this.btnReset.UseVisualStyleBackColor = true;
         this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
         // 
         // label15
         // 
         resources.ApplyResources(this.label15, "label15");
         this.label15.ForeColor = System.Drawing.Color.ForestGreen;
         this.label15.Name = "label15";
         // 
         // btnSave
         // 
         resources.ApplyResources(this.btnSave, "btnSave");
         this.btnSave.Name = "btnSave";
         this.btnSave.UseVisualStyleBackColor = true;
         this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
         // 
         // label14
         // 
         resources.ApplyResources(this.label14, "label14");
         this.label14.Name = "label14";
         // 
         // comboUpdateCheck
         // 
         this.comboUpdateCheck.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboUpdateCheck.FormattingEnabled = true;
         resources.ApplyResources(this.comboUpdateCheck, "comboUpdateCheck");
         this.comboUpdateCheck.Name = "comboUpdateCheck";
         // 
         // label13
         // 
         resources.ApplyResources(this.label13, "label13");
         this.label13.Name = "label13";
         // 
         // label12
         // 
         resources.ApplyResources(this.label12, "label12");
         this.label12.Name = "label12";
         // 
         // comboConfigSetFile
         // 
         this.comboConfigSetFile.FormattingEnabled = true;
         this.comboConfigSetFile.Items.AddRange(new object[] {
            resources.GetString("comboConfigSetFile.Items")});
         resources.ApplyResources(this.comboConfigSetFile, "comboConfigSetFile");
         this.comboConfigSetFile.Name = "comboConfigSetFile";
         this.toolTip1.SetToolTip(this.comboConfigSetFile, resources.GetString("comboConfigSetFile.ToolTip"));
         // 
         // label11
         // 
         this.label11.BackColor = System.Drawing.SystemColors.AppWorkspace;
         resources.ApplyResources(this.label11, "label11");
         this.label11.Name = "label11";
         // 
         // label10
         // 
         this.label10.BackColor = System.Drawing.SystemColors.AppWorkspace;
         resources.ApplyResources(this.label10, "label10");
         this.label10.Name = "label10";
         // 
         // rbStartWindow
         // 
         resources.ApplyResources(this.rbStartWindow, "rbStartWindow");
         this.rbStartWindow.Name = "rbStartWindow";
         this.rbStartWindow.UseVisualStyleBackColor = true;
         // 
         // rbStartHide
         // 
         resources.ApplyResources(this.rbStartHide, "rbStartHide");
         this.rbStartHide.Name = "rbStartHide";
         this.rbStartHide.UseVisualStyleBackColor = true;
         // 
         // rbStartToast
         // 
         resources.ApplyResources(this.rbStartToast, "rbStartToast");
         this.rbStartToast.Checked = true;
         this.rbStartToast.Name = "rbStartToast";
         this.rbStartToast.TabStop = true;
         this.rbStartToast.UseVisualStyleBackColor = true;
         // 
         // comboLogLength
         // 
         this.comboLogLength.FormattingEnabled = true;
         resources.ApplyResources(this.comboLogLength, "comboLogLength");
         this.comboLogLength.Name = "comboLogLength";
         // 
         // checkStartWithWindows
         // 
         resources.ApplyResources(this.checkStartWithWindows, "checkStartWithWindows");
         this.checkStartWithWindows.Name = "checkStartWithWindows";
         this.checkStartWithWindows.UseVisualStyleBackColor = true;
         // 
         // tabHelp
         // 
         this.tabHelp.Controls.Add(this.richTextBox1);
         resources.ApplyResources(this.tabHelp, "tabHelp");
         this.tabHelp.Name = "tabHelp";
         this.tabHelp.UseVisualStyleBackColor = true;
         // 
         // richTextBox1
         // 
         this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
         this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         resources.ApplyResources(this.richTextBox1, "richTextBox1");
         this.richTextBox1.Name = "richTextBox1";
         this.richTextBox1.ReadOnly = true;
         // 
         // statusStrip1
         // 
         this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslTime,
            this.tslNow,
            this.tslTotalTime});
         resources.ApplyResources(this.statusStrip1, "statusStrip1");
         this.statusStrip1.Name = "statusStrip1";
         // 
         // tslTime
         // 
         this.tslTime.Name = "tslTime";
         resources.ApplyResources(this.tslTime, "tslTime");
         // 
         // tslNow
         // 
         this.tslNow.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
         this.tslNow.Name = "tslNow";
         this.tslNow.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
         resources.ApplyResources(this.tslNow, "tslNow");
         // 
         // tslTotalTime
         // 
         this.tslTotalTime.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
         this.tslTotalTime.Name = "tslTotalTime";
         this.tslTotalTime.Padding = new System.Windows.Forms.Padding(50, 0, 10, 0);
         resources.ApplyResources(this.tslTotalTime, "tslTotalTime");
         // 
         // notifyIcon1
         // 
         resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
         this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
         // 
         // openFileDialog
         // 
         this.openFileDialog.FileName = "openFileDialog1";
         // 
         // timer1
         // 
         this.timer1.Enabled = true;
         this.timer1.Interval = 1000;
         this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
         // 
         // uiCultureChanger1
         // 
         this.uiCultureChanger1.ApplyHelp = true;
         this.uiCultureChanger1.ApplyLocation = true;
         this.uiCultureChanger1.ApplyRightToLeft = true;
         this.uiCultureChanger1.ApplyRightToLeftLayout = true;
         this.uiCultureChanger1.ApplySize = true;
         this.uiCultureChanger1.ApplyToolTip = true;
         this.uiCultureChanger1.AddForm(this);
         // 
         // Form1
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ControlBox = false;
         this.Controls.Add(this.statusStrip1);
         this.Controls.Add(this.tab);
         this.Controls.Add(this.toolStrip1);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "Form1";
         this.Load += new System.EventHandler(this.Form1_Load);
         this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
         this.toolStrip1.ResumeLayout(false);
         this.toolStrip1.PerformLayout();
         this.tab.ResumeLayout(false);
         this.tpRecord.ResumeLayout(false);
         this.groupBox2.ResumeLayout(false);
         this.groupBox1.ResumeLayout(false);
         this.tpProcess.ResumeLayout(false);
         this.groupBox4.ResumeLayout(false);
         this.groupBox4.PerformLayout();
         this.groupBox3.ResumeLayout(false);
         this.tabSet.ResumeLayout(false);
         this.groupBox5.ResumeLayout(false);
         this.groupBox5.PerformLayout();
         this.tabHelp.ResumeLayout(false);
         this.statusStrip1.ResumeLayout(false);
         this.statusStrip1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

		}


		#endregion


		/// <summary>
		/// The order matters: the watch list is loaded, the culture is applied before the controls
		/// are filled, and the license and update checks run last, once the form is populated.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// A failed load is logged and shown in the on-screen log, and startup continues with
			// whatever list _settings holds.
			if (!_settings.Load(configFile))
			{
				Logger.LogError(_settings.LastErrorLocation, _settings.LastException);
            PopulateLog(lvLog,_settings.LastException.ToString());  
			}
         try
         {
            // The language is saved from the current UI culture in Form1_Closing. When it is
            // unset, only English and traditional Chinese system cultures are mapped, and any
            // other keeps the designer default. The empty catch ignores culture names that
            // CultureInfo rejects.
            if (null != Properties.Settings.Default.Language)
            {
               uiCultureChanger1.ApplyCulture(new CultureInfo(Properties.Settings.Default.Language));
            }
            else
            {
               if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en"))
               {
                  uiCultureChanger1.ApplyCulture(new CultureInfo("en"));
               }
               else if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh-CHT") || Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh-HK") || Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh-TW"))
               {
                  uiCultureChanger1.ApplyCulture(new CultureInfo("zh-CHT"));
               }
            }
         }
         catch { }

         // Runs after the culture change so the combo texts built from rm come out in the chosen
         // language.
         InitSettings();

			// Process checking is switched on here only when the loaded list has at least one
			// entry.
			if (_settings.WatchedApplications.Count > 0)
			{
				timerCheckProcesses.Enabled = true;
				RePopulateWatchs();
			}
         // The Help tab is kept out of the tab strip until tbHelp_Click adds it.
         tab.TabPages.Remove(tabHelp);
			Logger.LogInfo(rm.GetString("StartWatchDog"));
         PopulateLog(lvLog, rm.GetString("StartWatchDog")); 	
         Logger.LogInfo(string.Format(rm.GetString("GuideProcessTotal"), _settings.WatchedApplications.Count));
         PopulateLog(lvLog, string.Format(rm.GetString("GuideProcessTotal"), _settings.WatchedApplications.Count)); 	
         // CheckForLicense may close the form, for example when the trial has expired and the
         // license dialog is cancelled.
         CheckForLicense();
         CheckForUpdate();
		}

      public void SetCaption()
      {
         // ResourceManager.GetString returns null for an unknown key, and concatenation treats
         // null as empty, so an unknown key leaves only the separator.
         this.Text = rm.GetString(_title) + " - " + rm.GetString(_license);
      }
      /// <summary>
      /// Reboots the machine once the interval in RebootDays has passed and the clock is in
      /// RebootHour. timerCheckProcesses_Tick calls it on every full pass.
      /// </summary>
      public void CheckReboot()
      {
         // btnSave stores -1 for Never, and any value of 0 or less also disables the reboot.
         if (Properties.Settings.Default.RebootDays > 0)
         {
            // The first call only records a baseline; nothing reboots until RebootDays have passed
            // after it.
            if (Properties.Settings.Default.LastRebootTime == DateTime.MinValue)
            {
               Properties.Settings.Default.LastRebootTime = DateTime.Now;
               Properties.Settings.Default.Save();
            }
            else
            {
               // Example: with RebootDays 7, a last reboot on day 0 at 03:10 and RebootHour 3, the
               // reboot fires during hour 3 of day 7 after 03:10. If the due time falls at 14:00,
               // it waits for the next 03:00 to 03:59 window.
               DateTime dateTime = Properties.Settings.Default.LastRebootTime;
               dateTime = dateTime.AddDays(Properties.Settings.Default.RebootDays);
               if (DateTime.Compare(dateTime, DateTime.Now) < 0)
               {
                  if (DateTime.Now.Hour == Properties.Settings.Default.RebootHour)
                  {
                     // The new time is saved before rebooting, so later passes within the same
                     // hour and the next boot do not fire again.
                     Properties.Settings.Default.LastRebootTime = DateTime.Now;
                     Properties.Settings.Default.Save();
                     Logger.LogInfo(string.Format("System is forced to restart at {0} ", DateTime.Now));
                     PopulateLog(lvLog, string.Format(rm.GetString("ForceReboot"), DateTime.Now)); 	
                     RebootComputer();
                  }
               }
            }
         }
      }
      /// <summary>
      /// The UpdateCheck setting decides how often to check: -1 never, 7 weekly, 30 monthly, and
      /// any other value (0 from btnSave) on every start. LastAutoUpdateCheck is written in
      /// OnApplicationUpdateAvailable.
      /// </summary>
      public void CheckForUpdate()
      {
         if (Properties.Settings.Default.UpdateCheck == -1)
            return;
         if (Properties.Settings.Default.UpdateCheck == 7)
         {
            DateTime dateTime = Properties.Settings.Default.LastAutoUpdateCheck;
            dateTime = dateTime.AddDays(7);
            // Returns while the last check plus 7 days still lies in the future; with the default
            // MinValue the sum is long past, so the first check always runs.
            if (DateTime.Compare(dateTime, DateTime.Now) > 0)
               return;
         }
         else if (Properties.Settings.Default.UpdateCheck == 30)
         {
            DateTime dateTime = Properties.Settings.Default.LastAutoUpdateCheck;
            dateTime = dateTime.AddDays(30);
            if (DateTime.Compare(dateTime, DateTime.Now) > 0)
               return;
         }

         // Begin checking for an updated version of this application.
         try
         {
            // Errors thrown while starting the check are logged only and do not reach the user.
            UpdateManager.BeginCheckForUpdates(null, rm.GetString("CheckForUpdate"));
         }
         catch (Exception ex)
         {
            Logger.LogError(ex.ToString());
         }
      }

      /// <summary>
      /// Handles the result of the update check. A newer version that is required makes the form
      /// close; an optional one opens the download link if the user agrees.
      /// </summary>
      private void OnApplicationUpdateAvailable(object sender, UpdateAvailableEventArgs e)
      {
         bool newVersionAvail = e.NewVersionAvailable;
         bool currVersionUsable = e.CurrentVersionCanUse;
         // When the current version is no longer usable, the dialog offers only OK, and the form
         // closes in both branches after trying to open the download link.
         if (newVersionAvail)
         {
            // New updates are available.
            if (!currVersionUsable)
            {
               // The CURRENT version is so old as to no longer be usable at all.  A newer version MUST be downloaded and installed.
               if (DialogResult.OK == MessageBox.Show(rm.GetString("DialogYouMustUpdateToNewVersion"), rm.GetString("UpdateCheck"), MessageBoxButtons.OK, MessageBoxIcon.Question))
               {
                  try
                  {
                     // Process.Start with a URL hands it to the shell, which opens the default
                     // browser; failures are logged.
                     System.Diagnostics.Process.Start(e.DownloadUrl);
                  }
                  catch (Exception ex)
                  {
                     Logger.LogError(ex.ToString());
                  }
                  this.Close();
               }
               else
               {
                  this.Close();
               }
            }
            else
            {
               // The CURRENT version of this application is still usable.  Ask the user if they want to download the newest version.
               if (DialogResult.Yes == MessageBox.Show(rm.GetString("DialogQuestionNewAppVersionAvailable"), rm.GetString("UpdateCheck"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
               {
                  try
                  {
                     System.Diagnostics.Process.Start(e.DownloadUrl);
                  }
                  catch (Exception ex)
                  {
                     Logger.LogError(ex.ToString());
                  }
               }
            }
         }
         // Stamped on every callback, including when no update exists, so the weekly or monthly
         // interval counts from the last completed check.
         Properties.Settings.Default.LastAutoUpdateCheck = DateTime.Now;
         Properties.Settings.Default.Save();
      }

		/// <summary>
		/// Both list views are rebuilt from the same dictionary, and each row's Tag is the Watched
		/// object itself, which later handlers cast back.
		/// </summary>
		private void RePopulateWatchs()
		{
			PopulateWatches(lvWatches,_settings.WatchedApplications);
         PopulateWatchesSet(lvWatchList,_settings.WatchedApplications);
		}

		/// <summary>
		/// The designer sets a 10 s interval, and a full pass runs when the counter reaches 6, then
		/// resets to 0. Six idle ticks therefore separate passes, so one runs about every 70 s. The
		/// first tick runs a pass at once because the counter starts at 100.
		/// </summary>
		private void timerCheckProcesses_Tick(object sender, System.EventArgs e)
		{
			if (_timerCount >= 6)
			{
				CheckReboot();
				_timerCount = 0;
				foreach (Watched wn in _settings.WatchedApplications.Values)
				{
					// IsStarted false means the watchdog has not yet seen this program running. If
					// it is already running, it is only marked started. Otherwise it is started
					// once the startup delay since _dtWatchStart has passed, for example on the
					// first pass after 5 minutes when StartUpDelayMinutes is 5. A failed start
					// leaves it unmarked, and it is retried on the next pass.
					if (!wn.IsStarted)
					{
						if (!wn.WDog.IsExeRunning())
						{
							if ((DateTime.Now - _dtWatchStart).TotalMinutes >= wn.StartUpDelayMinutes)
							{
                        PopulateLog(lvLog, wn.ApplicationName +" "+ rm.GetString("Starting"));
								if (wn.WDog.StartApplication())
								{
									wn.IsStarted = true;
									Logger.LogInfo("started " + wn.ApplicationName);
									PopulateLog(lvLog, wn.ApplicationName + " " + rm.GetString("StartedSucess")); 	
								}
							}
						}
                  else{
                     wn.IsStarted = true;
                     PopulateLog(lvLog,  wn.ApplicationName +" "+ rm.GetString("IsRunning")); 	
                  }
					}
					else
					{
						// A started program that has stopped is restarted only after
						// MinutesSinceRunning exceeds RestartDelayMinutes, so a brief gap does not
						// cause a restart on every pass.
						if (!wn.WDog.IsExeRunning())
						{
							Logger.LogInfo(wn.ApplicationName + " not running");
                     PopulateLog(lvLog, wn.ApplicationName + " " + rm.GetString("NotRunning"));									
							if (wn.WDog.MinutesSinceRunning() > wn.RestartDelayMinutes)
							{
								if (!wn.WDog.RestartApplication())
                        {
									Logger.LogError(wn.WDog.LastErrorLocation, wn.WDog.LastException);
                           PopulateLog(lvLog, wn.WDog.LastErrorLocation +" "+ wn.WDog.LastException); 	
									// The contingency fires when the attempt count equals
									// AfterRetryCount exactly. For example, with a count of 3 and
									// the RestartComputer action, the third failed restart reboots
									// the machine.
									if (wn.contingency.AfterRetryCount == wn.WDog.CountRestartAttempts)
									{
										// The action is compared with the literal that
										// btnAdd_Click and btnOk_Click store; NoAction does
										// nothing here.
										if (wn.contingency.Action.Equals("RestartComputer"))
										{
											Logger.LogInfo(string.Format("try restarting device after failure to restart {0} after {1} tries",wn.ApplicationName,wn.WDog.CountRestartAttempts));
                                 PopulateLog(lvLog, String.Format(rm.GetString("RestartComputerInfo"),wn.WDog.CountRestartAttempts,wn.ApplicationName)); 
                                 RebootComputer();
										}
									}
								}
                        else
                        {
									Logger.LogInfo("restarted " + wn.ApplicationName);
                           PopulateLog(lvLog, wn.ApplicationName +" "+ rm.GetString("RestartApplication")); 	
								}
							}
						}
						else
						{
                     // Scheduled restart of a running program: RestartDays must be positive (-1 is
                     // Never), LastStarted plus RestartDays must be in the past, and the current
                     // hour must equal RestartHour.
                     if (wn.RestartDays > 0)
                     {
                        DateTime dateTime = wn.WDog.LastStarted;
                        dateTime = dateTime.AddDays(wn.RestartDays);
                        if (DateTime.Compare(dateTime, DateTime.Now) < 0)
                        {
                           if (wn.RestartHour == DateTime.Now.Hour)
                           {
                              if (!wn.WDog.RestartApplication())
                              {
                                 Logger.LogError(wn.WDog.LastErrorLocation, wn.WDog.LastException);
                                 PopulateLog(lvLog, wn.WDog.LastErrorLocation + " " + wn.WDog.LastException); 	
                              }
                              else
                              {
                                 Logger.LogInfo("force restarted " + wn.ApplicationName);
                                 PopulateLog(lvLog, wn.ApplicationName +" "+ rm.GetString("ForceRestartApplication")); 	
                              }
                           }
                        }
                     }
						}
					}
				}
				// The status list is redrawn after every full pass; between passes it does not
				// change.
				PopulateWatches(lvWatches,_settings.WatchedApplications);
			}
			else
				_timerCount++;
		}

		private void UpdateStatus()
		{
		}


		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Logger.LogInfo("User exited from menu");
			this.Close();
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Logger.LogInfo("Closing");
         // Saves the culture name that Form1_Load reapplies at the next start.
         Properties.Settings.Default.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
         Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Also called directly by the tray icon's double-click, so Show brings a hidden window
		/// back.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);
			this.Show();
			UpdateStatus();
		}

      /// <summary>
      /// Enabled in the designer with a 1 ms interval, so it fires once right after the message
      /// loop starts; it disables itself first so it never fires again. Start style 1 hides the
      /// window but keeps the tray icon, and style 2 also hides the icon, leaving only Ctrl+F1 to
      /// restore it.
      /// </summary>
      private void timerHideStartup_Tick(object sender, System.EventArgs e)
      {
         timerHideStartup.Enabled = false;
         if (Properties.Settings.Default.StartStyle == 1)
         {
            Hide();
         }
         else if (Properties.Settings.Default.StartStyle == 2)
         {
            this.Visible = false;
            notifyIcon1.Visible = false;
         }
      }

      private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
      {
			OnActivated(e);
      }

      private void tbHide_Click(object sender, System.EventArgs e)
      {
         // The tray icon is hidden as well, so only the Ctrl+F1 hotkey can show the window again.
         this.Visible = false;
         notifyIcon1.Visible = false;
      }

		/// <summary>
		/// Clears and rebuilds every row on each call, asking the watchdog whether each program is
		/// running; stopped rows are drawn in red. The type column shows the stored "Application"
		/// or "Service" key translated through rm.
		/// </summary>
		private void PopulateWatches(ListView view , Dictionary<string,Watched> watches)
		{
         if (watches == null)
            return;
         view.Items.Clear();
         foreach (Watched wp in watches.Values)
         {
            bool bRun = wp.WDog.IsExeRunning();
            string str = rm.GetString("Running");
            if (bRun == false)
            {
               str = rm.GetString("NotRunning");
            }
            ListViewItem item = view.Items.Add(new ListViewItem(new string[] { wp.ApplicationName, rm.GetString(wp.WDog.ApplicationType), str }));
            if(bRun == false)
               item.ForeColor = Color.Red;
            item.Tag = wp;
         }
		}

      /// <summary>
      /// Row order: name, type, path, startup delay, restart delay, then a contingency text built
      /// from the Retry key, the retry count, the DoAction key and the translated action.
      /// </summary>
      private void PopulateWatchesSet(ListView view, Dictionary<string, Watched> watches)
      {
         if (watches == null)
            return;
         view.Items.Clear();
         foreach (Watched wp in watches.Values)
         {
            ListViewItem item = view.Items.Add(new ListViewItem(new string[] { wp.ApplicationName, rm.GetString(wp.WDog.ApplicationType), wp.WDog.ApplicationPath, wp.StartUpDelayMinutes.ToString(), wp.RestartDelayMinutes.ToString(), rm.GetString("Retry") + wp.contingency.AfterRetryCount.ToString() + rm.GetString("DoAction") + rm.GetString(wp.contingency.Action) }));
            item.Tag = wp;
         }
      }

      /// <summary>
      /// Adds a row with the current time. When the count exceeds LogLength, the whole list is
      /// cleared rather than trimmed: with LogLength 100, the 101st entry empties the list. A
      /// LogLength of -1 keeps every entry, and a null message is ignored.
      /// </summary>
      private void PopulateLog(ListView view , string str)
	   {
         if (str == null)
            return;
         view.Items.Add(new ListViewItem(new string[] { DateTime.Now.ToString(), str }));
         if (Properties.Settings.Default.LogLength != -1 && view.Items.Count > Properties.Settings.Default.LogLength)
         {
            view.Items.Clear();
         }
      }

      private void btnPath_Click(object sender, System.EventArgs e)
      {
         if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
         {
            textPath.Text = openFileDialog.FileName;
            // The watch name defaults to the chosen file's name without its extension, for example
            // app for app.exe.
            this.textName.Text = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
         }
      }

      /// <summary>
      /// Copies the selected watch into the edit controls. Setting comboType.SelectedIndex raises
      /// comboType_SelectedIndexChanged, which shows or hides the path controls. btnOk and btn_Del
      /// are visible only while a row is selected.
      /// </summary>
      private void lvWatchList_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (this.lvWatchList.SelectedItems.Count > 0)
         {
            Watched wp = (Watched)this.lvWatchList.SelectedItems[0].Tag;
            textName.Text = wp.ApplicationName;
            this.textRDelay.Text = wp.RestartDelayMinutes.ToString();
            this.textSDelay.Text = wp.StartUpDelayMinutes.ToString();
            this.textPath.Text = wp.WDog.ApplicationPath;
            if (wp.WDog.ApplicationType == "Application")
            {
               this.comboType.SelectedIndex = 0;
            }
            else
            {
               comboType.SelectedIndex = 1;
            }
            if (wp.contingency.Action == "NoAction")
            {
               comboAction.SelectedIndex = 0;
            }
            else
            {
               comboAction.SelectedIndex = 1;
            }
            // -1 maps to item 0 (Never); any other day count is selected by matching its text
            // against the items InitSettings added.
            if (wp.RestartDays == -1)
            {
               comboRestartDays.SelectedIndex = 0;
            }
            else
            {
               this.comboRestartDays.Text = wp.RestartDays.ToString();
            }
            comboRestartTime.Text = wp.RestartHour.ToString();
            comboCount.Text = wp.contingency.AfterRetryCount.ToString();
         }
         this.btn_Del.Visible = this.lvWatchList.SelectedItems.Count > 0;
         this.btnOk.Visible = this.lvWatchList.SelectedItems.Count > 0;
      }

      private void timer1_Tick(object sender, EventArgs e)
      {
         // Runs every second (1000 ms in the designer).
         tslNow.Text = rm.GetString("Now") + ":" + DateTime.Now.ToString();
         TimeSpan t = DateTime.Now - _dtWatchStart;
         // Elapsed time since form creation in TimeSpan format; 26 h 3 min 4 s shows as 1.02:03:04
         // followed by fractional seconds.
         tslTotalTime.Text = rm.GetString("Running") + ":" + t.ToString();
      }

      private void ResetEditRegion()
      {
         
      }

      /// <summary>
      /// Rebuilds every settings and editor combo from rm in the current culture, which is why the
      /// language handlers call it after a switch. It also resets the edit fields to the default
      /// delays, type, count and action stored in settings, and it clears the name and path.
      /// </summary>
      private void InitSettings()
      {
         // StartStyle 2 maps to rbStartHide and 1 to rbStartToast, the same mapping btnSave_Click
         // writes back and timerHideStartup_Tick acts on.
         if (Properties.Settings.Default.StartStyle == 2)
            rbStartHide.Checked = true;
         else if (Properties.Settings.Default.StartStyle == 1)
            rbStartToast.Checked = true;
         else
            rbStartWindow.Checked = true;

         checkStartWithWindows.Checked = Properties.Settings.Default.StartWithWindows;

         // Item order is significant: btnSave_Click maps SelectedIndex 0, 1 and 2 to the values 0,
         // 7 and 30.
         comboUpdateCheck.Items.Clear();
         comboUpdateCheck.Items.Add(rm.GetString("ApplicationStart"));
         comboUpdateCheck.Items.Add(rm.GetString("OneWeek"));
         comboUpdateCheck.Items.Add(rm.GetString("OneMonth"));
         comboUpdateCheck.Items.Add(rm.GetString("Never"));
         if (Properties.Settings.Default.UpdateCheck == -1)
         {
            comboUpdateCheck.Text = rm.GetString("Never");
         }
         else if (Properties.Settings.Default.UpdateCheck == 7)
         {
            comboUpdateCheck.Text = rm.GetString("OneWeek");
         }
         else if (Properties.Settings.Default.UpdateCheck == 30)
         {
            comboUpdateCheck.Text = rm.GetString("OneMonth");
         }
         else
         {
            comboUpdateCheck.Text = rm.GetString("ApplicationStart");
         }

         // This combo is editable, so a number other than 100 or 1000 can be typed; btnSave_Click
         // parses whatever text is there.
         comboLogLength.Items.Clear();
         comboLogLength.Items.Add("100");
         comboLogLength.Items.Add("1000");
         comboLogLength.Items.Add(rm.GetString("Never"));
         if (Properties.Settings.Default.LogLength != -1)
         {
            comboLogLength.Text = Properties.Settings.Default.LogLength.ToString();
         }
         else
         {
            comboLogLength.Text = rm.GetString("Never");
         }

         comboConfigSetFile.Items.Clear();
         string[] directorysFiles = new string[0];
         // A missing folder is created and the list stays empty; otherwise only the file names of
         // the *.xml files are listed. The current setting is shown even if that file is not in
         // the folder.
         if (!Directory.Exists(configFilePath)) Directory.CreateDirectory(configFilePath);
         else directorysFiles = Directory.GetFiles(configFilePath, "*.xml");
         if (directorysFiles.Length > 0)
         {
            for (int i = 0; i < directorysFiles.Length; i++)
            {
               string fileName = Path.GetFileName(directorysFiles[i]);
               comboConfigSetFile.Items.Add(fileName);
            }
         }
         comboConfigSetFile.Text = Properties.Settings.Default.ConfigSetFile;

         // Item 0 is Never, and btnSave_Click turns index 0 into -1; the numbers are day counts.
         comboRebootDays.Items.Clear();
         comboRebootDays.Items.Add(rm.GetString("Never"));
         comboRebootDays.Items.Add(1);
         comboRebootDays.Items.Add(2);
         comboRebootDays.Items.Add(3);
         comboRebootDays.Items.Add(7);
         comboRebootDays.Items.Add(15);
         comboRebootDays.Items.Add(30);
         if (Properties.Settings.Default.RebootDays == -1)
         {
            comboRebootDays.Text = rm.GetString("Never");
         }
         else
         {
            comboRebootDays.Text = Properties.Settings.Default.RebootDays.ToString();
         }
         comboRebootHour.Text = Properties.Settings.Default.RebootHour.ToString();
         this.textRDelay.Text = Properties.Settings.Default.RestartDelay.ToString();
         this.textSDelay.Text = Properties.Settings.Default.StartDelay.ToString();
         textName.Text = "";
         textPath.Text = "";
         // Index 0 is Application and 1 is Service; btnAdd_Click and btnOk_Click rely on this
         // order.
         comboType.Items.Clear();
         comboType.Items.Add(rm.GetString("Application"));
         comboType.Items.Add(rm.GetString("Service"));
         if (Properties.Settings.Default.ApplicationType == "Application")
         {
            this.comboType.SelectedIndex = 0;
         }
         else
         {
            this.comboType.SelectedIndex = 1;
         }
         this.comboCount.Text = Properties.Settings.Default.RestartCount.ToString();
         comboAction.Items.Clear();
         comboAction.Items.Add(rm.GetString("NoAction"));
         comboAction.Items.Add(rm.GetString("RestartComputer"));
         if (Properties.Settings.Default.RestartAction == "NoAction")
         {
            comboAction.SelectedIndex = 0;
         }
         else
         {
            comboAction.SelectedIndex = 1;
         }

         // Same item layout as comboRebootDays; btnAdd_Click and btnOk_Click store index 0 as -1.
         comboRestartDays.Items.Clear();
         comboRestartDays.Items.Add(rm.GetString("Never"));
         comboRestartDays.Items.Add(1);
         comboRestartDays.Items.Add(2);
         comboRestartDays.Items.Add(3);
         comboRestartDays.Items.Add(7);
         comboRestartDays.Items.Add(15);
         comboRestartDays.Items.Add(30);
         if (Properties.Settings.Default.RestartDays == -1)
         {
            comboRestartDays.Text = rm.GetString("Never");
         }
         else
         {
            comboRestartDays.Text = Properties.Settings.Default.RestartDays.ToString();
         }
         comboRestartTime.Text = Properties.Settings.Default.RestartHour.ToString();
         // Redrawn so the caption follows the current culture.
         SetCaption();
      }

      /// <summary>
      /// Writes the edit controls back into the selected watch. The name-collision check applies
      /// only when the name was changed to one already in use. The entry is removed under its old
      /// key and added under the new name, then saved and redrawn. Conversion errors are shown in a
      /// message box.
      /// </summary>
      private void btnOk_Click(object sender, EventArgs e)
      {
         Watched wp = new Watched();

         if (textName.Text == string.Empty)
         {
            MessageBox.Show(rm.GetString("PleaseInputApplicationOrServiceName"));
         }
         else if (comboType.Text == rm.GetString("Application") && this.textPath.Text == string.Empty)
         {
            MessageBox.Show(rm.GetString("PleaseInputPath"));
         }
         else if (!DelaysAreNumbers())
         {
            MessageBox.Show(rm.GetString("PleaseInputDelay"));
         }
         else if (this.lvWatchList.SelectedItems.Count > 0 && textName.Text != ((Watched)this.lvWatchList.SelectedItems[0].Tag).ApplicationName && _settings.WatchedApplications.ContainsKey(textName.Text))
         {
            MessageBox.Show(rm.GetString("AlreadyExitCanNotAddAgain"));
         }
         else
         {
            try
            {
               if (this.lvWatchList.SelectedItems.Count > 0)
               {
                  // The Tag object is modified in place, so both list views already point to it
                  // before the redraw.
                  wp = (Watched)this.lvWatchList.SelectedItems[0].Tag;
                  _settings.WatchedApplications.Remove(wp.ApplicationName);
                  wp.RestartDelayMinutes = Convert.ToInt16(this.textRDelay.Text);
                  wp.StartUpDelayMinutes = Convert.ToInt16(this.textSDelay.Text);
                  wp.ApplicationName = this.textName.Text;
                  wp.WDog.ApplicationName = textName.Text;

                  if (comboType.SelectedIndex == 0)
                  {
                     wp.WDog.ApplicationType = "Application";
                  }
                  else
                  {
                     wp.WDog.ApplicationType = "Service";
                  }
                  wp.contingency.AfterRetryCount = Convert.ToInt16(comboCount.Text);
                  if (comboAction.SelectedIndex == 0)
                  {
                     wp.contingency.Action = "NoAction";
                  }
                  else
                  {
                     wp.contingency.Action = "RestartComputer";
                  }
                  if (comboType.Text == rm.GetString("Application"))
                  {
                     wp.WDog.ApplicationPath = textPath.Text;
                  }
                  else
                  {
                     wp.WDog.ApplicationPath = "";
                  }

                  if (comboRestartDays.SelectedIndex == 0)
                  {
                     wp.RestartDays = -1;
                  }
                  else
                  {
                     wp.RestartDays = Convert.ToInt16(comboRestartDays.Text);
                  }
                  wp.RestartHour = Convert.ToInt16(comboRestartTime.Text);

                  // Dictionary.Add throws on a duplicate key, so any entry already present under
                  // the new name is removed first.
                  if (_settings.WatchedApplications.ContainsKey(wp.ApplicationName))
                  {
                     _settings.WatchedApplications.Remove(wp.ApplicationName);
                  }
                  _settings.WatchedApplications.Add(wp.ApplicationName, wp);
                  _settings.Save(_settings.WatchedApplications, configFile);
                  RePopulateWatchs();
               }
            }
            catch (Exception ex)
            {
               MessageBox.Show(ex.ToString());
            }
         }
      }

      private bool DelaysAreNumbers()
      {
         short delay;
         // Both delays must parse as Int16 (-32768 to 32767) because the handlers then convert
         // them with Convert.ToInt16; for example "40000" fails and the user is prompted.
         return Int16.TryParse(textRDelay.Text, out delay) && Int16.TryParse(textSDelay.Text, out delay);
      }

      private void comboType_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Compares the displayed text with the localized "Application", so it depends on
         // InitSettings having filled the items in the current culture. The path controls apply
         // only to applications, and button1 with its hover hint in label7 only to services.
         this.btnPath.Visible = comboType.Text == rm.GetString("Application");
         this.textPath.Visible = comboType.Text == rm.GetString("Application");
         this.label3.Visible = comboType.Text == rm.GetString("Application");
         this.button1.Visible = comboType.Text != rm.GetString("Application");
         if (comboType.Text == rm.GetString("Application"))
         {
            this.label5.Text = rm.GetString("ProcessName");
         }
         else
         {
            this.label5.Text = rm.GetString("ServiceName");
         }
      }

      private void tbNotify_Click(object sender, EventArgs e)
      {
         // Unlike tbHide_Click, this leaves the tray icon visible, so a double-click on the icon
         // restores the window.
         this.Hide();
      }

      private void tbAbout_Click(object sender, EventArgs e)
      {
         AboutForm af = new AboutForm(this);
         // Registering the About form with the culture changer lets a later language switch
         // retranslate it as well.
         this.uiCultureChanger1.AddForm(af);
         af.Show();
      }

      private void tbHelp_Click(object sender, EventArgs e)
      {
         if (!tab.TabPages.Contains(this.tabHelp))
         {
            // tab_SelectedIndexChanged removes the tab again once another tab is selected.
            this.tab.TabPages.Add(this.tabHelp);
         }
         tab.SelectedTab = tabHelp;
         this.tabHelp.BringToFront();
      }

      private void checkBox1_CheckedChanged(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// Adds or removes a value under HKLM's Run key, which Windows reads to start programs at
      /// logon. Writing under HKLM needs write access to that hive. Deleting a value that does not
      /// exist throws, and that exception is swallowed.
      /// </summary>
      public static void RunWhenStart(bool Started, string name, string path)
      {
         RegistryKey HKLM = Registry.LocalMachine;
         RegistryKey Run = HKLM.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
         if (Started == true)
         {
            try
            {
               Run.SetValue(name, path);
            }
            catch (Exception ex)
            {
               MessageBox.Show(ex.Message.ToString(), "MUS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
         }
         else
         {
            try
            {
               Run.DeleteValue(name);
            }
            catch
            {
            }
         }
         Run.Close();
         HKLM.Close();
      }

      private void tab_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Keeps the Help tab present only while it is selected.
         if (tab.SelectedTab != tabHelp && tab.TabPages.Contains(this.tabHelp))
         {
            this.tab.TabPages.Remove(this.tabHelp);
         }
      }

      /// <summary>
      /// Removes the watch from the dictionary and from the list, saves the file and redraws both
      /// views, which rebuilds lvWatchList anyway.
      /// </summary>
      private void btn_Del_Click(object sender, EventArgs e)
      {
         if (this.lvWatchList.SelectedItems.Count > 0)
         {
            Watched wp = (Watched)this.lvWatchList.SelectedItems[0].Tag;
            _settings.WatchedApplications.Remove(wp.ApplicationName);
            this.lvWatchList.Items.Remove(this.lvWatchList.SelectedItems[0]);
            _settings.Save(_settings.WatchedApplications, configFile);
            RePopulateWatchs();
         }
      }

      /// <summary>
      /// Validation runs in this order: name, path (applications only), duplicate name, numeric
      /// delays. The duplicate test comes before Dictionary.Add, which would throw on an existing
      /// key.
      /// </summary>
      private void btnAdd_Click(object sender, EventArgs e)
      {
         if (textName.Text == string.Empty)
         {
            MessageBox.Show(rm.GetString("PleaseInputApplicationOrProcessName"));
         }
         else if (comboType.Text == rm.GetString("Application") && this.textPath.Text == string.Empty)
         {
            MessageBox.Show(rm.GetString("PleaseInputPath"));
         }
         else if (_settings.WatchedApplications.ContainsKey(textName.Text))
         {
            MessageBox.Show(rm.GetString("AlreadyExitCanNotAddAgain"));
         }
         else if (!DelaysAreNumbers())
         {
            MessageBox.Show(rm.GetString("PleaseInputDelay"));
         }
         else
         {
            Watched wp = new Watched();
            wp.RestartDelayMinutes = Convert.ToInt16(this.textRDelay.Text);
            wp.StartUpDelayMinutes = Convert.ToInt16(this.textSDelay.Text);
            wp.ApplicationName = this.textName.Text;
            wp.WDog.ApplicationName = textName.Text;

            if (comboType.SelectedIndex == 0)
            {
               wp.WDog.ApplicationType = "Application";
            }
            else
            {
               wp.WDog.ApplicationType = "Service";
            }

            if (comboType.Text == rm.GetString("Application"))
            {
               wp.WDog.ApplicationPath = textPath.Text;
            }
            else
            {
               // Services have no executable path, so an empty string is stored.
               wp.WDog.ApplicationPath = "";
            }

            if (comboAction.SelectedIndex == 0)
            {
               wp.contingency.Action = "NoAction";
            }
            else
            {
               wp.contingency.Action = "RestartComputer";
            }

            // Index 0 is Never, stored as -1; timerCheckProcesses_Tick skips scheduled restarts
            // unless RestartDays is positive.
            if (comboRestartDays.SelectedIndex == 0)
            {
               wp.RestartDays = -1;
            }
            else
            {
               wp.RestartDays = Convert.ToInt16(comboRestartDays.Text);
            }
            wp.RestartHour = Convert.ToInt16(comboRestartTime.Text);

            wp.contingency.AfterRetryCount = Convert.ToInt16(comboCount.Text);

            _settings.WatchedApplications.Add(wp.ApplicationName, wp);
            _settings.Save(_settings.WatchedApplications, configFile);
            RePopulateWatchs();
         }
      }

      /// <summary>
      /// Copies the settings controls into Properties.Settings.Default and saves them all with one
      /// Save at the end.
      /// </summary>
      private void btnSave_Click(object sender, EventArgs e)
      {
         // configFile is fixed at construction, so a different watch-set file needs a restart. If
         // the user declines, InitSettings puts the controls back to the stored values. The
         // remaining settings are copied in both cases.
         if (comboConfigSetFile.Text != Properties.Settings.Default.ConfigSetFile)
         {
            if (DialogResult.Yes == MessageBox.Show(rm.GetString("RestartInfo"), rm.GetString("RestartApplication"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
               Properties.Settings.Default.ConfigSetFile = comboConfigSetFile.Text;
               Properties.Settings.Default.Save();
               Application.Restart();
            }
            else
            {
               InitSettings();
            }
         }
         if (rbStartHide.Checked)
            Properties.Settings.Default.StartStyle = 2;
         else if (rbStartToast.Checked)
            Properties.Settings.Default.StartStyle = 1;
         else
            Properties.Settings.Default.StartStyle = 0;

         // Never becomes -1; otherwise the SelectedIndex values 0, 1 and 2 become 0 (every start),
         // 7 and 30, matching CheckForUpdate.
         int checkDay = -1;
         if (comboUpdateCheck.Text != rm.GetString("Never"))
         {
            if (comboUpdateCheck.SelectedIndex == 0)
            {
               checkDay = 0;
            }
            else if (comboUpdateCheck.SelectedIndex == 1)
            {
               checkDay = 7;
            }
            else if (comboUpdateCheck.SelectedIndex == 2)
            {
               checkDay = 30;
            }
         }
         Properties.Settings.Default.UpdateCheck = checkDay;
         int logLen = -1;
         // Never becomes -1 and a number becomes that number. Unparsable text (TryParse leaves 0)
         // keeps the previous value; for example "500" gives 500 and "abc" keeps the old length.
         if (comboLogLength.Text != rm.GetString("Never") && !int.TryParse(comboLogLength.Text, out logLen))
         {
            logLen = Properties.Settings.Default.LogLength;
         }
         Properties.Settings.Default.LogLength = logLen;        

         // The Run key is touched only when the checkbox differs from the stored flag.
         if (checkStartWithWindows.Checked != Properties.Settings.Default.StartWithWindows)
         {
            Properties.Settings.Default.StartWithWindows = checkStartWithWindows.Checked;
            RunWhenStart(checkStartWithWindows.Checked,
                 Application.ProductName, Application.StartupPath + "\\ProcessGuardAngel.exe");
         }
         // Index 0 (Never) becomes -1, which disables CheckReboot; otherwise the item text is the
         // day count.
         if (comboRebootDays.SelectedIndex == 0)
         {
            Properties.Settings.Default.RebootDays = -1;
         }
         else
         {
            Properties.Settings.Default.RebootDays = Convert.ToInt16(comboRebootDays.Text);
         }
         Properties.Settings.Default.RebootHour = Convert.ToInt16(comboRebootHour.Text);
         Properties.Settings.Default.Save();
      }

      // Called when there is a Hotkey message.
      // int HotkeyID: The Hotkey ID
      public void OnHotkey(int HotkeyID)
      {
         // The Ctrl+F1 ID shows or hides the window and the tray icon together; any other ID hides
         // both.
         if (HotkeyID == key1)
         {
            if (this.Visible)
            {
               this.Visible = false;
               notifyIcon1.Visible = false;
            }
            else
            {
               this.Visible = true;
               notifyIcon1.Visible = true;
            }
         }
         else
         {
            this.Visible = false;
            notifyIcon1.Visible = false;
         }
      }

      private void btnReset_Click(object sender, EventArgs e)
      {
         // Restores every user setting to its default, including language, watch-set file, start
         // style and the stored trial and reboot times, then restarts so the new values are read.
         Properties.Settings.Default.Reset();
         Application.Restart();
      }

      private void button1_MouseEnter(object sender, EventArgs e)
      {
         // label7 is a hint shown only while the pointer is over button1, which is visible only
         // for services.
         label7.Visible = true;
      }

      private void button1_MouseLeave(object sender, EventArgs e)
      {
         label7.Visible = false;
      }

      private void menuLangCN_Click(object sender, EventArgs e)
      {
         // The check marks are set in toolStripDropDownButton1_DropDownOpening, so the current
         // language is not reapplied. InitSettings and RePopulateWatchs still rebuild the texts
         // that come from rm.
         if (!menuLangCN.Checked)
         {
            uiCultureChanger1.ApplyCulture(new CultureInfo("zh-CHS"));
         }
         InitSettings();
         RePopulateWatchs();
      }

      private void menuLanB5_Click(object sender, EventArgs e)
      {
         if (!menuLanB5.Checked)
         {
            uiCultureChanger1.ApplyCulture(new CultureInfo("zh-CHT"));
         }
         InitSettings();
         RePopulateWatchs();
      }

      private void menuLangEn_Click(object sender, EventArgs e)
      {
         if (!menuLangEn.Checked)
         {
            uiCultureChanger1.ApplyCulture(new CultureInfo("en"));
         }
         InitSettings();
         RePopulateWatchs();
      }

      private void toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
      {
         // Any culture that is neither English nor a traditional-Chinese variant is treated as
         // simplified Chinese.
         if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en"))
         {
            menuLangCN.Checked = false;
            menuLanB5.Checked = false;
            menuLangEn.Checked = true;
         }
         else if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh-CHT") || System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh-HK") || System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh-TW"))
         {
            menuLangCN.Checked = false;
            menuLanB5.Checked = true;
            menuLangEn.Checked = false;
         }
         else
         {
            menuLangCN.Checked = true;
            menuLanB5.Checked = false;
            menuLangEn.Checked = false;
         }
      }

      /// <summary>
      /// Calls the WMI method Win32_OperatingSystem.Win32Shutdown with Flags 2, which requests a
      /// reboot. EnablePrivileges is set so the shutdown privilege can be used, and the call goes
      /// to each instance returned.
      /// </summary>
      private void RebootComputer()
      {
         ManagementBaseObject outParams = null;
         ManagementClass sysOS = new ManagementClass("Win32_OperatingSystem");
         sysOS.Get();
         sysOS.Scope.Options.EnablePrivileges = true;
         ManagementBaseObject inParams = sysOS.GetMethodParameters("Win32Shutdown");
         inParams["Flags"] = "2";
         inParams["Reserved"] = "0";
         foreach (ManagementObject manObj in sysOS.GetInstances())
         {
            outParams = manObj.InvokeMethod("Win32Shutdown",
                                                inParams, null);
         }
      }

      private void button2_Click(object sender, EventArgs e)
      {
         try
         {
            // Opens logs/log.txt in the start folder with its associated program; any error, such
            // as a missing file, is ignored.
            System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "logs/log.txt"));
         }
         catch { }
      }


   }
}
