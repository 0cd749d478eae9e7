using System;
using System.Windows.Forms;

namespace DSMReferenceApp
{
	static class Program
	{
		/// <summary>
		/// Starts the main window, opening the model file named on the command line, if any.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			frmMain main = new frmMain();
			if (args.Length > 0)
				main.OpenFile(args[0]);
			Application.Run(main);
		}
	}
}
