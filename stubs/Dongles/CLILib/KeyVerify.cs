// Stand-in for the licence-key verifier (CLILib.KeyVerify) that CheckLicense uses. There is no
// key on this machine: InitKeyVerify, Verify and DecCounter answer -1 ("no key"), Verify leaves
// its reply empty. No setting, file, date or argument makes it answer otherwise. Without a key
// no session is open whose key could turn illegal, so DogIllegalOrError is not raised. It is a
// stand-in, not the vendor's library.
namespace CLILib
{
    public delegate void DogIllegalOrErrorHandler(string msg);

    public class KeyVerify
    {
        /// <summary>The verifier's answer when no key is found.</summary>
        private const int NoKey = -1;

        public event DogIllegalOrErrorHandler DogIllegalOrError;

        public int InitKeyVerify(int mode)
        {
            return NoKey;
        }

        /// <summary>Answers -1 and leaves data as it was (empty from the callers).</summary>
        public int Verify(int nID, int nType, ref string data)
        {
            return NoKey;
        }

        public int DecCounter(int nID)
        {
            return NoKey;
        }
    }
}
