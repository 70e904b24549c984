/*
 * Re-lexes part of a document around a given text range, widened by whole lines before and after,
 * and hands each new token to an ILexicalParseTarget. ParseRange first rebuilds the stack of open
 * scopes and lexical states from the ancestors of the token at the parse start. For each token it
 * then tries, in order, an open scope's end, a child state's scope start, the current state's own
 * token rules, a same-language scope end, and finally the state's default token. It pushes or pops
 * the stack to match. Parsing stops at the end of the text, or once the target declines tokens
 * past the widened end. The method returns the range grown to cover every token the target
 * accepted.
 */
using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor;

internal class LexicalRangeParser
{
    // Methods
    internal TextRange ParseRange(Document document, TextRange range, int linesBefore, int linesAfter, ILexicalParseTarget target)
    {
        int endLineIndex = document.Lines.IndexOf(range.EndOffset);
        int startLineIndex;
        if (document.Lines[endLineIndex].Contains(range.StartOffset))
        {
            startLineIndex = Math.Max(0, endLineIndex - linesBefore);
        }
        else
        {
            startLineIndex = Math.Max(0, document.Lines.IndexOf(range.StartOffset) - linesBefore);
        }
        int parseStartOffset = document.Lines[startLineIndex].StartOffset;
        // One past the end of the line linesAfter below the end line, with the line index capped
        // at the last line and the offset capped at the document length.
        int parseEndOffset = Math.Min(document.Length, document.Lines[Math.Min(document.Lines.Count - 1, endLineIndex + linesAfter)].EndOffset + 1);
        IToken nextTokenToParse = null;
        if (parseStartOffset > 0)
        {
            nextTokenToParse = document.Tokens.GetTokenAtOffset(parseStartOffset);
            // A token that straddles the first line's start is re-lexed from its own start, so no
            // token is split.
            if (nextTokenToParse.StartOffset < parseStartOffset)
            {
                parseStartOffset = nextTokenToParse.StartOffset;
            }
        }
        int startOffset = range.StartOffset;
        int endOffset = range.EndOffset;
        ITextBufferReader reader = new StringBuilderTextBufferReader(document.GetCoreTextBuffer(), 0, parseStartOffset);
        MergableSyntaxLanguage current = (MergableSyntaxLanguage)document.Language;
        MergableSyntaxLanguage previousLanguage = current;
        LexicalParseFlags preFlags = LexicalParseFlags.None;
        // scopes and states are parallel stacks with the innermost entry at index 0, because new
        // entries are always inserted at 0 and removed from 0.
        ArrayList scopes = new ArrayList();
        ArrayList states = new ArrayList();
        MatchType matchType = MatchType.ExactMatch;
        int scopeIndex = 0;
        int stateIndex = 0;
        MergableSyntaxLanguage originalLanguage = current;
        IToken lastToken = null;
        int lastTokenLength = 0;
        ILexicalState lexicalState;
        IToken parentToken;

        // At the document start, or with no existing token, lexing begins outside any scope in the
        // language's default state.
        if ((parseStartOffset <= 0) || (nextTokenToParse == null))
        {
            lexicalState = originalLanguage.DefaultLexicalState;
            parentToken = null;
        }
        else
        {
            // Rebuild the scope and state stacks from the ancestors of the first token
            parentToken = nextTokenToParse.ParentToken;
            // Walks the ancestors innermost first, recording for each its scope (or the child
            // scope of its state transition) and the state it opened, so index 0 ends up as the
            // nearest enclosing scope.
            while (parentToken != null)
            {
                if (parentToken.LexicalScope.LexicalStateTransition == null)
                {
                    scopes.Add(parentToken.LexicalScope);
                }
                else
                {
                    scopes.Add(parentToken.LexicalScope.LexicalStateTransition.ChildLexicalScope);
                }
                if ((parentToken.LexicalScope != null) && (parentToken.LexicalScope.LexicalStateTransition != null))
                {
                    states.Add(parentToken.LexicalScope.LexicalStateTransition.ChildLexicalState);
                }
                else if (parentToken.DeclaringLexicalState.LexicalStateTransitionLexicalState != null)
                {
                    states.Add(parentToken.DeclaringLexicalState.LexicalStateTransitionLexicalState);
                }
                else
                {
                    states.Add(parentToken.DeclaringLexicalState);
                }
                parentToken = parentToken.ParentToken;
            }
            // The walk above consumed parentToken, so it is reset to the direct parent of the
            // first token.
            parentToken = nextTokenToParse.ParentToken;
            if (states.Count > 0)
            {
                lexicalState = (ILexicalState)states[0];
            }
            else
            {
                lexicalState = originalLanguage.DefaultLexicalState;
            }
            // The active language follows the restored state, which differs from the document
            // language when the start lies inside an embedded language.
            current = (MergableSyntaxLanguage)lexicalState.Language;
        }
        // The target is given the start offset after any backing up to a token start.
        target.OnPreParse(parseStartOffset);

        while (!reader.IsAtEnd)
        {
            int tokenStartOffset = reader.Offset;
            ITokenLexicalParseData parseData = null;
            LexicalParseFlags flags = LexicalParseFlags.None;
            ILexicalScope scope;

            // Check whether an open scope ends here
            for (stateIndex = 0; stateIndex < states.Count; stateIndex++)
            {
                scope = (ILexicalScope)scopes[stateIndex];
                if ((scope.LexicalState == null) || (scope.LexicalState.Language != current))
                {
                    matchType = scope.IsScopeEnd(reader, ref parseData);
                    if (matchType != MatchType.NoMatch)
                    {
                        flags = LexicalParseFlags.ScopeEnd;
                        break;
                    }
                }
                if ((parseData != null) || !scope.AncestorEndScopeCheckEnabled)
                {
                    break;
                }
            }

            // Check whether a child state starts here
            if (parseData == null)
            {
                // stateIndex and scopeIndex keep the matching child state and scope; the flag
                // refinement and the stack push below read them.
                for (stateIndex = 0; stateIndex < lexicalState.ChildLexicalStates.Count; stateIndex++)
                {
                    ILexicalState childState = lexicalState.ChildLexicalStates[stateIndex];
                    for (scopeIndex = 0; scopeIndex < childState.LexicalScopes.Count; scopeIndex++)
                    {
                        matchType = childState.LexicalScopes[scopeIndex].IsScopeStart(reader, ref parseData);
                        if (matchType != MatchType.NoMatch)
                        {
                            flags = LexicalParseFlags.ScopeStart;
                            break;
                        }
                    }
                    if (parseData != null)
                    {
                        break;
                    }
                }
            }

            if (parseData == null)
            {
                matchType = ((MergableSyntaxLanguage)lexicalState.Language).MergableLexicalParser.GetNextTokenLexicalParseData(reader, lexicalState, ref parseData);
            }

            if (parseData == null)
            {
                // Scope ends of the current language are tried only after its own token rules
                // fail, so in-language tokens take precedence. The loop stops at the first scope
                // whose state is in another language.
                for (stateIndex = 0; stateIndex < states.Count; stateIndex++)
                {
                    scope = (ILexicalScope)scopes[stateIndex];
                    if ((scope.LexicalState == null) || (scope.LexicalState.Language != current))
                    {
                        break;
                    }
                    matchType = scope.IsScopeEnd(reader, ref parseData);
                    if (matchType != MatchType.NoMatch)
                    {
                        flags = LexicalParseFlags.ScopeEnd;
                    }
                    if ((parseData != null) || !scope.AncestorEndScopeCheckEnabled)
                    {
                        break;
                    }
                }
            }

            if (parseData == null)
            {
                // After this fallback, parseData is never null below.
                parseData = ((MergableSyntaxLanguage)lexicalState.Language).MergableLexicalParser.GetLexicalStateDefaultTokenLexicalParseData(reader, lexicalState);
            }

            // Refines the structural flag: a scope start whose child state has a transition state
            // becomes a direct transition, and a scope end becomes a transition end or a
            // transition start depending on its scope's parent and transition.
            switch (flags)
            {
                case LexicalParseFlags.ScopeStart:
                    if (lexicalState.ChildLexicalStates[stateIndex].LexicalStateTransitionLexicalState != null)
                    {
                        flags = LexicalParseFlags.DirectStateTransition;
                    }
                    break;
                case LexicalParseFlags.ScopeEnd:
                    if (parseData.LexicalScope != null)
                    {
                        if (parseData.LexicalScope.Parent is LexicalScopeLexicalStateTransition)
                        {
                            flags = LexicalParseFlags.ScopeStateTransitionEnd;
                        }
                        else if (parseData.LexicalScope.LexicalStateTransition != null)
                        {
                            flags = LexicalParseFlags.ScopeStateTransitionStart;
                        }
                    }
                    break;
            }

            // preFlags still holds the previous token's flags here, so a token directly after a
            // transition that changed the language is marked as the start of that language.
            if (((preFlags & LexicalParseFlags.DirectStateTransition) == LexicalParseFlags.DirectStateTransition) ||
                ((preFlags & LexicalParseFlags.ScopeStateTransitionStart) == LexicalParseFlags.ScopeStateTransitionStart))
            {
                if (current != previousLanguage)
                {
                    flags |= LexicalParseFlags.LanguageStart;
                }
            }

            // Only the structural flags are kept; they drive the stack update below and the check
            // above on the next token.
            preFlags = flags & (LexicalParseFlags.ScopeStart | LexicalParseFlags.ScopeEnd | LexicalParseFlags.DirectStateTransition |
                LexicalParseFlags.ScopeStateTransitionStart | LexicalParseFlags.ScopeStateTransitionEnd);

            // Mark the end of an embedded language on the previous token
            if (((preFlags == LexicalParseFlags.ScopeEnd) || (preFlags == LexicalParseFlags.ScopeStateTransitionEnd)) && (lastToken != null))
            {
                bool languageEnds;
                if (stateIndex == states.Count - 1)
                {
                    languageEnds = originalLanguage != current;
                }
                else
                {
                    languageEnds = ((ILexicalState)states[stateIndex + 1]).Language != current;
                }
                if (languageEnds)
                {
                    if ((flags & LexicalParseFlags.LanguageStart) == LexicalParseFlags.LanguageStart)
                    {
                        flags &= ~LexicalParseFlags.LanguageStart;
                    }
                    else
                    {
                        lastToken.SetFlag(LexicalParseFlags.LanguageEnd, true);
                        target.OnTokenParsed(lastToken, lastTokenLength);
                    }
                }
            }

            // The token length is how far the reader moved while matching it.
            lastTokenLength = reader.Offset - tokenStartOffset;
            LexicalParseFlags matchFlags = LexicalParseFlags.None;
            if (matchType == MatchType.LooseMatch)
            {
                matchFlags = LexicalParseFlags.LooseMatch;
            }
            lastToken = current.CreateToken(tokenStartOffset, lastTokenLength, flags | matchFlags, parentToken, parseData);
            // Tokens the target accepts widen the returned range to their start and to the reader
            // position.
            if (target.OnTokenParsed(lastToken, reader.Offset - tokenStartOffset))
            {
                if (lastToken.StartOffset < startOffset)
                {
                    startOffset = lastToken.StartOffset;
                }
                if (reader.Offset > endOffset)
                {
                    endOffset = reader.Offset;
                }
            }
            else if (reader.Offset >= parseEndOffset)
            {
                IToken ancestorToken = lastToken.ParentToken;
                // A declined token past the parse end stops parsing only at top level or when its
                // enclosing scope began before the range start; otherwise that scope may have
                // changed and lexing continues.
                if ((ancestorToken == null) || (ancestorToken.StartOffset < startOffset))
                {
                    break;
                }
            }

            switch (preFlags)
            {
                case LexicalParseFlags.ScopeStart:
                case LexicalParseFlags.DirectStateTransition:
                    // The scope start token becomes the parent of the following tokens, and the
                    // matched child state and scope are pushed. A direct transition then swaps in
                    // the transition's state while keeping the scope.
                    parentToken = lastToken;
                    lexicalState = lexicalState.ChildLexicalStates[stateIndex];
                    scopes.Insert(0, lexicalState.LexicalScopes[scopeIndex]);
                    states.Insert(0, lexicalState);
                    if (preFlags == LexicalParseFlags.DirectStateTransition)
                    {
                        lexicalState = lexicalState.LexicalStateTransitionLexicalState;
                        states[0] = lexicalState;
                    }
                    previousLanguage = current;
                    current = (MergableSyntaxLanguage)lexicalState.Language;
                    break;
                case LexicalParseFlags.ScopeEnd:
                case LexicalParseFlags.ScopeStateTransitionStart:
                case LexicalParseFlags.ScopeStateTransitionEnd:
                    // Closes stateIndex + 1 levels; e.g. stateIndex 2 climbs parentToken two
                    // levels and pops three stack entries.
                    for (int counter = 0; counter < stateIndex; counter++)
                    {
                        parentToken = parentToken.ParentToken;
                    }
                    scopes.RemoveRange(0, stateIndex + 1);
                    states.RemoveRange(0, stateIndex + 1);
                    if (preFlags == LexicalParseFlags.ScopeStateTransitionStart)
                    {
                        // A transition start replaces the closed scope with the transition's child
                        // scope and state under the same parent token.
                        lexicalState = lastToken.LexicalScope.LexicalStateTransition.ChildLexicalState;
                        scopes.Insert(0, lastToken.LexicalScope.LexicalStateTransition.ChildLexicalScope);
                        states.Insert(0, lexicalState);
                    }
                    else
                    {
                        parentToken = parentToken.ParentToken;
                        if (preFlags == LexicalParseFlags.ScopeStateTransitionEnd)
                        {
                            // On a transition end the reader rewinds to the ending token's start,
                            // so that text is lexed again in the restored outer state.
                            while (reader.Offset > lastToken.StartOffset)
                            {
                                reader.ReadReverse();
                            }
                        }
                        // An empty stack means lexing is back at the top level in the default
                        // state.
                        if (states.Count > 0)
                        {
                            lexicalState = (ILexicalState)states[0];
                        }
                        else
                        {
                            lexicalState = originalLanguage.DefaultLexicalState;
                        }
                    }
                    previousLanguage = current;
                    current = (MergableSyntaxLanguage)lexicalState.Language;
                    break;
            }
        }

        // The document end token is produced only when the text was exhausted, not when parsing
        // stopped early.
        if (reader.IsAtEnd)
        {
            lastToken = current.CreateDocumentEndToken(reader.Offset, lexicalState);
            target.OnTokenParsed(lastToken, 0);
        }
        target.OnPostParse();
        return new TextRange(startOffset, endOffset);
    }
}
