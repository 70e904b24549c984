using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// A list box listing members that can be displayed for IntelliPrompt purposes.
	/// </summary>
	[ToolboxItem(false)]
	public class IntelliPromptMemberListBox : ListBox {

		// Window messages
		private const int WM_PRINT		= 0x0317;
		private const int WM_VSCROLL	= 0x0115;

		// Private internal fields
		private ImageList	 imageList			= null;
		private bool		 isSelectionVirtual	= false;
		private EventHandler isSelectionVirtualChanged;
		private EventHandler scroll;
		private bool		 caseSensitiveMatch	= true;

		/// <summary>
		/// Occurs when the <see cref="IsSelectionVirtual"/> property changes.
		/// </summary>
		public event EventHandler IsSelectionVirtualChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.isSelectionVirtualChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.isSelectionVirtualChanged -= value;
			}
		}

		/// <summary>
		/// Occurs when the scroll occurs.
		/// </summary>
		public event EventHandler Scroll {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				this.scroll += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				this.scroll -= value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListBox"/> class.
		/// </summary>
		public IntelliPromptMemberListBox() : base() {
			// Setup the draw mode
			this.DrawMode = DrawMode.OwnerDrawFixed;

			// Hook fonts
			this.Font = SystemInformation.MenuFont;

			// Update for font change
			this.UpdateForFontChange();
		}

		/// <summary>
		/// Widest item text plus a square icon cell, ItemHeight, plus 8 px padding. A 120-px text
		/// with 16-px rows gives 144. A Graphics object is created on every read.
		/// </summary>
		internal int IdealWidth {
			get {
				int width = 0;

				// Cache the Graphics object
				Graphics g = base.CreateGraphics();

				// Iterate through the items
				foreach (IntelliPromptMemberListItem item in this.Items) width = Math.Max(width, item.GetDesiredWidth(g, this));
				(g).Dispose();

				// Add space for the image (if specified) and padding
				width += (this.ItemHeight + 8);

				// Return width
				return width;
			}
		}

		/// <summary>
		/// Clamped so the top index never passes the last item.
		/// </summary>
		internal void ScrollDown() {
			// Scroll down three items
			this.ScrollToItem(Math.Min(base.Items.Count - 1, base.TopIndex + 3));
		}

		internal void ScrollUp() {
			// Scroll up three items
			this.ScrollToItem(Math.Max(0, base.TopIndex - 3));
		}

		/// <summary>
		/// Picks the item that best fits the typed prefix. With matchPreText, each item's
		/// AutoCompletePreText is scanned, falling back to Text when it is null; otherwise the
		/// ListBox's own FindString is used. A real match is selected and centred in view. If none
		/// is found, the nearest match for a shorter prefix is selected only virtually. The early
		/// breaks assume items are ordered so that case-insensitive matches sit together. The
		/// prefix must not be null.
		/// </summary>
		internal void SelectMatchingItem(bool matchPreText, int itemsVisible, string prefix) {
			int originalSelectionIndex = this.SelectedIndex;
			bool originalWasVirtualSelection = this.IsSelectionVirtual;

			ObjectCollection list = base.Items;

			if (matchPreText) {
				int matchIndex = -1;
				int length = prefix.Length;
				if (length > 0) {
					for (int i = 0; i < list.Count; i++) {
						// Use the auto-complete pre-text if there is any, otherwise the text
						IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)list[i];
						string text = (item.AutoCompletePreText != null ? item.AutoCompletePreText : item.Text);

						// Compares at most prefix-length characters, so a text shorter than the
						// prefix never counts as equal.
						if (string.Compare(prefix, 0, text, 0, length, true) == 0) {
							// Remember the first case-insensitive match
							if (matchIndex == -1) matchIndex = i;

							// Without case-sensitive matching, the first case-insensitive hit is
							// final.
							if (!this.caseSensitiveMatch) break;

							// Prefer a case-sensitive match
							if (string.Compare(prefix, 0, text, 0, length, false) == 0) {
								matchIndex = i;
								break;
							}
						}
						else if (matchIndex != -1) {
							// The matching items have been passed
							break;
						}
					}
				}

				if (matchIndex != -1) {
					// Scroll the match into view and select it
					int count = Math.Min(base.Items.Count, itemsVisible);
					// Puts the match about mid-view: match 20 with 8 rows visible gives top index
					// 16, clamped at 0 near the start.
					this.ScrollToItem(Math.Max(0, matchIndex - count / 2));
					this.SelectedIndex = matchIndex;
					// Repaints only when the index or the virtual flag actually changed, which
					// avoids flicker while typing.
					if ((matchIndex != originalSelectionIndex) || (originalWasVirtualSelection != this.isSelectionVirtual)) this.Invalidate();
					return;
				}

				// Try again with a more simple prefix and select virtually
				while (prefix.Length > 0) {
					prefix = prefix.Substring(0, prefix.Length - 1);
					length = prefix.Length;
					for (int i = 0; i < list.Count; i++) {
						IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)list[i];
						string text = (item.AutoCompletePreText != null ? item.AutoCompletePreText : item.Text);
						if (string.Compare(prefix, 0, text, 0, length, true) == 0) {
							// This is a virtual selection: the item is outlined but not really
							// selected, and the view is not scrolled.
							this.VirtualSelectedIndex = i;
							if ((i != originalSelectionIndex) || (!originalWasVirtualSelection)) this.Invalidate();
							return;
						}
					}
				}
			}
			else {
				int length = prefix.Length;
				if (length > 0) {
					// Find the best matched based on the prefix argument
					int matchIndex = this.FindString(prefix);

					if (matchIndex != -1) {
						if (this.caseSensitiveMatch) {
							// Look for a case-sensitive match among the case-insensitive matches
							for (int i = matchIndex; i < list.Count; i++) {
								string text = ((IntelliPromptMemberListItem)list[i]).Text;
								if (string.Compare(prefix, 0, text, 0, length, true) != 0) break;
								if (string.Compare(prefix, 0, text, 0, length, false) == 0) {
									matchIndex = i;
									break;
								}
							}
						}

						// Scroll the match into view and select it
						int count = Math.Min(base.Items.Count, itemsVisible);
						this.ScrollToItem(Math.Max(0, matchIndex - count / 2));
						this.SelectedIndex = matchIndex;
						if ((matchIndex != originalSelectionIndex) || (originalWasVirtualSelection != this.isSelectionVirtual)) this.Invalidate();
						return;
					}
				}

				// Try again with a more simple prefix and select virtually
				while (prefix.Length > 0) {
					prefix = prefix.Substring(0, prefix.Length - 1);
					int matchIndex = this.FindString(prefix);
					if (matchIndex != -1) {
						this.VirtualSelectedIndex = matchIndex;
						if ((matchIndex != originalSelectionIndex) || (!originalWasVirtualSelection)) this.Invalidate();
						return;
					}
				}
			}

			// Default to the first item
			this.VirtualSelectedIndex = 0;
			if ((originalSelectionIndex != 0) || (!originalWasVirtualSelection)) this.Invalidate();
		}

		/// <summary>
		/// Skips the assignment when the top index is already right, to avoid a needless scroll.
		/// </summary>
		private void ScrollToItem(int topItem) {
			// Scroll to the top item
			if (base.TopIndex != topItem) base.TopIndex = topItem;
		}

		private void UpdateForFontChange() {
			// Adjust the item height
			this.ItemHeight = Math.Max((this.imageList != null ? this.imageList.ImageSize.Height : 0), base.FontHeight + 2);
		}

		/// <summary>
		/// Gets or sets the index of the selected item; setting it makes the selection virtual.
		/// </summary>
		/// <value>The zero-based index of the selected item.</value>
		internal int VirtualSelectedIndex {
			get {
				return base.SelectedIndex;
			}
			// The flag is set before the base assignment so that redraws triggered by it already
			// see a virtual selection. The event fires only on the change from real to virtual.
			set {
				bool oldValue = this.isSelectionVirtual;
				this.isSelectionVirtual = true;
				base.SelectedIndex = value;
				if (!oldValue) this.OnIsSelectionVirtualChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to match items using case sensitive comparisons.
		/// </summary>
		/// <value>
		///		<c>true</c> to match items using case sensitive comparisons; otherwise, <c>false</c>.
		///		The default value is <c>true</c>.
		/// </value>
		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Whether to match items using case sensitive comparisons.")
		]
		public bool CaseSensitiveMatch {
			get { return this.caseSensitiveMatch; }
			set { this.caseSensitiveMatch = value; }
		}

		/// <summary>
		/// The ImageList control used by the control.
		/// </summary>
		/// <value>A <see cref="ImageList"/> that associates images with strings.</value>
		[
		Category("Behavior"),
		DefaultValue(null),
		Description("The ImageList control used by the control.")
		]
		public ImageList ImageList {
			get { return this.imageList; }
			set {
				this.imageList = value;
				this.UpdateForFontChange();
			}
		}

		/// <summary>
		/// Gets a value indicating if the selection is virtual.
		/// </summary>
		/// <value>
		///		<c>true</c> if the selection is virtual; otherwise, <c>false</c>.
		///		The default value is <c>false</c>.
		///		</value>
		public bool IsSelectionVirtual {
			get { return this.isSelectionVirtual; }
		}

		/// <summary>
		/// Returns the number of items that fit in the visible portion of the list box.
		/// </summary>
		/// <value>The number of items that fit in the visible portion of the list box.</value>
		public int ItemsVisible {
			get {
				// Integer division counts only whole rows: a 100-px client with 16-px rows gives
				// 6.
				return (this.ClientSize.Height / this.ItemHeight);
			}
		}
		
		/// <summary>
		/// Raises the Click event. 
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data. </param>
		protected override void OnClick(EventArgs e) {
			// Update the selection just in case a virtual one
			if (this.isSelectionVirtual) {
				// Reassigning the same index through the override turns a virtual selection into a
				// real one before Click handlers run.
				this.SelectedIndex = this.SelectedIndex;
				this.Invalidate();
			}

			base.OnClick(e);
		}

		/// <summary>
		/// Raises the <see cref="ListBox.DrawItem"/> event. 
		/// </summary>
		/// <param name="e">An <see cref="DrawItemEventArgs"/> that contains the event data. </param>
		protected override void OnDrawItem(DrawItemEventArgs e) {
			Graphics g = e.Graphics;

			// Get the IntelliPromptMemberListItem for this item index
			if (e.Index == -1) {
				g.FillRectangle(SystemBrushes.Window, e.Bounds);
			}
			else {
				IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)base.Items[e.Index];

				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
					// See if the selection is virtual (not really selected in the list)
					if (this.isSelectionVirtual) {
						// A virtual selection keeps the normal background; only the dotted outline
						// below marks it.
						g.FillRectangle(SystemBrushes.Window, e.Bounds);
					}
					else {
						if (this.ImageList != null) {
							// The icon cell, Height+3 px wide, stays window-coloured, so only the
							// text area is highlighted.
							g.FillRectangle(SystemBrushes.Window, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Height + 3, e.Bounds.Height));
							g.FillRectangle(SystemBrushes.Highlight, new Rectangle(e.Bounds.Left + e.Bounds.Height + 4, e.Bounds.Top + 1, e.Bounds.Width - (e.Bounds.Left + e.Bounds.Height) - 5, e.Bounds.Height - 2));
							g.DrawRectangle(SystemPens.Window, new Rectangle(e.Bounds.Left + e.Bounds.Height + 3, e.Bounds.Top, e.Bounds.Width - e.Bounds.Height - 4, e.Bounds.Height - 1));
						}
						else {
							g.FillRectangle(SystemBrushes.Highlight, new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
							g.DrawRectangle(SystemPens.Window, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
						}
					}

					// The dotted focus outline is drawn for both real and virtual selections.
					Pen focusPen = new Pen(SystemColors.WindowText);
					focusPen.DashStyle = DashStyle.Dot;
					if (this.ImageList != null) g.DrawRectangle(focusPen, new Rectangle(e.Bounds.Left + e.Bounds.Height + 3, e.Bounds.Top, e.Bounds.Width - (e.Bounds.Left + e.Bounds.Height) - 4, e.Bounds.Height - 1));
					else g.DrawRectangle(focusPen, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
					focusPen.Dispose();
				}
				else {
					g.FillRectangle(SystemBrushes.Window, e.Bounds);
				}

				// Invoke the item's OnRender method
				item.OnRender(e, this);
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.FontChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e) {
			base.OnFontChanged(e);

			// Update the display properties
			this.UpdateForFontChange();
		}

		/// <summary>
		/// Raises the <see cref="IsSelectionVirtualChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnIsSelectionVirtualChanged(EventArgs e) {
			if (this.isSelectionVirtualChanged != null) this.isSelectionVirtualChanged(this, e);
		}

		/// <summary>
		/// Gets or sets the index of the selected item; setting it makes the selection real.
		/// </summary>
		/// <value>The zero-based index of the selected item.</value>
		public override int SelectedIndex {
			get {
				return base.SelectedIndex;
			}
			// Any assignment here makes the selection real. The event fires only on the change
			// from virtual to real.
			set {
				bool oldValue = this.isSelectionVirtual;
				this.isSelectionVirtual = false;
				base.SelectedIndex = value;
				if (oldValue) this.OnIsSelectionVirtualChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		/// <param name="m"> The Windows <see cref="Message"/> to process.</param>
		protected override void WndProc(ref Message m) {
			// WM_PRINT is answered with 1 and a repaint instead of letting the base control print.
			if (m.Msg == WM_PRINT) {
				m.Result = new IntPtr(1);
				this.Invalidate();
				return;
			}

			// The base handles the message first, so TopIndex is already updated when Scroll is
			// raised.
			base.WndProc(ref m);

			switch (m.Msg) {
				case WM_VSCROLL:
				case 0x0197:
					if (this.scroll != null) {
						this.scroll(this, EventArgs.Empty);
					}
					break;
			}
		}
	}
}
