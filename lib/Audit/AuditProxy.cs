using System;
using System.Collections.Generic;

using Belrorel.Library.DataAccessProvider;

namespace Belrorel.Audit
{
    /// <summary>
    /// Writes the audit trail into the console database (table BELROREL_AUDIT). Insert stores a
    /// record at once; Add keeps it until Commit stores all kept records together. Each record
    /// carries the time and the user name given by the function passed to Initialize when the
    /// record is made. A database error reaches the caller; records that Commit could not store
    /// stay kept for the next Commit.
    /// </summary>
    public static class AuditProxy
    {
        private const string AuditTable = "BELROREL_AUDIT";

        private static readonly object m_SyncRoot = new object();

        private static readonly List<AuditRecord> m_Pending = new List<AuditRecord>();

        private static Func<string> m_User;

        public static void Initialize(Func<string> user)
        {
            lock (m_SyncRoot)
            {
                m_User = user;
            }
        }

        public static void Insert(AuditAction action, AuditObjectType objectType, string objectId, AuditResult result, string comment)
        {
            AuditRecord record = CreateRecord(action, objectType, objectId, result, comment);
            DrocDataAccessProvider.Instance.InsertAll(AuditTable, new[] { record });
        }

        public static void Add(AuditAction action, AuditObjectType objectType, string objectId, AuditResult result, string comment)
        {
            AuditRecord record = CreateRecord(action, objectType, objectId, result, comment);
            lock (m_SyncRoot)
            {
                m_Pending.Add(record);
            }
        }

        public static void Commit()
        {
            lock (m_SyncRoot)
            {
                if (m_Pending.Count == 0)
                {
                    return;
                }
                DrocDataAccessProvider.Instance.InsertAll(AuditTable, m_Pending);
                m_Pending.Clear();
            }
        }

        private static AuditRecord CreateRecord(AuditAction action, AuditObjectType objectType, string objectId, AuditResult result, string comment)
        {
            Func<string> user;
            lock (m_SyncRoot)
            {
                user = m_User;
            }
            return new AuditRecord
            {
                AuditTime = DateTime.Now,
                UserName = user != null ? user() : string.Empty,
                Action = action.ToString(),
                ObjectType = objectType.ToString(),
                ObjectId = objectId,
                Result = result.ToString(),
                Comment = comment
            };
        }
    }
}
