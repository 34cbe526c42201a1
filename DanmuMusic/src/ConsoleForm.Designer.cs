using System;

namespace DanmuMusic
{
	partial class ConsoleForm
	{
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DanmuMusic.ConsoleForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.advPictureBox2 = new System.Windows.Forms.PictureBox();
			this.advPictureBox3 = new System.Windows.Forms.PictureBox();
			this.advPictureBox1 = new System.Windows.Forms.PictureBox();
			this.trackBarPosition = new System.Windows.Forms.TrackBar();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label29 = new System.Windows.Forms.Label();
			this.delPlaySongButton = new System.Windows.Forms.Button();
			this.comboBoxOutputDevice = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.playInfoTotalTimeTextBox = new System.Windows.Forms.TextBox();
			this.refershWaveOutDeviceButton = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxSoundDevice = new System.Windows.Forms.ComboBox();
			this.add2IdlelistButton = new System.Windows.Forms.Button();
			this.add2BlacklistButton = new System.Windows.Forms.Button();
			this.nextSongButton = new System.Windows.Forms.Button();
			this.pausePlaySongButton = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.playInfoLyricTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.playInfoCurrentTimeTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.playInfoArtistTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.playInfoNameTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.backupServerCheckBox = new System.Windows.Forms.CheckBox();
			this.sysRoomIdTextBox = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.sysCloseButton = new System.Windows.Forms.Button();
			this.sysRestartButton = new System.Windows.Forms.Button();
			this.sysStopButton = new System.Windows.Forms.Button();
			this.sysStartButton = new System.Windows.Forms.Button();
			this.sysStateLabel = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.versionNameToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.qqToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.weixinToolStripLabel = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ExitToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.reverseToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.updateToolStripLabel = new System.Windows.Forms.ToolStripButton();
			this.updateFlagToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.orderMaxTextBox = new System.Windows.Forms.TextBox();
			this.orderMaxCheckBox = new System.Windows.Forms.CheckBox();
			this.queryBalanceCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.autoStartGiftstatCheckBox = new System.Windows.Forms.CheckBox();
			this.showGiftstatButton = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.coldSongLengthMinuteTextBox = new System.Windows.Forms.TextBox();
			this.coldSongLengthCheckBox = new System.Windows.Forms.CheckBox();
			this.coldSameUserSecondTextBox = new System.Windows.Forms.TextBox();
			this.coldSameUserCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.orderlimitRMFreeCheckBox = new System.Windows.Forms.CheckBox();
			this.grabSongCheckBox = new System.Windows.Forms.CheckBox();
			this.label18 = new System.Windows.Forms.Label();
			this.orderlimitPayGiftPriceTextBox = new System.Windows.Forms.TextBox();
			this.orderlimitPayGiftCheckBox = new System.Windows.Forms.CheckBox();
			this.orderlimitFreeGiftPriceTextBox = new System.Windows.Forms.TextBox();
			this.orderlimitFreeGiftCheckBox = new System.Windows.Forms.CheckBox();
			this.orderlimitAnybodyCheckBox = new System.Windows.Forms.CheckBox();
			this.tabPage10 = new System.Windows.Forms.TabPage();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.cutmodePayGiftPriceTextBox = new System.Windows.Forms.TextBox();
			this.cutmodePayGiftCheckBox = new System.Windows.Forms.CheckBox();
			this.cutmodeFreeGiftPriceTextBox = new System.Windows.Forms.TextBox();
			this.cutmodeFreeGiftCheckBox = new System.Windows.Forms.CheckBox();
			this.cutmodeRMCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.priormodePayGiftPriceTextBox = new System.Windows.Forms.TextBox();
			this.priormodePayGiftCheckBox = new System.Windows.Forms.CheckBox();
			this.priormodeFreeGiftPriceTextBox = new System.Windows.Forms.TextBox();
			this.priormodeFreeGiftCheckBox = new System.Windows.Forms.CheckBox();
			this.priormodeRMCheckBox = new System.Windows.Forms.CheckBox();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.isUnicoideCheckbox = new System.Windows.Forms.CheckBox();
			this.outLineAlphaTextBox = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.outlineSizeValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label20 = new System.Windows.Forms.Label();
			this.outlineColorPanel = new System.Windows.Forms.Panel();
			this.label19 = new System.Windows.Forms.Label();
			this.useOutLineCheckBox = new System.Windows.Forms.CheckBox();
			this.isUCheckBox = new System.Windows.Forms.CheckBox();
			this.isBCheckBox = new System.Windows.Forms.CheckBox();
			this.isICheckBox = new System.Windows.Forms.CheckBox();
			this.sizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.backGroundAlphaTextBox = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.foreColorAplhaTextBox = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.fontButton = new System.Windows.Forms.Button();
			this.backgroundPanel = new System.Windows.Forms.Panel();
			this.label11 = new System.Windows.Forms.Label();
			this.foreColorPanel = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tabPage7 = new System.Windows.Forms.TabPage();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage11 = new System.Windows.Forms.TabPage();
			this.obsShowAdvancePanel = new System.Windows.Forms.Panel();
			this.obsShowAdvanceTipButton = new System.Windows.Forms.Button();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.obsShowAdvanceNoOrderTextBox = new System.Windows.Forms.TextBox();
			this.obsShowAdvanceNoOrderCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowAdvanceLyricMaxWordsTextBox = new System.Windows.Forms.TextBox();
			this.obsShowAdvanceLyricMaxCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowAdvanceLyricMaxTextBox = new System.Windows.Forms.TextBox();
			this.label34 = new System.Windows.Forms.Label();
			this.obsShowAdvanceInfoMaxTextBox = new System.Windows.Forms.TextBox();
			this.obsShowAdvanceOverlengthNewLineRadioButton = new System.Windows.Forms.RadioButton();
			this.obsShowAdvanceInfoMaxCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowAdvanceArtistsMaxTextBox = new System.Windows.Forms.TextBox();
			this.obsShowAdvanceArtistsMaxCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowAdvanceOverlengthOmitRadioButton = new System.Windows.Forms.RadioButton();
			this.obsShowAdvanceTitleMaxTextBox = new System.Windows.Forms.TextBox();
			this.obsShowAdvanceTitleMaxCheckBox = new System.Windows.Forms.CheckBox();
			this.label35 = new System.Windows.Forms.Label();
			this.obsShowAdvanceRichTextBox = new System.Windows.Forms.RichTextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.obsShowBasicPanel = new System.Windows.Forms.Panel();
			this.obsShowSysInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowGrammarCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowPlayingInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowOrderUserCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowLyricCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowPlaylistCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowProgressCheckBox = new System.Windows.Forms.CheckBox();
			this.obsShowAdvanceRadioButton = new System.Windows.Forms.RadioButton();
			this.obsShowBasicRadioButton = new System.Windows.Forms.RadioButton();
			this.tabPage12 = new System.Windows.Forms.TabPage();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.obsShowTextBox = new System.Windows.Forms.TextBox();
			this.tabPage8 = new System.Windows.Forms.TabPage();
			this.groupBox16 = new System.Windows.Forms.GroupBox();
			this.kugouSourceRadioButton = new System.Windows.Forms.RadioButton();
			this.qqSourceRadioButton = new System.Windows.Forms.RadioButton();
			this.neteaseSourceRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.cacheFolderOpenButton = new System.Windows.Forms.Button();
			this.cacheFolderTextBox = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.cacheFolderButton = new System.Windows.Forms.Button();
			this.cacheClearButton = new System.Windows.Forms.CheckBox();
			this.cacheDeleteCheckBox = new System.Windows.Forms.CheckBox();
			this.tabPage9 = new System.Windows.Forms.TabPage();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.grammarSplitTipLabel = new System.Windows.Forms.Label();
			this.grammarSplitCheckBox = new System.Windows.Forms.CheckBox();
			this.grammarSplitButton = new System.Windows.Forms.Button();
			this.grammarSplitTextBox = new System.Windows.Forms.TextBox();
			this.hotkeyBlacklistDeleteButton = new System.Windows.Forms.Button();
			this.hotkeyBlacklistButton = new System.Windows.Forms.Button();
			this.hotkeyBlacklistTextBox = new System.Windows.Forms.TextBox();
			this.label31 = new System.Windows.Forms.Label();
			this.hotkeyCutSongDeleteButton = new System.Windows.Forms.Button();
			this.hotkeyCutSongButton = new System.Windows.Forms.Button();
			this.hotkeyCutSongTextBox = new System.Windows.Forms.TextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.grammarCutButton = new System.Windows.Forms.Button();
			this.grammarPriorButton = new System.Windows.Forms.Button();
			this.grammarOrderButton = new System.Windows.Forms.Button();
			this.grammarCutTextBox = new System.Windows.Forms.TextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.grammarPriorTextBox = new System.Windows.Forms.TextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.grammarOrderTextBox = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.grammarOrderRichTextBox = new System.Windows.Forms.RichTextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.sysLogRichTextBox = new System.Windows.Forms.RichTextBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.playlistTabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.playlistRefershButton = new System.Windows.Forms.Button();
			this.playlistPlayButton = new System.Windows.Forms.Button();
			this.playlistExportButton = new System.Windows.Forms.Button();
			this.playlistUpperButton = new System.Windows.Forms.Button();
			this.playlistDeleteButton = new System.Windows.Forms.Button();
			this.playlistClearButton = new System.Windows.Forms.Button();
			this.playlistAddButton = new System.Windows.Forms.Button();
			this.playlistAddTextBox = new System.Windows.Forms.TextBox();
			this.playlistListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.playedlistRefershButton = new System.Windows.Forms.Button();
			this.playedlistExportButton = new System.Windows.Forms.Button();
			this.playedlistClearButton = new System.Windows.Forms.Button();
			this.playedlistListView = new System.Windows.Forms.ListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.platformComboBox = new System.Windows.Forms.ComboBox();
			this.importLocalButton = new System.Windows.Forms.Button();
			this.label26 = new System.Windows.Forms.Label();
			this.idlelistSearchButton = new System.Windows.Forms.Button();
			this.idlelistSearchTextBox = new System.Windows.Forms.TextBox();
			this.repeatRemoveButton = new System.Windows.Forms.Button();
			this.import163Button = new System.Windows.Forms.Button();
			this.cloud163PlaylistIDTextbox = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.idlelistRandomRadioButton = new System.Windows.Forms.RadioButton();
			this.idlelistSequenceRadioButton = new System.Windows.Forms.RadioButton();
			this.label10 = new System.Windows.Forms.Label();
			this.idlelistCutCheckBox = new System.Windows.Forms.CheckBox();
			this.idlelistEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.idlelistImportButton = new System.Windows.Forms.Button();
			this.idlelistUpperButton = new System.Windows.Forms.Button();
			this.idlelistExportButton = new System.Windows.Forms.Button();
			this.idlelistDeleteButton = new System.Windows.Forms.Button();
			this.idlelistClearButton = new System.Windows.Forms.Button();
			this.idlelistRefershButton = new System.Windows.Forms.Button();
			this.idlelistAddButton = new System.Windows.Forms.Button();
			this.idlelistAddTextBox = new System.Windows.Forms.TextBox();
			this.idlelistListView = new System.Windows.Forms.ListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.blacklistFuzzyRadioButton = new System.Windows.Forms.RadioButton();
			this.blacklistExactRadioButton = new System.Windows.Forms.RadioButton();
			this.label33 = new System.Windows.Forms.Label();
			this.blacklistImportButton = new System.Windows.Forms.Button();
			this.blacklistExportButton = new System.Windows.Forms.Button();
			this.blacklistDeleteButton = new System.Windows.Forms.Button();
			this.blacklistClearButton = new System.Windows.Forms.Button();
			this.blacklistAddButton = new System.Windows.Forms.Button();
			this.blacklistAddTextBox = new System.Windows.Forms.TextBox();
			this.blacklistListView = new System.Windows.Forms.ListView();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.mainNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.volumeSlider1 = new MyVolume.MyVolume();
			this.outLineColorDialog = new System.Windows.Forms.ColorDialog();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.foreColorDialog = new System.Windows.Forms.ColorDialog();
			this.backgroundColorDialog = new System.Windows.Forms.ColorDialog();
			this.importOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.playTimer = new System.Windows.Forms.Timer(this.components);
			this.obsShowTimer = new System.Windows.Forms.Timer(this.components);
			this.mainContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.playlistContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.playlistPlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistUpperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistAddIdlelistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playlistAddBlacklistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.idlelistContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.idlelistPlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.idlelistDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.idlelistUpperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.idlelistAddBlacklistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playedlistContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.playedlistAddIdlelistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.playedlistAddBlacklistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.blacklistContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.blacklistDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updateBackgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.onlyIdlelistCheckBox = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.advPictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.advPictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.advPictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarPosition)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.groupBox15.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPage10.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabPage6.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.outlineSizeValueNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeNumericUpDown)).BeginInit();
			this.tabPage7.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage11.SuspendLayout();
			this.obsShowAdvancePanel.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.obsShowBasicPanel.SuspendLayout();
			this.tabPage12.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.tabPage8.SuspendLayout();
			this.groupBox16.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.tabPage9.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.panel4.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.panel5.SuspendLayout();
			this.playlistTabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.mainContextMenuStrip.SuspendLayout();
			this.playlistContextMenuStrip.SuspendLayout();
			this.idlelistContextMenuStrip.SuspendLayout();
			this.playedlistContextMenuStrip.SuspendLayout();
			this.blacklistContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel6);
			this.panel1.Controls.Add(this.trackBarPosition);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(983, 207);
			this.panel1.TabIndex = 0;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.advPictureBox2);
			this.panel6.Controls.Add(this.advPictureBox3);
			this.panel6.Controls.Add(this.advPictureBox1);
			this.panel6.Location = new System.Drawing.Point(13, 144);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(955, 60);
			this.panel6.TabIndex = 28;
			// 
			// advPictureBox2
			// 
			this.advPictureBox2.ErrorImage = global::DanmuMusic.Properties.Resources._20161122_315_2;
			this.advPictureBox2.Image = global::DanmuMusic.Properties.Resources._20161122_315_2;
			this.advPictureBox2.Location = new System.Drawing.Point(320, 0);
			this.advPictureBox2.Name = "advPictureBox2";
			this.advPictureBox2.Size = new System.Drawing.Size(315, 60);
			this.advPictureBox2.TabIndex = 2;
			this.advPictureBox2.TabStop = false;
			// 
			// advPictureBox3
			// 
			this.advPictureBox3.ErrorImage = global::DanmuMusic.Properties.Resources._20161122_315_3;
			this.advPictureBox3.Image = global::DanmuMusic.Properties.Resources._20161122_315_3;
			this.advPictureBox3.Location = new System.Drawing.Point(640, 0);
			this.advPictureBox3.Name = "advPictureBox3";
			this.advPictureBox3.Size = new System.Drawing.Size(315, 60);
			this.advPictureBox3.TabIndex = 1;
			this.advPictureBox3.TabStop = false;
			// 
			// advPictureBox1
			// 
			this.advPictureBox1.ErrorImage = global::DanmuMusic.Properties.Resources._20161122_315_1;
			this.advPictureBox1.Image = global::DanmuMusic.Properties.Resources._20161122_315_1;
			this.advPictureBox1.Location = new System.Drawing.Point(0, 0);
			this.advPictureBox1.Name = "advPictureBox1";
			this.advPictureBox1.Size = new System.Drawing.Size(315, 60);
			this.advPictureBox1.TabIndex = 0;
			this.advPictureBox1.TabStop = false;
			// 
			// trackBarPosition
			// 
			this.trackBarPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarPosition.LargeChange = 10;
			this.trackBarPosition.Location = new System.Drawing.Point(0, 118);
			this.trackBarPosition.Maximum = 100;
			this.trackBarPosition.Name = "trackBarPosition";
			this.trackBarPosition.Size = new System.Drawing.Size(975, 45);
			this.trackBarPosition.TabIndex = 27;
			this.trackBarPosition.TickFrequency = 5;
			this.trackBarPosition.Scroll += new System.EventHandler(this.trackBarPosition_Scroll);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.groupBox1.Controls.Add(this.label29);
			this.groupBox1.Controls.Add(this.delPlaySongButton);
			this.groupBox1.Controls.Add(this.comboBoxOutputDevice);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.playInfoTotalTimeTextBox);
			this.groupBox1.Controls.Add(this.refershWaveOutDeviceButton);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.comboBoxSoundDevice);
			this.groupBox1.Controls.Add(this.add2IdlelistButton);
			this.groupBox1.Controls.Add(this.add2BlacklistButton);
			this.groupBox1.Controls.Add(this.nextSongButton);
			this.groupBox1.Controls.Add(this.pausePlaySongButton);
			this.groupBox1.Controls.Add(this.volumeSlider1);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.playInfoLyricTextBox);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.playInfoCurrentTimeTextBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.playInfoArtistTextBox);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.playInfoNameTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(163, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(805, 113);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "播放控制";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(206, 80);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(53, 12);
			this.label29.TabIndex = 41;
			this.label29.Text = "输出设备";
			// 
			// delPlaySongButton
			// 
			this.delPlaySongButton.Location = new System.Drawing.Point(644, 48);
			this.delPlaySongButton.Name = "delPlaySongButton";
			this.delPlaySongButton.Size = new System.Drawing.Size(50, 23);
			this.delPlaySongButton.TabIndex = 39;
			this.delPlaySongButton.Text = "删除";
			this.delPlaySongButton.UseVisualStyleBackColor = true;
			this.delPlaySongButton.Click += new System.EventHandler(this.delPlaySongButton_Click);
			// 
			// comboBoxOutputDevice
			// 
			this.comboBoxOutputDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOutputDevice.FormattingEnabled = true;
			this.comboBoxOutputDevice.Location = new System.Drawing.Point(265, 76);
			this.comboBoxOutputDevice.Name = "comboBoxOutputDevice";
			this.comboBoxOutputDevice.Size = new System.Drawing.Size(94, 20);
			this.comboBoxOutputDevice.TabIndex = 40;
			this.comboBoxOutputDevice.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutputDevice_SelectedIndexChanged);
			this.comboBoxOutputDevice.Click += new System.EventHandler(this.comboBoxOutputDevice_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(128, 79);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(11, 12);
			this.label8.TabIndex = 38;
			this.label8.Text = "/";
			// 
			// playInfoTotalTimeTextBox
			// 
			this.playInfoTotalTimeTextBox.Location = new System.Drawing.Point(147, 75);
			this.playInfoTotalTimeTextBox.Name = "playInfoTotalTimeTextBox";
			this.playInfoTotalTimeTextBox.Size = new System.Drawing.Size(54, 21);
			this.playInfoTotalTimeTextBox.TabIndex = 37;
			// 
			// refershWaveOutDeviceButton
			// 
			this.refershWaveOutDeviceButton.Location = new System.Drawing.Point(179, 52);
			this.refershWaveOutDeviceButton.Name = "refershWaveOutDeviceButton";
			this.refershWaveOutDeviceButton.Size = new System.Drawing.Size(41, 23);
			this.refershWaveOutDeviceButton.TabIndex = 36;
			this.refershWaveOutDeviceButton.Text = "刷新";
			this.refershWaveOutDeviceButton.UseVisualStyleBackColor = true;
			this.refershWaveOutDeviceButton.Visible = false;
			this.refershWaveOutDeviceButton.Click += new System.EventHandler(this.refershWaveOutDeviceButton_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(363, 79);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(53, 12);
			this.label7.TabIndex = 35;
			this.label7.Text = "输出线路";
			// 
			// comboBoxSoundDevice
			// 
			this.comboBoxSoundDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSoundDevice.FormattingEnabled = true;
			this.comboBoxSoundDevice.Location = new System.Drawing.Point(417, 75);
			this.comboBoxSoundDevice.Name = "comboBoxSoundDevice";
			this.comboBoxSoundDevice.Size = new System.Drawing.Size(171, 20);
			this.comboBoxSoundDevice.TabIndex = 34;
			this.comboBoxSoundDevice.SelectedValueChanged += new System.EventHandler(this.comboBoxWaveOutDevice_SelectedValueChanged);
			this.comboBoxSoundDevice.Click += new System.EventHandler(this.comboBoxSoundDevice_Click);
			// 
			// add2IdlelistButton
			// 
			this.add2IdlelistButton.Location = new System.Drawing.Point(695, 24);
			this.add2IdlelistButton.Name = "add2IdlelistButton";
			this.add2IdlelistButton.Size = new System.Drawing.Size(100, 23);
			this.add2IdlelistButton.TabIndex = 32;
			this.add2IdlelistButton.Text = "添加到空闲列表";
			this.add2IdlelistButton.UseVisualStyleBackColor = true;
			this.add2IdlelistButton.Click += new System.EventHandler(this.add2IdlelistButton_Click);
			// 
			// add2BlacklistButton
			// 
			this.add2BlacklistButton.Location = new System.Drawing.Point(695, 48);
			this.add2BlacklistButton.Name = "add2BlacklistButton";
			this.add2BlacklistButton.Size = new System.Drawing.Size(100, 23);
			this.add2BlacklistButton.TabIndex = 31;
			this.add2BlacklistButton.Text = "添加到黑名单";
			this.add2BlacklistButton.UseVisualStyleBackColor = true;
			this.add2BlacklistButton.Click += new System.EventHandler(this.add2BlacklistButton_Click);
			// 
			// nextSongButton
			// 
			this.nextSongButton.Location = new System.Drawing.Point(594, 24);
			this.nextSongButton.Name = "nextSongButton";
			this.nextSongButton.Size = new System.Drawing.Size(100, 23);
			this.nextSongButton.TabIndex = 30;
			this.nextSongButton.Text = "下一首";
			this.nextSongButton.UseVisualStyleBackColor = true;
			this.nextSongButton.Click += new System.EventHandler(this.nextSongButton_Click);
			// 
			// pausePlaySongButton
			// 
			this.pausePlaySongButton.Location = new System.Drawing.Point(594, 48);
			this.pausePlaySongButton.Name = "pausePlaySongButton";
			this.pausePlaySongButton.Size = new System.Drawing.Size(50, 23);
			this.pausePlaySongButton.TabIndex = 29;
			this.pausePlaySongButton.Text = "暂停";
			this.pausePlaySongButton.UseVisualStyleBackColor = true;
			this.pausePlaySongButton.Click += new System.EventHandler(this.pausePlaySongButton_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(594, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 12);
			this.label5.TabIndex = 20;
			this.label5.Text = "音量";
			// 
			// playInfoLyricTextBox
			// 
			this.playInfoLyricTextBox.Location = new System.Drawing.Point(265, 25);
			this.playInfoLyricTextBox.Multiline = true;
			this.playInfoLyricTextBox.Name = "playInfoLyricTextBox";
			this.playInfoLyricTextBox.Size = new System.Drawing.Size(323, 46);
			this.playInfoLyricTextBox.TabIndex = 18;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(220, 29);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 12);
			this.label4.TabIndex = 19;
			this.label4.Text = "歌词";
			// 
			// playInfoCurrentTimeTextBox
			// 
			this.playInfoCurrentTimeTextBox.Location = new System.Drawing.Point(67, 75);
			this.playInfoCurrentTimeTextBox.Name = "playInfoCurrentTimeTextBox";
			this.playInfoCurrentTimeTextBox.Size = new System.Drawing.Size(54, 21);
			this.playInfoCurrentTimeTextBox.TabIndex = 16;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(21, 79);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 17;
			this.label3.Text = "进度";
			// 
			// playInfoArtistTextBox
			// 
			this.playInfoArtistTextBox.Location = new System.Drawing.Point(67, 50);
			this.playInfoArtistTextBox.Name = "playInfoArtistTextBox";
			this.playInfoArtistTextBox.Size = new System.Drawing.Size(134, 21);
			this.playInfoArtistTextBox.TabIndex = 14;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(21, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 15;
			this.label2.Text = "歌手";
			// 
			// playInfoNameTextBox
			// 
			this.playInfoNameTextBox.Location = new System.Drawing.Point(67, 25);
			this.playInfoNameTextBox.Name = "playInfoNameTextBox";
			this.playInfoNameTextBox.Size = new System.Drawing.Size(134, 21);
			this.playInfoNameTextBox.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 13;
			this.label1.Text = "当前播放";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.backupServerCheckBox);
			this.groupBox3.Controls.Add(this.sysRoomIdTextBox);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.sysCloseButton);
			this.groupBox3.Controls.Add(this.sysRestartButton);
			this.groupBox3.Controls.Add(this.sysStopButton);
			this.groupBox3.Controls.Add(this.sysStartButton);
			this.groupBox3.Controls.Add(this.sysStateLabel);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(6, 6);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(151, 113);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "控制台";
			// 
			// backupServerCheckBox
			// 
			this.backupServerCheckBox.AutoSize = true;
			this.backupServerCheckBox.Location = new System.Drawing.Point(57, 38);
			this.backupServerCheckBox.Name = "backupServerCheckBox";
			this.backupServerCheckBox.Size = new System.Drawing.Size(84, 16);
			this.backupServerCheckBox.TabIndex = 12;
			this.backupServerCheckBox.Text = "备用服务器";
			this.backupServerCheckBox.UseVisualStyleBackColor = true;
			this.backupServerCheckBox.Click += new System.EventHandler(this.backupServerCheckBox_Click);
			// 
			// sysRoomIdTextBox
			// 
			this.sysRoomIdTextBox.Location = new System.Drawing.Point(9, 58);
			this.sysRoomIdTextBox.Name = "sysRoomIdTextBox";
			this.sysRoomIdTextBox.Size = new System.Drawing.Size(131, 21);
			this.sysRoomIdTextBox.TabIndex = 4;
			this.sysRoomIdTextBox.TextChanged += new System.EventHandler(this.sysRoomIdTextBox_TextChanged);
			this.sysRoomIdTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sysRoomIdTextBox_KeyDown);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(7, 41);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(41, 12);
			this.label9.TabIndex = 11;
			this.label9.Text = "房间号";
			// 
			// sysCloseButton
			// 
			this.sysCloseButton.Location = new System.Drawing.Point(100, 11);
			this.sysCloseButton.Name = "sysCloseButton";
			this.sysCloseButton.Size = new System.Drawing.Size(41, 23);
			this.sysCloseButton.TabIndex = 5;
			this.sysCloseButton.Text = "关闭";
			this.sysCloseButton.UseVisualStyleBackColor = true;
			this.sysCloseButton.Visible = false;
			this.sysCloseButton.Click += new System.EventHandler(this.sysCloseButton_Click);
			// 
			// sysRestartButton
			// 
			this.sysRestartButton.Location = new System.Drawing.Point(60, 83);
			this.sysRestartButton.Name = "sysRestartButton";
			this.sysRestartButton.Size = new System.Drawing.Size(80, 23);
			this.sysRestartButton.TabIndex = 4;
			this.sysRestartButton.Text = "切换房间";
			this.sysRestartButton.UseVisualStyleBackColor = true;
			this.sysRestartButton.Click += new System.EventHandler(this.sysRestartButton_Click);
			// 
			// sysStopButton
			// 
			this.sysStopButton.Enabled = false;
			this.sysStopButton.Location = new System.Drawing.Point(55, 83);
			this.sysStopButton.Name = "sysStopButton";
			this.sysStopButton.Size = new System.Drawing.Size(40, 23);
			this.sysStopButton.TabIndex = 3;
			this.sysStopButton.Text = "停止";
			this.sysStopButton.UseVisualStyleBackColor = true;
			this.sysStopButton.Visible = false;
			this.sysStopButton.Click += new System.EventHandler(this.sysStopButton_Click);
			// 
			// sysStartButton
			// 
			this.sysStartButton.Location = new System.Drawing.Point(8, 83);
			this.sysStartButton.Name = "sysStartButton";
			this.sysStartButton.Size = new System.Drawing.Size(40, 23);
			this.sysStartButton.TabIndex = 2;
			this.sysStartButton.Text = "启动";
			this.sysStartButton.UseVisualStyleBackColor = true;
			this.sysStartButton.Click += new System.EventHandler(this.sysStartButton_Click);
			// 
			// sysStateLabel
			// 
			this.sysStateLabel.AutoSize = true;
			this.sysStateLabel.Location = new System.Drawing.Point(68, 19);
			this.sysStateLabel.Name = "sysStateLabel";
			this.sysStateLabel.Size = new System.Drawing.Size(29, 12);
			this.sysStateLabel.TabIndex = 1;
			this.sysStateLabel.Text = "停止";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 19);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(53, 12);
			this.label6.TabIndex = 0;
			this.label6.Text = "当前状态";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.toolStrip1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 592);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(983, 27);
			this.panel2.TabIndex = 1;
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel7,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.versionNameToolStripLabel,
            this.toolStripSeparator1,
            this.toolStripLabel3,
            this.qqToolStripLabel,
            this.toolStripSeparator2,
            this.weixinToolStripLabel,
            this.toolStripSeparator5,
            this.ExitToolStripButton,
            this.toolStripSeparator4,
            this.reverseToolStripButton,
            this.toolStripSeparator6,
            this.updateToolStripLabel,
            this.updateFlagToolStripLabel});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(983, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripLabel7
			// 
			this.toolStripLabel7.Name = "toolStripLabel7";
			this.toolStripLabel7.Size = new System.Drawing.Size(132, 22);
			this.toolStripLabel7.Text = "示例工作室 技术支持";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(51, 22);
			this.toolStripLabel1.Text = "版本号: ";
			// 
			// versionNameToolStripLabel
			// 
			this.versionNameToolStripLabel.Name = "versionNameToolStripLabel";
			this.versionNameToolStripLabel.Size = new System.Drawing.Size(25, 22);
			this.versionNameToolStripLabel.Text = "1.0";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(95, 22);
			this.toolStripLabel3.Text = "交流反馈QQ群: ";
			// 
			// qqToolStripLabel
			// 
			this.qqToolStripLabel.IsLink = true;
			this.qqToolStripLabel.Name = "qqToolStripLabel";
			this.qqToolStripLabel.Size = new System.Drawing.Size(71, 22);
			this.qqToolStripLabel.Text = "100000000";
			this.qqToolStripLabel.Click += new System.EventHandler(this.qqToolStripLabel_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// weixinToolStripLabel
			// 
			this.weixinToolStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.weixinToolStripLabel.Image = ((System.Drawing.Image)(resources.GetObject("weixinToolStripLabel.Image")));
			this.weixinToolStripLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.weixinToolStripLabel.Name = "weixinToolStripLabel";
			this.weixinToolStripLabel.Size = new System.Drawing.Size(124, 22);
			this.weixinToolStripLabel.Text = "微信公众号: example";
			this.weixinToolStripLabel.Click += new System.EventHandler(this.weixinToolStripLabel_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// ExitToolStripButton
			// 
			this.ExitToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.ExitToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ExitToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ExitToolStripButton.Image")));
			this.ExitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExitToolStripButton.Name = "ExitToolStripButton";
			this.ExitToolStripButton.Size = new System.Drawing.Size(36, 22);
			this.ExitToolStripButton.Text = "退出";
			this.ExitToolStripButton.Click += new System.EventHandler(this.ExitToolStripButton_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// reverseToolStripButton
			// 
			this.reverseToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.reverseToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.reverseToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("reverseToolStripButton.Image")));
			this.reverseToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.reverseToolStripButton.Name = "reverseToolStripButton";
			this.reverseToolStripButton.Size = new System.Drawing.Size(84, 22);
			this.reverseToolStripButton.Text = "恢复默认设置";
			this.reverseToolStripButton.Click += new System.EventHandler(this.reverseToolStripButton_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// updateToolStripLabel
			// 
			this.updateToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.updateToolStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.updateToolStripLabel.Image = ((System.Drawing.Image)(resources.GetObject("updateToolStripLabel.Image")));
			this.updateToolStripLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.updateToolStripLabel.Name = "updateToolStripLabel";
			this.updateToolStripLabel.Size = new System.Drawing.Size(60, 22);
			this.updateToolStripLabel.Text = "检查更新";
			this.updateToolStripLabel.Click += new System.EventHandler(this.updateToolStripLabel_Click);
			// 
			// updateFlagToolStripLabel
			// 
			this.updateFlagToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.updateFlagToolStripLabel.BackColor = System.Drawing.SystemColors.Control;
			this.updateFlagToolStripLabel.ForeColor = System.Drawing.Color.Red;
			this.updateFlagToolStripLabel.Name = "updateFlagToolStripLabel";
			this.updateFlagToolStripLabel.Size = new System.Drawing.Size(68, 22);
			this.updateFlagToolStripLabel.Text = "发现新版本";
			this.updateFlagToolStripLabel.Visible = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tabControl2);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 207);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(332, 385);
			this.panel3.TabIndex = 2;
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabPage5);
			this.tabControl2.Controls.Add(this.tabPage10);
			this.tabControl2.Controls.Add(this.tabPage6);
			this.tabControl2.Controls.Add(this.tabPage7);
			this.tabControl2.Controls.Add(this.tabPage8);
			this.tabControl2.Controls.Add(this.tabPage9);
			this.tabControl2.Location = new System.Drawing.Point(6, 6);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(323, 380);
			this.tabControl2.TabIndex = 0;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.groupBox15);
			this.tabPage5.Controls.Add(this.groupBox14);
			this.tabPage5.Controls.Add(this.groupBox6);
			this.tabPage5.Controls.Add(this.groupBox5);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(315, 354);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "点歌";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// groupBox15
			// 
			this.groupBox15.Controls.Add(this.onlyIdlelistCheckBox);
			this.groupBox15.Controls.Add(this.orderMaxTextBox);
			this.groupBox15.Controls.Add(this.orderMaxCheckBox);
			this.groupBox15.Controls.Add(this.queryBalanceCheckBox);
			this.groupBox15.Location = new System.Drawing.Point(6, 273);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(300, 78);
			this.groupBox15.TabIndex = 18;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "点歌限制";
			// 
			// orderMaxTextBox
			// 
			this.orderMaxTextBox.Location = new System.Drawing.Point(233, 54);
			this.orderMaxTextBox.Name = "orderMaxTextBox";
			this.orderMaxTextBox.Size = new System.Drawing.Size(31, 21);
			this.orderMaxTextBox.TabIndex = 17;
			this.orderMaxTextBox.Text = "100";
			this.orderMaxTextBox.TextChanged += new System.EventHandler(this.orderMaxTextBox_TextChanged);
			// 
			// orderMaxCheckBox
			// 
			this.orderMaxCheckBox.AutoSize = true;
			this.orderMaxCheckBox.Location = new System.Drawing.Point(6, 57);
			this.orderMaxCheckBox.Name = "orderMaxCheckBox";
			this.orderMaxCheckBox.Size = new System.Drawing.Size(294, 16);
			this.orderMaxCheckBox.TabIndex = 16;
			this.orderMaxCheckBox.Text = "启用点歌上限, 点播列表最多允许添加         首";
			this.orderMaxCheckBox.UseVisualStyleBackColor = true;
			this.orderMaxCheckBox.Click += new System.EventHandler(this.orderMaxCheckBox_Click);
			// 
			// queryBalanceCheckBox
			// 
			this.queryBalanceCheckBox.AutoSize = true;
			this.queryBalanceCheckBox.Location = new System.Drawing.Point(6, 18);
			this.queryBalanceCheckBox.Name = "queryBalanceCheckBox";
			this.queryBalanceCheckBox.Size = new System.Drawing.Size(120, 16);
			this.queryBalanceCheckBox.TabIndex = 14;
			this.queryBalanceCheckBox.Text = "允许用户查询余额";
			this.toolTip1.SetToolTip(this.queryBalanceCheckBox, "返回值分别为免费礼物余额和付费礼物余额");
			this.queryBalanceCheckBox.UseVisualStyleBackColor = true;
			this.queryBalanceCheckBox.Click += new System.EventHandler(this.queryBalanceCheckBox_Click);
			// 
			// groupBox14
			// 
			this.groupBox14.Controls.Add(this.autoStartGiftstatCheckBox);
			this.groupBox14.Controls.Add(this.showGiftstatButton);
			this.groupBox14.Location = new System.Drawing.Point(6, 224);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(300, 45);
			this.groupBox14.TabIndex = 17;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "赠送详情";
			// 
			// autoStartGiftstatCheckBox
			// 
			this.autoStartGiftstatCheckBox.AutoSize = true;
			this.autoStartGiftstatCheckBox.Location = new System.Drawing.Point(174, 18);
			this.autoStartGiftstatCheckBox.Name = "autoStartGiftstatCheckBox";
			this.autoStartGiftstatCheckBox.Size = new System.Drawing.Size(120, 16);
			this.autoStartGiftstatCheckBox.TabIndex = 15;
			this.autoStartGiftstatCheckBox.Text = "启动显示赠送详情";
			this.autoStartGiftstatCheckBox.UseVisualStyleBackColor = true;
			this.autoStartGiftstatCheckBox.Click += new System.EventHandler(this.autoStartGiftstatCheckBox_Click);
			// 
			// showGiftstatButton
			// 
			this.showGiftstatButton.Location = new System.Drawing.Point(6, 14);
			this.showGiftstatButton.Name = "showGiftstatButton";
			this.showGiftstatButton.Size = new System.Drawing.Size(124, 23);
			this.showGiftstatButton.TabIndex = 0;
			this.showGiftstatButton.Text = "显示礼物赠送详情";
			this.showGiftstatButton.UseVisualStyleBackColor = true;
			this.showGiftstatButton.Click += new System.EventHandler(this.showGiftstatButton_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.coldSongLengthMinuteTextBox);
			this.groupBox6.Controls.Add(this.coldSongLengthCheckBox);
			this.groupBox6.Controls.Add(this.coldSameUserSecondTextBox);
			this.groupBox6.Controls.Add(this.coldSameUserCheckBox);
			this.groupBox6.Location = new System.Drawing.Point(6, 148);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(300, 72);
			this.groupBox6.TabIndex = 15;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "点歌冷却";
			// 
			// coldSongLengthMinuteTextBox
			// 
			this.coldSongLengthMinuteTextBox.Location = new System.Drawing.Point(161, 42);
			this.coldSongLengthMinuteTextBox.Name = "coldSongLengthMinuteTextBox";
			this.coldSongLengthMinuteTextBox.Size = new System.Drawing.Size(31, 21);
			this.coldSongLengthMinuteTextBox.TabIndex = 17;
			this.coldSongLengthMinuteTextBox.Text = "6";
			this.coldSongLengthMinuteTextBox.TextChanged += new System.EventHandler(this.coldSongLengthMinuteTextBox_TextChanged);
			// 
			// coldSongLengthCheckBox
			// 
			this.coldSongLengthCheckBox.AutoSize = true;
			this.coldSongLengthCheckBox.Checked = true;
			this.coldSongLengthCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.coldSongLengthCheckBox.Location = new System.Drawing.Point(6, 44);
			this.coldSongLengthCheckBox.Name = "coldSongLengthCheckBox";
			this.coldSongLengthCheckBox.Size = new System.Drawing.Size(258, 28);
			this.coldSongLengthCheckBox.TabIndex = 16;
			this.coldSongLengthCheckBox.Text = "每首歌的播放时间限制在         分钟内，\r\n超时将直接被切歌";
			this.coldSongLengthCheckBox.UseVisualStyleBackColor = true;
			this.coldSongLengthCheckBox.Click += new System.EventHandler(this.coldSongLengthCheckBox_Click);
			// 
			// coldSameUserSecondTextBox
			// 
			this.coldSameUserSecondTextBox.Location = new System.Drawing.Point(99, 17);
			this.coldSameUserSecondTextBox.Name = "coldSameUserSecondTextBox";
			this.coldSameUserSecondTextBox.Size = new System.Drawing.Size(26, 21);
			this.coldSameUserSecondTextBox.TabIndex = 15;
			this.coldSameUserSecondTextBox.Text = "60";
			this.coldSameUserSecondTextBox.TextChanged += new System.EventHandler(this.coldSameUserSecondTextBox_TextChanged);
			// 
			// coldSameUserCheckBox
			// 
			this.coldSameUserCheckBox.AutoSize = true;
			this.coldSameUserCheckBox.Checked = true;
			this.coldSameUserCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.coldSameUserCheckBox.Location = new System.Drawing.Point(6, 20);
			this.coldSameUserCheckBox.Name = "coldSameUserCheckBox";
			this.coldSameUserCheckBox.Size = new System.Drawing.Size(252, 16);
			this.coldSameUserCheckBox.TabIndex = 14;
			this.coldSameUserCheckBox.Text = "同一个用户在        秒内不允许连续点歌";
			this.coldSameUserCheckBox.UseVisualStyleBackColor = true;
			this.coldSameUserCheckBox.Click += new System.EventHandler(this.coldSameUserCheckBox_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.orderlimitRMFreeCheckBox);
			this.groupBox5.Controls.Add(this.grabSongCheckBox);
			this.groupBox5.Controls.Add(this.label18);
			this.groupBox5.Controls.Add(this.orderlimitPayGiftPriceTextBox);
			this.groupBox5.Controls.Add(this.orderlimitPayGiftCheckBox);
			this.groupBox5.Controls.Add(this.orderlimitFreeGiftPriceTextBox);
			this.groupBox5.Controls.Add(this.orderlimitFreeGiftCheckBox);
			this.groupBox5.Controls.Add(this.orderlimitAnybodyCheckBox);
			this.groupBox5.Location = new System.Drawing.Point(6, 4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(300, 139);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "点歌规则";
			// 
			// orderlimitRMFreeCheckBox
			// 
			this.orderlimitRMFreeCheckBox.AutoSize = true;
			this.orderlimitRMFreeCheckBox.Location = new System.Drawing.Point(114, 20);
			this.orderlimitRMFreeCheckBox.Name = "orderlimitRMFreeCheckBox";
			this.orderlimitRMFreeCheckBox.Size = new System.Drawing.Size(96, 16);
			this.orderlimitRMFreeCheckBox.TabIndex = 16;
			this.orderlimitRMFreeCheckBox.Text = "房管免费点歌";
			this.orderlimitRMFreeCheckBox.UseVisualStyleBackColor = true;
			this.orderlimitRMFreeCheckBox.Click += new System.EventHandler(this.orderlimitRMFreeCheckBox_Click);
			// 
			// grabSongCheckBox
			// 
			this.grabSongCheckBox.AutoSize = true;
			this.grabSongCheckBox.Location = new System.Drawing.Point(6, 115);
			this.grabSongCheckBox.Name = "grabSongCheckBox";
			this.grabSongCheckBox.Size = new System.Drawing.Size(240, 16);
			this.grabSongCheckBox.TabIndex = 14;
			this.grabSongCheckBox.Text = "抢歌模式，即待在歌曲播放完后开始点歌";
			this.grabSongCheckBox.UseVisualStyleBackColor = true;
			this.grabSongCheckBox.Click += new System.EventHandler(this.grabSongCheckBox_Click);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(6, 92);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(269, 12);
			this.label18.TabIndex = 13;
			this.label18.Text = "说明：如果要禁止某些用户不允许点歌，建议禁言";
			// 
			// orderlimitPayGiftPriceTextBox
			// 
			this.orderlimitPayGiftPriceTextBox.Location = new System.Drawing.Point(114, 41);
			this.orderlimitPayGiftPriceTextBox.Name = "orderlimitPayGiftPriceTextBox";
			this.orderlimitPayGiftPriceTextBox.Size = new System.Drawing.Size(27, 21);
			this.orderlimitPayGiftPriceTextBox.TabIndex = 12;
			this.orderlimitPayGiftPriceTextBox.Text = "2";
			this.orderlimitPayGiftPriceTextBox.TextChanged += new System.EventHandler(this.orderlimitPayGiftPriceTextBox_TextChanged);
			// 
			// orderlimitPayGiftCheckBox
			// 
			this.orderlimitPayGiftCheckBox.AutoSize = true;
			this.orderlimitPayGiftCheckBox.Location = new System.Drawing.Point(6, 44);
			this.orderlimitPayGiftCheckBox.Name = "orderlimitPayGiftCheckBox";
			this.orderlimitPayGiftCheckBox.Size = new System.Drawing.Size(270, 16);
			this.orderlimitPayGiftCheckBox.TabIndex = 11;
			this.orderlimitPayGiftCheckBox.Text = "当赠送礼物达到         鱼翅，可以点一首歌";
			this.orderlimitPayGiftCheckBox.UseVisualStyleBackColor = true;
			this.orderlimitPayGiftCheckBox.Click += new System.EventHandler(this.orderlimitPayGiftCheckBox_Click);
			// 
			// orderlimitFreeGiftPriceTextBox
			// 
			this.orderlimitFreeGiftPriceTextBox.Location = new System.Drawing.Point(114, 65);
			this.orderlimitFreeGiftPriceTextBox.Name = "orderlimitFreeGiftPriceTextBox";
			this.orderlimitFreeGiftPriceTextBox.Size = new System.Drawing.Size(27, 21);
			this.orderlimitFreeGiftPriceTextBox.TabIndex = 10;
			this.orderlimitFreeGiftPriceTextBox.Text = "200";
			this.orderlimitFreeGiftPriceTextBox.TextChanged += new System.EventHandler(this.orderlimitFreeGiftPriceTextBox_TextChanged);
			// 
			// orderlimitFreeGiftCheckBox
			// 
			this.orderlimitFreeGiftCheckBox.AutoSize = true;
			this.orderlimitFreeGiftCheckBox.Location = new System.Drawing.Point(6, 66);
			this.orderlimitFreeGiftCheckBox.Name = "orderlimitFreeGiftCheckBox";
			this.orderlimitFreeGiftCheckBox.Size = new System.Drawing.Size(270, 16);
			this.orderlimitFreeGiftCheckBox.TabIndex = 9;
			this.orderlimitFreeGiftCheckBox.Text = "当赠送礼物达到         鱼丸，可以点一首歌";
			this.orderlimitFreeGiftCheckBox.UseVisualStyleBackColor = true;
			this.orderlimitFreeGiftCheckBox.Click += new System.EventHandler(this.orderlimitFreeGiftCheckBox_Click);
			// 
			// orderlimitAnybodyCheckBox
			// 
			this.orderlimitAnybodyCheckBox.AutoSize = true;
			this.orderlimitAnybodyCheckBox.Checked = true;
			this.orderlimitAnybodyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.orderlimitAnybodyCheckBox.Location = new System.Drawing.Point(6, 20);
			this.orderlimitAnybodyCheckBox.Name = "orderlimitAnybodyCheckBox";
			this.orderlimitAnybodyCheckBox.Size = new System.Drawing.Size(72, 16);
			this.orderlimitAnybodyCheckBox.TabIndex = 8;
			this.orderlimitAnybodyCheckBox.Text = "免费点歌";
			this.orderlimitAnybodyCheckBox.UseVisualStyleBackColor = true;
			this.orderlimitAnybodyCheckBox.Click += new System.EventHandler(this.orderlimitAnybodyCheckBox_Click);
			// 
			// tabPage10
			// 
			this.tabPage10.Controls.Add(this.groupBox12);
			this.tabPage10.Controls.Add(this.groupBox4);
			this.tabPage10.Location = new System.Drawing.Point(4, 22);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Size = new System.Drawing.Size(315, 354);
			this.tabPage10.TabIndex = 5;
			this.tabPage10.Text = "切歌";
			this.tabPage10.UseVisualStyleBackColor = true;
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.cutmodePayGiftPriceTextBox);
			this.groupBox12.Controls.Add(this.cutmodePayGiftCheckBox);
			this.groupBox12.Controls.Add(this.cutmodeFreeGiftPriceTextBox);
			this.groupBox12.Controls.Add(this.cutmodeFreeGiftCheckBox);
			this.groupBox12.Controls.Add(this.cutmodeRMCheckBox);
			this.groupBox12.Location = new System.Drawing.Point(6, 167);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(300, 133);
			this.groupBox12.TabIndex = 15;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "切歌模式";
			// 
			// cutmodePayGiftPriceTextBox
			// 
			this.cutmodePayGiftPriceTextBox.Location = new System.Drawing.Point(88, 40);
			this.cutmodePayGiftPriceTextBox.Name = "cutmodePayGiftPriceTextBox";
			this.cutmodePayGiftPriceTextBox.Size = new System.Drawing.Size(31, 21);
			this.cutmodePayGiftPriceTextBox.TabIndex = 17;
			this.cutmodePayGiftPriceTextBox.Text = "5";
			this.cutmodePayGiftPriceTextBox.TextChanged += new System.EventHandler(this.cutmodePayGiftPriceTextBox_TextChanged);
			this.cutmodePayGiftPriceTextBox.VisibleChanged += new System.EventHandler(this.cutmodePayGiftPriceTextBox_VisibleChanged);
			// 
			// cutmodePayGiftCheckBox
			// 
			this.cutmodePayGiftCheckBox.AutoSize = true;
			this.cutmodePayGiftCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cutmodePayGiftCheckBox.Checked = true;
			this.cutmodePayGiftCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cutmodePayGiftCheckBox.Location = new System.Drawing.Point(6, 43);
			this.cutmodePayGiftCheckBox.Name = "cutmodePayGiftCheckBox";
			this.cutmodePayGiftCheckBox.Size = new System.Drawing.Size(276, 40);
			this.cutmodePayGiftCheckBox.TabIndex = 16;
			this.cutmodePayGiftCheckBox.Text = "当用户花费        鱼翅并输入特定关键词后，\r\n\r\n可以立刻切歌";
			this.cutmodePayGiftCheckBox.UseVisualStyleBackColor = true;
			this.cutmodePayGiftCheckBox.CheckedChanged += new System.EventHandler(this.cutmodePayGiftCheckBox_CheckedChanged);
			this.cutmodePayGiftCheckBox.Click += new System.EventHandler(this.cutmodePayGiftCheckBox_Click);
			// 
			// cutmodeFreeGiftPriceTextBox
			// 
			this.cutmodeFreeGiftPriceTextBox.Location = new System.Drawing.Point(88, 88);
			this.cutmodeFreeGiftPriceTextBox.Name = "cutmodeFreeGiftPriceTextBox";
			this.cutmodeFreeGiftPriceTextBox.Size = new System.Drawing.Size(31, 21);
			this.cutmodeFreeGiftPriceTextBox.TabIndex = 15;
			this.cutmodeFreeGiftPriceTextBox.Text = "500";
			this.cutmodeFreeGiftPriceTextBox.TextChanged += new System.EventHandler(this.cutmodeFreeGiftPriceTextBox_TextChanged);
			// 
			// cutmodeFreeGiftCheckBox
			// 
			this.cutmodeFreeGiftCheckBox.AutoSize = true;
			this.cutmodeFreeGiftCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.cutmodeFreeGiftCheckBox.Checked = true;
			this.cutmodeFreeGiftCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cutmodeFreeGiftCheckBox.Location = new System.Drawing.Point(6, 91);
			this.cutmodeFreeGiftCheckBox.Name = "cutmodeFreeGiftCheckBox";
			this.cutmodeFreeGiftCheckBox.Size = new System.Drawing.Size(276, 40);
			this.cutmodeFreeGiftCheckBox.TabIndex = 14;
			this.cutmodeFreeGiftCheckBox.Text = "当用户花费        鱼丸并输入特定关键词后，\r\n\r\n可以立刻切歌";
			this.cutmodeFreeGiftCheckBox.UseVisualStyleBackColor = true;
			this.cutmodeFreeGiftCheckBox.Click += new System.EventHandler(this.cutmodeFreeGiftCheckBox_Click);
			// 
			// cutmodeRMCheckBox
			// 
			this.cutmodeRMCheckBox.AutoSize = true;
			this.cutmodeRMCheckBox.Checked = true;
			this.cutmodeRMCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cutmodeRMCheckBox.Location = new System.Drawing.Point(6, 20);
			this.cutmodeRMCheckBox.Name = "cutmodeRMCheckBox";
			this.cutmodeRMCheckBox.Size = new System.Drawing.Size(240, 16);
			this.cutmodeRMCheckBox.TabIndex = 13;
			this.cutmodeRMCheckBox.Text = "房管并输入特定关键词后，可以免费切歌";
			this.cutmodeRMCheckBox.UseVisualStyleBackColor = true;
			this.cutmodeRMCheckBox.Click += new System.EventHandler(this.cutmodeRMCheckBox_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.priormodePayGiftPriceTextBox);
			this.groupBox4.Controls.Add(this.priormodePayGiftCheckBox);
			this.groupBox4.Controls.Add(this.priormodeFreeGiftPriceTextBox);
			this.groupBox4.Controls.Add(this.priormodeFreeGiftCheckBox);
			this.groupBox4.Controls.Add(this.priormodeRMCheckBox);
			this.groupBox4.Location = new System.Drawing.Point(6, 6);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(300, 155);
			this.groupBox4.TabIndex = 14;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "优先模式";
			// 
			// priormodePayGiftPriceTextBox
			// 
			this.priormodePayGiftPriceTextBox.Location = new System.Drawing.Point(88, 56);
			this.priormodePayGiftPriceTextBox.Name = "priormodePayGiftPriceTextBox";
			this.priormodePayGiftPriceTextBox.Size = new System.Drawing.Size(31, 21);
			this.priormodePayGiftPriceTextBox.TabIndex = 17;
			this.priormodePayGiftPriceTextBox.Text = "5";
			this.priormodePayGiftPriceTextBox.TextChanged += new System.EventHandler(this.priormodePayGiftPriceTextBox_TextChanged);
			// 
			// priormodePayGiftCheckBox
			// 
			this.priormodePayGiftCheckBox.AutoSize = true;
			this.priormodePayGiftCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.priormodePayGiftCheckBox.Checked = true;
			this.priormodePayGiftCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.priormodePayGiftCheckBox.Location = new System.Drawing.Point(6, 59);
			this.priormodePayGiftCheckBox.Name = "priormodePayGiftCheckBox";
			this.priormodePayGiftCheckBox.Size = new System.Drawing.Size(276, 40);
			this.priormodePayGiftCheckBox.TabIndex = 16;
			this.priormodePayGiftCheckBox.Text = "当用户花费        鱼翅并输入特定关键词后，\r\n\r\n可以下一首播放该歌曲";
			this.priormodePayGiftCheckBox.UseVisualStyleBackColor = true;
			this.priormodePayGiftCheckBox.Click += new System.EventHandler(this.priormodePayGiftCheckBox_Click);
			// 
			// priormodeFreeGiftPriceTextBox
			// 
			this.priormodeFreeGiftPriceTextBox.Location = new System.Drawing.Point(88, 103);
			this.priormodeFreeGiftPriceTextBox.Name = "priormodeFreeGiftPriceTextBox";
			this.priormodeFreeGiftPriceTextBox.Size = new System.Drawing.Size(31, 21);
			this.priormodeFreeGiftPriceTextBox.TabIndex = 15;
			this.priormodeFreeGiftPriceTextBox.Text = "500";
			this.priormodeFreeGiftPriceTextBox.TextChanged += new System.EventHandler(this.priormodeFreeGiftPriceTextBox_TextChanged);
			// 
			// priormodeFreeGiftCheckBox
			// 
			this.priormodeFreeGiftCheckBox.AutoSize = true;
			this.priormodeFreeGiftCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.priormodeFreeGiftCheckBox.Checked = true;
			this.priormodeFreeGiftCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.priormodeFreeGiftCheckBox.Location = new System.Drawing.Point(6, 106);
			this.priormodeFreeGiftCheckBox.Name = "priormodeFreeGiftCheckBox";
			this.priormodeFreeGiftCheckBox.Size = new System.Drawing.Size(276, 40);
			this.priormodeFreeGiftCheckBox.TabIndex = 14;
			this.priormodeFreeGiftCheckBox.Text = "当用户花费        鱼丸并输入特定关键词后，\r\n\r\n可以下一首播放该歌曲";
			this.priormodeFreeGiftCheckBox.UseVisualStyleBackColor = true;
			this.priormodeFreeGiftCheckBox.Click += new System.EventHandler(this.priormodeFreeGiftCheckBox_Click);
			// 
			// priormodeRMCheckBox
			// 
			this.priormodeRMCheckBox.AutoSize = true;
			this.priormodeRMCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.priormodeRMCheckBox.Checked = true;
			this.priormodeRMCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.priormodeRMCheckBox.Location = new System.Drawing.Point(6, 20);
			this.priormodeRMCheckBox.Name = "priormodeRMCheckBox";
			this.priormodeRMCheckBox.Size = new System.Drawing.Size(276, 28);
			this.priormodeRMCheckBox.TabIndex = 13;
			this.priormodeRMCheckBox.Text = "房管可以并输入特定关键词后，免费优先歌曲至\r\n下一首播放";
			this.priormodeRMCheckBox.UseVisualStyleBackColor = true;
			this.priormodeRMCheckBox.Click += new System.EventHandler(this.priormodeRMCheckBox_Click);
			// 
			// tabPage6
			// 
			this.tabPage6.Controls.Add(this.groupBox2);
			this.tabPage6.Location = new System.Drawing.Point(4, 22);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage6.Size = new System.Drawing.Size(315, 354);
			this.tabPage6.TabIndex = 1;
			this.tabPage6.Text = "字体";
			this.tabPage6.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.isUnicoideCheckbox);
			this.groupBox2.Controls.Add(this.outLineAlphaTextBox);
			this.groupBox2.Controls.Add(this.label21);
			this.groupBox2.Controls.Add(this.outlineSizeValueNumericUpDown);
			this.groupBox2.Controls.Add(this.label20);
			this.groupBox2.Controls.Add(this.outlineColorPanel);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.useOutLineCheckBox);
			this.groupBox2.Controls.Add(this.isUCheckBox);
			this.groupBox2.Controls.Add(this.isBCheckBox);
			this.groupBox2.Controls.Add(this.isICheckBox);
			this.groupBox2.Controls.Add(this.sizeNumericUpDown);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.backGroundAlphaTextBox);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.foreColorAplhaTextBox);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.fontButton);
			this.groupBox2.Controls.Add(this.backgroundPanel);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.foreColorPanel);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Location = new System.Drawing.Point(6, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(300, 232);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "字体";
			// 
			// isUnicoideCheckbox
			// 
			this.isUnicoideCheckbox.AutoSize = true;
			this.isUnicoideCheckbox.Location = new System.Drawing.Point(6, 202);
			this.isUnicoideCheckbox.Name = "isUnicoideCheckbox";
			this.isUnicoideCheckbox.Size = new System.Drawing.Size(72, 16);
			this.isUnicoideCheckbox.TabIndex = 2;
			this.isUnicoideCheckbox.Text = "兼容字符";
			this.isUnicoideCheckbox.UseVisualStyleBackColor = true;
			this.isUnicoideCheckbox.Visible = false;
			this.isUnicoideCheckbox.CheckedChanged += new System.EventHandler(this.isUnicoideCheckbox_CheckedChanged);
			this.isUnicoideCheckbox.Click += new System.EventHandler(this.isUnicoideCheckbox_Click);
			// 
			// outLineAlphaTextBox
			// 
			this.outLineAlphaTextBox.Location = new System.Drawing.Point(234, 170);
			this.outLineAlphaTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.outLineAlphaTextBox.Name = "outLineAlphaTextBox";
			this.outLineAlphaTextBox.Size = new System.Drawing.Size(51, 21);
			this.outLineAlphaTextBox.TabIndex = 44;
			this.outLineAlphaTextBox.Text = "100";
			this.outLineAlphaTextBox.TextChanged += new System.EventHandler(this.outLineAlpha_TextChanged);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(163, 174);
			this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(53, 12);
			this.label21.TabIndex = 43;
			this.label21.Text = "不透明度";
			// 
			// outlineSizeValueNumericUpDown
			// 
			this.outlineSizeValueNumericUpDown.Location = new System.Drawing.Point(234, 140);
			this.outlineSizeValueNumericUpDown.Margin = new System.Windows.Forms.Padding(2);
			this.outlineSizeValueNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.outlineSizeValueNumericUpDown.Name = "outlineSizeValueNumericUpDown";
			this.outlineSizeValueNumericUpDown.Size = new System.Drawing.Size(51, 21);
			this.outlineSizeValueNumericUpDown.TabIndex = 42;
			this.outlineSizeValueNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.outlineSizeValueNumericUpDown.ValueChanged += new System.EventHandler(this.outlineSizeValue_ValueChanged);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(175, 144);
			this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(29, 12);
			this.label20.TabIndex = 41;
			this.label20.Text = "宽度";
			// 
			// outlineColorPanel
			// 
			this.outlineColorPanel.BackColor = System.Drawing.Color.Gray;
			this.outlineColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.outlineColorPanel.Location = new System.Drawing.Point(50, 170);
			this.outlineColorPanel.Margin = new System.Windows.Forms.Padding(2);
			this.outlineColorPanel.Name = "outlineColorPanel";
			this.outlineColorPanel.Size = new System.Drawing.Size(100, 20);
			this.outlineColorPanel.TabIndex = 38;
			this.outlineColorPanel.Click += new System.EventHandler(this.outlineColorPanel_Click);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(6, 174);
			this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(41, 12);
			this.label19.TabIndex = 40;
			this.label19.Text = "描边色";
			// 
			// useOutLineCheckBox
			// 
			this.useOutLineCheckBox.AutoSize = true;
			this.useOutLineCheckBox.Location = new System.Drawing.Point(6, 142);
			this.useOutLineCheckBox.Margin = new System.Windows.Forms.Padding(2);
			this.useOutLineCheckBox.Name = "useOutLineCheckBox";
			this.useOutLineCheckBox.Size = new System.Drawing.Size(72, 16);
			this.useOutLineCheckBox.TabIndex = 39;
			this.useOutLineCheckBox.Text = "使用描边";
			this.useOutLineCheckBox.UseVisualStyleBackColor = true;
			this.useOutLineCheckBox.CheckedChanged += new System.EventHandler(this.useOutLineCheckBox_CheckedChanged);
			// 
			// isUCheckBox
			// 
			this.isUCheckBox.AutoSize = true;
			this.isUCheckBox.Location = new System.Drawing.Point(138, 110);
			this.isUCheckBox.Margin = new System.Windows.Forms.Padding(2);
			this.isUCheckBox.Name = "isUCheckBox";
			this.isUCheckBox.Size = new System.Drawing.Size(60, 16);
			this.isUCheckBox.TabIndex = 30;
			this.isUCheckBox.Text = "下划线";
			this.isUCheckBox.UseVisualStyleBackColor = true;
			this.isUCheckBox.CheckedChanged += new System.EventHandler(this.isU_CheckedChanged);
			// 
			// isBCheckBox
			// 
			this.isBCheckBox.AutoSize = true;
			this.isBCheckBox.Location = new System.Drawing.Point(6, 110);
			this.isBCheckBox.Margin = new System.Windows.Forms.Padding(2);
			this.isBCheckBox.Name = "isBCheckBox";
			this.isBCheckBox.Size = new System.Drawing.Size(48, 16);
			this.isBCheckBox.TabIndex = 29;
			this.isBCheckBox.Text = "加粗";
			this.isBCheckBox.UseVisualStyleBackColor = true;
			this.isBCheckBox.CheckedChanged += new System.EventHandler(this.isB_CheckedChanged);
			// 
			// isICheckBox
			// 
			this.isICheckBox.AutoSize = true;
			this.isICheckBox.Location = new System.Drawing.Point(72, 110);
			this.isICheckBox.Margin = new System.Windows.Forms.Padding(2);
			this.isICheckBox.Name = "isICheckBox";
			this.isICheckBox.Size = new System.Drawing.Size(48, 16);
			this.isICheckBox.TabIndex = 28;
			this.isICheckBox.Text = "斜体";
			this.isICheckBox.UseVisualStyleBackColor = true;
			this.isICheckBox.CheckedChanged += new System.EventHandler(this.isI_CheckedChanged);
			// 
			// sizeNumericUpDown
			// 
			this.sizeNumericUpDown.Location = new System.Drawing.Point(234, 22);
			this.sizeNumericUpDown.Margin = new System.Windows.Forms.Padding(2);
			this.sizeNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.sizeNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.sizeNumericUpDown.Name = "sizeNumericUpDown";
			this.sizeNumericUpDown.Size = new System.Drawing.Size(50, 21);
			this.sizeNumericUpDown.TabIndex = 27;
			this.sizeNumericUpDown.Value = new decimal(new int[] {
            42,
            0,
            0,
            0});
			this.sizeNumericUpDown.ValueChanged += new System.EventHandler(this.sizeNumericUpDown_ValueChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(175, 26);
			this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(29, 12);
			this.label13.TabIndex = 26;
			this.label13.Text = "大小";
			// 
			// backGroundAlphaTextBox
			// 
			this.backGroundAlphaTextBox.Location = new System.Drawing.Point(234, 78);
			this.backGroundAlphaTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.backGroundAlphaTextBox.Name = "backGroundAlphaTextBox";
			this.backGroundAlphaTextBox.Size = new System.Drawing.Size(51, 21);
			this.backGroundAlphaTextBox.TabIndex = 25;
			this.backGroundAlphaTextBox.Text = "0";
			this.backGroundAlphaTextBox.TextChanged += new System.EventHandler(this.backGroundAlpha_TextChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(151, 82);
			this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(77, 12);
			this.label14.TabIndex = 24;
			this.label14.Text = "背景不透明度";
			// 
			// foreColorAplhaTextBox
			// 
			this.foreColorAplhaTextBox.Location = new System.Drawing.Point(234, 50);
			this.foreColorAplhaTextBox.Margin = new System.Windows.Forms.Padding(2);
			this.foreColorAplhaTextBox.Name = "foreColorAplhaTextBox";
			this.foreColorAplhaTextBox.Size = new System.Drawing.Size(51, 21);
			this.foreColorAplhaTextBox.TabIndex = 23;
			this.foreColorAplhaTextBox.Text = "100";
			this.foreColorAplhaTextBox.TextChanged += new System.EventHandler(this.foreColorAplha_TextChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(163, 54);
			this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(53, 12);
			this.label15.TabIndex = 22;
			this.label15.Text = "不透明度";
			// 
			// fontButton
			// 
			this.fontButton.Location = new System.Drawing.Point(50, 22);
			this.fontButton.Margin = new System.Windows.Forms.Padding(2);
			this.fontButton.Name = "fontButton";
			this.fontButton.Size = new System.Drawing.Size(100, 20);
			this.fontButton.TabIndex = 21;
			this.fontButton.Text = "宋体";
			this.fontButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.fontButton.UseVisualStyleBackColor = true;
			this.fontButton.TextChanged += new System.EventHandler(this.fontButton_TextChanged);
			this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BackColor = System.Drawing.Color.Black;
			this.backgroundPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.backgroundPanel.Location = new System.Drawing.Point(50, 78);
			this.backgroundPanel.Margin = new System.Windows.Forms.Padding(2);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(100, 20);
			this.backgroundPanel.TabIndex = 19;
			this.backgroundPanel.Click += new System.EventHandler(this.backgroundPanel_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 82);
			this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(29, 12);
			this.label11.TabIndex = 20;
			this.label11.Text = "背景";
			// 
			// foreColorPanel
			// 
			this.foreColorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.foreColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.foreColorPanel.Location = new System.Drawing.Point(50, 50);
			this.foreColorPanel.Margin = new System.Windows.Forms.Padding(2);
			this.foreColorPanel.Name = "foreColorPanel";
			this.foreColorPanel.Size = new System.Drawing.Size(100, 20);
			this.foreColorPanel.TabIndex = 18;
			this.foreColorPanel.Click += new System.EventHandler(this.foreColorPanel_Click);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 54);
			this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(29, 12);
			this.label12.TabIndex = 17;
			this.label12.Text = "颜色";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(6, 26);
			this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(29, 12);
			this.label16.TabIndex = 16;
			this.label16.Text = "字体";
			// 
			// tabPage7
			// 
			this.tabPage7.Controls.Add(this.tabControl1);
			this.tabPage7.Location = new System.Drawing.Point(4, 22);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Size = new System.Drawing.Size(315, 354);
			this.tabPage7.TabIndex = 2;
			this.tabPage7.Text = "显示";
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage11);
			this.tabControl1.Controls.Add(this.tabPage12);
			this.tabControl1.Location = new System.Drawing.Point(5, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(307, 348);
			this.tabControl1.TabIndex = 5;
			// 
			// tabPage11
			// 
			this.tabPage11.Controls.Add(this.obsShowAdvancePanel);
			this.tabPage11.Controls.Add(this.obsShowBasicPanel);
			this.tabPage11.Controls.Add(this.obsShowAdvanceRadioButton);
			this.tabPage11.Controls.Add(this.obsShowBasicRadioButton);
			this.tabPage11.Location = new System.Drawing.Point(4, 22);
			this.tabPage11.Name = "tabPage11";
			this.tabPage11.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage11.Size = new System.Drawing.Size(299, 322);
			this.tabPage11.TabIndex = 0;
			this.tabPage11.Text = "显示设置";
			this.tabPage11.UseVisualStyleBackColor = true;
			// 
			// obsShowAdvancePanel
			// 
			this.obsShowAdvancePanel.Controls.Add(this.obsShowAdvanceTipButton);
			this.obsShowAdvancePanel.Controls.Add(this.groupBox7);
			this.obsShowAdvancePanel.Controls.Add(this.obsShowAdvanceRichTextBox);
			this.obsShowAdvancePanel.Controls.Add(this.label32);
			this.obsShowAdvancePanel.Location = new System.Drawing.Point(0, 24);
			this.obsShowAdvancePanel.Name = "obsShowAdvancePanel";
			this.obsShowAdvancePanel.Size = new System.Drawing.Size(296, 302);
			this.obsShowAdvancePanel.TabIndex = 7;
			// 
			// obsShowAdvanceTipButton
			// 
			this.obsShowAdvanceTipButton.Font = new System.Drawing.Font("宋体", 9F);
			this.obsShowAdvanceTipButton.Location = new System.Drawing.Point(247, 2);
			this.obsShowAdvanceTipButton.Margin = new System.Windows.Forms.Padding(0);
			this.obsShowAdvanceTipButton.Name = "obsShowAdvanceTipButton";
			this.obsShowAdvanceTipButton.Size = new System.Drawing.Size(42, 22);
			this.obsShowAdvanceTipButton.TabIndex = 31;
			this.obsShowAdvanceTipButton.Text = "说明";
			this.obsShowAdvanceTipButton.UseVisualStyleBackColor = true;
			this.obsShowAdvanceTipButton.Click += new System.EventHandler(this.obsShowAdvanceTipButton_Click);
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.obsShowAdvanceNoOrderTextBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceNoOrderCheckBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceLyricMaxWordsTextBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceLyricMaxCheckBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceLyricMaxTextBox);
			this.groupBox7.Controls.Add(this.label34);
			this.groupBox7.Controls.Add(this.obsShowAdvanceInfoMaxTextBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceOverlengthNewLineRadioButton);
			this.groupBox7.Controls.Add(this.obsShowAdvanceInfoMaxCheckBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceArtistsMaxTextBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceArtistsMaxCheckBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceOverlengthOmitRadioButton);
			this.groupBox7.Controls.Add(this.obsShowAdvanceTitleMaxTextBox);
			this.groupBox7.Controls.Add(this.obsShowAdvanceTitleMaxCheckBox);
			this.groupBox7.Controls.Add(this.label35);
			this.groupBox7.Location = new System.Drawing.Point(1, 140);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(292, 169);
			this.groupBox7.TabIndex = 24;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "自定义设置";
			// 
			// obsShowAdvanceNoOrderTextBox
			// 
			this.obsShowAdvanceNoOrderTextBox.Location = new System.Drawing.Point(22, 135);
			this.obsShowAdvanceNoOrderTextBox.Name = "obsShowAdvanceNoOrderTextBox";
			this.obsShowAdvanceNoOrderTextBox.Size = new System.Drawing.Size(263, 21);
			this.obsShowAdvanceNoOrderTextBox.TabIndex = 38;
			this.obsShowAdvanceNoOrderTextBox.Text = "无人点歌, 下一首播放空闲列表";
			this.obsShowAdvanceNoOrderTextBox.TextChanged += new System.EventHandler(this.obsShowAdvanceNoOrderTextBox_TextChanged);
			// 
			// obsShowAdvanceNoOrderCheckBox
			// 
			this.obsShowAdvanceNoOrderCheckBox.AutoSize = true;
			this.obsShowAdvanceNoOrderCheckBox.Location = new System.Drawing.Point(7, 119);
			this.obsShowAdvanceNoOrderCheckBox.Name = "obsShowAdvanceNoOrderCheckBox";
			this.obsShowAdvanceNoOrderCheckBox.Size = new System.Drawing.Size(258, 16);
			this.obsShowAdvanceNoOrderCheckBox.TabIndex = 37;
			this.obsShowAdvanceNoOrderCheckBox.Text = "无人点歌时，包含$n_order$的整行被替换为";
			this.obsShowAdvanceNoOrderCheckBox.UseVisualStyleBackColor = true;
			this.obsShowAdvanceNoOrderCheckBox.Click += new System.EventHandler(this.obsShowAdvanceNoOrderCheckBox_Click);
			// 
			// obsShowAdvanceLyricMaxWordsTextBox
			// 
			this.obsShowAdvanceLyricMaxWordsTextBox.Location = new System.Drawing.Point(196, 78);
			this.obsShowAdvanceLyricMaxWordsTextBox.Name = "obsShowAdvanceLyricMaxWordsTextBox";
			this.obsShowAdvanceLyricMaxWordsTextBox.Size = new System.Drawing.Size(27, 21);
			this.obsShowAdvanceLyricMaxWordsTextBox.TabIndex = 36;
			this.obsShowAdvanceLyricMaxWordsTextBox.Text = "30";
			this.obsShowAdvanceLyricMaxWordsTextBox.TextChanged += new System.EventHandler(this.obsShowAdvancedLyricMaxTextBox_TextChanged);
			// 
			// obsShowAdvanceLyricMaxCheckBox
			// 
			this.obsShowAdvanceLyricMaxCheckBox.AutoSize = true;
			this.obsShowAdvanceLyricMaxCheckBox.Location = new System.Drawing.Point(125, 80);
			this.obsShowAdvanceLyricMaxCheckBox.Name = "obsShowAdvanceLyricMaxCheckBox";
			this.obsShowAdvanceLyricMaxCheckBox.Size = new System.Drawing.Size(156, 16);
			this.obsShowAdvanceLyricMaxCheckBox.TabIndex = 35;
			this.obsShowAdvanceLyricMaxCheckBox.Text = "最多显示        个字符";
			this.obsShowAdvanceLyricMaxCheckBox.UseVisualStyleBackColor = true;
			this.obsShowAdvanceLyricMaxCheckBox.Click += new System.EventHandler(this.obsShowAdvanceLyricMaxCheckBox_Click);
			// 
			// obsShowAdvanceLyricMaxTextBox
			// 
			this.obsShowAdvanceLyricMaxTextBox.Location = new System.Drawing.Point(59, 78);
			this.obsShowAdvanceLyricMaxTextBox.Name = "obsShowAdvanceLyricMaxTextBox";
			this.obsShowAdvanceLyricMaxTextBox.Size = new System.Drawing.Size(27, 21);
			this.obsShowAdvanceLyricMaxTextBox.TabIndex = 34;
			this.obsShowAdvanceLyricMaxTextBox.TextChanged += new System.EventHandler(this.obsShowAdvanceLyricMaxTextBox_TextChanged);
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(7, 82);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(113, 12);
			this.label34.TabIndex = 30;
			this.label34.Text = "歌词显示        句";
			// 
			// obsShowAdvanceInfoMaxTextBox
			// 
			this.obsShowAdvanceInfoMaxTextBox.Location = new System.Drawing.Point(125, 58);
			this.obsShowAdvanceInfoMaxTextBox.Name = "obsShowAdvanceInfoMaxTextBox";
			this.obsShowAdvanceInfoMaxTextBox.Size = new System.Drawing.Size(27, 21);
			this.obsShowAdvanceInfoMaxTextBox.TabIndex = 33;
			this.obsShowAdvanceInfoMaxTextBox.Text = "30";
			this.obsShowAdvanceInfoMaxTextBox.TextChanged += new System.EventHandler(this.obsShowAdvanceInfoMaxTextBox_TextChanged);
			// 
			// obsShowAdvanceOverlengthNewLineRadioButton
			// 
			this.obsShowAdvanceOverlengthNewLineRadioButton.AutoSize = true;
			this.obsShowAdvanceOverlengthNewLineRadioButton.Location = new System.Drawing.Point(211, 101);
			this.obsShowAdvanceOverlengthNewLineRadioButton.Name = "obsShowAdvanceOverlengthNewLineRadioButton";
			this.obsShowAdvanceOverlengthNewLineRadioButton.Size = new System.Drawing.Size(47, 16);
			this.obsShowAdvanceOverlengthNewLineRadioButton.TabIndex = 28;
			this.obsShowAdvanceOverlengthNewLineRadioButton.Text = "换行";
			this.obsShowAdvanceOverlengthNewLineRadioButton.UseVisualStyleBackColor = true;
			this.obsShowAdvanceOverlengthNewLineRadioButton.Click += new System.EventHandler(this.obsShowAdvanceOverlengthNewLineRadioButton_Click);
			// 
			// obsShowAdvanceInfoMaxCheckBox
			// 
			this.obsShowAdvanceInfoMaxCheckBox.AutoSize = true;
			this.obsShowAdvanceInfoMaxCheckBox.Checked = true;
			this.obsShowAdvanceInfoMaxCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowAdvanceInfoMaxCheckBox.Location = new System.Drawing.Point(7, 60);
			this.obsShowAdvanceInfoMaxCheckBox.Name = "obsShowAdvanceInfoMaxCheckBox";
			this.obsShowAdvanceInfoMaxCheckBox.Size = new System.Drawing.Size(204, 16);
			this.obsShowAdvanceInfoMaxCheckBox.TabIndex = 31;
			this.obsShowAdvanceInfoMaxCheckBox.Text = "系统信息最多显示        个字符";
			this.obsShowAdvanceInfoMaxCheckBox.UseVisualStyleBackColor = true;
			this.obsShowAdvanceInfoMaxCheckBox.Click += new System.EventHandler(this.obsShowAdvanceInfoMaxCheckBox_Click);
			// 
			// obsShowAdvanceArtistsMaxTextBox
			// 
			this.obsShowAdvanceArtistsMaxTextBox.Location = new System.Drawing.Point(125, 38);
			this.obsShowAdvanceArtistsMaxTextBox.Name = "obsShowAdvanceArtistsMaxTextBox";
			this.obsShowAdvanceArtistsMaxTextBox.Size = new System.Drawing.Size(27, 21);
			this.obsShowAdvanceArtistsMaxTextBox.TabIndex = 26;
			this.obsShowAdvanceArtistsMaxTextBox.Text = "10";
			this.obsShowAdvanceArtistsMaxTextBox.TextChanged += new System.EventHandler(this.obsShowAdvanceArtistsMaxTextBox_TextChanged);
			// 
			// obsShowAdvanceArtistsMaxCheckBox
			// 
			this.obsShowAdvanceArtistsMaxCheckBox.AutoSize = true;
			this.obsShowAdvanceArtistsMaxCheckBox.Location = new System.Drawing.Point(6, 40);
			this.obsShowAdvanceArtistsMaxCheckBox.Name = "obsShowAdvanceArtistsMaxCheckBox";
			this.obsShowAdvanceArtistsMaxCheckBox.Size = new System.Drawing.Size(204, 16);
			this.obsShowAdvanceArtistsMaxCheckBox.TabIndex = 25;
			this.obsShowAdvanceArtistsMaxCheckBox.Text = "歌手名称最多显示        个字符";
			this.obsShowAdvanceArtistsMaxCheckBox.UseVisualStyleBackColor = true;
			this.obsShowAdvanceArtistsMaxCheckBox.Click += new System.EventHandler(this.obsShowAdvanceArtistsMaxCheckBox_Click);
			// 
			// obsShowAdvanceOverlengthOmitRadioButton
			// 
			this.obsShowAdvanceOverlengthOmitRadioButton.AutoSize = true;
			this.obsShowAdvanceOverlengthOmitRadioButton.Checked = true;
			this.obsShowAdvanceOverlengthOmitRadioButton.Location = new System.Drawing.Point(164, 101);
			this.obsShowAdvanceOverlengthOmitRadioButton.Name = "obsShowAdvanceOverlengthOmitRadioButton";
			this.obsShowAdvanceOverlengthOmitRadioButton.Size = new System.Drawing.Size(47, 16);
			this.obsShowAdvanceOverlengthOmitRadioButton.TabIndex = 27;
			this.obsShowAdvanceOverlengthOmitRadioButton.TabStop = true;
			this.obsShowAdvanceOverlengthOmitRadioButton.Text = "省略";
			this.obsShowAdvanceOverlengthOmitRadioButton.UseVisualStyleBackColor = true;
			this.obsShowAdvanceOverlengthOmitRadioButton.Click += new System.EventHandler(this.obsShowAdvanceOverlengthOmitRadioButton_Click);
			// 
			// obsShowAdvanceTitleMaxTextBox
			// 
			this.obsShowAdvanceTitleMaxTextBox.Location = new System.Drawing.Point(125, 18);
			this.obsShowAdvanceTitleMaxTextBox.Name = "obsShowAdvanceTitleMaxTextBox";
			this.obsShowAdvanceTitleMaxTextBox.Size = new System.Drawing.Size(27, 21);
			this.obsShowAdvanceTitleMaxTextBox.TabIndex = 24;
			this.obsShowAdvanceTitleMaxTextBox.Text = "30";
			this.obsShowAdvanceTitleMaxTextBox.TextChanged += new System.EventHandler(this.obsShowAdvanceTitleMaxTextBox_TextChanged);
			// 
			// obsShowAdvanceTitleMaxCheckBox
			// 
			this.obsShowAdvanceTitleMaxCheckBox.AutoSize = true;
			this.obsShowAdvanceTitleMaxCheckBox.Location = new System.Drawing.Point(6, 20);
			this.obsShowAdvanceTitleMaxCheckBox.Name = "obsShowAdvanceTitleMaxCheckBox";
			this.obsShowAdvanceTitleMaxCheckBox.Size = new System.Drawing.Size(204, 16);
			this.obsShowAdvanceTitleMaxCheckBox.TabIndex = 21;
			this.obsShowAdvanceTitleMaxCheckBox.Text = "歌曲名称最多显示        个字符";
			this.obsShowAdvanceTitleMaxCheckBox.UseVisualStyleBackColor = true;
			this.obsShowAdvanceTitleMaxCheckBox.Click += new System.EventHandler(this.obsShowAdvanceTitleMaxCheckBox_Click);
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(7, 103);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(149, 12);
			this.label35.TabIndex = 23;
			this.label35.Text = "自定义设置信息名称超长时";
			// 
			// obsShowAdvanceRichTextBox
			// 
			this.obsShowAdvanceRichTextBox.Location = new System.Drawing.Point(4, 23);
			this.obsShowAdvanceRichTextBox.Name = "obsShowAdvanceRichTextBox";
			this.obsShowAdvanceRichTextBox.Size = new System.Drawing.Size(289, 117);
			this.obsShowAdvanceRichTextBox.TabIndex = 1;
			this.obsShowAdvanceRichTextBox.Text = "正在播放：$title$ - $artists$($played$ / $total$)\n点播用户：$order$\n$lyric$\n下一首：$n_order$:$n_title$-$n_artists$(点播列表还有$count$首)\n$sys_info$";
			this.obsShowAdvanceRichTextBox.TextChanged += new System.EventHandler(this.obsShowAdvanceRichTextBox_TextChanged);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(2, 8);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(65, 12);
			this.label32.TabIndex = 0;
			this.label32.Text = "自定义显示";
			// 
			// obsShowBasicPanel
			// 
			this.obsShowBasicPanel.Controls.Add(this.obsShowSysInfoCheckBox);
			this.obsShowBasicPanel.Controls.Add(this.obsShowGrammarCheckBox);
			this.obsShowBasicPanel.Controls.Add(this.obsShowPlayingInfoCheckBox);
			this.obsShowBasicPanel.Controls.Add(this.obsShowOrderUserCheckBox);
			this.obsShowBasicPanel.Controls.Add(this.obsShowLyricCheckBox);
			this.obsShowBasicPanel.Controls.Add(this.obsShowPlaylistCheckBox);
			this.obsShowBasicPanel.Controls.Add(this.obsShowProgressCheckBox);
			this.obsShowBasicPanel.Location = new System.Drawing.Point(0, 24);
			this.obsShowBasicPanel.Name = "obsShowBasicPanel";
			this.obsShowBasicPanel.Size = new System.Drawing.Size(296, 104);
			this.obsShowBasicPanel.TabIndex = 6;
			this.obsShowBasicPanel.Visible = false;
			// 
			// obsShowSysInfoCheckBox
			// 
			this.obsShowSysInfoCheckBox.AutoSize = true;
			this.obsShowSysInfoCheckBox.Checked = true;
			this.obsShowSysInfoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowSysInfoCheckBox.Location = new System.Drawing.Point(8, 57);
			this.obsShowSysInfoCheckBox.Name = "obsShowSysInfoCheckBox";
			this.obsShowSysInfoCheckBox.Size = new System.Drawing.Size(96, 16);
			this.obsShowSysInfoCheckBox.TabIndex = 6;
			this.obsShowSysInfoCheckBox.Text = "显示系统信息";
			this.obsShowSysInfoCheckBox.UseVisualStyleBackColor = true;
			this.obsShowSysInfoCheckBox.Click += new System.EventHandler(this.obsShowSysInfoCheckBox_Click);
			// 
			// obsShowGrammarCheckBox
			// 
			this.obsShowGrammarCheckBox.AutoSize = true;
			this.obsShowGrammarCheckBox.Location = new System.Drawing.Point(166, 57);
			this.obsShowGrammarCheckBox.Name = "obsShowGrammarCheckBox";
			this.obsShowGrammarCheckBox.Size = new System.Drawing.Size(96, 16);
			this.obsShowGrammarCheckBox.TabIndex = 5;
			this.obsShowGrammarCheckBox.Text = "显示点歌语法";
			this.obsShowGrammarCheckBox.UseVisualStyleBackColor = true;
			this.obsShowGrammarCheckBox.Visible = false;
			this.obsShowGrammarCheckBox.Click += new System.EventHandler(this.obsShowGrammarCheckBox_Click);
			// 
			// obsShowPlayingInfoCheckBox
			// 
			this.obsShowPlayingInfoCheckBox.AutoSize = true;
			this.obsShowPlayingInfoCheckBox.Checked = true;
			this.obsShowPlayingInfoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowPlayingInfoCheckBox.Location = new System.Drawing.Point(8, 11);
			this.obsShowPlayingInfoCheckBox.Name = "obsShowPlayingInfoCheckBox";
			this.obsShowPlayingInfoCheckBox.Size = new System.Drawing.Size(156, 16);
			this.obsShowPlayingInfoCheckBox.TabIndex = 0;
			this.obsShowPlayingInfoCheckBox.Text = "显示正在播放的歌曲信息";
			this.obsShowPlayingInfoCheckBox.UseVisualStyleBackColor = true;
			this.obsShowPlayingInfoCheckBox.Click += new System.EventHandler(this.obsShowPlayingInfoCheckBox_Click);
			// 
			// obsShowOrderUserCheckBox
			// 
			this.obsShowOrderUserCheckBox.AutoSize = true;
			this.obsShowOrderUserCheckBox.Checked = true;
			this.obsShowOrderUserCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowOrderUserCheckBox.Location = new System.Drawing.Point(8, 80);
			this.obsShowOrderUserCheckBox.Name = "obsShowOrderUserCheckBox";
			this.obsShowOrderUserCheckBox.Size = new System.Drawing.Size(192, 16);
			this.obsShowOrderUserCheckBox.TabIndex = 4;
			this.obsShowOrderUserCheckBox.Text = "显示点播正在播放歌曲的用户名";
			this.obsShowOrderUserCheckBox.UseVisualStyleBackColor = true;
			this.obsShowOrderUserCheckBox.Click += new System.EventHandler(this.obsShowOrderUserCheckBox_Click);
			// 
			// obsShowLyricCheckBox
			// 
			this.obsShowLyricCheckBox.AutoSize = true;
			this.obsShowLyricCheckBox.Checked = true;
			this.obsShowLyricCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowLyricCheckBox.Location = new System.Drawing.Point(166, 11);
			this.obsShowLyricCheckBox.Name = "obsShowLyricCheckBox";
			this.obsShowLyricCheckBox.Size = new System.Drawing.Size(72, 16);
			this.obsShowLyricCheckBox.TabIndex = 1;
			this.obsShowLyricCheckBox.Text = "显示歌词";
			this.obsShowLyricCheckBox.UseVisualStyleBackColor = true;
			this.obsShowLyricCheckBox.Click += new System.EventHandler(this.obsShowLyricCheckBox_Click);
			// 
			// obsShowPlaylistCheckBox
			// 
			this.obsShowPlaylistCheckBox.AutoSize = true;
			this.obsShowPlaylistCheckBox.Checked = true;
			this.obsShowPlaylistCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowPlaylistCheckBox.Location = new System.Drawing.Point(166, 34);
			this.obsShowPlaylistCheckBox.Name = "obsShowPlaylistCheckBox";
			this.obsShowPlaylistCheckBox.Size = new System.Drawing.Size(108, 16);
			this.obsShowPlaylistCheckBox.TabIndex = 3;
			this.obsShowPlaylistCheckBox.Text = "显示下一首歌曲";
			this.obsShowPlaylistCheckBox.UseVisualStyleBackColor = true;
			this.obsShowPlaylistCheckBox.Click += new System.EventHandler(this.obsShowPlaylistCheckBox_Click);
			// 
			// obsShowProgressCheckBox
			// 
			this.obsShowProgressCheckBox.AutoSize = true;
			this.obsShowProgressCheckBox.Checked = true;
			this.obsShowProgressCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.obsShowProgressCheckBox.Location = new System.Drawing.Point(8, 34);
			this.obsShowProgressCheckBox.Name = "obsShowProgressCheckBox";
			this.obsShowProgressCheckBox.Size = new System.Drawing.Size(96, 16);
			this.obsShowProgressCheckBox.TabIndex = 2;
			this.obsShowProgressCheckBox.Text = "显示歌曲进度";
			this.obsShowProgressCheckBox.UseVisualStyleBackColor = true;
			this.obsShowProgressCheckBox.Click += new System.EventHandler(this.obsShowProgressCheckBox_Click);
			// 
			// obsShowAdvanceRadioButton
			// 
			this.obsShowAdvanceRadioButton.AutoSize = true;
			this.obsShowAdvanceRadioButton.Location = new System.Drawing.Point(79, 6);
			this.obsShowAdvanceRadioButton.Name = "obsShowAdvanceRadioButton";
			this.obsShowAdvanceRadioButton.Size = new System.Drawing.Size(71, 16);
			this.obsShowAdvanceRadioButton.TabIndex = 5;
			this.obsShowAdvanceRadioButton.Text = "高级模式";
			this.obsShowAdvanceRadioButton.UseVisualStyleBackColor = true;
			this.obsShowAdvanceRadioButton.Click += new System.EventHandler(this.obsShowAdvanceRadioButton_Click);
			// 
			// obsShowBasicRadioButton
			// 
			this.obsShowBasicRadioButton.AutoSize = true;
			this.obsShowBasicRadioButton.Checked = true;
			this.obsShowBasicRadioButton.Location = new System.Drawing.Point(3, 6);
			this.obsShowBasicRadioButton.Name = "obsShowBasicRadioButton";
			this.obsShowBasicRadioButton.Size = new System.Drawing.Size(71, 16);
			this.obsShowBasicRadioButton.TabIndex = 4;
			this.obsShowBasicRadioButton.TabStop = true;
			this.obsShowBasicRadioButton.Text = "基本模式";
			this.obsShowBasicRadioButton.UseVisualStyleBackColor = true;
			this.obsShowBasicRadioButton.Click += new System.EventHandler(this.obsShowBasicRadioButton_Click);
			// 
			// tabPage12
			// 
			this.tabPage12.Controls.Add(this.groupBox10);
			this.tabPage12.Location = new System.Drawing.Point(4, 22);
			this.tabPage12.Name = "tabPage12";
			this.tabPage12.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage12.Size = new System.Drawing.Size(299, 322);
			this.tabPage12.TabIndex = 1;
			this.tabPage12.Text = "OBS预览";
			this.tabPage12.UseVisualStyleBackColor = true;
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.obsShowTextBox);
			this.groupBox10.Location = new System.Drawing.Point(6, 6);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(300, 313);
			this.groupBox10.TabIndex = 4;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "OBS预览";
			// 
			// obsShowTextBox
			// 
			this.obsShowTextBox.Location = new System.Drawing.Point(6, 20);
			this.obsShowTextBox.Multiline = true;
			this.obsShowTextBox.Name = "obsShowTextBox";
			this.obsShowTextBox.Size = new System.Drawing.Size(286, 287);
			this.obsShowTextBox.TabIndex = 2;
			// 
			// tabPage8
			// 
			this.tabPage8.Controls.Add(this.groupBox16);
			this.tabPage8.Controls.Add(this.groupBox8);
			this.tabPage8.Location = new System.Drawing.Point(4, 22);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(315, 354);
			this.tabPage8.TabIndex = 3;
			this.tabPage8.Text = "缓存";
			this.tabPage8.UseVisualStyleBackColor = true;
			// 
			// groupBox16
			// 
			this.groupBox16.Controls.Add(this.kugouSourceRadioButton);
			this.groupBox16.Controls.Add(this.qqSourceRadioButton);
			this.groupBox16.Controls.Add(this.neteaseSourceRadioButton);
			this.groupBox16.Location = new System.Drawing.Point(6, 129);
			this.groupBox16.Name = "groupBox16";
			this.groupBox16.Size = new System.Drawing.Size(300, 49);
			this.groupBox16.TabIndex = 2;
			this.groupBox16.TabStop = false;
			this.groupBox16.Text = "默认歌源";
			// 
			// kugouSourceRadioButton
			// 
			this.kugouSourceRadioButton.AutoSize = true;
			this.kugouSourceRadioButton.Location = new System.Drawing.Point(178, 20);
			this.kugouSourceRadioButton.Name = "kugouSourceRadioButton";
			this.kugouSourceRadioButton.Size = new System.Drawing.Size(71, 16);
			this.kugouSourceRadioButton.TabIndex = 11;
			this.kugouSourceRadioButton.Text = "酷狗音乐";
			this.kugouSourceRadioButton.UseVisualStyleBackColor = true;
			this.kugouSourceRadioButton.Click += new System.EventHandler(this.kugouSourceRadioButton_Click);
			// 
			// qqSourceRadioButton
			// 
			this.qqSourceRadioButton.AutoSize = true;
			this.qqSourceRadioButton.Location = new System.Drawing.Point(104, 20);
			this.qqSourceRadioButton.Name = "qqSourceRadioButton";
			this.qqSourceRadioButton.Size = new System.Drawing.Size(59, 16);
			this.qqSourceRadioButton.TabIndex = 10;
			this.qqSourceRadioButton.Text = "QQ音乐";
			this.qqSourceRadioButton.UseVisualStyleBackColor = true;
			this.qqSourceRadioButton.Click += new System.EventHandler(this.qqSourceRadioButton_Click);
			// 
			// neteaseSourceRadioButton
			// 
			this.neteaseSourceRadioButton.AutoSize = true;
			this.neteaseSourceRadioButton.Checked = true;
			this.neteaseSourceRadioButton.Location = new System.Drawing.Point(6, 20);
			this.neteaseSourceRadioButton.Name = "neteaseSourceRadioButton";
			this.neteaseSourceRadioButton.Size = new System.Drawing.Size(83, 16);
			this.neteaseSourceRadioButton.TabIndex = 9;
			this.neteaseSourceRadioButton.TabStop = true;
			this.neteaseSourceRadioButton.Text = "网易云音乐";
			this.neteaseSourceRadioButton.UseVisualStyleBackColor = true;
			this.neteaseSourceRadioButton.Click += new System.EventHandler(this.neteaseSourceRadioButton_Click);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.cacheFolderOpenButton);
			this.groupBox8.Controls.Add(this.cacheFolderTextBox);
			this.groupBox8.Controls.Add(this.label17);
			this.groupBox8.Controls.Add(this.cacheFolderButton);
			this.groupBox8.Controls.Add(this.cacheClearButton);
			this.groupBox8.Controls.Add(this.cacheDeleteCheckBox);
			this.groupBox8.Location = new System.Drawing.Point(6, 6);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(300, 117);
			this.groupBox8.TabIndex = 1;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "缓存选项";
			// 
			// cacheFolderOpenButton
			// 
			this.cacheFolderOpenButton.Location = new System.Drawing.Point(166, 15);
			this.cacheFolderOpenButton.Name = "cacheFolderOpenButton";
			this.cacheFolderOpenButton.Size = new System.Drawing.Size(75, 23);
			this.cacheFolderOpenButton.TabIndex = 8;
			this.cacheFolderOpenButton.Text = "打开文件夹";
			this.cacheFolderOpenButton.UseVisualStyleBackColor = true;
			this.cacheFolderOpenButton.Click += new System.EventHandler(this.cacheFolderOpenButton_Click);
			// 
			// cacheFolderTextBox
			// 
			this.cacheFolderTextBox.Location = new System.Drawing.Point(6, 41);
			this.cacheFolderTextBox.Name = "cacheFolderTextBox";
			this.cacheFolderTextBox.ReadOnly = true;
			this.cacheFolderTextBox.Size = new System.Drawing.Size(288, 21);
			this.cacheFolderTextBox.TabIndex = 7;
			this.cacheFolderTextBox.TextChanged += new System.EventHandler(this.cacheFolderTextBox_TextChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 20);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(53, 12);
			this.label17.TabIndex = 6;
			this.label17.Text = "缓存路径";
			// 
			// cacheFolderButton
			// 
			this.cacheFolderButton.Location = new System.Drawing.Point(73, 15);
			this.cacheFolderButton.Name = "cacheFolderButton";
			this.cacheFolderButton.Size = new System.Drawing.Size(75, 23);
			this.cacheFolderButton.TabIndex = 5;
			this.cacheFolderButton.Text = "选择文件夹";
			this.cacheFolderButton.UseVisualStyleBackColor = true;
			this.cacheFolderButton.Click += new System.EventHandler(this.cacheFolderButton_Click);
			// 
			// cacheClearButton
			// 
			this.cacheClearButton.AutoSize = true;
			this.cacheClearButton.Checked = true;
			this.cacheClearButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cacheClearButton.Enabled = false;
			this.cacheClearButton.Location = new System.Drawing.Point(6, 93);
			this.cacheClearButton.Name = "cacheClearButton";
			this.cacheClearButton.Size = new System.Drawing.Size(120, 16);
			this.cacheClearButton.TabIndex = 4;
			this.cacheClearButton.Text = "启动时清空文件夹";
			this.cacheClearButton.UseVisualStyleBackColor = true;
			this.cacheClearButton.Visible = false;
			// 
			// cacheDeleteCheckBox
			// 
			this.cacheDeleteCheckBox.AutoSize = true;
			this.cacheDeleteCheckBox.Checked = true;
			this.cacheDeleteCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cacheDeleteCheckBox.Enabled = false;
			this.cacheDeleteCheckBox.Location = new System.Drawing.Point(6, 70);
			this.cacheDeleteCheckBox.Name = "cacheDeleteCheckBox";
			this.cacheDeleteCheckBox.Size = new System.Drawing.Size(120, 16);
			this.cacheDeleteCheckBox.TabIndex = 3;
			this.cacheDeleteCheckBox.Text = "播放完毕删除文件";
			this.cacheDeleteCheckBox.UseVisualStyleBackColor = true;
			this.cacheDeleteCheckBox.Visible = false;
			// 
			// tabPage9
			// 
			this.tabPage9.Controls.Add(this.groupBox9);
			this.tabPage9.Location = new System.Drawing.Point(4, 22);
			this.tabPage9.Name = "tabPage9";
			this.tabPage9.Size = new System.Drawing.Size(315, 354);
			this.tabPage9.TabIndex = 4;
			this.tabPage9.Text = "说明";
			this.tabPage9.UseVisualStyleBackColor = true;
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.grammarSplitTipLabel);
			this.groupBox9.Controls.Add(this.grammarSplitCheckBox);
			this.groupBox9.Controls.Add(this.grammarSplitButton);
			this.groupBox9.Controls.Add(this.grammarSplitTextBox);
			this.groupBox9.Controls.Add(this.hotkeyBlacklistDeleteButton);
			this.groupBox9.Controls.Add(this.hotkeyBlacklistButton);
			this.groupBox9.Controls.Add(this.hotkeyBlacklistTextBox);
			this.groupBox9.Controls.Add(this.label31);
			this.groupBox9.Controls.Add(this.hotkeyCutSongDeleteButton);
			this.groupBox9.Controls.Add(this.hotkeyCutSongButton);
			this.groupBox9.Controls.Add(this.hotkeyCutSongTextBox);
			this.groupBox9.Controls.Add(this.label30);
			this.groupBox9.Controls.Add(this.grammarCutButton);
			this.groupBox9.Controls.Add(this.grammarPriorButton);
			this.groupBox9.Controls.Add(this.grammarOrderButton);
			this.groupBox9.Controls.Add(this.grammarCutTextBox);
			this.groupBox9.Controls.Add(this.label28);
			this.groupBox9.Controls.Add(this.grammarPriorTextBox);
			this.groupBox9.Controls.Add(this.label27);
			this.groupBox9.Controls.Add(this.grammarOrderTextBox);
			this.groupBox9.Controls.Add(this.label24);
			this.groupBox9.Controls.Add(this.grammarOrderRichTextBox);
			this.groupBox9.Controls.Add(this.label23);
			this.groupBox9.Location = new System.Drawing.Point(6, 6);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(300, 355);
			this.groupBox9.TabIndex = 8;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "点歌命令";
			// 
			// grammarSplitTipLabel
			// 
			this.grammarSplitTipLabel.AutoSize = true;
			this.grammarSplitTipLabel.Location = new System.Drawing.Point(6, 131);
			this.grammarSplitTipLabel.Name = "grammarSplitTipLabel";
			this.grammarSplitTipLabel.Size = new System.Drawing.Size(287, 12);
			this.grammarSplitTipLabel.TabIndex = 23;
			this.grammarSplitTipLabel.Text = "注: 不勾选则分隔符将自动被设置为\",\"、\"，\"、空格";
			// 
			// grammarSplitCheckBox
			// 
			this.grammarSplitCheckBox.AutoSize = true;
			this.grammarSplitCheckBox.Location = new System.Drawing.Point(8, 107);
			this.grammarSplitCheckBox.Name = "grammarSplitCheckBox";
			this.grammarSplitCheckBox.Size = new System.Drawing.Size(96, 16);
			this.grammarSplitCheckBox.TabIndex = 22;
			this.grammarSplitCheckBox.Text = "自定义分隔符";
			this.grammarSplitCheckBox.UseVisualStyleBackColor = true;
			this.grammarSplitCheckBox.Click += new System.EventHandler(this.grammarSplitCheckBox_Click);
			// 
			// grammarSplitButton
			// 
			this.grammarSplitButton.Location = new System.Drawing.Point(214, 105);
			this.grammarSplitButton.Name = "grammarSplitButton";
			this.grammarSplitButton.Size = new System.Drawing.Size(75, 21);
			this.grammarSplitButton.TabIndex = 21;
			this.grammarSplitButton.Text = "修改";
			this.grammarSplitButton.UseVisualStyleBackColor = true;
			this.grammarSplitButton.Click += new System.EventHandler(this.grammarSplitButton_Click);
			// 
			// grammarSplitTextBox
			// 
			this.grammarSplitTextBox.Enabled = false;
			this.grammarSplitTextBox.Location = new System.Drawing.Point(110, 105);
			this.grammarSplitTextBox.MaxLength = 16;
			this.grammarSplitTextBox.Name = "grammarSplitTextBox";
			this.grammarSplitTextBox.Size = new System.Drawing.Size(87, 21);
			this.grammarSplitTextBox.TabIndex = 20;
			// 
			// hotkeyBlacklistDeleteButton
			// 
			this.hotkeyBlacklistDeleteButton.Location = new System.Drawing.Point(252, 181);
			this.hotkeyBlacklistDeleteButton.Name = "hotkeyBlacklistDeleteButton";
			this.hotkeyBlacklistDeleteButton.Size = new System.Drawing.Size(38, 21);
			this.hotkeyBlacklistDeleteButton.TabIndex = 18;
			this.hotkeyBlacklistDeleteButton.Text = "删除";
			this.hotkeyBlacklistDeleteButton.UseVisualStyleBackColor = true;
			this.hotkeyBlacklistDeleteButton.Click += new System.EventHandler(this.hotkeyBlacklistDeleteButton_Click);
			// 
			// hotkeyBlacklistButton
			// 
			this.hotkeyBlacklistButton.Location = new System.Drawing.Point(215, 181);
			this.hotkeyBlacklistButton.Name = "hotkeyBlacklistButton";
			this.hotkeyBlacklistButton.Size = new System.Drawing.Size(38, 21);
			this.hotkeyBlacklistButton.TabIndex = 17;
			this.hotkeyBlacklistButton.Text = "修改";
			this.hotkeyBlacklistButton.UseVisualStyleBackColor = true;
			this.hotkeyBlacklistButton.Click += new System.EventHandler(this.hotkeyBlacklistButton_Click);
			// 
			// hotkeyBlacklistTextBox
			// 
			this.hotkeyBlacklistTextBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.hotkeyBlacklistTextBox.Enabled = false;
			this.hotkeyBlacklistTextBox.Location = new System.Drawing.Point(77, 181);
			this.hotkeyBlacklistTextBox.Name = "hotkeyBlacklistTextBox";
			this.hotkeyBlacklistTextBox.ReadOnly = true;
			this.hotkeyBlacklistTextBox.Size = new System.Drawing.Size(120, 21);
			this.hotkeyBlacklistTextBox.TabIndex = 16;
			this.hotkeyBlacklistTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyBlacklistTextBox_KeyDown);
			this.hotkeyBlacklistTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hotkeyBlacklistTextBox_KeyUp);
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(6, 184);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(65, 12);
			this.label31.TabIndex = 15;
			this.label31.Text = "拉黑快捷键";
			// 
			// hotkeyCutSongDeleteButton
			// 
			this.hotkeyCutSongDeleteButton.Location = new System.Drawing.Point(252, 149);
			this.hotkeyCutSongDeleteButton.Name = "hotkeyCutSongDeleteButton";
			this.hotkeyCutSongDeleteButton.Size = new System.Drawing.Size(38, 21);
			this.hotkeyCutSongDeleteButton.TabIndex = 14;
			this.hotkeyCutSongDeleteButton.Text = "删除";
			this.hotkeyCutSongDeleteButton.UseVisualStyleBackColor = true;
			this.hotkeyCutSongDeleteButton.Click += new System.EventHandler(this.hotkeyCutSongDeleteButton_Click);
			// 
			// hotkeyCutSongButton
			// 
			this.hotkeyCutSongButton.Location = new System.Drawing.Point(215, 149);
			this.hotkeyCutSongButton.Name = "hotkeyCutSongButton";
			this.hotkeyCutSongButton.Size = new System.Drawing.Size(38, 21);
			this.hotkeyCutSongButton.TabIndex = 13;
			this.hotkeyCutSongButton.Text = "修改";
			this.hotkeyCutSongButton.UseVisualStyleBackColor = true;
			this.hotkeyCutSongButton.Click += new System.EventHandler(this.hotkeyCutSongButton_Click);
			// 
			// hotkeyCutSongTextBox
			// 
			this.hotkeyCutSongTextBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.hotkeyCutSongTextBox.Enabled = false;
			this.hotkeyCutSongTextBox.Location = new System.Drawing.Point(77, 149);
			this.hotkeyCutSongTextBox.Name = "hotkeyCutSongTextBox";
			this.hotkeyCutSongTextBox.ReadOnly = true;
			this.hotkeyCutSongTextBox.Size = new System.Drawing.Size(120, 21);
			this.hotkeyCutSongTextBox.TabIndex = 12;
			this.hotkeyCutSongTextBox.TextChanged += new System.EventHandler(this.hotkeyCutSongTextBox_TextChanged);
			this.hotkeyCutSongTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hotkeyCutSongTextBox_KeyDown);
			this.hotkeyCutSongTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hotkeyCutSongTextBox_KeyUp);
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(6, 153);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(65, 12);
			this.label30.TabIndex = 11;
			this.label30.Text = "切歌快捷键";
			// 
			// grammarCutButton
			// 
			this.grammarCutButton.Location = new System.Drawing.Point(215, 75);
			this.grammarCutButton.Name = "grammarCutButton";
			this.grammarCutButton.Size = new System.Drawing.Size(75, 21);
			this.grammarCutButton.TabIndex = 10;
			this.grammarCutButton.Text = "修改";
			this.grammarCutButton.UseVisualStyleBackColor = true;
			this.grammarCutButton.Click += new System.EventHandler(this.grammarCutButton_Click);
			// 
			// grammarPriorButton
			// 
			this.grammarPriorButton.Location = new System.Drawing.Point(216, 46);
			this.grammarPriorButton.Name = "grammarPriorButton";
			this.grammarPriorButton.Size = new System.Drawing.Size(75, 21);
			this.grammarPriorButton.TabIndex = 9;
			this.grammarPriorButton.Text = "修改";
			this.grammarPriorButton.UseVisualStyleBackColor = true;
			this.grammarPriorButton.Click += new System.EventHandler(this.grammarPriorButton_Click);
			// 
			// grammarOrderButton
			// 
			this.grammarOrderButton.Location = new System.Drawing.Point(216, 17);
			this.grammarOrderButton.Name = "grammarOrderButton";
			this.grammarOrderButton.Size = new System.Drawing.Size(75, 21);
			this.grammarOrderButton.TabIndex = 8;
			this.grammarOrderButton.Text = "修改";
			this.grammarOrderButton.UseVisualStyleBackColor = true;
			this.grammarOrderButton.Click += new System.EventHandler(this.grammarOrderButton_Click);
			// 
			// grammarCutTextBox
			// 
			this.grammarCutTextBox.Enabled = false;
			this.grammarCutTextBox.Location = new System.Drawing.Point(78, 75);
			this.grammarCutTextBox.Name = "grammarCutTextBox";
			this.grammarCutTextBox.Size = new System.Drawing.Size(119, 21);
			this.grammarCutTextBox.TabIndex = 7;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(6, 79);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(53, 12);
			this.label28.TabIndex = 6;
			this.label28.Text = "切歌命令";
			// 
			// grammarPriorTextBox
			// 
			this.grammarPriorTextBox.Enabled = false;
			this.grammarPriorTextBox.Location = new System.Drawing.Point(78, 46);
			this.grammarPriorTextBox.Name = "grammarPriorTextBox";
			this.grammarPriorTextBox.Size = new System.Drawing.Size(119, 21);
			this.grammarPriorTextBox.TabIndex = 5;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(6, 50);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(53, 12);
			this.label27.TabIndex = 4;
			this.label27.Text = "优先命令";
			// 
			// grammarOrderTextBox
			// 
			this.grammarOrderTextBox.Enabled = false;
			this.grammarOrderTextBox.Location = new System.Drawing.Point(78, 17);
			this.grammarOrderTextBox.Name = "grammarOrderTextBox";
			this.grammarOrderTextBox.Size = new System.Drawing.Size(119, 21);
			this.grammarOrderTextBox.TabIndex = 3;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(6, 21);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(53, 12);
			this.label24.TabIndex = 2;
			this.label24.Text = "点歌命令";
			// 
			// grammarOrderRichTextBox
			// 
			this.grammarOrderRichTextBox.Location = new System.Drawing.Point(8, 226);
			this.grammarOrderRichTextBox.Name = "grammarOrderRichTextBox";
			this.grammarOrderRichTextBox.Size = new System.Drawing.Size(286, 115);
			this.grammarOrderRichTextBox.TabIndex = 1;
			this.grammarOrderRichTextBox.Text = resources.GetString("grammarOrderRichTextBox.Text");
			this.grammarOrderRichTextBox.TextChanged += new System.EventHandler(this.grammarOrderRichTextBox_TextChanged);
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(6, 207);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(53, 12);
			this.label23.TabIndex = 0;
			this.label23.Text = "点歌说明";
			// 
			// groupBox13
			// 
			this.groupBox13.Controls.Add(this.button2);
			this.groupBox13.Controls.Add(this.button1);
			this.groupBox13.Location = new System.Drawing.Point(326, 264);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(300, 57);
			this.groupBox13.TabIndex = 16;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "语音点歌";
			this.groupBox13.Visible = false;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(90, 21);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 1;
			this.button2.Text = "结束";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(6, 21);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "开始";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.groupBox11);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel4.Location = new System.Drawing.Point(758, 207);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(225, 385);
			this.panel4.TabIndex = 0;
			// 
			// groupBox11
			// 
			this.groupBox11.Controls.Add(this.sysLogRichTextBox);
			this.groupBox11.Location = new System.Drawing.Point(6, 6);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(211, 380);
			this.groupBox11.TabIndex = 0;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "系统日志";
			// 
			// sysLogRichTextBox
			// 
			this.sysLogRichTextBox.Location = new System.Drawing.Point(4, 22);
			this.sysLogRichTextBox.Name = "sysLogRichTextBox";
			this.sysLogRichTextBox.Size = new System.Drawing.Size(196, 347);
			this.sysLogRichTextBox.TabIndex = 4;
			this.sysLogRichTextBox.Text = "";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.playlistTabControl);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(332, 207);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(426, 385);
			this.panel5.TabIndex = 3;
			// 
			// playlistTabControl
			// 
			this.playlistTabControl.Controls.Add(this.tabPage1);
			this.playlistTabControl.Controls.Add(this.tabPage2);
			this.playlistTabControl.Controls.Add(this.tabPage3);
			this.playlistTabControl.Controls.Add(this.tabPage4);
			this.playlistTabControl.Location = new System.Drawing.Point(6, 6);
			this.playlistTabControl.Name = "playlistTabControl";
			this.playlistTabControl.SelectedIndex = 0;
			this.playlistTabControl.Size = new System.Drawing.Size(418, 381);
			this.playlistTabControl.TabIndex = 0;
			this.playlistTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.playlistTabControl_Selected);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox13);
			this.tabPage1.Controls.Add(this.playlistRefershButton);
			this.tabPage1.Controls.Add(this.playlistPlayButton);
			this.tabPage1.Controls.Add(this.playlistExportButton);
			this.tabPage1.Controls.Add(this.playlistUpperButton);
			this.tabPage1.Controls.Add(this.playlistDeleteButton);
			this.tabPage1.Controls.Add(this.playlistClearButton);
			this.tabPage1.Controls.Add(this.playlistAddButton);
			this.tabPage1.Controls.Add(this.playlistAddTextBox);
			this.tabPage1.Controls.Add(this.playlistListView);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(410, 355);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "点播列表";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// playlistRefershButton
			// 
			this.playlistRefershButton.Location = new System.Drawing.Point(320, 327);
			this.playlistRefershButton.Name = "playlistRefershButton";
			this.playlistRefershButton.Size = new System.Drawing.Size(41, 23);
			this.playlistRefershButton.TabIndex = 10;
			this.playlistRefershButton.Text = "刷新";
			this.playlistRefershButton.UseVisualStyleBackColor = true;
			this.playlistRefershButton.Click += new System.EventHandler(this.playlistRefershButton_Click);
			// 
			// playlistPlayButton
			// 
			this.playlistPlayButton.Location = new System.Drawing.Point(156, 327);
			this.playlistPlayButton.Name = "playlistPlayButton";
			this.playlistPlayButton.Size = new System.Drawing.Size(41, 23);
			this.playlistPlayButton.TabIndex = 9;
			this.playlistPlayButton.Text = "播放";
			this.playlistPlayButton.UseVisualStyleBackColor = true;
			this.playlistPlayButton.Click += new System.EventHandler(this.playlistPlayButton_Click);
			// 
			// playlistExportButton
			// 
			this.playlistExportButton.Location = new System.Drawing.Point(361, 327);
			this.playlistExportButton.Name = "playlistExportButton";
			this.playlistExportButton.Size = new System.Drawing.Size(41, 23);
			this.playlistExportButton.TabIndex = 8;
			this.playlistExportButton.Text = "导出";
			this.playlistExportButton.UseVisualStyleBackColor = true;
			this.playlistExportButton.Click += new System.EventHandler(this.playlistExportButton_Click);
			// 
			// playlistUpperButton
			// 
			this.playlistUpperButton.Location = new System.Drawing.Point(197, 327);
			this.playlistUpperButton.Name = "playlistUpperButton";
			this.playlistUpperButton.Size = new System.Drawing.Size(41, 23);
			this.playlistUpperButton.TabIndex = 7;
			this.playlistUpperButton.Text = "置顶";
			this.playlistUpperButton.UseVisualStyleBackColor = true;
			this.playlistUpperButton.Click += new System.EventHandler(this.playlistUpperButton_Click);
			// 
			// playlistDeleteButton
			// 
			this.playlistDeleteButton.Location = new System.Drawing.Point(238, 327);
			this.playlistDeleteButton.Name = "playlistDeleteButton";
			this.playlistDeleteButton.Size = new System.Drawing.Size(41, 23);
			this.playlistDeleteButton.TabIndex = 6;
			this.playlistDeleteButton.Text = "删除";
			this.playlistDeleteButton.UseVisualStyleBackColor = true;
			this.playlistDeleteButton.Click += new System.EventHandler(this.playlistDeleteButton_Click);
			// 
			// playlistClearButton
			// 
			this.playlistClearButton.Location = new System.Drawing.Point(279, 327);
			this.playlistClearButton.Name = "playlistClearButton";
			this.playlistClearButton.Size = new System.Drawing.Size(41, 23);
			this.playlistClearButton.TabIndex = 5;
			this.playlistClearButton.Text = "清空";
			this.playlistClearButton.UseVisualStyleBackColor = true;
			this.playlistClearButton.Click += new System.EventHandler(this.playlistClearButton_Click);
			// 
			// playlistAddButton
			// 
			this.playlistAddButton.Location = new System.Drawing.Point(115, 327);
			this.playlistAddButton.Name = "playlistAddButton";
			this.playlistAddButton.Size = new System.Drawing.Size(41, 23);
			this.playlistAddButton.TabIndex = 4;
			this.playlistAddButton.Text = "添加";
			this.playlistAddButton.UseVisualStyleBackColor = true;
			this.playlistAddButton.Click += new System.EventHandler(this.playlistAddButton_Click);
			// 
			// playlistAddTextBox
			// 
			this.playlistAddTextBox.Location = new System.Drawing.Point(6, 328);
			this.playlistAddTextBox.Name = "playlistAddTextBox";
			this.playlistAddTextBox.Size = new System.Drawing.Size(100, 21);
			this.playlistAddTextBox.TabIndex = 3;
			this.playlistAddTextBox.Text = "点歌, ";
			this.playlistAddTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.playlistAddTextBox_KeyDown);
			// 
			// playlistListView
			// 
			this.playlistListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
			this.playlistListView.FullRowSelect = true;
			this.playlistListView.Location = new System.Drawing.Point(6, 6);
			this.playlistListView.MultiSelect = false;
			this.playlistListView.Name = "playlistListView";
			this.playlistListView.Size = new System.Drawing.Size(395, 313);
			this.playlistListView.TabIndex = 2;
			this.playlistListView.UseCompatibleStateImageBehavior = false;
			this.playlistListView.View = System.Windows.Forms.View.Details;
			this.playlistListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.playlistListView_MouseDoubleClick);
			this.playlistListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playlistListView_MouseDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "序号";
			this.columnHeader1.Width = 45;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "歌曲名";
			this.columnHeader2.Width = 120;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "歌手";
			this.columnHeader3.Width = 90;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "下载状态";
			this.columnHeader4.Width = 85;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "点歌用户";
			this.columnHeader5.Width = 90;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "点歌时间";
			this.columnHeader6.Width = 80;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.playedlistRefershButton);
			this.tabPage2.Controls.Add(this.playedlistExportButton);
			this.tabPage2.Controls.Add(this.playedlistClearButton);
			this.tabPage2.Controls.Add(this.playedlistListView);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(410, 355);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "已播列表";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// playedlistRefershButton
			// 
			this.playedlistRefershButton.Location = new System.Drawing.Point(320, 327);
			this.playedlistRefershButton.Name = "playedlistRefershButton";
			this.playedlistRefershButton.Size = new System.Drawing.Size(41, 23);
			this.playedlistRefershButton.TabIndex = 14;
			this.playedlistRefershButton.Text = "刷新";
			this.playedlistRefershButton.UseVisualStyleBackColor = true;
			this.playedlistRefershButton.Click += new System.EventHandler(this.playedlistRefershButton_Click);
			// 
			// playedlistExportButton
			// 
			this.playedlistExportButton.Location = new System.Drawing.Point(361, 327);
			this.playedlistExportButton.Name = "playedlistExportButton";
			this.playedlistExportButton.Size = new System.Drawing.Size(41, 23);
			this.playedlistExportButton.TabIndex = 13;
			this.playedlistExportButton.Text = "导出";
			this.playedlistExportButton.UseVisualStyleBackColor = true;
			this.playedlistExportButton.Click += new System.EventHandler(this.playedlistExportButton_Click);
			// 
			// playedlistClearButton
			// 
			this.playedlistClearButton.Location = new System.Drawing.Point(279, 327);
			this.playedlistClearButton.Name = "playedlistClearButton";
			this.playedlistClearButton.Size = new System.Drawing.Size(41, 23);
			this.playedlistClearButton.TabIndex = 12;
			this.playedlistClearButton.Text = "清空";
			this.playedlistClearButton.UseVisualStyleBackColor = true;
			this.playedlistClearButton.Click += new System.EventHandler(this.playedlistClearButton_Click);
			// 
			// playedlistListView
			// 
			this.playedlistListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader10});
			this.playedlistListView.FullRowSelect = true;
			this.playedlistListView.Location = new System.Drawing.Point(6, 6);
			this.playedlistListView.MultiSelect = false;
			this.playedlistListView.Name = "playedlistListView";
			this.playedlistListView.Size = new System.Drawing.Size(395, 313);
			this.playedlistListView.TabIndex = 11;
			this.playedlistListView.UseCompatibleStateImageBehavior = false;
			this.playedlistListView.View = System.Windows.Forms.View.Details;
			this.playedlistListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.playedlistListView_MouseDoubleClick);
			this.playedlistListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playedlistListView_MouseDown);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "序号";
			this.columnHeader7.Width = 50;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "歌曲名";
			this.columnHeader8.Width = 120;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "歌手";
			this.columnHeader9.Width = 90;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "点歌用户";
			this.columnHeader11.Width = 90;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "点歌时间";
			this.columnHeader12.Width = 90;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "备注";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.platformComboBox);
			this.tabPage3.Controls.Add(this.importLocalButton);
			this.tabPage3.Controls.Add(this.label26);
			this.tabPage3.Controls.Add(this.idlelistSearchButton);
			this.tabPage3.Controls.Add(this.idlelistSearchTextBox);
			this.tabPage3.Controls.Add(this.repeatRemoveButton);
			this.tabPage3.Controls.Add(this.import163Button);
			this.tabPage3.Controls.Add(this.cloud163PlaylistIDTextbox);
			this.tabPage3.Controls.Add(this.label22);
			this.tabPage3.Controls.Add(this.idlelistRandomRadioButton);
			this.tabPage3.Controls.Add(this.idlelistSequenceRadioButton);
			this.tabPage3.Controls.Add(this.label10);
			this.tabPage3.Controls.Add(this.idlelistCutCheckBox);
			this.tabPage3.Controls.Add(this.idlelistEnabledCheckBox);
			this.tabPage3.Controls.Add(this.idlelistImportButton);
			this.tabPage3.Controls.Add(this.idlelistUpperButton);
			this.tabPage3.Controls.Add(this.idlelistExportButton);
			this.tabPage3.Controls.Add(this.idlelistDeleteButton);
			this.tabPage3.Controls.Add(this.idlelistClearButton);
			this.tabPage3.Controls.Add(this.idlelistRefershButton);
			this.tabPage3.Controls.Add(this.idlelistAddButton);
			this.tabPage3.Controls.Add(this.idlelistAddTextBox);
			this.tabPage3.Controls.Add(this.idlelistListView);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(410, 355);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "空闲列表";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// platformComboBox
			// 
			this.platformComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.platformComboBox.FormattingEnabled = true;
			this.platformComboBox.Location = new System.Drawing.Point(146, 327);
			this.platformComboBox.Name = "platformComboBox";
			this.platformComboBox.Size = new System.Drawing.Size(125, 20);
			this.platformComboBox.TabIndex = 32;
			// 
			// importLocalButton
			// 
			this.importLocalButton.Location = new System.Drawing.Point(279, 270);
			this.importLocalButton.Margin = new System.Windows.Forms.Padding(2);
			this.importLocalButton.Name = "importLocalButton";
			this.importLocalButton.Size = new System.Drawing.Size(120, 23);
			this.importLocalButton.TabIndex = 31;
			this.importLocalButton.Text = "本地MP3导入";
			this.importLocalButton.UseVisualStyleBackColor = true;
			this.importLocalButton.Click += new System.EventHandler(this.importLocalButton_Click);
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(6, 14);
			this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(137, 12);
			this.label26.TabIndex = 30;
			this.label26.Text = "空闲列表中搜索歌曲名：";
			// 
			// idlelistSearchButton
			// 
			this.idlelistSearchButton.Location = new System.Drawing.Point(320, 9);
			this.idlelistSearchButton.Name = "idlelistSearchButton";
			this.idlelistSearchButton.Size = new System.Drawing.Size(79, 23);
			this.idlelistSearchButton.TabIndex = 29;
			this.idlelistSearchButton.Text = "搜索下一首";
			this.idlelistSearchButton.UseVisualStyleBackColor = true;
			this.idlelistSearchButton.Click += new System.EventHandler(this.idlelistSearchButton_Click);
			// 
			// idlelistSearchTextBox
			// 
			this.idlelistSearchTextBox.Location = new System.Drawing.Point(146, 9);
			this.idlelistSearchTextBox.Name = "idlelistSearchTextBox";
			this.idlelistSearchTextBox.Size = new System.Drawing.Size(161, 21);
			this.idlelistSearchTextBox.TabIndex = 28;
			this.idlelistSearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.idlelistSearchTextBox_KeyDown);
			// 
			// repeatRemoveButton
			// 
			this.repeatRemoveButton.Location = new System.Drawing.Point(362, 296);
			this.repeatRemoveButton.Margin = new System.Windows.Forms.Padding(2);
			this.repeatRemoveButton.Name = "repeatRemoveButton";
			this.repeatRemoveButton.Size = new System.Drawing.Size(38, 23);
			this.repeatRemoveButton.TabIndex = 27;
			this.repeatRemoveButton.Text = "去重";
			this.repeatRemoveButton.UseVisualStyleBackColor = true;
			this.repeatRemoveButton.Click += new System.EventHandler(this.repeatRemoveButton_Click);
			// 
			// import163Button
			// 
			this.import163Button.Location = new System.Drawing.Point(338, 326);
			this.import163Button.Margin = new System.Windows.Forms.Padding(2);
			this.import163Button.Name = "import163Button";
			this.import163Button.Size = new System.Drawing.Size(62, 22);
			this.import163Button.TabIndex = 26;
			this.import163Button.Text = "在线导入";
			this.import163Button.UseVisualStyleBackColor = true;
			this.import163Button.Click += new System.EventHandler(this.import163Button_Click);
			// 
			// cloud163PlaylistIDTextbox
			// 
			this.cloud163PlaylistIDTextbox.Location = new System.Drawing.Point(272, 327);
			this.cloud163PlaylistIDTextbox.Margin = new System.Windows.Forms.Padding(2);
			this.cloud163PlaylistIDTextbox.Name = "cloud163PlaylistIDTextbox";
			this.cloud163PlaylistIDTextbox.Size = new System.Drawing.Size(65, 21);
			this.cloud163PlaylistIDTextbox.TabIndex = 25;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(154, 316);
			this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(113, 12);
			this.label22.TabIndex = 24;
			this.label22.Text = "网易云音乐歌单号：";
			// 
			// idlelistRandomRadioButton
			// 
			this.idlelistRandomRadioButton.AutoSize = true;
			this.idlelistRandomRadioButton.Checked = true;
			this.idlelistRandomRadioButton.Location = new System.Drawing.Point(156, 274);
			this.idlelistRandomRadioButton.Name = "idlelistRandomRadioButton";
			this.idlelistRandomRadioButton.Size = new System.Drawing.Size(71, 16);
			this.idlelistRandomRadioButton.TabIndex = 23;
			this.idlelistRandomRadioButton.TabStop = true;
			this.idlelistRandomRadioButton.Text = "随机播放";
			this.idlelistRandomRadioButton.UseVisualStyleBackColor = true;
			this.idlelistRandomRadioButton.Click += new System.EventHandler(this.idlelistRandomRadioButton_Click);
			// 
			// idlelistSequenceRadioButton
			// 
			this.idlelistSequenceRadioButton.AutoSize = true;
			this.idlelistSequenceRadioButton.Location = new System.Drawing.Point(74, 274);
			this.idlelistSequenceRadioButton.Name = "idlelistSequenceRadioButton";
			this.idlelistSequenceRadioButton.Size = new System.Drawing.Size(71, 16);
			this.idlelistSequenceRadioButton.TabIndex = 22;
			this.idlelistSequenceRadioButton.Text = "顺序播放";
			this.idlelistSequenceRadioButton.UseVisualStyleBackColor = true;
			this.idlelistSequenceRadioButton.Click += new System.EventHandler(this.idlelistSequenceRadioButton_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(6, 277);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(53, 12);
			this.label10.TabIndex = 21;
			this.label10.Text = "播放方式";
			// 
			// idlelistCutCheckBox
			// 
			this.idlelistCutCheckBox.AutoSize = true;
			this.idlelistCutCheckBox.Checked = true;
			this.idlelistCutCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.idlelistCutCheckBox.Location = new System.Drawing.Point(156, 252);
			this.idlelistCutCheckBox.Name = "idlelistCutCheckBox";
			this.idlelistCutCheckBox.Size = new System.Drawing.Size(228, 16);
			this.idlelistCutCheckBox.TabIndex = 17;
			this.idlelistCutCheckBox.Text = "播放空闲列表时有用户点歌则立即切换";
			this.idlelistCutCheckBox.UseVisualStyleBackColor = true;
			this.idlelistCutCheckBox.Click += new System.EventHandler(this.idlelistCutCheckBox_Click);
			// 
			// idlelistEnabledCheckBox
			// 
			this.idlelistEnabledCheckBox.AutoSize = true;
			this.idlelistEnabledCheckBox.Checked = true;
			this.idlelistEnabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.idlelistEnabledCheckBox.Location = new System.Drawing.Point(6, 252);
			this.idlelistEnabledCheckBox.Name = "idlelistEnabledCheckBox";
			this.idlelistEnabledCheckBox.Size = new System.Drawing.Size(144, 16);
			this.idlelistEnabledCheckBox.TabIndex = 20;
			this.idlelistEnabledCheckBox.Text = "启用空闲时播放此列表";
			this.idlelistEnabledCheckBox.UseVisualStyleBackColor = true;
			this.idlelistEnabledCheckBox.Click += new System.EventHandler(this.idlelistEnabledCheckBox_Click);
			// 
			// idlelistImportButton
			// 
			this.idlelistImportButton.Location = new System.Drawing.Point(74, 326);
			this.idlelistImportButton.Name = "idlelistImportButton";
			this.idlelistImportButton.Size = new System.Drawing.Size(66, 23);
			this.idlelistImportButton.TabIndex = 19;
			this.idlelistImportButton.Text = "导入备份";
			this.idlelistImportButton.UseVisualStyleBackColor = true;
			this.idlelistImportButton.Click += new System.EventHandler(this.idlelistImportButton_Click);
			// 
			// idlelistUpperButton
			// 
			this.idlelistUpperButton.Location = new System.Drawing.Point(198, 296);
			this.idlelistUpperButton.Name = "idlelistUpperButton";
			this.idlelistUpperButton.Size = new System.Drawing.Size(38, 23);
			this.idlelistUpperButton.TabIndex = 18;
			this.idlelistUpperButton.Text = "置顶";
			this.idlelistUpperButton.UseVisualStyleBackColor = true;
			this.idlelistUpperButton.Click += new System.EventHandler(this.idlelistUpperButton_Click);
			// 
			// idlelistExportButton
			// 
			this.idlelistExportButton.Location = new System.Drawing.Point(8, 326);
			this.idlelistExportButton.Name = "idlelistExportButton";
			this.idlelistExportButton.Size = new System.Drawing.Size(62, 23);
			this.idlelistExportButton.TabIndex = 17;
			this.idlelistExportButton.Text = "备份列表";
			this.idlelistExportButton.UseVisualStyleBackColor = true;
			this.idlelistExportButton.Click += new System.EventHandler(this.idlelistExportButton_Click);
			// 
			// idlelistDeleteButton
			// 
			this.idlelistDeleteButton.Location = new System.Drawing.Point(238, 296);
			this.idlelistDeleteButton.Name = "idlelistDeleteButton";
			this.idlelistDeleteButton.Size = new System.Drawing.Size(38, 23);
			this.idlelistDeleteButton.TabIndex = 16;
			this.idlelistDeleteButton.Text = "删除";
			this.idlelistDeleteButton.UseVisualStyleBackColor = true;
			this.idlelistDeleteButton.Click += new System.EventHandler(this.idlelistDeleteButton_Click);
			// 
			// idlelistClearButton
			// 
			this.idlelistClearButton.Location = new System.Drawing.Point(279, 296);
			this.idlelistClearButton.Name = "idlelistClearButton";
			this.idlelistClearButton.Size = new System.Drawing.Size(38, 23);
			this.idlelistClearButton.TabIndex = 15;
			this.idlelistClearButton.Text = "清空";
			this.idlelistClearButton.UseVisualStyleBackColor = true;
			this.idlelistClearButton.Click += new System.EventHandler(this.idlelistClearButton_Click);
			// 
			// idlelistRefershButton
			// 
			this.idlelistRefershButton.Location = new System.Drawing.Point(321, 296);
			this.idlelistRefershButton.Name = "idlelistRefershButton";
			this.idlelistRefershButton.Size = new System.Drawing.Size(38, 23);
			this.idlelistRefershButton.TabIndex = 14;
			this.idlelistRefershButton.Text = "刷新";
			this.idlelistRefershButton.UseVisualStyleBackColor = true;
			this.idlelistRefershButton.Click += new System.EventHandler(this.idlelistRefershButton_Click);
			// 
			// idlelistAddButton
			// 
			this.idlelistAddButton.Location = new System.Drawing.Point(156, 296);
			this.idlelistAddButton.Name = "idlelistAddButton";
			this.idlelistAddButton.Size = new System.Drawing.Size(38, 23);
			this.idlelistAddButton.TabIndex = 13;
			this.idlelistAddButton.Text = "添加";
			this.idlelistAddButton.UseVisualStyleBackColor = true;
			this.idlelistAddButton.Click += new System.EventHandler(this.idlelistAddButton_Click);
			// 
			// idlelistAddTextBox
			// 
			this.idlelistAddTextBox.Location = new System.Drawing.Point(6, 296);
			this.idlelistAddTextBox.Name = "idlelistAddTextBox";
			this.idlelistAddTextBox.Size = new System.Drawing.Size(135, 21);
			this.idlelistAddTextBox.TabIndex = 12;
			this.idlelistAddTextBox.Text = "点歌, ";
			this.idlelistAddTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.idlelistAddTextBox_KeyDown);
			// 
			// idlelistListView
			// 
			this.idlelistListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader18});
			this.idlelistListView.FullRowSelect = true;
			this.idlelistListView.Location = new System.Drawing.Point(6, 37);
			this.idlelistListView.Name = "idlelistListView";
			this.idlelistListView.Size = new System.Drawing.Size(395, 210);
			this.idlelistListView.TabIndex = 11;
			this.idlelistListView.UseCompatibleStateImageBehavior = false;
			this.idlelistListView.View = System.Windows.Forms.View.Details;
			this.idlelistListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.idlelistListView_MouseDoubleClick);
			this.idlelistListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.idlelistListView_MouseDown);
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "序号";
			this.columnHeader13.Width = 50;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "歌曲名";
			this.columnHeader14.Width = 120;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "歌手";
			this.columnHeader15.Width = 90;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "下载状态";
			this.columnHeader16.Width = 80;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "加入时间";
			this.columnHeader18.Width = 80;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.blacklistFuzzyRadioButton);
			this.tabPage4.Controls.Add(this.blacklistExactRadioButton);
			this.tabPage4.Controls.Add(this.label33);
			this.tabPage4.Controls.Add(this.blacklistImportButton);
			this.tabPage4.Controls.Add(this.blacklistExportButton);
			this.tabPage4.Controls.Add(this.blacklistDeleteButton);
			this.tabPage4.Controls.Add(this.blacklistClearButton);
			this.tabPage4.Controls.Add(this.blacklistAddButton);
			this.tabPage4.Controls.Add(this.blacklistAddTextBox);
			this.tabPage4.Controls.Add(this.blacklistListView);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(410, 355);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "黑名单";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// blacklistFuzzyRadioButton
			// 
			this.blacklistFuzzyRadioButton.AutoSize = true;
			this.blacklistFuzzyRadioButton.Location = new System.Drawing.Point(180, 305);
			this.blacklistFuzzyRadioButton.Name = "blacklistFuzzyRadioButton";
			this.blacklistFuzzyRadioButton.Size = new System.Drawing.Size(71, 16);
			this.blacklistFuzzyRadioButton.TabIndex = 20;
			this.blacklistFuzzyRadioButton.TabStop = true;
			this.blacklistFuzzyRadioButton.Text = "模糊匹配";
			this.blacklistFuzzyRadioButton.UseVisualStyleBackColor = true;
			this.blacklistFuzzyRadioButton.Click += new System.EventHandler(this.blacklistFuzzyRadioButton_Click);
			// 
			// blacklistExactRadioButton
			// 
			this.blacklistExactRadioButton.AutoSize = true;
			this.blacklistExactRadioButton.Checked = true;
			this.blacklistExactRadioButton.Location = new System.Drawing.Point(100, 305);
			this.blacklistExactRadioButton.Name = "blacklistExactRadioButton";
			this.blacklistExactRadioButton.Size = new System.Drawing.Size(71, 16);
			this.blacklistExactRadioButton.TabIndex = 19;
			this.blacklistExactRadioButton.TabStop = true;
			this.blacklistExactRadioButton.Text = "精确匹配";
			this.blacklistExactRadioButton.UseVisualStyleBackColor = true;
			this.blacklistExactRadioButton.Click += new System.EventHandler(this.blacklistExactRadioButton_Click);
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(5, 307);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(89, 12);
			this.label33.TabIndex = 18;
			this.label33.Text = "歌曲名匹配模式";
			// 
			// blacklistImportButton
			// 
			this.blacklistImportButton.Location = new System.Drawing.Point(320, 327);
			this.blacklistImportButton.Name = "blacklistImportButton";
			this.blacklistImportButton.Size = new System.Drawing.Size(41, 23);
			this.blacklistImportButton.TabIndex = 17;
			this.blacklistImportButton.Text = "导入";
			this.blacklistImportButton.UseVisualStyleBackColor = true;
			this.blacklistImportButton.Click += new System.EventHandler(this.blacklistImportButton_Click);
			// 
			// blacklistExportButton
			// 
			this.blacklistExportButton.Location = new System.Drawing.Point(361, 327);
			this.blacklistExportButton.Name = "blacklistExportButton";
			this.blacklistExportButton.Size = new System.Drawing.Size(41, 23);
			this.blacklistExportButton.TabIndex = 16;
			this.blacklistExportButton.Text = "导出";
			this.blacklistExportButton.UseVisualStyleBackColor = true;
			this.blacklistExportButton.Click += new System.EventHandler(this.blacklistExportButton_Click);
			// 
			// blacklistDeleteButton
			// 
			this.blacklistDeleteButton.Location = new System.Drawing.Point(238, 327);
			this.blacklistDeleteButton.Name = "blacklistDeleteButton";
			this.blacklistDeleteButton.Size = new System.Drawing.Size(41, 23);
			this.blacklistDeleteButton.TabIndex = 15;
			this.blacklistDeleteButton.Text = "删除";
			this.blacklistDeleteButton.UseVisualStyleBackColor = true;
			this.blacklistDeleteButton.Click += new System.EventHandler(this.blacklistDeleteButton_Click);
			// 
			// blacklistClearButton
			// 
			this.blacklistClearButton.Location = new System.Drawing.Point(279, 327);
			this.blacklistClearButton.Name = "blacklistClearButton";
			this.blacklistClearButton.Size = new System.Drawing.Size(41, 23);
			this.blacklistClearButton.TabIndex = 14;
			this.blacklistClearButton.Text = "清空";
			this.blacklistClearButton.UseVisualStyleBackColor = true;
			this.blacklistClearButton.Click += new System.EventHandler(this.blacklistClearButton_Click);
			// 
			// blacklistAddButton
			// 
			this.blacklistAddButton.Location = new System.Drawing.Point(197, 327);
			this.blacklistAddButton.Name = "blacklistAddButton";
			this.blacklistAddButton.Size = new System.Drawing.Size(41, 23);
			this.blacklistAddButton.TabIndex = 13;
			this.blacklistAddButton.Text = "添加";
			this.blacklistAddButton.UseVisualStyleBackColor = true;
			this.blacklistAddButton.Click += new System.EventHandler(this.blacklistAddButton_Click);
			// 
			// blacklistAddTextBox
			// 
			this.blacklistAddTextBox.Location = new System.Drawing.Point(6, 328);
			this.blacklistAddTextBox.Name = "blacklistAddTextBox";
			this.blacklistAddTextBox.Size = new System.Drawing.Size(185, 21);
			this.blacklistAddTextBox.TabIndex = 12;
			this.blacklistAddTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.blacklistAddTextBox_KeyDown);
			// 
			// blacklistListView
			// 
			this.blacklistListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23});
			this.blacklistListView.FullRowSelect = true;
			this.blacklistListView.Location = new System.Drawing.Point(6, 6);
			this.blacklistListView.MultiSelect = false;
			this.blacklistListView.Name = "blacklistListView";
			this.blacklistListView.Size = new System.Drawing.Size(395, 292);
			this.blacklistListView.TabIndex = 11;
			this.blacklistListView.UseCompatibleStateImageBehavior = false;
			this.blacklistListView.View = System.Windows.Forms.View.Details;
			this.blacklistListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.blacklistListView_MouseDown);
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "序号";
			this.columnHeader19.Width = 50;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "歌曲名";
			this.columnHeader20.Width = 150;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "歌手";
			this.columnHeader21.Width = 90;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "原因";
			this.columnHeader22.Width = 90;
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "添加时间";
			this.columnHeader23.Width = 80;
			// 
			// mainNotifyIcon
			// 
			this.mainNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("mainNotifyIcon.Icon")));
			this.mainNotifyIcon.Text = "点歌平台";
			this.mainNotifyIcon.Visible = true;
			this.mainNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mainNotifyIcon_MouseClick);
			this.mainNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mainNotifyIcon_MouseDoubleClick);
			// 
			// volumeSlider1
			// 
			this.volumeSlider1.Location = new System.Drawing.Point(629, 77);
			this.volumeSlider1.Name = "volumeSlider1";
			this.volumeSlider1.Size = new System.Drawing.Size(166, 18);
			this.volumeSlider1.TabIndex = 42;
			this.volumeSlider1.VolumeChanged += new System.EventHandler(this.volumeSlider1_VolumeChanged);
			this.volumeSlider1.Load += new System.EventHandler(this.volumeSlider1_Load);
			// 
			// outLineColorDialog
			// 
			this.outLineColorDialog.AnyColor = true;
			this.outLineColorDialog.Color = System.Drawing.Color.White;
			this.outLineColorDialog.FullOpen = true;
			// 
			// fontDialog
			// 
			this.fontDialog.AllowVerticalFonts = false;
			this.fontDialog.Font = new System.Drawing.Font("宋体", 25.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.fontDialog.FontMustExist = true;
			this.fontDialog.MaxSize = 222;
			this.fontDialog.MinSize = 5;
			this.fontDialog.ShowEffects = false;
			// 
			// foreColorDialog
			// 
			this.foreColorDialog.AnyColor = true;
			this.foreColorDialog.Color = System.Drawing.Color.White;
			this.foreColorDialog.FullOpen = true;
			// 
			// backgroundColorDialog
			// 
			this.backgroundColorDialog.AnyColor = true;
			this.backgroundColorDialog.FullOpen = true;
			// 
			// importOpenFileDialog
			// 
			this.importOpenFileDialog.FileName = "importOpenFileDialog";
			// 
			// playTimer
			// 
			this.playTimer.Tick += new System.EventHandler(this.playTimer_Tick);
			// 
			// obsShowTimer
			// 
			this.obsShowTimer.Interval = 500;
			this.obsShowTimer.Tick += new System.EventHandler(this.obsShowTimer_Tick);
			// 
			// mainContextMenuStrip
			// 
			this.mainContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.mainContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem});
			this.mainContextMenuStrip.Name = "mainContextMenuStrip";
			this.mainContextMenuStrip.Size = new System.Drawing.Size(149, 26);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.openToolStripMenuItem.Text = "打开控制面板";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// playlistContextMenuStrip
			// 
			this.playlistContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.playlistContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playlistPlayToolStripMenuItem,
            this.playlistDeleteToolStripMenuItem,
            this.playlistUpperToolStripMenuItem,
            this.playlistAddIdlelistToolStripMenuItem,
            this.playlistAddBlacklistToolStripMenuItem});
			this.playlistContextMenuStrip.Name = "orderListContextMenuStrip";
			this.playlistContextMenuStrip.Size = new System.Drawing.Size(173, 114);
			// 
			// playlistPlayToolStripMenuItem
			// 
			this.playlistPlayToolStripMenuItem.Name = "playlistPlayToolStripMenuItem";
			this.playlistPlayToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playlistPlayToolStripMenuItem.Text = "播放";
			this.playlistPlayToolStripMenuItem.Click += new System.EventHandler(this.playlistPlayToolStripMenuItem_Click);
			// 
			// playlistDeleteToolStripMenuItem
			// 
			this.playlistDeleteToolStripMenuItem.Name = "playlistDeleteToolStripMenuItem";
			this.playlistDeleteToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playlistDeleteToolStripMenuItem.Text = "删除";
			this.playlistDeleteToolStripMenuItem.Click += new System.EventHandler(this.playlistDeleteToolStripMenuItem_Click);
			// 
			// playlistUpperToolStripMenuItem
			// 
			this.playlistUpperToolStripMenuItem.Name = "playlistUpperToolStripMenuItem";
			this.playlistUpperToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playlistUpperToolStripMenuItem.Text = "置顶";
			this.playlistUpperToolStripMenuItem.Click += new System.EventHandler(this.playlistUpperToolStripMenuItem_Click);
			// 
			// playlistAddIdlelistToolStripMenuItem
			// 
			this.playlistAddIdlelistToolStripMenuItem.Name = "playlistAddIdlelistToolStripMenuItem";
			this.playlistAddIdlelistToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playlistAddIdlelistToolStripMenuItem.Text = "加入主播空闲列表";
			this.playlistAddIdlelistToolStripMenuItem.Click += new System.EventHandler(this.playlistAddIdlelistToolStripMenuItem_Click);
			// 
			// playlistAddBlacklistToolStripMenuItem
			// 
			this.playlistAddBlacklistToolStripMenuItem.Name = "playlistAddBlacklistToolStripMenuItem";
			this.playlistAddBlacklistToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playlistAddBlacklistToolStripMenuItem.Text = "加入到黑名单";
			this.playlistAddBlacklistToolStripMenuItem.Click += new System.EventHandler(this.playlistAddBlacklistToolStripMenuItem_Click);
			// 
			// idlelistContextMenuStrip
			// 
			this.idlelistContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.idlelistContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.idlelistPlayToolStripMenuItem,
            this.idlelistDeleteToolStripMenuItem,
            this.idlelistUpperToolStripMenuItem,
            this.idlelistAddBlacklistToolStripMenuItem});
			this.idlelistContextMenuStrip.Name = "freeListContextMenuStrip";
			this.idlelistContextMenuStrip.Size = new System.Drawing.Size(149, 92);
			// 
			// idlelistPlayToolStripMenuItem
			// 
			this.idlelistPlayToolStripMenuItem.Name = "idlelistPlayToolStripMenuItem";
			this.idlelistPlayToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.idlelistPlayToolStripMenuItem.Text = "播放";
			this.idlelistPlayToolStripMenuItem.Click += new System.EventHandler(this.idlelistPlayToolStripMenuItem_Click);
			// 
			// idlelistDeleteToolStripMenuItem
			// 
			this.idlelistDeleteToolStripMenuItem.Name = "idlelistDeleteToolStripMenuItem";
			this.idlelistDeleteToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.idlelistDeleteToolStripMenuItem.Text = "删除";
			this.idlelistDeleteToolStripMenuItem.Click += new System.EventHandler(this.idlelistDeleteToolStripMenuItem_Click);
			// 
			// idlelistUpperToolStripMenuItem
			// 
			this.idlelistUpperToolStripMenuItem.Name = "idlelistUpperToolStripMenuItem";
			this.idlelistUpperToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.idlelistUpperToolStripMenuItem.Text = "置顶";
			this.idlelistUpperToolStripMenuItem.Click += new System.EventHandler(this.idlelistUpperToolStripMenuItem_Click);
			// 
			// idlelistAddBlacklistToolStripMenuItem
			// 
			this.idlelistAddBlacklistToolStripMenuItem.Name = "idlelistAddBlacklistToolStripMenuItem";
			this.idlelistAddBlacklistToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.idlelistAddBlacklistToolStripMenuItem.Text = "加入到黑名单";
			this.idlelistAddBlacklistToolStripMenuItem.Click += new System.EventHandler(this.idlelistAddBlacklistToolStripMenuItem_Click);
			// 
			// playedlistContextMenuStrip
			// 
			this.playedlistContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.playedlistContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playedlistAddIdlelistToolStripMenuItem,
            this.playedlistAddBlacklistToolStripMenuItem});
			this.playedlistContextMenuStrip.Name = "playedListContextMenuStrip";
			this.playedlistContextMenuStrip.Size = new System.Drawing.Size(173, 48);
			// 
			// playedlistAddIdlelistToolStripMenuItem
			// 
			this.playedlistAddIdlelistToolStripMenuItem.Name = "playedlistAddIdlelistToolStripMenuItem";
			this.playedlistAddIdlelistToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playedlistAddIdlelistToolStripMenuItem.Text = "加入主播空闲列表";
			this.playedlistAddIdlelistToolStripMenuItem.Click += new System.EventHandler(this.playedlistAddIdlelistToolStripMenuItem_Click);
			// 
			// playedlistAddBlacklistToolStripMenuItem
			// 
			this.playedlistAddBlacklistToolStripMenuItem.Name = "playedlistAddBlacklistToolStripMenuItem";
			this.playedlistAddBlacklistToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
			this.playedlistAddBlacklistToolStripMenuItem.Text = "加入到黑名单";
			this.playedlistAddBlacklistToolStripMenuItem.Click += new System.EventHandler(this.playedlistAddBlacklistToolStripMenuItem_Click);
			// 
			// blacklistContextMenuStrip
			// 
			this.blacklistContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.blacklistContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blacklistDeleteToolStripMenuItem});
			this.blacklistContextMenuStrip.Name = "freeListContextMenuStrip";
			this.blacklistContextMenuStrip.Size = new System.Drawing.Size(101, 26);
			// 
			// blacklistDeleteToolStripMenuItem
			// 
			this.blacklistDeleteToolStripMenuItem.Name = "blacklistDeleteToolStripMenuItem";
			this.blacklistDeleteToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
			this.blacklistDeleteToolStripMenuItem.Text = "删除";
			this.blacklistDeleteToolStripMenuItem.Click += new System.EventHandler(this.blacklistDeleteToolStripMenuItem_Click);
			// 
			// updateBackgroundWorker
			// 
			this.updateBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.updateBackgroundWorker_DoWork);
			// 
			// onlyIdlelistCheckBox
			// 
			this.onlyIdlelistCheckBox.AutoSize = true;
			this.onlyIdlelistCheckBox.Location = new System.Drawing.Point(6, 37);
			this.onlyIdlelistCheckBox.Name = "onlyIdlelistCheckBox";
			this.onlyIdlelistCheckBox.Size = new System.Drawing.Size(180, 16);
			this.onlyIdlelistCheckBox.TabIndex = 18;
			this.onlyIdlelistCheckBox.Text = "只允许点播空闲列表中的歌曲";
			this.onlyIdlelistCheckBox.UseVisualStyleBackColor = true;
			this.onlyIdlelistCheckBox.Click += new System.EventHandler(this.onlyIdlelistCheckBox_Click);
			// 
			// ConsoleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(983, 619);
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "ConsoleForm";
			this.Text = "示例点歌插件";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConsoleForm_FormClosing);
			this.Load += new System.EventHandler(this.ConsoleForm_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.advPictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.advPictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.advPictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarPosition)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.groupBox15.ResumeLayout(false);
			this.groupBox15.PerformLayout();
			this.groupBox14.ResumeLayout(false);
			this.groupBox14.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.tabPage10.ResumeLayout(false);
			this.groupBox12.ResumeLayout(false);
			this.groupBox12.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabPage6.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.outlineSizeValueNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeNumericUpDown)).EndInit();
			this.tabPage7.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage11.ResumeLayout(false);
			this.tabPage11.PerformLayout();
			this.obsShowAdvancePanel.ResumeLayout(false);
			this.obsShowAdvancePanel.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.obsShowBasicPanel.ResumeLayout(false);
			this.obsShowBasicPanel.PerformLayout();
			this.tabPage12.ResumeLayout(false);
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.tabPage8.ResumeLayout(false);
			this.groupBox16.ResumeLayout(false);
			this.groupBox16.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.tabPage9.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.groupBox13.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.groupBox11.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.playlistTabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.mainContextMenuStrip.ResumeLayout(false);
			this.playlistContextMenuStrip.ResumeLayout(false);
			this.idlelistContextMenuStrip.ResumeLayout(false);
			this.playedlistContextMenuStrip.ResumeLayout(false);
			this.blacklistContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
