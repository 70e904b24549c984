using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The Go To Line dialog of a <see cref="SyntaxEditor"/>: it asks for a line number and moves the caret of the selected
	/// view to the start of that line.
	/// </summary>
	public class GoToLineForm : Form {
		private SyntaxEditor syntaxEditor;
		private NumericUpDown lineNumberBox = new NumericUpDown();

		/// <summary>
		/// Initializes a new instance of the <c>GoToLineForm</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose caret moves.</param>
		public GoToLineForm(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
			Document document = syntaxEditor.Document;
			int firstLine = document.AutoLineNumberingBase;
			int lastLine = firstLine + document.Lines.Count - 1;

			this.Text = "Go To Line";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(260, 90);

			Label label = new Label();
			label.Text = String.Format("Line number ({0} - {1}):", firstLine, lastLine);
			label.SetBounds(10, 10, 240, 18);
			lineNumberBox.Minimum = firstLine;
			lineNumberBox.Maximum = lastLine;
			lineNumberBox.Value = firstLine + document.Lines.IndexOf(syntaxEditor.SelectedView.Selection.EndOffset);
			lineNumberBox.SetBounds(10, 30, 240, 20);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(94, 60, 75, 23);
			okButton.Click += new EventHandler(this.OnOkButtonClick);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(175, 60, 75, 23);

			this.Controls.AddRange(new Control[] { label, lineNumberBox, okButton, cancelButton });
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
		}

		private void OnOkButtonClick(object sender, EventArgs e) {
			EditorView view = syntaxEditor.SelectedView;
			int lineIndex = (int)lineNumberBox.Value - syntaxEditor.Document.AutoLineNumberingBase;
			view.Selection.StartOffset = syntaxEditor.Document.Lines[lineIndex].StartOffset;
			view.ScrollToCaret();
		}
	}
}
