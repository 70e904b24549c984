#region Imports

using System;
using System.ComponentModel;
using System.Globalization;

#endregion

namespace QuaneniaSoftware.ComponentModel {
	/// <summary>
	/// Provides an expandable object converter that also shows a <c>null</c> value.
	/// </summary>
	public class ExpandableNullableObjectConverter : ExpandableObjectConverter {

		/// <summary>
		/// Converts the value to the specified type; a <c>null</c> value becomes "(none)".
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if ((value == null) && (destinationType == typeof(string)))
				return "(none)";
			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
