/*
 * Tests the Repository menu by calling MainFrm's private handlers through Ui. After each job they
 * check three things: the REPOFILE and REPOURL lines in Options.ini, the repository files on disk,
 * and the text of the tree's nodes. Each test makes its own Ui, whose constructor rewrites
 * Options.ini, so entries added with Options.addEntry before Start are the ones the form finds
 * when it opens. Repositories come from Ui.Repo, in which A holds B, B holds C, and D is a second
 * top-level snippet.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CodeSnip.Tests
{
	/// <summary>The Repository menu's jobs, run through MainFrm's handlers.</summary>
	public class RepositoryTests
	{
		[Fact]
		public void SelectingAnOfflineEntryShowsItsTree()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				// The entry is added before Start so that the Offline list, built from
				// Options.ini, holds it when the form opens.
				new CodeMgr.Options().addEntry("REPOFILE: " + repo);
				ui.Start();
				ui.Click("menuItemLoad_Click");
				ui.Select(repo);
				Assert.Equal("Repository: " + repo, ui.Tree.Nodes[0].Text);
				// Flat walks the tree depth first, so the nested snippets come out as A B C D; the
				// top level alone would give only A D.
				Assert.Equal("A B C D", string.Join(" ", Ui.Flat(ui.Tree.Nodes[0].Nodes).Select(n => n.Text)));
			}
		}

		[Fact]
		public void AMissingEntryIsDroppedOnYes()
		{
			using (Ui ui = new Ui("REPOFILE: /nowhere/gone.xml"))
			{
				string repo = ui.Repo("r.xml");
				new CodeMgr.Options().addEntry("REPOFILE: " + repo);
				ui.Start();
				// Two modal dialogs are answered in order, OK and then Yes; the test name ties the
				// Yes to dropping the missing entry.
				Ui.Answering(() => ui.Select("/nowhere/gone.xml"), DialogResult.OK, DialogResult.Yes);
				Assert.DoesNotContain("REPOFILE: /nowhere/gone.xml", ui.Options());
				Assert.Contains("REPOFILE: " + repo, ui.Options());
				// After the drop the tree is back at Sources, whose first child, Offline, lists
				// only the file that still exists.
				Assert.Equal(new[] { repo }, ui.Tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
				ui.Select(repo);
				Assert.Equal("Repository: " + repo, ui.Tree.Nodes[0].Text);
			}
		}

		[Fact]
		public void NewCreatesAnEmptyRepositoryUnderTheChosenNameAndListsIt()
		{
			using (Ui ui = new Ui())
			{
				ui.Start();
				ui.Click("menuItemNew_Click");
				// With no name typed, the save is refused with exactly one message box, answered
				// OK.
				Assert.Equal(new[] { "Please enter a file name" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
				string typed = "new-" + Guid.NewGuid().ToString("N"), repo = Path.Combine(ui.Dir, "chosen.xml");
				ui.Type("txtTitle", typed);
				// The string answer is typed into the save dialog, so the file lands at the chosen
				// path and not under the typed title, as the check on the program's Repo folder
				// confirms.
				Ui.Answering(() => ui.Click("btnSave_Click"), repo);
				Assert.True(File.Exists(repo));
				Assert.Empty(Ui.Load(repo));
				Assert.False(File.Exists(Path.Combine(Ui.StartupPath, "../../Repo", typed + ".xml")));
				Assert.Contains("REPOFILE: " + repo, ui.Options());
				Assert.Equal("Repository: " + repo, ui.Tree.Nodes[0].Text);
			}
		}

		[Fact]
		public void OpenListsTheFileAndShowsItsTree()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				ui.Start();
				Ui.Answering(() => ui.Click("menuItemOpen_Click"), repo);
				Assert.Contains("REPOFILE: " + repo, ui.Options());
				// Only top-level snippets sit directly under the repository node, so B and C are
				// not counted and the list is A D.
				Assert.Equal("A D", string.Join(" ", ui.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text)));
			}
		}

		[Fact]
		public void SaveAsCopiesListsAndOpensTheCopy()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml"), copy = Path.Combine(ui.Dir, "copy.xml");
				ui.Start();
				Ui.Answering(() => ui.Click("menuItemOpen_Click"), repo);
				// Save As is answered with the copy's path; the copy holds all four snippets and
				// becomes the open repository.
				Ui.Answering(() => ui.Click("menuItemSaveAs_Click"), copy);
				Assert.Equal("A B C D", Ui.Titles(copy));
				Assert.Contains("REPOFILE: " + copy, ui.Options());
				Assert.Equal("Repository: " + copy, ui.Tree.Nodes[0].Text);
			}
		}

		[Fact]
		public void ToolbarButtonsRunTheirJobsByTag()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				ui.Start();
				Ui.Answering(() => ui.Click("menuItemOpen_Click"), repo);
				ToolBar bar = ui.Get<ToolBar>("toolBar1");
				// press finds the toolbar button whose Tag equals the given string and passes it
				// in the event args, as the toolbar's click does; Single throws if no button, or
				// more than one, carries that tag.
				Action<string> press = tag => ui.Click("toolBar1_ButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons.Cast<ToolBarButton>().Single(b => (string)b.Tag == tag)));
				// The only outcomes checked are these: tag 3 brings the tree back to Sources, and
				// tag 1 leaves btnSave reading Browse...
				press("3");
				Assert.Equal("Sources", ui.Tree.Nodes[0].Text);
				press("1");
				Assert.Equal("Browse...", ui.Get<Control>("btnSave").Text);
			}
		}

		[Fact]
		public void RemoveDropsTheOpenRepositorysEntry()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				new CodeMgr.Options().addEntry("REPOFILE: " + repo);
				ui.Start();
				ui.Select(repo);
				// Remove shows one message box, which is closed with OK.
				Ui.Answering(() => ui.Click("menuItemRemove_Click"), DialogResult.OK);
				Assert.DoesNotContain("REPOFILE: " + repo, ui.Options());
				Assert.Equal("Sources", ui.Tree.Nodes[0].Text);
				Assert.Empty(ui.Tree.Nodes[0].Nodes[0].Nodes);
				// Adding the entry and removing it again checks Options.remEntry directly, without
				// going through the menu.
				new CodeMgr.Options().addEntry("REPOFILE: " + repo);
				new CodeMgr.Options().remEntry("REPOFILE: " + repo);
				Assert.DoesNotContain("REPOFILE: " + repo, ui.Options());
			}
		}
	}
}
