/*
 * Holds one code snippet record (Info metadata, TreeInfo tree position, TextCode text and a
 * numeric ID) and persists it in an XML repository read through a DataSet built from a schema
 * file. The repository keeps three tables, TNODE, TREEINFO and INFO, whose rows belong together by
 * position: row i of each describes the same node, so every load reads, and every add or delete
 * changes, the same index in all three. Parent links are IDs stored in TREEINFO. GetMyChildren
 * rebuilds parent-child relations from a loaded list, and SaveNew, UpdateParent and RemoveNodes
 * keep each parent's HASCHILDREN flag in step with its children. Each operation loads the file
 * afresh and, when it changes anything, saves the whole file back.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace CodeMgr
{

	/// SUMMARY: This class memory storage object for the node.
	//
	public class TNode
	{
		private Info info;
		private TreeInfo  treeInfo;
		private TextCode code;
		/// <summary>
		/// 0 until the node is loaded or saved; SaveNew assigns the next free ID.
		/// </summary>
		private int nodeID;
	
		public TNode()
		{
			info = new Info();
			treeInfo = new TreeInfo();
			code = new TextCode();
			nodeID = 0;
		}
		public ArrayList LoadNodes(string repoName, string repoSchema)
		{
			ArrayList tNodeList=null;

			XmlDataDocument doc = new XmlDataDocument(); 
			// A null resolver keeps the document from fetching external resources while loading.
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;

			try
			{
				// A schema error is only shown and loading still goes on; a missing table then
				// makes the loop below throw to the caller.
				ds.ReadXmlSchema(repoSchema);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}

			try
			{
				doc.Load(repoName);
			}
			catch(System.IO.IOException)
			{
				MessageBox.Show("Device not ready. Network communication issue.");
				// Any load failure returns null, an IO failure with this message.
				return null;
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());
				return null;
			}

			tNodeList = new ArrayList();

						
			// Assumes TREEINFO and INFO have at least as many rows as TNODE, in the same order.
			// NODEID, PARENTID and INDEX must parse as integers and HASCHILDREN as a bool, or the
			// exception reaches the caller.
			for(int i = 0; i < ds.Tables["TNODE"].Rows.Count; i++)
			{
				DataRow row = ds.Tables["TNODE"].Rows[i];
                
				TNode t = new TNode();

				t.nodeID = int.Parse(row[ds.Tables["TNODE"].Columns["NODEID"]].ToString());
				t.code.setCode(row[ds.Tables["TNODE"].Columns["SCODE"]].ToString());

				row = ds.Tables["TREEINFO"].Rows[i];
				
				t.getTreeInfo().setParentID(int.Parse(row[ds.Tables["TREEINFO"].Columns["PARENTID"]].ToString()));
				t.getTreeInfo().setIndex(int.Parse(row[ds.Tables["TREEINFO"].Columns["INDEX"]].ToString()));
				t.getTreeInfo().setHasChildren(bool.Parse(row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]].ToString()));
				
				row = ds.Tables["INFO"].Rows[i];
				
				t.getInfo().setAuthor(row[ds.Tables["INFO"].Columns["AUTHOR"]].ToString());
				t.getInfo().setVersion(row[ds.Tables["INFO"].Columns["VERSION"]].ToString());
				t.getInfo().setDescription(row[ds.Tables["INFO"].Columns["DESCRIPTION"]].ToString());
				t.getInfo().setTitle(row[ds.Tables["INFO"].Columns["TITLE"]].ToString());
				t.getInfo().setTimeStamp(row[ds.Tables["INFO"].Columns["TIMESTAMP"]].ToString());
				
				tNodeList.Add(t);
			}
			
			return tNodeList;
		}
		
		/// <summary>
		/// Loads every record as LoadNodes does but keeps only those in which Contains finds
		/// argNode's text. A load failure is shown, and the scan still runs over whatever the
		/// DataSet holds.
		/// </summary>
		public ArrayList filterNodes(string repoName, string repoSchema, TNode argNode)
		{
			ArrayList tNodeList = new ArrayList();

			XmlDataDocument doc = new XmlDataDocument(); 
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;
			
			try
			{
				ds.ReadXmlSchema(repoSchema);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}

			try
			{
				doc.Load(repoName);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());
			}

			for(int i = 0; i < ds.Tables["TNODE"].Rows.Count; i++)
			{
				DataRow row = ds.Tables["TNODE"].Rows[i];
                
				TNode t = new TNode();

				t.nodeID = int.Parse(row[ds.Tables["TNODE"].Columns["NODEID"]].ToString());
				t.code.setCode(row[ds.Tables["TNODE"].Columns["SCODE"]].ToString());

				row = ds.Tables["TREEINFO"].Rows[i];
				
				t.getTreeInfo().setParentID(int.Parse(row[ds.Tables["TREEINFO"].Columns["PARENTID"]].ToString()));
				t.getTreeInfo().setIndex(int.Parse(row[ds.Tables["TREEINFO"].Columns["INDEX"]].ToString()));
				t.getTreeInfo().setHasChildren(bool.Parse(row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]].ToString()));
				
				row = ds.Tables["INFO"].Rows[i];
				
				t.getInfo().setAuthor(row[ds.Tables["INFO"].Columns["AUTHOR"]].ToString());
				t.getInfo().setVersion(row[ds.Tables["INFO"].Columns["VERSION"]].ToString());
				t.getInfo().setDescription(row[ds.Tables["INFO"].Columns["DESCRIPTION"]].ToString());
				t.getInfo().setTitle(row[ds.Tables["INFO"].Columns["TITLE"]].ToString());
				t.getInfo().setTimeStamp(row[ds.Tables["INFO"].Columns["TIMESTAMP"]].ToString());
				
				if(t.Contains(argNode))
					tNodeList.Add(t);
			}
			
			return tNodeList;
		}
		/// <summary>
		/// True when, for any of title, author, description, timestamp and code, argNode's value is
		/// non-empty and occurs as a substring of this node's value; version is not compared. For
		/// example, a filter with only the title "sort" matches a node titled "Quick sort", and a
		/// filter with all five fields empty matches nothing.
		/// </summary>
		private bool Contains(TNode node)
		{
			bool b = false;
			string[] first = new string[]{getInfo().getTitle(), getInfo().getAuthor(), getInfo().getDescription(),
				getInfo().getTimeStamp(), getCode().getCode()};
			string[] second = new string[]{node.getInfo().getTitle(), node.getInfo().getAuthor(), node.
				getInfo().getDescription(), node.getInfo().getTimeStamp(), node.getCode().getCode()};
			
			for(int j=0; j<5; j++)
			{
				// The length check excludes empty filter fields, which IndexOf would otherwise
				// find at position 0 in every string.
				if(first[j].IndexOf(second[j])>=0 && second[j].Length>0)
				{
					b=true;
					break;
				}
			}
			return b;
		}
		
		public int getNodeID()
		{
			return this.nodeID;
		}
		public int getNodeIDInt()
		{
			return this.nodeID;
		}
			
		public void setNodeID(int argNodeID)
		{
			this.nodeID = argNodeID;
		}
		
		public Info getInfo()
		{
			return this.info;
		}
		
		public TreeInfo getTreeInfo()
		{
			return this.treeInfo;
		}
		
		public TextCode getCode()
		{
			return this.code;
		}
		public void setInfo(Info argInfo)
		{
			this.info = argInfo;
		}
		
		public void setTreeInfo(TreeInfo argTreeInfo)
		{
			this.treeInfo = argTreeInfo;
		}
		
		public void setCode(TextCode argTextCode)
		{
			this.code = argTextCode;
		}
		/// <summary>
		/// Writes NODEID, then the TREEINFO, INFO and SCODE fragments in that order; TextCode.ToXML
		/// escapes the code text.
		/// </summary>
		public string ToXML()
		{
			StringBuilder sXML = new StringBuilder("");
			
			sXML.Append("<TNODE>\r\n");
			sXML.Append("\t<NODEID>" + nodeID + "</NODEID>\r\n");
			sXML.Append(treeInfo.ToXML());
			sXML.Append(info.ToXML());
			sXML.Append(code.ToXML());
			sXML.Append("</TNODE>");

			return sXML.ToString();
		}
		public string ReplaceSpecial(string argStr)
		{
			// The ampersand goes first so that the entities added next are not escaped again:
			// "a<b&c" becomes "a&lt;b&amp;c".
			string str = argStr.Replace("&","&amp;");
			str  = str.Replace("<","&lt;");
			str  = str.Replace(">","&gt;");
			
			return str;
		}

		public string ReverseSpecial(string argStr)
		{
			string str = argStr.Replace("&lt;", "<");
			str  = str.Replace("&gt;", ">");
			str  = str.Replace("&amp;", "&");

			return str;
		}
		
		/// <summary>
		/// Fills this node from the row whose NODEID equals argID. Returns 0 on a hit and -1 when
		/// no row has that ID.
		/// </summary>
		public int Load(int argID, string filePath, string repoSchema)
		{
			int err = -1;

			XmlDataDocument doc = new XmlDataDocument(); 
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;

			// Schema and load errors are not caught here and pass to the caller. An empty TNODE
			// table returns -1 without touching this node.
			ds.ReadXmlSchema(repoSchema);
			doc.Load(filePath);

			DataRow row;
			int count = ds.Tables["TNODE"].Rows.Count;
            
			if(count > 0)
			{
				int i;

				for(i = 0; i < count; i++)
				{
					row = ds.Tables["TNODE"].Rows[i];
                    
					// With no match the loop ends at i == count, and the row lookup in the try
					// then throws and is swallowed, leaving this node unchanged and err at -1.
					if(int.Parse(row["NODEID"].ToString()) == argID)
						break;
				}

				try
                {
				row = ds.Tables["TNODE"].Rows[i];

				this.nodeID = argID;
				this.code.setCode(row[ds.Tables["TNODE"].Columns["SCODE"]].ToString());

				row = ds.Tables["TREEINFO"].Rows[i];

				this.getTreeInfo().setParentID(int.Parse(row[ds.Tables["TREEINFO"].Columns["PARENTID"]].ToString()));
				this.getTreeInfo().setIndex(int.Parse(row[ds.Tables["TREEINFO"].Columns["INDEX"]].ToString()));
				this.getTreeInfo().setHasChildren(bool.Parse(row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]].ToString()));
				
				row = ds.Tables["INFO"].Rows[i];

				this.getInfo().setAuthor(row[ds.Tables["INFO"].Columns["AUTHOR"]].ToString());
				this.getInfo().setVersion(row[ds.Tables["INFO"].Columns["VERSION"]].ToString());
				this.getInfo().setTitle(row[ds.Tables["INFO"].Columns["TITLE"]].ToString());
				this.getInfo().setDescription(row[ds.Tables["INFO"].Columns["DESCRIPTION"]].ToString());
				
				this.getInfo().setTimeStamp(row[ds.Tables["INFO"].Columns["TIMESTAMP"]].ToString());
				err = 0;
                }
        catch (Exception)
                {}
			}			

			return err;
		}
		/// SUMMARY: This method saves the object to the specified repository.
		//
		// RETURN: new node ID = success
		//		  -1 = failure
		public int SaveNew(string filePath, string repoSchema)
		{
			int err = 0;

			XmlDataDocument doc = new XmlDataDocument(); 
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;

			try
			{
				ds.ReadXmlSchema(repoSchema);
				doc.Load(filePath);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				err = -1;
				return err;
			}

    		DataRow row;
            int count = ds.Tables["TNODE"].Rows.Count;

			// The new ID is one more than the largest NODEID found: IDs 3, 7 and 5 give 8, and an
			// empty repository gives 1.
			int currentMax = 0;
			for(int i = 0; i < count; i++)
			{
				row = ds.Tables["TNODE"].Rows[i];
                
				if(int.Parse(row["NODEID"].ToString()) > currentMax)
				{
					currentMax = int.Parse(row["NODEID"].ToString());
				}
				// The same pass flags the parent's TREEINFO row, found by position, as having
				// children. The text "True" is the form that bool.Parse reads back.
				if(int.Parse(row["NODEID"].ToString()) == this.getTreeInfo().getParentID())
				{
					row = ds.Tables["TREEINFO"].Rows[i];

					row["HASCHILDREN"] = "True";
				}
			}
			
			// nodeID changes before the save, so after a failed save this object holds an ID that
			// is not in the file.
			nodeID = currentMax = currentMax + 1;

			row = ds.Tables["TNODE"].NewRow();

			row[ds.Tables["TNODE"].Columns["NODEID"]] = this.nodeID;
			row[ds.Tables["TNODE"].Columns["SCODE"]] = this.code.getCode();

			// New rows go to the end of all three tables, which keeps their positions aligned.
			ds.Tables["TNODE"].Rows.Add(row);

			row = ds.Tables["TREEINFO"].NewRow();

			row[ds.Tables["TREEINFO"].Columns["PARENTID"]] = this.getTreeInfo().getParentID();
			row[ds.Tables["TREEINFO"].Columns["INDEX"]] = this.getTreeInfo().getIndex();
			row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]] = this.getTreeInfo().getHasChildren();

			ds.Tables["TREEINFO"].Rows.Add(row);

			row = ds.Tables["INFO"].NewRow();
			
			row[ds.Tables["INFO"].Columns["AUTHOR"]] = this.getInfo().getAuthor();
			row[ds.Tables["INFO"].Columns["VERSION"]] = this.getInfo().getVersion();
			row[ds.Tables["INFO"].Columns["TITLE"]] = this.getInfo().getTitle();
			row[ds.Tables["INFO"].Columns["DESCRIPTION"]] = this.getInfo().getDescription();
			row[ds.Tables["INFO"].Columns["TIMESTAMP"]] = this.getInfo().getTimeStamp();

			ds.Tables["INFO"].Rows.Add(row);

			try
			{				
				// AcceptChanges commits the added and edited rows before the whole document is
				// written back to filePath.
				doc.DataSet.AcceptChanges();
				doc.Save(filePath);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				err = -1;

				return err;
			}

			err = this.nodeID;

			return err;
		}

		/// <summary>
		/// Marks the parent as having children by loading it and rewriting it through Update. When
		/// no parent with that ID exists, Load returns -1 and nothing is written.
		/// </summary>
		public int UpdateParent(string filePath, string repoSchema)
		{
			// Returns 0 on success and -1 when the parent is missing or Update fails; Load's
			// schema and file errors are not caught and reach the caller.
			int err = 0;

			TNode parentNode = new TNode();
			err = parentNode.Load(this.treeInfo.getParentID(), filePath, repoSchema);
			if(err == 0)
			{
				parentNode.getTreeInfo().setHasChildren(true);
				err = parentNode.Update(filePath, repoSchema);
			}

			return err;
		}
		/// SUMMARY: This method saves the object to the reposiitory.
		//
		// RETURN: 0 = success
		//		  -1 = failure
		public int Update(string filePath, string repoSchema)
		{
			int err = 0;
			
			XmlDataDocument doc = new XmlDataDocument(); 
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;

			try
			{
				ds.ReadXmlSchema(repoSchema);
				doc.Load(filePath);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				err = -1;

				return err;
			}

            DataRow row;
            int count = ds.Tables["TNODE"].Rows.Count;
			int i;

			for(i = 0; i < count; i++)
			{
				row = ds.Tables["TNODE"].Rows[i];
                
				// Matches on this object's nodeID. NODEID itself is never rewritten, so Update
				// cannot move a record to another ID.
				if(int.Parse(row["NODEID"].ToString()) == nodeID)
					break;
			}

			if(i == count)
			{
				MessageBox.Show("No entry with ID " + nodeID + " in " + filePath);
				err = -1;

				return err;
			}
			
			// Index i addresses the same node in TREEINFO and INFO as well.
			row = ds.Tables["TNODE"].Rows[i];

			row[ds.Tables["TNODE"].Columns["SCODE"]] = this.code.getCode();

			row = ds.Tables["TREEINFO"].Rows[i];
			
			row[ds.Tables["TREEINFO"].Columns["PARENTID"]] = this.getTreeInfo().getParentID();
			row[ds.Tables["TREEINFO"].Columns["INDEX"]] = this.getTreeInfo().getIndex();
			row[ds.Tables["TREEINFO"].Columns["HASCHILDREN"]] = this.getTreeInfo().getHasChildren();

			row = ds.Tables["INFO"].Rows[i];
			
			row[ds.Tables["INFO"].Columns["AUTHOR"]] = this.getInfo().getAuthor();
			row[ds.Tables["INFO"].Columns["VERSION"]] = this.getInfo().getVersion();
			row[ds.Tables["INFO"].Columns["TITLE"]] = this.getInfo().getTitle();
			row[ds.Tables["INFO"].Columns["DESCRIPTION"]] = this.getInfo().getDescription();
			row[ds.Tables["INFO"].Columns["TIMESTAMP"]] = this.getInfo().getTimeStamp();

			try
			{				
				doc.DataSet.AcceptChanges();
				doc.Save(filePath);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				err = -1;

				return err;
			}

			return err;
		}

		/// <summary>
		/// Deletes this node and, depth first, every descendant, children before their parent, then
		/// clears the parent's HASCHILDREN flag when none of its children remain. Each recursive
		/// call reloads the file, so row positions reflect the earlier deletions.
		/// </summary>
		public int RemoveNodes(string filePath, string repoSchema)
		{
			int err = 0;

			// nodeList is read before any removal; the parent's children are counted below from
			// the file as it is after the removal.
			ArrayList nodeList = LoadNodes(filePath, repoSchema);

			if(this.getTreeInfo().getHasChildren())
			{
				ArrayList children = this.GetMyChildren(nodeList);

				foreach(TNode child in children)
					child.RemoveNodes(filePath, repoSchema);
				
				children = null;
			}

			this.Remove(filePath, repoSchema);

			try
			{
				TNode myParent = new TNode();
				// When no row has the parent ID, myParent stays a default node with HasChildren
				// false, so GetMyChildren returns null and no flag is changed.
				myParent.Load(this.getTreeInfo().getParentID(), filePath, repoSchema);

				ArrayList parentsChildren = myParent.GetMyChildren(LoadNodes(filePath, repoSchema));
				// Null means the parent was not flagged as having children; an empty list means it
				// was flagged but has none left.
				if(parentsChildren != null && parentsChildren.Count == 0)
				{
					XmlDataDocument doc = new XmlDataDocument(); 
					doc.XmlResolver = null;
					DataSet ds = doc.DataSet;

					ds.ReadXmlSchema(repoSchema);
					doc.Load(filePath);
            
					int count = ds.Tables["TNODE"].Rows.Count;
					int i;

					for(i = 0; i < count; i++)
					{
						DataRow r1 = ds.Tables["TNODE"].Rows[i];
                
						if(int.Parse(r1["NODEID"].ToString()) == getTreeInfo().getParentID())
							break;
					}
					// The parent was just loaded from this file, so the loop found it and i
					// indexes its TREEINFO row.
					DataRow row = ds.Tables["TREEINFO"].Rows[i];
					row["HASCHILDREN"] = "False";

					try
					{				
						doc.DataSet.AcceptChanges();
						doc.Save(filePath);
					}
					catch(Exception e)
					{
						MessageBox.Show(e.ToString());
						err = -1;

						return err;
					}
				}
				parentsChildren = null;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
			}

			nodeList = null;

			return err;
		}

		/// SUMMARY: This method deletes the entire repository.
		//
		// RETURN: 0 = success
		//		  -1 = failure
		public int Clear(string filePath, string repoSchema)
		{
			int err = 0;

			try
			{
				FileInfo fileInfo = new FileInfo(filePath);
				// FileInfo.Delete does not throw for a missing file, so clearing an absent
				// repository just creates a new one.
				fileInfo.Delete();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				err = -1;

				return err;
			}

			if (err == 0)
			{
				try
				{
					this.createNewRepo(filePath, repoSchema);
				}
				catch(Exception)
				{
					// createNewRepo has shown the error.
					err = -1;
				}
			}

			return err;
		}
		/// SUMMARY: This method removes the object from the saved repository.
		//
		// RETURN: 0 = success
		//		  -1 = failure
		public int Remove(string filePath, string repoSchema)
		{
			int err = 0;

			XmlDataDocument doc = new XmlDataDocument(); 
			doc.XmlResolver = null;
			DataSet ds = doc.DataSet;

			// Schema and load errors are outside the try and reach the caller.
			ds.ReadXmlSchema(repoSchema);
			doc.Load(filePath);
            
			try
			{
				DataRow row;

				int count = ds.Tables["TNODE"].Rows.Count;
				int i;

				for(i = 0; i < count; i++)
				{
					row = ds.Tables["TNODE"].Rows[i];
                
					if(int.Parse(row["NODEID"].ToString()) == this.nodeID)
						break;
				}
			
				// When no row matched, i equals count and this lookup throws; the catch then shows
				// the error and returns -1 with nothing saved.
				row = ds.Tables["TNODE"].Rows[i];
				row.Delete();
			
				// Deleting index i in every table keeps the three tables aligned.
				row = ds.Tables["TREEINFO"].Rows[i];
				row.Delete();
			
				row = ds.Tables["INFO"].Rows[i];
				row.Delete();

				doc.DataSet.AcceptChanges();
				doc.Save(filePath);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				err = -1;

				return err;
			}

			return err;
		}

		/// SUMMARY: This method returns an ArrayList containing this node's children.
		//
		public ArrayList GetMyChildren(ArrayList nodes)
		{
			// Null, not an empty list, when this node is not flagged as having children; callers
			// such as BuildBranches test for null.
			ArrayList children = null;

			if(this.getTreeInfo().getHasChildren() == true)
			{
				children = new ArrayList();

				for(int i = 0; i < nodes.Count; i++)
				{
					// A linear scan over the whole list; children come back in list order, not
					// ordered by their Index.
					if(((TNode)nodes[i]).getTreeInfo().getParentID() == this.nodeID)
						children.Add(nodes[i]);
				}
			}

			return children;
		}

		/// <summary>
		/// Writes the schema's empty DataSet to fileName. Errors are shown, then thrown on to the
		/// caller.
		/// </summary>
		public void createNewRepo(string fileName, string repoSchema)
		{
			XmlDataDocument doc = new XmlDataDocument(); 
			System.Data.DataSet ds = doc.DataSet;

			try
			{
				ds.ReadXmlSchema(repoSchema);

				ds.WriteXml(fileName);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString());
				throw;
			}
		}
	}
}
