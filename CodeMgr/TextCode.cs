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
		/// The ampersand is escaped first, so the entities written for the angle brackets stay as
		/// they are.
		/// </summary>
		public string ReplaceSpecial(string argStr)
		{
			string str = argStr.Replace("&","&amp;");
			str  = str.Replace("<","&lt;");
			str  = str.Replace(">","&gt;");
			
			return str;
		}

		public string ReverseSpecial(string argStr)
		{
			string str = argStr.Replace("&lt;", "<");
			str  = str.Replace("&gt;", ">");
			// The ampersand comes back last, so an escaped "&amp;lt;" turns into "&lt;", not "<".
			str  = str.Replace("&amp;", "&");

			return str;
		}

		public string ToXML()
		{
			StringBuilder sXML = new StringBuilder();
			
			// The code is placed between a newline and tabs, so the text read back from SCODE
			// carries that surrounding whitespace.
			sXML.Append("\t<SCODE>\r\n\t\t" + ReplaceSpecial(this.code) + "\r\n\t</SCODE>\r\n");			
			return sXML.ToString();
		}
	}
}
