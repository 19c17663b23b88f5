/*
 * Tests Download, Upload and the Online list against a RepoServer that each test starts on a free
 * loopback port. The server serves from, and stores into, a "served" folder inside the Ui test
 * folder. The constructor starts the server, and Dispose stops it before the Ui deletes the
 * folder. Downloaded repositories are expected at tmpRepo.xml beside the program, and the tree
 * names them by that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace CodeSnip.Tests
{
	/// <summary>Download, Upload and the Online list against the stand-in server on loopback.</summary>
	public class WebTests : IDisposable
	{
		private readonly Ui ui = new Ui();
		private readonly string served;
		private readonly int port;
		private readonly RepoServer.RepoServer server;

		public WebTests()
		{
			served = Path.Combine(ui.Dir, "served");
			Directory.CreateDirectory(served);
			port = FreePort();
			server = new RepoServer.RepoServer(served, port);
			server.Start();
		}

		public void Dispose()
		{
			server.Stop();
			ui.Dispose();
		}

		private static int FreePort()
		{
			// Port 0 makes the system choose a free port, and the listener is stopped at once so
			// that the server can bind to that port.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p;
		}

		private string Url(string name)
		{
			return "http://localhost:" + port + "/" + name;
		}

		/// <summary>The Download form; the runtime's Process.Start fault in opening DACRIS_URL is let pass.</summary>
		private void OpenDownload()
		{
			try
			{
				ui.Click("menuItemDownload_Click");
			}
			catch (System.ComponentModel.Win32Exception)
			{
			}
		}

		[Fact]
		public void DownloadListsTheUrlShowsTheTreeAndRemoveDropsTheUrl()
		{
			File.Copy(ui.Repo("r.xml"), Path.Combine(served, "r.xml"));
			ui.Start();
			OpenDownload();
			ui.Type("txtTitle", Url("r.xml"));
			// The URL is fetched from the server, saved as tmpRepo.xml and listed as a REPOURL
			// entry.
			ui.Click("btnSave_Click");
			Assert.Equal("A B C D", Ui.Titles(Path.Combine(Ui.StartupPath, "tmpRepo.xml")));
			Assert.Contains("REPOURL: " + Url("r.xml"), ui.Options());
			Assert.Equal("Repository: tmpRepo.xml", ui.Tree.Nodes[0].Text);
			// Remove on a downloaded repository drops its REPOURL line.
			Ui.Answering(() => ui.Click("menuItemRemove_Click"), DialogResult.OK);
			Assert.DoesNotContain("REPOURL: " + Url("r.xml"), ui.Options());
		}

		[Fact]
		public void DownloadRefusesAShortUrl()
		{
			ui.Start();
			OpenDownload();
			ui.Type("txtTitle", "http://x");
			Assert.Equal(new[] { "Not a valid URL" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			Assert.Equal(2, ui.Options().Length);
		}

		[Fact]
		public void SelectingAnOnlineEntryDownloadsAndShowsIt()
		{
			File.Copy(ui.Repo("r.xml"), Path.Combine(served, "r.xml"));
			new CodeMgr.Options().addEntry("REPOURL: " + Url("r.xml"));
			ui.Start();
			// Selecting an Online entry fetches the file into tmpRepo.xml, as the root node's text
			// shows.
			ui.Select(Url("r.xml"));
			Assert.Equal("Repository: tmpRepo.xml", ui.Tree.Nodes[0].Text);
			Assert.Equal("A D", string.Join(" ", ui.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text)));
		}

		[Fact]
		public void UploadPostsTheFileAndShowsTheResponse()
		{
			string name = "up-" + Guid.NewGuid().ToString("N") + ".xml";
			// The file sits beside the program under a unique name, and the finally block deletes
			// it.
			string local = Path.Combine(Ui.StartupPath, name);
			File.Copy(ui.Repo("r.xml"), local);
			try
			{
				ui.Start();
				Ui.Answering(() => ui.Click("menuItemOpen_Click"), local);
				ui.Click("menuItemUpload_Click");
				// The server stores the file under the posted file name and ignores the URL path,
				// so "upload/" does not change the stored name.
				ui.Type("txtTitle", Url("upload/" + name));
				Assert.Equal(new[] { "Server Response: Stored " + name }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
				// Comparing bytes checks that the multipart body was cut exactly at the boundary.
				Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(Path.Combine(served, name)));
			}
			finally
			{
				File.Delete(local);
			}
		}

		[Fact]
		public void UploadRefusesAnEmptyUrlAndReportsAFailedPost()
		{
			string repo = ui.Repo("r.xml");
			ui.Start();
			Ui.Answering(() => ui.Click("menuItemOpen_Click"), repo);
			ui.Click("menuItemUpload_Click");
			Assert.Equal(new[] { "Please enter destination URL" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			// A newly picked free port has nothing listening on it, so the post fails. The form
			// reports the failure in one message and keeps the open repository.
			ui.Type("txtTitle", "http://localhost:" + FreePort() + "/upload/Options.ini");
			Assert.Equal(new[] { "The requested operation could not be completed" }, Ui.Answering(() => ui.Click("btnSave_Click"), DialogResult.OK));
			Assert.Equal("Repository: " + repo, ui.Tree.Nodes[0].Text);
		}
	}
}
