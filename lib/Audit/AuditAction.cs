namespace Belrorel.Audit
{
    /// <summary>
    /// What was done to the audited object.
    /// </summary>
    public enum AuditAction
    {
        Create,
        Modify,
        Update,
        Save,
        Delete,
        Import,
        Export,
        Print,
        Acquire
    }

    /// <summary>
    /// The kind of object an audit record is about.
    /// </summary>
    public enum AuditObjectType
    {
        User,
        Patient,
        Study,
        Image
    }

    /// <summary>
    /// How the audited action ended.
    /// </summary>
    public enum AuditResult
    {
        Successful,
        Failed
    }
}
