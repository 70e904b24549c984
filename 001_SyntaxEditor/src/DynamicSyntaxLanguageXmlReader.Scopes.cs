internal partial class DynamicSyntaxLanguageXmlReader {
    /// <summary>
    /// Builds a regular-expression pattern group from the current element's attributes and
    /// children. The reader is left on the element's end tag, or on the element itself when it is
    /// empty, which is where the calling loop expects it. Look-ahead and related settings are only
    /// stored in XmlLoadInfo.
    /// </summary>
    private QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternGroup ReadRegexPatternGroup(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage language, System.Xml.XmlTextReader reader) {
        // GetRequiredAttribute supplies tokenKey, which is passed to the group's constructor and
        // used for the token ID lookup below.
        string tokenKey = this.GetRequiredAttribute(language, reader, Module.DecryptString("name", 4), Module.DecryptString("pattern", 4));
        string group = reader.GetAttribute("group");
        var lexicalPatternGroup = new QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternGroup(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternType.Regex, tokenKey, null, null, group);
        lexicalPatternGroup.XmlLoadInfo = new LexicalPatternGroupLoadInfo();
        lexicalPatternGroup.LookBehindPattern = reader.GetAttribute("lookBehindPattern");

        var url = reader.GetAttribute("url");
        if (url != null) {
            lexicalPatternGroup.XmlLoadInfo.Url = url;
        }

        // When this attribute is present, its text replaces the group's Key.
        var key = reader.GetAttribute(Module.DecryptString("", 4));
        if (key != null)
        {
            lexicalPatternGroup.Key = key;
        }

        // An explicit token ID attribute takes precedence. It is trimmed and parsed as an int, so
        // " 42 " gives 42; text that is not a whole number is reported as an error along with the
        // token key and the value.
        var tokenID = reader.GetAttribute(Module.DecryptString("", 4));
        if (tokenID != null)
        {
            try
            {
                lexicalPatternGroup.TokenID = int.Parse(tokenID.Trim());
            }
            catch (System.Exception ex)
            {
                this.ReportError(language, reader, string.Format(Module.DecryptString("", 4), tokenKey, tokenID), ex);
            }
        }
        else if (language.TokenIDType != null)
        {
            // Without an explicit ID, the language's TokenIDType is searched by reflection. Only
            // static fields count, and only enum-typed ones or int constants.
            bool found = false;
            var fields = language.TokenIDType.GetFields();
            for (var i = 0; i < fields.Length; i++)
            {
                var fieldInfo = fields[i];
                if (!fieldInfo.IsStatic)
                {
                    continue;
                }
                if (!fieldInfo.FieldType.IsEnum && !(fieldInfo.IsLiteral && fieldInfo.FieldType == typeof(int)))
                {
                    continue;
                }
                // A field matches the token key exactly, or matches the key minus its TokenID
                // suffix when something comes before that suffix. Key CommentTokenID matches a
                // field named Comment, while a key of just TokenID is compared only as it is.
                bool matches = (fieldInfo.Name == tokenKey);
                if (!matches && (tokenKey.Length > "TokenID".Length) && tokenKey.EndsWith("TokenID"))
                {
                    string baseName = tokenKey.Substring(0, tokenKey.Length - "TokenID".Length);
                    matches = (fieldInfo.Name == baseName);
                }
                if (!matches)
                {
                    continue;
                }
                // GetValue gets a null target because the field is static. The first matching
                // field in GetFields order wins.
                lexicalPatternGroup.TokenID = (int)fieldInfo.GetValue(null);
                found = true;
                break;
            }
            // No match is only a warning, and the group keeps its default token ID.
            if (!found)
            {
                this.ReportWarning(language, reader, string.Format(Module.DecryptString("", 4), language.Key, tokenKey, language.TokenIDType.FullName));
            }
        }

        var lookAheadPreconditionPattern = reader.GetAttribute("lookAheadPreconditionPattern");
        if (lookAheadPreconditionPattern != null)
        {
            lexicalPatternGroup.XmlLoadInfo.LookAheadPreconditionPattern = lookAheadPreconditionPattern;
        }

        // A case sensitivity value that does not parse is ignored silently and the group keeps its
        // setting. One value, compared case-insensitively first, also draws a warning.
        var caseSensitive = reader.GetAttribute("caseSensitive");
        if (caseSensitive != null)
        {
            if (string.Compare(caseSensitive, Module.DecryptString("", 4), true) == 0)
            {
                this.ReportWarning(language, reader, Module.DecryptString("", 4));
            }
            try
            {
                // This Enum.Parse overload is case-sensitive, so the text must match a
                // CaseSensitivity member name exactly or be a number.
                lexicalPatternGroup.CaseSensitivity = (QuaneniaSoftware.SyntaxEditor.CaseSensitivity)System.Enum.Parse(typeof(QuaneniaSoftware.SyntaxEditor.CaseSensitivity), caseSensitive);
            }
            catch
            {
            }
        }

        // bool.Parse accepts true or false in any case, with surrounding whitespace. Anything else
        // is dropped silently, keeping the group's current value; the same holds for isWhitespace
        // below.
        var isContentDivider = reader.GetAttribute("isContentDivider");
        if (isContentDivider != null)
        {
            try
            {
                lexicalPatternGroup.IsContentDivider = bool.Parse(isContentDivider);
            }
            catch
            {
            }
        }

        var isWhitespace = reader.GetAttribute("isWhitespace");
        if (isWhitespace != null)
        {
            try
            {
                lexicalPatternGroup.IsWhitespace = bool.Parse(isWhitespace);
            }
            catch
            {
            }
        }

        var lookAheadTerminationPattern = reader.GetAttribute("lookAheadTerminationPattern");
        if (lookAheadTerminationPattern != null)
        {
            lexicalPatternGroup.XmlLoadInfo.LookAheadTerminationPattern = lookAheadTerminationPattern;
        }

        var advancedCaseSensitivityTest = reader.GetAttribute("advancedCaseSensitivityTest");
        if (advancedCaseSensitivityTest != null)
        {
            lexicalPatternGroup.XmlLoadInfo.AdvancedCaseSensitivityTest = advancedCaseSensitivityTest;
        }

        var tag = reader.GetAttribute("tag");
        if (tag != null)
        {
            lexicalPatternGroup.Tag = tag;
        }

        // This attribute is read before the walk because once the reader moves onto the children,
        // the start tag's attributes are no longer available.
        var pattern = reader.GetAttribute(Module.DecryptString("", 4));
        if (!reader.IsEmptyElement)
        {
            // Uses the same depth rule as ReadChildElements: the walk stops at the end tag, the
            // first node back at the start depth.
            var depth = reader.Depth;
            reader.Read();
            while (!reader.EOF)
            {
                if (reader.Depth <= depth)
                {
                    break;
                }
                var nodeType = reader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    var elementName = reader.Name;
                    if (elementName == Module.DecryptString("93629E2F3E4CC886", 4))
                    {
                        // Elements with the name compared here go to ReadPattern together with the
                        // group; any other element is reported as an error.
                        this.ReadPattern(language, reader, lexicalPatternGroup);
                    }
                    else
                    {
                        this.ReportError(language, reader, Module.DecryptString("", 4));
                    }
                }
                reader.Read();
            }
        }

        // The attribute pattern is a fallback used only when no child element added a pattern;
        // when both are given, the children win.
        if ((pattern != null) && (lexicalPatternGroup.Count == 0))
        {
            lexicalPatternGroup.Add(new QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPattern(pattern));
        }
        return lexicalPatternGroup;
    }

    /// <summary>
    /// The scope is added to the state before anything is read, so it stays in the state even when
    /// warnings follow. A scope marked disabled is still added here and is removed later by
    /// ResolveLoadInfo.
    /// </summary>
    private void ReadScopeElement(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage language, System.Xml.XmlTextReader reader, QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicLexicalState state)
    {
        var scope = new QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicLexicalScope();
        scope.XmlLoadInfo = new LexicalScopeXmlInfo();
        state.LexicalScopes.Add(scope);
        // Both boolean attributes ignore text that does not parse and keep the scope's current
        // values.
        var ancestorEndScopeCheckEnabled = reader.GetAttribute(Module.DecryptString("", 16));
        if (ancestorEndScopeCheckEnabled != null)
        {
            try
            {
                scope.AncestorEndScopeCheckEnabled = bool.Parse(ancestorEndScopeCheckEnabled);
            }
            catch
            {
            }
        }

        var disabled = reader.GetAttribute(Module.DecryptString("", 16));
        if (disabled != null)
        {
            try
            {
                scope.XmlLoadInfo.Disabled = bool.Parse(disabled);
            }
            catch
            {
            }
        }

        if (!reader.IsEmptyElement)
        {
            var depth = reader.Depth;
            reader.Read();
            while (!reader.EOF)
            {
                if (reader.Depth <= depth)
                {
                    break;
                }
                var nodeType = reader.NodeType;
                if (nodeType == System.Xml.XmlNodeType.Element)
                {
                    var elementName = reader.Name;
                    if (elementName == Module.DecryptString("", 16))
                    {
                        // Both group kinds are routed by the group's XmlLoadInfo.Url: one value
                        // makes it the end group, another the start group, and anything else draws
                        // a warning and leaves the group unused. A second group with the same role
                        // replaces the first.
                        var lexicalPatternGroup = this.ReadExplicitPatternGroup(language, reader);
                        var role = lexicalPatternGroup.XmlLoadInfo.Url;
                        if (role == Module.DecryptString("", 16))
                        {
                            scope.EndLexicalPatternGroup = lexicalPatternGroup;
                        }
                        else if (role == Module.DecryptString("", 16))
                        {
                            scope.StartLexicalPatternGroup = lexicalPatternGroup;
                        }
                        else
                        {
                            this.ReportWarning(language, reader, Module.DecryptString("", 16));
                        }
                    }
                    else if (elementName == Module.DecryptString("", 16))
                    {
                        var lexicalPatternGroup = this.ReadRegexPatternGroup(language, reader);
                        var role = lexicalPatternGroup.XmlLoadInfo.Url;
                        if (role == Module.DecryptString("", 16))
                        {
                            scope.EndLexicalPatternGroup = lexicalPatternGroup;
                        }
                        else if (role == Module.DecryptString("", 16))
                        {
                            scope.StartLexicalPatternGroup = lexicalPatternGroup;
                        }
                        else
                        {
                            this.ReportWarning(language, reader, Module.DecryptString("", 16));
                        }
                    }
                    else if (elementName == Module.DecryptString("", 16))
                    {
                        // ReadScopeChildElements reports every element nested inside this child.
                        this.ReadScopeChildElements(language, reader, scope);
                    }
                    else
                    {
                        this.ReportError(language, reader, Module.DecryptString("", 16));
                    }
                }
                // Each child reader leaves the reader on its element's last node, so this Read
                // advances to the next sibling.
                reader.Read();
            }
        }

        // After the walk, a missing start group, or a start or end group with more than one
        // pattern, is only warned about.
        if (scope.StartLexicalPatternGroup == null)
        {
            this.ReportWarning(language, reader, Module.DecryptString("", 16));
        }
        else if (scope.StartLexicalPatternGroup.Count > 1)
        {
            this.ReportWarning(language, reader, Module.DecryptString("", 16));
        }
        if ((scope.EndLexicalPatternGroup != null) && (scope.EndLexicalPatternGroup.Count > 1))
        {
            this.ReportWarning(language, reader, Module.DecryptString("", 16));
        }
        // The last warning applies only when XmlLoadInfo.Name is set and no end group was read.
        if (scope.XmlLoadInfo.Name == null)
        {
            return;
        }
        if (scope.EndLexicalPatternGroup != null)
        {
            return;
        }
        this.ReportWarning(language, reader, Module.DecryptString("", 16));
    }

    /// <summary>
    /// Walks the scope elements of a Scopes element by the same depth rule as ReadChildElements. It
    /// returns on the end tag, where the caller's Read continues.
    /// </summary>
    private void ReadScopesElement(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage language, System.Xml.XmlTextReader reader, QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicLexicalState state)
    {
        if (reader.IsEmptyElement)
        {
            return;
        }
        var depth = reader.Depth;
        reader.Read();
        while (!reader.EOF)
        {
            if (reader.Depth <= depth)
            {
                return;
            }
            var nodeType = reader.NodeType;
            // Text, comments and whitespace between scope elements are stepped over.
            if (nodeType != System.Xml.XmlNodeType.Element)
            {
                reader.Read();
                continue;
            }
            var elementName = reader.Name;
            if (elementName == Module.DecryptString("E1A5D5D875EDAC27", 2))
            {
                // ReadScopeElement leaves the reader on the scope's last node, and the Read after
                // it moves on.
                this.ReadScopeElement(language, reader, state);
                reader.Read();
                continue;
            }
            // Any other element is reported as an error, and the walk then enters its contents, so
            // elements nested inside it are examined in turn.
            this.ReportError(language, reader, Module.DecryptString("B62631E79A3D05AC", 2));
            reader.Read();
        }
    }
}
