using System;
using System.Text;

namespace CodeMgr 
{
	public class TextCode
	{
		private string code;	
	
		public TextCode()
		{
			this.code = "";
		}
		public TextCode(string argCode)
		{
			this.code = argCode;
		}
		
        public string getCode()
		{
			return this.code;
		}
		
		public void setCode(string codeArg)
		{
			this.code = codeArg;
		}

		/// <summary>
		/// Only an ampersand with a space on each side is escaped, and the spaces are consumed, so
		/// "a &amp; b" becomes "a&amp;amp;b".
		/// </summary>
		public string ReplaceSpecial(string argStr)
		{
			string str = argStr.Replace("<","&lt;");
			str  = str.Replace(">","&gt;");
			str  = str.Replace(" & ","&amp;");
			
			return str;
		}

		public string ReverseSpecial(string argStr)
		{
			string str = argStr.Replace("&lt;", "<");
			str  = str.Replace("&gt;", ">");
			// Puts the spaces back around the ampersand, so ReplaceSpecial followed by this
			// restores " & " but also widens any "&amp;" that was in the input.
			str  = str.Replace("&amp;", " & ");

			return str;
		}

		public string ToXML()
		{
			StringBuilder sXML = new StringBuilder();
			
			// The code is placed between a newline and tabs, so the text read back from SCODE
			// carries that surrounding whitespace.
			sXML.Append("\t<SCODE>\r\n\t\t" + this.code + "\r\n\t</SCODE>\r\n");			
			return sXML.ToString();
		}
	}
}
