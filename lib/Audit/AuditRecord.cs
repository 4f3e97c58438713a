using System;

namespace Belrorel.Audit
{
    /// <summary>
    /// One row of the audit trail (table BELROREL_AUDIT of the console database).
    /// </summary>
    internal class AuditRecord
    {
        public DateTime AuditTime { get; set; }

        public string UserName { get; set; }

        public string Action { get; set; }

        public string ObjectType { get; set; }

        public string ObjectId { get; set; }

        public string Result { get; set; }

        public string Comment { get; set; }
    }
}
