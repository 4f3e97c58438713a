// Stand-in for the Aladdin HASP licence-key SDK. There is no key on this machine, so a Hasp
// never logs in: Login answers HaspNotFound, IsLoggedIn is false, Logout does nothing. No
// setting, file, date, vendor code or constructor argument makes it answer otherwise. It is a
// stand-in, not the vendor's library.
namespace Aladdin.HASP
{
    public class Hasp
    {
        private readonly HaspFeature m_Feature;

        public Hasp(HaspFeature feature)
        {
            m_Feature = feature;
        }

        public HaspStatus Login(string vendorCode, string scope)
        {
            return HaspStatus.HaspNotFound;
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public HaspStatus Logout()
        {
            return HaspStatus.HaspNotFound;
        }
    }
}
