using System.Collections;
using System.IO;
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
				TNode a = (TNode)Ui.Load(repo)[0];
				Ui.Snippet("A2", a.getNodeID()).SaveNew(repo, "Repository.xsd");
				TNode b = (TNode)Ui.Load(repo)[1];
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
				Assert.Empty(pattern.filterNodes(repo, "Repository.xsd", pattern));
				pattern.getInfo().setTitle("b");
				Assert.Empty(pattern.filterNodes(repo, "Repository.xsd", pattern));
				pattern.getCode().setCode("of C");
				Assert.Equal("C", ((TNode)pattern.filterNodes(repo, "Repository.xsd", pattern)[0]).getInfo().getTitle());
			}
		}

		[Fact]
		public void OptionsWithoutTheFileSaySo()
		{
			using (Ui ui = new Ui())
			{
				File.Delete(Path.Combine(Ui.StartupPath, "Options.ini"));
				string schema = "unset";
				Assert.Equal(new[] { "File Options.ini does not exist." },
					Ui.Answering(() => schema = new Options().getRepoSchema("REPOSCHEMA"), System.Windows.Forms.DialogResult.OK));
				Assert.Null(schema);
			}
		}
	}
}
