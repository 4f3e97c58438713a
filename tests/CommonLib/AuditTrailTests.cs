using System;
using System.Collections.Generic;
using System.Data.Common;
using Belrorel.Library.DataAccessProvider;
using Belrorel.Library.MVC;
using Xunit;

namespace Belrorel.Tests.CommonLib
{
    /// <summary>
    /// The audit trail as AuditAgent writes it through AuditProxy: Insert stores at once, Add
    /// waits for Commit. Rows are read back from the database file.
    /// </summary>
    public class AuditTrailTests
    {
        public AuditTrailTests()
        {
            TestEnvironment.Reset();
        }

        /// <summary>
        /// "UserName/Action/ObjectType/Result/Comment" of the stored rows about the object. The
        /// test project has no compile reference to Mono.Data.Sqlite, so its connection type is
        /// loaded from the copy in the output folder and used as a DbConnection.
        /// </summary>
        internal static List<string> ReadRows(string objectId)
        {
            List<string> rows = new List<string>();
            Type type = Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite", true);
            using (DbConnection connection = (DbConnection)Activator.CreateInstance(type))
            {
                connection.ConnectionString = "Data Source=" + DrocDataAccessProvider.DatabasePath + ";Version=3;";
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT UserName, Action, ObjectType, Result, Comment FROM BELROREL_AUDIT WHERE ObjectId = @id ORDER BY rowid";
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@id";
                    parameter.Value = objectId;
                    command.Parameters.Add(parameter);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            rows.Add(string.Join("/", reader[0], reader[1], reader[2], reader[3], reader[4]));
                        }
                    }
                }
            }
            return rows;
        }

        [Fact]
        public void InsertIsStoredAtOnceWhileAddWaitsForCommit()
        {
            string user = "tech" + Guid.NewGuid().ToString("N");
            string image = "1.2.3." + Guid.NewGuid().ToString("N");
            string study = "1.2.4." + Guid.NewGuid().ToString("N");

            // The switch is inserted under the new user's name.
            AuditAgent.Instance.SwitchLogonUser(user);
            Assert.Equal(new[] { user + "/Create/User/Successful/Switched logon User to: " + user }, ReadRows(user));

            AuditAgent.Instance.ImportImageSuccessful(image, "import");
            AuditAgent.Instance.DeleteStudySuccessful(study);
            Assert.Empty(ReadRows(image));
            Assert.Empty(ReadRows(study));

            AuditAgent.Instance.Commit();
            Assert.Equal(new[] { user + "/Import/Image/Successful/import" }, ReadRows(image));
            Assert.Equal(new[] { user + "/Delete/Study/Successful/" }, ReadRows(study));

            // A second Commit stores nothing again.
            AuditAgent.Instance.Commit();
            Assert.Single(ReadRows(image));
        }
    }
}
