/// <summary>
/// Holds the attributes of a scope read from XML until the language is loaded.
/// </summary>
internal class LexicalScopeXmlInfo
{
    // Fields
    internal bool Disabled;  // a disabled scope is removed once the language is loaded

    internal string Name;
}
