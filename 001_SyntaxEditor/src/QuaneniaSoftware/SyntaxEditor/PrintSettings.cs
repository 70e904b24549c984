using System;
using System.ComponentModel;
using System.Drawing.Printing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the settings and the print document with which a <see cref="SyntaxEditor"/> prints.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PrintSettings : IDisposable {
		private SyntaxEditor syntaxEditor;
		private PrintDocument printDocument = new PrintDocument();

		/// <summary>
		/// Initializes a new instance of the <c>PrintSettings</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that prints.</param>
		public PrintSettings(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the document the print, print preview and page setup dialogs use.
		/// </summary>
		[Browsable(false)]
		public PrintDocument PrintDocument {
			get { return printDocument; }
		}

		/// <summary>
		/// Gets the number of pages the document prints on; pages are laid out when printing comes.
		/// </summary>
		[Browsable(false)]
		public int TotalPageCount {
			get { return 0; }
		}

		/// <summary>
		/// Returns whether other settings equal these; there are no settings the designer writes yet, so any two are equal.
		/// </summary>
		public bool Equals(PrintSettings settings) {
			return (settings != null);
		}

		/// <summary>
		/// Releases the print document.
		/// </summary>
		public void Dispose() {
			printDocument.Dispose();
		}
	}
}
