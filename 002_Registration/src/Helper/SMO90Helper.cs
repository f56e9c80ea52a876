using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Data.SqlClient;
namespace Registration.Helper
{
    public static class SMO90Helper
    {
        /// <summary>
        /// Determines whether the SMO 90 assembly files are installed
        /// </summary>
        public static bool IsMyComputerHasSMO90(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection", "The argument 'connection' cannot be null.");
            }

            // The connection is only wrapped and never opened, so this returns true whenever
            // construction succeeds.
            ServerConnection serverCon = new ServerConnection(connection);
            return true;
        }

        /// <summary>
        /// Determines whether the server (SQL instance) can be connected to using the supplied connection string.
        /// </summary>
        /// <param name="connection">The connection to use to connect to the server.</param>
        public static bool CanConnectToSqlServerInstance(SqlConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection", "The argument 'connection' cannot be null.");
            }

            try
            {
                ServerConnection srvrCon = new ServerConnection(connection);
                // Opens the connection. Only ConnectionFailureException becomes false; any other
                // exception reaches the caller.
                srvrCon.Connect();
                return true;
            }
            catch (ConnectionFailureException)
            {
                return false;
            }
        }
    }
}
