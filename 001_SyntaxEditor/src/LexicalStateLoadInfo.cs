using System.Collections.Specialized;

/// <summary>
/// Holds the data of a lexical state read from XML until the language is loaded.
/// </summary>
internal class LexicalStateLoadInfo
{
    // Fields
    internal StringCollection Lexemes = new StringCollection();

    internal string Style;  // the key of the default highlighting style
}
