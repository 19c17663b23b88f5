/*
 * Reads and edits a line-based settings file, Options.ini, kept in the application's startup
 * folder. Lookups scan for lines that start with a given marker and take the trimmed text after
 * the first colon. getRepoFiles gathers every match into RepoFileNames, while getRepoSchema,
 * getDownloadUrl and getDebugMode each return the first match or null. addEntry appends a line,
 * and remEntry rewrites the file without the lines that contain a given text. Every method first
 * points the process's current directory at the startup folder and reports failures in a message
 * box instead of throwing.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace CodeMgr
{
	public class Options
	{
		private const string FILE_NAME="Options.ini";
		/// <summary>
		/// Filled by getRepoFiles; repeated calls append to it rather than replace it.
		/// </summary>
		private ArrayList repoFileNames;
		/// <summary>
		/// Count of matches from the latest getRepoFiles call that found any; a call with no match
		/// leaves it as it was.
		/// </summary>
		private int arrLength;
		/// <summary>
		/// Set to the missing-file text when Options.ini is absent; getRepoFiles returns it.
		/// </summary>
		private string message;
		
		public Options()
		{
			repoFileNames = new ArrayList();
		}
		
		public ArrayList RepoFileNames
		{
			set
			{
				repoFileNames = value;
			}
			get
			{
				return repoFileNames;
			}
		}
 
		public int ArrLength
		{
			set
			{
				arrLength = value;
			}
			get
			{
				return arrLength;
			}
		}

		public string Message
		{
			set
			{
				message = value;
			}
			get
			{
				return message;
			}
		}

		public string getRepoFiles(string marker)
		{
			// Makes the relative FILE_NAME used in the other methods resolve to the startup
			// folder. This changes the current directory for the whole process, not just for this
			// call.
			Directory.SetCurrentDirectory(Application.StartupPath);
			string path = Environment.CurrentDirectory + "\\" + FILE_NAME;
			
			try
			{
				if(!File.Exists(path))
				{
					message = "File Options.ini does not exist.";
					MessageBox.Show(message);
					return null;
				}
				StreamReader sr = File.OpenText(path);
                
				string line;
				int count = 0;
				while ( ( line = sr.ReadLine() ) != null ) 
				{
					if(line.StartsWith(marker))
					{
						// Only the first colon splits, so a value holding a drive letter survives:
						// "REPO: C:\data\a.xml" gives "C:\data\a.xml". A matching line with no
						// colon gives IndexOf -1 + 1 = 0, so the whole line is kept.
						line = line.Substring(line.IndexOf(":")+1);
						repoFileNames.Add(line.Trim());
						count++;
						this.arrLength = count;
					}
				}
			
				sr.Close(); 

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}

			// On success this is whatever Message held before the call, since only the
			// missing-file path sets it.
			return message;
		}

		public string getRepoSchema(string marker)
		{
			Directory.SetCurrentDirectory(Application.StartupPath);
			string path = Environment.CurrentDirectory + "\\" + FILE_NAME;
			string fileName = null;

			try
			{
				if(!File.Exists(path))
				{
					message = "File Options.ini does not exist.";
					MessageBox.Show(message);
					return null;
				}
				// FILE_NAME is relative and names the same file as path because of the directory
				// change above.
				StreamReader sr = File.OpenText(FILE_NAME);
                
				string line;
				while ( ( line = sr.ReadLine() ) != null ) 
				{
					if(line.StartsWith(marker))
					{
						line = line.Substring(line.IndexOf(":")+1);
						fileName = line.Trim();
						// Only the first matching line counts; later lines with the same marker
						// are ignored.
						break;
					}
				}
			
				sr.Close(); 

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}

			return fileName;
		}

		public void addEntry(string entry)
		{
			Directory.SetCurrentDirectory(Application.StartupPath);
			string path = Environment.CurrentDirectory + "\\" + FILE_NAME;
			
			try
			{
				if(!File.Exists(path))
				{
					message = "File Options.ini does not exist.";
					MessageBox.Show(message);
					return;
				}
					
				// Opens in append mode; the existence check above means the file is not created
				// here.
				StreamWriter sw = new StreamWriter(FILE_NAME, true);
				sw.WriteLine(entry);
				
				sw.Close(); 

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		
		public void remEntry(string argEntry)
		{
			Directory.SetCurrentDirectory(Application.StartupPath);
			string path = Environment.CurrentDirectory + "\\" + FILE_NAME;
			string line = null;
			
			try
			{
				if(!File.Exists(path))
				{
					message = "File Options.ini does not exist.";
					MessageBox.Show(message);
					return;
				}

                // Keeps one backup copy, overwritten on every call, before the file is rewritten.
                File.Copy(FILE_NAME, "Options.ini_OLD", true);

                StreamReader sr = new StreamReader(FILE_NAME);
				ArrayList options = new ArrayList();

				while ((line = sr.ReadLine()) != null) 
				{
					// A line is kept when the entry is missing from it; an empty entry, found in
					// every line, drops none.
					if(line.IndexOf(argEntry) < 0 || argEntry.Length == 0)
					{
						options.Add(line);
					}
				}
			
				sr.Close();
				// The reader is closed first so that the same file can be reopened. Passing false
				// truncates it before the kept lines are written back in their original order.
				StreamWriter sw = new StreamWriter(FILE_NAME, false);

				for(int i = 0; i < options.Count; i++)
					sw.WriteLine((string)options[i]);

				sw.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		public string getDownloadUrl(string marker)
		{
			Directory.SetCurrentDirectory(Application.StartupPath);
			string path = Environment.CurrentDirectory + "\\" + FILE_NAME;
			string url = null;
			
			try
			{
				if(!File.Exists(path))
				{
					message = "File Options.ini does not exist.";
					MessageBox.Show(message);
					return null;
				}
				StreamReader sr = File.OpenText(FILE_NAME);
                
				string line;
				while ( ( line = sr.ReadLine() ) != null ) 
				{
					if(line.StartsWith(marker))
					{
						line = line.Substring(line.IndexOf(":")+1);
						url = line.Trim();
						break;
					}
				}
			
				sr.Close(); 

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}

			return url;
		}

		public string getDebugMode(string marker)
		{
			Directory.SetCurrentDirectory(Application.StartupPath);
			string path = Environment.CurrentDirectory + "\\" + FILE_NAME;
			string mode = null;
			
			try
			{
				if(!File.Exists(path))
				{
					message = "File Options.ini does not exist.";
					MessageBox.Show(message);
					return null;
				}
				StreamReader sr = File.OpenText(FILE_NAME);
                
				string line;
				while ( ( line = sr.ReadLine() ) != null ) 
				{
					if(line.StartsWith(marker))
					{
						line = line.Substring(line.IndexOf(":")+1);
						mode = line.Trim();
						break;
					}
				}
			
				sr.Close(); 

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}

			return mode;
		}
	}
}
