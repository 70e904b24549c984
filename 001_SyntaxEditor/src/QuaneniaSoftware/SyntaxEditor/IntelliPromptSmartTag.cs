using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>Represents an IntelliPrompt smart tag.</summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter))]
	public class IntelliPromptSmartTag : QuaneniaSoftware.ComponentModel.DisposableObject, ISmartTagListener {
		private SmartTag activeSmartTag;
		private bool clearOnDocumentModification = false;
		private IntelliPrompt intelliPrompt;
		private bool isPopupDisplayed = false;
		private int autoHideTimeout = 5000;
		private bool multipleSmartTagsEnabled = true;
		private SmartTagPopup smartTagPopup;
		private object tag;

		/// <summary>Initializes a new instance of the <see cref="IntelliPromptSmartTag"/> class.</summary>
		/// <param name="intelliPrompt">An <see cref="IntelliPrompt"/>.</param>
		internal IntelliPromptSmartTag(IntelliPrompt intelliPrompt) {
			this.intelliPrompt = intelliPrompt;
			intelliPrompt.SyntaxEditor.SetRefreshCallback(6, new SyntaxEditor.EditorCallback(OnHidePopupTimer));
		}

		bool ISmartTagListener.HandlePublishViewMouseHover(EditorViewMouseEventArgs e) { return true; }
		void ISmartTagListener.HandleKeyTyping(KeyTypingEventArgs e) { if (this.Visible) this.Hide(); }

		void ISmartTagListener.HandleLostFocus(System.EventArgs e) {
			if (!this.intelliPrompt.SyntaxEditor.ContainsFocus && Form.ActiveForm == this.intelliPrompt.SyntaxEditor.FindForm()) {
				if (this.Visible)
					this.Hide();
			}
		}

		bool ISmartTagListener.HandleMouseDown(System.Windows.Forms.MouseEventArgs e) {
			if (this.Visible)
				this.Hide();
			return false;
		}

		bool ISmartTagListener.HandleMouseWheel(System.Windows.Forms.MouseEventArgs e) {
			if (this.Visible)
				this.Hide();
			return false;
		}

		void ISmartTagListener.OnSelectedViewChanged(System.EventArgs e) { 
			if (this.Visible)
				this.Hide();
		}

		void ISmartTagListener.HandlePublishSelectionChanged(QuaneniaSoftware.SyntaxEditor.SelectionEventArgs e) {
			if (this.Visible)
				this.Hide();
		}

		void ISmartTagListener.OnDocumentTextChanging(QuaneniaSoftware.SyntaxEditor.DocumentModificationEventArgs e) {
			if (this.Visible)
				this.Hide();
		}

		void ISmartTagListener.Close() {
			if (this.Visible)
				this.Hide();
		}

		bool ISmartTagListener.ShouldCloseOnDeactivate() { return true; }

		private void BuildPopup() {
			if (this.smartTagPopup != null)
				return;
			
			this.smartTagPopup = new SmartTagPopup(this.intelliPrompt);
			this.smartTagPopup.DropShadowEnabled = this.intelliPrompt.DropShadowEnabled;
		}

		private void OnHidePopupTimer(SyntaxEditor source) {
			if ((this.Visible)) {
				if (!(this.isPopupDisplayed) && !this.smartTagPopup.IsMouseOver()) {
					this.Hide();
				}
			}
		}
		
		internal void SetDropShadow(bool value) {
			if (this.smartTagPopup != null)
				this.smartTagPopup.DropShadowEnabled = value;
		}

		/// <summary>
		/// Gets the active <see cref="SmartTag"/>.
		/// </summary>
		/// <value>A <see cref="SmartTag"/>.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public SmartTag ActiveSmartTag { get { return this.activeSmartTag; } }

		/// <summary>
		/// Adds a <see cref="SmartTag"/> to be tracked in the document.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		/// <param name="textRange">The <see cref="TextRange"/> to track.</param>
		public void Add(SmartTag smartTag, TextRange textRange) {
			this.Add(smartTag, textRange, new SmartTagSpanIndicator(smartTag));
		}

		/// <summary>
		/// Adds a <see cref="SmartTag"/> to be tracked in the document using the specified indicator.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		/// <param name="textRange">The <see cref="TextRange"/> to track.</param>
		/// <param name="indicator">The <see cref="SmartTagSpanIndicator"/> that marks the range.</param>
		public void Add(SmartTag smartTag, TextRange textRange, SmartTagSpanIndicator indicator) {
			textRange.Normalize();

			lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
				SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers["SmartTags"];
				if (layer == null) {
					layer = new SpanIndicatorLayer("SmartTags", 800);
					this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Add(layer);
				}

				if (!this.multipleSmartTagsEnabled) {
					if (layer.Count > 0)
						layer.Clear();
				}

				// Remove any indicators that overlap the new range
				int index = layer.GetPreviousIndicatorIndex(textRange.StartOffset);
				if (index < 0)
					index = ~index;

				while (index < layer.Count) {
					TextRange existingTextRange = layer[index].TextRange;
					if (existingTextRange.StartOffset >= textRange.EndOffset)
						break;
					if (existingTextRange.OverlapsWith(textRange))
						layer.RemoveAt(index);
					else
						index++;
				}

				// Add the new indicator
				layer.Add(indicator, textRange);
			}
		}

		/// <summary>
		/// Gets or sets the timeout, in milliseconds, before a visible smart tag popup auto-hides if the mouse is not over it.
		/// </summary>
		/// <value>The timeout, in milliseconds, before a visible smart tag popup auto-hides if the mouse is not over it.  The default value is 5000.</value>
		/// <exception cref="ArgumentOutOfRangeException">The current value is less than 0, or the current value is greater than 60000.</exception>
		[Category("Behavior"),DefaultValue(5000),Description("The timeout, in milliseconds, before a visible smart tag popup auto-hides if the mouse is not over it.")]
		public int AutoHideTimeout {
			get { return this.autoHideTimeout; }
			set {
				if ((value < 0) || (value > 60000))
					throw new ArgumentOutOfRangeException("AutoHideTimeout");
				this.autoHideTimeout = value;
			}
		}

		/// <summary>
		/// Gets the size and location of the popup relative to its parent.
		/// </summary>
		/// <value>A <see cref="Rectangle"/>.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Rectangle Bounds {
			get {
				if (this.smartTagPopup != null)
					return this.smartTagPopup.Bounds;

				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Clears all tracked smart tags in the document.
		/// </summary>
		public void Clear() {
			lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
				SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers["SmartTags"];
				if (layer != null)
					this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Remove(layer);
			}
		}

		/// <summary>
		/// Gets or sets whether to clear any tracked smart tags from the document when a document modification occurs.
		/// </summary>
		/// <value><c>true</c> if tracked smart tags are to be cleared from the document when a document modification
		/// occurs; otherwise, <c>false</c>.  The default value is <c>false</c>.</value>
		[Category("Behavior"),DefaultValue(false),Description("Whether to clear any tracked smart tags from the document when a document modification occurs.")]
		public bool ClearOnDocumentModification {
			get { return this.clearOnDocumentModification; }
			set { this.clearOnDocumentModification = value; }
		}

		/// <summary>
		/// Gets the total number of <see cref="SmartTag"/> instances currently tracked on the document.
		/// </summary>
		/// <value>The total number of <see cref="SmartTag"/> instances currently tracked on the 
		/// document.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int Count {
			get {
				lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
					SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers["SmartTags"];
					if (layer != null)
						return layer.Count;
				}

				return 0;
			}
		}

		/// <summary>
		/// Gets the size and location of the popup in desktop coordinates.
		/// </summary>
		/// <value>A <see cref="Rectangle"/>.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Rectangle DesktopBounds {
			get {
				if (this.smartTagPopup != null)
					return this.smartTagPopup.DesktopBounds;

				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// Releases resources used by the <see cref="IntelliPromptSmartTag"/>.
		/// </summary>
		/// <param name="disposing">Indicates whether to release both managed and unmanaged resources; 
		/// <c>true</c> to release both managed an unmanaged resources, or <c>false</c> to release 
		/// unmanaged resources only.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.intelliPrompt != null)
					this.intelliPrompt.SyntaxEditor.SetRefreshCallback(6, null);

				this.Hide();

				if (this.smartTagPopup != null) {
					this.smartTagPopup.Dispose();
					this.smartTagPopup = null;
				}
			}
			
			base.Dispose(disposing);
		}

		/// <summary>Hides the smart tag popup window.</summary>
		public void Hide() {
			this.intelliPrompt.SyntaxEditor.CancelRefresh(6);
			this.intelliPrompt.SyntaxEditor.UnregisterActivationListener(this);

			if ((this.smartTagPopup != null) && (this.smartTagPopup.Visible))
				this.smartTagPopup.HidePopup();

			this.activeSmartTag = null;
		}

		/// <summary>
		/// Gets or sets whether the smart tag popup is currently shown.
		/// </summary>
		/// <value><c>true</c> if the smart tag popup is currently shown, <c>false</c> otherwise.
		/// The default value is <c>false</c>.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsPopupDisplayed {
			get { return this.isPopupDisplayed; }
			set {
				if (this.isPopupDisplayed != value) {
					this.isPopupDisplayed = value;
					if (this.smartTagPopup != null)
						this.smartTagPopup.RefreshDisplay();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to allow multiple smart tags to be tracked in a document.
		/// </summary>
		/// <value><c>true</c> if multiple smart tags can be tracked in a document; otherwise, <c>false</c>.  
		/// The default value is <c>true</c>.</value>
		[Category("Behavior"),DefaultValue(true),Description("Whether to allow multiple smart tags to be tracked in a document.")]
		public bool MultipleSmartTagsEnabled {
			get { return this.multipleSmartTagsEnabled; }
			set {
				if (this.multipleSmartTagsEnabled != value) {
					this.multipleSmartTagsEnabled = value;

					if (!this.multipleSmartTagsEnabled) {
						if (this.Count > 1)
							this.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Removes a <see cref="SmartTag"/> from being tracked in the document.
		/// </summary>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		public void Remove(SmartTag smartTag) {
			lock (this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.SyncRoot) {
				SpanIndicatorLayer layer = this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers["SmartTags"];
				if (layer != null) {
					for (int i = layer.Count - 1; i >= 0; i--) {
						SmartTagSpanIndicator indicator = layer[i] as SmartTagSpanIndicator;
						if (indicator != null) {
							if (indicator.SmartTag == smartTag) {
								layer.RemoveAt(i);
								break;
							}
						}
					}

					if (layer.Count == 0)
						this.intelliPrompt.SyntaxEditor.Document.SpanIndicatorLayers.Remove(layer);
				}
			}
		}

		/// <summary>Displays the smart tag popup window adjacent to the specified character offset.</summary>
		/// <param name="offset">The offset of the character the window is to be displayed adjacent to.</param>
		/// <param name="smartTag">A <see cref="SmartTag"/>.</param>
		public void Show(int offset, SmartTag smartTag) {
			this.Hide();
		
			this.BuildPopup();

			this.activeSmartTag = smartTag;
			this.smartTagPopup.RefreshDisplay();

			offset = Math.Max(0, Math.Min(this.intelliPrompt.SyntaxEditor.Document.Length - 1, offset));
			Rectangle characterBounds = this.intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);
			this.smartTagPopup.Location = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(characterBounds.Right - this.smartTagPopup.Width, characterBounds.Bottom - 3));
			this.smartTagPopup.ShowPopup(this.intelliPrompt.SyntaxEditor, false);

			this.intelliPrompt.SyntaxEditor.RegisterActivationListener(this);
			
			// Start monitoring the hide timer
			if (this.autoHideTimeout > 0)
				this.intelliPrompt.SyntaxEditor.ScheduleRefreshWithDelay(6, this.autoHideTimeout);
		}

		/// <summary>
		/// Gets or sets arbitrary information about the <see cref="IntelliPromptSmartTag"/>.
		/// </summary>
		/// <value>The information about the <see cref="IntelliPromptSmartTag"/>.  That is initially 
		/// <c>null</c>.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the smart tag popup is displayed.
		/// </summary>
		/// <value><c>true</c> if the smart tag popup is displayed; otherwise, <c>false</c>.</value>
		[Browsable(false),DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool Visible {
			get {
				if (this.smartTagPopup != null)
					return this.smartTagPopup.Visible;
				
				return false;
			}
		}
	}

}
