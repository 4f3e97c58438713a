/*
 * Supplies a fixed vendor code string through a read-only static property.
 */
using System.Security;
using SuperDog;

namespace Belrorel.Library.MVC
{
    public class VendorCodeH
    {
        private const string vendorCodeString = "VENDOR_CODE_H_PLACEHOLDER";
        public static string Code { get { return vendorCodeString; } }
    }
}
