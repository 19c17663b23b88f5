/*
 * Builds tree view nodes from a flat list of TNode records by following parent IDs downward from a
 * given node.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Dacris.NETXP.Utility;
using System.Resources;
using System.Windows.Forms;

namespace CodeMgr {
	public class STreeView:TreeView {
		public STreeView() {
		}
		private void InitializeComponent() {
		}
		/// <summary>
		/// Returns one STreeNode per child of argNode, in list order, each already holding its own
		/// subtree. An exception while building a child drops that child and asks the user through
		/// Msg.Except, then either exits the application or opens a support page before going on.
		/// </summary>
		public ArrayList BuildBranches(ArrayList argList, TNode argNode) {
			ArrayList branch = new ArrayList();
			ArrayList children = argNode.GetMyChildren(argList);
			// GetMyChildren returns null when argNode is not flagged as having children, which
			// yields an empty result.
			if(children != null) {
				foreach(TNode child in children) {
					try {
						STreeNode node = new STreeNode();
						node.sNode = child;
						node.Text = node.sNode.getInfo().getTitle();
						// Recursion follows the HasChildren flag, not the list, so a child with
						// the flag false gets no subnodes even if records name it as their parent.
						if(node.sNode.getTreeInfo().getHasChildren()) {
							ArrayList branches = BuildBranches(argList, node.sNode);
							for(int i = 0; i < branches.Count; i++)
								node.Nodes.Add((TreeNode)branches[i]);
						}
						branch.Add(node);
					}
					catch(Exception e) {
						Msg.EndChoices choice = Msg.Except(this, e, Application.ProductName);
						switch(choice) {
							case Msg.EndChoices.Stop:
								Application.Exit();
								break;
							case Msg.EndChoices.Report:
								// submit support ticket
								Process.Start( @"http://www.vendor.example/support.htm");
								break;
						}
					}
				}
			}
			return branch;
		}
	}
}
