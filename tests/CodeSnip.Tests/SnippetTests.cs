/*
 * Tests the Snippet menu, the form's buttons and the code box's context menu, each against a
 * repository of its own. The constructor builds the four-snippet repository with Ui.Repo, starts
 * MainFrm and opens the file through the Open menu by typing its path into the file dialog. Every
 * test therefore begins with A and D shown at the top level. Most tests choose a mode with a menu
 * handler, fill text boxes by field name and confirm with btnSave_Click. They then check both the
 * tree and what Stored reads back from disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CodeMgr;
using Xunit;

namespace CodeSnip.Tests
{
	/// <summary>The Snippet menu's jobs and the form's buttons, on a repository opened as a user opens it.</summary>
	public class SnippetTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own Ui, folder and
		/// Options.ini; Dispose hides the form and deletes the folder.
		/// </summary>
		private readonly Ui ui = new Ui();
		private readonly string repo;

		public SnippetTests()
		{
			repo = ui.Repo("r.xml");
			ui.Start();
			Ui.Answering(() => ui.Click("menuItemOpen_Click"), repo);
		}

		public void Dispose()
		{
			ui.Dispose();
		}

		private TNode Stored(string title)
		{
			// Reads the file again each time, so the result is what was saved, not what the form
			// holds; Single throws if the title is missing or appears twice.
			return Ui.Load(repo).Cast<TNode>().Single(n => n.getInfo().getTitle() == title);
		}

		private string Text(string field)
		{
			return ui.Get<Control>(field).Text;
		}

		[Fact]
		public void SelectingASnippetFillsTheFields()
		{
			ui.Select("B");
			// The fields are compared in the order title, author, description, date and code,
			// matching the values Ui.Snippet stored for B.
			Assert.Equal(new[] { "B", "ann", "about B", "1/2/2003", "code of B" },
				new[] { Text("txtTitle"), Text("txtAuthor"), Text("txtDescription"), Text("txtDate"), Text("txtCode") });
		}

		[Fact]
		public void NewSavesUnderTheSelectedSnippetAndOffersTheAuthor()
		{
			ui.Select("D");
			ui.Click("menuItemNewSnipp_Click");
			ui.Type("txtTitle", "E");
			ui.Type("txtAuthor", "bob");
			ui.Type("txtDescription", "about E");
			ui.Type("txtCode", "code of E");
			// Saving asks once whether to make the typed author the default; answering Yes is why
			// the next New later starts with bob.
			Assert.Equal(new[] { "Set bob as default?" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.Yes));
			// D was selected when New was chosen, so E's parent ID is D's node ID, and D's
			// has-children flag is set on disk.
			Assert.Equal(Stored("D").getNodeID(), Stored("E").getTreeInfo().getParentID());
			Assert.True(Stored("D").getTreeInfo().getHasChildren());
			Assert.Equal("D", ui.Node("E").Parent.Text);
			// After the menu save, the stored order has E appended at the end.
			ui.Click("menuItemSave_Click");
			Assert.Equal("A B C D E", Ui.Titles(repo));
			ui.Click("menuItemNewSnipp_Click");
			Assert.Equal("bob", Text("txtAuthor"));
		}

		[Fact]
		public void NewRefusesAnEmptyTitleAuthorOrDescription()
		{
			ui.Select("D");
			ui.Click("menuItemNewSnipp_Click");
			// The fields are checked in order: title, then author, then description. Each refusal
			// names the first empty field, so filling one field moves the message on to the next.
			Assert.Equal(new[] { "Empty Title Field" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			ui.Type("txtTitle", "E");
			Assert.Equal(new[] { "Empty Author Name" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			ui.Type("txtAuthor", "bob");
			Assert.Equal(new[] { "Empty Description Field" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			// None of the refused saves wrote anything to the file.
			Assert.Equal("A B C D", Ui.Titles(repo));
		}

		[Fact]
		public void EditRewritesTheSameEntry()
		{
			ui.Select("B");
			TNode before = Stored("B");
			ui.Click("menuItemUpdateSnipp_Click");
			ui.Type("txtTitle", "B2");
			ui.Type("txtCode", "new code");
			ui.Click("btnSave_Click");
			Assert.Equal("B2", ui.Tree.SelectedNode.Text);
			TNode after = Stored("B2");
			// The edit keeps B's node ID, its parent and its has-children flag, since C is still
			// its child; only the title and the code change.
			Assert.Equal(new object[] { before.getNodeID(), before.getTreeInfo().getParentID(), true, "new code" },
				new object[] { after.getNodeID(), after.getTreeInfo().getParentID(), after.getTreeInfo().getHasChildren(), after.getCode().getCode() });
			Assert.Equal("A B2 C D", Ui.Titles(repo));
		}

		[Fact]
		public void TextDroppedOnTheCodeBoxInEditIsSaved()
		{
			ui.Select("B");
			ui.Click("menuItemUpdateSnipp_Click");
			Control code = ui.Get<Control>("txtCode");
			DragEventArgs drag = new DragEventArgs(new DataObject(DataFormats.Text, "dropped code"), 0, 0, 0, DragDropEffects.Move, DragDropEffects.None);
			// OnDragEnter and OnDragDrop are protected, so they are raised through reflection, as
			// a real drag would raise them; both receive the same args object.
			foreach (string raise in new[] { "OnDragEnter", "OnDragDrop" })
				typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(code, new object[] { drag });
			// Move is the effect that the code box's drag-enter handling left on the shared args.
			Assert.Equal(DragDropEffects.Move, drag.Effect);
			ui.Click("btnSave_Click");
			Assert.Equal("dropped code", Stored("B").getCode().getCode());
		}

		[Fact]
		public void DeleteRemovesTheSubtreeAndClearsTheParentsFlag()
		{
			ui.Select("B");
			ui.Click("menuItemRemoveSnipp_Click");
			// The delete is confirmed with btnSave_Click. Removing B also removes its child C,
			// leaving A D, and A loses its has-children flag.
			ui.Click("btnSave_Click");
			Assert.Equal("A D", Ui.Titles(repo));
			Assert.False(Stored("A").getTreeInfo().getHasChildren());
			Assert.Empty(ui.Node("A").Nodes);
		}

		[Fact]
		public void PasteSavesTheCopyWithItsChildrenUnderTheChosenSnippet()
		{
			string other = Path.Combine(ui.Dir, "other.xml");
			// A second repository, holding Z at the top level, is listed in Options.ini so that
			// the tree can switch to it after the copy.
			new TNode().createNewRepo(other, "Repository.xsd");
			Ui.Snippet("Z", 0).SaveNew(other, "Repository.xsd");
			new CodeMgr.Options().addEntry("REPOFILE: " + other);
			ui.Select("A");
			ui.Click("menuItemCopySnipp_Click");
			ui.Click("menuItemPasteSnip_Click");
			ui.Select(other);
			Assert.Equal("Repository: " + other, ui.Tree.Nodes[0].Text);
			// The test expects the copied subtree to be written once the other repository's root
			// node is selected.
			ui.Select("Repository: " + other);
			Assert.Equal("Z A B C", Ui.Titles(other));
			TNode[] nodes = Ui.Load(other).Cast<TNode>().ToArray();
			// Z and A are top level, so their parent is 0. B's parent is A's new ID in the target
			// file (nodes[1]) and C's parent is B's (nodes[2]), so the IDs are remapped.
			Assert.Equal(new[] { 0, 0, nodes[1].getNodeID(), nodes[2].getNodeID() }, nodes.Select(n => n.getTreeInfo().getParentID()));
			Assert.Equal("A", ui.Node("B").Parent.Text);
		}

		[Fact]
		public void DropMakesTheSnippetAChildAndSaveKeepsIt()
		{
			// A drop on the empty space below the tree is expected to leave B where it was, under
			// A.
			ui.Drag("B", null);
			Assert.Equal("A", ui.Node("B").Parent.Text);
			ui.Drag("D", "A");
			Assert.Equal("A", ui.Node("D").Parent.Text);
			// D's new parent reaches the file through the menu save that follows the drop.
			ui.Click("menuItemSave_Click");
			Assert.Equal(Stored("A").getNodeID(), Stored("D").getTreeInfo().getParentID());
			Assert.Equal("A B C D", Ui.Titles(repo));
		}

		[Fact]
		public void ExitOffersToSaveATreeChangedByDragAndDrop()
		{
			// The program's own Closed handler ends the process; the test keeps its process.
			ui.Form.Closed -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), ui.Form,
				typeof(MainFrm).GetMethod("MainFrm_Closed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
			// The drag changes the tree, and that change is what makes Exit ask whether to save.
			ui.Drag("D", "A");
			Assert.Equal(new[] { "The snippets tree has been modified. Save changes?" },
				Ui.Answering(() => ui.Click("menuItemExit_Click"), DialogResult.Yes));
			Assert.Equal(Stored("A").getNodeID(), Stored("D").getTreeInfo().getParentID());
			Assert.True(ui.Form.IsDisposed);
		}

		[Fact]
		public void FindMarksAndSelectsTheMatchesAndClearRemovesTheMarks()
		{
			ui.Click("menuItemFindSnipp_Click");
			ui.Type("txtTitle", "C");
			// Finding by title alone matches only C; the match gets image index 3 and becomes the
			// selected node.
			Assert.Equal(new[] { "Found 1 match" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			Assert.Equal(3, ui.Node("C").ImageIndex);
			Assert.Same(ui.Node("C"), ui.Tree.SelectedNode);
			ui.Click("btnClear_Click");
			// Clear gives C back the image of an unmarked node such as D.
			Assert.Equal(ui.Node("D").ImageIndex, ui.Node("C").ImageIndex);
			ui.Click("menuItemFindSnipp_Click");
			ui.Type("txtDescription", "about");
			// Every description starts with "about", so all four snippets match and the message
			// uses the plural.
			Assert.Equal(new[] { "Found 4 matches" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			ui.Click("menuItemFindSnipp_Click");
			ui.Type("txtTitle", "zzz");
			Assert.Equal(new[] { "No match found" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
		}

		[Fact]
		public void WriteFileImportAndLoadFileMoveTheCodeBox()
		{
			string rtf = Path.Combine(ui.Dir, "code.rtf"), txt = Path.Combine(ui.Dir, "plain.txt");
			ui.Select("B");
			Ui.Answering(() => ui.Click("menuItemExportSnipp_Click"), rtf);
			// Export writes RTF, so the file begins with the RTF header.
			Assert.StartsWith("{\\rtf", File.ReadAllText(rtf));
			File.WriteAllText(txt, "plain text");
			Ui.Answering(() => ui.Click("menuItemImportSnipp_Click"), txt);
			Assert.Equal("plain text", Text("txtCode"));
			Ui.Answering(() => ui.Click("btnLoadFile_Click"), rtf);
			// Loading the RTF back gives B's code; TrimEnd drops the line breaks the box adds at
			// the end.
			Assert.Equal("code of B", Text("txtCode").TrimEnd('\n'));
		}

		[Fact]
		public void CodeBoxMenuCutsPastesSelectsAndFinds()
		{
			ui.Select("B");
			RichTextBox code = ui.Get<RichTextBox>("txtCode");
			code.Text = "alpha beta";
			// In find mode the search text goes in txtFind, and btnLoadFile_Click runs the search
			// and selects the match.
			ui.Click("mIContextFind_Click");
			ui.Type("txtFind", "beta");
			ui.Click("btnLoadFile_Click");
			Assert.Equal("beta", code.SelectedText);
			// Cut removes the selected "beta" and keeps the space before it.
			ui.Click("mIContextCut_Click");
			Assert.Equal("alpha ", code.Text);
			ui.Click("mIContextPaste_Click");
			// Mono's RichTextBox pastes rich text with a closing line break.
			Assert.Equal("alpha beta", code.Text.Replace("\n", ""));
			ui.Click("mIContextSelAll_Click");
			Assert.Equal(code.Text, code.SelectedText);
			ui.Click("mIContextCopy_Click");
			// Select(0, 0) puts the caret at the start, so the second paste puts the copied text
			// in front of the existing text.
			code.Select(0, 0);
			ui.Click("mIContextPaste_Click");
			Assert.Equal("alpha betaalpha beta", code.Text.Replace("\n", ""));
		}

		[Fact]
		public void AllButtonsCollapseAndExpandTheTree()
		{
			ui.Click("btnCollapse_Click");
			// Flat reaches every level, so no node that has children may stay expanded after
			// Collapse.
			Assert.DoesNotContain(Ui.Flat(ui.Tree.Nodes), n => n.Nodes.Count > 0 && n.IsExpanded);
			ui.Click("btnExpand_Click");
			Assert.All(Ui.Flat(ui.Tree.Nodes).Where(n => n.Nodes.Count > 0), n => Assert.True(n.IsExpanded));
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			// Single requires exactly one message box, and its text must carry the version between
			// two line breaks.
			Assert.Contains("\nVersion " + Application.ProductVersion + "\n", Ui.Answering(() => ui.Click("menuItemAbout_Click"), DialogResult.OK).Single());
		}
	}
}
