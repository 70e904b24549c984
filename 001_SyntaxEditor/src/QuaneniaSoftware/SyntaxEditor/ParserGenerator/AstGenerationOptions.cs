using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Holds the options and the node definitions for generating AST node classes.
	/// </summary>
	internal class AstGenerationOptions : IEnumerable {

		private ArrayList nodeDefinitions = new ArrayList();

		/// <summary>
		/// Gets or sets whether AST code is generated.
		/// </summary>
		public bool Generate { get; set; }

		/// <summary>
		/// Gets or sets the namespace of the AST node classes.
		/// </summary>
		public string AstNamespace { get; set; }

		/// <summary>
		/// Gets or sets whether a visitor is generated.
		/// </summary>
		public bool EnableVisitor { get; set; }

		/// <summary>
		/// Gets or sets the name of the AST node type enumeration; <c>null</c> if none is generated.
		/// </summary>
		public string AstNodeTypeEnumTypeName { get; set; }

		/// <summary>
		/// Adds a node definition.
		/// </summary>
		/// <param name="nodeDefinition">The <see cref="AstNodeDefinition"/> to add.</param>
		public void Add(AstNodeDefinition nodeDefinition) {
			nodeDefinitions.Add(nodeDefinition);
		}

		/// <summary>
		/// Returns the node definition with the specified name.
		/// </summary>
		/// <param name="name">The name to find; <c>null</c> finds the base member definition, which has no ID.</param>
		/// <returns>The node definition; <c>null</c> if not found.</returns>
		public AstNodeDefinition GetNodeDefinition(string name) {
			foreach (AstNodeDefinition nodeDefinition in nodeDefinitions) {
				if (nodeDefinition.Name == name)
					return nodeDefinition;
			}
			return null;
		}

		/// <summary>
		/// Returns an enumerator over the node definitions.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> of <see cref="AstNodeDefinition"/> objects.</returns>
		public IEnumerator GetEnumerator() {
			return nodeDefinitions.GetEnumerator();
		}
	}
}
