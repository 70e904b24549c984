using System;
using System.Windows.Forms;

namespace SyntaxEditorExample {
	/// <summary>
	/// Starts the example: <c>SyntaxEditorExample.exe [text file] [language XML file]</c>.
	/// </summary>
	internal static class Program {
		[STAThread]
		private static void Main(string[] args) {
			Application.EnableVisualStyles();
			Application.Run(new MainForm(args));
		}
	}
}
