// Stand-in for Dacris.NETXP's Msg (that library is served by no registry here): the message
// boxes CodeSnip calls, shown with Windows Forms' MessageBox.
using System;
using System.Windows.Forms;

namespace Dacris.NETXP.Utility
{
	public class Msg
	{
		/// <summary>
		/// The answer to an error box: Abort gives Stop (MSG_RESTART to callers that restart),
		/// Retry gives Report (MSG_SUPPORT), Ignore goes on.
		/// </summary>
		public enum EndChoices
		{
			Ignore,
			Stop,
			Report,
			MSG_RESTART = Stop,
			MSG_SUPPORT = Report
		}

		public static EndChoices Except(IWin32Window owner, Exception e, string title)
		{
			DialogResult res = MessageBox.Show(owner, e.Message + "\n\nAbort: stop or restart. Retry: report the error. Ignore: go on.",
				title, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
			if (res == DialogResult.Abort)
				return EndChoices.Stop;
			if (res == DialogResult.Retry)
				return EndChoices.Report;
			return EndChoices.Ignore;
		}

		public static bool AskIsYes(IWin32Window owner, string title, string text)
		{
			return MessageBox.Show(owner, text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		public static void Notify(IWin32Window owner, string title, string text)
		{
			MessageBox.Show(owner, text, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
