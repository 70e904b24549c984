using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.Win32;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a collection of <see cref="IntelliPromptMemberListItem"/> objects.
	/// </summary>
	[TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public class IntelliPromptMemberList : DisposableObject, ICollection, IMouseHookCallback, ISmartTagListener {
		private CharClass			allowedCharacters;
		private bool				completeOnSingleClickEnabled = false;
		private object				context = null;
		private bool				hideOnParentFormDeactivate = true;
		private bool				matchBasedOnItemPreText = true;
		private int					visibleItemCount = 10;
		private IntelliPrompt		intelliPrompt;
		private EditorView			view;
		private string				text;

		private int								autoCompleteLength;
		private MouseHook						mouseHook;
		private int								startOffset;
		private MemberListPopup					popup;
		private object							tag;

		internal IntelliPromptMemberList(IntelliPrompt intelliPrompt) : base() {
			this.intelliPrompt = intelliPrompt;
			this.ResetAllowedCharacters();
		}
		
		bool ISmartTagListener.HandlePublishViewMouseHover(EditorViewMouseEventArgs e) {
			return false;
		}
		
		void ISmartTagListener.HandleKeyTyping(KeyTypingEventArgs e) {
			if (this.Visible) {
				switch (e.KeyData) {
					case Keys.Up:
						if (this.popup.GetListBox().IsSelectionVirtual) {
							this.popup.GetListBox().SelectedIndex = this.popup.GetListBox().SelectedIndex;
							this.popup.GetListBox().Invalidate();
							this.popup.RefreshSelection();
						}
						else {
							if (this.popup.GetListBox().SelectedIndex > 0) {
								this.popup.GetListBox().SelectedIndex--;
							}
						}
						e.Cancel = true;
						break;
					case Keys.Down:
						if (this.popup.GetListBox().IsSelectionVirtual) {
							this.popup.GetListBox().SelectedIndex = this.popup.GetListBox().SelectedIndex;
							this.popup.GetListBox().Invalidate();
							this.popup.RefreshSelection();
						}
						else {
							if (this.popup.GetListBox().SelectedIndex < this.popup.GetListBox().Items.Count - 1) {
								this.popup.GetListBox().SelectedIndex++;
							}
						}
						e.Cancel = true;
						break;
					case Keys.PageUp:
						if (this.popup.GetListBox().SelectedIndex >= this.visibleItemCount)
							this.popup.GetListBox().SelectedIndex -= this.visibleItemCount;
						else if (this.popup.GetListBox().SelectedIndex > 0)
							this.popup.GetListBox().SelectedIndex = 0;
						e.Cancel = true;
						break;
					case Keys.PageDown:
						if (this.popup.GetListBox().SelectedIndex < this.popup.GetListBox().Items.Count - visibleItemCount - 1)
							this.popup.GetListBox().SelectedIndex += this.visibleItemCount;
						else if (this.popup.GetListBox().SelectedIndex < this.popup.GetListBox().Items.Count - 1)
							this.popup.GetListBox().SelectedIndex = this.popup.GetListBox().Items.Count - 1;
						e.Cancel = true;
						break;
					case Keys.Escape:
						this.Abort();
						e.Cancel = true;
						break;
					case Keys.Tab:
						if (!e.Cancel) {
							this.Complete();
							e.Cancel = true;
						}
						break;
					case Keys.Enter:
						if (!this.popup.GetListBox().IsSelectionVirtual) {
							this.Complete();
							e.Cancel = true;
						}
						else 
							this.Abort();
						break;
				}

				// Characters that are not part of an item name commit the list
				if (e.KeyChar != 0) {
					if ((!char.IsLetterOrDigit(e.KeyChar)) && (!this.allowedCharacters.Contains(e.KeyChar))) {
						if (this.popup.GetListBox().IsSelectionVirtual)
							this.Abort();
						else
							this.Complete();
					}
				}
			}
		}
		
		void IMouseHookCallback.OnMouseHookEvent(MouseHookEventArgs e) {
			switch (e.Message) {
				case WinApi.WM_NCLBUTTONDOWN:
				case WinApi.WM_NCRBUTTONDOWN:
				case WinApi.WM_NCMBUTTONDOWN:
				case WinApi.WM_MBUTTONDOWN:
				case WinApi.WM_LBUTTONDOWN:
				case WinApi.WM_RBUTTONDOWN:
					if (this.Visible) {
						if (this.intelliPrompt.SyntaxEditor.RectangleToScreen(this.intelliPrompt.SyntaxEditor.ClientRectangle).Contains(e.Position))
							break;
						if (this.popup == null)
							break;
						if (this.popup.Bounds.Contains(e.Position))
							break;

						if (this.popup.ContainsScreenPoint(e.Position))
							e.Handled = true;
						this.Abort();
					}
					break;
			}
		}
		
		void ISmartTagListener.HandleLostFocus(EventArgs e) {
			if (!this.intelliPrompt.SyntaxEditor.AcceptsTab) {
				if ((this.popup != null) && (this.popup.ContainsFocus))
					return;
				if (!this.intelliPrompt.SyntaxEditor.ContainsFocus)
					this.Abort();
			}
		}
		
		bool ISmartTagListener.HandleMouseDown(MouseEventArgs e) {
			return false;
		}
		
		bool ISmartTagListener.HandleMouseWheel(MouseEventArgs e) {
			if (this.popup != null) {
				if (e.Delta > 0)
					this.popup.GetListBox().ScrollUp();
				else 
					this.popup.GetListBox().ScrollDown();
			}
			return true;
		}
		
		void ISmartTagListener.OnSelectedViewChanged(System.EventArgs e) {
			if (this.Visible)
				Abort();
		}
		
		void ISmartTagListener.HandlePublishSelectionChanged(SelectionEventArgs e) {
			// The caret leaving the typed text aborts; otherwise the typed text selects the matching item
			if ((e.Selection.EndOffset < this.startOffset) || (e.Selection.EndOffset > this.startOffset + this.autoCompleteLength))
				this.Abort();
			else if (this.Visible)
				this.Show(this.startOffset, this.autoCompleteLength);
		}

		void ISmartTagListener.OnDocumentTextChanging(DocumentModificationEventArgs e) {
			if (e.Modification.StartOffset < this.startOffset) {
				this.Abort();
				return;
			}
			if (e.Modification.StartOffset + e.Modification.DeletedText.Length > this.startOffset + autoCompleteLength) {
				this.Abort();
				return;
			}
			this.autoCompleteLength += e.Modification.LengthDelta;
		}
		
		void ISmartTagListener.Close() {
			if (this.Visible)
				Abort();
		}

		bool ISmartTagListener.ShouldCloseOnDeactivate() {
			return this.hideOnParentFormDeactivate;
		}

		private void popup_Hiding(object sender, EventArgs e) {
			if (this.mouseHook != null) {
				this.mouseHook.Dispose();
				this.mouseHook = null;
			}
			
			this.intelliPrompt.SyntaxEditor.UnregisterActivationListener(this);
		}

		private void CreatePopup() {
			if (this.popup == null) {
				this.popup = new MemberListPopup(this.intelliPrompt, new MemberListPopupOwner(this), 2);
				this.popup.SetDropShadowEnabled(this.intelliPrompt.DropShadowEnabled);			
				this.popup.Hiding+=new EventHandler(popup_Hiding);
			}
		}

		internal IntelliPrompt IntelliPrompt {
			get { return this.intelliPrompt; }
		}
		
		internal void InsertSelectedItem() {
			IntelliPromptMemberListItem item = this.SelectedItem;
			if (item == null)
				return;			
			
			string insertStr = (item.AutoCompletePreText != null ? item.AutoCompletePreText : item.Text).Replace(DocumentModification.MemberMarker, string.Empty);
			int cursorOffset = insertStr.Length;
			if (item.AutoCompletePostText != null)
				insertStr += item.AutoCompletePostText.Replace(DocumentModification.MemberMarker, string.Empty);
			
			this.intelliPrompt.SyntaxEditor.Document.ModifyText(DocumentModificationType.AutoComplete, this.startOffset, this.autoCompleteLength, insertStr, 
				DocumentModificationOptions.None, new WeakReference(this.intelliPrompt.SyntaxEditor.SelectedView));

			if (item.AutoCompletePostText == null)
				return;

			this.view.Selection.StartOffset = this.startOffset + cursorOffset;
		}

		internal void UpdatePopupDropShadow(bool value) {
			if (this.popup != null)
				this.popup.SetDropShadowEnabled(value);
		}
		
		/// <summary>
		/// Gets or sets whether the member list will be completed when the end user single-clicks an item in the list.
		/// </summary>
		/// <value><c>true</c> if the member list will be completed when the end user single-clicks an item in the list; otherwise, <c>false</c>. The default is <c>false</c>.</value>
		[Category("Behavior"), DefaultValue(false), Description("Whether the member list will be completed when the end user single-clicks an item in the list.")]
		public bool CompleteOnSingleClickEnabled {
			get { return this.completeOnSingleClickEnabled; }
			set { this.completeOnSingleClickEnabled = value; }
		}

		/// <summary>
		/// Returns the item data array representing a list of namespaces and types for the given arguments.
		/// </summary>
		/// <param name="assemblies">An array of <see cref="Assembly"/> objects containing a list of assemblies to reflect.</param>
		/// <param name="flags">An array of <see cref="IntelliPromptNamespaceAndTypeFlags"/> objects corresponding with the <paramref name="assemblies"/> parameter.</param>
		/// <param name="namespaceNames">A <see cref="StringCollection"/> of namespaces to reflect.  If this is <c>null</c> or the collection is empty, all the namespaces in the assemblies will be reflected and added to the list.</param>
		/// <param name="mustInheritFrom">A <see cref="Type"/> instance defining the base class or interface that all reflected types must inherit or implement, respectively.</param>
		/// <param name="ignoreCase">Whether to ignore case when comparing the entries in the <paramref name="namespaceNames"/> parameter.</param>
		/// <returns>An array of <see cref="IntelliPromptMemberListItem"/> objects for the given arguments.</returns>
		/// <remarks>If the <paramref name="assemblies"/> and <paramref name="flags"/> arrays are different lengths, an <see cref="ApplicationException"/> will be raised.</remarks>
		public static IntelliPromptMemberListItem[] GetItemReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, Type mustInheritFrom, bool ignoreCase) {
			StringCollection itemNamespaces = new StringCollection();
			StringCollection itemTypes = new StringCollection();
			StringCollection itemNamespaceNames = new StringCollection();
			ArrayList items = new ArrayList();

			if (assemblies.Length != flags.Length) throw new ApplicationException(SR.GetString("Global.ArgumentArrayLengthMismatch", "assemblies", "flags"));

			if (namespaceNames == null)
				namespaceNames = new StringCollection();
			if (namespaceNames.Count == 0)
				namespaceNames.Add(string.Empty);

			for (int i = 0; i < assemblies.Length; i++) {
				Assembly			assembly = assemblies[i];
				IntelliPromptNamespaceAndTypeFlags currentFlags = flags[i];
				bool				cleanAttributeNames = ((currentFlags & IntelliPromptNamespaceAndTypeFlags.CleanAttributeNames) == IntelliPromptNamespaceAndTypeFlags.CleanAttributeNames);
				bool				includePublic = ((currentFlags & IntelliPromptNamespaceAndTypeFlags.Public) == IntelliPromptNamespaceAndTypeFlags.Public);
				bool				includeNonPublic = ((currentFlags & IntelliPromptNamespaceAndTypeFlags.NonPublic) == IntelliPromptNamespaceAndTypeFlags.NonPublic);
				Type[]				types = assembly.GetTypes();
				
				foreach (Type type in types) {
					if ((type.Namespace == null) || (type.Namespace.Length == 0))
						continue;
					
					//get namespaces
					if ((currentFlags & IntelliPromptNamespaceAndTypeFlags.Namespaces) == IntelliPromptNamespaceAndTypeFlags.Namespaces) {
						if ((type.IsNotPublic) && (includeNonPublic)) {
							if (!itemNamespaceNames.Contains(type.Namespace))
								itemNamespaceNames.Add(type.Namespace);
						}
						else if ((type.IsPublic) && (includePublic)) {
							if (!itemNamespaceNames.Contains(type.Namespace))
								itemNamespaceNames.Add(type.Namespace);
						}
					}
					
					//get types
					if ((currentFlags & IntelliPromptNamespaceAndTypeFlags.Types) != IntelliPromptNamespaceAndTypeFlags.Types) continue;
					if ((mustInheritFrom != null) && ((type == mustInheritFrom) || (!mustInheritFrom.IsAssignableFrom(type)))) continue;

					foreach (string namespaceName in namespaceNames) {
						if (string.Compare(type.Namespace, namespaceName, ignoreCase) != 0)
							continue;

						int icon = -1;

						if (type.IsEnum) {
							if ((type.IsNotPublic) && (includeNonPublic))
								icon = (int)IconResource.InternalEnumeration;
							else if ((type.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicEnumeration;
						}
						else if (type.IsInterface) {
							if ((type.IsNotPublic) && (includeNonPublic))
								icon = (int)IconResource.InternalInterface;
							else if ((type.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicInterface;
						}
						else if (type.IsValueType) {
							if ((type.IsNotPublic) && (includeNonPublic))
								icon = (int)IconResource.InternalStructure;
							else if ((type.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicStructure;
						}
						else if (type.IsSubclassOf(typeof(Delegate))) {
							if ((type.IsNotPublic) && (includeNonPublic))
								icon = (int)IconResource.InternalDelegate;
							else if ((type.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicDelegate;
						}
						else {
							if ((type.IsNotPublic) && (includeNonPublic))
								icon = (int)IconResource.InternalClass;
							else if ((type.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicClass;
						}
						
						if (icon != -1) {
							//strip any reflection "Attribute" postfixes
							if ((cleanAttributeNames) && (type.IsSubclassOf(typeof(Attribute))) && (type.Name.Length > 9) && (type.Name.EndsWith("Attribute")))
								items.Add(new IntelliPromptMemberListItem(type.Name.Substring(0, type.Name.Length - 9), icon, type));
							else
								items.Add(new IntelliPromptMemberListItem(type.Name, icon, type));
						}

						break;
					}
				}
			}

			//get the namespace items that lie directly below the requested namespaces
			foreach (string itemNamespaceName in itemNamespaceNames) {
				string namespaceText = itemNamespaceName;
				foreach (string namespaceName in namespaceNames) {
					if (namespaceName.Length > 0) {
						if (namespaceName.Length >= namespaceText.Length)
							continue;
						if (string.Compare(namespaceText.Substring(0, namespaceName.Length + 1), namespaceName + ".", ignoreCase) != 0)
							continue;
						namespaceText = namespaceText.Substring(namespaceName.Length + 1);
					}

					int dotIndex = namespaceText.IndexOf(".");
					if (dotIndex != -1)
						namespaceText = namespaceText.Substring(0, dotIndex);

					if (!itemNamespaces.Contains(namespaceText)) {
						itemNamespaces.Add(namespaceText);
						if (namespaceName.Length > 0)
							itemTypes.Add(namespaceName + "." + namespaceText);
						else
							itemTypes.Add(namespaceText);
					}
					break;
				}
			}
			
			for (int i = 0; i < itemNamespaces.Count; i++) 
				items.Add(new IntelliPromptMemberListItem(itemNamespaces[i], (int)IconResource.Namespace, itemTypes[i]));

			IntelliPromptMemberListItem[] result = new IntelliPromptMemberListItem[items.Count];
			if (items.Count > 0)
				items.CopyTo(0, result, 0, items.Count);
			return result;
		}

		/// <summary>
		/// Returns the item data array representing a list of the provided type's members.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> whose members are to be reflected.</param>
		/// <param name="flags">An <see cref="IntelliPromptTypeMemberFlags"/> flag value specifying what members should be reflected.</param>
		/// <returns>An array of <see cref="IntelliPromptMemberListItem"/> objects from reflecting a <see cref="Type"/> instance's members.</returns>
		public static IntelliPromptMemberListItem[] GetItemReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags) {
			StringCollection	memberNames = new StringCollection();
			ArrayList			items = new ArrayList();
			bool				isEnum = type.IsEnum;
			BindingFlags		bindingFlags = BindingFlags.FlattenHierarchy;
			bool				includePublic = ((flags & IntelliPromptTypeMemberFlags.Public) == IntelliPromptTypeMemberFlags.Public);
			bool				includeFamily = ((flags & IntelliPromptTypeMemberFlags.Family) == IntelliPromptTypeMemberFlags.Family);
			bool				includeAssembly = ((flags & IntelliPromptTypeMemberFlags.Assembly) == IntelliPromptTypeMemberFlags.Assembly);
			bool				includePrivate = ((flags & IntelliPromptTypeMemberFlags.Private) == IntelliPromptTypeMemberFlags.Private);

			if (includePublic)
				bindingFlags |= BindingFlags.Public;
			if ((includeFamily) || (includeAssembly) || (includePrivate))
				bindingFlags |= BindingFlags.NonPublic;
			if ((flags & IntelliPromptTypeMemberFlags.Instance) == IntelliPromptTypeMemberFlags.Instance)
				bindingFlags |= BindingFlags.Instance;
			if ((flags & IntelliPromptTypeMemberFlags.Static) == IntelliPromptTypeMemberFlags.Static)
				bindingFlags |= BindingFlags.Static;

			bool nonPublic = ((bindingFlags & BindingFlags.NonPublic) == BindingFlags.NonPublic);

			MemberInfo[] members = type.GetMembers(bindingFlags);
			foreach (MemberInfo member in members) {
				int				icon = -1;
				string			name = member.Name;
				FieldInfo		fieldInfo;
				MethodBase		methodBase;
				PropertyInfo	propertyInfo;
				Type			nestedType;

				if (name.StartsWith("op_"))
					continue;

				switch (member.MemberType.ToString().ToLower()) {
					case "event":
						if (isEnum)
							continue;

						if ((flags & IntelliPromptTypeMemberFlags.Events) != IntelliPromptTypeMemberFlags.Events)
							continue;

						//add event access
						methodBase = ((EventInfo)member).GetAddMethod(nonPublic);
						if ((methodBase.IsFamily) && (includeFamily))
							icon = (int)IconResource.ProtectedEvent;
						else if ((methodBase.IsFamilyOrAssembly || methodBase.IsFamilyAndAssembly || methodBase.IsAssembly) && (includeAssembly))
							icon = (int)IconResource.InternalEvent;
						else if ((methodBase.IsPrivate) && (includePrivate))
							icon = (int)IconResource.PrivateEvent;
						else if ((methodBase.IsPublic) && (includePublic))
							icon = (int)IconResource.PublicEvent;
						break;
					case "field":
						//get fields
						fieldInfo = (FieldInfo)member;

						if ((fieldInfo.IsLiteral) || (fieldInfo.IsInitOnly)) {
							//constants
							if ((flags & IntelliPromptTypeMemberFlags.Constants) != IntelliPromptTypeMemberFlags.Constants)
								continue;

							if ((fieldInfo.IsFamily) && (includeFamily))
								icon = (int)IconResource.ProtectedConstant;
							else if ((fieldInfo.IsFamilyOrAssembly || fieldInfo.IsFamilyAndAssembly || fieldInfo.IsAssembly) && (includeAssembly))
								icon = (int)IconResource.InternalConstant;
							else if ((fieldInfo.IsPrivate) && (includePrivate))
								icon = (int)IconResource.PrivateConstant;
							else if ((fieldInfo.IsPublic) && (includePublic))
								icon = (int)(isEnum ? IconResource.EnumerationItem : IconResource.PublicConstant);
						}
						else {
							if ((flags & IntelliPromptTypeMemberFlags.Fields) != IntelliPromptTypeMemberFlags.Fields)
								continue;

							if ((fieldInfo.IsFamily) && (includeFamily))
								icon = (int)IconResource.ProtectedField;
							else if ((fieldInfo.IsFamilyOrAssembly || fieldInfo.IsFamilyAndAssembly || fieldInfo.IsAssembly) && (includeAssembly))
								icon = (int)IconResource.InternalField;
							else if ((fieldInfo.IsPrivate) && (includePrivate))
								icon = (int)IconResource.PrivateField;
							else if ((fieldInfo.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicField;
						}
						break;
					case "property":
						if (isEnum)
							continue;

						if ((flags & IntelliPromptTypeMemberFlags.Properties) != IntelliPromptTypeMemberFlags.Properties)
							continue;

						if (name.StartsWith("get_"))
							name = name.Substring(4);
						else if (name.StartsWith("set_"))
							name = name.Substring(4);

						//get properties
						propertyInfo = (PropertyInfo)member;

						methodBase = propertyInfo.GetGetMethod(nonPublic);
						if (methodBase == null)
							methodBase = propertyInfo.GetSetMethod(nonPublic);

						if ((methodBase.IsFamily) && (includeFamily))
							icon = (int)IconResource.ProtectedProperty;
						else if ((methodBase.IsFamilyOrAssembly || methodBase.IsFamilyAndAssembly || methodBase.IsAssembly) && (includeAssembly))
							icon = (int)IconResource.InternalProperty;
						else if ((methodBase.IsPrivate) && (includePrivate))
							icon = (int)IconResource.PrivateProperty;
						else if ((methodBase.IsPublic) && (includePublic))
							icon = (int)IconResource.PublicProperty;
						break;
					default:
						if (member.MemberType == MemberTypes.Method) {
							if (isEnum)
								continue;

							if (name.StartsWith("get_"))
								continue;
							else if (name.StartsWith("set_"))
								continue;
							else if (name.StartsWith("add_"))
								continue;
							else if (name.StartsWith("remove_"))
								continue;
							else if (name.StartsWith("raise_"))
								continue;

							if ((flags & IntelliPromptTypeMemberFlags.Methods) != IntelliPromptTypeMemberFlags.Methods)
								continue;

							//get methods
							methodBase = (MethodBase)member;

							if ((methodBase.IsFamily) && (includeFamily))
								icon = (int)IconResource.ProtectedMethod;
							else if ((methodBase.IsFamilyOrAssembly || methodBase.IsFamilyAndAssembly || methodBase.IsAssembly) && (includeAssembly))
								icon = (int)IconResource.InternalMethod;
							else if ((methodBase.IsPrivate) && (includePrivate))
								icon = (int)IconResource.PrivateMethod;
							else if ((methodBase.IsPublic) && (includePublic))
								icon = (int)IconResource.PublicMethod;
						}
						else if (member.MemberType == MemberTypes.NestedType) {
							if (isEnum)
								continue;

							if ((flags & IntelliPromptTypeMemberFlags.NestedTypes) != IntelliPromptTypeMemberFlags.NestedTypes)
								continue;

							//get nested types
							nestedType = (Type)member;
							bool isNestedAssembly = (nestedType.IsNestedFamORAssem || nestedType.IsNestedFamANDAssem || nestedType.IsNestedAssembly);

							if (nestedType.IsEnum) {
								if ((nestedType.IsNestedFamily) && (includeFamily))
									icon = (int)IconResource.ProtectedEnumeration;
								else if ((isNestedAssembly) && (includeAssembly))
									icon = (int)IconResource.InternalEnumeration;
								else if ((nestedType.IsNestedPrivate) && (includePrivate))
									icon = (int)IconResource.PrivateEnumeration;
								else if ((nestedType.IsNestedPublic) && (includePublic))
									icon = (int)IconResource.PublicEnumeration;
							}
							else if (nestedType.IsInterface) {
								if ((nestedType.IsNestedFamily) && (includeFamily))
									icon = (int)IconResource.ProtectedInterface;
								else if ((isNestedAssembly) && (includeAssembly))
									icon = (int)IconResource.InternalInterface;
								else if ((nestedType.IsNestedPrivate) && (includePrivate))
									icon = (int)IconResource.PrivateInterface;
								else if ((nestedType.IsNestedPublic) && (includePublic))
									icon = (int)IconResource.PublicInterface;
							}
							else if (nestedType.IsValueType) {
								if ((nestedType.IsNestedFamily) && (includeFamily))
									icon = (int)IconResource.ProtectedStructure;
								else if ((isNestedAssembly) && (includeAssembly))
									icon = (int)IconResource.InternalStructure;
								else if ((nestedType.IsNestedPrivate) && (includePrivate))
									icon = (int)IconResource.PrivateStructure;
								else if ((nestedType.IsNestedPublic) && (includePublic))
									icon = (int)IconResource.PublicStructure;
							}
							else if (nestedType.IsSubclassOf(typeof(Delegate))) {
								if ((nestedType.IsNestedFamily) && (includeFamily))
									icon = (int)IconResource.ProtectedDelegate;
								else if ((isNestedAssembly) && (includeAssembly))
									icon = (int)IconResource.InternalDelegate;
								else if ((nestedType.IsNestedPrivate) && (includePrivate))
									icon = (int)IconResource.PrivateDelegate;
								else if ((nestedType.IsNestedPublic) && (includePublic))
									icon = (int)IconResource.PublicDelegate;
							}
							else {
								if ((nestedType.IsNestedFamily) && (includeFamily))
									icon = (int)IconResource.ProtectedClass;
								else if ((isNestedAssembly) && (includeAssembly))
									icon = (int)IconResource.InternalClass;
								else if ((nestedType.IsNestedPrivate) && (includePrivate))
									icon = (int)IconResource.PrivateClass;
								else if ((nestedType.IsNestedPublic) && (includePublic))
									icon = (int)IconResource.PublicClass;
							}
						}
						break;
				}

				if (icon == -1)
					continue;

				// Check if this member name has already been used.
				if (memberNames.Contains(name))
					continue;

				memberNames.Add(name);
				items.Add(new IntelliPromptMemberListItem(name, icon, member));
			}
			
			IntelliPromptMemberListItem[] result = new IntelliPromptMemberListItem[items.Count];
			if (items.Count > 0)
				items.CopyTo(0, result, 0, items.Count);
			return result;
		}
		
		/// <summary>
		/// Aborts the member list.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Abort() {
			if (this.popup == null)
				return;
			
			if (this.popup.Visible) {
				this.popup.DialogResult = DialogResult.Cancel;
				this.popup.HidePopup();
			}
		}
		
		/// <summary>
		/// Adds the specified item to the array.
		/// </summary>
		/// <param name="item">The <see cref="IntelliPromptMemberListItem"/> to add.</param>
		public void Add(IntelliPromptMemberListItem item) {
			this.CreatePopup();
			popup.GetListBox().Items.Add(item);
		}

		/// <summary>
		/// Adds the specified objects to the end of the internal collection.
		/// </summary>
		/// <param name="items">An array of <see cref="IntelliPromptMemberListItem"/> objects to add to the end of the internal collection.</param>
		public void AddRange(IntelliPromptMemberListItem[] items) {
			this.CreatePopup();
			
			if (items != null) {
				if (items.Length > 0)
					popup.GetListBox().Items.AddRange(items);
			}
		}

		/// <summary>
		/// Adds the item data array representing a list of namespaces and types for the given arguments to the member list.
		/// </summary>
		/// <param name="assemblies">An array of <see cref="Assembly"/> objects containing a list of assemblies to reflect.</param>
		/// <param name="flags">An array of <see cref="IntelliPromptNamespaceAndTypeFlags"/> objects corresponding with the <paramref name="assemblies"/> parameter.</param>
		/// <param name="namespaceNames">A <see cref="StringCollection"/> of namespaces to reflect.  If this is <c>null</c> or the collection is empty, all the namespaces in the assemblies will be reflected and added to the list.</param>
		/// <param name="mustInheritFrom">A <see cref="Type"/> instance defining the base class or interface that all reflected types must inherit or implement, respectively.</param>
		/// <param name="ignoreCase">Whether to ignore case when comparing the entries in the <paramref name="namespaceNames"/> parameter.</param>
		/// <remarks>If the <paramref name="assemblies"/> and <paramref name="flags"/> arrays are different lengths, an <see cref="ApplicationException"/> will be raised.</remarks>
		public void AddReflectionForAssemblyNamespacesAndTypes(Assembly[] assemblies, IntelliPromptNamespaceAndTypeFlags[] flags, StringCollection namespaceNames, Type mustInheritFrom, bool ignoreCase) {
			AddRange(GetItemReflectionForAssemblyNamespacesAndTypes(assemblies, flags, namespaceNames, mustInheritFrom, ignoreCase));
		}
		
		/// <summary>
		/// Adds the item data array representing a list of the provided type's members to the member list.
		/// </summary>
		/// <param name="type">The <see cref="Type"/> whose members are to be reflected.</param>
		/// <param name="flags">An <see cref="IntelliPromptTypeMemberFlags"/> flag value specifying what members should be reflected.</param>
		public void AddReflectionForTypeMembers(Type type, IntelliPromptTypeMemberFlags flags) {
			AddRange(GetItemReflectionForTypeMembers(type, flags));
		}

		/// <summary>
		/// Gets or sets a <see cref="CharClass"/> object defining the characters that will lead to items in the list being highlighted.
		/// </summary>
		/// <value>A <see cref="CharClass"/> object defining the characters that will lead to items in the list being highlighted.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public CharClass AllowedCharacters {
			get { return this.allowedCharacters; }
			set {
				if (value == null) throw new ArgumentNullException();
				this.allowedCharacters = value; 
			}
		}
		
		/// <summary>
		/// Resets the <see cref="AllowedCharacters"/> property to its default value.
		/// </summary>
		public virtual void ResetAllowedCharacters() {
			this.AllowedCharacters = new CharClass('_');
		}

		/// <summary>
		/// Gets or sets whether to match items using case sensitive comparisons.
		/// </summary>
		/// <value><c>true</c> if match items using case sensitive comparisons; otherwise, <c>false</c>. The default is <c>true</c>.</value>
		[Description("Whether to match items using case sensitive comparisons."), DefaultValue(true), Category("Behavior")]
		public bool CaseSensitiveMatch {
			get { 
				if (this.popup != null)
					return this.popup.GetListBox().CaseSensitiveMatch;
				else 
					return true; 
			}
			set {
				this.CreatePopup();
				this.popup.GetListBox().CaseSensitiveMatch = value;
			}
		}

		/// <summary>
		/// Removes all items from the member list.
		/// </summary>
		public void Clear() {
			if (popup != null)
				popup.GetListBox().Items.Clear();
		}

		/// <summary>
		/// Completes the member list.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Complete() {
			if (this.popup == null)
				return;

			if (!popup.Visible)
				return;
			
			if (popup.GetListBox().SelectedIndex == -1) {
				Abort();
				return;
			}
		
			popup.DialogResult = DialogResult.OK;
			popup.HidePopup();
		}

		/// <summary>
		/// Completes the word at the specified offset and length.
		/// </summary>
		/// <param name="offset">The character offset to insert the list selection.</param>
		/// <param name="length">The number of characters to be deleted after the offset.</param>
		/// <returns><c>true</c> if the match if successful; otherwise, <c>false</c>.</returns>
		public bool CompleteWord(int offset, int length) {
			string matchSubstring;
			string itemText;
			bool nextItemMatches;

			if (this.popup == null)
				return false;
			if (this.popup.GetListBox().Items.Count == 0)
				throw new ApplicationException(SR.GetString("IntelliPrompt.NoItemsInListMembers"));

			this.view = this.intelliPrompt.SyntaxEditor.SelectedView;
			startOffset = offset;
			autoCompleteLength = length;

			if (offset < 0) throw new ApplicationException(SR.GetString("Global.ArgumentMustBeGreaterThanOrEqualTo0Error"));
			if (length < 0) throw new ApplicationException(SR.GetString("Global.ArgumentMustBeGreaterThanOrEqualTo0Error"));

			if (length > 0)
				matchSubstring = this.view.SyntaxEditor.Document.GetSubstring(offset, length);
			else
				matchSubstring = string.Empty;

			this.text = matchSubstring;

			this.popup.GetListBox().SelectMatchingItem(matchBasedOnItemPreText, this.visibleItemCount, matchSubstring);

			if ((popup.GetListBox().SelectedIndex != -1) && (!this.popup.GetListBox().IsSelectionVirtual)) {
				//only complete when the following item doesn't match as well
				nextItemMatches = false;
				int nextIndex = popup.GetListBox().SelectedIndex + 1;
				if (nextIndex < popup.GetListBox().Items.Count) {
					itemText = popup.GetListBox().GetItemText(popup.GetListBox().Items[nextIndex]);
					if (matchSubstring.Length <= itemText.Length)
						nextItemMatches = (string.Compare(matchSubstring, itemText.Substring(0, matchSubstring.Length), true) == 0);
				}

				if (!nextItemMatches) {
					if (this.Visible)
						this.Complete();
					else
						this.InsertSelectedItem();
					return true;
				}
			}

			if (!this.Visible)
				this.Show(offset, length);

			return false;
		}
		
		/// <summary>
		/// Determines whether the array contains a specified value.
		/// </summary>
		/// <param name="value">The <see cref="IntelliPromptMemberListItem"/> to locate in the <see cref="IntelliPromptMemberList"/>.</param>
		/// <returns><c>true</c> if the <see cref="IntelliPromptMemberListItem"/> is found in the <see cref="IntelliPromptMemberList"/>; otherwise, <c>false</c>.</returns>
		public virtual bool Contains(IntelliPromptMemberListItem value) {
			if (this.IndexOf(value) == -1)
				return false;
			else
				return true;
		}
		
		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		/// <value>The context.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public object Context {
			get { return context; }
			set { context = value; }
		}

		/// <summary>
		/// Copies the <see cref="IntelliPromptMemberList"/> values to a one-dimensional <see cref="System.Array"/> instance at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the values copied from <see cref="IntelliPromptMemberList"/>.</param>
		/// <param name="startIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
		public virtual void CopyTo(Array array, int startIndex) {
			this.CreatePopup();
			
			for (int i = 0; i < this.Count; i++)
				array.SetValue(popup.GetListBox().Items[i], startIndex + i);
		}
		
		/// <summary>
		/// Gets the number of items in the member list.
		/// </summary>
		/// <value>The number of elements contained in the member list.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual int Count {
			get {
				if (popup != null)
					return popup.GetListBox().Items.Count;
				else 
					return 0;
			}
		}

		/// <summary>
		/// Gets or sets the font for the list's description tip.
		/// </summary>
		/// <value>The <see cref="Font"/> to use for the list's description tip.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Font DescriptionTipFont {
			get { 
				this.CreatePopup();
				return this.popup.GetDescriptionTipFont();
			}
			set {
				this.CreatePopup();
				this.popup.SetDescriptionTipFont(value);
			}
		}
		
		/// <summary>
		/// Releases the unmanaged resources used by this instance and optionally releases the managed resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.mouseHook != null) {
					this.mouseHook.Dispose();
					this.mouseHook = null;
				}

				this.view = null;
				if (this.popup != null) {
					this.popup.Hiding-=new EventHandler(this.popup_Hiding);
					this.popup.Dispose();
					this.popup = null;
				}
			}
			base.Dispose (disposing);
		}
		
		/// <summary>
		/// Gets or sets the <see cref="Font"/> used by the list.
		/// </summary>
		/// <value>The <see cref="Font"/> object currently assigned to the control.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Font Font {
			get { 
				this.CreatePopup();
				return this.popup.GetListBox().Font;
			}
			set {
				this.CreatePopup();
				this.popup.GetListBox().Font = value;
			}
		}
		
		/// <summary>
		/// Returns an enumerator that can iterate through the member list.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> instance that is used to iterate through the member list.</returns>
		public virtual IEnumerator GetEnumerator() {
			this.CreatePopup();
			return this.popup.GetListBox().Items.GetEnumerator();
		}

		/// <summary>
		/// Gets or sets whether to hide the member list when the parent form is deactivated.
		/// </summary>
		/// <value><c>true</c> if hide the member list when the parent form is deactivated; otherwise, <c>false</c>. The default is <c>true</c>.</value>
		[Description("Whether to hide the member list when the parent form is deactivated."), DefaultValue(true), Category("Behavior")]
		public bool HideOnParentFormDeactivate {
			get { return this.hideOnParentFormDeactivate; }
			set { this.hideOnParentFormDeactivate = value; }
		}

		/// <summary>
		/// Gets or sets the list icons.
		/// </summary>
		/// <value>An <see cref="ImageList"/> containing icons for the list.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ImageList ImageList {
			get {
				if (popup != null)
					return popup.GetListBox().ImageList;
				else
					return null;
			}
			set {
				this.CreatePopup();
				popup.GetListBox().ImageList = value;
			}
		}
		
		/// <summary>
		/// Searches for the specified <see cref="IntelliPromptMemberListItem"/> and returns the zero-based index of that item.
		/// </summary>
		/// <param name="value">The <see cref="IntelliPromptMemberListItem"/> to locate in the <see cref="IntelliPromptMemberList"/>.</param>
		/// <returns>The zero-based index of the item found in the <see cref="IntelliPromptMemberList"/>.  If the <paramref name="value"/> was not found, -1 is returned.</returns>
		public virtual int IndexOf(IntelliPromptMemberListItem value) {
			if (this.popup != null)
				return popup.GetListBox().Items.IndexOf(value);
			else
				return -1;
		}
		
		/// <summary>
		/// Gets whether the selection is virtual.
		/// </summary>
		/// <value><c>true</c> if the selection is virtual; otherwise, <c>false</c>.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSelectionVirtual {
			get { 
				if (this.popup != null)
					return this.popup.GetListBox().IsSelectionVirtual;
				else
					return false; 
			}
		}
		
		/// <summary>
		/// Gets whether access to the member list is synchronized (thread safe).
		/// </summary>
		/// <value><c>true</c> if access to the member list is synchronized; otherwise, <c>false</c>; default = <c>false</c>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual bool IsSynchronized {
			get { return false; }
		}
		
		/// <summary>
		/// Gets or sets whether to match typed text to an item's <see cref="IntelliPromptMemberListItem.AutoCompletePreText"/>.
		/// </summary>
		/// <value><c>true</c> if match typed text to an item's <see cref="IntelliPromptMemberListItem.AutoCompletePreText"/>; otherwise, <c>false</c>. The default is <c>true</c>.</value>
		[Description("Whether to match typed text to an item's AutoCompletePreText."), DefaultValue(true), Category("Behavior")]
		public bool MatchBasedOnItemPreText {
			get { return this.matchBasedOnItemPreText; }
			set { this.matchBasedOnItemPreText = value; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="IntelliPromptMemberList"/>.
		/// </summary>
		/// <param name="item">The <see cref="IntelliPromptMemberListItem"/> to remove from the member list.</param>
		public void Remove(IntelliPromptMemberListItem item) {
			if (this.popup != null)
				popup.GetListBox().Items.Remove(item);
		}

		/// <summary>
		/// Removes an item at the specified index.
		/// </summary>
		/// <param name="index">The index to remove.</param>
		public void RemoveAt(int index) {
			if (this.popup != null)
				popup.GetListBox().Items.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets the selected member list item.
		/// </summary>
		/// <value>The <see cref="IntelliPromptMemberListItem"/> that is selected in the member list.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IntelliPromptMemberListItem SelectedItem {
			get { 
				if (this.popup != null)
					return (IntelliPromptMemberListItem)popup.GetListBox().SelectedItem;
				else
					return null;
			}
			set {
				this.CreatePopup();
				popup.GetListBox().SelectedItem = value;
			}
		}

		/// <overload>Shows the member list relative to the cursor.</overload>
		/// <summary>
		/// Shows the member list relative to the cursor.
		/// </summary>
		public void Show() {
			this.Show(this.intelliPrompt.SyntaxEditor.SelectedView.Selection.EndOffset, 0);
		}

		/// <summary>
		/// Shows the member list at the specified offset relative to the editor.
		/// </summary>
		/// <param name="offset">The offset to show the list.</param>
		/// <param name="length">The number of characters to be deleted after the offset when a selection is made.</param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Show(int offset, int length) {
			this.CreatePopup();		
			
			// Do not show list if there are no items.
			if (this.popup.GetListBox().Items.Count <= 0)
				throw new ApplicationException(SR.GetString("IntelliPrompt.NoItemsInListMembers"));

			bool	originalFocus = this.intelliPrompt.SyntaxEditor.Focused;
			
			this.view = this.intelliPrompt.SyntaxEditor.SelectedView;
			startOffset = offset;
			autoCompleteLength = length;

			if (offset < 0) throw new ApplicationException(SR.GetString("Global.ArgumentMustBeGreaterThanOrEqualTo0Error"));
			if (length < 0) throw new ApplicationException(SR.GetString("Global.ArgumentMustBeGreaterThanOrEqualTo0Error"));

			string matchSubstring;
			if (length > 0)
				matchSubstring = this.view.SyntaxEditor.Document.GetSubstring(offset, length);
			else
				matchSubstring = string.Empty;

			this.text = matchSubstring;

			this.popup.GetListBox().SelectMatchingItem(matchBasedOnItemPreText, this.visibleItemCount, matchSubstring);

			if (this.Visible)
				return;

			Rectangle charRect;

			charRect = this.view.GetCharacterBounds(offset);

			//Determine the size of the list
			int width = this.popup.GetListBox().IdealWidth + 8 + SystemInformation.VerticalScrollBarWidth;
			int height;
			if (this.popup.GetListBox().Items.Count > this.visibleItemCount)
				height = this.popup.GetListBox().ItemHeight * this.visibleItemCount;
			else
				height = this.popup.GetListBox().ItemHeight * this.popup.GetListBox().Items.Count;
			Size size = new Size(width, height + 8);
			
			//Determine the location to show
			Point	location;
			
			if (intelliPrompt.ParameterInfo.Visible) {
				location = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point((charRect.Left - 6), charRect.Top - size.Height));

				Screen aScreen = Screen.FromPoint(location);
				if (location.Y < aScreen.WorkingArea.Top)
					location = new Point(location.X, this.intelliPrompt.ParameterInfo.Bounds.Bottom + 1);
			}
			else
				location = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(charRect.Left - 6, charRect.Bottom));
			
			//adjust the location if it's off the screen
			if (this.ImageList != null)
				location.X -= this.ImageList.ImageSize.Width + 3;
			Screen screen = Screen.FromPoint(location);
			if (location.X + size.Width >= screen.WorkingArea.Right)
				location.X = screen.WorkingArea.Right - size.Width - 1;
			if (location.X < screen.WorkingArea.Left)
				location.X = screen.WorkingArea.Left;
				
			if (location.Y + size.Height >= screen.WorkingArea.Bottom)
				location.Y = (location.Y - charRect.Height) - size.Height - 1;
			if (location.Y < screen.WorkingArea.Top)
				location.Y = screen.WorkingArea.Top;

			//show the popup
			this.popup.Bounds = new Rectangle(location, size);
			this.popup.DialogResult = DialogResult.None;
			this.popup.ShowPopup(this.intelliPrompt.SyntaxEditor, false);
			if (this.popup.Size != size)
				this.popup.Size = size;

			if (originalFocus)
				this.intelliPrompt.SyntaxEditor.Focus();
			
			if (this.mouseHook == null)
				this.mouseHook = new MouseHook(this);
			this.intelliPrompt.SyntaxEditor.RegisterActivationListener(this);
		}

		/// <summary>
		/// Gets or sets whether to auto-sort the contents of the list.
		/// </summary>
		/// <value><c>true</c> if the list contents are sorted; otherwise, <c>false</c>.  The default is <c>true</c>.</value>
		[DefaultValue(true), Category("Behavior"), Description("Whether to auto-sort the contents of the list.")]
		public bool Sorted {
			get { 
				if (this.popup != null)
					return this.popup.GetListBox().Sorted;
				else
					return true;
			}
			set {
				this.CreatePopup();
				this.popup.GetListBox().Sorted = value; 
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the member list.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the member list.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public virtual object SyncRoot {
			get { return null; }
		}
		
		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>The tag.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}
		
		/// <summary>
		/// Gets an item at the specified index in the array.
		/// </summary>
		/// <value>A specific <see cref="IntelliPromptMemberListItem"/> in the member list.</value>
		public IntelliPromptMemberListItem this[int index] {
			get { 
				if (this.popup != null)
					return (IntelliPromptMemberListItem)popup.GetListBox().Items[index];
				else
					return null; 
			}
			set {
				this.CreatePopup();
				popup.GetListBox().Items[index] = value;
			}
		}
		
		/// <summary>
		/// Updates the member list description tip.
		/// </summary>
		public void UpdateDescriptionTip() {
			if (this.popup != null)
				this.popup.UpdateDescriptionTip();
		}

		/// <summary>
		/// Gets whether the member list window is visible.
		/// </summary>
		/// <value><c>true</c> if the member list window is visible; otherwise, <c>false</c>;.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Visible {
			get { 
				if (this.popup != null)
					return popup.Visible;
				else
					return false; 
			}
		}
	}
}
