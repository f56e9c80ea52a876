using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CymeFen.Tests.Shared;
using Registration;
using Registration.Util;
using Registration.View;
using Xunit;

namespace Registration.Tests
{
	/// <summary>The admin console's jobs on a users database made from CymeFenUsers50.sql (App.config points the console at it). Windows: run under xvfb-run.</summary>
	public class ConsoleTests
	{
		private readonly string _cs;

		public ConsoleTests()
		{
			_cs = TestDatabase.Create("RegistrationTests_Users50", "CymeFenUsers50.sql");
			using (SqlConnection cnn = new SqlConnection(_cs))
			{
				cnn.Open();
				// The admin user as the wizard's createAdminUser stores it.
				foreach (string sql in new[] { "Insert into ADMIN_USERS(AU_NAME,AU_PASSWORD,AU_CYMEFEN) values(@name,Convert(varbinary(50),@pwd),0)",
					"Insert into USERS(U_GROUP,U_NAME,U_PWD,U_LOGGED_IN,UR_ID,U_FIRST_NAME) values(1,@name,Convert(varbinary(50),@pwd),0,1,@name)" })
					using (SqlCommand cmd = new SqlCommand(sql, cnn))
					{
						cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = "admin";
						cmd.Parameters.Add("@pwd", SqlDbType.VarChar).Value = "s3cret";
						cmd.ExecuteNonQuery();
					}
				foreach (string sql in new[] { "INSERT INTO USERS(U_GROUP,U_NAME) VALUES (2,'alice')", "INSERT INTO USERS(U_GROUP,U_NAME) VALUES (2,'bob')",
					"INSERT INTO tblCymeFenPermissions(PermissionName) VALUES ('Check Out')", "INSERT INTO tblCymeFenPermissions(PermissionName) VALUES ('Check In')",
					"INSERT INTO tblCymeFenPermissions(PermissionName) VALUES ('Delete Project')",
					"INSERT INTO LICENSE VALUES (100,'Server',100,0,0,'alice')", "INSERT INTO LICENSE VALUES (101,'Server B',101,0,0,NULL)",
					"INSERT INTO LICENSE VALUES (200,'Reports',100,1,0,NULL)", "INSERT INTO LICENSE VALUES (201,'Proposals',201,1,0,NULL)",
					"INSERT INTO LICENSE VALUES (202,'Reports',202,1,0,NULL)", "INSERT INTO LICENSE VALUES (300,'Desktop',300,0,1,NULL)" })
					TestDatabase.Execute(cnn, sql);
			}
		}

		private string Scalar(string sql)
		{
			using (SqlConnection cnn = new SqlConnection(_cs))
			using (SqlCommand cmd = new SqlCommand(sql, cnn))
			{
				cnn.Open();
				return Convert.ToString(cmd.ExecuteScalar());
			}
		}

		private static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Runs the action, answering each dialog it opens: MessageBoxes with the given result, other forms by answer; returns how many were answered.</summary>
		private static int Answering(Action action, DialogResult result, Action<Form> answer = null)
		{
			HashSet<Form> seen = new HashSet<Form>();
			Timer t = new Timer { Interval = 100 };
			t.Tick += delegate
			{
				foreach (Form f in FormsOf(Application.OpenForms))
					if (f.Modal && seen.Add(f))
					{
						if (f.GetType().Name == "MessageBoxForm" || answer == null) f.DialogResult = result;
						else answer(f);
					}
			};
			t.Start();
			try { action(); }
			finally { t.Dispose(); }
			return seen.Count;
		}

		private static List<Form> FormsOf(FormCollection forms)
		{
			List<Form> list = new List<Form>();
			foreach (Form f in forms) list.Add(f);
			return list;
		}

		private static TreeNode Node(TreeView tree, string name)
		{
			return tree.Nodes.Find(name, true)[0];
		}

		[Fact]
		public void Login_OpensConsoleForAdminOnly()
		{
			Presenter.Presenter p = new Presenter.Presenter();
			using (CoProfile console = p.ShowCompanyProfileForUser("admin", "s3cret"))
			{
				Assert.NotNull(console);
				Assert.Equal("admin", GlobalCls.user.Name);
				Assert.Equal("Assign Licenses", console.Text);
				Assert.Equal("Manage Groups", console.ShowView(1).FormTitle);
				Assert.Equal("Manage Groups", console.Text);
			}
			Assert.Null(p.ShowCompanyProfileForUser("admin", "S3CRET"));
			Assert.Null(p.ShowCompanyProfileForUser("alice", "s3cret"));
			Assert.Null(p.ShowCompanyProfileForUser("admin", ""));
		}

		/// <summary>Runs the console's start with the arguments, closing each window it opens; returns what they were (a login with its user and password).</summary>
		private static List<string> Start(params string[] args)
		{
			List<string> shown = new List<string>();
			Timer t = new Timer { Interval = 100 };
			t.Tick += delegate
			{
				foreach (Form f in FormsOf(Application.OpenForms))
				{
					shown.Add(f is LoginView ? "LoginView " + Get<TextBox>(f, "txtUser").Text + " " + Get<TextBox>(f, "txtPassword").Text : f.GetType().Name);
					f.Close();
				}
			};
			t.Start();
			try { typeof(LoginView).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
			finally { t.Dispose(); }
			return shown;
		}

		[Fact]
		public void Start_ReadsSwitchesInEitherOrderAndRemembersCredentialsEncrypted()
		{
			SettingsBase settings = (SettingsBase)typeof(RegistrationUtility).Assembly.GetType("Registration.Properties.Settings").GetProperty("Default").GetValue(null);
			Assert.Equal(new[] { "CoProfile" }, Start("/password:s3cret", "/username:admin"));
			Assert.Equal(new[] { "RegistrationForm", "LoginView admin s3cret" }, Start("/register", "/username:admin", "/password:s3cret"));
			Assert.DoesNotContain("s3cret", (string)settings["adminPassword"]);
			// Without credentials the remembered ones stay.
			Assert.Equal(new[] { "RegistrationForm", "LoginView admin s3cret" }, Start("/register"));
		}

		[Fact]
		public void Registration_OnlyAnHttpServersAnswerCounts()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			SettingsBase settings = (SettingsBase)typeof(RegistrationUtility).Assembly.GetType("Registration.Properties.Settings").GetProperty("Default").GetValue(null);
			settings["RegistrationServer"] = new Uri(folder).AbsoluteUri + "/";
			Assert.False(RegistrationUtility.Registered().IsRegistered);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void LicenseTree_PlacesMainAddOnAndStandAloneLicenses()
		{
			using (LicenseManagerView v = new LicenseManagerView())
			{
				TreeView tree = Get<TreeView>(v, "LicenseTree");
				TreeNode root = tree.Nodes[0];
				Assert.Equal(new[] { "100", "101" }, new[] { root.Nodes[0].Nodes[0].Name, root.Nodes[0].Nodes[1].Name });
				Assert.Equal("200", root.Nodes[0].Nodes[0].Nodes[0].Name);
				// Unassigned add-ons are those that are their own parent; 200 is held by 100.
				Assert.Equal(new[] { "201", "202" }, new[] { root.Nodes[1].Nodes[0].Name, root.Nodes[1].Nodes[1].Name });
				Assert.Equal(2, root.Nodes[1].Nodes.Count);
				Assert.Equal("300", root.Nodes[2].Nodes[0].Name);
				Assert.Equal(100, Get<LicenseDetailView>(v, "liViewDetail").Id);
			}
		}

		[Fact]
		public void LicenseDetail_SavesHolderAndReleaseFreesIt()
		{
			using (LicenseManagerView v = new LicenseManagerView())
			{
				Get<TextBox>(Get<LicenseDetailView>(v, "liViewDetail"), "txtAssignedTo").Text = "bob";
				Get<ToolStripButton>(v, "toolStripEditButton").PerformClick();
				Assert.Equal("bob", Scalar("SELECT LIC_ASSIGNED_TO FROM LICENSE WHERE LIC_ID = 100"));
				Answering(() => Get<ToolStripButton>(v, "toolStripButtonRelease").PerformClick(), DialogResult.None,
					f => ((Button)f.Controls["release"]).PerformClick());
				Assert.Equal("", Scalar("SELECT LIC_ASSIGNED_TO FROM LICENSE WHERE LIC_ID = 100"));
				Assert.Equal("", Get<TextBox>(Get<LicenseDetailView>(v, "liViewDetail"), "txtAssignedTo").Text);
			}
		}

		private static int Drop(LicenseManagerView v, string dragged, string target)
		{
			TreeView tree = Get<TreeView>(v, "LicenseTree");
			tree.SelectedNode = Node(tree, target);
			DragEventArgs e = new DragEventArgs(new DataObject(Node(tree, dragged)), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
			return Answering(() => Call(v, "LicenseTree_DragDrop", tree, e), DialogResult.Yes);
		}

		[Fact]
		public void Drop_AttachesAddOnToMainLicenseAndBackToAddOnGroup()
		{
			using (LicenseManagerView v = new LicenseManagerView())
			{
				Assert.Equal(1, Drop(v, "201", "101"));
				Assert.Equal("101", Scalar("SELECT LIC_PARENT_ID FROM LICENSE WHERE LIC_ID = 201"));
				TreeView tree = Get<TreeView>(v, "LicenseTree");
				Assert.Equal("201", tree.Nodes.Find("101", true)[0].Nodes[0].Name);
				// The moved node of the rebuilt tree is selected, and the target stays the selected licence.
				Assert.Same(tree.Nodes.Find("201", true)[0], tree.SelectedNode);
				Assert.Equal(101, Get<int>(v, "SelectedLicense"));
				Assert.Equal(1, Drop(v, "201", "AddOn"));
				Assert.Equal("201", Scalar("SELECT LIC_PARENT_ID FROM LICENSE WHERE LIC_ID = 201"));
			}
		}

		[Fact]
		public void Drop_IsIgnoredUnlessAddOnOntoLicenseServerMainWithoutSameNamedChild()
		{
			using (LicenseManagerView v = new LicenseManagerView())
			{
				Assert.Equal(0, Drop(v, "101", "100"));   // a main licence is no add-on
				Assert.Equal(0, Drop(v, "201", "300"));   // machine-locked target
				Assert.Equal(0, Drop(v, "200", "100"));   // already attached there
				Assert.Equal(0, Drop(v, "201", "Main"));  // a group node other than AddOn
				Assert.Equal("101|201|202", Scalar("SELECT LIC_PARENT_ID FROM LICENSE WHERE LIC_ID = 101") + "|"
					+ Scalar("SELECT LIC_PARENT_ID FROM LICENSE WHERE LIC_ID = 201") + "|" + Scalar("SELECT LIC_PARENT_ID FROM LICENSE WHERE LIC_ID = 202"));
			}
		}

		private static List<string> Items(ListBox list)
		{
			List<string> names = new List<string>();
			foreach (object o in list.Items) names.Add(o.ToString());
			return names;
		}

		[Fact]
		public void Groups_MoveUsersAndPermissionsSaveAndReload()
		{
			using (ManageGroupView v = new ManageGroupView())
			{
				ListBox all = Get<ListBox>(v, "AllUsers"), members = Get<ListBox>(v, "GrpUsers");
				Assert.Equal(new[] { "admin" }, Items(members));
				all.SelectedItem = all.Items[Items(all).IndexOf("bob")];
				Get<Button>(v, "AddUser").PerformClick();
				Get<ToolStripComboBox>(v, "toolStripComboBox2").Text = "Permissions";
				ListBox perms = Get<ListBox>(v, "AllPermissions");
				perms.SelectedItem = perms.Items[Items(perms).IndexOf("Delete Project")];
				Get<Button>(v, "AddPermission").PerformClick();
				perms.SelectedItem = perms.Items[Items(perms).IndexOf("Check Out")];
				Get<Button>(v, "AddPermission").PerformClick();
				Get<ToolStripButton>(v, "toolStripSave").PerformClick();
			}
			Assert.Equal("1", Scalar("SELECT U_GROUP FROM USERS WHERE U_NAME = 'bob'"));
			Assert.Equal("2", Scalar("SELECT COUNT(*) FROM tblCymeFenGroupPermissions WHERE GroupID = 1"));
			using (ManageGroupView v = new ManageGroupView())
			{
				Assert.Equal(new[] { "admin", "bob" }, Items(Get<ListBox>(v, "GrpUsers")));
				Assert.Equal(new[] { "alice" }, Items(Get<ListBox>(v, "AllUsers")));
				Assert.Equal(new[] { "Check Out", "Delete Project" }, Items(Get<ListBox>(v, "GrpPermissions")));
				Assert.Equal(new[] { "Check In" }, Items(Get<ListBox>(v, "AllPermissions")));
			}
		}

		[Fact]
		public void Groups_EmptyListsMoveAllToEveryoneAndClearPermissions()
		{
			Scalar("INSERT INTO tblCymeFenGroupPermissions(GroupID,PermissionID) VALUES (1,1)");
			using (ManageGroupView v = new ManageGroupView())
			{
				ListBox members = Get<ListBox>(v, "GrpUsers");
				members.SelectedItem = members.Items[0];
				Get<Button>(v, "RemoveUser").PerformClick();
				Get<ToolStripComboBox>(v, "toolStripComboBox2").Text = "Permissions";
				ListBox perms = Get<ListBox>(v, "GrpPermissions");
				perms.SelectedItem = perms.Items[0];
				Get<Button>(v, "RemovePermission").PerformClick();
				Get<ToolStripButton>(v, "toolStripSave").PerformClick();
			}
			Assert.Equal("0", Scalar("SELECT COUNT(*) FROM USERS WHERE U_GROUP = 1"));
			Assert.Equal("2", Scalar("SELECT U_GROUP FROM USERS WHERE U_NAME = 'admin'"));
			Assert.Equal("0", Scalar("SELECT COUNT(*) FROM tblCymeFenGroupPermissions WHERE GroupID = 1"));
		}

		[Fact]
		public void Groups_NewGroupIsCreatedAndDeletedButEveryoneStays()
		{
			using (ManageGroupView v = new ManageGroupView())
			{
				ToolStripComboBox groups = Get<ToolStripComboBox>(v, "toolStripGroups");
				Group_New form = new Group_New { _grpView = v };
				form.Show();
				Get<TextBox>(form, "txtName").Text = "Estimators";
				((Button)form.Controls["create"]).PerformClick();
				Assert.Equal("Estimators", groups.Items[2].ToString());
				groups.SelectedIndex = 1;
				Assert.Equal(1, Answering(() => Get<ToolStripButton>(v, "toolStripRemoveGroup").PerformClick(), DialogResult.OK));
				Assert.Equal("1", Scalar("SELECT COUNT(*) FROM tblCymeFenGroups WHERE Groupname = 'Everyone'"));
				Scalar("UPDATE USERS SET U_GROUP = 3 WHERE U_NAME = 'alice'");
				groups.SelectedIndex = 2;
				Assert.Equal(1, Answering(() => Get<ToolStripButton>(v, "toolStripRemoveGroup").PerformClick(), DialogResult.OK));
				Assert.Equal("0", Scalar("SELECT COUNT(*) FROM tblCymeFenGroups WHERE Groupname = 'Estimators'"));
				Assert.Equal(2, groups.Items.Count);
				Assert.Equal("2", Scalar("SELECT U_GROUP FROM USERS WHERE U_NAME = 'alice'"));
			}
		}
	}
}
