namespace DSMReferenceApp
  {
    partial class uDMMGrid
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
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelLegend = new Calnoza.WinForms.WinControls.BufferedPanel(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelMatrix = new Calnoza.WinForms.WinControls.BufferedPanel(this.components);
            this.horzScroll = new System.Windows.Forms.HScrollBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vertScroll = new System.Windows.Forms.VScrollBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddDepend = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearDepend = new System.Windows.Forms.ToolStripMenuItem();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelInputs = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 27);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelLegend);
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelMatrix);
            this.splitContainer1.Panel2.Controls.Add(this.horzScroll);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Size = new System.Drawing.Size(621, 477);
            this.splitContainer1.SplitterDistance = 207;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            this.splitContainer1.Resize += new System.EventHandler(this.splitContainer1_Resize);
            // 
            // panelLegend
            // 
            this.panelLegend.BackColor = System.Drawing.SystemColors.Control;
            this.panelLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLegend.Location = new System.Drawing.Point(0, 0);
            this.panelLegend.Margin = new System.Windows.Forms.Padding(0);
            this.panelLegend.Name = "panelLegend";
            this.panelLegend.Size = new System.Drawing.Size(205, 455);
            this.panelLegend.TabIndex = 1;
            this.panelLegend.Paint += new System.Windows.Forms.PaintEventHandler(this.panelLegend_Paint);
            this.panelLegend.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelLegend_MouseClick);
            this.panelLegend.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelLegend_MouseMove);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 455);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(205, 20);
            this.panel3.TabIndex = 0;
            // 
            // panelMatrix
            // 
            this.panelMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMatrix.Location = new System.Drawing.Point(0, 0);
            this.panelMatrix.Name = "panelMatrix";
            this.panelMatrix.Size = new System.Drawing.Size(387, 458);
            this.panelMatrix.TabIndex = 3;
            this.panelMatrix.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMatrix_Paint);
            this.panelMatrix.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelMatrix_MouseClick);
            this.panelMatrix.MouseHover += new System.EventHandler(this.panelMatrix_MouseHover);
            this.panelMatrix.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelMatrix_MouseMove);
            // 
            // horzScroll
            // 
            this.horzScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horzScroll.Location = new System.Drawing.Point(0, 458);
            this.horzScroll.Name = "horzScroll";
            this.horzScroll.Size = new System.Drawing.Size(387, 17);
            this.horzScroll.TabIndex = 2;
            this.horzScroll.ValueChanged += new System.EventHandler(this.horzScroll_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.vertScroll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(387, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(20, 475);
            this.panel1.TabIndex = 1;
            // 
            // vertScroll
            // 
            this.vertScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vertScroll.Location = new System.Drawing.Point(0, 0);
            this.vertScroll.Name = "vertScroll";
            this.vertScroll.Size = new System.Drawing.Size(20, 455);
            this.vertScroll.TabIndex = 0;
            this.vertScroll.ValueChanged += new System.EventHandler(this.vertScroll_ValueChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 455);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(20, 20);
            this.panel2.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddDepend,
            this.mnuClearDepend});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(166, 48);
            this.contextMenuStrip1.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStrip1_Closing);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // mnuAddDepend
            // 
            this.mnuAddDepend.Name = "mnuAddDepend";
            this.mnuAddDepend.Size = new System.Drawing.Size(165, 22);
            this.mnuAddDepend.Text = "Add attribute";
            this.mnuAddDepend.Click += new System.EventHandler(this.mnuAddDepend_Click);
            // 
            // mnuClearDepend
            // 
            this.mnuClearDepend.Name = "mnuClearDepend";
            this.mnuClearDepend.Size = new System.Drawing.Size(165, 22);
            this.mnuClearDepend.Text = "Remove attribute";
            this.mnuClearDepend.Click += new System.EventHandler(this.mnuClearDepend_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.labelInputs);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(208, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(413, 24);
            this.panel4.TabIndex = 2;
            this.panel4.Resize += new System.EventHandler(this.panel4_Resize);
            // 
            // labelInputs
            // 
            this.labelInputs.AutoSize = true;
            this.labelInputs.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInputs.Location = new System.Drawing.Point(188, 3);
            this.labelInputs.Name = "labelInputs";
            this.labelInputs.Size = new System.Drawing.Size(241, 18);
            this.labelInputs.TabIndex = 0;
            this.labelInputs.Text = "Interacts with column elements";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel4);
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(3, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(621, 24);
            this.panel6.TabIndex = 3;
            // 
            // panel7
            // 
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(208, 24);
            this.panel7.TabIndex = 3;
            // 
            // uDMMGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel6);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "uDMMGrid";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(627, 507);
            this.Load += new System.EventHandler(this.uDMMGrid_Load);
            this.MouseLeave += new System.EventHandler(this.uDMMGrid_MouseLeave);
            this.Resize += new System.EventHandler(this.uDMMGrid_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);

          }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.HScrollBar horzScroll;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.VScrollBar vertScroll;
        private System.Windows.Forms.Panel panel2;
        private Calnoza.WinForms.WinControls.BufferedPanel panelLegend;
        private System.Windows.Forms.Panel panel3;
        private Calnoza.WinForms.WinControls.BufferedPanel panelMatrix;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDepend;
        private System.Windows.Forms.ToolStripMenuItem mnuClearDepend;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label labelInputs;
      }
  }
