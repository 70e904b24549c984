#region Imports

using System;
using QuaneniaSoftware.SyntaxEditor;

#endregion

#region UnknownTokenData

/// <summary>
/// Provides token lexical parse data for an unknown token within a lexical state.
/// </summary>
internal class UnknownTokenData : LexicalStateTokenData, ITokenLexicalParseData {

	/// <summary>
	/// Initializes a new instance of the <c>UnknownTokenData</c> class.
	/// </summary>
	/// <param name="lexicalState">The lexical state that provides the data.</param>
	internal UnknownTokenData(ILexicalState lexicalState) : base(lexicalState) {
	}

	/// <summary>
	/// Determines whether the specified object is equal to this instance.
	/// </summary>
	/// <param name="obj">The object to compare.</param>
	/// <returns><c>true</c> if the object is equal to this instance; otherwise, <c>false</c>.</returns>
	public override bool Equals(object obj) {
		if ((obj == null) || !(obj is UnknownTokenData))
			return false;
		return base.Equals(obj);
	}

	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>The hash code.</returns>
	public override int GetHashCode() {
		return base.GetHashCode();
	}

	int ITokenLexicalParseData.TokenID {
		get {
			return -1;
		}
	}

	string ITokenLexicalParseData.TokenKey {
		get {
			return Module.DecryptString("", 15);
		}
	}

}

#endregion
