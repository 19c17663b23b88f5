using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using CodeMgr;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CodeSnip.Tests
{
	/// <summary>
	/// Drives MainFrm as a user does: its own handlers and controls, with the modal dialogs they
	/// open answered in turn. Each test gets a fresh Options.ini beside the program and a folder
	/// of its own for repositories.
	/// </summary>
	public class Ui : IDisposable
	{
		public static readonly string StartupPath = Application.StartupPath;
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "codesnip-" + Guid.NewGuid().ToString("N"));
		public MainFrm Form;

		public Ui(params string[] optionLines)
		{
			Directory.CreateDirectory(Dir);
			File.WriteAllLines(Path.Combine(StartupPath, "Options.ini"),
				new[] { "REPOSCHEMA: Repository.xsd", "DACRIS_URL: http://localhost:8080/download.htm" }.Concat(optionLines));
		}

		public MainFrm Start()
		{
			Form = new MainFrm();
			Form.Show();
			return Form;
		}

		public void Dispose()
		{
			if (Form != null && !Form.IsDisposed)
				Form.Hide();
			Directory.Delete(Dir, true);
		}

		public static TNode Snippet(string title, int parentID)
		{
			TNode node = new TNode();
			node.getInfo().setTitle(title);
			node.getInfo().setAuthor("ann");
			node.getInfo().setDescription("about " + title);
			node.getInfo().setTimeStamp("1/2/2003");
			node.getCode().setCode("code of " + title);
			node.getTreeInfo().setParentID(parentID);
			return node;
		}

		/// <summary>A repository in Dir: A holds B, B holds C, and D stands beside A.</summary>
		public string Repo(string name)
		{
			string repo = Path.Combine(Dir, name);
			new TNode().createNewRepo(repo, "Repository.xsd");
			int a = Snippet("A", 0).SaveNew(repo, "Repository.xsd");
			int b = Snippet("B", a).SaveNew(repo, "Repository.xsd");
			Snippet("C", b).SaveNew(repo, "Repository.xsd");
			Snippet("D", 0).SaveNew(repo, "Repository.xsd");
			return repo;
		}

		public static ArrayList Load(string repo)
		{
			return new TNode().LoadNodes(repo, "Repository.xsd");
		}

		public static string Titles(string repo)
		{
			return string.Join(" ", Load(repo).Cast<TNode>().Select(n => n.getInfo().getTitle()));
		}

		/// <summary>The first node of the tree with that text, depth first.</summary>
		public TreeNode Node(string text)
		{
			return Flat(Tree.Nodes).First(n => n.Text == text);
		}

		public static IEnumerable<TreeNode> Flat(TreeNodeCollection nodes)
		{
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode c in Flat(n.Nodes))
					yield return c;
			}
		}

		/// <summary>Selects the node with that text, as a click in the tree does.</summary>
		public void Select(string text)
		{
			Tree.SelectedNode = Node(text);
		}

		public string[] Options()
		{
			return File.ReadAllLines(Path.Combine(StartupPath, "Options.ini"));
		}

		public T Get<T>(string field)
		{
			return (T)typeof(MainFrm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public TreeView Tree { get { return Get<TreeView>("treeView1"); } }

		public void Type(string field, string text)
		{
			Get<Control>(field).Text = text;
		}

		/// <summary>Calls a handler of MainFrm, as its menu item, button or toolbar does.</summary>
		public void Click(string handler, EventArgs args = null)
		{
			try
			{
				typeof(MainFrm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, args ?? EventArgs.Empty });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Drags one node of the tree onto another, or with to null onto the empty space below it,
		/// with the mouse (xdotool), pumping the form's messages until the drop is done.
		/// </summary>
		public void Drag(string from, string to)
		{
			Point a = Tree.PointToScreen(Middle(Node(from).Bounds));
			Point b = to == null ? new Point(a.X, a.Y + 200) : Tree.PointToScreen(Middle(Node(to).Bounds));
			// The tree starts a drag with the node under the first move past 3 pixels, so that move is kept short.
			StringBuilder moves = new StringBuilder("mousemove " + a.X + " " + a.Y + " mousedown 1 sleep 0.3 mousemove " + (a.X + 1) + " " + (a.Y + 3) + " sleep 0.15");
			for (int i = 1; i <= 8; i++)
				moves.Append(" mousemove " + (a.X + (b.X - a.X) * i / 8) + " " + (a.Y + (b.Y - a.Y) * i / 8) + " sleep 0.15");
			moves.Append(" mouseup 1 sleep 0.5");
			Process xdotool = Process.Start(new ProcessStartInfo("xdotool", moves.ToString()) { UseShellExecute = false });
			while (!xdotool.HasExited)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Application.DoEvents();
		}

		private static Point Middle(Rectangle r)
		{
			return new Point(r.X + Math.Min(r.Width / 2, 8), r.Y + r.Height / 2);
		}

		/// <summary>
		/// Runs act and answers each modal dialog it opens with the next answer: a DialogResult
		/// closes a message box, a string is typed as the file name of a file dialog. A dialog with
		/// no answer left is closed with OK if it is a message box, else cancelled. Returns the texts of the message boxes shown.
		/// </summary>
		public static List<string> Answering(Action act, params object[] answers)
		{
			List<string> shown = new List<string>();
			Queue<object> queue = new Queue<object>(answers);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (dialog == null)
					return;
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				object answer = queue.Count > 0 ? queue.Dequeue() : text != null ? DialogResult.OK : DialogResult.Cancel;
				if (text != null)
					shown.Add((string)text.GetValue(dialog));
				if (answer is string)
				{
					All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = (string)answer;
					((Button)dialog.AcceptButton).PerformClick();
				}
				else
					dialog.DialogResult = answer is DialogResult ? (DialogResult)answer : DialogResult.Cancel;
			};
			timer.Start();
			try
			{
				act();
			}
			finally
			{
				timer.Dispose();
			}
			return shown;
		}

		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}
	}
}
