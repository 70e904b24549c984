using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Describes an AST node class, or with no name, the members shared by all of them.
	/// </summary>
	internal class AstNodeDefinition {

		/// <summary>
		/// Initializes a new instance of the <see cref="AstNodeDefinition"/> class.
		/// </summary>
		/// <param name="name">The class name; <c>null</c> for the base members.</param>
		public AstNodeDefinition(string name) {
			Name = name;
		}

		/// <summary>
		/// Gets the class name.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets or sets whether the class is abstract.
		/// </summary>
		public bool IsAbstract { get; set; }

		/// <summary>
		/// Gets or sets the base class.
		/// </summary>
		public string BaseClass { get; set; }

		/// <summary>
		/// Gets or sets the generic type arguments.
		/// </summary>
		public string GenericTypeArguments { get; set; }

		/// <summary>
		/// Gets or sets the name of the file of the class code; <c>null</c> if the class has no file of its own.
		/// </summary>
		public string CustomCodeFilename { get; set; }

		/// <summary>
		/// Gets or sets the comma-separated list of implemented interfaces.
		/// </summary>
		public string Interfaces { get; set; }

		/// <summary>
		/// Gets the properties, as <see cref="AstPropertyDefinition"/> objects.
		/// </summary>
		public ArrayList Properties { get; } = new ArrayList();

		/// <summary>
		/// Gets or sets the remarks documentation.
		/// </summary>
		public string Remarks { get; set; }

		/// <summary>
		/// Gets or sets the example documentation.
		/// </summary>
		public string Example { get; set; }

		/// <summary>
		/// Gets or sets the summary documentation.
		/// </summary>
		public string Documentation { get; set; }

		/// <summary>
		/// Gets the code written before the class body; no grammar element sets it.
		/// </summary>
		public string HeaderCode { get; }

		/// <summary>
		/// Gets the code written inside the class body; no grammar element sets it.
		/// </summary>
		public string BodyCode { get; }

		/// <summary>
		/// Gets the code written after the class body; no grammar element sets it.
		/// </summary>
		public string FooterCode { get; }

		/// <summary>
		/// Describes a property of an AST node class.
		/// </summary>
		internal class AstPropertyDefinition {

			/// <summary>
			/// Initializes a new instance of the <see cref="AstPropertyDefinition"/> class.
			/// </summary>
			/// <param name="name">The property name.</param>
			public AstPropertyDefinition(string name) {
				Name = name;
			}

			/// <summary>
			/// Gets the property name.
			/// </summary>
			public string Name { get; }

			/// <summary>
			/// Gets or sets the kind of member.
			/// </summary>
			public AstPropertyKind Category { get; set; }

			/// <summary>
			/// Gets or sets the type name.
			/// </summary>
			public string Type { get; set; }

			/// <summary>
			/// Gets or sets the default value.
			/// </summary>
			public string DefaultValue { get; set; }
		}

		/// <summary>
		/// Specifies the kind of member that an <see cref="AstPropertyDefinition"/> generates.
		/// </summary>
		internal enum AstPropertyKind {

			/// <summary>
			/// A read-write property.
			/// </summary>
			Property,

			/// <summary>
			/// A read-only property.
			/// </summary>
			ReadOnlyProperty,

			/// <summary>
			/// A field.
			/// </summary>
			Field

		}
	}
}
