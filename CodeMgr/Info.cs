/*
 * Info holds five text fields for one entry (title, version, author, timestamp, description),
 * filled by the constructor or setters. TNode fills it from INFO table rows, and ToXML writes it
 * as the INFO block that TNode puts between its TREEINFO and SCODE blocks.
 */
using System;
using System.Security;
using System.Text;

namespace CodeMgr 
{
	public class Info
	{
		private string title;		
		private string version;		
		private string author;		
		private string timeStamp;
		private string description;
	
		public Info(string titleArg, string verArg, string authArg, string timeArg, string descArg)
		{
			this.title = titleArg;
			this.version = verArg;
			this.author = authArg;
			this.timeStamp = timeArg;
			this.description = descArg;
		}
		/// <summary>
		/// Empty strings rather than nulls let Equals and ToXML run on a new object without a null
		/// check on its own fields.
		/// </summary>
		public Info()
		{
			this.title = "";
			this.version = "";
			this.author = "";
			this.timeStamp = "";
			this.description = "";
		}
		
		public void setTitle(string argTitle)
		{
			this.title = argTitle;
		}
	
		public string getTitle()
		{
			return this.title;
		}
		
		public void setVersion(string argVersion)
		{
			this.version = argVersion;
		}
	
		public string getVersion()
		{
			return this.version;
		}
		
		public void setAuthor(string argAuthor)
		{
			this.author = argAuthor;
		}
	
		public string getAuthor()
		{
			return this.author;
		}
		
		public void setTimeStamp(string argTime)
		{
			this.timeStamp = argTime;
		}
	
		public string getTimeStamp()
		{
			return this.timeStamp;
		}

		public void setDescription(string argDescription)
		{
			this.description = argDescription;
		}
	
		public string getDescription()
		{
			return this.description;
		}
		/// <summary>
		/// Version is not compared, so two entries that differ only in version count as equal.
		/// </summary>
		public bool Equals(Info argInfo)
		{
			// eq stays false unless all four checks pass; the first mismatch stops the chain.
			bool eq = false;

			// Each getter is dereferenced, so a null field on this object throws instead of
			// comparing as unequal.
			if (this.getAuthor().Equals(argInfo.getAuthor()))
			{
				if (this.getTitle().Equals(argInfo.getTitle()))
				{
					if (this.getDescription().Equals(argInfo.getDescription()))
					{
						// Timestamps are compared as text, so one moment written in two formats
						// counts as different.
						if (this.getTimeStamp().Equals(argInfo.getTimeStamp()))
						{
							eq = true;
						}
					}
				}
			}

			return eq;
		}

		/// <summary>
		/// Field values are escaped, so a title or description may hold markup characters.
		/// </summary>
		public string ToXML()
		{
			StringBuilder sXML = new StringBuilder("");
			
			// The one-tab indent and CRLF endings nest this block a level inside the TNODE element
			// that TNode.ToXML wraps around it.
			sXML.Append("\t<INFO>\r\n");
			sXML.Append("\t\t<TITLE>");
			// For example, the title "a<b" is written as "a&lt;b".
			sXML.Append(SecurityElement.Escape(this.title));
			sXML.Append("</TITLE>\r\n");
			sXML.Append("\t\t<VERSION>");
			sXML.Append(SecurityElement.Escape(this.version));
			sXML.Append("</VERSION>\r\n");
			sXML.Append("\t\t<AUTHOR>");
			sXML.Append(SecurityElement.Escape(this.author));
			sXML.Append("</AUTHOR>\r\n");
			sXML.Append("\t\t<TIMESTAMP>");
			sXML.Append(SecurityElement.Escape(this.timeStamp));
			sXML.Append("</TIMESTAMP>\r\n");
			sXML.Append("\t\t<DESCRIPTION>");
			sXML.Append(SecurityElement.Escape(this.description));
			sXML.Append("</DESCRIPTION>\r\n");
			sXML.Append("\t</INFO>\r\n");

			return sXML.ToString();
		}
	}
}
