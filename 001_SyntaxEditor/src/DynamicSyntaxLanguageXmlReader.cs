using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using System;
using System.Reflection;
using System.Xml;
internal partial class DynamicSyntaxLanguageXmlReader
{
    internal const string LanguageDefinitionVersion = "4.0";
    internal const string LanguageDefinitionNamespace = "http://QuaneniaSoftware/SyntaxEditor/4.0/LanguageDefinition";

    private string GetRequiredAttribute(DynamicSyntaxLanguage language, XmlTextReader reader, string elementName, string attributeName)
    {
        string attribute = reader.GetAttribute(attributeName);
        if ((attribute == null) || (attribute.Length == 0))
        {
            this.ReportWarning(language, reader, "The <" + elementName + "> element must have a '" + attributeName + "' attribute.");
        }
        return attribute;
    }

    private void ReadAutoReplaceTrigger(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string text;
        text = this.GetRequiredAttribute(language, reader, Module.DecryptString("", 19), Module.DecryptString("", 19));
        CharClass charClass;
        charClass = new CharClass();
        AutoReplaceTrigger item;
        item = new AutoReplaceTrigger(text, charClass);
        item.XmlLoadInfo = new StringListHolder();
        bool result = true;
        string allowGlobalLookup;
        allowGlobalLookup = reader.GetAttribute(Module.DecryptString("", 19));
        if (allowGlobalLookup != null)
        {
            try
            {
                result = bool.Parse(allowGlobalLookup);
            }
            catch
            {
            }
        }
        item.AllowGlobalLookup = result;
        language.Triggers.Add(item);
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string nm;
                    nm = reader.Name;
                    if (nm == Module.DecryptString("", 19))
                    {
                        this.ReadChars(language, reader, charClass);
                    }
                    else if (nm == Module.DecryptString("", 19))
                    {
                        this.ReadSequences(language, reader, item);
                    }
                    else
                    {
                        this.ReportError(language, reader, Module.DecryptString("", 19));
                    }
                }
                reader.Read();
            }
        }
    }

    private void ReadChar(DynamicSyntaxLanguage language, XmlTextReader reader, CharClass charClass)
    {
        string text;
        text = this.GetRequiredAttribute(language, reader, "Char", "Value");
        if ((text != null) && (text.Length > 0))
            charClass.Add(text[0]);
        if (!reader.IsEmptyElement)
        {
            int depth;
            depth = reader.Depth;
            reader.Read();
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

    private void ReadSequence(DynamicSyntaxLanguage language, XmlTextReader reader, AutoReplaceTrigger trigger)
    {
        string text;
        text = this.GetRequiredAttribute(language, reader, "Sequence", "Value");
        trigger.XmlLoadInfo.Values.Add(text);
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

    private void ReadLexeme(DynamicSyntaxLanguage language, XmlTextReader reader, DynamicLexicalState state)
    {
        string text;
        text = this.GetRequiredAttribute(language, reader, "Lexeme", "Value");
        state.XmlLoadInfo.Lexemes.Add(text);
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
                    case XmlNodeType.CDATA:
                        sample = reader.ReadString();
                        continue;
                }
                reader.Read();
            }
        }
        if (sample != null)
        {
            language.ExampleText = sample.Trim();
        }
    }

    private void ReadPattern(DynamicSyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
    {
        string text;
        text = this.GetRequiredAttribute(language, reader, "Pattern", "Expression");
        LexicalPattern item;
        item = new LexicalPattern(text);
        group.Add(item);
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

    private LexicalPatternGroup ReadExplicitPatternGroup(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string text;
        text = this.GetRequiredAttribute(language, reader, "Group", "Token");
        string text2 = reader.GetAttribute("IgnoreCase");
        LexicalPatternGroup item;
        item = new LexicalPatternGroup(LexicalPatternType.Explicit, text, null, null, text2);
        item.XmlLoadInfo = new LexicalPatternGroupLoadInfo();
        item.LookBehindPattern = reader.GetAttribute("LookBehindPattern");
        string attribute = reader.GetAttribute("Group");
        if (attribute != null)
        {
            item.XmlLoadInfo.Group = attribute;
        }
        string text4 = reader.GetAttribute("Key");
        if (text4 != null)
        {
            item.Key = text4;
        }
        string tokenId = reader.GetAttribute("TokenID");
        if (tokenId != null)
        {
            try
            {
                item.TokenID = int.Parse(tokenId.Trim());
            }
            catch (Exception exception)
            {
                string message;
                message = string.Format("The TokenID {1} of the Token {0} is not a valid integer value.  A fatal error occurred while setting the token attribute of the <Group> element.  ", text, tokenId);
                this.ReportError(language, reader, message, exception);
            }
        }
        else if (language.TokenIDType != null)
        {
            bool flag;
            flag = false;
            foreach (FieldInfo info in language.TokenIDType.GetFields())
            {
                if (info.IsStatic && (info.FieldType.IsEnum || (info.IsLiteral && (info.FieldType == typeof(int)))) && ((info.Name == text) || ((text.Length > 5) && text.EndsWith("Token") && (info.Name == text.Substring(0, text.Length - 5)))))
                {
                    item.TokenID = (int) info.GetValue(null);
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                this.ReportWarning(language, reader, string.Format("The Token '{0}' is not supported by '{1}'.  Valid tokens are defined in {2}.", new object[] {text, language.Key, language.TokenIDType.FullName}));
            }
        }
        string loadKey = reader.GetAttribute(Module.DecryptString("", 3));
        if (loadKey != null)
        {
            item.XmlLoadInfo.Style = loadKey;
        }
        string text5 = reader.GetAttribute("IsContentDivider");
        if (text5 != null)
        {
            try
            {
                item.IsContentDivider = bool.Parse(text5);
            }
            catch
            {
            }
        }
        string text6 = reader.GetAttribute("IsWhitespace");
        if (text6 != null)
        {
            try
            {
                item.IsWhitespace = bool.Parse(text6);
            }
            catch
            {
            }
        }
        string text7 = reader.GetAttribute("CaseSensitivity");
        if (text7 != null)
        {
            try
            {
                item.CaseSensitivity = (CaseSensitivity) Enum.Parse(typeof(CaseSensitivity), text7);
            }
            catch
            {
            }
        }
        string value = reader.GetAttribute("TokenImageType");
        if (value != null)
        {
            item.XmlLoadInfo.TokenImageType = value;
        }
        string text9 = reader.GetAttribute("ExtraTag");
        if (text9 != null)
        {
            item.XmlLoadInfo.ExtraTag = text9;
        }
        string text10 = reader.GetAttribute("Tag");
        if (text10 != null)
        {
            item.Tag = text10;
        }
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
                    string nm;
                    nm = reader.Name;
                    if (nm == "Group")
                    {
                        this.ReadChildPatternGroup(language, reader, item);
                    }
                    else if (nm == "Pattern")
                    {
                        this.ReadPattern(language, reader, item);
                    }
                    else
                    {
                        this.ReportError(language, reader, "Group");
                    }
                }
                reader.Read();
            }
        }
        if ((patternText != null) && (item.Count == 0))
        {
            item.Add(new LexicalPattern(patternText));
        }
        return item;
    }
}
