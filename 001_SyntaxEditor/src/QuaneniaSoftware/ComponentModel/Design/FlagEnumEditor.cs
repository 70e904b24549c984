using System.Drawing.Design;

namespace QuaneniaSoftware.ComponentModel.Design {
	/// <summary>
	/// The designer editor of a flags enumeration; the property grid edits the value as its comma-separated names.
	/// </summary>
	public class FlagEnumEditor : UITypeEditor {}
}
