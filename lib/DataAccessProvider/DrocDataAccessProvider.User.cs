/*
 * Reads and changes rows of the BELROREL_USER table, matched on the Userid column. Reads go
 * through Execute, so a database error reaches the caller. Changes go through ExecuteChange, where
 * any error is logged and returned as false with nothing changed.
 */
using System;
using System.Collections.Generic;

using Belrorel.Library.DataModel;

namespace Belrorel.Library.DataAccessProvider
{
    /// <summary>
    /// The console's users, keyed by Userid.
    /// </summary>
    public partial class DrocDataAccessProvider
    {
        private const string UserTable = "BELROREL_USER";

        /// <summary>
        /// All users in the order stored; empty when there are none.
        /// </summary>
        public List<BELROREL_USER> GetAllUsers()
        {
            // ORDER BY rowid keeps the users in the order they were stored.
            return Execute((connection, transaction) => Select<BELROREL_USER>(connection, transaction, UserTable, "ORDER BY rowid"));
        }

        public BELROREL_USER GetUser(string userid)
        {
            // SelectOne gives null when no row has this Userid.
            return Execute((connection, transaction) => SelectOne<BELROREL_USER>(connection, transaction, UserTable, "WHERE \"Userid\" = @p0", userid));
        }

        public bool IsUserExist(string userid)
        {
            // SQLite returns COUNT(*) as a 64-bit integer, hence Convert.ToInt64.
            return Execute((connection, transaction) => Convert.ToInt64(Scalar(connection, transaction, "SELECT COUNT(*) FROM \"BELROREL_USER\" WHERE \"Userid\" = @p0", userid)) > 0);
        }

        /// <summary>
        /// Stores the user; false when the Userid is already stored.
        /// </summary>
        public bool AddUser(BELROREL_USER user)
        {
            return ExecuteChange((connection, transaction) =>
            {
                // Any failure of the insert throws, and ExecuteChange turns that into false.
                Insert(connection, transaction, UserTable, user);
                return true;
            });
        }

        public bool UpdateUser(BELROREL_USER user)
        {
            // Every mapped column except Userid is overwritten. The result is false when no row
            // has that Userid.
            return ExecuteChange((connection, transaction) => Update(connection, transaction, UserTable, user, "Userid") > 0);
        }

        public bool DeleteUser(string userid)
        {
            // The result is false when no row matched or the delete failed.
            return ExecuteChange((connection, transaction) => NonQuery(connection, transaction, "DELETE FROM \"BELROREL_USER\" WHERE \"Userid\" = @p0", userid) > 0);
        }
    }
}
