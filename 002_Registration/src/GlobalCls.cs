/*
 * Keeps one process-wide User in a static field that any code can read or replace.
 */
using CymeFen.SystemIntegrator.Registration.Client;

namespace Registration
{

	public static class GlobalCls
	{

		#region Members

		private static User _user;
		public static User user {
			get { return _user; }
			set { _user = value; }
		}

		#endregion	//Members

	}

}
