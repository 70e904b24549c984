/*
 * These tests drive the IntelliPrompt member list, parameter info and smart tags on a TestEditor
 * placed in a shown form, with keys typed and pressed through the editor. Run builds the form and
 * editor for each test, and Fill loads four member items in unsorted order. Popup reads private
 * fields by reflection to reach the popup controls, the description tip and the smart tag popup,
 * so the tests can check them or raise their clicks. The mouse hook is driven by calling the
 * list's IMouseHookCallback directly with screen points, and the auto-hide test pumps messages
 * until its timer fires.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.Win32;
using Xunit;

namespace SyntaxEditor.Tests {
	public class IntelliPromptTests {

		// An editor on a shown form; keys go through the control's own key handlers.
		static void Run(string marked, Action<TestEditor> test) {
			// The using block disposes the form, and the editor with it, once test returns, even
			// when an assertion throws.
			using (Form form = new Form()) {
				TestEditor editor = new TestEditor(marked) { Dock = DockStyle.Fill };
				form.Controls.Add(editor);
				form.Show();
				editor.Focus();
				test(editor);
			}
		}

		static void Fill(TestEditor editor) {
			// Only Beta has a description, which the description tip test relies on. The list
			// shows the items sorted, so Alpha comes first.
			editor.IntelliPrompt.MemberList.AddRange(new[] { new IntelliPromptMemberListItem("Gamma", 0), new IntelliPromptMemberListItem("Alpha", 0),
				new IntelliPromptMemberListItem("BetaMax", 0), new IntelliPromptMemberListItem("Beta", 0, "The second letter") });
		}

		[Fact]
		public void MemberListFiltersWhileTypingAndCommitsUndoably() {
			Run("x.|", editor => {
				string closed = null;
				editor.IntelliPromptMemberListClosed += (s, e) => closed = "cancel=" + e.Cancel;
				IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
				Fill(editor);
				list.Show();
				Assert.True(list.Visible);
				Assert.Equal("Alpha", list[0].Text);
				// TopIndex 0 means the list box in the popup starts scrolled to its first item.
				Assert.Equal(0, ((ListBox)((Control)Popup(list, "popup")).Controls[0]).TopIndex);

				// Typed text picks items by prefix ignoring case: "be" selects Beta, which sorts
				// before BetaMax, and "betaM" then selects BetaMax.
				editor.Type("be");
				Assert.Equal("Beta", list.SelectedItem.Text);
				Assert.False(list.IsSelectionVirtual);
				editor.Type("taM");
				Assert.Equal("BetaMax", list.SelectedItem.Text);

				// Enter replaces the typed "betaM" with the item's text and leaves the caret after
				// it, at offset 9.
				editor.Press(Keys.Enter);
				Assert.False(list.Visible);
				Assert.Equal("cancel=False", closed);
				Assert.Equal("x.BetaMax", editor.Document.GetText(LineTerminator.Newline));
				Assert.Equal(9, editor.SelectedView.Selection.EndOffset);

				// The commit is its own undo step, so one Undo brings back the typed text.
				editor.Document.UndoRedo.Undo();
				Assert.Equal("x.betaM", editor.Document.GetText(LineTerminator.Newline));
			});
		}

		[Theory]
		[InlineData("Bet", Keys.Escape, null, "x.Bet", true)]		// Esc aborts
		[InlineData("Bet", Keys.Tab, null, "x.Beta", false)]		// Tab commits
		[InlineData("Bet", Keys.None, "(", "x.Beta(", false)]		// a character outside a name commits, then is typed
		[InlineData("Bx", Keys.Enter, null, "x.Bx\n", true)]		// no match: the selection is virtual, Enter aborts and breaks the line
		[InlineData("Bx", Keys.None, ";", "x.Bx;", true)]		// ... and so does a character outside a name
		[InlineData("Al", Keys.Home, null, "x.Al", true)]			// the caret leaving the typed text aborts
		public void MemberListKeysCommitOrAbort(string typed, Keys key, string chars, string expected, bool aborted) {
			Run("x.|", editor => {
				bool? cancel = null;
				editor.IntelliPromptMemberListClosed += (s, e) => cancel = e.Cancel;
				Fill(editor);
				editor.IntelliPrompt.MemberList.Show();
				editor.Type(typed);
				if (key != Keys.None)
					editor.Press(key);
				if (chars != null)
					editor.Type(chars);
				Assert.False(editor.IntelliPrompt.MemberList.Visible);
				// The null default stays only if IntelliPromptMemberListClosed never fires, so
				// each case also proves the list was closed.
				Assert.Equal(aborted, cancel);
				Assert.Equal(expected, editor.Document.GetText(LineTerminator.Newline));
			});
		}

		// One match completes at once (CommandTests: Ctrl+Space); otherwise the list is shown
		[Theory]
		[InlineData("x Be", 2)]		// two matches
		[InlineData("x ", 0)]		// an empty word
		public void CompleteWordShowsTheListUnlessOneItemMatches(string text, int length) {
			Run(text + "|", editor => {
				Fill(editor);
				// With an empty word, or with "Be" matching both Beta and BetaMax, CompleteWord
				// returns false, leaves the text as it was and shows the list.
				Assert.False(editor.IntelliPrompt.MemberList.CompleteWord(2, length));
				Assert.Equal(text, editor.Document.GetText(LineTerminator.Newline));
				Assert.True(editor.IntelliPrompt.MemberList.Visible);
			});
		}

		[Fact]
		public void MemberListDescriptionTipAndMouseHook() {
			Run("x.|", editor => {
				int requested = 0;
				editor.IntelliPromptMemberListItemDescriptionRequested += (s, e) => requested++;
				IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
				Fill(editor);
				list.Show();
				// Beta carries its own description, so its tip shows without raising
				// DescriptionRequested. Moving to BetaMax raises the request once and hides the
				// tip.
				editor.Type("Beta");
				Control tip = (Control)Popup(Popup(list, "popup"), "descriptionTip");
				Assert.True(tip.Visible);
				Assert.Equal(0, requested);
				editor.Press(Keys.Down);
				Assert.Equal("BetaMax", list.SelectedItem.Text);
				Assert.Equal(1, requested);
				Assert.False(tip.Visible);

				// A click on the popup keeps the list, a click outside the editor and the popup aborts it
				IMouseHookCallback hook = list;
				Rectangle bounds = ((Control)Popup(list, "popup")).Bounds;
				hook.OnMouseHookEvent(new MouseHookEventArgs(WinApi.WM_LBUTTONDOWN, new Point(bounds.X + 5, bounds.Y + 5)));
				Assert.True(list.Visible);
				Rectangle editorBounds = editor.RectangleToScreen(editor.ClientRectangle);
				hook.OnMouseHookEvent(new MouseHookEventArgs(WinApi.WM_LBUTTONDOWN, new Point(editorBounds.Right + 50, editorBounds.Bottom + 50)));
				Assert.False(list.Visible);
			});
		}

		/// <summary>
		/// Popup reads a non-public instance field by name, letting tests chain from the list to
		/// its popup and on to the popup's own fields.
		/// </summary>
		static object Popup(object owner, string field) => owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

		/// <summary>
		/// Sample holds one public member of each kind. The protected Guarded, the operator and the
		/// property accessors must not turn into list items.
		/// </summary>
		public class Sample {
			public int Field;
			public const int Constant = 1;
			public int Property { get; set; }
			public event EventHandler Changed;
			public void Run() {}
			protected void Guarded() {}
			public static Sample operator +(Sample a, Sample b) => a;
			public enum Nested { One }
		}

		[Fact]
		public void ReflectionFillsTypeMembersWithTheirIcons() {
			Run("", editor => {
				IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
				// Each member kind must get its own image index, and the test asserts the exact
				// index for each.
				list.AddReflectionForTypeMembers(typeof(Sample), IntelliPromptTypeMemberFlags.AllMemberTypes | IntelliPromptTypeMemberFlags.Public | IntelliPromptTypeMemberFlags.Instance | IntelliPromptTypeMemberFlags.Static);
				var icons = list.Cast<IntelliPromptMemberListItem>().ToDictionary(item => item.Text, item => item.ImageIndex);
				Assert.Equal(11, icons["Field"]);
				Assert.Equal(3, icons["Constant"]);
				Assert.Equal(19, icons["Property"]);
				Assert.Equal(7, icons["Changed"]);
				Assert.Equal(15, icons["Run"]);
				Assert.Equal(38, icons["Nested"]);
				Assert.DoesNotContain("Guarded", icons.Keys);
				Assert.DoesNotContain(icons.Keys, name => name.StartsWith("op_") || name.StartsWith("get_"));
			});
		}

		[Fact]
		public void ReflectionFillsNamespacesAndTypes() {
			Assembly assembly = typeof(IntelliPromptMemberList).Assembly;
			IntelliPromptNamespaceAndTypeFlags flags = IntelliPromptNamespaceAndTypeFlags.Namespaces | IntelliPromptNamespaceAndTypeFlags.Types | IntelliPromptNamespaceAndTypeFlags.Public;
			// Filtering on "QuaneniaSoftware" returns its child namespace SyntaxEditor as an item.
			var top = IntelliPromptMemberList.GetItemReflectionForAssemblyNamespacesAndTypes(new[] { assembly }, new[] { flags }, new StringCollection { "QuaneniaSoftware" }, null, false);
			Assert.Equal(22, top.Single(item => item.Text == "SyntaxEditor").ImageIndex);
			// The second call passes the namespace in lower case with the last argument true and
			// still lists its types, each with the Type as its Tag.
			var types = IntelliPromptMemberList.GetItemReflectionForAssemblyNamespacesAndTypes(new[] { assembly }, new[] { flags }, new StringCollection { "quaneniasoftware.syntaxeditor" }, null, true);
			Assert.Equal(26, types.Single(item => item.Text == "SmartTag").ImageIndex);
			Assert.Equal(38, types.Single(item => item.Text == "IntelliPromptTypeMemberFlags").ImageIndex);
			Assert.Same(typeof(SmartTag), types.Single(item => item.Text == "SmartTag").Tag);
			Assert.DoesNotContain(types, item => item.Text == "MemberListPopup");
			// An interface as the base keeps the types that implement it
			var components = IntelliPromptMemberList.GetItemReflectionForAssemblyNamespacesAndTypes(new[] { assembly }, new[] { flags }, new StringCollection { "QuaneniaSoftware.SyntaxEditor" }, typeof(IComponent), false);
			Assert.Contains(components, item => item.Text == "SyntaxEditor");
			Assert.DoesNotContain(components, item => item.Text == "SmartTag");
			// An empty flags array makes the call throw ApplicationException.
			Assert.Throws<ApplicationException>(() => IntelliPromptMemberList.GetItemReflectionForAssemblyNamespacesAndTypes(new[] { assembly }, new IntelliPromptNamespaceAndTypeFlags[0], null, null, false));
		}

		[Fact]
		public void ParameterInfoFollowsTheDelimitersBeforeTheCaret() {
			Run("f|", editor => {
				int indexChanges = 0, selectionChanges = 0;
				editor.IntelliPromptParameterInfoParameterIndexChanged += (s, e) => indexChanges++;
				editor.IntelliPromptParameterInfoSelectedIndexChanged += (s, e) => selectionChanges++;
				IntelliPromptParameterInfo info = editor.IntelliPrompt.ParameterInfo;
				info.Info.Add("f(int a, int b, int c)");
				info.Info.Add("f(string s)");
				editor.Type("(");
				// The valid range is empty and starts just after "(", at offset 2.
				info.ValidTextRange = new TextRange(2, 2);
				info.Show(1);
				Assert.True(info.Visible);

				editor.Type("a,");
				Assert.Equal(1, info.ParameterIndex);
				// Only commas outside (), [] and {} count, so this text adds one to the index and
				// takes it to 2. The two index changes come from the two counted commas.
				editor.Type("g(b,c)+[d,e]+{h,i},");
				Assert.Equal(2, info.ParameterIndex);
				Assert.Equal(2, indexChanges);

				// Showing again keeps the range and the index the tip works on
				info.Show(1);
				// Down cycles through the two overloads and wraps from 1 back to 0, and Up goes
				// back to 1, which makes three selection changes.
				editor.Press(Keys.Down);
				Assert.Equal(1, info.SelectedIndex);
				editor.Press(Keys.Down);
				Assert.Equal(0, info.SelectedIndex);
				editor.Press(Keys.Up);
				Assert.Equal(1, info.SelectedIndex);
				Assert.Equal(3, selectionChanges);
				Assert.Equal("f(a,g(b,c)+[d,e]+{h,i},", editor.Document.GetText(LineTerminator.Newline));

				// The closing ")" hides the tip.
				editor.Type("x)");
				Assert.False(info.Visible);
			});
		}

		[Fact]
		public void ParameterInfoHidesWhenTheCaretLeavesItsRange() {
			Run("f(a|, b)", editor => {
				IntelliPromptParameterInfo info = editor.IntelliPrompt.ParameterInfo;
				info.Info.Add("f(a, b)");
				info.ValidTextRange = new TextRange(2, 6);
				info.Show(2);
				// Offset 5 lies after the comma in "f(a, b)", so the parameter index is 1.
				editor.Selection.StartOffset = 5;
				Assert.Equal(1, info.ParameterIndex);
				Assert.True(info.Visible);
				// Moving the caret out of the valid range hides the tip and marks the range as
				// deleted.
				editor.Selection.StartOffset = 0;
				Assert.False(info.Visible);
				Assert.True(info.ValidTextRange.IsDeleted);
			});
		}

		[Fact]
		public void SmartTagTracksShowsAndRaisesClicks() {
			Run("one two three", editor => {
				int clicks = 0;
				editor.IntelliPromptSmartTagClicked += (s, e) => clicks++;
				IntelliPromptSmartTag smartTags = editor.IntelliPrompt.SmartTag;
				SmartTag first = new SmartTag(), second = new SmartTag();
				// TextRange(7,4) is normalized to 4 to 7. The tags live as SmartTagSpanIndicators
				// in a "SmartTags" layer with priority 800, made on the first Add.
				smartTags.Add(first, new TextRange(7, 4));
				smartTags.Add(second, new TextRange(8, 13));
				SpanIndicatorLayer layer = editor.Document.SpanIndicatorLayers["SmartTags"];
				Assert.Equal(800, layer.Priority);
				Assert.Equal(new TextRange(4, 7), layer[0].TextRange);
				Assert.Same(second, ((SmartTagSpanIndicator)layer[1]).SmartTag);

				// The range 5 to 10 overlaps both 4-7 and 8-13, and both are replaced.
				smartTags.Add(second, new TextRange(5, 10));	// overlapping tags are replaced
				Assert.Equal(1, smartTags.Count);
				smartTags.Remove(second);
				// Removing the last tag removes the layer as well.
				Assert.Null(editor.Document.SpanIndicatorLayers["SmartTags"]);

				smartTags.Add(first, new TextRange(4, 7));
				smartTags.Show(4, first);
				Assert.True(smartTags.Visible);
				Assert.Same(first, smartTags.ActiveSmartTag);
				// OnClick is raised on the private popup, which fires
				// IntelliPromptSmartTagClicked.
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Popup(smartTags, "smartTagPopup"), new object[] { EventArgs.Empty });
				Assert.Equal(1, clicks);

				editor.Type("x");				// typing hides the popup but keeps the tags
				Assert.False(smartTags.Visible);
				Assert.Equal(1, smartTags.Count);
				smartTags.ClearOnDocumentModification = true;
				editor.Type("y");
				Assert.Equal(0, smartTags.Count);
			});
		}

		[Fact]
		public void SmartTagAutoHides() {
			Run("one two", editor => {
				IntelliPromptSmartTag smartTags = editor.IntelliPrompt.SmartTag;
				// AutoHideTimeout accepts 0 to 60000; the values just outside that range throw.
				Assert.Throws<ArgumentOutOfRangeException>(() => smartTags.AutoHideTimeout = 60001);
				Assert.Throws<ArgumentOutOfRangeException>(() => smartTags.AutoHideTimeout = -1);
				smartTags.AutoHideTimeout = 100;
				// The cursor is parked at the screen corner before the tag is shown.
				Cursor.Position = new Point(0, 0);
				smartTags.Show(4, new SmartTag());
				Assert.True(smartTags.Visible);
				// The loop polls for up to 40 × 25 ms, one second, pumping messages so the 100 ms
				// timer can hide the popup.
				for (int i = 0; (i < 40) && (smartTags.Visible); i++) {
					Thread.Sleep(25);
					Application.DoEvents();
				}
				Assert.False(smartTags.Visible);
			});
		}
	}
}
