/*
 * Lets the user pick a group, see its members and permissions beside the users and permissions it
 * lacks, move entries between paired list boxes, and save the result as comma-joined id lists. The
 * constructor calls LoadGroups, and setting the group selection there raises
 * toolStripGroups_SelectedIndexChanged, which calls GetGroup to fill all four lists. The Edit
 * combo shows one of two overlapping panels. Save and Remove act on whichever group is selected in
 * the View combo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CymeFen.SystemIntegrator.Registration;
using CymeFen.SystemIntegrator.Registration.Client;

namespace Registration.View
{
    public partial class ManageGroupView : ViewBase
    {
        /// <summary>
        /// Used by LoadGroups and GetGroup; Save and Remove create their own SIGroupManager
        /// instances.
        /// </summary>
        SIGroupManager GrpManager;

        /// <summary>
        /// Pairs a display name with a numeric id. ToString returns Name, so list boxes and combos
        /// show the name. Equality is not overridden, so Items.Remove only removes the exact
        /// instance held in the list.
        /// </summary>
        private class MyObject
        {
            public string Name;
            public int Value;
            public MyObject(string name, int value)
            {
                Name = name;
                Value = value;
            }
            public override string ToString()
            {
                return Name;
            }
        }

        public ManageGroupView()
        {
            InitializeComponent();
            GrpManager = new SIGroupManager();
            toolStripComboBox2.Text = "Users";
            this.HeaderTitle = "Manage Groups";
            this.FormTitle = "Manage Groups";
            // Runs after InitializeComponent because LoadGroups fills the toolbar combo and,
            // through the selection event, the list boxes.
            LoadGroups();
            
        }

        /// <summary>
        /// On the first pass, setting SelectedIndex to 0 moves it from -1 and raises
        /// SelectedIndexChanged, which loads that group. Later passes leave the index unchanged and
        /// raise nothing. With no groups, nothing is selected and the lists keep their old
        /// contents.
        /// </summary>
        public void LoadGroups()
        {
            toolStripGroups.Items.Clear();
            List<Group> Groups = GrpManager.GetGroups();
            foreach (Group Grp in Groups)
            {
                toolStripGroups.Items.Add(new MyObject(Grp.Name.ToString(), Convert.ToInt32(Grp.Id)));
                toolStripGroups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clears all four lists and then fills the group's users and permissions from the group
        /// whose Id matches. It fills the full user and permission lists and finally removes every
        /// entry that is already in the group, so each left list shows only what can still be
        /// added.
        /// </summary>
        public void GetGroup(int GroupID)
        {
            List<Group> Groups = GrpManager.GetGroupsUsersPermissions();
            GrpUsers.Items.Clear();
            AllUsers.Items.Clear();
            GrpPermissions.Items.Clear();
            AllPermissions.Items.Clear();

            
            foreach (Group Grp in Groups)
            {
                if (Grp.Id == GroupID)
                {
                    foreach (User u in Grp.Users)
                    {
                        GrpUsers.Items.Add(new MyObject(u.Name.ToString(), Convert.ToInt32(u.Id)));
                    }
                    foreach (Permission p in Grp.Permissions)
                    {
                        GrpPermissions.Items.Add(new MyObject(p.Name,p.Id));
                    }
                }
            }

            
            SIServerManager SrvManager = new SIServerManager();
            DataTable UserList = SrvManager.GetUserLists();
            foreach (DataRow r in UserList.Rows)
            {
                // Column 1 supplies the display name and column 0 the id.
                AllUsers.Items.Add(new MyObject(r[1].ToString(), Convert.ToInt32(r[0])));
            }

            
            // For each member, finds the instance in AllUsers with the same id; if several share
            // it, the last one found is kept. With no match, the fresh ("",0) object is not in the
            // list, so Remove does nothing.
            MyObject templastname;
            foreach (MyObject MoveUser in GrpUsers.Items)
            {
                templastname = new MyObject("",0);
                foreach (MyObject PermUser in AllUsers.Items)
                {
                    if (PermUser.Value == MoveUser.Value)
                    { templastname = PermUser; }
                }
                AllUsers.Items.Remove(templastname);
            }

            List<Permission> PermsList = GrpManager.GetPermissionsList();
            foreach (Permission p in PermsList)
            {
                AllPermissions.Items.Add(new MyObject(p.Name, p.Id));
            }

            MyObject tempBrkdownPerms;
            foreach (MyObject MovePerm in GrpPermissions.Items)
            {
                tempBrkdownPerms = new MyObject("",0);
                foreach (MyObject PermPerms in AllPermissions.Items)
                {
                    if (PermPerms.Value == MovePerm.Value)
                    { tempBrkdownPerms = PermPerms; }
                }
                AllPermissions.Items.Remove(tempBrkdownPerms);
            }
        }

        /// <summary>
        /// Opens Group_New without blocking and passes it this view through _grpView.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            Group_New NewForm = new Group_New();
            NewForm._grpView = this;
            NewForm.Show();

        }

        /// <summary>
        /// Both panels sit at almost the same spot, so only one is visible at a time.
        /// </summary>
        private void toolStripComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (toolStripComboBox2.Text == "Users")
            {
                pnlPermissions.Visible = false;
                pnlUsers.Visible = true;
            }
            else if (toolStripComboBox2.Text == "Permissions")
            {
                pnlUsers.Visible = false;
                pnlPermissions.Visible = true;
            }
        }

        /// <summary>
        /// Only SelectedItem, the first selected entry, moves, even though the lists allow several
        /// selections. The same instance is added before it is removed, so it keeps its id.
        /// </summary>
        private void RemoveUser_Click(object sender, EventArgs e)
        {
            if (GrpUsers.SelectedItem != null)
            {
                AllUsers.Items.Add(GrpUsers.SelectedItem);
                GrpUsers.Items.Remove(GrpUsers.SelectedItem);
            }
        }

        private void AddUser_Click(object sender, EventArgs e)
        {
            if (AllUsers.SelectedItem != null)
            {
                GrpUsers.Items.Add(AllUsers.SelectedItem);
                AllUsers.Items.Remove(AllUsers.SelectedItem);
            }
        }

        private void RemovePermission_Click(object sender, EventArgs e)
        {
            if (GrpPermissions.SelectedItem != null)
            {
                AllPermissions.Items.Add(GrpPermissions.SelectedItem);
                GrpPermissions.Items.Remove(GrpPermissions.SelectedItem);
            }
        }

        private void AddPermission_Click(object sender, EventArgs e)
        {
            if (AllPermissions.SelectedItem != null)
            {
                GrpPermissions.Items.Add(AllPermissions.SelectedItem);
                AllPermissions.Items.Remove(AllPermissions.SelectedItem);
            }
        }

        private void toolStripGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also runs when LoadGroups sets the index to 0.
            MyObject thisGroup = (MyObject)toolStripGroups.SelectedItem;
            GetGroup(thisGroup.Value);
        }

        /// <summary>
        /// User ids are joined without a trailing comma: ids 4 and 9 give "4,9". With no members
        /// the list becomes "0".
        /// </summary>
        private void toolStripSave_Click(object sender, EventArgs e)
        {
            MyObject thisGroup = (MyObject)toolStripGroups.SelectedItem;

            string userList = "";

            foreach (MyObject o in GrpUsers.Items)
            {
                if (userList == "")
                { 
                    userList = o.Value.ToString();
                }
                else
                {
                    userList = userList + "," + o.Value;
                }
            }
            if (userList == "")
            {
                userList = "0";
            }

            if (userList != "")
            {
                SIGroupManager UsrManager = new SIGroupManager();
                UsrManager.UpdateGroupUsers(thisGroup.Value, userList);
            }
            
            // Permission ids are joined with a trailing comma, e.g. ids 3 and 5 give "3,5,".
            // Unlike users, no ids means an empty string, which is sent too and clears them.
            string permissionList = "";
            foreach (MyObject p in GrpPermissions.Items)
            { permissionList = permissionList + p.Value + ","; }

            SIGroupManager PermManager = new SIGroupManager();
            PermManager.UpdateGroupPermissions(thisGroup.Value, permissionList);

            
        }

        /// <summary>
        /// The name check ignores case. Because &amp;&amp; short-circuits, DeleteGroup is never
        /// called for "EVERYONE". A false result from DeleteGroup shows the same refusal message.
        /// After a successful delete, the groups reload and the first one is selected.
        /// </summary>
        private void toolStripRemoveGroup_Click(object sender, EventArgs e)
        {
            SIGroupManager Grp = new SIGroupManager();

            MyObject thisGroup = (MyObject)toolStripGroups.SelectedItem;
            if (thisGroup.Name.ToUpper() != "EVERYONE" && Grp.DeleteGroup(thisGroup.Value))
            {
                MessageBox.Show("Group Deleted");
                LoadGroups();
            }
            else
            {
                MessageBox.Show("You cannot delete " + thisGroup.Name + " group");
            }
        }
    }
}
