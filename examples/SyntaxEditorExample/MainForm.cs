using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

namespace SyntaxEditorExample {
	/// <summary>
	/// A form that hosts a <see cref="SyntaxEditor"/>, showing the text file and highlighted by the language XML file named
	/// on the command line.
	/// </summary>
	internal class MainForm : Form {
		internal MainForm(string[] args) {
			this.Text = "SyntaxEditor Example";
			this.ClientSize = new Size(800, 600);

			SyntaxEditor editor = new SyntaxEditor();
			editor.Dock = DockStyle.Fill;
			this.Controls.Add(editor);

			if (args.Length > 0) {
				editor.Document.LoadFile(args[0]);
				this.Text += " - " + Path.GetFileName(args[0]);
			}
			if (args.Length > 1)
				editor.Document.LoadLanguageFromXml(args[1], 0);
			IntelliPromptDemo.Attach(editor);
		}
	}
}
