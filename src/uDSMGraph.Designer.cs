namespace DSMReferenceApp
{
	partial class uDSMGraph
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
			this.SuspendLayout();
			// 
			// uDSMGraph
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.DoubleBuffered = true;
			this.Name = "uDSMGraph";
			this.Size = new System.Drawing.Size(627, 507);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.uDSMGraph_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.uDSMGraph_MouseClick);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
