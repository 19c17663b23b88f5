using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CodeSnip;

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
			if (Form != null)
				Form.Hide();
			Directory.CreateDirectory(Dir);
			Directory.Delete(Dir, true);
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

		/// <summary>Calls a handler of MainFrm, as its menu item or button does.</summary>
		public void Click(string handler)
		{
			try
			{
				typeof(MainFrm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Runs act and answers each modal dialog it opens with the next answer: a DialogResult
		/// closes a message box, a string is typed as the file name of a file dialog. A dialog with
		/// no answer left is cancelled. Returns the texts of the message boxes shown.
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
				object answer = queue.Count > 0 ? queue.Dequeue() : DialogResult.Cancel;
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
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
