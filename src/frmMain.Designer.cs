namespace DSMReferenceApp
{
	partial class frmMain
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAddElement = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemoveElement = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAddAttribute = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemoveAttribute = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuClearAttributes = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOriginalOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRandomOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSaveNewSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.cboSequences = new System.Windows.Forms.ToolStripComboBox();
			this.mnuSaveToSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRestoreSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDeleteSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCluster = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMarkov = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMcCormick = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReversed = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowCritical = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabDSM = new System.Windows.Forms.TabPage();
			this.uDSMGrid1 = new uDSMGrid();
			this.tabAttrDSM = new System.Windows.Forms.TabPage();
			this.uDSMAttrGrid1 = new uDSMAttrGrid();
			this.tabDMM = new System.Windows.Forms.TabPage();
			this.uDMMGrid1 = new uDMMGrid();
			this.tabGraph = new System.Windows.Forms.TabPage();
			this.uDSMGraph1 = new uDSMGraph();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.exportFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.menuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabDSM.SuspendLayout();
			this.tabAttrDSM.SuspendLayout();
			this.tabDMM.SuspendLayout();
			this.tabGraph.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFile,
			this.mnuEdit,
			this.mnuSequence,
			this.mnuCluster,
			this.mnuView});
			this.menuStrip1.Name = "menuStrip1";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuOpen,
			this.mnuSave,
			this.mnuSaveAs,
			this.mnuExport,
			this.toolStripSeparator1,
			this.mnuExit});
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Text = "&File";
			// 
			// mnuOpen
			// 
			this.mnuOpen.Name = "mnuOpen";
			this.mnuOpen.Text = "&Open...";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Name = "mnuSave";
			this.mnuSave.Text = "&Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnuSaveAs
			// 
			this.mnuSaveAs.Name = "mnuSaveAs";
			this.mnuSaveAs.Text = "Save &As...";
			this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
			// 
			// mnuExport
			// 
			this.mnuExport.Name = "mnuExport";
			this.mnuExport.Text = "&Export...";
			this.mnuExport.Click += new System.EventHandler(this.mnuExport_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuAddElement,
			this.mnuRemoveElement,
			this.toolStripSeparator2,
			this.mnuAddAttribute,
			this.mnuRemoveAttribute,
			this.mnuClearAttributes});
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Text = "&Edit";
			// 
			// mnuAddElement
			// 
			this.mnuAddElement.Name = "mnuAddElement";
			this.mnuAddElement.Text = "Add element";
			this.mnuAddElement.Click += new System.EventHandler(this.mnuAddElement_Click);
			// 
			// mnuRemoveElement
			// 
			this.mnuRemoveElement.Name = "mnuRemoveElement";
			this.mnuRemoveElement.Text = "Remove element...";
			this.mnuRemoveElement.Click += new System.EventHandler(this.mnuRemoveElement_Click);
			// 
			// mnuAddAttribute
			// 
			this.mnuAddAttribute.Name = "mnuAddAttribute";
			this.mnuAddAttribute.Text = "Add attribute";
			this.mnuAddAttribute.Click += new System.EventHandler(this.mnuAddAttribute_Click);
			// 
			// mnuRemoveAttribute
			// 
			this.mnuRemoveAttribute.Name = "mnuRemoveAttribute";
			this.mnuRemoveAttribute.Text = "Remove attribute...";
			this.mnuRemoveAttribute.Click += new System.EventHandler(this.mnuRemoveAttribute_Click);
			// 
			// mnuClearAttributes
			// 
			this.mnuClearAttributes.Name = "mnuClearAttributes";
			this.mnuClearAttributes.Text = "Clear attribute assignments";
			this.mnuClearAttributes.Click += new System.EventHandler(this.mnuClearAttributes_Click);
			// 
			// mnuSequence
			// 
			this.mnuSequence.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuOriginalOrder,
			this.mnuRandomOrder,
			this.mnuSaveNewSequence,
			this.toolStripSeparator3,
			this.cboSequences,
			this.mnuSaveToSequence,
			this.mnuRestoreSequence,
			this.mnuDeleteSequence});
			this.mnuSequence.Name = "mnuSequence";
			this.mnuSequence.Text = "&Sequence";
			// 
			// mnuOriginalOrder
			// 
			this.mnuOriginalOrder.Name = "mnuOriginalOrder";
			this.mnuOriginalOrder.Text = "Original order";
			this.mnuOriginalOrder.Click += new System.EventHandler(this.mnuOriginalOrder_Click);
			// 
			// mnuRandomOrder
			// 
			this.mnuRandomOrder.Name = "mnuRandomOrder";
			this.mnuRandomOrder.Text = "Random order";
			this.mnuRandomOrder.Click += new System.EventHandler(this.mnuRandomOrder_Click);
			// 
			// mnuSaveNewSequence
			// 
			this.mnuSaveNewSequence.Name = "mnuSaveNewSequence";
			this.mnuSaveNewSequence.Text = "Save as new sequence...";
			this.mnuSaveNewSequence.Click += new System.EventHandler(this.mnuSaveNewSequence_Click);
			// 
			// cboSequences
			// 
			this.cboSequences.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSequences.Name = "cboSequences";
			// 
			// mnuSaveToSequence
			// 
			this.mnuSaveToSequence.Name = "mnuSaveToSequence";
			this.mnuSaveToSequence.Text = "Save to sequence";
			this.mnuSaveToSequence.Click += new System.EventHandler(this.mnuSaveToSequence_Click);
			// 
			// mnuRestoreSequence
			// 
			this.mnuRestoreSequence.Name = "mnuRestoreSequence";
			this.mnuRestoreSequence.Text = "Restore sequence";
			this.mnuRestoreSequence.Click += new System.EventHandler(this.mnuRestoreSequence_Click);
			// 
			// mnuDeleteSequence
			// 
			this.mnuDeleteSequence.Name = "mnuDeleteSequence";
			this.mnuDeleteSequence.Text = "Delete sequence";
			this.mnuDeleteSequence.Click += new System.EventHandler(this.mnuDeleteSequence_Click);
			// 
			// mnuCluster
			// 
			this.mnuCluster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuMarkov,
			this.mnuMcCormick});
			this.mnuCluster.Name = "mnuCluster";
			this.mnuCluster.Text = "&Cluster";
			// 
			// mnuMarkov
			// 
			this.mnuMarkov.Name = "mnuMarkov";
			this.mnuMarkov.Text = "Markov";
			this.mnuMarkov.Click += new System.EventHandler(this.mnuMarkov_Click);
			// 
			// mnuMcCormick
			// 
			this.mnuMcCormick.Name = "mnuMcCormick";
			this.mnuMcCormick.Text = "McCormick";
			this.mnuMcCormick.Click += new System.EventHandler(this.mnuMcCormick_Click);
			// 
			// mnuView
			// 
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuReversed,
			this.mnuShowCritical,
			this.toolStripSeparator4,
			this.mnuZoomIn,
			this.mnuZoomOut});
			this.mnuView.Name = "mnuView";
			this.mnuView.Text = "&View";
			// 
			// mnuReversed
			// 
			this.mnuReversed.CheckOnClick = true;
			this.mnuReversed.Name = "mnuReversed";
			this.mnuReversed.Text = "Reversed (inputs by rows)";
			this.mnuReversed.Click += new System.EventHandler(this.mnuReversed_Click);
			// 
			// mnuShowCritical
			// 
			this.mnuShowCritical.CheckOnClick = true;
			this.mnuShowCritical.Name = "mnuShowCritical";
			this.mnuShowCritical.Text = "Show critical couplings";
			this.mnuShowCritical.Click += new System.EventHandler(this.mnuShowCritical_Click);
			// 
			// mnuZoomIn
			// 
			this.mnuZoomIn.Name = "mnuZoomIn";
			this.mnuZoomIn.Text = "Zoom in";
			this.mnuZoomIn.Click += new System.EventHandler(this.mnuZoomIn_Click);
			// 
			// mnuZoomOut
			// 
			this.mnuZoomOut.Name = "mnuZoomOut";
			this.mnuZoomOut.Text = "Zoom out";
			this.mnuZoomOut.Click += new System.EventHandler(this.mnuZoomOut_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabDSM);
			this.tabControl1.Controls.Add(this.tabAttrDSM);
			this.tabControl1.Controls.Add(this.tabDMM);
			this.tabControl1.Controls.Add(this.tabGraph);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabDSM
			// 
			this.tabDSM.Controls.Add(this.uDSMGrid1);
			this.tabDSM.Name = "tabDSM";
			this.tabDSM.Text = "DSM";
			// 
			// uDSMGrid1
			// 
			this.uDSMGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uDSMGrid1.Name = "uDSMGrid1";
			// 
			// tabAttrDSM
			// 
			this.tabAttrDSM.Controls.Add(this.uDSMAttrGrid1);
			this.tabAttrDSM.Name = "tabAttrDSM";
			this.tabAttrDSM.Text = "Attribute DSM";
			// 
			// uDSMAttrGrid1
			// 
			this.uDSMAttrGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uDSMAttrGrid1.Name = "uDSMAttrGrid1";
			// 
			// tabDMM
			// 
			this.tabDMM.Controls.Add(this.uDMMGrid1);
			this.tabDMM.Name = "tabDMM";
			this.tabDMM.Text = "DMM";
			// 
			// uDMMGrid1
			// 
			this.uDMMGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uDMMGrid1.Name = "uDMMGrid1";
			// 
			// tabGraph
			// 
			this.tabGraph.Controls.Add(this.uDSMGraph1);
			this.tabGraph.Name = "tabGraph";
			this.tabGraph.Text = "Graph";
			// 
			// uDSMGraph1
			// 
			this.uDSMGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uDSMGraph1.Name = "uDSMGraph1";
			this.uDSMGraph1.ElementActivated += new DSMReferenceApp.ElementActivatedEventHandler(this.uDSMGraph1_ElementActivated);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblStatus});
			this.statusStrip1.Name = "statusStrip1";
			// 
			// lblStatus
			// 
			this.lblStatus.Name = "lblStatus";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "DSM models (*.sdsm;*.csv;*.txt)|*.sdsm;*.csv;*.txt|All files (*.*)|*.*";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "sdsm";
			this.saveFileDialog1.Filter = "SDSM models (*.sdsm)|*.sdsm|All files (*.*)|*.*";
			// 
			// exportFileDialog1
			// 
			this.exportFileDialog1.DefaultExt = "csv";
			this.exportFileDialog1.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
			// 
			// frmMain
			// 
			this.ClientSize = new System.Drawing.Size(900, 640);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "frmMain";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabDSM.ResumeLayout(false);
			this.tabAttrDSM.ResumeLayout(false);
			this.tabDMM.ResumeLayout(false);
			this.tabGraph.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuOpen;
		private System.Windows.Forms.ToolStripMenuItem mnuSave;
		private System.Windows.Forms.ToolStripMenuItem mnuSaveAs;
		private System.Windows.Forms.ToolStripMenuItem mnuExport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.ToolStripMenuItem mnuEdit;
		private System.Windows.Forms.ToolStripMenuItem mnuAddElement;
		private System.Windows.Forms.ToolStripMenuItem mnuRemoveElement;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mnuAddAttribute;
		private System.Windows.Forms.ToolStripMenuItem mnuRemoveAttribute;
		private System.Windows.Forms.ToolStripMenuItem mnuClearAttributes;
		private System.Windows.Forms.ToolStripMenuItem mnuSequence;
		private System.Windows.Forms.ToolStripMenuItem mnuOriginalOrder;
		private System.Windows.Forms.ToolStripMenuItem mnuRandomOrder;
		private System.Windows.Forms.ToolStripMenuItem mnuSaveNewSequence;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripComboBox cboSequences;
		private System.Windows.Forms.ToolStripMenuItem mnuSaveToSequence;
		private System.Windows.Forms.ToolStripMenuItem mnuRestoreSequence;
		private System.Windows.Forms.ToolStripMenuItem mnuDeleteSequence;
		private System.Windows.Forms.ToolStripMenuItem mnuCluster;
		private System.Windows.Forms.ToolStripMenuItem mnuMarkov;
		private System.Windows.Forms.ToolStripMenuItem mnuMcCormick;
		private System.Windows.Forms.ToolStripMenuItem mnuView;
		private System.Windows.Forms.ToolStripMenuItem mnuReversed;
		private System.Windows.Forms.ToolStripMenuItem mnuShowCritical;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mnuZoomIn;
		private System.Windows.Forms.ToolStripMenuItem mnuZoomOut;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabDSM;
		private uDSMGrid uDSMGrid1;
		private System.Windows.Forms.TabPage tabAttrDSM;
		private uDSMAttrGrid uDSMAttrGrid1;
		private System.Windows.Forms.TabPage tabDMM;
		private uDMMGrid uDMMGrid1;
		private System.Windows.Forms.TabPage tabGraph;
		private uDSMGraph uDSMGraph1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.SaveFileDialog exportFileDialog1;
	}
}
