/*
 * Stores a node's place in the tree (its parent's ID, its Index and whether it has children) and
 * renders these as the TREEINFO XML fragment.
 */
using System;
using System.Text;

namespace CodeMgr 
{
	public class TreeInfo
	{
		private int parentID;		
		private int index;		
		private bool hasChildren;
		
		public TreeInfo(int parentIDArg, int indexArg, bool hasChildrenArg)
		{
			this.parentID= parentIDArg;
			this.index = indexArg;
			this.hasChildren = hasChildrenArg;
		}
		/// <summary>
		/// Defaults: parent ID 0, index 1, no children.
		/// </summary>
		public TreeInfo()
		{
			this.parentID = 0;
			this.index = 1;
			this.hasChildren = false;
		}
		
		public void setParentID(int argParentID)
		{
			this.parentID = argParentID;
		}
		public void setParentIDInt(string arg)
		{
			// Convert.ToInt32 turns null into 0 and throws FormatException for text that is not an
			// integer.
			parentID = Convert.ToInt32(arg);
		}
		public int getParentID()
		{
			return this.parentID;
		}
		public int getParentIDInt()
		{
			return this.parentID;
		}

		public void setHasChildren(bool argHasChildren)
		{
			this.hasChildren = argHasChildren;
		}
	
		public bool getHasChildren()
		{
			return this.hasChildren;
		}
		
		public void setIndex(int argIndex)
		{
			this.index = argIndex;
		}
	
		public int getIndex()
		{
			return this.index;
		}

		public string ToXML()
		{
			StringBuilder sXML = new StringBuilder("");
			
			sXML.Append("\t<TREEINFO>\r\n");
			sXML.Append("\t\t<PARENTID>");
			sXML.Append(this.parentID);
			sXML.Append("</PARENTID>\r\n");
			sXML.Append("\t\t<INDEX>");
			sXML.Append(this.index);
			sXML.Append("</INDEX>\r\n");
			sXML.Append("\t\t<HASCHILDREN>");
			// A bool appends as "True" or "False", the same form that TNode reads back with
			// bool.Parse.
			sXML.Append(this.hasChildren);
			sXML.Append("</HASCHILDREN>\r\n");
			sXML.Append("\t</TREEINFO>\r\n");

			return sXML.ToString();
		}
	}
}
