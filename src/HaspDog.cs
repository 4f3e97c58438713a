/*
 * Checks licence features on a HASP hardware key through the Aladdin.HASP API, using one shared
 * instance obtained from Instance. VerifyFeature logs into the key for one feature with the vendor
 * code and a scope tied to a product ID. It reads whether the login succeeded and logs out again,
 * so no session stays open between checks. The usage flags and CurDate are plain fields that this
 * class only stores.
 */
using System;
using Aladdin.HASP;
using Belrorel.Library.CommonLib;

namespace Belrorel.Library.MVC
{
    public class HaspDog
    {
        #region Constants

        private const string strLogSource = "DROC.HaspDog";

        // Your Scope
        private const string scope = "<haspscope>\n\t<product id=\"102\"/>\n</haspscope>\n\0";

        // Your Format.
        private const string format =
            "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<haspformat root=\"hasp_info\">\n   <hasp>\n   <attribute name=\"id\" />\n   </hasp>\n   <feature>\n   <attribute name=\"id\" />\n   <attribute name=\"license\" />\n   </feature>\n</haspformat>\n\0";

        #endregion

        private string _superDogId = "";
        public DateTime CurDate = DateTime.Now; //加密狗时间

        #region Methods

        #region Dog Management

        private bool _isUnlimitedUsage = false;

        public bool IsUnlimitedUsage
        {
            get { return _isUnlimitedUsage; }
            set { _isUnlimitedUsage = value; }
        }

        private bool m_featureUnlimit = false;

        public bool FeatureUnlimit
        {
            get { return m_featureUnlimit; }
            set { m_featureUnlimit = value; }
        }

        #endregion

        /// <summary>
        /// Returns true only when the login succeeded, with status carrying the HASP result code.
        /// Any exception is logged and reported as LocalCommErr with false.
        /// </summary>
        public bool VerifyFeature(int featureId, out HaspStatus status)
        {
            try
            {
                var feature = HaspFeature.FromFeature(featureId);
                var haspKey = new Hasp(feature);
                status = haspKey.Login(VendorCodeH.Code, scope);
                var retValue = haspKey.IsLoggedIn();
                haspKey.Logout();
                return retValue;
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(e.ToString(), strLogSource);
                status = HaspStatus.LocalCommErr;
                return false;
            }
        }

        #endregion

        private static readonly object LockObj = new object();
        private static HaspDog _instance;

        public static HaspDog Instance
        {
            get
            {
                lock (LockObj)
                {
                    // Created lazily on first access; the lock keeps concurrent first calls from
                    // building two instances.
                    return _instance ?? (_instance = new HaspDog());
                }
            }
        }
    } //EndClass
}
