/*
 * Starts MainFrm with one REPOFILE line and one REPOURL line and expects Sources at the root, with
 * Offline and then Online beneath it, each holding its path or URL.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CodeSnip.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartListsTheRepositoriesOfOptions()
		{
			using (Ui ui = new Ui("REPOFILE: /tmp/one.xml", "REPOURL: http://localhost:8080/two.xml"))
			{
				ui.Start();
				TreeNode root = ui.Tree.Nodes[0];
				Assert.Equal("Sources", root.Text);
				Assert.Equal(new[] { "Offline", "Online" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal("/tmp/one.xml", root.Nodes[0].Nodes[0].Text);
				Assert.Equal("http://localhost:8080/two.xml", root.Nodes[1].Nodes[0].Text);
			}
		}
	}
}
