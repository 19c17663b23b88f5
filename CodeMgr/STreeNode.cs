/*
 * Tree view node that carries a TNode and recursively restyles itself and all its descendants,
 * either only where the Info matches a given node, expanding each match's parent, or
 * unconditionally.
 */
using System;
using System.Windows.Forms;

namespace CodeMgr {
	public class STreeNode:TreeNode {
		public TNode sNode;
		
		public STreeNode() {
			sNode = new TNode();
		}
		
		public void MarkMatches(TNode node, int selectedImageIndex, int imageIndex) {
			if(sNode.getInfo().Equals(node.getInfo())) {
				SelectedImageIndex = selectedImageIndex;
				ImageIndex = imageIndex;
				// A root node has no parent to expand.
				if(Parent != null)
					Parent.Expand();
			}
			// The foreach casts every child to STreeNode, so a plain TreeNode child throws
			// InvalidCastException.
			foreach(STreeNode x in Nodes) {
				x.MarkMatches(node, selectedImageIndex, imageIndex);
			}
		}
		
		public void ResetImgIndex(int selectedImageIndex, int imageIndex) {
			SelectedImageIndex = selectedImageIndex;
			ImageIndex = imageIndex;
			foreach(STreeNode x in Nodes) {
				x.ResetImgIndex(selectedImageIndex, imageIndex);
			}
		}
	}
}
