/*
 * Turns an XML language definition into a DynamicSyntaxLanguage in one forward pass of an
 * XmlTextReader, collecting problems instead of stopping at them. Read checks the root element,
 * then hands each section to a reader method through ReadChildElements, which walks an element's
 * children by depth. Every reader method must leave the reader on the last node of the element it
 * read, so the walk resumes at the next sibling. Style keys on states and pattern groups are only
 * stored during the pass. ResolveLoadInfo resolves them, and drops disabled scopes, once the whole
 * document is read, so styles may be declared in any order. Errors and warnings share one message
 * list, and any error makes Read throw one ApplicationException that lists them all.
 */
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using QuaneniaSoftware.ComponentModel;

/// <summary>
/// Reads a language definition:
/// <c>&lt;SyntaxLanguage Key LanguageDefinitionVersion TokenIDType&gt;</c> in the <see cref="LanguageDefinitionNamespace"/>, holding
/// <c>&lt;Styles&gt;&lt;Style Key Name ForeColor BackColor Bold Italic UnderlineStyle/&gt;</c>,
/// <c>&lt;States&gt;&lt;State Key Style TokenKey TokenID&gt;</c> with <c>&lt;PatternGroups&gt;</c> of <c>&lt;Group&gt;</c>, <c>&lt;Scopes&gt;</c> and <c>&lt;Lexemes&gt;</c>,
/// <c>&lt;Triggers&gt;&lt;AutoReplaceTrigger/&gt;</c> and <c>&lt;Example&gt;</c>. The first state is the default state.
/// </summary>
internal partial class DynamicSyntaxLanguageXmlReader
{
    /// <summary>
    /// Errors and warnings in document order, each prefixed with its line and position. They are
    /// joined into the exception message when any error was reported, and Read does not clear the
    /// list between calls.
    /// </summary>
    private List<string> messages = new List<string>();
    /// <summary>
    /// Set by every ReportError and never by ReportWarning, so warnings alone still let Read return
    /// the language.
    /// </summary>
    private bool hasErrors;
    /// <summary>
    /// Holds the first non-null exception passed to ReportError and becomes the inner exception of
    /// the thrown ApplicationException. An error reported without an exception leaves it for a
    /// later error to fill.
    /// </summary>
    private Exception firstException;

    /// <summary>
    /// Reads a language from a stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns>The language.</returns>
    /// <exception cref="ApplicationException">The definition has errors; the message lists them and the warnings with their positions.</exception>
    internal DynamicSyntaxLanguage Read(Stream stream)
    {
        XmlTextReader reader = new XmlTextReader(stream);
        DynamicSyntaxLanguage language = null;
        try
        {
            // MoveToContent skips the XML declaration, comments and whitespace, so the checks
            // below look at the root element.
            reader.MoveToContent();
            // A wrong root is recorded but reading goes on, so later problems are reported in the
            // same exception.
            if ((reader.LocalName != "SyntaxLanguage") || (reader.NamespaceURI != LanguageDefinitionNamespace))
            {
                this.ReportError(null, reader, "The root element must be a <SyntaxLanguage> element in the '" + LanguageDefinitionNamespace + "' namespace.");
            }
            string version = reader.GetAttribute("LanguageDefinitionVersion");
            // A missing version attribute is accepted; only a present, different value is an
            // error.
            if ((version != null) && (version != LanguageDefinitionVersion))
            {
                this.ReportError(null, reader, "The language definition version '" + version + "' is not supported.");
            }
            // The language exists from here on, so every later error can be reported with it.
            language = new DynamicSyntaxLanguage(this.GetRequiredAttribute(null, reader, "SyntaxLanguage", "Key"));
            string typeName = reader.GetAttribute("TokenIDType");
            if (typeName != null)
            {
                // Type.GetType with a bare string returns null rather than throwing when the type
                // cannot be found, which the next check relies on.
                language.TokenIDType = Type.GetType(typeName);
                if (language.TokenIDType == null)
                {
                    this.ReportError(language, reader, "The TokenIDType '" + typeName + "' was not found.");
                }
            }
            // Each top-level section is dispatched by name. Styles, States and Triggers accept
            // only their one child name, so a <Style> inside <States> gives "The <States> element
            // cannot contain a <Style> element."
            this.ReadChildElements(reader, delegate (string name)
            {
                switch (name)
                {
                    case "Styles":
                        this.ReadChildElements(reader, "Styles", "Style", delegate { this.ReadStyle(language, reader); });
                        break;
                    case "States":
                        this.ReadChildElements(reader, "States", "State", delegate { this.ReadState(language, reader); });
                        break;
                    case "Triggers":
                        this.ReadChildElements(reader, "Triggers", "AutoReplaceTrigger", delegate { this.ReadAutoReplaceTrigger(language, reader); });
                        break;
                    case "Example":
                        this.ReadExampleText(language, reader);
                        break;
                    default:
                        // Passing only the parent element name makes ReportError build the "cannot
                        // contain" message from the name of the element the reader is on.
                        this.ReportError(language, reader, "SyntaxLanguage");
                        break;
                }
            });
            // Checked after all sections are read, since States may appear anywhere among the
            // root's children.
            if (language.LexicalStates.Count == 0)
            {
                this.ReportError(language, reader, "The language must have a <State> element.");
            }
            // Runs last so that a style key on a state or group can name a <Style> declared later
            // in the file.
            this.ResolveLoadInfo(language, reader);
        }
        catch (Exception exception)
        {
            // Records anything thrown while reading, such as an XmlException for malformed XML.
            // language is still null if the failure came before the key was read.
            this.ReportError(language, reader, "A fatal error occurred while reading the language definition: " + exception.Message, exception);
        }
        if (this.hasErrors)
        {
            // Warnings collected so far are part of the message, interleaved with the errors in
            // the order they were met.
            throw new ApplicationException(string.Join(Environment.NewLine, this.messages.ToArray()), this.firstException);
        }
        return language;
    }

    /// <summary>
    /// Calls the action for each child element and leaves the reader on the element's end tag.
    /// </summary>
    private void ReadChildElements(XmlTextReader reader, Action<string> readChild)
    {
        // An empty element such as <Styles/> has no children and no end tag, so the reader is left
        // on it unchanged.
        if (!reader.IsEmptyElement)
        {
            // Children sit deeper than this start depth; the loop stops on the end tag, which is
            // back at this depth.
            int depth = reader.Depth;
            reader.Read();
            // Every element deeper than the parent reaches readChild, not only direct children. A
            // callback that reads an element must leave the reader on that element's last node, or
            // the loop walks into its descendants and passes them to readChild as well.
            while (!reader.EOF && (reader.Depth > depth))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // reader.Name is the qualified name, so a prefixed element such as <x:State>
                    // does not match the plain names the callers compare with.
                    readChild(reader.Name);
                }
                // Moves past the node the callback left the reader on.
                reader.Read();
            }
        }
    }

    /// <summary>
    /// Calls the action for each child element with the name, and reports any other child.
    /// </summary>
    private void ReadChildElements(XmlTextReader reader, string elementName, string childName, Action readChild)
    {
        // Any other element name is reported with elementName as the parent, for example "The
        // <Triggers> element cannot contain a <Foo> element."
        this.ReadChildElements(reader, delegate (string name)
        {
            if (name == childName)
            {
                readChild();
            }
            else
            {
                this.ReportError(null, reader, elementName);
            }
        });
    }

    /// <summary>
    /// Reads a nested group element with ReadExplicitPatternGroup and adds one new LexicalPattern
    /// per nested pattern to group. Only each pattern's Text is carried over; the nested group's
    /// own settings are not copied.
    /// </summary>
    private void ReadChildPatternGroup(DynamicSyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
    {
        // The patterns of a nested group join the group
        LexicalPatternGroup childGroup = this.ReadExplicitPatternGroup(language, reader);
        for (int index = 0; index < childGroup.Count; index++)
        {
            group.Add(new LexicalPattern(childGroup[index].Text));
        }
    }

    /// <summary>
    /// Reports every element nested inside the element the reader is on when called, naming that
    /// element as the parent.
    /// </summary>
    private void ReadScopeChildElements(DynamicSyntaxLanguage language, XmlTextReader reader, DynamicLexicalScope scope)
    {
        // No child of this element is known
        string elementName = reader.Name;
        this.ReadChildElements(reader, delegate (string name) { this.ReportError(language, reader, elementName); });
    }

    /// <summary>
    /// The state is added to the language before its children are read, so states keep file order
    /// and the first &lt;State&gt; becomes the first state. Its Style attribute is only stored in
    /// XmlLoadInfo and is resolved later by ResolveLoadInfo.
    /// </summary>
    private void ReadState(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        DynamicLexicalState state = new DynamicLexicalState(this.GetRequiredAttribute(language, reader, "State", "Key"));
        state.XmlLoadInfo = new LexicalStateLoadInfo();
        state.XmlLoadInfo.Style = reader.GetAttribute("Style");
        // When TokenKey or TokenID is absent, the state keeps the values it already has.
        state.DefaultTokenKey = reader.GetAttribute("TokenKey") ?? state.DefaultTokenKey;
        // ReadAttribute converts the text with TypeDescriptor, so TokenID="12" gives 12. A value
        // like "abc" is reported as an error and the current default is kept.
        state.DefaultTokenID = (int) this.ReadAttribute(language, reader, "TokenID", typeof(int), state.DefaultTokenID);
        language.LexicalStates.Add(state);
        this.ReadChildElements(reader, delegate (string name)
        {
            switch (name)
            {
                case "PatternGroups":
                    // Each <Group> becomes one pattern group of the state, in file order.
                    this.ReadChildElements(reader, "PatternGroups", "Group", delegate { state.LexicalPatternGroups.Add(this.ReadExplicitPatternGroup(language, reader)); });
                    break;
                case "Scopes":
                    this.ReadScopesElement(language, reader, state);
                    break;
                case "Lexemes":
                    this.ReadLexemes(language, reader, state);
                    break;
                default:
                    this.ReportError(language, reader, "State");
                    break;
            }
        });
    }

    /// <summary>
    /// A second &lt;Style&gt; with the same key updates the existing style instead of adding a
    /// duplicate. Each ReadAttribute call defaults to the style's current value, so only the
    /// attributes that are present change.
    /// </summary>
    private void ReadStyle(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        string key = this.GetRequiredAttribute(language, reader, "Style", "Key");
        HighlightingStyle style = language.HighlightingStyles[key];
        if (style == null)
        {
            // New styles start with no name and empty colors; the attributes below fill them in.
            style = new HighlightingStyle(key, null, Color.Empty, Color.Empty);
            language.HighlightingStyles.Add(style);
        }
        style.Name = reader.GetAttribute("Name") ?? style.Name;
        // Colors go through the Color TypeConverter, which accepts names such as Red as well as
        // hex such as #FF0000.
        style.ForeColor = (Color) this.ReadAttribute(language, reader, "ForeColor", typeof(Color), style.ForeColor);
        style.BackColor = (Color) this.ReadAttribute(language, reader, "BackColor", typeof(Color), style.BackColor);
        // Bold and Italic are DefaultableBoolean values, parsed by member name through the enum's
        // converter.
        style.Bold = (DefaultableBoolean) this.ReadAttribute(language, reader, "Bold", typeof(DefaultableBoolean), style.Bold);
        style.Italic = (DefaultableBoolean) this.ReadAttribute(language, reader, "Italic", typeof(DefaultableBoolean), style.Italic);
        style.UnderlineStyle = (HighlightingStyleLineStyle) this.ReadAttribute(language, reader, "UnderlineStyle", typeof(HighlightingStyleLineStyle), style.UnderlineStyle);
    }

    /// <summary>
    /// Converts the attribute text with the type's TypeConverter in the invariant culture, so
    /// numbers and colors read the same under any system locale. A missing attribute returns
    /// defaultValue silently. Text the converter rejects is reported as an error and also returns
    /// defaultValue, so the caller's cast still succeeds and reading goes on.
    /// </summary>
    private object ReadAttribute(DynamicSyntaxLanguage language, XmlTextReader reader, string attributeName, Type type, object defaultValue)
    {
        string text = reader.GetAttribute(attributeName);
        if (text != null)
        {
            try
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            catch (Exception exception)
            {
                this.ReportError(language, reader, "The value '" + text + "' of the '" + attributeName + "' attribute is not valid.", exception);
            }
        }
        return defaultValue;
    }

    /// <summary>
    /// Resolves the keys read from XML into objects: highlighting styles, and disabled scopes, which are removed.
    /// </summary>
    private void ResolveLoadInfo(DynamicSyntaxLanguage language, XmlTextReader reader)
    {
        // States, groups and scopes are all complete here, so every style key is checked against
        // the final set of styles.
        foreach (DynamicLexicalState state in language.LexicalStates)
        {
            // A state without a Style attribute keeps its current default style.
            state.DefaultHighlightingStyle = this.GetHighlightingStyle(language, reader, state.XmlLoadInfo.Style, state.DefaultHighlightingStyle);
            foreach (LexicalPatternGroup group in state.LexicalPatternGroups)
            {
                this.ResolveLoadInfo(language, reader, group);
            }
            // Walks backward so that RemoveAt does not shift an unvisited scope into the current
            // index. A disabled scope is dropped before its groups are resolved, so its style keys
            // are never checked.
            for (int index = state.LexicalScopes.Count - 1; index >= 0; index--)
            {
                DynamicLexicalScope scope = (DynamicLexicalScope) state.LexicalScopes[index];
                if (scope.XmlLoadInfo.Disabled)
                {
                    state.LexicalScopes.RemoveAt(index);
                    continue;
                }
                // A scope may lack a start or an end group; the group overload skips null.
                this.ResolveLoadInfo(language, reader, scope.StartLexicalPatternGroup);
                this.ResolveLoadInfo(language, reader, scope.EndLexicalPatternGroup);
            }
        }
    }

    /// <summary>
    /// Null is allowed because a scope can have no start or end group.
    /// </summary>
    private void ResolveLoadInfo(DynamicSyntaxLanguage language, XmlTextReader reader, LexicalPatternGroup group)
    {
        if (group != null)
        {
            group.HighlightingStyle = this.GetHighlightingStyle(language, reader, group.XmlLoadInfo.Style, group.HighlightingStyle);
        }
    }

    /// <summary>
    /// Returns defaultStyle when no key was given. A key not found in HighlightingStyles is
    /// reported and null is returned, replacing the caller's default; that error makes Read throw,
    /// so the null is not handed out.
    /// </summary>
    private HighlightingStyle GetHighlightingStyle(DynamicSyntaxLanguage language, XmlTextReader reader, string key, HighlightingStyle defaultStyle)
    {
        if (key == null)
        {
            return defaultStyle;
        }
        HighlightingStyle style = language.HighlightingStyles[key];
        if (style == null)
        {
            this.ReportError(language, reader, "The highlighting style '" + key + "' is not defined.");
        }
        return style;
    }

    /// <summary>
    /// Records an error that has no exception to pass on as the inner exception.
    /// </summary>
    private void ReportError(DynamicSyntaxLanguage language, XmlTextReader reader, string message)
    {
        this.ReportError(language, reader, message, null);
    }

    /// <summary>
    /// Records an error with its position; once the definition is read, the errors are thrown together.
    /// </summary>
    /// <param name="message">The message, or the name of the element whose child element was not expected.</param>
    private void ReportError(DynamicSyntaxLanguage language, XmlTextReader reader, string message, Exception exception)
    {
        // A message with no space is taken to be an element name. ReportError(language, reader,
        // "State") while the reader is on <Foo> records "The <State> element cannot contain a
        // <Foo> element.", so a real message must contain a space.
        if (message.IndexOf(' ') == -1)
        {
            message = "The <" + message + "> element cannot contain a <" + reader.Name + "> element.";
        }
        // The position is wherever the reader is now; during a walk that is the element being
        // read.
        this.messages.Add(GetPosition(reader) + message);
        this.hasErrors = true;
        // Keeps only the first non-null exception.
        if (this.firstException == null)
        {
            this.firstException = exception;
        }
    }

    /// <summary>
    /// Writes a warning with its position to the trace listeners, and keeps it for the message of any error; reading goes on.
    /// </summary>
    private void ReportWarning(DynamicSyntaxLanguage language, XmlTextReader reader, string message)
    {
        // Trace output shows the warning at once even when no error follows. The copy in messages
        // is seen only in the exception that an error causes.
        Trace.WriteLine(GetPosition(reader) + message);
        this.messages.Add(GetPosition(reader) + message);
    }

    private static string GetPosition(XmlTextReader reader)
    {
        return string.Format("Line {0}, position {1}: ", reader.LineNumber, reader.LinePosition);
    }
}
