using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a class used to display and edit text.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
	

		/// <summary>
		/// Refreshes the outlining display for the entire document.
		/// </summary>
		public void RefreshOutlining()
		{
			// The range runs from 0 to the document length, so an empty document gives a
			// zero-length range. The display, scrollbar and caret refresh still runs for each
			// view.
			this.RefreshOutlining(new TextRange(0, this.currentDocument.Length));
		}

		/// <summary>
		/// Refreshes the outlining display for the specified text range.
		/// </summary>
		public void RefreshOutlining(TextRange textRange)
		{
			// Both display line sets are updated before the loop, because each view reads its
			// DisplayLines in the checks below. Either set may be null and is then skipped.
			if (this.bottomDisplayLines != null)
				this.bottomDisplayLines.UpdateRange(textRange);
			if (this.topDisplayLines != null)
				this.topDisplayLines.UpdateRange(textRange);
			foreach (EditorView view in this.Views)
			{
				// Scroll ranges depend on the display line count that UpdateRange has just
				// changed, so they are recomputed before any scrolling decision below.
				view.UpdateScrollBars(true, true);
				// Collapsing nodes can shrink the display line count below the view's first
				// visible index, which would leave the view scrolled past its last line. Scrolling
				// to the caret brings it back into range.
				if (view.FirstVisibleDisplayLineIndex >= view.DisplayLines.Count)
					view.ScrollToCaret();
				// FindNodeRecursive can return a node that does not actually hold the offset, so
				// Contains is checked too. If the caret end sits inside collapsed text, the
				// selection start is pulled to the node's start so the selection does not begin
				// inside hidden text.
				OutliningNode node = this.currentDocument.Outlining.RootNode.FindNodeRecursive(view.Selection.EndOffset);
				if ((node != null) && (!node.Expanded) && node.Contains(view.Selection.EndOffset))
					view.Selection.StartOffset = node.StartOffset;
				// This runs last so the caret is measured against the final scroll position and
				// selection.
				view.EnsureCaretVisibleNow();
			}
			// A single repaint covers every view after all of them have been adjusted.
			base.Invalidate();
		}

		/// <summary>
		/// Gets or sets the control-specific renderer used to render the control.
		/// </summary>
		/// <value>The ISyntaxEditorRenderer used to render the control.</value>
		[DefaultValueAttribute(null), DescriptionAttribute("The control-specific ISyntaxEditorRenderer used to render the control."), CategoryAttribute("Appearance")]
		public ISyntaxEditorRenderer Renderer
		{
			get { return this.renderer; }
			set
			{
				if (this.renderer != value)
				{
					// The old renderer is unhooked before the field is replaced. Otherwise its
					// property changes would keep reaching this control after it is no longer in
					// use.
					if (this.renderer != null)
						this.renderer.PropertyChanged -= new EventHandler(this.HandleRendererPropertyChanged);

					this.renderer = value;
					// An explicit renderer takes over, so the global registration path is switched
					// off. With null, RendererResolved falls back to the registered renderer.
					if (this.renderer != null)
						this.SetRendererRegistration(false);
					if (this.renderer != null)
						this.renderer.PropertyChanged += new EventHandler(this.HandleRendererPropertyChanged);

					// The scrollbars get the resolved renderer rather than the raw value, so they
					// follow the global fallback when Renderer is null. A non-null resolved
					// renderer must also implement IScrollBarRenderer, or these casts throw
					// InvalidCastException.
					ISyntaxEditorRenderer resolvedRenderer = this.RendererResolved;
					if (this.topLeftHorizontalScrollBar != null)
						this.topLeftHorizontalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.topRightHorizontalScrollBar != null)
						this.topRightHorizontalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.bottomLeftHorizontalScrollBar != null)
						this.bottomLeftHorizontalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.bottomRightHorizontalScrollBar != null)
						this.bottomRightHorizontalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.topLeftVerticalScrollBar != null)
						this.topLeftVerticalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.topRightVerticalScrollBar != null)
						this.topRightVerticalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.bottomLeftVerticalScrollBar != null)
						this.bottomLeftVerticalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;
					if (this.bottomRightVerticalScrollBar != null)
						this.bottomRightVerticalScrollBar.Renderer = (IScrollBarRenderer)resolvedRenderer;

					// Everything is invalidated once, after all scrollbars hold the new renderer.
					base.Invalidate(InvalidationLevels.Content | InvalidationLevels.ChildControls, InvalidationTypes.Content | InvalidationTypes.Layout | InvalidationTypes.Measure | InvalidationTypes.Renderer);
				}
			}
		}

		/// <summary>
		/// Gets the renderer that is actually used, falling back to the globally registered renderer.
		/// </summary>
		/// <value>The resolved ISyntaxEditorRenderer.</value>
		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISyntaxEditorRenderer RendererResolved
		{
			get
			{
				// An explicit renderer always wins, and this path takes no lock.
				if (this.renderer != null)
					return this.renderer;

				// The lock ensures only one caller runs the first-time registration. The flag is
				// checked inside the lock so a second caller waiting on it does not register
				// again.
				lock (this)
				{
					if (!this.isRendererInitialized)
						this.SetRendererRegistration(true);
					return (ISyntaxEditorRenderer)UIRendererManager.GetRendererData(typeof(ISyntaxEditorRenderer)).Renderer;
				}
			}
		}

		/// <summary>
		/// Gets or sets the type of scrollbars to display.
		/// </summary>
		/// <value>One of the ScrollBarType values. The default is ForcedBoth.</value>
		[DescriptionAttribute("The type of scrollbars to display."), CategoryAttribute("Appearance"), DefaultValueAttribute(ScrollBarType.ForcedBoth)]
		public ScrollBarType ScrollBarType
		{
			get { return this.scrollBarMode; }
			set 
			{
				// Assigning the current value does nothing, so views are updated only on a real
				// change.
				if (this.scrollBarMode != value) 
				{
					this.scrollBarMode = value;
					this.UpdateViews(false, false);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to scroll to the caret when selecting all text in a view.
		/// </summary>
		/// <value><c>true</c> to scroll to the caret when selecting all text; otherwise, <c>false</c>. The default is <c>true</c>.</value>
		[DescriptionAttribute("Whether to scroll to the caret when selecting all text in a view."), CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
		public bool ScrollToCaretOnSelectAll
		{
			get { return this.scrollToCaretOnSelectAll; }
			set 	
			{
				this.scrollToCaretOnSelectAll = value;
			}
		}

		/// <summary>
		/// Gets or sets whether scrolling past the end of the document is enabled.
		/// </summary>
		/// <value><c>true</c> to enable scrolling past the end of the document; otherwise, <c>false</c>. The default is <c>false</c>.</value>
		[DescriptionAttribute("Whether scrolling past the end of the document is enabled."), CategoryAttribute("Behavior"), DefaultValueAttribute(false)]
		public bool ScrollPastDocumentEnd
		{
			get { return this.scrollPastDocumentEnd; }
			set 
			{
				if (this.scrollPastDocumentEnd != value) 
				{
					this.scrollPastDocumentEnd = value;
					// Whether the view can scroll past the end changes the scroll range, so every
					// view recomputes its scrollbars.
					foreach (EditorView view in this.Views)
						view.UpdateScrollBars(false, true);
				}
			}
		}

		/// <summary>
		/// Gets the active view.
		/// </summary>
		/// <value>The selected EditorView object.</value>
		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EditorView SelectedView
		{
			get 
			{
				// When no view has been selected yet, the first view is chosen and kept. With no
				// views at all this returns null.
				if ((selectedView == null) && (this.Views.Count > 0))
					selectedView = this.Views[0];
				return selectedView;
			}
		}

		/// <summary>
		/// Gets or sets whether the selection collapses when a copy operation occurs.
		/// </summary>
		/// <value><c>true</c> to collapse the selection when a copy occurs; otherwise, <c>false</c>. The default is <c>false</c>.</value>
		[DescriptionAttribute("Whether the selection collapses when a copy operation occurs."), CategoryAttribute("Behavior"), DefaultValueAttribute(false)]
		public bool SelectionCollapsesOnCopy
		{
			get { return this.selectionCollapsesOnCopy; }
			set { this.selectionCollapsesOnCopy = value; }
		}

		/// <summary>
		/// Gets or sets whether the selection collapses to the anchor of the selection.
		/// </summary>
		/// <value><c>true</c> to collapse the selection to the anchor; otherwise, <c>false</c>. The default is <c>false</c>.</value>
		[DescriptionAttribute("Whether the selection collapses to the anchor of the selection."), CategoryAttribute("Behavior"), DefaultValueAttribute(false)]
		public bool SelectionCollapsesToAnchor
		{
			get { return this.selectionCollapsesToAnchor; }
			set { this.selectionCollapsesToAnchor = value; }
		}

		/// <summary>
		/// Gets or sets the width of the selection margin.
		/// </summary>
		/// <value>The width of the selection margin, in pixels. The default is 14.</value>
		[DescriptionAttribute("The width of the selection margin."), CategoryAttribute("Appearance"), DefaultValueAttribute(14)]
		public int SelectionMarginWidth
		{
			get { return this.selectionMarginWidth; }
			set 
			{
				if (this.selectionMarginWidth != value) 
				{
					this.selectionMarginWidth = value;
					// The margin width changes where text starts, so a full layout refresh is
					// needed rather than just a repaint.
					this.ApplyRefreshAction(RefreshFlags.Layout);
				}
			}
		}
		
		/// <summary>
		/// Gets or set the selection modes enabled for selection margin clicking.
		/// </summary>
		/// <value>One or more <see cref="SelectionModes" /> enumeration values representing the selection modes enabled for selection margin clicking.</value>
		[DescriptionAttribute("The width of the selection margin."), CategoryAttribute("Behavior"), DefaultValueAttribute(SelectionModes.ContinuousStream | SelectionModes.Block)]
		public SelectionModes SelectionModesEnabled
		{
			get { return this.selectionModesEnabled; }
			set
			{
				if (this.selectionModesEnabled != value) 
				{
					this.selectionModesEnabled = value;
					// Each view is checked because every view holds its own selection.
					foreach (EditorView view in this.Views) 
					{
						// When a mode is disabled, any selection using that mode is collapsed.
						// Zero-length selections are left alone because there is nothing to
						// collapse.
						if ((!view.Selection.IsZeroLength) && (!this.IsSelectionModeEnabled(view.Selection.Mode)))
							view.Selection.Collapse();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the selection moves when a right click occurs.
		/// </summary>
		/// <value><c>true</c> to move the selection when a right click occurs; otherwise, <c>false</c>. The default is <c>true</c>.</value>
		[DescriptionAttribute("Whether the selection moves when a right-click occurs."), DefaultValueAttribute(true), CategoryAttribute("Behavior")]
		public bool SelectionMovesOnRightClick
		{
			get { return this.selectionMovesOnRightClick; }
			set { this.selectionMovesOnRightClick = value; }
		}

		/// <summary>
		/// Shows the Syntax Editor about dialog box.
		/// </summary>
		public void ShowAboutForm()
		{
			// The license held by this control is passed so the dialog can show its details.
			AssemblyInfo.Instance.ShowLicenseForm(this.license);
		}

		/// <summary>
		/// Shows the go to line dialog box.
		/// </summary>
		/// <param name="owner">An IWin32Window implementing class that represents the owner window.</param>
		public void ShowGoToLineForm(System.Windows.Forms.IWin32Window owner)
		{
			GoToLineForm frm = new GoToLineForm(this);
			// ShowDialog returns once the form closes. A form shown modally is not disposed when
			// it closes, so it is disposed here by hand.
			frm.ShowDialog(owner);

			// Cleanup
			frm.Dispose();
		}

		/// <summary>
		/// Shows the print page setup form.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <returns>A DialogResult object indicating the action taken on the form.</returns>
		public System.Windows.Forms.DialogResult ShowPageSetupForm(System.Windows.Forms.IWin32Window owner)
		{
			System.Windows.Forms.PageSetupDialog pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			// The dialog edits the page settings of the print document used for printing, so
			// changes carry over to later printing.
			pageSetupDialog.Document = this.printConfiguration.PrintDocument;
			// The caller gets the dialog result to tell whether the user accepted or cancelled.
			using (pageSetupDialog)
				return pageSetupDialog.ShowDialog(owner);
		}

		/// <summary>
		/// Gets or sets the type of splitting allowed (none, dual, or four-way).
		/// </summary>
		[DescriptionAttribute("The type of splitting that is permitted (none, dual, or four-way)."), CategoryAttribute("Behavior"), DefaultValueAttribute(SyntaxEditorSplitType.FourWay)]
		public SyntaxEditorSplitType SplitType
		{
			get { return this.splitType; }
			set
			{
				if (this.splitType != value) 
				{
					// Splits the new type no longer allows are removed before the type is stored.
					// FourWay keeps both splits, so it has no case here.
					switch (value) 
					{
						case SyntaxEditorSplitType.None:
							if (this.HasHorizontalSplit)
								this.HorizontalSplitPosition = 0;
							if (this.HasVerticalSplit)
								this.VerticalSplitPosition = 0;
							break;
						case SyntaxEditorSplitType.DualVertical:
							if (this.HasHorizontalSplit)
								this.HorizontalSplitPosition = 0;
							break;
						case SyntaxEditorSplitType.DualHorizontal:
							if (this.HasVerticalSplit)
								this.VerticalSplitPosition = 0;
							break;
					}

					// The type is stored only after the positions have been reset, and then layout
					// is refreshed once.
					this.splitType = value;
					this.ApplyRefreshAction(RefreshFlags.Layout);
				}
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		/// <value>A string containing the text.</value>
		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			// Line terminators are normalized to CR LF on read. Setting Text and reading it back
			// can therefore return different line endings than were given.
			get { return this.currentDocument.GetText(LineTerminator.CarriageReturnNewline); }
			set { this.currentDocument.Text = value; }
		}


		#region EditorViewButtonCommand Collections

		/// <summary>
		/// Gets the collection of EditorViewButtonCommand objects whose links will appear below the vertical scrollbar in each EditorView.
		/// </summary>
		/// <value>A EditorViewButtonCommandCollection object representing the collection of EditorViewButtonCommand objects whose links will appear below the vertical scrollbar in each EditorView.</value>
		[DescriptionAttribute("The collection of EditorViewButtonCommand objects whose links will appear below the vertical scrollbar in each EditorView."), CategoryAttribute("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EditorViewButtonCommandCollection ScrollBarBottomButtons
		{
			// Only a getter exists, so callers change the collection's contents and never replace
			// the collection itself.
			get { return this.scrollBarBottomButtons; }
		}
		
		/// <summary>
		/// Gets whether the ScrollBarBottomButtons collection should be serialized.
		/// </summary>
		/// <returns>Returns true if the collection should be serialized; otherwise, false.</returns>
		public virtual bool ShouldSerializeScrollBarBottomButtons()
		{
			// The designer writes this collection only when it holds items, so an empty collection
			// adds nothing to the generated code.
			return (this.ScrollBarBottomButtons.Count > 0);
		}
		
		/// <summary>
		/// Gets the collection of EditorViewButtonCommand objects whose links will appear left of the horizontal scrollbar in each EditorView.
		/// </summary>
		/// <value>A EditorViewButtonCommandCollection object representing the collection of EditorViewButtonCommand objects whose links will appear left of the horizontal scrollbar in each EditorView.</value>
		[DescriptionAttribute("The collection of EditorViewButtonCommand objects whose links will appear left of the horizontal scrollbar in each EditorView."), CategoryAttribute("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EditorViewButtonCommandCollection ScrollBarLeftButtons
		{
			get { return this.scrollBarLeftButtons; }
		}

		/// <summary>
		/// Gets whether the ScrollBarLeftButtons collection should be serialized.
		/// </summary>
		/// <returns>Returns true if the collection should be serialized; otherwise, false.</returns>
		public virtual bool ShouldSerializeScrollBarLeftButtons()
		{
			// The collection is serialized only when it is not empty.
			return (this.ScrollBarLeftButtons.Count > 0);
		}
		
		/// <summary>
		/// Gets the collection of EditorViewButtonCommand objects whose links will appear right of the horizontal scrollbar in each EditorView.
		/// </summary>
		/// <value>A EditorViewButtonCommandCollection object representing the collection of EditorViewButtonCommand objects whose links will appear right of the horizontal scrollbar in each EditorView.</value>
		[DescriptionAttribute("The collection of EditorViewButtonCommand objects whose links will appear right of the horizontal scrollbar in each EditorView."), CategoryAttribute("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EditorViewButtonCommandCollection ScrollBarRightButtons
		{
			get { return this.scrollBarRightButtons; }
		}

		/// <summary>
		/// Gets whether the ScrollBarRightButtons collection should be serialized.
		/// </summary>
		/// <returns>Returns true if the collection should be serialized; otherwise, false.</returns>
		public virtual bool ShouldSerializeScrollBarRightButtons()
		{
			// The collection is serialized only when it is not empty.
			return (this.ScrollBarRightButtons.Count > 0);
		}

		/// <summary>
		/// Gets the collection of EditorViewButtonCommand objects whose links will appear above the vertical scrollbar in each EditorView.
		/// </summary>
		/// <value>A EditorViewButtonCommandCollection object representing the collection of EditorViewButtonCommand objects whose links will appear above the vertical scrollbar in each EditorView.</value>
		[DescriptionAttribute("The collection of EditorViewButtonCommand objects whose links will appear above the vertical scrollbar in each EditorView."), CategoryAttribute("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EditorViewButtonCommandCollection ScrollBarTopButtons
		{
			get { return this.scrollBarTopButtons; }
		}
		
		/// <summary>
		/// Gets whether the ScrollBarTopButtons collection should be serialized.
		/// </summary>
		/// <returns>Returns true if the collection should be serialized; otherwise, false.</returns>
		public virtual bool ShouldSerializeScrollBarTopButtons()
		{
			// The collection is serialized only when it is not empty.
			return (this.ScrollBarTopButtons.Count > 0);
		}
	
		#endregion

		#region Design-Time Only

		/// <summary>
		/// Gets a collection of ImageList to use in the designers.
		/// </summary>
		/// <value>Gets an ImageList of icons.</value>
		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static System.Windows.Forms.ImageList ReflectionImageList
		{
			get 
			{
				// A new ImageList is built on every call, and the caller owns it and must dispose
				// it. The order of the Add calls fixes each icon's index, so inserting or
				// reordering entries shifts every later index that designers rely on.
				System.Windows.Forms.ImageList images = new System.Windows.Forms.ImageList();

				System.Drawing.Icon tempImage;
			
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateConstant);
				// Each icon is disposed right after it is added, since it is not used again in
				// this method.
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalConstant);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedConstant);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicConstant);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateEvent);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalEvent);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedEvent);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicEvent);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateField);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalField);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedField);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicField);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateProperty);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalProperty);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedProperty);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicProperty);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Operator);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Assembly);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Namespace);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateClass);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalClass);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedClass);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicClass);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateStructure);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalStructure);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedStructure);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicStructure);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateInterface);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalInterface);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedInterface);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicInterface);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateEnumeration);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalEnumeration);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedEnumeration);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicEnumeration);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateDelegate);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalDelegate);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedDelegate);
				images.Images.Add(tempImage);
				tempImage.Dispose();
				
				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicDelegate);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlTag);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlAttribute);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlComment);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlDeclaration);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlProcessingInstruction);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlCDataSection);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Warning);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.EnumerationItem);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Keyword);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.CodeSnippet);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Folder);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.GenericArgument);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalStandardModule);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicStandardModule);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateExtensionMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalExtensionMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedExtensionMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				tempImage = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicExtensionMethod);
				images.Images.Add(tempImage);
				tempImage.Dispose();

				return images;
			}
		}
		#endregion
	}
}
