/*
 * Supplies the vendor code string for dongle logins through a read-only static property.
 */
using System.Security;
using SuperDog;

namespace Belrorel.Library.MVC
{
    public class VendorCode
    {
        private const string vendorCodeString = "VENDOR_CODE_PLACEHOLDER";
        public static string Code { get { return vendorCodeString; } }

    }
}
