#region Imports

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Security.Cryptography;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a language whose lexical states and pattern groups are defined in XML or in code.
	/// </summary>
	public class DynamicSyntaxLanguage : MergableSyntaxLanguage, IMergableLexicalParser {

		private string exampleText;
		private Type tokenIDType;
		private LexicalStateCollection lexicalStates;

		/// <summary>
		/// Initializes a new instance of the <c>DynamicSyntaxLanguage</c> class.
		/// </summary>
		/// <param name="key">The key of the language.</param>
		public DynamicSyntaxLanguage(string key) : base(key) {
			lexicalStates = new OwnedLexicalStateCollection(this);
		}

		/// <summary>
		/// Creates a token of zero length that ends the document, with the defaults of the state.
		/// </summary>
		/// <param name="startOffset">The end offset of the document.</param>
		/// <param name="lexicalState">The lexical state at the end of the document.</param>
		/// <returns>The token.</returns>
		public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) => new DynamicToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateTokenData(lexicalState));

		/// <summary>
		/// Creates a token.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalParseFlags">The flags of the token.</param>
		/// <param name="parentToken">The token that started the scope the token is in, if any.</param>
		/// <param name="lexicalParseData">The data of the match that produced the token.</param>
		/// <returns>The token.</returns>
		public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) => new DynamicToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);

		/// <summary>Gets the first lexical state, in which lexing starts.</summary>
		public override ILexicalState DefaultLexicalState => (lexicalStates.Count > 0) ? lexicalStates[0] : null;

		/// <summary>Gets or sets example text of the language.</summary>
		public string ExampleText {
			get => exampleText;
			set => exampleText = value;
		}

		/// <summary>Gets the lexical states of the language; the first is the default state.</summary>
		public LexicalStateCollection LexicalStates => lexicalStates;

		/// <summary>Gets the language itself, which finds its tokens.</summary>
		public override IMergableLexicalParser MergableLexicalParser => this;

		/// <summary>Gets or sets the type whose constants give the token IDs of the pattern groups named after them.</summary>
		public Type TokenIDType {
			get => tokenIDType;
			set => tokenIDType = value;
		}

		#region IMergableLexicalParser Members

		MatchType IMergableLexicalParser.GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData) {
			// The longest match wins; of equal matches, the first group's
			int startOffset = reader.Offset;
			int endOffset = startOffset;
			MatchType result = MatchType.NoMatch;
			foreach (LexicalPatternGroup group in ((DynamicLexicalState)lexicalState).LexicalPatternGroups) {
				LexicalPattern pattern;
				MatchType matchType = group.Match(reader, out pattern);
				if (reader.Offset > endOffset) {
					endOffset = reader.Offset;
					result = matchType;
					lexicalParseData = pattern;
				}
				reader.Offset = startOffset;
			}
			reader.Offset = endOffset;
			return result;
		}

		ITokenLexicalParseData IMergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState) {
			// A default token is a run of letters, digits and underscores, or one other character
			char ch = reader.Read();
			if (char.IsLetterOrDigit(ch) || (ch == '_')) {
				while ((!reader.IsAtEnd) && (char.IsLetterOrDigit(reader.Peek()) || (reader.Peek() == '_')))
					reader.Read();
			}
			return new LexicalStateTokenData(lexicalState);
		}

		#endregion

		#region XML

		/// <summary>
		/// Loads a language from an XML file.
		/// </summary>
		/// <param name="path">The path of the file.</param>
		/// <param name="encryptionKey">The key the file was encrypted with, or 0 if it is not encrypted.</param>
		/// <returns>The language.</returns>
		public static SyntaxLanguage LoadFromXml(string path, int encryptionKey) {
			using (FileStream stream = File.OpenRead(path))
				return LoadFromXml(stream, encryptionKey);
		}

		/// <summary>
		/// Loads a language from an XML stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="encryptionKey">The key the stream was encrypted with, or 0 if it is not encrypted.</param>
		/// <returns>The language.</returns>
		/// <exception cref="ApplicationException">The definition has errors; the message lists them with their positions.</exception>
		public static SyntaxLanguage LoadFromXml(Stream stream, int encryptionKey) {
			if (encryptionKey != 0) {
				MemoryStream data = new MemoryStream();
				stream.CopyTo(data);
				stream = new MemoryStream(Crypt(data.ToArray(), encryptionKey));
			}
			return new DynamicSyntaxLanguageXmlReader().Read(stream);
		}

		/// <summary>
		/// Saves the language to an XML file.
		/// </summary>
		/// <param name="path">The path of the file.</param>
		/// <param name="encryptionKey">The key to encrypt the file with, or 0 to leave it plain.</param>
		public void SaveToXml(string path, int encryptionKey) {
			using (FileStream stream = File.Create(path))
				this.SaveToXml(stream, encryptionKey);
		}

		/// <summary>
		/// Saves the language to an XML stream, in the form that <see cref="LoadFromXml(Stream, int)"/> reads: its styles,
		/// its states with their explicit pattern groups, and its example text.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="encryptionKey">The key to encrypt the stream with, or 0 to leave it plain.</param>
		public void SaveToXml(Stream stream, int encryptionKey) {
			MemoryStream data = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(data, new UTF8Encoding(false));
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("SyntaxLanguage", DynamicSyntaxLanguageXmlReader.LanguageDefinitionNamespace);
			writer.WriteAttributeString("Key", this.Key);
			writer.WriteAttributeString("LanguageDefinitionVersion", DynamicSyntaxLanguageXmlReader.LanguageDefinitionVersion);
			WriteAttribute(writer, "TokenIDType", (tokenIDType != null) ? tokenIDType.AssemblyQualifiedName : null, null);
			writer.WriteStartElement("Styles");
			foreach (HighlightingStyle style in this.HighlightingStyles) {
				writer.WriteStartElement("Style");
				writer.WriteAttributeString("Key", style.Key);
				WriteAttribute(writer, "Name", style.Name, null);
				WriteAttribute(writer, "ForeColor", style.ForeColor, Color.Empty);
				WriteAttribute(writer, "BackColor", style.BackColor, Color.Empty);
				WriteAttribute(writer, "Bold", style.Bold, DefaultableBoolean.Default);
				WriteAttribute(writer, "Italic", style.Italic, DefaultableBoolean.Default);
				WriteAttribute(writer, "UnderlineStyle", style.UnderlineStyle, HighlightingStyleLineStyle.Default);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteStartElement("States");
			foreach (DynamicLexicalState state in lexicalStates) {
				writer.WriteStartElement("State");
				writer.WriteAttributeString("Key", state.Key);
				WriteAttribute(writer, "Style", (state.DefaultHighlightingStyle != null) ? state.DefaultHighlightingStyle.Key : null, null);
				WriteAttribute(writer, "TokenKey", state.DefaultTokenKey, null);
				WriteAttribute(writer, "TokenID", state.DefaultTokenID, 0);
				writer.WriteStartElement("PatternGroups");
				foreach (LexicalPatternGroup group in state.LexicalPatternGroups) {
					// Only explicit groups can be read back from a state
					if (group.Type != LexicalPatternType.Explicit)
						continue;
					writer.WriteStartElement("Group");
					writer.WriteAttributeString("Token", group.TokenKey);
					WriteAttribute(writer, "Key", group.Key, null);
					WriteAttribute(writer, "TokenID", group.TokenID, 0);
					WriteAttribute(writer, "LookBehindPattern", group.LookBehindPattern, null);
					WriteAttribute(writer, "IsContentDivider", group.IsContentDivider, false);
					WriteAttribute(writer, "IsWhitespace", group.IsWhitespace, false);
					WriteAttribute(writer, "CaseSensitivity", group.CaseSensitivity, CaseSensitivity.Sensitive);
					WriteAttribute(writer, "Tag", group.Tag as string, null);
					for (int index = 0; index < group.Count; index++) {
						writer.WriteStartElement("Pattern");
						writer.WriteAttributeString("Expression", group[index].Text);
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			if (exampleText != null)
				writer.WriteElementString("Example", exampleText);
			writer.WriteEndElement();
			writer.Flush();

			byte[] bytes = data.ToArray();
			if (encryptionKey != 0)
				bytes = Crypt(bytes, encryptionKey);
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}

		/// <summary>
		/// Encrypts or decrypts the bytes of a file with the key stream of <see cref="CryptoHelper"/>, which starts from the
		/// key, so doing it twice restores the bytes.
		/// </summary>
		private static byte[] Crypt(byte[] data, int encryptionKey) {
			CryptoHelper.ApplyKeyStream(data, encryptionKey);
			return data;
		}

		private static void WriteAttribute(XmlTextWriter writer, string name, object value, object defaultValue) {
			if ((value != null) && !value.Equals(defaultValue))
				writer.WriteAttributeString(name, TypeDescriptor.GetConverter(value).ConvertToInvariantString(value));
		}

		#endregion

		/// <summary>
		/// Makes the language the owner of each state added.
		/// </summary>
		private class OwnedLexicalStateCollection : LexicalStateCollection {

			private DynamicSyntaxLanguage language;

			internal OwnedLexicalStateCollection(DynamicSyntaxLanguage language) {
				this.language = language;
			}

			protected override void OnInsertComplete(int index, object value) => ((DynamicLexicalState)value).Language = language;

		}

	}
}
