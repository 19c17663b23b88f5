/*
 * Runs the main window of a snippet manager that keeps code snippets as a tree inside repository
 * files, with start-up, menus, toolbar, tree view and edit fields all in one form class. The int
 * field mode is the central state: each menu or toolbar handler sets it and calls ResetFields to
 * show, hide, enable and relabel controls. Later, treeView1_AfterSelect and btnSave_Click branch
 * on mode to decide what a tree selection or the Save button does. Repositories are read through
 * TNode.LoadNodes into a flat list, turned into STreeNode objects by PopulateTree and
 * BuildBranches, and written back with TNode.SaveNew, Update, RemoveNodes or a full SaveTree. The
 * list of known repository files and URLs is kept as Options entries prefixed REPOFILE or REPOURL,
 * while repoName, repoSchema, clickedURL and srcNode carry the open repository, its schema, a
 * download's source URL and a copied subtree between handlers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net;
using System.IO;
using CodeMgr;
using Dacris.NETXP.Utility;

namespace CodeSnip
{
	/// <summary>
	/// All state lives in instance fields of this one form. The STreeNode objects in treeView1
	/// double as the in-memory copy of the open repository, so moving or removing a tree node
	/// changes what SaveTree later writes.
	/// </summary>
	public class MainFrm : System.Windows.Forms.Form
	{
		// menu item selection modes
		const int INIT_SNIPPET = 0;
		const int NEW_SNIPPET = 1;
		const int VIEW_SNIPPET = 2;
		const int EDIT_SNIPPET = 3;
		const int DEL_SNIPPET = 4;
		const int SHOW_REPO = 5;
		const int COPY_SNIPPET = 6;
        
        /// <summary>
        /// Pasting takes two selections. In PASTE_SNIPPET the next click in the repository list
        /// chooses the target repository, and in END_PASTE the next click on a snippet in it
        /// chooses the new parent. The numeric values only need to differ from the others, because
        /// mode is only ever compared for equality.
        /// </summary>
        const int PASTE_SNIPPET = 12;
        const int END_PASTE = 13;

		/// <summary>
		/// In NEW_REPO, DOWNLOAD_REPO and UPLOAD_REPO the Save button acts on a whole repository.
		/// ResetFields relabels it Browse..., Download or Upload, and btnSave_Click reads txtTitle
		/// as a file name or URL.
		/// </summary>
		const int NEW_REPO = 7;
		const int DOWNLOAD_REPO = 8;
		const int FIND_SNIPPET = 9;
		const int UPLOAD_REPO = 10;
		/// <summary>
		/// UPDATED_SNIPPET is passed only to ResetFields after a snippet is saved, and that call
		/// turns mode into VIEW_SNIPPET, so mode itself never holds 11.
		/// </summary>
		const int UPDATED_SNIPPET = 11;

		// Application
		const string REPO_SCHEMA = "REPOSCHEMA";
		/// <summary>
		/// REPO_SCHEMA is the key given to Options.getRepoSchema at start-up, and this one is the
		/// key given to Options.getDownloadUrl each time the download form opens.
		/// </summary>
		const string DACRIS_URL = "DACRIS_URL";
		
		/// <summary>
		/// Text of the top node of the repository list. AfterSelect compares the first tree node's
		/// text with it to tell whether a repository was loaded, and btnCancel compares repoName
		/// with it to tell whether one is open.
		/// </summary>
		const string ROOT = "Sources";
        
		/// <summary>
		/// Holds one of two trees: in SHOW_REPO, the list of known repositories built from plain
		/// TreeNodes; otherwise, the open repository built from STreeNode objects whose sNode
		/// carries the stored snippet.
		/// </summary>
		private System.Windows.Forms.TreeView treeView1;
		
		private System.Windows.Forms.TextBox txtAuthor;
		private System.Windows.Forms.TextBox txtVersion;
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.RichTextBox txtCode;
		private System.Windows.Forms.MainMenu mainMenuRepo;
		private System.Windows.Forms.MenuItem menuItemRepo;
		private System.Windows.Forms.MenuItem menuItemSnipp;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemLoad;
		private System.Windows.Forms.MenuItem menuItemSaveAs;
		private System.Windows.Forms.MenuItem menuItemDownload;
		private System.Windows.Forms.MenuItem menuItemUpload;
		private System.Windows.Forms.MenuItem menuItemSend;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemNewSnipp;
		private System.Windows.Forms.MenuItem menuItemCopySnipp;
		private System.Windows.Forms.MenuItem menuItemUpdateSnipp;
		private System.Windows.Forms.MenuItem menuItemRemoveSnipp;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItemExportSnipp;
		private System.Windows.Forms.MenuItem menuItemImportSnipp;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItemFindSnipp;
		private System.Windows.Forms.MenuItem menuItemHelpContents;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemAbout;
        private Dacris.NETXP.Controls.XPButton btnSave;
        private Dacris.NETXP.Controls.XPButton btnCancel;
		/// <summary>
		/// Path of the open repository file, "tmpRepo.xml" for a downloaded one, or the text of
		/// whichever list node was last clicked while the list is shown. Every TNode load and save
		/// call in this form receives it.
		/// </summary>
		private string repoName;
        string repoSchema;
		/// <summary>
		/// Prefilled into txtAuthor by ResetFields(NEW_SNIPPET) when it holds text. It is set only
		/// in btnSave_Click's NEW_SNIPPET branch.
		/// </summary>
		string defAuthor;
		/// <summary>
		/// Set by a successful drop in the tree and read only by Exit, which then offers to write
		/// the tree with SaveTree.
		/// </summary>
		bool treeModified = false;
		/// <summary>
		/// URL of the repository last chosen from the Online list or downloaded. While repoName is
		/// "tmpRepo.xml", this is the key used to remove the entry from the list.
		/// </summary>
		string clickedURL;
		/// <summary>
		/// Options object created just before each use and set back to null afterwards. Some
		/// methods declare a local of the same name instead.
		/// </summary>
		Options opt;
		/// <summary>
		/// Tree node captured by Copy and used by the END_PASTE branch of AfterSelect, which sets
		/// it back to null after writing it.
		/// </summary>
		STreeNode srcNode;
		/// <summary>
		/// Repository that was open when Copy was used.
		/// </summary>
		string srcFile;
		/// <summary>
		/// Starts at INIT_SNIPPET and is SHOW_REPO by the end of the constructor.
		/// </summary>
		int mode = INIT_SNIPPET;
        private System.Windows.Forms.Label lblCode;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblAuthor;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.GroupBox groupMain;
		private Dacris.NETXP.Controls.XPButton btnLoadFile;
		private System.Windows.Forms.ContextMenu contextMenuCode;
		private System.Windows.Forms.MenuItem mIContextCut;
		private System.Windows.Forms.MenuItem mIContextCopy;
		private System.Windows.Forms.MenuItem mIContextPaste;
		private System.Windows.Forms.MenuItem mIContextFind;
		private System.Windows.Forms.MenuItem mIContextSelAll;
		private System.Windows.Forms.Label lblDebug;
        private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.ImageList myImageList;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemRemove;
		private System.Windows.Forms.GroupBox groupBoxTree;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList imageListTB;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.ToolBarButton toolBarButton9;
		private System.Windows.Forms.ToolBarButton toolBarButton10;
		private System.Windows.Forms.ToolBarButton toolBarButton11;
		private System.Windows.Forms.ToolBarButton toolBarButton12;
		private System.Windows.Forms.ToolBarButton toolBarButton13;
		private System.Windows.Forms.ToolBarButton toolBarButton14;
		private System.Windows.Forms.ToolBarButton toolBarButton15;
		private System.Windows.Forms.ToolBarButton toolBarButton16;
		private System.Windows.Forms.ToolBarButton toolBarButton17;
		private System.Windows.Forms.ToolBarButton toolBarButton18;
		private System.Windows.Forms.ToolBarButton toolBarButton19;
		private System.Windows.Forms.ImageList imageListTBSML;
		private Dacris.NETXP.Controls.XPButton btnWriteFile;
		private System.Windows.Forms.MenuItem menuItemPasteSnip;
		private System.Windows.Forms.Label lblFind;
		private System.Windows.Forms.TextBox txtFind;
		private System.Windows.Forms.ToolBarButton toolBarButton21;
		private Dacris.NETXP.Controls.XPButton btnCollapse;
		private Dacris.NETXP.Controls.XPButton btnExpand;
		private Dacris.NETXP.Controls.XPButton btnClear;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MenuItem menuItemOnline;
		private System.Windows.Forms.MenuItem menuItemWebsite;
		private System.Windows.Forms.MenuItem menuItemBrightline;
		private Dacris.NETXP.Controls.Rebar rebarWrapper1;
		private Dacris.NETXP.Controls.RebarBand bandWrapper1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set once in Main before Application.Run. Restart disposes the form reached through this
		/// field.
		/// </summary>
		public static MainFrm form = null;

		/// <summary>
		/// Builds the controls, reads the repository schema, and leaves the form showing the
		/// repository list in SHOW_REPO mode.
		/// </summary>
		public MainFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Paste stays disabled until a snippet has been copied.
			menuItemPasteSnip.Enabled = false;
            
            try
            {
          
				// repoSchema is read once here and passed to every repository load and save. If
				// reading it fails, it stays null.
				opt = new Options();
				repoSchema = opt.getRepoSchema(REPO_SCHEMA);
				opt = null;
			}
			catch (Exception e)
			{
				// Msg.Except reports the error and returns the user's choice. Only restart and
				// opening the support page are acted on; any other choice lets start-up go on. The
				// same pattern follows every Msg.Except call in this form.
				Msg.EndChoices choice = Msg.Except(null, e, Application.ProductName);
				switch (choice)
				{
					case Msg.EndChoices.MSG_RESTART :
						Application.Exit();
						Application.Run(new MainFrm());
						break;
					case Msg.EndChoices.MSG_SUPPORT :
						System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
						break;
				}
			}
			// Start-up shows the repository list, because ResetFields(SHOW_REPO) fills the tree
			// from the stored entries.
			mode = SHOW_REPO;
			ResetFields(SHOW_REPO);					
			// ResetDebugLabel writes the mode's name into lblDebug and then hides the label, so
			// this has no visible effect.
			ResetDebugLabel();
			statusBar.ShowPanels = true;
		}

		#region Private Functions
		/// <summary>
		/// The parameter hides the field of the same name. The load uses the argument, while the
		/// not-found branch reads the field through this to choose the list entry to remove. Nodes
		/// with parent ID 0 go directly under a new root node, and every other node is attached
		/// below its parent by BuildBranches.
		/// </summary>
		public void PopulateTree(string repoName)
		{
			TNode objTNode = new TNode();
			ArrayList nodes = new ArrayList();
			
			try
			{
				// A load that throws is taken as one that returns null, so the not-found prompt
				// runs for both.
				nodes = objTNode.LoadNodes(repoName, repoSchema);
			}
			catch (Exception)
			{
				nodes = null;
			}
			

			// Null covers both a missing file and any failure inside LoadNodes. On No, the tree
			// and mode are left as they were. On Yes, the entry is dropped and the list is
			// rebuilt.
			if (nodes == null)
			{
				// keeping message to be invoked when file doesn't exist
				if (Msg.AskIsYes(this, Application.ProductName, "The repository could not be found. Click Yes to remove this entry or No to ignore it."))
				{
					Options opt = new Options();
					try
					{
						string fileName = null;
						// For a downloaded repository the list entry is the URL, not the temporary
						// file.
						if (this.repoName.Equals("tmpRepo.xml"))
						{
							fileName= clickedURL;
						}
						else
						{
							fileName = this.repoName;
						}
						opt.remEntry(fileName);
					}
					catch (Exception e)
					{
						Msg.EndChoices choice = Msg.Except(this, e, Application.ProductName);
						switch (choice)
						{
							case Msg.EndChoices.MSG_RESTART :
								Restart();
								break;
							case Msg.EndChoices.MSG_SUPPORT :
								System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
								break;
						}
					}
					// ResetFields(SHOW_REPO) below sets mode to SHOW_REPO, so INIT_SNIPPET holds
					// only until that call.
					mode = INIT_SNIPPET;
					opt = null;
					ResetFields(SHOW_REPO);		
					ResetDebugLabel();
				}
				return;
			}

			// From here the old contents are discarded. The new root is an STreeNode without
			// sNode, which AfterSelect's view branch leaves alone when it is selected.
			treeView1.Nodes.Clear();
			// A loaded repository narrows the tree panel to 160, and the repository list view
			// widens it back to 360.
			groupBoxTree.Size = new Size(160,groupBoxTree.Height);
			STreeNode newTNode = new STreeNode();
			newTNode.Text = "Repository: " + repoName;
			treeView1.Nodes.Add(newTNode);
			newTNode = null;

			// The list is walked in the order LoadNodes returned it, so siblings appear in that
			// order. For example, with A (parent 0), B (parent A) and C (parent 0), the root
			// receives A and C, and B is found under A by BuildBranches.
			for (int i=0;i<nodes.Count;i++)
			{
				if (((TNode)nodes[i]).getTreeInfo().getParentID() == 0)
				{
					STreeNode objSNode = new STreeNode();
					objSNode.sNode = (TNode)nodes[i];
					objSNode.Text = ((TNode)nodes[i]).getInfo().getTitle();
					// Children are looked up only when the HasChildren flag is set. A node without
					// the flag is shown as a leaf.
					if (objSNode.sNode.getTreeInfo().getHasChildren())
					{
						ArrayList childrenNodes = BuildBranches(nodes, objSNode.sNode);
						if (childrenNodes != null)
						{
							foreach (STreeNode cTNode in childrenNodes)
							{
								objSNode.Nodes.Add(cTNode);
							}
						}
					}
					treeView1.Nodes[0].Nodes.Add(objSNode);
					objSNode = null;
				}
			}
			// Clears search marks left from an earlier view. The foreach casts each top-level node
			// to STreeNode, and any failure is ignored because the marks are only visual.
			try
			{
				foreach (STreeNode tNode in treeView1.Nodes)
				{
					tNode.ResetImgIndex(2, 1);
				}
			}
			catch (Exception)
			{
			}
			// Expands the root and each first-level node, so two levels show. Deeper levels start
			// collapsed.
			treeView1.Nodes[0].Expand();
			for (int i=0; i<treeView1.Nodes[0].Nodes.Count;i++)
			{
				treeView1.Nodes[0].Nodes[i].Expand();
			}
		}

		/// <summary>
		/// Builds the tree nodes for argNode's children, recursing into any child whose HasChildren
		/// flag is set. A child that fails is reported and skipped, and its siblings are still
		/// added.
		/// </summary>
		public ArrayList BuildBranches(ArrayList argList, TNode argNode)
		{
			ArrayList arrBranch = new ArrayList();
			// GetMyChildren picks argNode's children out of the full flat list. A null result
			// means argNode has none, and an empty list is returned.
			ArrayList subList = argNode.GetMyChildren(argList);
			if (subList != null)
			{
				foreach (TNode sTNode in subList)
				{
					try
					{
						STreeNode objNode = new STreeNode();
						objNode.sNode = sTNode;
						objNode.Text = objNode.sNode.getInfo().getTitle();
						if (objNode.sNode.getTreeInfo().getHasChildren())
						{
							// Recursion depth follows the nesting stored in the file. The call
							// always returns a new list and never null, so reading its Count is
							// safe.
							ArrayList branchNodes = BuildBranches(argList, objNode.sNode);
							for (int i=0;i<branchNodes.Count;i++)
							{
								objNode.Nodes.Add((STreeNode)branchNodes[i]);
							}
						}
                        
						// Added only when building the node and its whole subtree did not throw.
						arrBranch.Add(objNode);
					}
					catch (Exception e)
					{
						Msg.EndChoices choice = Msg.Except(this, e, Application.ProductName);
						switch (choice)
						{
							case Msg.EndChoices.MSG_RESTART :
								Restart();
								break;
							case Msg.EndChoices.MSG_SUPPORT :
								System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
								break;
						}
					}
				}
			}
			return arrBranch;
		}

		/// <summary>
		/// Disposes the static form, starts a new copy of the executable, and then ends this
		/// process through ExitProcess. form is set only in Main, so this relies on the form
		/// created there.
		/// </summary>
		public static void Restart()
		{
			form.Dispose();
			System.Diagnostics.Process.Start(Application.ExecutablePath);
			Application.Exit();
			ExitProcess(0);
		}

        /// <summary>
        /// ExitProcess from kernel32 ends the calling process and all its threads with the given
        /// exit code, and does not return to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "ExitProcess")]
        static extern void ExitProcess(int exitCode);

		/// <summary>
		/// Fills the form from the selected STreeNode. The type check is exact, so plain TreeNode
		/// headers leave the fields unchanged. With no selection, the GetType call throws and the
		/// error goes to Msg.Except.
		/// </summary>
		public void PopulateFields()
		{
			// In INIT_SNIPPET the snippet commands are switched off before any field is filled.
			if (mode == INIT_SNIPPET)
			{
				menuItemNewSnipp.Enabled = false;
				menuItemUpdateSnipp.Enabled = false;
				menuItemCopySnipp.Enabled = false;
				menuItemRemoveSnipp.Enabled = false;
				menuItemPasteSnip.Enabled = false;
			}
			try
			{
				if (treeView1.SelectedNode.GetType() == typeof(STreeNode))
				{
					TNode objTNode = ((STreeNode)treeView1.SelectedNode).sNode;

					// The six fields are copied from the stored node. txtVersion holds what the
					// form labels Note, and txtDate receives the stored timestamp text unchanged.
					txtAuthor.Text = objTNode.getInfo().getAuthor();
					txtTitle.Text = objTNode.getInfo().getTitle();
					txtDescription.Text = objTNode.getInfo().getDescription();
					txtVersion.Text = objTNode.getInfo().getVersion();
					txtCode.Text = objTNode.getCode().getCode();
					txtDate.Text = objTNode.getInfo().getTimeStamp();
					objTNode = null;
				}
			}
			catch (Exception e)
			{
				Msg.EndChoices choice = Msg.Except(this, e, Application.ProductName);
				switch (choice)
				{
					case Msg.EndChoices.MSG_RESTART :
						Restart();
						break;
					case Msg.EndChoices.MSG_SUPPORT :
						System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
						break;
				}
			}
		}
		#endregion Private Functions

 
		/// <summary>
		/// Disposes the image lists and main menu that were created with components, then the
		/// form's controls through the base class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.myImageList = new System.Windows.Forms.ImageList(this.components);
			this.menuItemSnipp = new System.Windows.Forms.MenuItem();
			this.menuItemNewSnipp = new System.Windows.Forms.MenuItem();
			this.menuItemCopySnipp = new System.Windows.Forms.MenuItem();
			this.menuItemPasteSnip = new System.Windows.Forms.MenuItem();
			this.menuItemUpdateSnipp = new System.Windows.Forms.MenuItem();
			this.menuItemRemoveSnipp = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItemExportSnipp = new System.Windows.Forms.MenuItem();
			this.menuItemImportSnipp = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItemFindSnipp = new System.Windows.Forms.MenuItem();
			this.groupMain = new System.Windows.Forms.GroupBox();
			this.btnWriteFile = new Dacris.NETXP.Controls.XPButton();
			this.imageListTBSML = new System.Windows.Forms.ImageList(this.components);
			this.lblDebug = new System.Windows.Forms.Label();
			this.txtFind = new System.Windows.Forms.TextBox();
			this.lblFind = new System.Windows.Forms.Label();
			this.btnLoadFile = new Dacris.NETXP.Controls.XPButton();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnCancel = new Dacris.NETXP.Controls.XPButton();
			this.btnSave = new Dacris.NETXP.Controls.XPButton();
			this.txtCode = new System.Windows.Forms.RichTextBox();
			this.contextMenuCode = new System.Windows.Forms.ContextMenu();
			this.mIContextCut = new System.Windows.Forms.MenuItem();
			this.mIContextCopy = new System.Windows.Forms.MenuItem();
			this.mIContextPaste = new System.Windows.Forms.MenuItem();
			this.mIContextFind = new System.Windows.Forms.MenuItem();
			this.mIContextSelAll = new System.Windows.Forms.MenuItem();
			this.lblCode = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDate = new System.Windows.Forms.TextBox();
			this.txtVersion = new System.Windows.Forms.TextBox();
			this.txtAuthor = new System.Windows.Forms.TextBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblAuthor = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.mainMenuRepo = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemRepo = new System.Windows.Forms.MenuItem();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemLoad = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemRemove = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemDownload = new System.Windows.Forms.MenuItem();
			this.menuItemUpload = new System.Windows.Forms.MenuItem();
			this.menuItemSend = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemOnline = new System.Windows.Forms.MenuItem();
			this.menuItemWebsite = new System.Windows.Forms.MenuItem();
			this.menuItemBrightline = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpContents = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.groupBoxTree = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnClear = new Dacris.NETXP.Controls.XPButton();
			this.btnExpand = new Dacris.NETXP.Controls.XPButton();
			this.btnCollapse = new Dacris.NETXP.Controls.XPButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton13 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton14 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton15 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton16 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton17 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton18 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton21 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton19 = new System.Windows.Forms.ToolBarButton();
			this.imageListTB = new System.Windows.Forms.ImageList(this.components);
			this.rebarWrapper1 = new Dacris.NETXP.Controls.Rebar();
			this.bandWrapper1 = new Dacris.NETXP.Controls.RebarBand();
			this.groupMain.SuspendLayout();
			this.groupBoxTree.SuspendLayout();
			this.panel1.SuspendLayout();
			this.rebarWrapper1.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.AllowDrop = true;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.treeView1.HideSelection = false;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.myImageList;
			this.treeView1.ImeMode = System.Windows.Forms.ImeMode.On;
			this.treeView1.Indent = 13;
			this.treeView1.ItemHeight = 18;
			this.treeView1.Location = new System.Drawing.Point(3, 17);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 1;
			this.treeView1.Size = new System.Drawing.Size(154, 424);
			this.treeView1.TabIndex = 0;
			this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
			this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
			// 
			// myImageList
			// 
			this.myImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("myImageList.ImageStream")));
			this.myImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.myImageList.Images.SetKeyName(0, "");
			this.myImageList.Images.SetKeyName(1, "");
			this.myImageList.Images.SetKeyName(2, "");
			this.myImageList.Images.SetKeyName(3, "");
			// 
			// menuItemSnipp
			// 
			this.menuItemSnipp.Index = 1;
			this.menuItemSnipp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItemNewSnipp,
																						   this.menuItemCopySnipp,
																						   this.menuItemPasteSnip,
																						   this.menuItemUpdateSnipp,
																						   this.menuItemRemoveSnipp,
																						   this.menuItem7,
																						   this.menuItemExportSnipp,
																						   this.menuItemImportSnipp,
																						   this.menuItem11,
																						   this.menuItemFindSnipp});
			this.menuItemSnipp.Text = "&Snippet";
			// 
			// menuItemNewSnipp
			// 
			this.menuItemNewSnipp.Index = 0;
			this.menuItemNewSnipp.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftN;
			this.menuItemNewSnipp.Text = "&New";
			this.menuItemNewSnipp.Click += new System.EventHandler(this.menuItemNewSnipp_Click);
			// 
			// menuItemCopySnipp
			// 
			this.menuItemCopySnipp.Index = 1;
			this.menuItemCopySnipp.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemCopySnipp.Text = "&Copy";
			this.menuItemCopySnipp.Click += new System.EventHandler(this.menuItemCopySnipp_Click);
			// 
			// menuItemPasteSnip
			// 
			this.menuItemPasteSnip.Index = 2;
			this.menuItemPasteSnip.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuItemPasteSnip.Text = "&Paste";
			this.menuItemPasteSnip.Click += new System.EventHandler(this.menuItemPasteSnip_Click);
			// 
			// menuItemUpdateSnipp
			// 
			this.menuItemUpdateSnipp.Index = 3;
			this.menuItemUpdateSnipp.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.menuItemUpdateSnipp.Text = "&Edit";
			this.menuItemUpdateSnipp.Click += new System.EventHandler(this.menuItemUpdateSnipp_Click);
			// 
			// menuItemRemoveSnipp
			// 
			this.menuItemRemoveSnipp.Index = 4;
			this.menuItemRemoveSnipp.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.menuItemRemoveSnipp.Text = "&Delete";
			this.menuItemRemoveSnipp.Click += new System.EventHandler(this.menuItemRemoveSnipp_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 5;
			this.menuItem7.Text = "-";
			// 
			// menuItemExportSnipp
			// 
			this.menuItemExportSnipp.Index = 6;
			this.menuItemExportSnipp.Shortcut = System.Windows.Forms.Shortcut.F12;
			this.menuItemExportSnipp.Text = "E&xport...";
			this.menuItemExportSnipp.Click += new System.EventHandler(this.menuItemExportSnipp_Click);
			// 
			// menuItemImportSnipp
			// 
			this.menuItemImportSnipp.Index = 7;
			this.menuItemImportSnipp.Shortcut = System.Windows.Forms.Shortcut.F11;
			this.menuItemImportSnipp.Text = "&Import...";
			this.menuItemImportSnipp.Click += new System.EventHandler(this.menuItemImportSnipp_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 8;
			this.menuItem11.Text = "-";
			// 
			// menuItemFindSnipp
			// 
			this.menuItemFindSnipp.Index = 9;
			this.menuItemFindSnipp.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.menuItemFindSnipp.Text = "&Find...";
			this.menuItemFindSnipp.Click += new System.EventHandler(this.menuItemFindSnipp_Click);
			// 
			// groupMain
			// 
			this.groupMain.Controls.Add(this.btnWriteFile);
			this.groupMain.Controls.Add(this.lblDebug);
			this.groupMain.Controls.Add(this.txtFind);
			this.groupMain.Controls.Add(this.lblFind);
			this.groupMain.Controls.Add(this.btnLoadFile);
			this.groupMain.Controls.Add(this.txtTitle);
			this.groupMain.Controls.Add(this.btnCancel);
			this.groupMain.Controls.Add(this.btnSave);
			this.groupMain.Controls.Add(this.txtCode);
			this.groupMain.Controls.Add(this.lblCode);
			this.groupMain.Controls.Add(this.txtDescription);
			this.groupMain.Controls.Add(this.lblDescription);
			this.groupMain.Controls.Add(this.txtDate);
			this.groupMain.Controls.Add(this.txtVersion);
			this.groupMain.Controls.Add(this.txtAuthor);
			this.groupMain.Controls.Add(this.lblDate);
			this.groupMain.Controls.Add(this.lblVersion);
			this.groupMain.Controls.Add(this.lblAuthor);
			this.groupMain.Controls.Add(this.lblTitle);
			this.groupMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupMain.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupMain.Location = new System.Drawing.Point(161, 37);
			this.groupMain.Name = "groupMain";
			this.groupMain.Size = new System.Drawing.Size(558, 467);
			this.groupMain.TabIndex = 2;
			this.groupMain.TabStop = false;
			this.groupMain.Text = "Selected Snippet";
			// 
			// btnWriteFile
			// 
			this.btnWriteFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnWriteFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnWriteFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnWriteFile.ImageIndex = 3;
			this.btnWriteFile.ImageList = this.imageListTBSML;
			this.btnWriteFile.IsToolbarBtn = false;
			this.btnWriteFile.Location = new System.Drawing.Point(456, 200);
			this.btnWriteFile.Name = "btnWriteFile";
			this.btnWriteFile.Size = new System.Drawing.Size(96, 23);
			this.btnWriteFile.TabIndex = 10;
			this.btnWriteFile.Text = "Write File...";
			this.btnWriteFile.Click += new System.EventHandler(this.btnWriteFile_Click);
			// 
			// imageListTBSML
			// 
			this.imageListTBSML.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTBSML.ImageStream")));
			this.imageListTBSML.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListTBSML.Images.SetKeyName(0, "");
			this.imageListTBSML.Images.SetKeyName(1, "");
			this.imageListTBSML.Images.SetKeyName(2, "");
			this.imageListTBSML.Images.SetKeyName(3, "");
			this.imageListTBSML.Images.SetKeyName(4, "");
			this.imageListTBSML.Images.SetKeyName(5, "");
			this.imageListTBSML.Images.SetKeyName(6, "");
			// 
			// lblDebug
			// 
			this.lblDebug.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblDebug.Enabled = false;
			this.lblDebug.Location = new System.Drawing.Point(444, 93);
			this.lblDebug.Name = "lblDebug";
			this.lblDebug.Size = new System.Drawing.Size(100, 16);
			this.lblDebug.TabIndex = 17;
			this.lblDebug.Text = "mode: ";
			// 
			// txtFind
			// 
			this.txtFind.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtFind.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtFind.Location = new System.Drawing.Point(132, 198);
			this.txtFind.Name = "txtFind";
			this.txtFind.Size = new System.Drawing.Size(218, 21);
			this.txtFind.TabIndex = 16;
			// 
			// lblFind
			// 
			this.lblFind.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFind.Location = new System.Drawing.Point(104, 196);
			this.lblFind.Name = "lblFind";
			this.lblFind.Size = new System.Drawing.Size(28, 16);
			this.lblFind.TabIndex = 15;
			this.lblFind.Text = "Find";
			// 
			// btnLoadFile
			// 
			this.btnLoadFile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnLoadFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLoadFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnLoadFile.ImageIndex = 2;
			this.btnLoadFile.ImageList = this.imageListTBSML;
			this.btnLoadFile.IsToolbarBtn = false;
			this.btnLoadFile.Location = new System.Drawing.Point(356, 200);
			this.btnLoadFile.Name = "btnLoadFile";
			this.btnLoadFile.Size = new System.Drawing.Size(96, 23);
			this.btnLoadFile.TabIndex = 9;
			this.btnLoadFile.Text = "Load File...";
			this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
			// 
			// txtTitle
			// 
			this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtTitle.Location = new System.Drawing.Point(64, 44);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(310, 21);
			this.txtTitle.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.ImageIndex = 1;
			this.btnCancel.ImageList = this.imageListTBSML;
			this.btnCancel.IsToolbarBtn = false;
			this.btnCancel.Location = new System.Drawing.Point(470, 50);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSave.ImageIndex = 0;
			this.btnSave.ImageList = this.imageListTBSML;
			this.btnSave.IsToolbarBtn = false;
			this.btnSave.Location = new System.Drawing.Point(390, 50);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 7;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// txtCode
			// 
			this.txtCode.AcceptsTab = true;
			this.txtCode.AllowDrop = true;
			this.txtCode.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtCode.AutoWordSelection = true;
			this.txtCode.ContextMenu = this.contextMenuCode;
			this.txtCode.Location = new System.Drawing.Point(16, 224);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new System.Drawing.Size(534, 224);
			this.txtCode.TabIndex = 6;
			this.txtCode.Text = "";
			this.txtCode.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.txtCode_LinkClicked);
			this.txtCode.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtCode_DragDrop);
			this.txtCode.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtCode_DragEnter);
			this.txtCode.DragOver += new System.Windows.Forms.DragEventHandler(this.txtCode_DragOver);
			this.txtCode.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.txtCode_GiveFeedback);
			// 
			// contextMenuCode
			// 
			this.contextMenuCode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.mIContextCut,
																							 this.mIContextCopy,
																							 this.mIContextPaste,
																							 this.mIContextFind,
																							 this.mIContextSelAll});
			this.contextMenuCode.Popup += new System.EventHandler(this.contextMenuCode_Popup);
			// 
			// mIContextCut
			// 
			this.mIContextCut.Index = 0;
			this.mIContextCut.Text = "Cut";
			this.mIContextCut.Click += new System.EventHandler(this.mIContextCut_Click);
			// 
			// mIContextCopy
			// 
			this.mIContextCopy.Index = 1;
			this.mIContextCopy.Text = "Copy";
			this.mIContextCopy.Click += new System.EventHandler(this.mIContextCopy_Click);
			// 
			// mIContextPaste
			// 
			this.mIContextPaste.Index = 2;
			this.mIContextPaste.Text = "Paste";
			this.mIContextPaste.Click += new System.EventHandler(this.mIContextPaste_Click);
			// 
			// mIContextFind
			// 
			this.mIContextFind.Index = 3;
			this.mIContextFind.Text = "Find";
			this.mIContextFind.Click += new System.EventHandler(this.mIContextFind_Click);
			// 
			// mIContextSelAll
			// 
			this.mIContextSelAll.Index = 4;
			this.mIContextSelAll.Text = "Select All";
			this.mIContextSelAll.Click += new System.EventHandler(this.mIContextSelAll_Click);
			// 
			// lblCode
			// 
			this.lblCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblCode.Location = new System.Drawing.Point(20, 196);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(88, 16);
			this.lblCode.TabIndex = 10;
			this.lblCode.Text = "Code";
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtDescription.Enabled = false;
			this.txtDescription.Location = new System.Drawing.Point(16, 141);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(534, 55);
			this.txtDescription.TabIndex = 5;
			this.txtDescription.Text = "Snippet Manager: No Repository Loaded";
			// 
			// lblDescription
			// 
			this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDescription.Location = new System.Drawing.Point(20, 108);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(64, 16);
			this.lblDescription.TabIndex = 7;
			this.lblDescription.Text = "Description";
			// 
			// txtDate
			// 
			this.txtDate.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtDate.Enabled = false;
			this.txtDate.Location = new System.Drawing.Point(268, 112);
			this.txtDate.Name = "txtDate";
			this.txtDate.Size = new System.Drawing.Size(276, 21);
			this.txtDate.TabIndex = 4;
			this.txtDate.Text = "9/25/2002 11:27:54 AM";
			// 
			// txtVersion
			// 
			this.txtVersion.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.txtVersion.Location = new System.Drawing.Point(300, 84);
			this.txtVersion.Name = "txtVersion";
			this.txtVersion.Size = new System.Drawing.Size(244, 21);
			this.txtVersion.TabIndex = 3;
			// 
			// txtAuthor
			// 
			this.txtAuthor.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtAuthor.Location = new System.Drawing.Point(64, 82);
			this.txtAuthor.Name = "txtAuthor";
			this.txtAuthor.Size = new System.Drawing.Size(192, 21);
			this.txtAuthor.TabIndex = 2;
			// 
			// lblDate
			// 
			this.lblDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDate.Location = new System.Drawing.Point(180, 108);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(76, 16);
			this.lblDate.TabIndex = 3;
			this.lblDate.Text = "Date Modified";
			// 
			// lblVersion
			// 
			this.lblVersion.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblVersion.Location = new System.Drawing.Point(268, 82);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(32, 24);
			this.lblVersion.TabIndex = 2;
			this.lblVersion.Text = "Note";
			this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAuthor
			// 
			this.lblAuthor.Location = new System.Drawing.Point(16, 72);
			this.lblAuthor.Name = "lblAuthor";
			this.lblAuthor.Size = new System.Drawing.Size(48, 28);
			this.lblAuthor.TabIndex = 1;
			this.lblAuthor.Text = "Author";
			this.lblAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTitle
			// 
			this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(16, 44);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(40, 16);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Title";
			// 
			// mainMenuRepo
			// 
			this.mainMenuRepo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemRepo,
																						 this.menuItemSnipp,
																						 this.menuItemOnline,
																						 this.menuItemHelp});
			// 
			// menuItemRepo
			// 
			this.menuItemRepo.Index = 0;
			this.menuItemRepo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemNew,
																						 this.menuItem2,
																						 this.menuItemOpen,
																						 this.menuItemLoad,
																						 this.menuItemSave,
																						 this.menuItemSaveAs,
																						 this.menuItem1,
																						 this.menuItemRemove,
																						 this.menuItem6,
																						 this.menuItemDownload,
																						 this.menuItemUpload,
																						 this.menuItemSend,
																						 this.menuItem10,
																						 this.menuItemExit});
			this.menuItemRepo.Text = "&Repository";
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuItemNew.Text = "&New";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Index = 2;
			this.menuItemOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemOpen.Text = "&Open...";
			this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// menuItemLoad
			// 
			this.menuItemLoad.Index = 3;
			this.menuItemLoad.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuItemLoad.Text = "&Load...";
			this.menuItemLoad.Click += new System.EventHandler(this.menuItemLoad_Click);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Index = 4;
			this.menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemSave.Text = "&Save";
			this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// menuItemSaveAs
			// 
			this.menuItemSaveAs.Index = 5;
			this.menuItemSaveAs.Text = "Save &As...";
			this.menuItemSaveAs.Click += new System.EventHandler(this.menuItemSaveAs_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 6;
			this.menuItem1.Text = "-";
			// 
			// menuItemRemove
			// 
			this.menuItemRemove.Index = 7;
			this.menuItemRemove.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
			this.menuItemRemove.Text = "&Remove";
			this.menuItemRemove.Click += new System.EventHandler(this.menuItemRemove_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 8;
			this.menuItem6.Text = "-";
			// 
			// menuItemDownload
			// 
			this.menuItemDownload.Index = 9;
			this.menuItemDownload.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.menuItemDownload.Text = "&Download...";
			this.menuItemDownload.Click += new System.EventHandler(this.menuItemDownload_Click);
			// 
			// menuItemUpload
			// 
			this.menuItemUpload.Index = 10;
			this.menuItemUpload.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.menuItemUpload.Text = "&Upload...";
			this.menuItemUpload.Click += new System.EventHandler(this.menuItemUpload_Click);
			// 
			// menuItemSend
			// 
			this.menuItemSend.Index = 11;
			this.menuItemSend.Shortcut = System.Windows.Forms.Shortcut.CtrlF12;
			this.menuItemSend.Text = "S&end...";
			this.menuItemSend.Click += new System.EventHandler(this.menuItemSend_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 12;
			this.menuItem10.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 13;
			this.menuItemExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemOnline
			// 
			this.menuItemOnline.Index = 2;
			this.menuItemOnline.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuItemWebsite,
																					   this.menuItemBrightline});
			this.menuItemOnline.Text = "&Online";
			// 
			// menuItemWebsite
			// 
			this.menuItemWebsite.Index = 0;
			this.menuItemWebsite.Text = "&CodeSnip Website";
			this.menuItemWebsite.Click += new System.EventHandler(this.menuItemWebsite_Click);
			// 
			// menuItemBrightline
			// 
			this.menuItemBrightline.Index = 1;
			this.menuItemBrightline.Text = "&Brightline Works";
			this.menuItemBrightline.Click += new System.EventHandler(this.menuItemBrightline_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemHelpContents,
																						  this.menuItem3,
																						  this.menuItemAbout});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuItemHelpContents
			// 
			this.menuItemHelpContents.Index = 0;
			this.menuItemHelpContents.Shortcut = System.Windows.Forms.Shortcut.ShiftF1;
			this.menuItemHelpContents.Text = "Community &Support";
			this.menuItemHelpContents.Click += new System.EventHandler(this.menuItemHelpContents_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "-";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 2;
			this.menuItemAbout.Shortcut = System.Windows.Forms.Shortcut.CtrlF1;
			this.menuItemAbout.Text = "&About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(1, 504);
			this.statusBar.Name = "statusBar";
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(718, 24);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 3;
			this.statusBar.Text = "Action in progress...";
			// 
			// groupBoxTree
			// 
			this.groupBoxTree.Controls.Add(this.treeView1);
			this.groupBoxTree.Controls.Add(this.panel1);
			this.groupBoxTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.groupBoxTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxTree.Location = new System.Drawing.Point(1, 37);
			this.groupBoxTree.Name = "groupBoxTree";
			this.groupBoxTree.Size = new System.Drawing.Size(160, 467);
			this.groupBoxTree.TabIndex = 4;
			this.groupBoxTree.TabStop = false;
			this.groupBoxTree.Text = "Snippets Tree";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnClear);
			this.panel1.Controls.Add(this.btnExpand);
			this.panel1.Controls.Add(this.btnCollapse);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(3, 441);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(154, 23);
			this.panel1.TabIndex = 103;
			// 
			// btnClear
			// 
			this.btnClear.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnClear.ImageIndex = 4;
			this.btnClear.ImageList = this.imageListTBSML;
			this.btnClear.IsToolbarBtn = false;
			this.btnClear.Location = new System.Drawing.Point(96, 0);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(58, 23);
			this.btnClear.TabIndex = 102;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnExpand
			// 
			this.btnExpand.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnExpand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExpand.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnExpand.ImageIndex = 6;
			this.btnExpand.ImageList = this.imageListTBSML;
			this.btnExpand.IsToolbarBtn = false;
			this.btnExpand.Location = new System.Drawing.Point(48, 0);
			this.btnExpand.Name = "btnExpand";
			this.btnExpand.Size = new System.Drawing.Size(48, 23);
			this.btnExpand.TabIndex = 101;
			this.btnExpand.Text = "All";
			this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
			// 
			// btnCollapse
			// 
			this.btnCollapse.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCollapse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCollapse.ImageIndex = 5;
			this.btnCollapse.ImageList = this.imageListTBSML;
			this.btnCollapse.IsToolbarBtn = false;
			this.btnCollapse.Location = new System.Drawing.Point(0, 0);
			this.btnCollapse.Name = "btnCollapse";
			this.btnCollapse.Size = new System.Drawing.Size(48, 23);
			this.btnCollapse.TabIndex = 100;
			this.btnCollapse.Text = "All";
			this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(161, 37);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 467);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButton1,
																						this.toolBarButton2,
																						this.toolBarButton3,
																						this.toolBarButton4,
																						this.toolBarButton5,
																						this.toolBarButton6,
																						this.toolBarButton7,
																						this.toolBarButton8,
																						this.toolBarButton9,
																						this.toolBarButton10,
																						this.toolBarButton11,
																						this.toolBarButton12,
																						this.toolBarButton13,
																						this.toolBarButton14,
																						this.toolBarButton15,
																						this.toolBarButton16,
																						this.toolBarButton17,
																						this.toolBarButton18,
																						this.toolBarButton21,
																						this.toolBarButton19});
			this.toolBar1.Divider = false;
			this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageListTB;
			this.toolBar1.Location = new System.Drawing.Point(2, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(716, 34);
			this.toolBar1.TabIndex = 6;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Tag = "1";
			this.toolBarButton1.ToolTipText = "New Repository";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 1;
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Tag = "2";
			this.toolBarButton2.ToolTipText = "Open Repository";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 2;
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Tag = "3";
			this.toolBarButton3.ToolTipText = "Load Repository";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Tag = "4";
			this.toolBarButton4.ToolTipText = "Save Repository";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 4;
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Tag = "5";
			this.toolBarButton5.ToolTipText = "Delete Repository";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Name = "toolBarButton6";
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton6.Tag = "";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 5;
			this.toolBarButton7.Name = "toolBarButton7";
			this.toolBarButton7.Tag = "6";
			this.toolBarButton7.ToolTipText = "Download Repository";
			// 
			// toolBarButton8
			// 
			this.toolBarButton8.ImageIndex = 6;
			this.toolBarButton8.Name = "toolBarButton8";
			this.toolBarButton8.Tag = "7";
			this.toolBarButton8.ToolTipText = "Upload Repository";
			// 
			// toolBarButton9
			// 
			this.toolBarButton9.ImageIndex = 7;
			this.toolBarButton9.Name = "toolBarButton9";
			this.toolBarButton9.Tag = "8";
			this.toolBarButton9.ToolTipText = "Send Repository";
			// 
			// toolBarButton10
			// 
			this.toolBarButton10.Name = "toolBarButton10";
			this.toolBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton11
			// 
			this.toolBarButton11.ImageIndex = 9;
			this.toolBarButton11.Name = "toolBarButton11";
			this.toolBarButton11.Tag = "9";
			this.toolBarButton11.ToolTipText = "New Snippet";
			// 
			// toolBarButton12
			// 
			this.toolBarButton12.ImageIndex = 10;
			this.toolBarButton12.Name = "toolBarButton12";
			this.toolBarButton12.Tag = "10";
			this.toolBarButton12.ToolTipText = "Copy Snippet";
			// 
			// toolBarButton13
			// 
			this.toolBarButton13.ImageIndex = 11;
			this.toolBarButton13.Name = "toolBarButton13";
			this.toolBarButton13.Tag = "11";
			this.toolBarButton13.ToolTipText = "Paste Snippet";
			// 
			// toolBarButton14
			// 
			this.toolBarButton14.ImageIndex = 12;
			this.toolBarButton14.Name = "toolBarButton14";
			this.toolBarButton14.Tag = "12";
			this.toolBarButton14.ToolTipText = "Edit Snippet";
			// 
			// toolBarButton15
			// 
			this.toolBarButton15.ImageIndex = 13;
			this.toolBarButton15.Name = "toolBarButton15";
			this.toolBarButton15.Tag = "13";
			this.toolBarButton15.ToolTipText = "Delete Snippet";
			// 
			// toolBarButton16
			// 
			this.toolBarButton16.ImageIndex = 14;
			this.toolBarButton16.Name = "toolBarButton16";
			this.toolBarButton16.Tag = "14";
			this.toolBarButton16.ToolTipText = "Export Snippet";
			// 
			// toolBarButton17
			// 
			this.toolBarButton17.ImageIndex = 15;
			this.toolBarButton17.Name = "toolBarButton17";
			this.toolBarButton17.Tag = "15";
			this.toolBarButton17.ToolTipText = "Import Snippet";
			// 
			// toolBarButton18
			// 
			this.toolBarButton18.ImageIndex = 16;
			this.toolBarButton18.Name = "toolBarButton18";
			this.toolBarButton18.Tag = "16";
			this.toolBarButton18.ToolTipText = "Find Snippet";
			// 
			// toolBarButton21
			// 
			this.toolBarButton21.Name = "toolBarButton21";
			this.toolBarButton21.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton19
			// 
			this.toolBarButton19.ImageIndex = 8;
			this.toolBarButton19.Name = "toolBarButton19";
			this.toolBarButton19.Tag = "17";
			this.toolBarButton19.ToolTipText = "Exit";
			// 
			// imageListTB
			// 
			this.imageListTB.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTB.ImageStream")));
			this.imageListTB.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListTB.Images.SetKeyName(0, "");
			this.imageListTB.Images.SetKeyName(1, "");
			this.imageListTB.Images.SetKeyName(2, "");
			this.imageListTB.Images.SetKeyName(3, "");
			this.imageListTB.Images.SetKeyName(4, "");
			this.imageListTB.Images.SetKeyName(5, "");
			this.imageListTB.Images.SetKeyName(6, "");
			this.imageListTB.Images.SetKeyName(7, "");
			this.imageListTB.Images.SetKeyName(8, "");
			this.imageListTB.Images.SetKeyName(9, "");
			this.imageListTB.Images.SetKeyName(10, "");
			this.imageListTB.Images.SetKeyName(11, "");
			this.imageListTB.Images.SetKeyName(12, "");
			this.imageListTB.Images.SetKeyName(13, "");
			this.imageListTB.Images.SetKeyName(14, "");
			this.imageListTB.Images.SetKeyName(15, "");
			this.imageListTB.Images.SetKeyName(16, "");
			this.imageListTB.Images.SetKeyName(17, "");
			// 
			// rebarWrapper1
			// 
			this.rebarWrapper1.Bands.Add(this.bandWrapper1);
			this.rebarWrapper1.Controls.Add(this.toolBar1);
			this.rebarWrapper1.Dock = System.Windows.Forms.DockStyle.Top;
			this.rebarWrapper1.Location = new System.Drawing.Point(1, 1);
			this.rebarWrapper1.Name = "rebarWrapper1";
			this.rebarWrapper1.Size = new System.Drawing.Size(718, 36);
			this.rebarWrapper1.TabIndex = 7;
			this.rebarWrapper1.Text = "rebarWrapper1";
			// 
			// bandWrapper1
			// 
			this.bandWrapper1.Child = this.toolBar1;
			// 
			// MainFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(720, 529);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.groupMain);
			this.Controls.Add(this.groupBoxTree);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.rebarWrapper1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenuRepo;
			this.Name = "MainFrm";
			this.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "CodeSnip";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.MainFrm_Load);
			this.Closed += new System.EventHandler(this.MainFrm_Closed);
			this.groupMain.ResumeLayout(false);
			this.groupMain.PerformLayout();
			this.groupBoxTree.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.rebarWrapper1.ResumeLayout(false);
			this.rebarWrapper1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	   /// <summary>
	   /// Windows Forms needs a single-threaded apartment on the UI thread for drag and drop, the
	   /// clipboard and the common file dialogs, all of which this form uses.
	   /// </summary>
	   [STAThread]
		static void Main()
		{
			// Visual styles must be enabled before the first control is created.
			Application.EnableVisualStyles();
			// An error in an event handler is shown and the user may go on, as .NET does by
			// default; Mono, which sees no interactive user, would end the program instead.
			Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort)
					Application.Exit();
			};
			// Stored in the static field before Run so that Restart can dispose it.
			form = new MainFrm();
			// Run shows the form and returns only when its message loop ends.
			Application.Run (form);
		}

		#region Menu Events

		/// <summary>
		/// Shows the repository list again and discards the open tree without asking. A repository
		/// is then opened by selecting its entry.
		/// </summary>
		private void menuItemLoad_Click(object sender, System.EventArgs e)
		{
			ResetFields(SHOW_REPO);		
			ResetDebugLabel();				
		}

		/// <summary>
		/// What a selection means depends on mode. In SHOW_REPO it opens a repository, in
		/// PASTE_SNIPPET it picks the target repository, in END_PASTE it picks the parent for the
		/// pasted snippet, and in any other mode it shows the selected snippet.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (mode.Equals(SHOW_REPO))
			{
				// In SHOW_REPO the tree holds the repository list, so the selected node's text is
				// a file path or a URL.
				repoName = treeView1.SelectedNode.Text;
				// The panels are hidden and the form repainted before a download or load that may
				// be slow. They are shown again when the branch finishes and on each return after
				// a failed download.
				statusBar.ShowPanels = false;
				this.Refresh();
				clickedURL = repoName;
				// listRepoFiles always builds Sources with Offline and Online beneath it, so
				// Nodes[0].Nodes[1] exists here. Selecting any of these three headers only records
				// its text in repoName.
				if (treeView1.SelectedNode.Equals(treeView1.Nodes[0]) || 
					treeView1.SelectedNode.Equals(treeView1.Nodes[0].Nodes[0]) || 
					treeView1.SelectedNode.Equals(treeView1.Nodes[0].Nodes[1]))
				{
					return;
				}
				// A listed URL is fetched into tmpRepo.xml in the working directory, overwriting
				// any earlier download. From here on repoName names that copy, while clickedURL
				// keeps the URL, which is the key used to drop the entry from the list.
				if (repoName.Trim().StartsWith("http:"))
				{
					// Fetches a listed URL. The two catch blocks below treat a missing file and
					// any other failure the same way.
					WebClient webClient = new WebClient();
					try
					{
						webClient.DownloadFile(repoName, "tmpRepo.xml");
						repoName = "tmpRepo.xml";
					}
					catch (FileNotFoundException)
					{
						// keeping message to be invoked when file doesn't exist
						if (Msg.AskIsYes(this, Application.ProductName ,"The repository could not be found. Click Yes to remove this entry or No to ignore it."))
						{
							Options opt = new Options();
							try
							{
								// repoName still holds the URL here, because the assignment after
								// DownloadFile did not run, and that URL is the key stored in the
								// list.
								opt.remEntry(repoName);
							}
							catch (Exception e1)
							{
							Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
							switch (choice)
							{
								case Msg.EndChoices.MSG_RESTART :
									Restart();
									break;
								case Msg.EndChoices.MSG_SUPPORT :
									System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
									break;
							}
							}
							opt = null;
							// Rebuilds the list without the removed entry.
							ResetFields(SHOW_REPO);
							ResetDebugLabel();
						}
						statusBar.ShowPanels = true;
						return;
					}
					catch (Exception)
					{
						// keeping message to be invoked when file doesn't exist
						if (Msg.AskIsYes(this, Application.ProductName ,"The repository could not be found. Click Yes to remove this entry or No to ignore it."))
						{
							Options opt = new Options();
							try
							{
								opt.remEntry(repoName);
							}
							catch (Exception e1)
							{
							Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
							switch (choice)
							{
								case Msg.EndChoices.MSG_RESTART :
									Restart();
									break;
								case Msg.EndChoices.MSG_SUPPORT :
									System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
									break;
							}
							}
							opt = null;
						}
						// A failed download leaves the list on screen; there is nothing to load.
						statusBar.ShowPanels = true;
						return;
					}
				}

				try
				{
					// LoadNodes failures are handled inside PopulateTree, so the catch blocks
					// below see only exceptions that escape it.
					PopulateTree(repoName);
					// A repository that was not found leaves the list on screen, still in SHOW_REPO.
					if (!treeView1.Nodes[0].Text.Equals(ROOT))
						mode = VIEW_SNIPPET;
				}
				catch (FileNotFoundException)
				{
					// The list stays active after a failure, so the next click opens another
					// entry.
					mode = SHOW_REPO;
					// keeping message to be invoked when file doesn't exist
					if (Msg.AskIsYes(this, Application.ProductName ,"The repository could not be found. Click Yes to remove this entry or No to ignore it."))
					{
						Options opt = new Options();
						try
						{
							opt.remEntry(repoName);
						}
						catch (Exception e1)
						{
							Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
							switch (choice)
							{
								case Msg.EndChoices.MSG_RESTART :
									Restart();
									break;
								case Msg.EndChoices.MSG_SUPPORT :
									System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
									break;
							}
						}
						opt = null;
						ResetFields(SHOW_REPO);					
						ResetDebugLabel();
					}
					else
					{
						// On No the list is rebuilt anyway, which returns the form to a plain list
						// view.
						ResetFields(SHOW_REPO);
						ResetDebugLabel();
						this.Refresh();
					}
				}
				catch (IOException)
				{
					// IOException is the base of FileNotFoundException, so this catch sees the
					// remaining I/O failures and asks the same question.
					mode = SHOW_REPO;
					// keeping message to be invoked when file doesn't exist
					if (Msg.AskIsYes(this, Application.ProductName ,"The repository could not be found. Click Yes to remove this entry or No to ignore it."))
					{
						Options opt = new Options();
						try
						{
							opt.remEntry(repoName);
						}
						catch (Exception e1)
						{
							Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
							switch (choice)
							{
								case Msg.EndChoices.MSG_RESTART :
									Restart();
									break;
								case Msg.EndChoices.MSG_SUPPORT :
									System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
									break;
							}
							ResetFields(SHOW_REPO);					
							ResetDebugLabel();
							this.Refresh();
						}
						opt = null;
						ResetFields(SHOW_REPO);					
						ResetDebugLabel();
						this.Refresh();
					}
				}
				// Runs after every path through the load, including failures, so the code box is
				// visible afterwards.
				txtCode.Show();
				statusBar.ShowPanels = true;
			}
			else if (mode == PASTE_SNIPPET)
			{
				
				// If the list root is selected, repoName keeps the repository that was already
				// open, and the header check below returns.
				if (!treeView1.Nodes[0].IsSelected)
				{
					repoName = treeView1.SelectedNode.Text;
				}
				
				statusBar.ShowPanels = false;
				this.Refresh();
				clickedURL = repoName;
				if (treeView1.SelectedNode.Equals(treeView1.Nodes[0]) || 
					treeView1.SelectedNode.Equals(treeView1.Nodes[0].Nodes[0]) || 
					treeView1.SelectedNode.Equals(treeView1.Nodes[0].Nodes[1]))
				{
					return;
				}
				// The header texts are also filtered here, so they are never loaded as
				// repositories.
				if (repoName.Trim().CompareTo("Local Repositories:")==0 || repoName.Trim().CompareTo("Internet Repositories:")==0)
				{
					return;
				}
				if (repoName.Trim().StartsWith("http:"))
				{
					WebClient webClient = new WebClient();
					try
					{
						webClient.DownloadFile(repoName, "tmpRepo.xml");
						repoName = "tmpRepo.xml";
					}
					catch (FileNotFoundException)
					{
						// keeping message to be invoked when file doesn't exist
						if (Msg.AskIsYes(this, Application.ProductName ,"The repository could not be found. Click Yes to remove this entry or No to ignore it."))
						{
							Options opt = new Options();
							try
							{
								opt.remEntry(repoName);
							}
							catch (Exception e1)
							{
								Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
								switch (choice)
								{
									case Msg.EndChoices.MSG_RESTART :
										Restart();
										break;
									case Msg.EndChoices.MSG_SUPPORT :
										System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
										break;
								}
							}
							// ResetFields(SHOW_REPO) below sets mode to SHOW_REPO and disables
							// Paste, which ends the paste, while srcNode still holds the copied
							// node.
							mode = INIT_SNIPPET;
							opt = null;
							ResetFields(SHOW_REPO);
							ResetDebugLabel();
						}
						statusBar.ShowPanels = true;
						return;
					}
					catch (Exception)
					{
						// keeping message to be invoked when file doesn't exist
						if (Msg.AskIsYes(this, Application.ProductName ,"The repository could not be found. Click Yes to remove this entry or No to ignore it."))
						{
							Options opt = new Options();
							try
							{
								opt.remEntry(repoName);
							}
							catch (Exception e1)
							{
								Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
								switch (choice)
								{
									case Msg.EndChoices.MSG_RESTART :
										Restart();
										break;
									case Msg.EndChoices.MSG_SUPPORT :
										System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
										break;
								}
							}
							mode = INIT_SNIPPET;
							opt = null;
							ResetFields(SHOW_REPO);
							ResetDebugLabel();
						}
						// A failed download leaves the list on screen; there is nothing to paste into.
						statusBar.ShowPanels = true;
						return;
					}
				}
				// mode becomes END_PASTE before the target repository is shown, so the next
				// selection of a snippet in it picks the parent for the paste.
				mode = END_PASTE;
				// The target repository replaces the list. If it cannot be found, PopulateTree
				// asks about removing the entry. On No, mode stays END_PASTE while the list is
				// still shown.
				PopulateTree(repoName);
				txtCode.Show();
				statusBar.ShowPanels = true;

			}
			else if (mode == END_PASTE)
			{
				// srcNode is the tree node captured by Copy. It still holds its own child nodes
				// after the view it came from was cleared, and SaveChildren writes them under the
				// new IDs.
				if (srcNode != null)
				{
					// The type check matches STreeNode exactly, so only STreeNode selections can
					// receive the paste. Selecting any other node does nothing and mode stays
					// END_PASTE.
					if (treeView1.SelectedNode.GetType() == typeof(STreeNode))
					{
						STreeNode selTreeNode = (STreeNode) treeView1.SelectedNode;
						// pID first holds the ID of the chosen parent and is then reused for the
						// ID that SaveNew gives the copied node.
						int pID = 0;
						// The copied snippet is saved as a new node under the selected one.
						// SaveNew returns its new ID, which becomes the parent ID of each copied
						// child, so the parent must be written first.
						pID = ((STreeNode) treeView1.SelectedNode).sNode.getNodeID();
						// The parent ID is set on the copied TNode in place, before it is written.
						srcNode.sNode.getTreeInfo().setParentID(pID);
						// The node is written to repoName, the repository chosen in the list,
						// which may differ from srcFile, the repository it was copied from.
						pID = srcNode.sNode.SaveNew(repoName, repoSchema);
						SaveChildren(srcNode,pID);
						// Cleared before selTreeNode is selected again: Mono raises AfterSelect for
						// it even after PopulateTree has replaced the nodes, and must not paste twice.
						srcNode = null;
						menuItemPasteSnip.Enabled = false;
						PopulateTree(repoName);
						treeView1.SelectedNode = selTreeNode;
						mode = VIEW_SNIPPET;
						// ResetFields(VIEW_SNIPPET) turns the snippet commands on unless the root
						// is the selection.
						ResetFields(VIEW_SNIPPET);
						ResetDebugLabel();
						mode = VIEW_SNIPPET;
					}
				}
			}
			else	//we are displaying a logged repo
			{
				
				// Any other mode means a repository is open. A selected STreeNode with a stored
				// snippet, or any node of another type, resets the form to view mode and refills
				// it. An STreeNode without a stored snippet is left as it is.
				try
				{
					// With no selection nothing happens. Any exception raised while the form is
					// refilled goes to Msg.Except through the surrounding catch.
					if (treeView1.SelectedNode != null)
					{
						if (treeView1.SelectedNode.GetType() == typeof(STreeNode))
						{
							if (((STreeNode)treeView1.SelectedNode).sNode != null)
							{
								ResetFields(VIEW_SNIPPET);
								ResetDebugLabel();
								PopulateFields();
								btnLoadFile.Show();
								btnWriteFile.Show();
							}
						}
						else
						{
							ResetFields(VIEW_SNIPPET);
							ResetDebugLabel();
							PopulateFields();
							btnLoadFile.Show();
							btnWriteFile.Show();
						}
					}
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
			}
		}

		/// <summary>
		/// The node selected now becomes the parent when the new snippet is saved, so a selection
		/// is required before the form is cleared.
		/// </summary>
		private void menuItemNewSnipp_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode == null)
			{
				Msg.Notify(this, Application.ProductName , "Please select the parent node first." );
				return;
			}
			// The caption is set after ResetFields, so Browse..., Search or Delete left over from
			// another mode does not remain on the button.
			mode = NEW_SNIPPET;
			ResetFields(NEW_SNIPPET);
			ResetDebugLabel();
			btnSave.Text = "Save";
		}
		
		/// <summary>
		/// Leaves the current operation. With no repository open it rebuilds the list. Otherwise it
		/// reloads the repository from disk and selects its root, which drops drag-and-drop changes
		/// that were only in the view.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// repoName equals ROOT when the list's top node was clicked, because AfterSelect
			// stores the text before its header check. That case counts as no repository open.
			if (repoName == null || repoName.Length == 0 || repoName.Equals(ROOT))
			{
				ResetFields(SHOW_REPO);
				mode = SHOW_REPO;
			}
			else
			{
				PopulateTree(repoName);
				treeView1.SelectedNode = treeView1.Nodes[0];
				ResetFields(VIEW_SNIPPET);
				mode = VIEW_SNIPPET;
			}			
			ResetDebugLabel();
			// Hides the status bar as a whole, not only its panels.
			statusBar.Hide();
			PopulateFields();
		}
		
		/// <summary>
		/// The Save button's meaning depends on mode: it creates, updates, finds or deletes a
		/// snippet, or creates, downloads or uploads a repository.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The form's fields are copied into a fresh node before the mode is checked. In
			// FIND_SNIPPET this node is the search pattern handed to filterNodes, and its
			// timestamp is always the current time, not the text in txtDate.
			TNode objTNode = new TNode();

			objTNode.getInfo().setAuthor(txtAuthor.Text);
			objTNode.getInfo().setDescription(txtDescription.Text);
			// The timestamp is the local time in the current culture's default format.
			objTNode.getInfo().setTimeStamp(System.DateTime.Now.ToString());
			objTNode.getCode().setCode(txtCode.Text);
			objTNode.getInfo().setVersion(txtVersion.Text);
			objTNode.getInfo().setTitle(txtTitle.Text);
			objTNode.getCode().setCode(txtCode.Text);

			if (mode == NEW_SNIPPET)
			{
				statusBar.ShowPanels = false;
				// Checks run in the order title, author, description, and the first empty field is
				// reported before returning.
				if (txtTitle.Text.Length == 0)
				{
					MessageBox.Show("Empty Title Field");			return;
				}
				if (txtAuthor.Text.Length == 0)
				{
					MessageBox.Show("Empty Author Name");			return;
				}
				if (txtDescription.Text.Length == 0)
				{
					MessageBox.Show("Empty Description Field");		return;
				}
				// The default author is offered only while none is set. Answering No leaves it
				// null, so the question returns on the next new snippet. defAuthor is a field of
				// this form, so the choice lasts as long as the form does.
				if (defAuthor == null && txtAuthor.Text.Length>0)
				{
					DialogResult opMsg =
						MessageBox.Show("Set " + txtAuthor.Text + " as default?",
						"Default Option",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);
					if (opMsg == DialogResult.Yes)
					{
						defAuthor = txtAuthor.Text;
					}
				}
				try
				{
					// If the selected node is not an STreeNode or has no stored snippet, this
					// lookup throws. The snippet is then saved at the top level with parent ID 0,
					// which PopulateTree places directly under the root. The parent's own flag is
					// set as SaveNew sets it in the file, so SaveTree and Paste write the child.
					objTNode.getTreeInfo().setParentID(((STreeNode) treeView1.SelectedNode).sNode.getNodeID());
					((STreeNode) treeView1.SelectedNode).sNode.getTreeInfo().setHasChildren(true);
				}
				catch (Exception)
				{
					objTNode.getTreeInfo().setParentID(0);
				}
				// A new snippet always starts as a leaf.
				objTNode.getTreeInfo().setHasChildren(false);
				// Written straight to the file named by repoName. The tree node built below wraps
				// the same TNode object.
				objTNode.SaveNew(repoName, repoSchema);		// save the new Node
				STreeNode objSTNode = new STreeNode();
				objSTNode.sNode = objTNode;
				objSTNode.Text = objTNode.getInfo().getTitle(); 
				// The new node goes under the selected tree node and then becomes the selection.
				treeView1.SelectedNode.Nodes.Add(objSTNode);
				treeView1.SelectedNode = objSTNode;
				treeView1.Update();
				statusBar.ShowPanels = true;
				// UPDATED_SNIPPET keeps the entered text on screen and switches the controls to
				// view mode.
				ResetFields(UPDATED_SNIPPET);
				ResetDebugLabel();
				objTNode = null;	
			}
			else if (mode == EDIT_SNIPPET)
			{
				statusBar.ShowPanels = false;
				// The node being edited is the one still selected when Save is pressed.
				STreeNode objSTNode = (STreeNode)treeView1.SelectedNode;
				if (txtTitle.Text.Length == 0)
				{
					MessageBox.Show("Empty Title Field");			return;
				}
				if (txtAuthor.Text.Length == 0)
				{
					MessageBox.Show("Empty Author Field");			return;
				}
				if (txtDescription.Text.Length == 0)
				{
					MessageBox.Show("Empty Description Field");		return;
				}
				// ID, parent, index and child flag come from the stored node, so Update rewrites
				// the same entry in place. Only title, author, description, note, code and
				// timestamp come from the form.
				objTNode.setNodeID(
					((STreeNode)treeView1.SelectedNode).sNode.getNodeID());
				objTNode.getTreeInfo().setParentID(((STreeNode)treeView1.SelectedNode).sNode.getTreeInfo().getParentID());
				objTNode.getTreeInfo().setIndex(((STreeNode)treeView1.SelectedNode).sNode.getTreeInfo().getIndex());
				objTNode.getTreeInfo().setHasChildren(((STreeNode)treeView1.SelectedNode).sNode.getTreeInfo().getHasChildren());
				objTNode.getInfo().setAuthor(txtAuthor.Text);
				objTNode.getInfo().setDescription(txtDescription.Text);
				objTNode.getInfo().setTimeStamp(System.DateTime.Now.ToString());
				objTNode.getInfo().setVersion(txtVersion.Text);
				objTNode.getInfo().setTitle(txtTitle.Text);
				objTNode.getCode().setCode(txtCode.Text);
				
				// Update rewrites the stored entry that has this node's ID.
				objTNode.Update(repoName, repoSchema);
				// The tree node takes the new TNode, so later copies and saves of the tree see the
				// edited values.
				objSTNode.sNode = objTNode;
				objSTNode.Text = objTNode.getInfo().getTitle();
				ResetFields(UPDATED_SNIPPET);
                // Focus moves to the tree before the node is selected again and expanded.
                treeView1.Select();
				treeView1.SelectedNode = objSTNode;
				treeView1.SelectedNode.Expand();
				treeView1.Refresh();
				ResetDebugLabel();
				objTNode = null;
				objSTNode = null;
				statusBar.ShowPanels =  true;
				this.Refresh();
			}
			else if (mode == FIND_SNIPPET)
			{
				// Marks left by an earlier search are cleared first. Indexes 2 and 1 are the
				// selected image and normal image, while FilterTree marks matches with 3.
				try
				{
					foreach (STreeNode tNode in treeView1.Nodes)
					{
						tNode.ResetImgIndex(2, 1);
					}
				}
				catch (Exception)
				{
				}
				// The same node serves as caller and pattern. Fields left empty in the form reach
				// filterNodes as empty strings, and how they are matched is decided there.
				ArrayList matches = objTNode.filterNodes(repoName, repoSchema, objTNode);
				objTNode = null;
				// One match shows "Found 1 match", three show "Found 3 matches", and zero shows
				// "No match found" without marking anything.
				if (matches.Count >0)
				{
					if (matches.Count == 1)
					{
						MessageBox.Show("Found " + matches.Count + " match",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);						
					}
					else
					{
						MessageBox.Show("Found " + matches.Count + " matches",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}
					FilterTree(matches);
				}
				else
				{
					MessageBox.Show("No match found",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			else if (mode == DEL_SNIPPET)
			{
				statusBar.ShowPanels = false;
				// Only the ID, parent ID and child flag are copied from the selected node, and
				// these are what RemoveNodes receives along with the repository name and schema.
				objTNode.setNodeID(
					((STreeNode)treeView1.SelectedNode).sNode.getNodeID());
				objTNode.getTreeInfo().setParentID(((STreeNode)treeView1.SelectedNode).sNode.getTreeInfo().getParentID());
				objTNode.getTreeInfo().setHasChildren(((STreeNode)treeView1.SelectedNode).sNode.getTreeInfo().getHasChildren());
				// The tree node is removed only after RemoveNodes returns, so an exception from it
				// leaves the tree unchanged.
				objTNode.RemoveNodes(repoName, repoSchema);
				// Removing the tree node also removes its subtree from the view.
				treeView1.SelectedNode.Remove();
				treeView1.Update();
				this.Refresh();
				statusBar.ShowPanels = true;
				ResetFields(VIEW_SNIPPET);
				ResetDebugLabel();
				objTNode = null;
			}
			else if (mode == NEW_REPO)
			{
				statusBar.ShowPanels = false;
				// In this mode txtTitle holds the file name.
				string repoFile = txtTitle.Text;
				if (repoFile.Length == 0 || repoFile == null)
				{
					MessageBox.Show("Please enter a file name", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// ".xml" anywhere in the name counts: "notes" becomes "notes.xml", while
				// "a.xml.bak" is kept as typed.
				if (repoFile.IndexOf(".xml") == -1)
				{
					repoFile = repoFile + ".xml";
				}
				// The Save button reads "Browse..." after ResetFields(NEW_REPO), and the file is
				// created only in this state.
				if (btnSave.Text.Equals("Browse..."))
				{
					// The dialog opens with the full path filled in, and the user may change the
					// name or folder before the file is created.
					SaveFileDialog saveFileDialog1 = new SaveFileDialog();

					saveFileDialog1.RestoreDirectory = true;
					// The Repo folder is resolved two levels above the current working directory,
					// and it is created if missing so the dialog can open there.
					DirectoryInfo dInfo = new DirectoryInfo(System.IO.Path.GetFullPath("..\\..\\Repo"));
					if (!dInfo.Exists)
					{
						dInfo.Create();
					}
					dInfo = null;
					saveFileDialog1.InitialDirectory =   System.IO.Path.GetFullPath("..\\..\\Repo");
					// For the input "notes", the name first becomes "notes.xml" and is then joined
					// to the Repo folder, giving a full path under it.
					repoFile = saveFileDialog1.InitialDirectory + "\\" + repoFile;
					saveFileDialog1.FileName = repoFile;
					saveFileDialog1.DefaultExt = ".xml";
					saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
					saveFileDialog1.FilterIndex = 1;
					if (saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						repoFile = saveFileDialog1.FileName;
						try 
						{
							TNode sTNode = new TNode();
							// createNewRepo writes an empty repository that uses the schema.
							sTNode.createNewRepo(repoFile, repoSchema);
							opt = new Options();
							// REPOFILE entries appear under Offline the next time listRepoFiles
							// runs.
							opt.addEntry("REPOFILE: "+repoFile);
							opt = null;
							repoName = repoFile;
							PopulateTree(repoName);
						}
						catch (Exception)
						{
							// createNewRepo has shown the error; NEW_REPO stays active for another name.
							return;
						}
						// Captions and controls go back to view mode once the new, empty
						// repository is open.
						mode = VIEW_SNIPPET;
						statusBar.ShowPanels = true;
						ResetFields(VIEW_SNIPPET);
						this.Refresh();
						treeView1.Refresh();
						btnSave.Text = "Save";
					}
					else
					{
						// A cancelled dialog returns before the mode reset at the end, leaving
						// NEW_REPO active so the user can try again.
						btnSave.Text = "Browse...";
						return;
					}
				}
			}
			else if (mode == DOWNLOAD_REPO)
			{
				statusBar.ShowPanels = false;
				this.Refresh();
				string url = txtTitle.Text;
				WebClient webClient = new WebClient();
				if (url.Length < 9)
				{
					MessageBox.Show("Not a valid URL",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				try
				{
					// The download goes to tmpRepo.xml in the working directory, so a later save
					// writes that local copy, not the remote file. The URL is recorded as a
					// REPOURL entry only after the download succeeds. On failure repoName is
					// unchanged, and the repository reloaded below is the one that was open
					// before.
					webClient.DownloadFile(url, "tmpRepo.xml");
					repoName = "tmpRepo.xml";
					clickedURL = url;
					opt = new Options();
					opt.addEntry("REPOURL: " + url);
					opt = null;
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
				// After a successful download this shows the local copy. After a failure it
				// reloads whatever repoName named before.
				PopulateTree(repoName);
				statusBar.ShowPanels = true;
				treeView1.Refresh();
			}
			else if (mode == UPLOAD_REPO)
			{
				if (txtTitle.Text.Length == 0)
				{
					MessageBox.Show("Please enter destination URL",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				statusBar.ShowPanels = false;
				this.Refresh();
				string url = txtTitle.Text;
				string fileName = "";
				try
				{
					int i = url.LastIndexOf("/");
					fileName = url.Substring(0,i);
					url = url.Substring(i+1);
				}
				catch (Exception)
				{
					MessageBox.Show("Invalid URL",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				WebClient webClient = new WebClient();
				try
				{
					// UploadFile takes the address first and the local file name third, so the
					// part before the slash is the server address and the part after it names a
					// file read from the working directory. The response body comes back as bytes
					// and is shown decoded as UTF-8.
					byte[] srvResponse = webClient.UploadFile(fileName,"POST",url);
					MessageBox.Show(this,"Server Response: " + System.Text.Encoding.UTF8.GetString(srvResponse),Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
				catch (Exception)
				{
					MessageBox.Show("The requested operation could not be completed", Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
				// Reloads the open repository from disk.
				PopulateTree(repoName);
			statusBar.ShowPanels = true;
				treeView1.Refresh();
			}

			// Only branches that finish reach this line. Validation failures return earlier and
			// keep the current mode, so the entry can be corrected.
			mode = VIEW_SNIPPET;
		}

		/// <summary>
		/// Writes argTNode's subtree below the parent with ID argPID. Each child gets the ID that
		/// SaveNew just returned for its parent, so a parent is always saved before its children.
		/// Children are written only under nodes whose HasChildren flag is set.
		/// </summary>
		private void SaveChildren(STreeNode argTNode, int argPID)
		{
			if (argTNode.sNode.getTreeInfo().getHasChildren())
			{
				int iParentID;
				// Children are written in their tree order, so siblings keep that order in the
				// file.
				foreach (STreeNode cTNode in argTNode.Nodes)
				{
					cTNode.sNode.getTreeInfo().setParentID(argPID);
					// iParentID is the ID just given to this child, and it becomes the parent ID
					// for the child's own children.
					iParentID = cTNode.sNode.SaveNew(repoName, repoSchema);
					if (cTNode.sNode.getTreeInfo().getHasChildren())
					{
						SaveChildren(cTNode,iParentID);
					}
				}
			}
		}

		/// <summary>
		/// The repository is cleared and rebuilt from the visible tree, so node IDs are reassigned
		/// on every save. Only nodes under the repository root are written, and a subtree is
		/// written only where HasChildren is set.
		/// </summary>
		private void SaveTree()
		{
			// The panels are hidden while the repository is rewritten.
			statusBar.ShowPanels = false;
			this.Refresh();
			TNode objTNode = new TNode();
			int sParentID;
			// Clear empties the repository file before every visible node is written again.
			objTNode.Clear(repoName, repoSchema);
			objTNode = null;
			// Nodes[0] is the repository root, which is not written itself. Its children are the
			// top-level snippets.
			foreach (STreeNode sTreeNode in treeView1.Nodes[0].Nodes)
			{
				sParentID = sTreeNode.sNode.SaveNew(repoName, repoSchema);
				if (sTreeNode.sNode.getTreeInfo().getHasChildren())
				{
					SaveChildren(sTreeNode,sParentID);
				}
			}
			statusBar.ShowPanels = true;
		}

        /// <summary>
        /// Marks every match with image 3, then selects the first entry of nodes that is found in
        /// the tree and stops. Only that match ends up expanded and selected.
        /// </summary>
        void FilterTree(ArrayList nodes)
        {
            // The first pass marks every match anywhere in the tree, and the second pass below
            // only moves the selection.
            for (int i = 0;i<nodes.Count;i++)
            {
                foreach (STreeNode tNode in treeView1.Nodes)
                {
                    // MarkMatches is called on each top-level node with 3 for both image indexes.
                    tNode.MarkMatches((TNode) nodes[i], 3, 3);
                }
            }
                for (int i = 0; i < nodes.Count; i++)
                {
                    bool isFound = false;
                    // A temporary STreeNode wraps the TNode, so FindMatch can reach it through
                    // sNode the same way it reaches tree nodes.
                    STreeNode sNode = new STreeNode();
                    sNode.sNode = (TNode) nodes[i];
                    foreach (STreeNode rNode in treeView1.Nodes)
                    {
                        if (FindMatch(rNode, sNode))
                        {
                            isFound = true;
                            break;
                        }
                    }
                    sNode = null;
                    if (isFound)
                    {
                        break;
                    }
                }
            // Update repaints the tree's invalidated areas at once.
            treeView1.Update();
        }

        /// <summary>
        /// Depth-first search for a node whose info equals source's, compared with
        /// getInfo().Equals. The whole tree is collapsed on every call, so the only path left
        /// expanded is the one to the match found.
        /// </summary>
        bool FindMatch(STreeNode match, STreeNode source)
        {
            treeView1.CollapseAll();
            // Equality is whatever the info object's Equals defines.
            if (match.sNode.getInfo().Equals(source.sNode.getInfo()))
            {
                match.Expand();
                treeView1.SelectedNode = match;
                return true;
            }
            // Children are searched in order, so the first match in depth-first order wins.
            foreach (STreeNode t in match.Nodes)
            {
                if (FindMatch(t, source))
                {
                    return true;
                }
            }
            return false;
        }
        
		/// <summary>
		/// Sets up the controls for a mode. VIEW_SNIPPET and UPDATED_SNIPPET also set mode to
		/// VIEW_SNIPPET, and SHOW_REPO sets it to SHOW_REPO, so a caller that wants a different
		/// mode must assign it after this call.
		/// </summary>
		private void ResetFields(int arg)
		{
			// Cases without a branch here (COPY_SNIPPET, PASTE_SNIPPET, END_PASTE) change no
			// control and reach only the expansion step after the switch.
			switch (arg) 
			{
				// Hides every field except the description, which says that no repository is
				// selected.
				case INIT_SNIPPET:
                    menuItemNewSnipp.Enabled = false; 
                    menuItemUpdateSnipp.Enabled = false;
                    menuItemCopySnipp.Enabled = false;
                    menuItemPasteSnip.Enabled = false;
                    menuItemRemoveSnipp.Enabled = false;
                    menuItemImportSnipp.Enabled = false;
                    menuItemExportSnipp.Enabled = false;
					menuItemFindSnipp.Enabled = false;

					btnCancel.Hide();
                    btnSave.Hide();
					groupMain.Text = "View Snippet";
                    txtAuthor.Text = ""; txtAuthor.Enabled = false;
                    txtAuthor.BackColor = System.Drawing.Color.GhostWhite;
					txtAuthor.Hide();
                    lblAuthor.Hide();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Hide();
                    lblCode.Hide();
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
                    txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Hide();
                    lblDate.Hide();
                    txtDescription.Text = "No Repository Selected"; txtDescription.Enabled = false;
                    txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					txtDescription.Show();
                    lblDescription.Show();
                    txtTitle.Text = ""; txtTitle.Enabled = false;
                    txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Hide();
					lblTitle.Hide();
                    txtVersion.Text = ""; txtVersion.Enabled = false;
                    txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Hide();
					lblVersion.Hide();
					txtCode.Text = "";
					txtCode.Enabled = true;
					txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Hide();
					lblCode.Hide();
					lblFind.Hide();
					txtFind.Hide();
					break;
				case NEW_SNIPPET:
					groupMain.Text = "New Snippet"; 
                    // When defAuthor is an empty string, the author box keeps its previous text;
                    // only a null defAuthor clears it.
                    if (defAuthor != null)
                    {
                        if (defAuthor.Length>0)
                        {
                            txtAuthor.Text = defAuthor;
                        }
                    }
					else
					{
						txtAuthor.Text = "";
					}
                    txtAuthor.Enabled = true;
                    txtAuthor.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtAuthor.Show();
                    lblAuthor.Show();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtCode.Show();
					lblCode.Show();
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
                    txtDate.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtDate.Show();
					lblDate.Show();
                    txtDescription.Text = ""; txtDescription.Enabled = true;
                    txtDescription.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtDescription.Show();
					lblDescription.Show();
                    txtTitle.Text = ""; txtTitle.Enabled = true;
                    txtTitle.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtTitle.Show();
					lblTitle.Show();
                    txtVersion.Text = ""; txtVersion.Enabled = true;
                    txtVersion.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtVersion.Show();
					lblVersion.Show();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtCode.Show();
					lblCode.Show();
                    btnCancel.Show();
                    btnSave.Show();
					btnLoadFile.Show();
					btnWriteFile.Show();
					lblFind.Hide();
					txtFind.Hide();

					// 12 is the Paste Snippet button's position in toolBar1.Buttons once
					// separators are counted. It is not the button's Tag, which is "11".
					toolBar1.Buttons[12].Enabled = false;
					break;
				case VIEW_SNIPPET:
					mode = VIEW_SNIPPET;		

					// The repository commands Send, Save, Save As, Remove and Upload are enabled
					// whenever a repository view is set up.
					menuItemSend.Enabled = true;
					menuItemSave.Enabled = true;
					menuItemSaveAs.Enabled = true;
					menuItemRemove.Enabled = true; 
					menuItemUpload.Enabled = true; 
					
					// These indexes are positions in toolBar1.Buttons: 1 Open, 2 Load, 3 Save, 4
					// Delete Repository, 5 a separator, 6 Download, 7 Upload, 8 Send and 9 a
					// separator, 10 New Snippet, 11 Copy, 12 Paste, 13 Edit, 14 Delete Snippet, 15
					// Export, 16 Import, 17 Find and 18 a separator. Buttons 0 (New Repository) and
					// 19 (Exit) are never disabled.
					toolBar1.Buttons[1].Enabled = true;
					toolBar1.Buttons[2].Enabled = true;
					toolBar1.Buttons[3].Enabled = true;
					toolBar1.Buttons[4].Enabled = true;
					toolBar1.Buttons[5].Enabled = true;
					toolBar1.Buttons[6].Enabled = true;
					toolBar1.Buttons[7].Enabled = true;
					toolBar1.Buttons[8].Enabled = true;
					toolBar1.Buttons[9].Enabled = true;
					toolBar1.Buttons[10].Enabled = true;
					// Snippet buttons 11 to 15 start disabled and are turned on below only when a
					// snippet node is selected.
					toolBar1.Buttons[11].Enabled = false;
					toolBar1.Buttons[12].Enabled = false;
					toolBar1.Buttons[13].Enabled = false;
					toolBar1.Buttons[14].Enabled = false;
					toolBar1.Buttons[15].Enabled = false;
					toolBar1.Buttons[16].Enabled = true;
					toolBar1.Buttons[17].Enabled = true;
					toolBar1.Buttons[18].Enabled = true;

					try
					{
						// The try covers an empty tree: Nodes[0] then throws, and the catch
						// disables the snippet commands.
						if (!treeView1.Nodes[0].IsSelected)
						{
							// Paste is not touched here, so it keeps the state that Copy or an
							// earlier reset left.
							menuItemNewSnipp.Enabled = true; 
							menuItemUpdateSnipp.Enabled = true;
							menuItemCopySnipp.Enabled = true;
							menuItemRemoveSnipp.Enabled = true;
							menuItemImportSnipp.Enabled = true;
							menuItemExportSnipp.Enabled = true;
							menuItemFindSnipp.Enabled = true;

							toolBar1.Buttons[11].Enabled = true;
							toolBar1.Buttons[12].Enabled = false;
							toolBar1.Buttons[13].Enabled = true;
							toolBar1.Buttons[14].Enabled = true;
							toolBar1.Buttons[15].Enabled = true;
							toolBar1.Buttons[16].Enabled = true;
							toolBar1.Buttons[17].Enabled = true;
							btnLoadFile.Enabled = true;
							btnWriteFile.Enabled = true;
							btnLoadFile.Show();
							btnWriteFile.Show();
						}
						else
						{
							// With the root selected only New Snippet stays on, because every
							// other snippet command acts on a selected snippet.
							menuItemNewSnipp.Enabled = true; 
							menuItemUpdateSnipp.Enabled = false;
							menuItemCopySnipp.Enabled = false;
							menuItemPasteSnip.Enabled = false;
							menuItemRemoveSnipp.Enabled = false;
							menuItemImportSnipp.Enabled = false;
							menuItemExportSnipp.Enabled = false;
							menuItemFindSnipp.Enabled = false;

							toolBar1.Buttons[11].Enabled = false;
							toolBar1.Buttons[12].Enabled = false;
							toolBar1.Buttons[13].Enabled = false;
							toolBar1.Buttons[14].Enabled = false;
							toolBar1.Buttons[15].Enabled = false;
							toolBar1.Buttons[16].Enabled = false;
							btnLoadFile.Enabled = false;
							btnWriteFile.Enabled = false;
						}

					}
					catch (Exception)
					{
						menuItemNewSnipp.Enabled = false; 
						menuItemUpdateSnipp.Enabled = false;
						menuItemCopySnipp.Enabled = false;
						menuItemPasteSnip.Enabled = false;
						menuItemRemoveSnipp.Enabled = false;
						menuItemImportSnipp.Enabled = false;
						menuItemExportSnipp.Enabled = false;
						menuItemFindSnipp.Enabled = false;
						toolBar1.Buttons[11].Enabled = false;
						toolBar1.Buttons[12].Enabled = false;
						toolBar1.Buttons[13].Enabled = false;
						toolBar1.Buttons[14].Enabled = false;
						toolBar1.Buttons[15].Enabled = false;
						btnLoadFile.Enabled = false;
						btnWriteFile.Enabled = false;
					}
					btnCancel.Hide();
					btnSave.Hide();
					groupMain.Text = "View Snippet";
					// Field text is cleared here, and AfterSelect refills it through
					// PopulateFields after this call.
					txtAuthor.Text = ""; txtAuthor.Enabled = false;
					txtAuthor.BackColor = System.Drawing.Color.GhostWhite;
					txtAuthor.Show();
					lblAuthor.Text = "Author";
					lblAuthor.Show(); 
					// The code and description boxes stay enabled in view mode, so their text can
					// be selected and the code box's context menu used. With the Save button
					// hidden, no edit made here is written.
					txtCode.Text = ""; txtCode.Enabled = true;
					txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Show();
					lblCode.Text = "Snippet";
					lblCode.Show();
					txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
					txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Show();
					lblDate.Show();
					txtDescription.Text = ""; txtDescription.Enabled = true;
					txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					txtDescription.Show();
					lblDescription.Text = "Description";
					lblDescription.Show();
					txtTitle.Text = ""; txtTitle.Enabled = false;
					txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Show();
					lblTitle.Text = "Title";
					lblTitle.Show();
					txtVersion.Text = ""; txtVersion.Enabled = false;
					txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Show();
					lblVersion.Text = "Note";
					lblVersion.Show();
					lblFind.Hide();
					txtFind.Hide();
					break;
				case EDIT_SNIPPET:
					// Unlike the other cases, this one keeps the field text, so editing starts
					// from the snippet on screen. Only the date box is refreshed.
					btnCancel.Show();
					btnSave.Show();
					groupMain.Text = "View Snippet";
                    txtAuthor.Enabled = true; 
                    txtAuthor.BackColor = System.Drawing.Color.FromArgb(220, 240, 240);
					txtAuthor.Show();
					lblAuthor.Show();
					txtCode.Enabled = true; 
					txtCode.BackColor = System.Drawing.Color.FromArgb(220, 240, 240); 
					txtCode.Show();
					lblCode.Show();
					// The date shown is the current time, and btnSave_Click takes the time again
					// when it saves.
					txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
					txtDate.BackColor = System.Drawing.Color.FromArgb(220, 240, 240);
					txtDate.Show();
					lblDate.Show();
					txtDescription.Enabled = true; 
					txtDescription.BackColor = System.Drawing.Color.FromArgb(220, 240, 240);
					txtDescription.Show();
					lblDescription.Show();
					txtTitle.Enabled = true; 
					txtTitle.BackColor = System.Drawing.Color.FromArgb(220, 240, 240);
					txtTitle.Show();
					lblTitle.Show();
					txtVersion.Enabled = true; 
					txtVersion.BackColor = System.Drawing.Color.FromArgb(220, 240, 240);
					txtVersion.Show();
					lblVersion.Show();
					txtCode.Enabled = true; 
					txtCode.BackColor = System.Drawing.Color.FromArgb(220, 240, 240);
					txtCode.Show();
					lblCode.Text = "Snippet";
					lblCode.Show();
					btnLoadFile.Show();
					btnWriteFile.Show();
					lblFind.Hide();
					txtFind.Hide();

					break;
				case UPDATED_SNIPPET:
					// Works like VIEW_SNIPPET, except that field text is kept so the saved snippet
					// stays visible, and Find (button 17) is turned on only when a snippet is
					// selected.
					mode = VIEW_SNIPPET;		

					menuItemSend.Enabled = true;
					menuItemSave.Enabled = true;
					menuItemSaveAs.Enabled = true;
					menuItemRemove.Enabled = true; 
					menuItemUpload.Enabled = true; 

					toolBar1.Buttons[1].Enabled = true;
					toolBar1.Buttons[2].Enabled = true;
					toolBar1.Buttons[3].Enabled = true;
					toolBar1.Buttons[4].Enabled = true;
					toolBar1.Buttons[5].Enabled = true;
					toolBar1.Buttons[6].Enabled = true;
					toolBar1.Buttons[7].Enabled = true;
					toolBar1.Buttons[8].Enabled = true;
					toolBar1.Buttons[9].Enabled = true;
					toolBar1.Buttons[10].Enabled = true;
					toolBar1.Buttons[11].Enabled = false;
					toolBar1.Buttons[12].Enabled = false;
					toolBar1.Buttons[13].Enabled = false;
					toolBar1.Buttons[14].Enabled = false;
					toolBar1.Buttons[15].Enabled = false;
					toolBar1.Buttons[16].Enabled = true;
					toolBar1.Buttons[17].Enabled = false;
					toolBar1.Buttons[18].Enabled = true;
				
					try
					{
						if (!treeView1.Nodes[0].IsSelected)
						{
							menuItemNewSnipp.Enabled = true; 
							menuItemUpdateSnipp.Enabled = true;
							menuItemCopySnipp.Enabled = true;
							menuItemRemoveSnipp.Enabled = true;
							menuItemImportSnipp.Enabled = true;
							menuItemExportSnipp.Enabled = true;
							menuItemFindSnipp.Enabled = true;

							toolBar1.Buttons[11].Enabled = true;
							toolBar1.Buttons[12].Enabled = false;
							toolBar1.Buttons[13].Enabled = true;
							toolBar1.Buttons[14].Enabled = true;
							toolBar1.Buttons[15].Enabled = true;
							toolBar1.Buttons[17].Enabled = true;
							btnLoadFile.Enabled = true;
							btnWriteFile.Enabled = true;
							btnLoadFile.Show();
							btnWriteFile.Show();
						}
						else
						{
							menuItemNewSnipp.Enabled = true; 
							menuItemUpdateSnipp.Enabled = false;
							menuItemCopySnipp.Enabled = false;
							menuItemRemoveSnipp.Enabled = false;
							menuItemImportSnipp.Enabled = false;
							menuItemExportSnipp.Enabled = false;
							menuItemFindSnipp.Enabled = false;

							toolBar1.Buttons[11].Enabled = false;
							toolBar1.Buttons[12].Enabled = false;										
							toolBar1.Buttons[13].Enabled = false;
							toolBar1.Buttons[14].Enabled = false;
							toolBar1.Buttons[15].Enabled = false;
							btnLoadFile.Enabled = false;
							btnWriteFile.Enabled = false;
						}

					}
					catch (Exception)
					{
						menuItemNewSnipp.Enabled = false; 
						menuItemUpdateSnipp.Enabled = false;
						menuItemCopySnipp.Enabled = false;
						menuItemRemoveSnipp.Enabled = false;
						menuItemImportSnipp.Enabled = false;
						menuItemExportSnipp.Enabled = false;
						menuItemFindSnipp.Enabled = false;
						
						toolBar1.Buttons[11].Enabled = false;
						toolBar1.Buttons[12].Enabled = false;
						toolBar1.Buttons[13].Enabled = false;
						toolBar1.Buttons[14].Enabled = false;
						toolBar1.Buttons[15].Enabled = false;
						btnLoadFile.Enabled = false;
						btnWriteFile.Enabled = false;
					}
					btnCancel.Hide();
					btnSave.Hide();
					groupMain.Text = "View Snippet";
					txtAuthor.Enabled = false;
					txtAuthor.BackColor = System.Drawing.Color.GhostWhite;
					txtAuthor.Show();
					lblAuthor.Text = "Author";
					lblAuthor.Show();
					txtCode.Enabled = true;
					txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Show();
					lblCode.Text = "Snippet";
					lblCode.Show();
					txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
					txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Show();
					lblDate.Show();
					txtDescription.Enabled = true; 
					txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					txtDescription.Show();
					lblDescription.Text = "Description";
					lblDescription.Show();
					txtTitle.Enabled = false; 
					txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Show();
					lblTitle.Text = "Title";
					lblTitle.Show();
					txtVersion.Enabled = false; 
					txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Show();
					lblVersion.Text = "Note";
					lblVersion.Show();
					lblFind.Hide();
					txtFind.Hide();
					break;

				case DEL_SNIPPET:
					// Fields are locked but keep their text, so the user sees what the Delete
					// button will remove. The caller relabels btnSave as Delete.
					btnCancel.Show();
					btnSave.Show();
					groupMain.Text = "View Snippet";
					txtAuthor.Enabled = false; 
					txtAuthor.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtAuthor.Show();
					lblAuthor.Show();
					txtCode.Enabled = true; 
					txtCode.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtCode.Show();
					lblCode.Show();
					txtDate.Enabled = false; 
					txtDate.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtDate.Show();
					lblDate.Show();
					txtDescription.Enabled = false; 
					txtDescription.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtDescription.Show();
					lblDescription.Show();
					txtTitle.Enabled = false; 
					txtTitle.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtTitle.Show();
					lblTitle.Show();
					txtVersion.Enabled = false; 
					txtVersion.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtVersion.Show();
					lblVersion.Show();
					txtCode.Enabled = true; 
					txtCode.BackColor = System.Drawing.Color.FromArgb(255, 220, 230);
					txtCode.Show();
					lblCode.Text = "Snippet";
					lblCode.Show();
					lblFind.Hide();
					txtFind.Hide();

					break;
					
				case SHOW_REPO:
					mode = SHOW_REPO;			// selecting the tree

					menuItemNewSnipp.Enabled = false; 
					menuItemUpdateSnipp.Enabled = false;
					menuItemCopySnipp.Enabled = false;
					menuItemPasteSnip.Enabled = false;
					menuItemRemoveSnipp.Enabled = false;
					menuItemImportSnipp.Enabled = false;
					menuItemExportSnipp.Enabled = false;
					menuItemFindSnipp.Enabled = false;
					menuItemSave.Enabled = false;
					menuItemSaveAs.Enabled = false;
					menuItemRemove.Enabled = false;
					menuItemUpload.Enabled = false;
					menuItemSend.Enabled = false;

					// In the list view, Open (1), Load (2) and Download (6) are the only indexed
					// buttons left enabled.
					toolBar1.Buttons[1].Enabled = true;
					toolBar1.Buttons[2].Enabled = true;
					toolBar1.Buttons[3].Enabled = false;
					toolBar1.Buttons[4].Enabled = false;
					toolBar1.Buttons[5].Enabled = false;
					toolBar1.Buttons[6].Enabled = true;
					toolBar1.Buttons[7].Enabled = false;
					toolBar1.Buttons[8].Enabled = false;
					toolBar1.Buttons[9].Enabled = false;
					toolBar1.Buttons[10].Enabled = false;
					toolBar1.Buttons[11].Enabled = false;
					toolBar1.Buttons[12].Enabled = false;
					toolBar1.Buttons[13].Enabled = false;
					toolBar1.Buttons[14].Enabled = false;
					toolBar1.Buttons[15].Enabled = false;
					toolBar1.Buttons[16].Enabled = false;
					toolBar1.Buttons[17].Enabled = false;
					toolBar1.Buttons[18].Enabled = false;

					// Clearing the tree discards the open repository view, including any unsaved
					// drag-and-drop changes. listRepoFiles below refills it with the repository
					// list.
					treeView1.Nodes.Clear();
					// The panel is widened to 360 for the long paths and URLs in the list, and
					// PopulateTree narrows it again.
					groupBoxTree.Size = new Size(360,groupBoxTree.Height);
					btnCancel.Hide();
					btnSave.Hide();
					groupMain.Text = "Snippet";
					btnLoadFile.Hide();
					btnWriteFile.Hide();
                    
					txtAuthor.Text = ""; txtAuthor.Enabled = false;
                    txtAuthor.BackColor = System.Drawing.Color.GhostWhite;
					txtAuthor.Hide();
                    lblAuthor.Hide();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Hide();
                    lblCode.Hide();
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
                    txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Hide();
                    lblDate.Hide();
                    txtDescription.Text = "Please select a repository file from the tree."; 
                    txtDescription.Enabled = false; 
					txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					txtDescription.Show();
                    lblDescription.Show();
                    txtTitle.Text = ""; txtTitle.Enabled = false;
                    txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Hide();
                    lblTitle.Hide();
                    txtVersion.Text = ""; txtVersion.Enabled = false;
                    txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Hide();
                    lblVersion.Hide();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.GhostWhite;
					lblFind.Hide();
					txtFind.Hide();
					statusBar.ShowPanels = true;

					listRepoFiles();
					break;
				case NEW_REPO:
					// The tree is emptied while a file name is typed into txtTitle.
					treeView1.Nodes.Clear();
					btnCancel.Show();
					btnSave.Text = "Browse...";
					btnSave.Show();
					groupMain.Text = "New Repository";
                    txtAuthor.Text = ""; txtAuthor.Enabled = true;
                    txtAuthor.BackColor = System.Drawing.Color.GhostWhite;lblAuthor.Text = "Author";
					txtAuthor.Hide();
                    lblAuthor.Hide();
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
                    txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Hide();
                    lblDate.Hide();
                    txtDescription.Text = "Enter a file name and click Save to create an empty repository."; txtDescription.Enabled = false;
                    txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					lblDescription.Text = "";
					txtDescription.Show();
					lblDescription.Text = "Description";
					lblDescription.Show();
                    txtTitle.Text = ""; txtTitle.Enabled = true;
                    txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Show();
					lblTitle.Show();
                    txtVersion.Text = ""; txtVersion.Enabled = false;
                    txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Hide();
					lblVersion.Hide();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Hide();
					lblCode.Hide();
					btnLoadFile.Hide();
					btnWriteFile.Hide();

					// Every indexed button is turned off, so only New Repository and Exit remain
					// usable.
					toolBar1.Buttons[1].Enabled = false;
					toolBar1.Buttons[2].Enabled = false;
					toolBar1.Buttons[3].Enabled = false;
					toolBar1.Buttons[4].Enabled = false;
					toolBar1.Buttons[5].Enabled = false;
					toolBar1.Buttons[6].Enabled = false;
					toolBar1.Buttons[7].Enabled = false;
					toolBar1.Buttons[8].Enabled = false;
					toolBar1.Buttons[9].Enabled = false;
					toolBar1.Buttons[10].Enabled = false;
					toolBar1.Buttons[11].Enabled = false;
					toolBar1.Buttons[12].Enabled = false;
					toolBar1.Buttons[13].Enabled = false;
					toolBar1.Buttons[14].Enabled = false;
					toolBar1.Buttons[15].Enabled = false;
					toolBar1.Buttons[16].Enabled = false;
					toolBar1.Buttons[17].Enabled = false;
					toolBar1.Buttons[18].Enabled = false;
					break;
				case DOWNLOAD_REPO:
					btnCancel.Show();
					// txtTitle is relabelled URL: and holds the address that btnSave_Click
					// downloads.
					btnSave.Text = "Download"; btnSave.Show();
					groupMain.Text = "Internet Repository"; 
                    txtAuthor.Text = ""; txtAuthor.Enabled = true;
                    txtAuthor.BackColor = System.Drawing.Color.GhostWhite;
                    lblAuthor.Text = "Author"; txtAuthor.Hide(); lblAuthor.Hide(); 
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
                    txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Hide();
					lblDate.Hide();
                    txtDescription.Text = ""; txtDescription.Enabled = false;
                    txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					lblDescription.Text = "";
					txtDescription.Hide();
					lblDescription.Hide();
                    txtTitle.Text = ""; txtTitle.Enabled = true;
                    txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Show();
					lblTitle.Text = "URL:";
					lblTitle.Show();
                    txtVersion.Text = ""; txtVersion.Enabled = false;
                    txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Hide();
					lblVersion.Hide();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Hide();
					lblCode.Hide();
					btnLoadFile.Hide();
					btnWriteFile.Hide();
					// A local opt here hides the field of the same name.
					Options opt = new Options();
					// Each time the download form is shown, the page stored under DACRIS_URL opens
					// in the default browser.
					Process.Start(opt.getDownloadUrl(DACRIS_URL));
					break;
				case UPLOAD_REPO:
					// txtTitle takes the server address and file name together, which
					// btnSave_Click splits at the last slash.
					btnCancel.Show();
					btnSave.Text = "Upload"; btnSave.Show();
					groupMain.Text = "Internet Repository"; 
                    txtAuthor.Text = ""; txtAuthor.Enabled = true;
                    txtAuthor.BackColor = System.Drawing.Color.GhostWhite;
					lblAuthor.Text = "Author";
					txtAuthor.Hide();
					lblAuthor.Hide();
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = false;
                    txtDate.BackColor = System.Drawing.Color.GhostWhite;
					txtDate.Hide();
                    lblDate.Hide();
                    txtDescription.Text = "Enter a valid URL and the file name."; txtDescription.Enabled = false;
                    txtDescription.BackColor = System.Drawing.Color.GhostWhite;
					lblDescription.Text = "";
					txtDescription.Show();
                    lblDescription.Show();
                    txtTitle.Text = ""; txtTitle.Enabled = true;
                    txtTitle.BackColor = System.Drawing.Color.GhostWhite;
					txtTitle.Show();
					lblTitle.Text = "URL:";
					lblTitle.Show();
                    txtVersion.Text = ""; txtVersion.Enabled = false;
                    txtVersion.BackColor = System.Drawing.Color.GhostWhite;
					txtVersion.Hide();
					lblVersion.Hide();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.GhostWhite;
					txtCode.Hide();
					lblCode.Hide();
					btnWriteFile.Hide();
					btnLoadFile.Hide();
					break;

				case FIND_SNIPPET:
					// Every field is editable, including the date, because the filled-in fields
					// together form the search pattern.
					groupMain.Text = "Find Snippet";
                    txtAuthor.Text = ""; txtAuthor.Enabled = true;
                    txtAuthor.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtAuthor.Show();
                    lblAuthor.Show();
                    txtDate.Text = System.DateTime.Now.ToString(); txtDate.Enabled = true;
                    txtDate.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtDate.Show();
                    lblDate.Show();
                    txtDescription.Text = ""; txtDescription.Enabled = true;
                    txtDescription.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtDescription.Show();
                    lblDescription.Show();
                    txtTitle.Text = ""; txtTitle.Enabled = true;
                    txtTitle.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtTitle.Show();
                    lblTitle.Show();
                    txtVersion.Text = ""; txtVersion.Enabled = true;
                    txtVersion.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtVersion.Show();
                    lblVersion.Show();
                    txtCode.Text = ""; txtCode.Enabled = true;
                    txtCode.BackColor = System.Drawing.Color.LightGoldenrodYellow;
					txtCode.Show();
                    lblCode.Show();
                    btnCancel.Show();
                    btnSave.Show();
					// Load File and Write File are shown and then hidden again, so both end up
					// hidden.
					btnLoadFile.Show();
					btnWriteFile.Show();
					lblFind.Hide();
					txtFind.Hide();
					btnLoadFile.Hide();
					btnWriteFile.Hide();
					break;
			}
				// This checks mode, not arg. First-level nodes are expanded unless the current
				// mode is NEW_SNIPPET or NEW_REPO, and the try absorbs an empty tree.
				if ((mode == NEW_SNIPPET) || (mode == NEW_REPO))
				{
					// do nothing
				}
				else
				{
					try
					{
						treeView1.Nodes[0].Expand();
						for (int i=0; i<treeView1.Nodes[0].Nodes.Count;i++)
						{
							treeView1.Nodes[0].Nodes[i].Expand();
						}
					}
					catch (Exception)
					{
						// do nothing
					}
				}
		}
        
		private void txtCode_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			Uri link;
			// Only absolute http, https, ftp and mailto links are passed to Process.Start. Any
			// other scheme, including file paths, is ignored.
			if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out link) &&
				(link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps ||
				 link.Scheme == Uri.UriSchemeFtp || link.Scheme == Uri.UriSchemeMailto))
			{
				// AbsoluteUri gives the link in normalized form, which the shell opens with its
				// default handler.
				Process.Start(link.AbsoluteUri);
			}
		}

        private void menuItemUpdateSnipp_Click(object sender, System.EventArgs e)
        {
			// EDIT_SNIPPET is set before ResetFields, which keeps the current field text for
			// editing.
			mode = EDIT_SNIPPET;
			ResetFields(EDIT_SNIPPET);		
			ResetDebugLabel();				
			btnSave.Text = "Save";
        }

        /// <summary>
        /// Deletion happens only when Save, relabelled Delete, is pressed in DEL_SNIPPET mode.
        /// </summary>
        private void menuItemRemoveSnipp_Click(object sender, System.EventArgs e)
        {
			// Fields are locked and tinted until Delete or Cancel is pressed.
			mode = DEL_SNIPPET;
			ResetFields(DEL_SNIPPET);		
			ResetDebugLabel();				
			btnSave.Text = "Delete";
        }
		private void menuItemCopySnipp_Click(object sender, System.EventArgs e)
		{
			// Copy keeps a reference to the selected tree node, not a copy of it. If the selected
			// node is not an STreeNode, the cast throws.
			srcNode = (STreeNode) treeView1.SelectedNode;
			// srcFile records the source repository, while END_PASTE writes to whatever repoName
			// names when the paste finishes.
			srcFile = repoName;
			// Enables the menu item. The toolbar's Paste button is enabled separately in
			// toolBar1_ButtonClick.
			menuItemPasteSnip.Enabled = true;
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			// treeModified is set only by drag and drop. If SaveTree throws, the error is shown
			// and the form stays open with the changes.
			if (treeModified)
			{
				// Yes saves and No closes without saving; the dialog offers no cancel.
				DialogResult msgRes = 
					MessageBox.Show(this,"The snippets tree has been modified. Save changes?","Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (msgRes.Equals(DialogResult.Yes))
				{
					try
					{
						SaveTree();
					}
					catch (Exception e1)
					{
						MessageBox.Show(this, e1.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
			}
			// Closing raises Closed, and its handler ends the process.
			Close();
		}

		private void menuItemHelpContents_Click(object sender, System.EventArgs e)
		{
			// Opens the community forum page in the default browser.
			Process.Start("http://www.brightline.example/forum");
		}

		private void btnLoadFile_Click(object sender, System.EventArgs e)
		{		
			// The Load File button doubles as Find after the context menu's Find is used. The
			// search is case-sensitive, and the button text is put back afterwards.
			if (btnLoadFile.Text.Equals("Find"))
			{
				// Find returns the start index of the first match, or -1 when there is none.
				int found = txtCode.Find(txtFind.Text, RichTextBoxFinds.MatchCase);
				// Mono's Find does not select the text it finds, as .NET's does.
				if (found >= 0)
					txtCode.Select(found, txtFind.Text.Length);
				txtCode.Focus();
				// Putting the caption back makes the next click open a file again.
				btnLoadFile.Text = "Load File...";
				btnLoadFile.Hide();
				btnWriteFile.Hide();
				lblFind.Hide();
				txtFind.Hide();
			}
			else
			{
				OpenFileDialog openFileDialog1 = new OpenFileDialog();
				// DefaultExt is added when a name is typed without an extension.
				openFileDialog1.DefaultExt = "rtf";
				openFileDialog1.Filter = "rtf files (*.rtf)|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
				openFileDialog1.RestoreDirectory = true;
				if (openFileDialog1.ShowDialog()== DialogResult.OK && openFileDialog1.FileName.Length>0)
				{
					try
					{
						// A file from the txt filter is plain text; the others are read as rich text.
						txtCode.LoadFile(openFileDialog1.FileName, openFileDialog1.FileName.ToLower().EndsWith(".txt") ? RichTextBoxStreamType.PlainText : RichTextBoxStreamType.RichText);
					}
					catch (Exception e1)
					{
						Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
						switch (choice)
						{
							case Msg.EndChoices.MSG_RESTART :
								Restart();
								break;
							case Msg.EndChoices.MSG_SUPPORT :
								System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
								break;
						}
					}
				}
			}
		}

		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			mode = NEW_REPO;
			// ResetFields(NEW_REPO) empties the tree and relabels Save as Browse....
			ResetFields(mode);
			ResetDebugLabel();
		}

		/// <summary>
		/// The search runs when Save, relabelled Search, is pressed, and the filled-in fields form
		/// the pattern.
		/// </summary>
		private void menuItemFindSnipp_Click(object sender, System.EventArgs e)
		{
			mode = FIND_SNIPPET;
			ResetFields(FIND_SNIPPET);
			ResetDebugLabel();
			// btnSave_Click decides by mode, not by this caption.
			btnSave.Text = "Search";
		}

		private void mIContextCut_Click(object sender, System.EventArgs e)
		{
			// Refresh repaints the box after the cut text is removed.
			txtCode.Cut();
			txtCode.Refresh();
		}

		private void contextMenuCode_Popup(object sender, System.EventArgs e)
		{
			// Outside editing, creation and viewing, the context menu is emptied, so it shows
			// nothing in other modes. The items are re-added on each popup.
			if ((mode == EDIT_SNIPPET) || (mode == NEW_SNIPPET) || (mode == VIEW_SNIPPET))
			{
				contextMenuCode.MenuItems.Clear();
				// Cut and Copy are enabled only while text is selected. Paste, Find and Select All
				// are always enabled.
				if (txtCode.SelectedText.Length==0)
				{
					mIContextCut.Enabled = false;
					mIContextCopy.Enabled = false;
				}
				else
				{
					mIContextCut.Enabled = true;
					mIContextCopy.Enabled = true;
				}
				contextMenuCode.MenuItems.AddRange(new MenuItem[]{this.mIContextCut, this.mIContextCopy, this.mIContextPaste, this.mIContextFind, this.mIContextSelAll});
			}
			else
			{
				contextMenuCode.MenuItems.Clear();
			}
		}

		private void mIContextCopy_Click(object sender, System.EventArgs e)
		{
			txtCode.Copy();
		}

		private void mIContextPaste_Click(object sender, System.EventArgs e)
		{
			txtCode.Paste();
		}

		private void mIContextSelAll_Click(object sender, System.EventArgs e)
		{
			txtCode.SelectAll();
		}

		private void mIContextFind_Click(object sender, System.EventArgs e)
		{
			// Shows the search box and turns Load File into the Find button that btnLoadFile_Click
			// checks for.
			lblFind.Show(); txtFind.Show();
			btnLoadFile.Text = "Find"; btnLoadFile.Show();
			btnWriteFile.Show();
		}

		private void menuItemSend_Click(object sender, System.EventArgs e)
		{
			// Shows a notice and does nothing else.
			MessageBox.Show("This feature is not yet implemented.");
		}

		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
			saveFileDialog1.FilterIndex = 1 ;
			saveFileDialog1.RestoreDirectory = true ;
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					statusBar.ShowPanels = false;
					this.Refresh();
					string repoEntry = null;
					// This copies the file as last written, so tree changes not yet saved with
					// SaveTree are not in the copy. An existing target file is overwritten.
					File.Copy(repoName, saveFileDialog1.FileName, true);
					// The full path of the copy is recorded as a REPOFILE entry, so it appears
					// under Offline in the list.
					repoEntry = "REPOFILE: " + System.IO.Path.GetFullPath(saveFileDialog1.FileName);
					opt = new Options();
					opt.addEntry(repoEntry);
					opt = null;
					// The copy becomes the open repository, so later saves go to it and not to the
					// source file.
					repoName = saveFileDialog1.FileName;
					PopulateTree(repoName);
					statusBar.ShowPanels = true;
					treeView1.Refresh();
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
			}
		}

		private void menuItemDownload_Click(object sender, System.EventArgs e)
		{
			// ResetFields(DOWNLOAD_REPO) also opens a browser page each time this form is shown.
			mode = DOWNLOAD_REPO;
			ResetFields(DOWNLOAD_REPO);
			ResetDebugLabel();
		}

		private void ResetDebugLabel()
		{
			string strMode = null;
			// Modes without a case here (END_PASTE, UPLOAD_REPO, UPDATED_SNIPPET) show as NOTHING,
			// and the label is always hidden afterwards.
			switch (mode)
			{
				case INIT_SNIPPET:
					strMode = "INIT_SNIPPET";
					break;
				case NEW_SNIPPET:
					strMode = "NEW_SNIPPET";
					break;
				case VIEW_SNIPPET:
					strMode = "VIEW_SNIPPET";
					break;
				case EDIT_SNIPPET:
					strMode = "EDIT_SNIPPET";
					break;
				case DEL_SNIPPET:
					strMode = "DEL_SNIPPET";
					break;
				case SHOW_REPO:
					strMode = "SHOW_REPO";
					break;
				case COPY_SNIPPET:
					strMode = "COPY_SNIPPET";
					break;
				case PASTE_SNIPPET:
					strMode = "PASTE_SNIPPET";
					break;
				case NEW_REPO:
					strMode = "NEW_REPO";
					break;
				case DOWNLOAD_REPO:
					strMode = "DOWNLOAD_REPO";
					break;
				case FIND_SNIPPET:
					strMode = "FIND_SNIPPET";
					break;
				default:
					strMode = "NOTHING";
					break;
			}
			lblDebug.Text = strMode;
			lblDebug.Hide();
		}

		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			// Saves the open view to repoName, including drag-and-drop moves that existed only in
			// the tree.
			SaveTree();
		}

		private void treeView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			try
			{
				// In the list view the nodes are plain TreeNodes, so the cast fails and the catch
				// ends the drag before it starts.
				STreeNode sNode = (STreeNode)e.Item;
				// Remembered so that a drag which is not taken can return the node to the same
				// collection and index.
				TreeNodeCollection owner = sNode.Parent != null ? sNode.Parent.Nodes : treeView1.Nodes;
				int index = sNode.Index;
				// The node is detached from its parent before the drag starts, so the drop inserts
				// the same object rather than a second one. A drag that ends on no snippet, or is
				// cancelled, puts it back where it was.
				sNode.Remove();
				// DoDragDrop blocks until the drop or the cancel, and the DragDrop handler runs
				// during this call.
				treeView1.DoDragDrop(sNode,DragDropEffects.All);
				if (sNode.TreeView == null)
					owner.Insert(index, sNode);
			}
			catch (Exception)
			{
			}
		}

		private void treeView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Every drag over the tree is accepted with all effects.
			e.Effect = DragDropEffects.All;		
		}

		private void treeView1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Reads the node back from the data object that DoDragDrop built around it.
			DataObject drgData = (DataObject) e.Data;
			// Objects passed straight to DoDragDrop are stored under their full type name, so this
			// key must follow STreeNode's namespace and class name.
			STreeNode sNode = (STreeNode) drgData.GetData("CodeSnip.STreeNode");

			Point p = new Point();
			p.X = e.X;
			p.Y = e.Y;
			// DragEventArgs gives screen coordinates, so they are converted before hit-testing the
			// tree.
			p = treeView1.PointToClient(p);
			// GetNodeAt returns null when the drop lands on empty space. Nothing is inserted then,
			// and ItemDrag puts the node back.
			TreeNode myTNode = treeView1.GetNodeAt(p);
			// The drop target becomes the selection, which raises AfterSelect under the current
			// mode.
			treeView1.SelectedNode = myTNode;
			if (myTNode != null)
			{
				try
				{
					// The dropped node becomes a child of the target, and the target's child flag
					// is set so SaveTree writes the new child. The insert position is the target's
					// own index among its siblings plus one: a target at index 2 receives the node
					// at position 3 of its children, or last if it has fewer. The change stays in
					// the view until saved, and treeModified records it for the exit prompt.
					sNode.sNode.getTreeInfo().setParentID(((STreeNode) myTNode).sNode.getNodeID());								
					((STreeNode) myTNode).sNode.getTreeInfo().setHasChildren(true);
					treeView1.SelectedNode.Nodes.Insert(Math.Min(myTNode.Index+1, myTNode.Nodes.Count),sNode);
					treeView1.Refresh();
					treeModified = true;
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
			}
		}
        
		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			// The dialog starts at the root of drive C.
			openFileDialog1.InitialDirectory = "c:\\" ;
			openFileDialog1.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 1 ;
			openFileDialog1.RestoreDirectory = true ;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					statusBar.ShowPanels = false;
					this.Refresh();
					string repoEntry = null;
					// The full path is stored with the REPOFILE prefix that listRepoFiles reads
					// back.
					repoEntry = "REPOFILE: " + System.IO.Path.GetFullPath(openFileDialog1.FileName);
					opt = new Options();
					// The entry appears under Offline the next time the list is shown.
					opt.addEntry(repoEntry);
					opt = null;
					repoName = openFileDialog1.FileName;
					// PopulateTree handles a missing file itself. Exceptions that escape it, or
					// that come from this handler, reach the catch below.
					PopulateTree(repoName);
					// Selecting the root raises AfterSelect under the current mode, so mode becomes
					// VIEW_SNIPPET first: in SHOW_REPO the root's text would replace repoName.
					mode = VIEW_SNIPPET;
					treeView1.SelectedNode = treeView1.Nodes[0];
                    statusBar.ShowPanels = true;
					treeView1.Refresh();
					// With the root selected, ResetFields(VIEW_SNIPPET) enables only New Snippet
					// among the snippet commands.
					ResetFields(VIEW_SNIPPET);
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
			}
		}

		private void menuItemRemove_Click(object sender, System.EventArgs e)
		{
			// Only the list entry is removed; the repository file itself is kept.
			DialogResult dlgRes = MessageBox.Show(this,"Remove current repository from quick-find list?", "Remove Repository", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			if (dlgRes == DialogResult.OK)
			{
				Options opt = new Options();
				try
				{
					string fileName = null;
					// A downloaded repository is open as tmpRepo.xml, so the URL it came from is
					// the list entry to remove.
					if (repoName.Equals("tmpRepo.xml"))
					{
						fileName= clickedURL;
					}
					else
					{
						fileName = repoName;
					}
					opt.remEntry(fileName);
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
				// This mode lasts only until ResetFields(SHOW_REPO) sets SHOW_REPO and rebuilds
				// the list.
				mode = INIT_SNIPPET;
				opt = null;
				ResetFields(SHOW_REPO);
				ResetDebugLabel();
			}
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			// The version line comes from Application.ProductVersion, the assembly's product
			// version.
			Msg.Notify(this, Application.ProductName , "Brightline CodeSnip\nVersion " + Application.ProductVersion + "\nFinal\n© 2002-2003 Brightline Works.\nwww.brightline.example");
		}

		private void menuItemUpload_Click(object sender, System.EventArgs e)
		{
			// The upload form reads one string holding both the server address and the file name.
			mode = UPLOAD_REPO;
			ResetFields(mode);
			ResetDebugLabel();
		}

		private void menuItemImportSnipp_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			// No filter is set, so the dialog lists all files.
			openFileDialog1.DefaultExt = "*.rtf";
			openFileDialog1.RestoreDirectory = true;
			if (openFileDialog1.ShowDialog()== DialogResult.OK && openFileDialog1.FileName.Length>0)
			{
				try
				{
					// Imported files are read as plain text, while Write File saves rich text.
					txtCode.LoadFile(openFileDialog1.FileName, RichTextBoxStreamType.PlainText);
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
			}
			// Releases the dialog's resources once the file has been read.
			openFileDialog1.Dispose();
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatch goes by the button's Tag, and the Tag numbers skip the separators, so they
			// differ from positions in toolBar1.Buttons. For example, Tag "11" (Paste) sits at
			// index 12.
			switch (e.Button.Tag.ToString()) 
			{
				case "1":
					// Tags 1 to 8 map to repository commands, and 9 to 17 to snippet commands and
					// Exit, following the Tags set in InitializeComponent.
					this.menuItemNew_Click(sender,EventArgs.Empty);
					break;
				case "2":
					this.menuItemOpen_Click(sender,EventArgs.Empty);
					break;
				case "3":
					this.menuItemLoad_Click(sender,EventArgs.Empty);
					break;
				case "4":
					this.menuItemSave_Click(sender,EventArgs.Empty);
					break;
				case "5":
					this.menuItemRemove_Click(sender,EventArgs.Empty);
					break;
				case "6":
					this.menuItemDownload_Click(sender,EventArgs.Empty);
					break;
				case "7":
					this.menuItemUpload_Click(sender,EventArgs.Empty);
					break;
				case "8":
					this.menuItemSend_Click(sender,EventArgs.Empty);
					break;
				case "9":
					this.menuItemNewSnipp_Click(sender,EventArgs.Empty);
					break;
				case "10":
					this.menuItemCopySnipp_Click(sender,EventArgs.Empty);
					// Index 12 is the Paste Snippet button, enabled once something has been
					// copied.
					this.toolBar1.Buttons[12].Enabled = true;
					break;
				case "11":
					this.menuItemPasteSnip_Click(sender,EventArgs.Empty);
					// The Paste button is turned off once the paste starts. The menu item is
					// disabled in the same step by ResetFields(SHOW_REPO).
					this.toolBar1.Buttons[12].Enabled = false;
					break;
				case "12":
					this.menuItemUpdateSnipp_Click(sender,EventArgs.Empty);
					break;
				case "13":
					this.menuItemRemoveSnipp_Click(sender,EventArgs.Empty);
					break;
				case "14":
					this.menuItemExportSnipp_Click(sender,EventArgs.Empty);
					break;
				case "15":
					this.menuItemImportSnipp_Click(sender,EventArgs.Empty);
					break;
				case "16":
					this.menuItemFindSnipp_Click(sender,EventArgs.Empty);
					break;
				case "17":
					this.menuItemExit_Click(sender,EventArgs.Empty);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Builds Sources with Offline (file entries) at Nodes[0] and Online (URL entries) at
		/// Nodes[1]. AfterSelect's header checks depend on this layout. These nodes are plain
		/// TreeNodes, so PopulateFields ignores them.
		/// </summary>
		private void listRepoFiles()
		{
			// Each getRepoFiles call loads the entries with the given prefix, which are then read
			// through ArrLength and RepoFileNames.
			opt = new Options();
			opt.getRepoFiles("REPOFILE");
			treeView1.Nodes.Add(ROOT);
			treeView1.Nodes[0].Nodes.Add("Offline");
			for (int i=0;i<opt.ArrLength;i++)
			{
				// Each entry becomes a node whose text is stored unchanged, and AfterSelect later
				// takes that text as repoName.
				treeView1.Nodes[0].Nodes[0].Nodes.Add(opt.RepoFileNames[i].ToString());
			}
			opt = null;
			// A fresh Options object is used for the URL entries.
			opt = new Options();
			opt.getRepoFiles("REPOURL");
			treeView1.Nodes[0].Nodes.Add("Online");
			for (int i=0;i<opt.ArrLength;i++)
			{
				treeView1.Nodes[0].Nodes[1].Nodes.Add(opt.RepoFileNames[i].ToString());
			}
			opt = null;
			// Selecting the root raises AfterSelect while mode is SHOW_REPO. That handler stores
			// "Sources" in repoName and returns at its header check, which gives btnCancel the
			// value it tests for.
			treeView1.SelectedNode = treeView1.Nodes[0];
			lblCode.Text = "Snippet";
			lblCode.Show();
		}

		private void menuItemExportSnipp_Click(object sender, System.EventArgs e)
		{
			// Export writes the code box to an RTF file in the same way as Write File.
			btnWriteFile_Click(sender,e);
		}

		private void btnWriteFile_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.RestoreDirectory = true;
			saveFileDialog1.DefaultExt = "rtf";
			// Only RTF is offered, and DefaultExt adds ".rtf" to a name typed without one.
			saveFileDialog1.Filter = "RTF Files|*.rtf";
			if (saveFileDialog1.ShowDialog()== DialogResult.OK && saveFileDialog1.FileName.Length>0)
			{
				try
				{
					// Saved as rich text, so formatting in the code box is kept.
					txtCode.SaveFile(saveFileDialog1.FileName, RichTextBoxStreamType.RichText);
				}
				catch (Exception e1)
				{
					Msg.EndChoices choice = Msg.Except(this, e1, Application.ProductName);
					switch (choice)
					{
						case Msg.EndChoices.MSG_RESTART :
							Restart();
							break;
						case Msg.EndChoices.MSG_SUPPORT :
							System.Diagnostics.Process.Start("http://www.brightline.example/support.htm");
							break;
					}
				}
			}
		}

		/// <summary>
		/// ExitProcess ends the process as soon as the main window has closed, instead of waiting
		/// for Application.Run to return.
		/// </summary>
		private void MainFrm_Closed(object sender, System.EventArgs e)
		{
			// Application.Exit closes all windows first, and ExitProcess then ends the process at
			// once.
			Application.Exit();
			ExitProcess(0);
		}

		private void menuItemPasteSnip_Click(object sender, System.EventArgs e)
		{
			// ResetFields(SHOW_REPO) sets mode to SHOW_REPO and lists the repositories.
			// PASTE_SNIPPET has to be assigned after that call, so that the next selection in the
			// list picks the target repository.
			ResetFields(SHOW_REPO);
			mode = PASTE_SNIPPET;
			ResetDebugLabel();
		}

		private void btnCollapse_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception is ignored because the action is only visual.
				treeView1.CollapseAll();
			}catch (Exception){}
		}

		private void btnExpand_Click(object sender, System.EventArgs e)
		{
			try
			{
				treeView1.ExpandAll();
			}
			catch (Exception)
			{
			
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each top-level node is reset to images 2 and 1. In the list view the cast to
				// STreeNode fails and the catch ignores it.
				foreach (STreeNode tNode in treeView1.Nodes)
				{
					tNode.ResetImgIndex(2,1);
				}
			}
			catch (Exception)
			{
			}
		}

		private void txtCode_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			// Keeps the system's standard drag cursors over the code box.
			e.UseDefaultCursors = true;
		}

		private void txtCode_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only Move is offered over the code box, both while the drag passes over it and when
			// it enters.
			e.Effect = DragDropEffects.Move;
		}

		private void txtCode_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		private void txtCode_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// The dropped text replaces the whole content of the code box instead of being
			// inserted at the drop point.
			txtCode.Text = e.Data.GetData(DataFormats.Text).ToString();
		}

		private void menuItemWebsite_Click(object sender, System.EventArgs e)
		{
			// Opens the product's web page in the default browser.
			System.Diagnostics.Process.Start("http://www.brightline.example/codesnip");
		}

		private void menuItemBrightline_Click(object sender, System.EventArgs e)
		{
			// Opens the publisher's home page in the default browser.
			System.Diagnostics.Process.Start("http://www.brightline.example");
		}

		private void MainFrm_Load(object sender, System.EventArgs e)
		{
			statusBar.ShowPanels = true;
			// Matches the list-view width that ResetFields(SHOW_REPO) set during construction.
			groupBoxTree.Size = new Size(360,groupBoxTree.Height);
		}

		private void menuItem12_Click(object sender, System.EventArgs e){}
		#endregion
	}
}
