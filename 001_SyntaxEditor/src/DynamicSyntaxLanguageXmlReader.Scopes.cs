internal partial class DynamicSyntaxLanguageXmlReader {
    private QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternGroup ReadRegexPatternGroup(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage language, System.Xml.XmlTextReader reader) {
        string patternValue = this.GetRequiredAttribute(language, reader, Module.DecryptString("name", 4), Module.DecryptString("pattern", 4));
        string group = reader.GetAttribute("group");
        var lexicalPatternGroup = new QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternGroup(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPatternType.Regex, patternValue, null, null, group);
        lexicalPatternGroup.XmlLoadInfo = new LexicalPatternGroupLoadInfo();
        lexicalPatternGroup.LookBehindPattern = reader.GetAttribute("lookBehindPattern");

        var url = reader.GetAttribute("url");
        if (url != null) {
            lexicalPatternGroup.XmlLoadInfo.Url = url;
        }

        var key = reader.GetAttribute(Module.DecryptString("", 4));
        if (key != null)
        {
            lexicalPatternGroup.Key = key;
        }

        var tokenID = reader.GetAttribute(Module.DecryptString("", 4));
        if (tokenID != null)
        {
            try
            {
                lexicalPatternGroup.TokenID = int.Parse(tokenID.Trim());
            }
            catch (System.Exception ex)
            {
                this.ReportError(language, reader, string.Format(Module.DecryptString("", 4), patternValue, tokenID), ex);
            }
        }
        else if (language.TokenIDType != null)
        {
            bool flag = false;
            var fields = language.TokenIDType.GetFields();
            var array = fields;
            for (var i = 0; i < array.Length; i++)
            {
                var fieldInfo = array[i];
                if (!fieldInfo.IsStatic)
                {
                    continue;
                }
                if (!fieldInfo.FieldType.IsEnum && !(fieldInfo.IsLiteral && fieldInfo.FieldType == typeof(int)))
                {
                    continue;
                }
                bool matches = (fieldInfo.Name == patternValue);
                if (!matches && (patternValue.Length > "TokenID".Length) && patternValue.EndsWith("TokenID"))
                {
                    string text4 = patternValue.Substring(0, patternValue.Length - "TokenID".Length);
                    matches = (fieldInfo.Name == text4);
                }
                if (!matches)
                {
                    continue;
                }
                lexicalPatternGroup.TokenID = (int)fieldInfo.GetValue(null);
                flag = true;
                break;
            }
            if (!flag)
            {
                this.ReportWarning(language, reader, string.Format(Module.DecryptString("", 4), language.Key, patternValue, language.TokenIDType.FullName));
            }
        }

        var text2 = reader.GetAttribute("lookAheadPreconditionPattern");
        if (text2 != null)
        {
            lexicalPatternGroup.XmlLoadInfo.LookAheadPreconditionPattern = text2;
        }

        var text5 = reader.GetAttribute("caseSensitive");
        if (text5 != null)
        {
            if (string.Compare(text5, Module.DecryptString("", 4), true) == 0)
            {
                this.ReportWarning(language, reader, Module.DecryptString("", 4));
            }
            try
            {
                lexicalPatternGroup.CaseSensitivity = (QuaneniaSoftware.SyntaxEditor.CaseSensitivity)System.Enum.Parse(typeof(QuaneniaSoftware.SyntaxEditor.CaseSensitivity), text5);
            }
            catch
            {
            }
        }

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

        var attribute8 = reader.GetAttribute("isWhitespace");
        if (attribute8 != null)
        {
            try
            {
                lexicalPatternGroup.IsWhitespace = bool.Parse(attribute8);
            }
            catch
            {
            }
        }

        var text3 = reader.GetAttribute("lookAheadTerminationPattern");
        if (text3 != null)
        {
            lexicalPatternGroup.XmlLoadInfo.LookAheadTerminationPattern = text3;
        }

        var text = reader.GetAttribute("advancedCaseSensitivityTest");
        if (text != null)
        {
            lexicalPatternGroup.XmlLoadInfo.AdvancedCaseSensitivityTest = text;
        }

        var tag = reader.GetAttribute("tag");
        if (tag != null)
        {
            lexicalPatternGroup.Tag = tag;
        }

        var pattern = reader.GetAttribute(Module.DecryptString("", 4));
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
                var nodeType2 = reader.NodeType;
                if (nodeType2 == System.Xml.XmlNodeType.Element)
                {
                    var elementName = reader.Name;
                    if (elementName == Module.DecryptString("93629E2F3E4CC886", 4))
                    {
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

        if ((pattern != null) && (lexicalPatternGroup.Count == 0))
        {
            lexicalPatternGroup.Add(new QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.LexicalPattern(pattern));
        }
        return lexicalPatternGroup;
    }

    private void ReadScopeElement(QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage language, System.Xml.XmlTextReader reader, QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicLexicalState state)
    {
        var scope = new QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicLexicalScope();
        scope.XmlLoadInfo = new LexicalScopeXmlInfo();
        state.LexicalScopes.Add(scope);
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
                        var lexicalPatternGroup2 = this.ReadRegexPatternGroup(language, reader);
                        var role = lexicalPatternGroup2.XmlLoadInfo.Url;
                        if (role == Module.DecryptString("", 16))
                        {
                            scope.EndLexicalPatternGroup = lexicalPatternGroup2;
                        }
                        else if (role == Module.DecryptString("", 16))
                        {
                            scope.StartLexicalPatternGroup = lexicalPatternGroup2;
                        }
                        else
                        {
                            this.ReportWarning(language, reader, Module.DecryptString("", 16));
                        }
                    }
                    else if (elementName == Module.DecryptString("", 16))
                    {
                        this.ReadScopeChildElements(language, reader, scope);
                    }
                    else
                    {
                        this.ReportError(language, reader, Module.DecryptString("", 16));
                    }
                }
                reader.Read();
            }
        }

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
            if (nodeType != System.Xml.XmlNodeType.Element)
            {
                reader.Read();
                continue;
            }
            var elementName = reader.Name;
            if (elementName == Module.DecryptString("E1A5D5D875EDAC27", 2))
            {
                this.ReadScopeElement(language, reader, state);
                reader.Read();
                continue;
            }
            this.ReportError(language, reader, Module.DecryptString("B62631E79A3D05AC", 2));
            reader.Read();
        }
    }
}
