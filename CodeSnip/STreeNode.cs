/*
 * A WinForms tree node that carries a TNode and walks its own subtree to set image indexes, either
 * only on nodes whose TNode info equals a given node's or on every node.
 */
using System;

namespace CodeSnip
{
    using System.Windows.Forms;
    using CodeMgr;

    public class STreeNode : TreeNode
    {
        public TNode sNode = null;

        public STreeNode()
        {
            // we need a new TNode for this object
            this.sNode = new TNode();
        }

        public void MarkMatches(TNode node, int selectedImageIndex, int imageIndex)
        {
            // Non-matching nodes keep their current images; a match expands its parent so it
            // becomes visible.
            if (this.sNode.getInfo().Equals(node.getInfo()))
            {
                this.SelectedImageIndex = selectedImageIndex;
                this.ImageIndex = imageIndex;
                if (this.Parent != null)
                    this.Parent.Expand();
            }

            // Each child is cast to STreeNode, so any plain TreeNode child throws
            // InvalidCastException.
            foreach (STreeNode cNode in this.Nodes)
                cNode.MarkMatches(node, selectedImageIndex, imageIndex);

            return;
        }


        /// <summary>
        /// Sets every node in this subtree, which overwrites images set by earlier MarkMatches
        /// calls.
        /// </summary>
        public void ResetImgIndex(int selectedImageIndex, int imageIndex)
        {
            this.SelectedImageIndex = selectedImageIndex;
            this.ImageIndex = imageIndex;

            foreach (STreeNode cNode in this.Nodes)
                cNode.ResetImgIndex(selectedImageIndex, imageIndex);

            return;
        }
    }
}
