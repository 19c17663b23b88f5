// Stand-in for Dacris.NETXP's controls (that library is served by no registry here): a plain
// button, and a rebar that holds its bands and shows the toolbar added to it as a child control.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dacris.NETXP.Controls
{
	public class XPButton : Button
	{
		public bool IsToolbarBtn { get; set; }
	}

	public class Rebar : Panel
	{
		public List<RebarBand> Bands { get; } = new List<RebarBand>();
	}

	public class RebarBand
	{
		public Control Child { get; set; }
	}
}
