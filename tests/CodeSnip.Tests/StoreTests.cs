/*
 * Tests the repository store by calling TNode and Options directly; MainFrm is never started. Ui
 * serves only for its temporary folder, its fresh Options.ini and its Answering helper, which
 * answers the message boxes some store calls show. Files are read back with LoadNodes to check
 * IDs, parent links, has-children flags and text.
 */
using System.Collections;
using System.IO;
using System.Linq;
using CodeMgr;
using Xunit;

namespace CodeSnip.Tests
{
	/// <summary>The repository store, through TNode as MainFrm calls it.</summary>
	public class StoreTests
	{
		[Fact]
		public void SavedParentAndChildLoadBack()
		{
			using (Ui ui = new Ui())
			{
				string repo = Path.Combine(ui.Dir, "r.xml");
				new TNode().createNewRepo(repo, "Repository.xsd");
				int parent = Ui.Snippet("parent", 0).SaveNew(repo, "Repository.xsd");
				// The child's parent is the ID that SaveNew returned for the parent; the parent's
				// has-children flag is expected to be set, as checked below.
				int child = Ui.Snippet("child", parent).SaveNew(repo, "Repository.xsd");

				ArrayList nodes = new TNode().LoadNodes(repo, "Repository.xsd");
				Assert.Equal(2, nodes.Count);
				TNode p = (TNode)nodes[0], c = (TNode)nodes[1];
				Assert.Equal(new object[] { parent, "parent", 0, true, "code of parent" },
					new object[] { p.getNodeID(), p.getInfo().getTitle(), p.getTreeInfo().getParentID(), p.getTreeInfo().getHasChildren(), p.getCode().getCode() });
				Assert.Equal(new object[] { child, "child", parent, false, "about child" },
					new object[] { c.getNodeID(), c.getInfo().getTitle(), c.getTreeInfo().getParentID(), c.getTreeInfo().getHasChildren(), c.getInfo().getDescription() });
			}
		}

		[Fact]
		public void DeletingOneOfTwoChildrenKeepsTheParentsFlag()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				// Loaded nodes come in file order, so index 0 is A and, after A2 is appended,
				// index 1 is still B.
				TNode a = (TNode)Ui.Load(repo)[0];
				Ui.Snippet("A2", a.getNodeID()).SaveNew(repo, "Repository.xsd");
				TNode b = (TNode)Ui.Load(repo)[1];
				// Removing B also removes C, but A keeps its flag because A2 is still its child.
				b.RemoveNodes(repo, "Repository.xsd");
				Assert.Equal("A D A2", Ui.Titles(repo));
				Assert.True(((TNode)Ui.Load(repo)[0]).getTreeInfo().getHasChildren());
			}
		}

		[Fact]
		public void FilterMatchesAnyFilledFieldAndIsCaseSensitive()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				TNode pattern = new TNode();
				// A pattern with no field filled matches nothing.
				Assert.Empty(pattern.filterNodes(repo, "Repository.xsd", pattern));
				pattern.getInfo().setTitle("b");
				// A lowercase "b" does not match the title B, so matching is case sensitive.
				Assert.Empty(pattern.filterNodes(repo, "Repository.xsd", pattern));
				pattern.getCode().setCode("of C");
				// The title "b" still matches nothing, but "of C" matches C's code, so one
				// matching field is enough.
				Assert.Equal("C", ((TNode)pattern.filterNodes(repo, "Repository.xsd", pattern)[0]).getInfo().getTitle());
				CodeMgr.STreeNode top = new CodeMgr.STreeNode();
				top.MarkMatches(top.sNode, 3, 3);
				Assert.Equal(3, top.ImageIndex);
			}
		}

		[Fact]
		public void UpdatingAMissingEntryFailsAndWritesNothing()
		{
			using (Ui ui = new Ui())
			{
				string repo = ui.Repo("r.xml");
				string before = File.ReadAllText(repo);
				TNode missing = Ui.Snippet("X", 0);
				// ID 99 is not among the four snippets in the file.
				missing.setNodeID(99);
				int err = 0;
				Assert.Equal(new[] { "No entry with ID 99 in " + repo },
					Ui.Answering(() => err = missing.Update(repo, "Repository.xsd"), System.Windows.Forms.DialogResult.OK));
				Assert.Equal(-1, err);
				Assert.Equal(-1, ((TNode)Ui.Load(repo)[0]).UpdateParent(repo, "Repository.xsd"));
				// The file's text is unchanged after both calls that returned -1.
				Assert.Equal(before, File.ReadAllText(repo));
			}
		}

		[Fact]
		public void ToXmlEscapesMarkupAndTheSpecialTextRoundTrips()
		{
			TNode node = Ui.Snippet("a<b & c", 0);
			node.getInfo().setDescription("x&y");
			node.getCode().setCode("if (a&&b < c) {}");
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(node.ToXML());
			Assert.Equal(new[] { "a<b & c", "x&y", "if (a&&b < c) {}" },
				new[] { "TITLE", "DESCRIPTION", "SCODE" }.Select(tag => doc.GetElementsByTagName(tag)[0].InnerText.Trim()));
			string text = "a&b < c &amp; d";
			// ReplaceSpecial followed by ReverseSpecial gives back the text, even text that
			// already holds &amp;; both TNode's version and its code part's version are checked.
			Assert.Equal(text, node.ReverseSpecial(node.ReplaceSpecial(text)));
			Assert.Equal(text, node.getCode().ReverseSpecial(node.getCode().ReplaceSpecial(text)));
		}

		[Fact]
		public void OptionsWithoutTheFileSaySo()
		{
			using (Ui ui = new Ui())
			{
				// Options.ini is deleted, so getRepoSchema has no file to read; it shows one
				// message and returns null.
				File.Delete(Path.Combine(Ui.StartupPath, "Options.ini"));
				string schema = "unset";
				Assert.Equal(new[] { "File Options.ini does not exist." },
					Ui.Answering(() => schema = new Options().getRepoSchema("REPOSCHEMA"), System.Windows.Forms.DialogResult.OK));
				Assert.Null(schema);
			}
		}
	}
}
