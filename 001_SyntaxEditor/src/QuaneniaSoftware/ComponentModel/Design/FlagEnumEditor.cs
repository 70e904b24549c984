#region Imports

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace QuaneniaSoftware.ComponentModel.Design {

	/// <summary>
	/// Edits the value of a flags enumeration in a property grid, through a drop-down list with a check box for each flag.
	/// </summary>
	public class FlagEnumEditor : UITypeEditor {

		/// <summary>
		/// Returns the edit style: a drop-down.
		/// </summary>
		/// <param name="context">The context of the edited property.</param>
		/// <returns><see cref="UITypeEditorEditStyle.DropDown"/>.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Shows the flags of the value's enumeration, checked where the value has them, and returns the checked flags combined.
		/// </summary>
		/// <param name="context">The context of the edited property.</param>
		/// <param name="provider">The service provider that gives the editor service.</param>
		/// <param name="value">The value to edit.</param>
		/// <returns>The new value; the old one when there is no editor service.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if ((service == null) || (value == null))
				return value;

			Type type = value.GetType();
			long current = Convert.ToInt64(value);
			CheckedListBox list = new CheckedListBox();
			list.CheckOnClick = true;
			list.BorderStyle = BorderStyle.None;
			foreach (object flag in Enum.GetValues(type)) {
				long bits = Convert.ToInt64(flag);
				if (bits != 0)
					list.Items.Add(flag, ((current & bits) == bits));
			}
			service.DropDownControl(list);

			long result = 0;
			foreach (object flag in list.CheckedItems)
				result |= Convert.ToInt64(flag);
			list.Dispose();
			return Enum.ToObject(type, result);
		}

	}

}
