/// <summary>
/// Holds a string key and its associated string value.
/// </summary>
internal class NameValuePair
{
    // Fields
    internal string Key;

    internal string Value;
}
