// Stand-in for the SuperDog licence-key SDK (SuperDog.Dog and its types). No key can be present
// here: every call answers DogNotFound, and nothing (setting, file, date, vendor code or
// argument) changes that. It is a stand-in, not the vendor's library.
namespace SuperDog
{
    /// <summary>
    /// The status codes the callers test.
    /// </summary>
    public enum DogStatus
    {
        StatusOk = 0,
        DogNotFound = 7,
        BrokenSession = 39
    }
}
