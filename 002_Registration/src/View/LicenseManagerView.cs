/*
 * Runs a license-assignment screen. A tree on the left groups company licenses into license-server
 * main licenses, unassigned add-ons and machine-locked main licenses, and a panel on the right
 * shows a detail view for the chosen license. BuildLicenseTree refetches licenses from
 * SICompanyManager, rebuilds the three group nodes and records SelectedLicense, and LoadView then
 * swaps the matching view into EditPanel. Dragging an add-on onto a license-server main license
 * asks for confirmation, saves the new ParentId through SILicenseManager and rebuilds the tree.
 * The Edit button's text doubles as its mode, and one shared ReleaseLicense dialog refreshes the
 * detail view when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Registration.Manager;
using CymeFen.SystemIntegrator.Registration.Client;
using CymeFen.SystemIntegrator.Registration.Client.ValidationServices;

namespace Registration.View
{
	public class LicenseManagerView : ViewBase
	{
        #region Fields
        /// <summary>
        /// The control currently hosted in EditPanel; each LoadView overload replaces it.
        /// </summary>
        private ViewBase view;
        private LicenseViewManager viewManager;
        /// <summary>
        /// Set only by LoadView(Type); read by the Edit branch of the edit button and after a drop.
        /// </summary>
        private LicensesAssigned viewLicenses;
        private SIServerManager SiManager;
        private SICompanyManager SiCoManager;
        /// <summary>
        /// Set by LoadView(int, Type); Save and Release act on this view.
        /// </summary>
        private LicenseDetailView liViewDetail;
        /// <summary>
        /// Company licenses from the last fetch, refreshed by BuildLicenseTree and
        /// GetLicenseByLicenseID; DragDrop checks drops against it.
        /// </summary>
        private List<ActiveLicense> lic;
        /// <summary>
        /// Add-ons shown under the AddOn group; null until the first BuildLicenseTree call.
        /// </summary>
        private List<ActiveLicense> ListAddNonAssigned;
        private ReleaseLicense release;
        /// <summary>
        /// Id of the license last chosen for the detail view.
        /// </summary>
        private int SelectedLicense;
        #endregion

		#region Constructor
		public LicenseManagerView()
		{
			InitializeComponent();
            release = new ReleaseLicense();
            // One ReleaseLicense dialog is reused for every release, so its close handler is wired
            // once here.
            release.FormClosed += new FormClosedEventHandler(release_FormClosed);
            SiManager = new SIServerManager();
            SiCoManager = new SICompanyManager();
            viewManager = new LicenseViewManager();
            HeaderTitle = "Assign Licenses";
            FormTitle = "Assign Licenses";
			// Passing false keeps the tree side of the splitter visible.
			ToggleDisplayTreeView(false);
            
			// Must run before LoadView: it fills ListAddNonAssigned, which GetLicenseByLicenseID
			// reads, and sets SelectedLicense, falling back to the first license-server main
			// license unless a license has id 0.
			BuildLicenseTree(0);
            
			LoadView(SelectedLicense,typeof(LicenseDetailView));
		}   
        #endregion

        
        #region Control Events

        /// <summary>
        /// TreeView node double click event handler to load selected license
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayLicenseDetail(object sender, TreeNodeMouseClickEventArgs e)
        {
            int id = 0;
            // Group nodes are named Main, AddOn, Machine and root, so the parse fails for them and
            // only license nodes, whose Name is the id, open a detail view.
            if (int.TryParse(e.Node.Name, out id))
            {
                SelectedLicense = int.Parse(e.Node.Name);
                LoadView(int.Parse(e.Node.Name), typeof(LicenseDetailView));
                toolStripEditButton.Text = "Save";
            }
        }

        /// <summary>
        /// Edit liecense detail and Save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void toolStripEditButton_Click(object sender, EventArgs e)
		{
			// The button text is the mode flag: LoadView(int, Type) sets it to Save and
			// LoadView(Type) sets it to Edit. The single & evaluates both sides even when
			// liViewDetail is null.
			if (liViewDetail != null & toolStripEditButton.Text.Equals("Save"))
			{
				if (liViewDetail.UpdateLicense())
				{
					// Reloads only after a successful update, so the view shows the saved values;
					// on failure the edited view stays as it is.
					LoadView(SelectedLicense, typeof(LicenseDetailView));
				}
			}
			else
			{
				// Edit mode opens the license chosen in the assigned-licenses view and highlights
				// its node, searching only the license-server main group.
				LoadView(viewLicenses.SelectedLicense, typeof(LicenseDetailView));
                ToggleDisplayTreeView(false);
				foreach (TreeNode n in LicenseTree.Nodes[0].Nodes[0].Nodes)
				{
					if (n.Name.Equals(viewLicenses.SelectedLicense.ToString()))
					{
						LicenseTree.SelectedNode = n;
						break;
					}
				}
			}
		}

        /// <summary>
        /// Drag license tree node event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged TreeNode itself is the payload, which the other handlers read back by
            // its type name.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// DargEnter License Tree node Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseTree_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode"))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// DargOver License Tree node Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseTree_DragOver(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode"))
            {
                TreeView tv = (TreeView)sender;
                // e.X and e.Y are screen coordinates, so they are converted to client coordinates
                // before hit-testing.
                Point point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode tn = tv.GetNodeAt(point);
                if (!tv.Equals(tn))
                {
                    // Selecting the node under the cursor is how DragDrop learns the drop target,
                    // because it reads tv.SelectedNode.
                    tv.SelectedNode = tn;
                    TreeNode dragNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                    // Walks up from the target: if the dragged node is the target or one of its
                    // ancestors, the drop is refused, so a node cannot move into its own subtree.
                    // With no node under the cursor the loop is skipped and Move is allowed.
                    while (tn != null)
                    {
                        if (tn.Equals(dragNode))
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                        else
                            tn = tn.Parent;
                    }
                }

                e.Effect = DragDropEffects.Move;
            }
            else
                return;
        }

        /// <summary>
        /// Drop License on TreeView license node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseTree_DragDrop(object sender, DragEventArgs e)
        {
            bool hasAddon = false;
            bool hasMCL = false; 
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode"))
            {
                TreeView tv = (TreeView)sender;
                TreeNode dragNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                TreeNode parentNode = tv.SelectedNode;
                if (parentNode == null)
                    return;
                // hasAddon means the dragged node is an add-on child of some main license, or an
                // unassigned add-on (checked below). hasMCL means the target is a license-server
                // main license, or the AddOn group while at least one license-server main license
                // exists. The break leaves only the inner loop, so every main license is still
                // tested for hasMCL.
                foreach (ActiveLicense _mLic in lic)
                {
                    foreach (ActiveLicense cLic in _mLic.Children)
                    {
                        if ((cLic.Id.ToString() == dragNode.Name & cLic.LicenseType == LicenseType.Add_On_License))
                        {
                            hasAddon = true;
                            break;
                        }
                    }
                    if ((_mLic.Id.ToString() == parentNode.Name | parentNode.Name == "AddOn") & _mLic.LicenseType == LicenseType.Main_License & _mLic.InstallType == InstallType.License_Server)
                    {
                        hasMCL = true;
                    }
                }

                if (ListAddNonAssigned != null)
                {
                    foreach (ActiveLicense _mLic in ListAddNonAssigned)
                    {
                        if (_mLic.Id.ToString() == dragNode.Name & _mLic.LicenseType == LicenseType.Add_On_License)
                        {
                            hasAddon = true;
                            break;
                        }
                    }

                }

                // Both flags must hold, so only add-ons move, and only onto a license-server main
                // license or the AddOn group.
                if (hasAddon == false || hasMCL == false)
                    return;
                if (dragNode.Equals(parentNode))
                    return;
                // Refuses a target that already has a child with the same text, except the AddOn
                // group.
                foreach (TreeNode checkNode in parentNode.Nodes)
                {
                    if (checkNode.Text.Equals(dragNode.Text) && parentNode.Name != "AddOn")
                    {
                        return;
                    }
                }
                var res = MessageBox.Show("Are you sure you want to attach the license to " + parentNode.Text + " ?",
                                          "Main License", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                String tt = res.ToString();
                // The dialog result is compared by its enum name.
                if (tt == "Yes")
                {
                    dragNode.Remove();
                    parentNode.Nodes.Add(dragNode);
                    int parentID;
                    // Dropping on the AddOn group makes the add-on's ParentId its own id;
                    // otherwise the target license becomes the parent. Example: add-on 17 dropped
                    // on main license 5 gives parentID 5.
                    if (parentNode.Name == "AddOn")
                    {
                        parentID = Convert.ToInt32(dragNode.Name);
                    }
                    else
                    {
                        parentID = Convert.ToInt32(parentNode.Name);
                    }
                    SILicenseManager sLServerManager = new SILicenseManager();
                    // GetLicenseByLicenseID refetches lic, so the license is read from current
                    // data before the new parent is saved.
                    var license = GetLicenseByLicenseID(Convert.ToInt32(dragNode.Name));
                    license.ParentId = parentID;
                    sLServerManager.Update(license);

                    if (viewLicenses != null)
                        viewLicenses.SelectedLicense = parentID;
                    // Rebuilding the tree discards the node just moved, so its new node is the one
                    // made visible and selected below.
                    BuildLicenseTree(parentID);
                    // Find searches the whole rebuilt tree and takes the first node named with the
                    // dragged id; for add-on 17 moved under 5 that is the child node 17.
                    dragNode = tv.Nodes.Find(dragNode.Name, true)[0];

                    LoadView(parentID, typeof(LicenseDetailView));
                }
                else
                    return;

                // Reached only after a confirmed drop; selecting the moved node here overrides the
                // parent selection that BuildLicenseTree made.
                dragNode.EnsureVisible();
                tv.SelectedNode = dragNode;
            }
            else
                return;
        }

        //release button event handler
        private void toolStripButtonRelease_Click(object sender, EventArgs e)
        {
            // Release acts on the license in the detail view; ShowDialog blocks until the dialog
            // closes, which then raises release_FormClosed.
            release.Id = liViewDetail.Id;
            release.ShowDialog();
        }

        //release release license close event handler
        private void release_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reloads the detail view so it shows the license after the release.
            liViewDetail.RefreshControl();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initialize and populate license tree 
        /// </summary>
        private void BuildLicenseTree(int _licId)
        {
            ActiveLicense _active = null;
            // clear all nodes first
            LicenseTree.Nodes[0].Nodes[0].Nodes.Clear();
            // Index 0 is Main, 1 is AddOn and 2 is Machine, the order InitializeComponent adds
            // them under root.
            LicenseTree.Nodes[0].Nodes[1].Nodes.Clear();
            LicenseTree.Nodes[0].Nodes[2].Nodes.Clear();
            if (ListAddNonAssigned != null)
            {
                ListAddNonAssigned.Clear();
            }

            // repopulate nodes
            lic = SiCoManager.GetCompanyLicenses();

            TreeNode cNode;
            TreeNode Node;
            TreeNode NewAddonNode;

            foreach (ActiveLicense _license in lic)
            {
                // Each node's Name is the license id, which every lookup by name depends on; only
                // top-level nodes carry their license in Tag.
                Node = new TreeNode(_license.Id.ToString());
                Node.Name = _license.Id.ToString();
                Node.Text = _license.Name + " ( " + _license.Id.ToString() + " )";
                Node.Tag = _license;
                foreach (ActiveLicense moduleLicense in _license.Children)
                {
                    cNode = new TreeNode(moduleLicense.Id.ToString());
                    cNode.Name = moduleLicense.Id.ToString();
                    cNode.Text = moduleLicense.Name + " ( " + moduleLicense.Id.ToString() + " )";
                    Node.Nodes.Add(cNode);
                }

                // Only main licenses that are their own parent (Id equals ParentId) get a node,
                // placed by install type; other licenses get none but can still become _active.
                if (_license.LicenseType.Equals(LicenseType.Main_License) & _license.Id.Equals(_license.ParentId) & _license.InstallType.Equals(InstallType.License_Server))
                {
                    LicenseTree.Nodes[0].Nodes[0].Nodes.Add(Node);
                }
                else if (_license.LicenseType.Equals(LicenseType.Main_License) & _license.Id.Equals(_license.ParentId) & _license.InstallType.Equals(InstallType.Machine_Locked))
                {
                    LicenseTree.Nodes[0].Nodes[2].Nodes.Add(Node);
                }
                // The matched licence is selected below; without a match, the first licence-server
                // licence is.
                if (_license.Id.Equals(_licId))
                {
                    _active = _license;
                }
            }

            ListAddNonAssigned = SiCoManager.GetCompanyNonAssignedAddOn();
            
            foreach (ActiveLicense _license in ListAddNonAssigned)
            {
                 NewAddonNode = new TreeNode(_license.Id.ToString());
                 NewAddonNode.Name = _license.Id.ToString();
                 // Unassigned add-on nodes show the name only, without the id suffix.
                 NewAddonNode.Text = _license.Name;
                LicenseTree.Nodes[0].Nodes[1].Nodes.Add(NewAddonNode);
            }

            LicenseTree.AllowDrop = true;
            // HideSelection false keeps the selected node highlighted while the tree lacks focus.
            LicenseTree.HideSelection = false;
            LicenseTree.ExpandAll();

            // The fallback reads the Tag set above; if nothing matched and the Main group is
            // empty, SelectedLicense keeps its previous value.
            if (_active == null && LicenseTree.Nodes[0].Nodes[0].Nodes.Count > 0)
                _active = (ActiveLicense)LicenseTree.Nodes[0].Nodes[0].Nodes[0].Tag;
            if (_active != null)
            {
                SelectedLicense = _active.Id;
                SelectActiveLicenseNode(_active);
            }
        }

        /// <summary>
        /// Select Licensee's node - BuildLicenseTree Method (Internal Invocation)
        /// </summary>
        /// <param name="l"></param>
        private void SelectActiveLicenseNode(ActiveLicense l)
        {
            if (l != null)
            {
                // License-server licenses enable Edit and Release and machine-locked ones disable
                // both; any other install type leaves buttons and selection unchanged. The loops
                // have no break, so the last node with a matching name wins.
                if (l.InstallType == InstallType.License_Server)
                {
                    foreach (TreeNode n in LicenseTree.Nodes[0].Nodes[0].Nodes)
                    {
                        if (n.Name.Equals(l.Id.ToString()))
                        {
                            LicenseTree.SelectedNode = n;
                        }
                    }

                    toolStripEditButton.Enabled = true;
                    toolStripButtonRelease.Enabled = true;
                }

                if (l.InstallType == InstallType.Machine_Locked)
                {
                    foreach (TreeNode n in LicenseTree.Nodes[0].Nodes[2].Nodes)
                    {
                        if (n.Name.Equals(l.Id.ToString()))
                        {
                            LicenseTree.SelectedNode = n;
                        }
                    }

                    toolStripEditButton.Enabled = false;
                    toolStripButtonRelease.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Load Assigned Licenses View
        /// </summary>
        /// <param name="t"></param>
        private void LoadView(Type t)
        {
            EditPanel.Controls.Clear();
            view = viewManager.GetView(t);
            EditPanel.Controls.Add(view);
            view.Visible = true;
            view.Dock = DockStyle.Fill;
            // The cast goes through object and throws InvalidCastException if GetView returns
            // anything but a LicensesAssigned.
            viewLicenses = (LicensesAssigned)(object)view;
            SelectedLicense = viewLicenses.SelectedLicense;
            // Rebuilding here keeps SelectedLicense when it names a main licence, else resets it
            // to the first main licence when that group is not empty.
            BuildLicenseTree(SelectedLicense);
            // The Edit text sends the next button click to the else branch of
            // toolStripEditButton_Click.
            toolStripEditButton.Text = "Edit";
        }

        /// <summary>
        /// Refresh Control - LicenseManagerView Invocation
        /// </summary>
        public override void RefreshControl()
        {
            // Shows the tree, rebuilds with id 0 so the default selection applies, then loads that
            // license's detail.
            ToggleDisplayTreeView(false);
            BuildLicenseTree(0);
            LoadView(SelectedLicense, typeof(LicenseDetailView));
        }

        ///<sumary>
        /// Display or Hide License Tree view
        ///</sumary>
        private void ToggleDisplayTreeView(bool hide)
        {
            // True collapses the tree side of the splitter; false shows it.
            SplitDisplayPanel.Panel1Collapsed = hide;
        }

        /// <summary>
        /// Get License by License ID
        /// </summary>
        /// <param name="LicID"></param>
        /// <returns></returns>
        private ActiveLicense GetLicenseByLicenseID(int LicID)
        {
            // Refetching replaces the lic field, so later drag checks use this fresh list. The
            // search covers top-level licenses, then their direct children, then unassigned
            // add-ons, and returns null when no id matches.
            lic = SiCoManager.GetCompanyLicenses();
            foreach (ActiveLicense _license in lic)
            {
                if (_license.Id == LicID)
                    return _license;
                foreach (ActiveLicense _Childlicense in _license.Children)
                {
                    if (_Childlicense.Id == LicID)
                        return _Childlicense;
                }
            }
            foreach (ActiveLicense _license in ListAddNonAssigned)
            {
                if (_license.Id == LicID)
                    return _license;
            }
            return null;
        }

        /// <summary>
        /// Load License Detail View Overload - LicenseManagerView Internal Invocation
        /// </summary>
        /// <param name="LicID"></param>
        /// <param name="t"></param>
        private void LoadView(int LicID, Type t)
        {
            ActiveLicense _ActiveLicense = GetLicenseByLicenseID(LicID);

            EditPanel.Controls.Clear();
            view = viewManager.GetView(_ActiveLicense, t);
            EditPanel.Controls.Add(view);
            view.Visible = true;
            view.Dock = DockStyle.Fill;
            // A direct cast, so the returned view must be a LicenseDetailView; the button then
            // reads Save, so the next click calls UpdateLicense.
            liViewDetail = (LicenseDetailView)view;
            toolStripEditButton.Text = "Save";
        }
        
		#endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private SplitContainer SplitDisplayPanel;
        private TreeView LicenseTree;
        private Panel EditPanel;
        private ToolStrip LicenseToolStrip;
        private ToolStripButton toolStripEditButton;
        private ToolStripButton toolStripButtonRelease;

        /// <summary>
        /// Disposes the designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed group nodes, whose order under root gives the indices used elsewhere
        /// and whose Names are not numeric. It also wires the tree's drag and double-click handlers
        /// and both button handlers.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode treeNode1 = new TreeNode("Main License");
            TreeNode treeNode2 = new TreeNode("Add On Licenses");
            TreeNode treeNode3 = new TreeNode("Stand Alone");
            TreeNode treeNode4 = new TreeNode("License Summary", new TreeNode[] { treeNode1, treeNode2, treeNode3 });
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManagerView));
            this.SplitDisplayPanel = new SplitContainer();
            this.LicenseTree = new TreeView();
            this.EditPanel = new Panel();
            this.LicenseToolStrip = new ToolStrip();
            this.toolStripEditButton = new ToolStripButton();
            this.toolStripButtonRelease = new ToolStripButton();
            this.SplitDisplayPanel.Panel1.SuspendLayout();
            this.SplitDisplayPanel.Panel2.SuspendLayout();
            this.SplitDisplayPanel.SuspendLayout();
            this.LicenseToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitDisplayPanel
            // 
            this.SplitDisplayPanel.BackColor = Color.Gray;
            this.SplitDisplayPanel.Dock = DockStyle.Fill;
            this.SplitDisplayPanel.Location = new Point(0, 0);
            this.SplitDisplayPanel.Margin = new Padding(0);
            this.SplitDisplayPanel.Name = "SplitDisplayPanel";
            // 
            // SplitDisplayPanel.Panel1
            // 
            this.SplitDisplayPanel.Panel1.Controls.Add(this.LicenseTree);
            // 
            // SplitDisplayPanel.Panel2
            // 
            this.SplitDisplayPanel.Panel2.Controls.Add(this.EditPanel);
            this.SplitDisplayPanel.Panel2.Controls.Add(this.LicenseToolStrip);
            this.SplitDisplayPanel.Size = new Size(582, 283);
            this.SplitDisplayPanel.SplitterDistance = 145;
            this.SplitDisplayPanel.TabIndex = 0;
            // 
            // LicenseTree
            // 
            this.LicenseTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LicenseTree.Dock = DockStyle.Fill;
            this.LicenseTree.Location = new Point(0, 0);
            this.LicenseTree.Name = "LicenseTree";
            treeNode1.Name = "Main";
            treeNode1.Text = "Main License";
            treeNode2.Name = "AddOn";
            treeNode2.Text = "Add On Licenses";
            treeNode3.Name = "Machine";
            treeNode3.Text = "Stand Alone";
            treeNode4.Name = "root";
            treeNode4.Text = "License Summary";
            this.LicenseTree.Nodes.AddRange(new TreeNode[] { treeNode4 });
            this.LicenseTree.Size = new Size(145, 283);
            this.LicenseTree.TabIndex = 0;
            this.LicenseTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.DisplayLicenseDetail);
            this.LicenseTree.DragDrop += new DragEventHandler(this.LicenseTree_DragDrop);
            this.LicenseTree.DragOver += new DragEventHandler(this.LicenseTree_DragOver);
            this.LicenseTree.DragEnter += new DragEventHandler(this.LicenseTree_DragEnter);
            this.LicenseTree.ItemDrag += new ItemDragEventHandler(this.LicenseTree_ItemDrag);
            // 
            // EditPanel
            // 
            this.EditPanel.BackColor = Color.White;
            this.EditPanel.Dock = DockStyle.Fill;
            this.EditPanel.Location = new Point(0, 25);
            this.EditPanel.Name = "EditPanel";
            this.EditPanel.Size = new Size(433, 258);
            this.EditPanel.TabIndex = 1;
            // 
            // LicenseToolStrip
            // 
            this.LicenseToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.LicenseToolStrip.Items.AddRange(new ToolStripItem[] { this.toolStripEditButton, this.toolStripButtonRelease });
            this.LicenseToolStrip.Location = new Point(0, 0);
            this.LicenseToolStrip.Name = "LicenseToolStrip";
            this.LicenseToolStrip.Size = new Size(433, 25);
            this.LicenseToolStrip.TabIndex = 0;
            this.LicenseToolStrip.Text = "toolStrip1";
            // 
            // toolStripEditButton
            // 
            this.toolStripEditButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripEditButton.Image = (Image)resources.GetObject("toolStripEditButton.Image");
            this.toolStripEditButton.ImageTransparentColor = Color.Magenta;
            this.toolStripEditButton.Name = "toolStripEditButton";
            this.toolStripEditButton.Size = new Size(29, 22);
            this.toolStripEditButton.Text = "Edit";
            this.toolStripEditButton.ToolTipText = "Edit License";
            this.toolStripEditButton.Click += new EventHandler(this.toolStripEditButton_Click);
            // 
            // toolStripButtonRelease
            // 
            this.toolStripButtonRelease.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRelease.Image = (Image)resources.GetObject("toolStripButtonRelease.Image");
            this.toolStripButtonRelease.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRelease.Name = "toolStripButtonRelease";
            this.toolStripButtonRelease.Size = new Size(49, 22);
            this.toolStripButtonRelease.Text = "Release";
            this.toolStripButtonRelease.ToolTipText = "Release License";
            this.toolStripButtonRelease.Click += new EventHandler(this.toolStripButtonRelease_Click);
            // 
            // LicenseManagerView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.SplitDisplayPanel);
            this.Name = "LicenseManagerView";
            this.Size = new Size(582, 283);
            this.SplitDisplayPanel.Panel1.ResumeLayout(false);
            this.SplitDisplayPanel.Panel2.ResumeLayout(false);
            this.SplitDisplayPanel.Panel2.PerformLayout();
            this.SplitDisplayPanel.ResumeLayout(false);
            this.LicenseToolStrip.ResumeLayout(false);
            this.LicenseToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
	}
	
}
