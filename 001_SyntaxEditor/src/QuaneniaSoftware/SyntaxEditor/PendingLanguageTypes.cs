// placeholders until the languages part lands

#region Imports

using System;
using System.IO;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides find and replace on a document (placeholder).
	/// </summary>
	public class DocumentFindReplace {

		/// <summary>
		/// Initializes a new instance of the <c>DocumentFindReplace</c> class.
		/// </summary>
		/// <param name="document">The document to search.</param>
		public DocumentFindReplace(Document document) {}

	}

	/// <summary>
	/// Represents a group of a find match (placeholder).
	/// </summary>
	public class FindReplaceGroup {

		/// <summary>
		/// Initializes a new instance of the <c>FindReplaceGroup</c> class.
		/// </summary>
		public FindReplaceGroup(string name, int offset, int length, string text) {}

	}

	/// <summary>
	/// Represents the groups of a find match (placeholder).
	/// </summary>
	public class FindReplaceGroupCollection : System.Collections.CollectionBase {

		/// <summary>
		/// Adds a group.
		/// </summary>
		public int Add(FindReplaceGroup group) => this.List.Add(group);

	}
}

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a language defined in XML (placeholder).
	/// </summary>
	public abstract class DynamicSyntaxLanguage : SyntaxLanguage {

		/// <summary>
		/// Initializes a new instance of the <c>DynamicSyntaxLanguage</c> class.
		/// </summary>
		protected DynamicSyntaxLanguage() : base(null) {}

		/// <summary>Loads a language from an XML file (placeholder).</summary>
		public static SyntaxLanguage LoadFromXml(string path, int encryptionKey) => throw new NotImplementedException();

		/// <summary>Loads a language from an XML stream (placeholder).</summary>
		public static SyntaxLanguage LoadFromXml(Stream stream, int encryptionKey) => throw new NotImplementedException();

		/// <summary>Saves the language to an XML file (placeholder).</summary>
		public void SaveToXml(string path, int encryptionKey) => throw new NotImplementedException();

		/// <summary>Saves the language to an XML stream (placeholder).</summary>
		public void SaveToXml(Stream stream, int encryptionKey) => throw new NotImplementedException();

	}
}
