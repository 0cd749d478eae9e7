namespace DSMReferenceApp
{
    partial class uDSMAttrGrid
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
            components = new System.ComponentModel.Container();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            panelLegend = new Calnoza.WinForms.WinControls.BufferedPanel(components);
            panel3 = new System.Windows.Forms.Panel();
            panelMatrix = new Calnoza.WinForms.WinControls.BufferedPanel(components);
            horzScroll = new System.Windows.Forms.HScrollBar();
            panel1 = new System.Windows.Forms.Panel();
            vertScroll = new System.Windows.Forms.VScrollBar();
            panel2 = new System.Windows.Forms.Panel();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            mnuIntegration = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            mnuAddDepend = new System.Windows.Forms.ToolStripMenuItem();
            mnuClearDepend = new System.Windows.Forms.ToolStripMenuItem();
            mnuEnableDepend = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(components);
            mnuMoveRowUp = new System.Windows.Forms.ToolStripMenuItem();
            mnuMoveRowDown = new System.Windows.Forms.ToolStripMenuItem();
            mnuIntegrationRow = new System.Windows.Forms.ToolStripMenuItem();
            panel4 = new System.Windows.Forms.Panel();
            labelInputs = new System.Windows.Forms.Label();
            panel6 = new System.Windows.Forms.Panel();
            panel7 = new System.Windows.Forms.Panel();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel1.SuspendLayout();
            contextMenuStrip1.SuspendLayout();
            contextMenuStrip2.SuspendLayout();
            panel4.SuspendLayout();
            panel6.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(3, 27);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(panelLegend);
            splitContainer1.Panel1.Controls.Add(panel3);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(panelMatrix);
            splitContainer1.Panel2.Controls.Add(horzScroll);
            splitContainer1.Panel2.Controls.Add(panel1);
            splitContainer1.Size = new System.Drawing.Size(621, 477);
            splitContainer1.SplitterDistance = 207;
            splitContainer1.SplitterWidth = 5;
            splitContainer1.TabIndex = 0;
            splitContainer1.SplitterMoved += splitContainer1_SplitterMoved;
            splitContainer1.Resize += splitContainer1_Resize;
            // 
            // panelLegend
            // 
            panelLegend.BackColor = System.Drawing.SystemColors.Control;
            panelLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            panelLegend.Location = new System.Drawing.Point(0, 0);
            panelLegend.Margin = new System.Windows.Forms.Padding(0);
            panelLegend.Name = "panelLegend";
            panelLegend.Size = new System.Drawing.Size(205, 455);
            panelLegend.TabIndex = 1;
            panelLegend.Paint += panelLegend_Paint;
            panelLegend.MouseClick += panelLegend_MouseClick;
            panelLegend.MouseMove += panelLegend_MouseMove;
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.SystemColors.Control;
            panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel3.Location = new System.Drawing.Point(0, 455);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(205, 20);
            panel3.TabIndex = 0;
            // 
            // panelMatrix
            // 
            panelMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            panelMatrix.Location = new System.Drawing.Point(0, 0);
            panelMatrix.Name = "panelMatrix";
            panelMatrix.Size = new System.Drawing.Size(387, 458);
            panelMatrix.TabIndex = 3;
            panelMatrix.Paint += panelMatrix_Paint;
            panelMatrix.MouseClick += panelMatrix_MouseClick;
            panelMatrix.MouseHover += panelMatrix_MouseHover;
            panelMatrix.MouseMove += panelMatrix_MouseMove;
            // 
            // horzScroll
            // 
            horzScroll.Dock = System.Windows.Forms.DockStyle.Bottom;
            horzScroll.Location = new System.Drawing.Point(0, 458);
            horzScroll.Name = "horzScroll";
            horzScroll.Size = new System.Drawing.Size(387, 17);
            horzScroll.TabIndex = 2;
            horzScroll.ValueChanged += horzScroll_ValueChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(vertScroll);
            panel1.Controls.Add(panel2);
            panel1.Dock = System.Windows.Forms.DockStyle.Right;
            panel1.Location = new System.Drawing.Point(387, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(20, 475);
            panel1.TabIndex = 1;
            // 
            // vertScroll
            // 
            vertScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            vertScroll.Location = new System.Drawing.Point(0, 0);
            vertScroll.Name = "vertScroll";
            vertScroll.Size = new System.Drawing.Size(20, 455);
            vertScroll.TabIndex = 0;
            vertScroll.ValueChanged += vertScroll_ValueChanged;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Control;
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 455);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(20, 20);
            panel2.TabIndex = 1;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuMoveUp, mnuMoveDown, mnuIntegration, toolStripSeparator2, mnuAddDepend, mnuClearDepend, mnuEnableDepend });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(202, 142);
            contextMenuStrip1.Closing += contextMenuStrip1_Closing;
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            // 
            // mnuMoveUp
            // 
            mnuMoveUp.Name = "mnuMoveUp";
            mnuMoveUp.Size = new System.Drawing.Size(201, 22);
            mnuMoveUp.Text = "Move row up";
            mnuMoveUp.Click += mnuMoveUp_Click;
            // 
            // mnuMoveDown
            // 
            mnuMoveDown.Name = "mnuMoveDown";
            mnuMoveDown.Size = new System.Drawing.Size(201, 22);
            mnuMoveDown.Text = "Move row down";
            mnuMoveDown.Click += mnuMoveDown_Click;
            // 
            // mnuIntegration
            // 
            mnuIntegration.CheckOnClick = true;
            mnuIntegration.Name = "mnuIntegration";
            mnuIntegration.Size = new System.Drawing.Size(201, 22);
            mnuIntegration.Text = "Integration row element";
            mnuIntegration.Click += mnuIntegration_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuAddDepend
            // 
            mnuAddDepend.Name = "mnuAddDepend";
            mnuAddDepend.Size = new System.Drawing.Size(201, 22);
            mnuAddDepend.Text = "Add dependency";
            mnuAddDepend.Click += mnuAddDepend_Click;
            // 
            // mnuClearDepend
            // 
            mnuClearDepend.Name = "mnuClearDepend";
            mnuClearDepend.Size = new System.Drawing.Size(201, 22);
            mnuClearDepend.Text = "Remove dependency";
            mnuClearDepend.Click += mnuClearDepend_Click;
            // 
            // mnuEnableDepend
            // 
            mnuEnableDepend.Name = "mnuEnableDepend";
            mnuEnableDepend.Size = new System.Drawing.Size(201, 22);
            mnuEnableDepend.Text = "Active dependency";
            mnuEnableDepend.Click += mnuEnableDepend_Click;
            // 
            // contextMenuStrip2
            // 
            contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuMoveRowUp, mnuMoveRowDown, mnuIntegrationRow });
            contextMenuStrip2.Name = "contextMenuStrip1";
            contextMenuStrip2.Size = new System.Drawing.Size(202, 70);
            contextMenuStrip2.Closing += contextMenuStrip2_Closing;
            contextMenuStrip2.Opening += contextMenuStrip2_Opening;
            // 
            // mnuMoveRowUp
            // 
            mnuMoveRowUp.Name = "mnuMoveRowUp";
            mnuMoveRowUp.Size = new System.Drawing.Size(201, 22);
            mnuMoveRowUp.Text = "Move row up";
            mnuMoveRowUp.Click += mnuMoveUp_Click;
            // 
            // mnuMoveRowDown
            // 
            mnuMoveRowDown.Name = "mnuMoveRowDown";
            mnuMoveRowDown.Size = new System.Drawing.Size(201, 22);
            mnuMoveRowDown.Text = "Move row down";
            mnuMoveRowDown.Click += mnuMoveDown_Click;
            // 
            // mnuIntegrationRow
            // 
            mnuIntegrationRow.CheckOnClick = true;
            mnuIntegrationRow.Name = "mnuIntegrationRow";
            mnuIntegrationRow.Size = new System.Drawing.Size(201, 22);
            mnuIntegrationRow.Text = "Integration row element";
            mnuIntegrationRow.Click += mnuIntegrationRow_Click;
            // 
            // panel4
            // 
            panel4.Controls.Add(labelInputs);
            panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            panel4.Location = new System.Drawing.Point(208, 0);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(413, 24);
            panel4.TabIndex = 2;
            panel4.Resize += panel4_Resize;
            // 
            // labelInputs
            // 
            labelInputs.AutoSize = true;
            labelInputs.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelInputs.Location = new System.Drawing.Point(188, 3);
            labelInputs.Name = "labelInputs";
            labelInputs.Size = new System.Drawing.Size(177, 18);
            labelInputs.TabIndex = 0;
            labelInputs.Text = "Interacts with columns";
            // 
            // panel6
            // 
            panel6.Controls.Add(panel4);
            panel6.Controls.Add(panel7);
            panel6.Dock = System.Windows.Forms.DockStyle.Top;
            panel6.Location = new System.Drawing.Point(3, 3);
            panel6.Name = "panel6";
            panel6.Size = new System.Drawing.Size(621, 24);
            panel6.TabIndex = 3;
            // 
            // panel7
            // 
            panel7.Dock = System.Windows.Forms.DockStyle.Left;
            panel7.Location = new System.Drawing.Point(0, 0);
            panel7.Name = "panel7";
            panel7.Size = new System.Drawing.Size(208, 24);
            panel7.TabIndex = 3;
            // 
            // uDSMAttrGrid
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(splitContainer1);
            Controls.Add(panel6);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "uDSMAttrGrid";
            Padding = new System.Windows.Forms.Padding(3);
            Size = new System.Drawing.Size(627, 507);
            Load += uDSMAttrGrid_Load;
            MouseLeave += uDSMAttrGrid_MouseLeave;
            Resize += uDSMAttrGrid_Resize;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            contextMenuStrip1.ResumeLayout(false);
            contextMenuStrip2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel6.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Calnoza.WinForms.WinControls.BufferedPanel panelLegend;
        private Calnoza.WinForms.WinControls.BufferedPanel panelMatrix;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDepend;
        private System.Windows.Forms.ToolStripMenuItem mnuClearDepend;
        private System.Windows.Forms.ToolStripMenuItem mnuEnableDepend;
        private System.Windows.Forms.ToolStripMenuItem mnuIntegration;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveRowUp;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveRowDown;
        private System.Windows.Forms.ToolStripMenuItem mnuIntegrationRow;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.HScrollBar horzScroll;
        private System.Windows.Forms.VScrollBar vertScroll;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labelInputs;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
    }
}
