/// <summary>
/// Holds the attributes of a pattern group read from XML until the language is loaded; all start as null.
/// </summary>
internal class LexicalPatternGroupLoadInfo
{
    // Fields
    internal string ExtraTag;
    internal string Style;  // the key of the highlighting style, resolved once the language is loaded
    internal string TokenImageType;
    internal string Group;

    internal string Url;
    internal string LookAheadPreconditionPattern;
    internal string LookAheadTerminationPattern;
    internal string AdvancedCaseSensitivityTest;
}
