/*
 * Lets the user browse the file system as a tree, starting from the root directory, and reports
 * the chosen path to a listener when the form closes. Folder nodes are filled lazily. Each gets
 * one empty placeholder child so it shows an expand glyph, and BeforeExpand replaces that
 * placeholder with the real subfolders and, unless nurDirectoryWahl is set, the image files.
 * Selecting a node stores its cleaned full path in pathName. Closing the form by any route raises
 * NotifyParent with that path as sender, and Cancel empties the path first.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace VelriTro
{
    /// <summary>
    /// Summary description for Tree.
    /// </summary>
    public class Tree : Form
    {
        /// <summary>
        /// Indices into imageList2 that follow the order in which InitializeComponent adds the
        /// three images. A node whose ImageIndex is icoFile is treated as a file rather than a
        /// folder.
        /// </summary>
        private const int icoOpen = 0;
        private const int icoClose = 1;
        private const int icoFile = 2;

        /// <summary>
        /// When true, only folders are listed. It must be set before the form loads, because
        /// displayChildNodes and Tree_Load read it then.
        /// </summary>
        public bool nurDirectoryWahl = false;
        public bool lookForImageFiles = false;
        private String fileName = null;
        private string pathName = null;
        System.Windows.Forms.TreeView treeView1;
        System.Windows.Forms.MenuItem menuItem1;
        System.Windows.Forms.MenuItem menuItem2;
        System.Windows.Forms.ImageList imageList2;
        System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// Raised from Tree_Closing. The sender argument is the selected path string, not this
        /// form.
        /// </summary>
        public event EventHandler NotifyParent;
        protected void OnNotifyParent()
        {
            if (NotifyParent != null)
                NotifyParent(pathName, EventArgs.Empty);
        }
        public Tree()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tree));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();

            this.treeView1 = new System.Windows.Forms.TreeView();

            this.imageList2 = new System.Windows.Forms.ImageList();


            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "OK";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancel";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);


            int h = Screen.PrimaryScreen.Bounds.Height;
            int w = Screen.PrimaryScreen.Bounds.Width;

            // 
            // treeView1
            // 
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList2;
            this.treeView1.Indent = 20;
            this.treeView1.PathSeparator = Path.DirectorySeparatorChar.ToString();
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(w, h);
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);

            // 
            // imageList2
            // 
            this.imageList2.Images.Clear();
            if (h >= 600)
            {
                this.imageList2.ImageSize = new System.Drawing.Size(32, 32);
            }
            else
            {
                this.imageList2.ImageSize = new System.Drawing.Size(24, 24);
            }

            this.imageList2.Images.Add(Resources.Resource2.treefolder);
            this.imageList2.Images.Add(Resources.Resource2.treefolderblank);
            this.imageList2.Images.Add(Resources.Resource2.treepicfile);

            // 
            // Tree
            //
            this.ClientSize = new System.Drawing.Size(w, h);
            this.Controls.Add(this.treeView1);
            this.Menu = this.mainMenu1;
            if (this.nurDirectoryWahl)
                this.Text = "choose Directory";
            else
                this.Text = "choose Wallpaper";
            this.Load += new System.EventHandler(this.Tree_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Tree_Closing);

        }
        #endregion
        // Strip the extra slash from the root directory
        public string stripExtraSlash(String str)
        {
            String strStrip = String.Empty;
            // The root node's text is the separator itself, so TreeView joins it with another
            // separator. A folder named Windows under the root therefore has a FullPath of two
            // backslashes followed by Windows, and dropping the first character leaves one. The
            // root alone has length 1 and is returned unchanged.
            if (str.Length > 1 && str.StartsWith(Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar)) // remove extra '\' at beginning
                strStrip = str.Substring(1, str.Length - 1);
            else
                strStrip = str;
            return strStrip;
        }

        private void displayChildNodes(TreeNode parentNode)
        {
            // The path is rebuilt from the texts of this node and its ancestors, so node text must
            // stay the plain directory or file name.
            DirectoryInfo currentNode = new DirectoryInfo(this.stripExtraSlash(parentNode.FullPath));

            // Folders and files are read in separate try blocks, so an error while listing
            // subfolders still lets the files be listed, and the reverse. Each error is shown, and
            // the node keeps whatever children were added before it.
            try
            {
                List<DirectoryInfo> subDirectories = new List<DirectoryInfo>(currentNode.GetDirectories());
                // Sorted by name with string comparison. Folders are added first, so they always
                // appear above the files of the same folder.
                subDirectories.Sort((dir1, dir2) => dir1.Name.CompareTo(dir2.Name));

                foreach (DirectoryInfo subDirectory in subDirectories)
                {
                    TreeNode subNode = new TreeNode();
                    subNode.Text = subDirectory.Name;
                    subNode.ImageIndex = icoClose;
                    subNode.SelectedImageIndex = icoOpen;
                    parentNode.Nodes.Add(subNode);
                    // Empty placeholder child, so the node shows an expand glyph without reading
                    // the disk yet. treeView1_BeforeExpand removes it on the first expansion.
                    subNode.Nodes.Add("");
                }
            }
            catch (Exception ex)   // catch bad directory
            {
                MessageBox.Show(ex.Message);
            }
            try
            {
                if (!nurDirectoryWahl)
                {
                    List<FileInfo> files = new List<FileInfo>(currentNode.GetFiles());
                    files.Sort((file1, file2) => file1.Name.CompareTo(file2.Name));
                    foreach (FileInfo file in files)
                    {
                        String p = file.Name.ToLower();
                        // The name was lowercased above, so the extension test ignores case; for
                        // example, PHOTO.JPG matches.
                        if (p.EndsWith(".jpg") || p.EndsWith(".jpeg") || p.EndsWith(".bmp") || p.EndsWith(".png") || p.EndsWith(".gif"))
                        {
                            TreeNode subNode = new TreeNode();
                            subNode.Text = file.Name;
                            subNode.ImageIndex = icoFile;
                            subNode.SelectedImageIndex = icoFile;
                            // File nodes get no placeholder child, so they show no expand glyph.
                            parentNode.Nodes.Add(subNode);
                        }
                    }
                }
            }
            catch (Exception ex)   // catch bad file
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs when the form loads. It builds the single root node named by the directory
        /// separator and expands it, which goes through treeView1_BeforeExpand to list the top
        /// level.
        /// </summary>
        private void Tree_Load(object sender, System.EventArgs e)
        {
            // the caller sets nurDirectoryWahl after the constructor, so the title follows it here
            if (this.nurDirectoryWahl)
                this.Text = "choose Directory";
            // Create root node.
            TreeNode rootNode = new TreeNode();
            try
            {
                rootNode.ImageIndex = icoClose;
                rootNode.SelectedImageIndex = icoOpen;
                rootNode.Text = Path.DirectorySeparatorChar.ToString();
                treeView1.Nodes.Add(rootNode);
                rootNode.Nodes.Add("");
                // Selecting the root raises AfterSelect, so pathName starts at the root path
                // before the user picks anything.
                treeView1.SelectedNode = rootNode;
                rootNode.Expand();
            }
            catch (Exception)   // catch bad directory
            {
            }
        }

        private void treeView1_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            if (e.Node.ImageIndex == icoFile) // its a file - don't add child nodes
                return;

            try 
            {
                // Children are cleared and re-read on every expansion. This removes the
                // placeholder and makes the listing follow the current disk contents, but any
                // expanded state deeper below this node is lost.
                e.Node.Nodes.Clear();
                this.displayChildNodes(e.Node);
            }
            catch (Exception ex)   // catch bad directory
            {
                MessageBox.Show(ex.Message);
            }

            // Only a folder that turned out to have entries gets the folder icon pair set here. An
            // empty folder keeps the icons it already had.
            if (e.Node.GetNodeCount(false) > 0)
            {
                e.Node.ImageIndex = icoClose;
                e.Node.SelectedImageIndex = icoOpen;
            }
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // Cancel empties the path before closing, so the listener receives an empty string
            // instead of the last selection.
            this.pathName = "";
            this.fileName = "";
            Close();
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            // OK keeps the last selected path, and Tree_Closing passes it on.
            Close();
        }

        private void Tree_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing fires for OK, for Cancel and for any other way the form is closed, so the
            // listener hears about each of these.
            this.OnNotifyParent();
        }

        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.pathName = this.stripExtraSlash(treeView1.SelectedNode.FullPath);
        }
    }
}
