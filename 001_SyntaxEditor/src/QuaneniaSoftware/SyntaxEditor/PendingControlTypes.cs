// Placeholders until the branch that owns these types lands (the triggers come with the languages); each is removed
// when a merge brings the real one.
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>An action a language performs when something is typed (placeholder).</summary>
	public abstract class Trigger {
		/// <summary>Gets whether the trigger acts in read-only text (placeholder).</summary>
		public bool AllowInReadOnlyMode {
			get { return false; }
		}

		/// <summary>Gets the lexical states the trigger acts in (placeholder).</summary>
		public ArrayList ValidLexicalStates {
			get { return new ArrayList(); }
		}
	}

	/// <summary>A trigger that acts when a character is typed (placeholder).</summary>
	public class KeyPressTrigger : Trigger {
		/// <summary>Gets the character (placeholder).</summary>
		public char Character {
			get { return '\0'; }
		}
	}

	/// <summary>A trigger that performs auto-replace when one of its characters is typed (placeholder).</summary>
	public class AutoReplaceTrigger : Trigger {
		/// <summary>Gets the characters (placeholder).</summary>
		public CharClass Characters {
			get { return new CharClass(); }
		}

		/// <summary>Gets whether the editor's own entries are searched too (placeholder).</summary>
		public bool AllowGlobalLookup {
			get { return true; }
		}
	}

	public abstract partial class SyntaxLanguage {
		/// <summary>Gets the triggers of the language (placeholder).</summary>
		public ICollection Triggers {
			get { return new ArrayList(); }
		}
	}
}
