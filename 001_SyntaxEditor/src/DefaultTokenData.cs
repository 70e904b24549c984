#region Imports

using System;
using QuaneniaSoftware.SyntaxEditor;

#endregion

#region DefaultTokenData

/// <summary>
/// Provides token lexical parse data for the default token within a lexical state.
/// </summary>
internal class DefaultTokenData : LexicalStateTokenData, ITokenLexicalParseData {

	/// <summary>
	/// Initializes a new instance of the <c>DefaultTokenData</c> class.
	/// </summary>
	/// <param name="lexicalState">The lexical state that provides the data.</param>
	internal DefaultTokenData(ILexicalState lexicalState) : base(lexicalState) {
	}

	/// <summary>
	/// Determines whether the specified object is equal to this instance.
	/// </summary>
	/// <param name="obj">The object to compare.</param>
	/// <returns><c>true</c> if the object is equal to this instance; otherwise, <c>false</c>.</returns>
	public override bool Equals(object obj) {
		if ((obj == null) || !(obj is DefaultTokenData))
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
			return 0;
		}
	}

	string ITokenLexicalParseData.TokenKey {
		get {
			return Module.DecryptString("", 2);
		}
	}

}

#endregion
