using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;

/// <summary>
/// Provides a UI Editor for multiline strings.
/// </summary>
internal class TextUITypeEditor : UITypeEditor {
	
	/// <summary>
	/// Edits the value of the specified object using the specified service provider and context.
	/// </summary>
	/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
	/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
	/// <param name="value">The object to edit.</param>
	/// <returns>The new value of the object.</returns>
	public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
		// Only attempt to show a special UI if the object's context instance and the provider exist.
		if ((context != null) && (context.Instance != null) && (provider != null)) {

			// Retrieve the IWindowsFormsEditorService that is responsible for showing drop down controls.
			IWindowsFormsEditorService windowsFormsEditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

			// If the IWindowsFormsEditorService exists, set up our text box and drop it down.
			if (windowsFormsEditorService != null) {
				TextBox textBox = new TextBox();
				textBox.AcceptsReturn = true;
				textBox.AcceptsTab = true;
				textBox.BorderStyle = BorderStyle.None;
				textBox.Multiline = true;
				textBox.ScrollBars = ScrollBars.Both;
				textBox.Size = new Size(400, 300);
				textBox.Text = Convert.ToString(value);

				// Drop down the editor.
				windowsFormsEditorService.DropDownControl(textBox);
				value = textBox.Text;
				textBox.Dispose();
			}
		}
		return value;
	}

	/// <summary>
	/// Determines the editing style used by the UITypeEditor's EditValue method.
	/// </summary>
	/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
	/// <returns>A <see cref="UITypeEditorEditStyle"/> value that indicates the editor style that the EditValue method uses.</returns>
	public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
		// Use a drop down control.
		if ((context != null) && (context.Instance != null)) {
			return UITypeEditorEditStyle.DropDown;
		}
		return base.GetEditStyle (context);
	}

}
