/*
 * Parses parts of an XML language definition into a DynamicSyntaxLanguage: auto-replace triggers
 * with their character classes and sequences, lexemes for a lexical state, the example text, and
 * explicit pattern groups with their patterns. Each reader method starts with the XmlTextReader on
 * its start element. It records that element's Depth, reads forward, and loops while the depth
 * stays greater, so it returns with the reader on the element's last node; the caller's loop then
 * calls Read to move past it. Problems are passed to ReportWarning or ReportError together with
 * the language and the reader. Sequences, lexemes, style, group names and similar values are
 * stored as raw strings in XmlLoadInfo holders rather than applied here.
 */
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using System;
using System.Reflection;
using System.Xml;
internal partial class DynamicSyntaxLanguageXmlReader
{
    internal const string LanguageDefinitionVersion = "4.0";
    /// <summary>
    /// Namespace URI of the language definition schema; its last path segments carry the same
    /// version as LanguageDefinitionVersion.
    /// </summary>
    internal const string LanguageDefinitionNamespace = "http://QuaneniaSoftware/SyntaxEditor/4.0/LanguageDefinition";

    /// <summary>
    /// Returns the attribute exactly as the reader gives it, so a missing attribute still comes
    /// back as null after the warning; callers must cope with null or empty results themselves.
    /// </summary>
    private string GetRequiredAttribute(DynamicSyntaxLanguage language, XmlTextReader reader, string elementName, string attributeName)
    {
        string attribute = reader.GetAttribute(attributeName);
        if ((attribute == null) || (attribute.Length == 0))
        {
            this.ReportWarning(language, reader, "The <" + elementName + "> element must have a '" + attributeName + "' attribute.");
        }
        return attribute;
    }

    /// <summary>
    /// Creates the trigger around a new, empty CharClass and adds it to language.Triggers before
    /// reading any children, so characters later read by ReadChars go into the charClass object the
    /// trigger was constructed with.
    /// </summary>
    private void ReadAutoReplaceTrigger(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string key;
        key = this.GetRequiredAttribute(language, reader, Module.DecryptString("", 19), Module.DecryptString("", 19));
        CharClass charClass;
        charClass = new CharClass();
        AutoReplaceTrigger trigger;
        trigger = new AutoReplaceTrigger(key, charClass);
        trigger.XmlLoadInfo = new StringListHolder();
        // Defaults to true; bool.Parse accepts only "true" or "false" (any case, surrounding
        // whitespace allowed), so a value such as "yes" is swallowed by the empty catch and leaves
        // the default.
        bool allowGlobalLookup = true;
        string allowGlobalLookupText;
        allowGlobalLookupText = reader.GetAttribute(Module.DecryptString("", 19));
        if (allowGlobalLookupText != null)
        {
            try
            {
                allowGlobalLookup = bool.Parse(allowGlobalLookupText);
            }
            catch
            {
            }
        }
        trigger.AllowGlobalLookup = allowGlobalLookup;
        language.Triggers.Add(trigger);
        // An empty element like <X/> has no end tag, so the child loop is skipped entirely.
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            // For a trigger at depth 2 its children sit at depth 3, and the loop ends when the
            // reader comes back to depth 2 on the end tag, or at end of file.
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string elementName;
                    elementName = reader.Name;
                    // Two recognised child element names route to ReadChars and ReadSequences; any
                    // other element is reported and its content is then walked over by this same
                    // loop.
                    if (elementName == Module.DecryptString("", 19))
                    {
                        this.ReadChars(language, reader, charClass);
                    }
                    else if (elementName == Module.DecryptString("", 19))
                    {
                        this.ReadSequences(language, reader, trigger);
                    }
                    else
                    {
                        this.ReportError(language, reader, Module.DecryptString("", 19));
                    }
                }
                // After a child handler returns, the reader sits on that child's last node, so
                // this Read moves on to its next sibling; text and whitespace nodes are simply
                // stepped over.
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Only the first character of Value is used, so Value="ab" adds just 'a'; a missing or empty
    /// value adds nothing beyond the warning from GetRequiredAttribute.
    /// </summary>
    private void ReadChar(DynamicSyntaxLanguage language, XmlTextReader reader, CharClass charClass)
    {
        string value;
        value = this.GetRequiredAttribute(language, reader, "Char", "Value");
        if ((value != null) && (value.Length > 0))
            charClass.Add(value[0]);
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            // A <Char> may not contain elements; each one found is reported, and the loop keeps
            // walking until the <Char> end tag.
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    this.ReportError(language, reader, "Char");
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Walks the children of a character list, passing each child element with the expected name to
    /// ReadChar and reporting any other element; text, whitespace and comments are ignored.
    /// </summary>
    private void ReadChars(DynamicSyntaxLanguage language, XmlTextReader reader, CharClass charClass)
    {
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == Module.DecryptString("", 7))
                    {
                        this.ReadChar(language, reader, charClass);
                    }
                    else
                    {
                        this.ReportError(language, reader, "Character must be specified using <Char> element.");
                    }
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// The value is appended to the trigger's load info even when it is null, so every
    /// &lt;Sequence&gt; element adds one entry.
    /// </summary>
    private void ReadSequence(DynamicSyntaxLanguage language, XmlTextReader reader, AutoReplaceTrigger trigger)
    {
        string value;
        value = this.GetRequiredAttribute(language, reader, "Sequence", "Value");
        trigger.XmlLoadInfo.Values.Add(value);
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    this.ReportError(language, reader, "Sequence");
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Same child walk as ReadChars, but matching child elements go to ReadSequence for the given
    /// trigger.
    /// </summary>
    private void ReadSequences(DynamicSyntaxLanguage language, XmlTextReader reader, AutoReplaceTrigger trigger)
    {
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == Module.DecryptString("", 18))
                    {
                        this.ReadSequence(language, reader, trigger);
                    }
                    else
                    {
                        this.ReportError(language, reader, "Sequence must be specified using <Sequence> element.");
                    }
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Requires state.XmlLoadInfo to be set by the caller, since each lexeme value, null included,
    /// is appended to its Lexemes list.
    /// </summary>
    private void ReadLexeme(DynamicSyntaxLanguage language, XmlTextReader reader, DynamicLexicalState state)
    {
        string value;
        value = this.GetRequiredAttribute(language, reader, "Lexeme", "Value");
        state.XmlLoadInfo.Lexemes.Add(value);
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    this.ReportError(language, reader, "Lexeme");
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Walks the children of a lexeme list, sending matching child elements to ReadLexeme and
    /// reporting any other element.
    /// </summary>
    private void ReadLexemes(DynamicSyntaxLanguage language, XmlTextReader reader, DynamicLexicalState state)
    {
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == Module.DecryptString("", 4))
                    {
                        this.ReadLexeme(language, reader, state);
                    }
                    else
                    {
                        this.ReportError(language, reader, "Lexeme must be specified using <Lexeme> element.");
                    }
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Collects the element's text content into language.ExampleText; if the element is empty or
    /// contains no text or CDATA, ExampleText is left unchanged.
    /// </summary>
    private void ReadExampleText(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string sample;
        sample = null;
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Text:
                        // ReadString stops on the end tag, which ends the loop
                        sample = reader.ReadString();
                        continue;
                    case XmlNodeType.Element:
                        this.ReportError(language, reader, "Example");
                        break;
                    // As in the Text case, continue skips the loop's Read because ReadString has
                    // already moved the reader; when several text or CDATA runs appear, the last
                    // one read wins.
                    case XmlNodeType.CDATA:
                        sample = reader.ReadString();
                        continue;
                }
                reader.Read();
            }
        }
        if (sample != null)
        {
            // Trimming drops the leading newline and indentation that usually surround a
            // multi-line sample inside the element.
            language.ExampleText = sample.Trim();
        }
    }

    /// <summary>
    /// The pattern is added to the group before its content is checked, so a &lt;Pattern&gt; with a
    /// missing Expression still adds a pattern built from null.
    /// </summary>
    private void ReadPattern(DynamicSyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
    {
        string expression;
        expression = this.GetRequiredAttribute(language, reader, "Pattern", "Expression");
        LexicalPattern pattern;
        pattern = new LexicalPattern(expression);
        group.Add(pattern);
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    this.ReportError(language, reader, "Pattern");
                }
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Builds an explicit pattern group from the element's attributes, then fills it from child
    /// &lt;Group&gt; and &lt;Pattern&gt; elements. Boolean and enum attributes that fail to parse
    /// keep the group's existing values.
    /// </summary>
    private LexicalPatternGroup ReadExplicitPatternGroup(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string tokenKey;
        tokenKey = this.GetRequiredAttribute(language, reader, "Group", "Token");
        string ignoreCase = reader.GetAttribute("IgnoreCase");
        LexicalPatternGroup group;
        // IgnoreCase is passed on as the raw attribute string and may be null.
        group = new LexicalPatternGroup(LexicalPatternType.Explicit, tokenKey, null, null, ignoreCase);
        group.XmlLoadInfo = new LexicalPatternGroupLoadInfo();
        group.LookBehindPattern = reader.GetAttribute("LookBehindPattern");
        string groupAttribute = reader.GetAttribute("Group");
        if (groupAttribute != null)
        {
            group.XmlLoadInfo.Group = groupAttribute;
        }
        string key = reader.GetAttribute("Key");
        if (key != null)
        {
            group.Key = key;
        }
        // An explicit TokenID attribute takes precedence over looking the token up by name; a
        // value that fails int.Parse is reported with its exception and leaves TokenID as the
        // constructor set it.
        string tokenId = reader.GetAttribute("TokenID");
        if (tokenId != null)
        {
            try
            {
                group.TokenID = int.Parse(tokenId.Trim());
            }
            catch (Exception exception)
            {
                string message;
                message = string.Format("The TokenID {1} of the Token {0} is not a valid integer value.  A fatal error occurred while setting the token attribute of the <Group> element.  ", tokenKey, tokenId);
                this.ReportError(language, reader, message, exception);
            }
        }
        else if (language.TokenIDType != null)
        {
            bool found;
            found = false;
            // Type.GetFields() with no flags returns public fields only. The filter keeps static
            // enum fields and literal int constants.
            foreach (FieldInfo info in language.TokenIDType.GetFields())
            {
                // Matches either the exact token key or the key without a trailing "Token", so
                // "CommentToken" finds a field named "Comment"; a key of exactly "Token" (length
                // 5) can match only a field named "Token". The first matching field wins.
                if (info.IsStatic && (info.FieldType.IsEnum || (info.IsLiteral && (info.FieldType == typeof(int)))) && ((info.Name == tokenKey) || ((tokenKey.Length > 5) && tokenKey.EndsWith("Token") && (info.Name == tokenKey.Substring(0, tokenKey.Length - 5)))))
                {
                    // Unboxing to int succeeds for int constants and for enum values whose
                    // underlying type is int.
                    group.TokenID = (int) info.GetValue(null);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                // Without a match only a warning is issued and TokenID keeps its prior value.
                this.ReportWarning(language, reader, string.Format("The Token '{0}' is not supported by '{1}'.  Valid tokens are defined in {2}.", new object[] {tokenKey, language.Key, language.TokenIDType.FullName}));
            }
        }
        string style = reader.GetAttribute(Module.DecryptString("", 3));
        if (style != null)
        {
            group.XmlLoadInfo.Style = style;
        }
        string isContentDivider = reader.GetAttribute("IsContentDivider");
        if (isContentDivider != null)
        {
            try
            {
                group.IsContentDivider = bool.Parse(isContentDivider);
            }
            catch
            {
            }
        }
        string isWhitespace = reader.GetAttribute("IsWhitespace");
        if (isWhitespace != null)
        {
            try
            {
                group.IsWhitespace = bool.Parse(isWhitespace);
            }
            catch
            {
            }
        }
        string caseSensitivity = reader.GetAttribute("CaseSensitivity");
        if (caseSensitivity != null)
        {
            try
            {
                // Enum.Parse here is case-sensitive and accepts member names or numeric strings;
                // any failure is silently ignored.
                group.CaseSensitivity = (CaseSensitivity) Enum.Parse(typeof(CaseSensitivity), caseSensitivity);
            }
            catch
            {
            }
        }
        string tokenImageType = reader.GetAttribute("TokenImageType");
        if (tokenImageType != null)
        {
            group.XmlLoadInfo.TokenImageType = tokenImageType;
        }
        string extraTag = reader.GetAttribute("ExtraTag");
        if (extraTag != null)
        {
            group.XmlLoadInfo.ExtraTag = extraTag;
        }
        string tag = reader.GetAttribute("Tag");
        if (tag != null)
        {
            group.Tag = tag;
        }
        // Read before the children so it is available as a fallback pattern once the child loop
        // has finished.
        string patternText = reader.GetAttribute(Module.DecryptString("", 3));
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string elementName;
                    elementName = reader.Name;
                    // A nested <Group> is handed to ReadChildPatternGroup with this group as its
                    // parent, while <Pattern> children are added directly to this group.
                    if (elementName == "Group")
                    {
                        this.ReadChildPatternGroup(language, reader, group);
                    }
                    else if (elementName == "Pattern")
                    {
                        this.ReadPattern(language, reader, group);
                    }
                    else
                    {
                        this.ReportError(language, reader, "Group");
                    }
                }
                reader.Read();
            }
        }
        // The attribute pattern is used only when no child element has added anything to the
        // group, so explicit <Pattern> children override it.
        if ((patternText != null) && (group.Count == 0))
        {
            group.Add(new LexicalPattern(patternText));
        }
        return group;
    }
}
