// Stand-in for the SuperDog licence-key SDK: a data file in the key's memory. Without a key
// there is nothing to read: every call answers DogNotFound and leaves its out data unchanged. It
// is a stand-in, not the vendor's library.
namespace SuperDog
{
    public class DogFile
    {
        private readonly int m_FileId;

        internal DogFile(int fileId)
        {
            m_FileId = fileId;
        }

        public DogStatus FileSize(ref int size)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus Read(byte[] buffer, int offset, int count)
        {
            return DogStatus.DogNotFound;
        }
    }
}
