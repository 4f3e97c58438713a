// Stand-in for the Aladdin HASP licence-key SDK (Aladdin.HASP). No key can be present here:
// every call answers HaspNotFound, and nothing changes that. It is a stand-in, not the vendor's
// library.
namespace Aladdin.HASP
{
    /// <summary>
    /// The status codes the callers test.
    /// </summary>
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
        FeatureNotFound = 31,
        LocalCommErr = 33,
        ScopeResultsEmpty = 50
    }
}
