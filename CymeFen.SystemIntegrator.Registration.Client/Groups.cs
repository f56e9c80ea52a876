/*
 * Reads and changes user groups and their permissions through SIDatabase. Every change of
 * membership or permissions runs in one transaction from Transact, so a failing statement leaves
 * the tables as they were. Membership is each user's single group column, so taking users out of a
 * group means moving them to Everyone rather than deleting rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CymeFen.SystemIntegrator.Registration.Client;

namespace CymeFen.SystemIntegrator.Registration
{
	public class Permission
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}

	public class Group
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public List<User> Users = new List<User>();
		public List<Permission> Permissions = new List<Permission>();
	}

	/// <summary>
	/// Groups of tblCymeFenGroups. A user belongs to the one group in USERS.U_GROUP; a user taken
	/// out of a group, or whose group is deleted, falls back to Everyone.
	/// </summary>
	public class SIGroupManager
	{
		/// <summary>
		/// If no group is named Everyone, the subquery yields NULL and the users are left without a
		/// group.
		/// </summary>
		private const string ToEveryone = "UPDATE USERS SET U_GROUP = (SELECT GroupID FROM tblCymeFenGroups WHERE Groupname = 'Everyone') WHERE U_GROUP = @p0";

		public List<Group> GetGroups()
		{
			List<Group> groups = new List<Group>();
			foreach (DataRow r in SIDatabase.Query("SELECT GroupID, Groupname FROM tblCymeFenGroups ORDER BY GroupID").Rows)
				groups.Add(new Group { Id = Convert.ToInt32(r[0]), Name = r[1].ToString() });
			return groups;
		}

		/// <summary>Every group with its members and its permissions.</summary>
		public List<Group> GetGroupsUsersPermissions()
		{
			// Costs one query for the list plus two per group.
			List<Group> groups = GetGroups();
			foreach (Group g in groups)
			{
				foreach (DataRow r in SIDatabase.Query("SELECT U_ID, U_NAME FROM USERS WHERE U_GROUP = @p0 ORDER BY U_NAME", g.Id).Rows)
					g.Users.Add(new User { Id = Convert.ToInt32(r[0]), Name = r[1].ToString() });
				g.Permissions = ReadPermissions("SELECT p.PermissionID, p.PermissionName FROM tblCymeFenPermissions p INNER JOIN tblCymeFenGroupPermissions gp ON gp.PermissionID = p.PermissionID WHERE gp.GroupID = @p0 ORDER BY p.PermissionName", g.Id);
			}
			return groups;
		}

		public List<Permission> GetPermissionsList()
		{
			return ReadPermissions("SELECT PermissionID, PermissionName FROM tblCymeFenPermissions ORDER BY PermissionName");
		}

		/// <summary>Makes the users of the comma-separated id list ("4,7"; "0" for none) the group's members.</summary>
		public void UpdateGroupUsers(int groupId, string userList)
		{
			// For "4,7" this builds IN (@p1, @p2) with values {groupId, 4, 7}; for "0" it is IN
			// (@p1) bound to 0.
			List<int> ids = Ids(userList);
			string sql = "UPDATE USERS SET U_GROUP = @p0 WHERE U_ID IN (";
			object[] values = new object[ids.Count + 1];
			values[0] = groupId;
			for (int i = 0; i < ids.Count; i++)
			{
				sql += (i > 0 ? ", @p" : "@p") + (i + 1);
				values[i + 1] = ids[i];
			}
			Transact((cnn, tx) =>
			{
				// Current members go to Everyone first, so users left out of the list lose the
				// group; both updates commit together.
				Run(cnn, tx, ToEveryone, groupId);
				Run(cnn, tx, sql + ")", values);
			});
		}

		/// <summary>Gives the group the permissions of the id list ("3,5,").</summary>
		public void UpdateGroupPermissions(int groupId, string permissionList)
		{
			Transact((cnn, tx) =>
			{
				// Deleting and reinserting replaces the whole set; a bad id in the list throws
				// inside the transaction, so the old permissions come back by rollback.
				Run(cnn, tx, "DELETE FROM tblCymeFenGroupPermissions WHERE GroupID = @p0", groupId);
				foreach (int id in Ids(permissionList))
					Run(cnn, tx, "INSERT INTO tblCymeFenGroupPermissions (GroupID, PermissionID) VALUES (@p0, @p1)", groupId, id);
			});
		}

		/// <summary>Deletes the group and its permissions; its members fall back to Everyone.</summary>
		public bool DeleteGroup(int groupId)
		{
			int deleted = 0;
			Transact((cnn, tx) =>
			{
				// Members are moved and permission rows removed before the group row, all in one
				// commit.
				Run(cnn, tx, ToEveryone, groupId);
				Run(cnn, tx, "DELETE FROM tblCymeFenGroupPermissions WHERE GroupID = @p0", groupId);
				deleted = Run(cnn, tx, "DELETE FROM tblCymeFenGroups WHERE GroupID = @p0", groupId);
			});
			// False when no group row had that id.
			return deleted > 0;
		}

		public void CreateGroup(string name)
		{
			SIDatabase.Execute("INSERT INTO tblCymeFenGroups (Groupname) VALUES (@p0)", name);
		}

		private static List<Permission> ReadPermissions(string sql, params object[] values)
		{
			List<Permission> list = new List<Permission>();
			foreach (DataRow r in SIDatabase.Query(sql, values).Rows)
				list.Add(new Permission { Id = Convert.ToInt32(r[0]), Name = r[1].ToString() });
			return list;
		}

		private static List<int> Ids(string list)
		{
			List<int> ids = new List<int>();
			// Empty entries are skipped, so a trailing comma as in "3,5," is fine; a non-number
			// throws FormatException.
			foreach (string s in list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				ids.Add(int.Parse(s.Trim()));
			return ids;
		}

		private static int Run(SqlConnection cnn, SqlTransaction tx, string sql, params object[] values)
		{
			using (SqlCommand cmd = SIDatabase.Command(cnn, sql, values))
			{
				cmd.Transaction = tx;
				// Returns the affected row count, which DeleteGroup uses.
				return cmd.ExecuteNonQuery();
			}
		}

		private static void Transact(Action<SqlConnection, SqlTransaction> work)
		{
			using (SqlConnection cnn = SIDatabase.Open())
			using (SqlTransaction tx = cnn.BeginTransaction())
			{
				// If work throws, Commit is skipped and disposing the uncommitted transaction
				// rolls it back.
				work(cnn, tx);
				tx.Commit();
			}
		}
	}
}
