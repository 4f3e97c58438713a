// Stand-in for the SuperDog licence-key SDK. There is no key on this machine, so a Dog never
// logs in: Login, GetInfo, GetTime, GetFile reads and Decrypt all answer DogNotFound and leave
// their out data unchanged, IsLoggedIn is false, Logout does nothing. No setting, file, date,
// vendor code or constructor argument makes it answer otherwise. It is a stand-in, not the
// vendor's library.
using System;

namespace SuperDog
{
    public class Dog
    {
        private readonly DogFeature m_Feature;

        public Dog(DogFeature feature)
        {
            m_Feature = feature;
        }

        public static DogStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus Login(string vendorCode, string scope)
        {
            return DogStatus.DogNotFound;
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public DogStatus Logout()
        {
            return DogStatus.DogNotFound;
        }

        public DogStatus GetTime(ref DateTime time)
        {
            return DogStatus.DogNotFound;
        }

        public DogFile GetFile(int fileId)
        {
            return new DogFile(fileId);
        }

        public DogStatus Decrypt(byte[] data)
        {
            return DogStatus.DogNotFound;
        }
    }
}
