using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// An item within the <see cref="IntelliPromptMemberListBox"/> control.
	/// </summary>
	[Serializable()]
	public class IntelliPromptMemberListItem {
		
		// Private internal fields
		private string	 autoCompletePostText;
		/// <summary>
		/// When not null, this replaces Text for prefix matching. The shorter constructors set it
		/// to the item's text.
		/// </summary>
		private string	 autoCompletePreText;
		private string	 description;
		/// <summary>
		/// -1 means no image; OnRender then draws no icon.
		/// </summary>
		private int		 imageIndex = -1;
		private object	 tag;
		private string   text;
		private bool	 visible = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">
		/// A <see cref="String"/> containing the text of the item.
		/// </param>
		/// <param name="imageIndex">
		/// The index of an image within the ImageList control to display.
		/// </param>
		public IntelliPromptMemberListItem(string text, int imageIndex) : this(text, imageIndex, null, text, null, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">
		/// A <see cref="String"/> containing the text of the item.
		/// </param>
		/// <param name="imageIndex">
		/// The index of an image within the ImageList control to display.
		/// </param>
		/// <param name="tag">
		/// An <see cref="Object"/> containing data about the item.
		/// </param>
		public IntelliPromptMemberListItem(string text, int imageIndex, object tag) : this(text, imageIndex, null, text, null, tag) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">
		/// A <see cref="String"/> containing the text of the item.
		/// </param>
		/// <param name="imageIndex">
		/// The index of an image within the ImageList control to display.
		/// </param>
		/// <param name="description">
		/// A <see cref="String"/> containing a verbose description of the item.
		/// </param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description) : this(text, imageIndex, description, text, null, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">
		/// A <see cref="String"/> containing the text of the item.
		/// </param>
		/// <param name="imageIndex">
		/// The index of an image within the ImageList control to display.
		/// </param>
		/// <param name="description">
		/// A <see cref="String"/> containing a verbose description of the item.
		/// </param>
		/// <param name="autoCompletePreText">
		/// A <see cref="String"/> containing the text that is inserted into the document before the caret when auto-complete is executed.
		/// </param>
		/// <param name="autoCompletePostText">
		/// A <see cref="String"/> containing the text that is inserted after the caret when auto-complete is executed.
		/// </param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText) : this(text, imageIndex, description, autoCompletePreText, autoCompletePostText, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">
		/// A <see cref="String"/> containing the text of the item.
		/// </param>
		/// <param name="imageIndex">
		/// The index of an image within the ImageList control to display.
		/// </param>
		/// <param name="description">
		/// A <see cref="String"/> containing a verbose description of the item.
		/// </param>
		/// <param name="autoCompletePreText">
		/// A <see cref="String"/> containing the text that is inserted into the document before the caret when auto-complete is executed.
		/// </param>
		/// <param name="autoCompletePostText">
		/// A <see cref="String"/> containing the text that is inserted after the caret when auto-complete is executed.
		/// </param>
		/// <param name="tag">
		/// An <see cref="Object"/> containing data about the item.
		/// </param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText, object tag) {
			// Save initial fields
			this.text					= text;
			// Values are stored as given. The image index is not checked against any ImageList.
			this.imageIndex				= imageIndex;
			this.description			= description;
			this.autoCompletePostText	= autoCompletePostText;
			this.autoCompletePreText	= autoCompletePreText;
			this.tag					= tag;
		}

		/// <summary>
		/// Gets or sets whether the item is visible in the list or has been filtered out.
		/// </summary>
		/// <value>
		///		<c>true</c> if the item is visible in the list;
		///		otherwise, <c>false</c>.
		///		The default value is <c>true</c>.
		///	</value>
		[
		Category("Appearance"),
		DefaultValue(true),
		Description("Whether the item is visible in the list or has been filtered out.")
		]
		internal bool Visible {
			get { return this.visible; }
			set { this.visible = value; }
		}

		/// <summary>
		/// Gets or sets the text that is inserted into the document before the caret when auto-complete is executed.
		/// </summary>
		/// <value>
		///		The text that is inserted into the document before the caret when auto-complete is executed.
		///		The default value is <c>null</c>.
		///		</value>
		[
		Category("Behavior"),
		DefaultValue(null),
		Description("The text that is inserted into the document before the caret when auto-complete is executed.")
		]
		public string AutoCompletePreText {
			get { return this.autoCompletePreText; }
			// A new value takes effect on the next pre-text match; the list is not redrawn or
			// reordered.
			set { this.autoCompletePreText = value; }
		}

		/// <summary>
		/// Gets or sets the text that is inserted into the document after the caret when auto-complete is executed.
		/// </summary>
		/// <value>
		///		The text that is inserted into the document after the caret when auto-complete is executed.
		///		The default value is <c>null</c>.
		///		</value>
		[
		Category("Behavior"),
		DefaultValue(null),
		Description("The text that is inserted into the document after the caret when auto-complete is executed.")
		]
		public string AutoCompletePostText {
			get { return this.autoCompletePostText; }
			set { this.autoCompletePostText = value; }
		}

		/// <summary>
		/// Gets or sets a verbose description of the item.
		/// </summary>
		/// <value>
		///		A verbose description of the item.
		///		The default value is <c>null</c>.
		/// </value>
		[
		Category("Behavior"),
		DefaultValue(null),
		Description("A verbose description of the item.")
		]
		public string Description {
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>
		/// Gets the width (in pixels) that the item's text desires.
		/// </summary>
		/// <param name="g">A <see cref="Graphics"/> object that belongs to the <see cref="Control.Parent"/> control.</param>
		/// <param name="listBox">
		/// The <see cref="IntelliPromptMemberListBox"/> to which this <see cref="IntelliPromptMemberListItem"/> belongs.
		/// </param>
		/// <returns>The width (in pixels) that the item's text desires.</returns>
		protected internal virtual int GetDesiredWidth(Graphics g, IntelliPromptMemberListBox listBox) {
			// Measures the text only; IdealWidth adds the icon cell and padding. The fractional
			// width is truncated, so callers rely on that padding.
			return (int)g.MeasureString(this.text, listBox.Font).Width;
		}

		/// <summary>
		/// Gets or sets the index of an image within the <see cref="IntelliPromptMemberListBox.ImageList"/> control to be displayed in the member list.
		/// </summary>
		/// <value>
		/// The index of an image within the ImageList control to display.
		/// The default value is -1.
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(-1),
		Description("The index of an image within the ImageList to be displayed in the member list.")
		]
		public int ImageIndex {
			// Indexes into the owning list box's ImageList at draw time, so a change shows on the
			// next repaint.
			get { return this.imageIndex; }
			set { this.imageIndex = value; }
		}
		
		/// <summary>
		/// Called when the object should render itself.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="listBox"></param>
		protected internal virtual void OnRender(DrawItemEventArgs e, IntelliPromptMemberListBox listBox) {
			// Get the Graphics object
			Graphics g = e.Graphics;

			// Draw the image
			if ((listBox.ImageList != null) && (this.imageIndex != -1)) listBox.ImageList.Draw(g, e.Bounds.Left + 1, e.Bounds.Top, this.imageIndex);

			// Create a StringFormat object
			StringFormat stringFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
			// Text starts Height+5 px in when images are shown, for example 21 px with 16-px rows,
			// and 1 px otherwise. HighlightText is used only for a real selection, because a
			// virtual one keeps the window background.
			bool isSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

			// Draw the text
			if (isSelected && !listBox.IsSelectionVirtual) DrawingHelper.DrawString(g, this.text, listBox.Font, SystemColors.HighlightText, new Rectangle(e.Bounds.Left + (listBox.ImageList != null ? e.Bounds.Height + 5 : 1), e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), stringFormat);
			else DrawingHelper.DrawString(g, this.text, listBox.Font, SystemColors.WindowText, new Rectangle(e.Bounds.Left + (listBox.ImageList != null ? e.Bounds.Height + 5 : 1), e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), stringFormat);

			// Recycle the StringFormat object
			stringFormat.Dispose();
		}

		/// <summary>
		/// Gets or sets an object that contains data about the item.
		/// </summary>
		/// <value>An <see cref="Object"/> associated with this instance. The default value is <c>null</c>.</value>
		[
		Category("Data"),
		TypeConverter(typeof(StringConverter)),
		DefaultValue(null),
		Description("The object that contains data about the item.")
		]
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets or sets the text displayed in the list box.
		/// </summary>
		/// <value>
		///		The text displayed in the member list.
		///		The default value is <c>null</c>.
		///		</value>
		[
		Category("Appearance"),
		DefaultValue(null),
		Description("The text displayed in the member list.")
		]
		public string Text {
			get { return this.text; }
			// Changing the text does not repaint or re-sort the list. The matching loops assume
			// matches stay grouped.
			set { this.text = value; }
		}
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object. </returns>
		public override string ToString() {
			// The ListBox takes an item's display text from ToString, so FindString in
			// SelectMatchingItem matches against Text.
			return this.text;
		}
	}
}
