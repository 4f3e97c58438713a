/*
 * Checks a hardware license key through the SuperDog API and keeps the outcome in the single
 * shared instance returned by Instance. The two-argument VerifyFeatureList does the full check: it
 * reads the key's feature list, logs in, reads and decrypts a key data file into KeyData, decides
 * whether use is unlimited, compares the key's clock with the end dates and stores the result in
 * _keyData. The parameterless VerifyFeatureList is a lighter recheck with a separate Dog object
 * that reuses the stored KeyData, so the full check must have succeeded first. VerifyFeature
 * checks one feature, and goes to HaspDog instead when HaspDog reports unlimited use.
 */
using System;
using System.Security;
using SuperDog;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Forms;

namespace Belrorel.Library.MVC
{
    public class SuperDog
    {
        #region Const

        /// <summary>
        /// Source name attached to every log entry written by this class.
        /// </summary>
        private const string strLogSource = "DROC.SuperDog";

        private const string defaultScope = "<dogscope />";

        /// <summary>
        /// Login scopes for product 2 and product 1. VerifyFeature chooses between them, and
        /// GetInfo in VerifyFeatureList uses the product 2 scope.
        /// </summary>
        private const string scope = "<dogscope>\n\t<product id=\"2\"/>\n</dogscope>\n\0";

        private const string scope1 = "<dogscope>\n\t<product id=\"1\"/>\n</dogscope>\n\0";

        /// <summary>
        /// Asks GetInfo for the key id and, for each feature, its id and license attributes;
        /// VerifyFeatureList parses the result as XML.
        /// </summary>
        private const string format = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<dogformat root=\"dog_info\">\n   <dog>\n   <attribute name=\"id\" />\n   </dog>\n   <feature>\n   <attribute name=\"id\" />\n   <attribute name=\"license\" />\n   </feature>\n</dogformat>\n\0";

        #endregion

        #region Property

        private string _superDogId = "";

        private bool _isUnlimitedUsage;
        private KeyData _keyData;

        /// <summary>
        /// The status of the last operation.
        /// </summary>
        public Aladdin.HASP.HaspStatus _hasp_status;


        /// <summary>
        /// moniterDog stays logged in between rechecks, while dog is logged out at the end of each
        /// full check.
        /// </summary>
        private global::SuperDog.Dog moniterDog = new global::SuperDog.Dog(DogFeature.Default);

        private global::SuperDog.Dog dog = new global::SuperDog.Dog(DogFeature.Default);


        /// <summary>
        /// Filled by GetTime through ref and then compared with the end dates.
        /// </summary>
        public DateTime CurDate = DateTime.Now;

        #endregion

        #region Singleton

        private static SuperDog _instance;
        private static readonly object LockObj = new object();

        public static SuperDog Instance
        {
            get
            {
                lock (LockObj)
                {
                    // The instance is created under the lock, so concurrent first calls share one
                    // object.
                    return _instance ?? (_instance = new SuperDog());
                }
            }
        }

        #endregion

        /// <summary>
        /// 是否为无限使用版，默认为false。如果为false，则在VerifyFeatureList()时验证到期日期
        /// </summary>
        public bool IsUnlimitedUsage { get { return _isUnlimitedUsage; } }

        public KeyData KeyData
        {
            get { return _keyData; }
            set { _keyData = value; }
        }

        #region Method

        public int VerifyFeatureList()
        {
            // Return codes: 1 means valid, 0 means the key was found but an end date has passed,
            // and -1 means the key is unavailable or an exception occurred.
            try
            {
                DogStatus dogStatus = DogStatus.DogNotFound;
                dogStatus = moniterDog.GetTime(ref CurDate);
                // If reading the time fails or the session is not logged in, the session is reset
                // and logged in again. The time is not reread after that login, so CurDate keeps
                // its earlier value for the date check.
                if (dogStatus != DogStatus.StatusOk || !moniterDog.IsLoggedIn() || dogStatus == DogStatus.BrokenSession)
                {
                    moniterDog.Logout();
                    dogStatus = moniterDog.Login(VendorCode.Code, defaultScope);
                }

                if (dogStatus != DogStatus.StatusOk)
                {
                    Loggers.LogForDogMoniter.error("Super dog not available", strLogSource);
                    return -1;
                }

                if (!_isUnlimitedUsage)
                {
                    // _keyData is set only by a successful full check or by the KeyData setter;
                    // while it is null this line throws and the catch returns -1.
                    if (CurDate > _keyData.OEMEndDate || CurDate > _keyData.UserEndDate)
                    {
                        Loggers.LogForDogMoniter.error(string.Format("Super dog: date invalid -> (CurDate: {0}, OemEndDate: {1}, UserEndDate: {2})",
                            CurDate, _keyData.OEMEndDate, _keyData.UserEndDate), strLogSource);
                        return 0;
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                Loggers.LogForDogMoniter.error(ex.ToString(), strLogSource);
                return -1;
            }
        }

        /// <summary>
        /// Uses the same return codes as the parameterless overload. keyData is set on success and
        /// on an expired date, and stays null otherwise, including when HaspDog reports unlimited
        /// use.
        /// </summary>
        public int VerifyFeatureList(int productId, out KeyData keyData)
        {
            keyData = null;
            try
            {
                if (HaspDog.Instance.IsUnlimitedUsage == true)
                {
                    return 1;
                }
                //1、从Dog读取Feature信息
                string dogFeatureInfoString = "";
                DogStatus dogStatus = Dog.GetInfo(scope, format, VendorCode.Code, ref dogFeatureInfoString);

                if (dogStatus != DogStatus.StatusOk)
                {
                    dog.Logout();
                    Loggers.LogForDogCheck.error("Super dog not available", strLogSource);
                    return -1;
                }
                //2、解析xml，判断该DogTemplate是否包含productId对应的Feature
                var dogFeatureInfo = XElement.Parse(dogFeatureInfoString);
                // A missing dog element or id attribute throws, and the catch returns -1.
                string superDogId = dogFeatureInfo.Element("dog").Attribute("id").Value;
                // The id is stored when none is stored yet or when TrimEqualNoCase matches the
                // stored one; a different id leaves the stored value unchanged.
                if (string.IsNullOrEmpty(_superDogId) || superDogId.TrimEqualNoCase(_superDogId))
                {
                    _superDogId = superDogId;
                    Loggers.LogForDogCheck.info(String.Format(@"Super dog id: {0}", _superDogId), strLogSource);
                }

                // A feature matches when its id attribute equals productId as decimal text; for
                // example, 5 matches id="5".
                var features = dogFeatureInfo.Elements("feature").Where(el => el.Attribute("id") != null && el.Attribute("id").Value == productId.ToString());
                if (!features.Any())
                {
                    dog.Logout();
                    Loggers.LogForDogCheck.error("Super dog support no feature", strLogSource);
                    return -1;
                }

                //3、Login Dog，读取keyData
                dogStatus = dog.Login(VendorCode.Code, defaultScope);
                if (!dog.IsLoggedIn())
                {
                    dog.Logout();
                    Loggers.LogForDogCheck.error("Super dog: vendor code invalid", strLogSource);
                    return -1;
                }
                var keyFile = dog.GetFile(2);
                int fileSize = 0;
                dogStatus = keyFile.FileSize(ref fileSize);
                if (dogStatus != DogStatus.StatusOk)
                {
                    dog.Logout();
                    Loggers.LogForDogCheck.error(@"Super dog: get key data file error", strLogSource);
                    return -1;
                }
                var dogKeyData = new KeyData();
                var content = new Byte[fileSize];
                dogStatus = keyFile.Read(content, 0, content.Length);
                if (dogStatus != DogStatus.StatusOk)
                {
                    dog.Logout();
                    Loggers.LogForDogCheck.error("Super dog: read key data file error", strLogSource);
                    return -1;
                }
                // The bytes passed to Decrypt are the ones marshaled into KeyData below.
                dogStatus = dog.Decrypt(content);
                if (dogStatus != DogStatus.StatusOk)
                {
                    dog.Logout();
                    Loggers.LogForDogCheck.error("Super dog: decrypt key data error", strLogSource);
                    return -1;
                }
                dogKeyData.SetKeyData(content);

                //4、记录KeyData
                var xAttributes = features.Attributes("license_type");
                // First() throws when no matching feature has a license_type attribute, which ends
                // in the catch and -1. Unlimited use needs a perpetual license with both end dates
                // in year 9999; every other case falls through to the date check.
                if (xAttributes.First().Value.TrimEqualNoCase("perpetual"))
                {
                    if (Convert.ToDateTime(dogKeyData.OEMEndDate).Year == 9999 &&
                        Convert.ToDateTime(dogKeyData.UserEndDate).Year == 9999)
                    {
                        _isUnlimitedUsage = true;
                    }
                    else
                    {
                        _isUnlimitedUsage = false;
                    }
                }
                else
                {
                    _isUnlimitedUsage = false;
                }
                if (!_isUnlimitedUsage)
                {
                    dogStatus = dog.GetTime(ref CurDate);
                    if (dogStatus != DogStatus.StatusOk)
                    {
                        dog.Logout();
                        Loggers.LogForDogCheck.error("Super dog: get datetime error", strLogSource);
                        return -1;
                    }
                    // On expiry the decoded data is still handed out through keyData but _keyData
                    // is not updated, so a later parameterless check keeps using the earlier data.
                    if (CurDate > dogKeyData.OEMEndDate || CurDate > dogKeyData.UserEndDate)
                    {
                        dog.Logout();
                        Loggers.LogForDogCheck.error(string.Format("Super dog: date invalid -> (CurDate: {0}, OemEndDate: {1}, UserEndDate: {2})",
                            CurDate, dogKeyData.OEMEndDate, dogKeyData.UserEndDate), strLogSource);
                        keyData = dogKeyData;
                        return 0;
                    }
                }
                dog.Logout();
                keyData = dogKeyData;
                _keyData = dogKeyData;
                return 1;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return -1;
            }
        }

        public bool VerifyFeature(int featureId)
        {
            try
            {
                if (HaspDog.Instance.IsUnlimitedUsage == false)
                {
                    var feature = DogFeature.FromFeature(featureId);
                    var myDog = new Dog(feature);
                    // Feature 42 logs in with the product 1 scope; every other id uses the product
                    // 2 scope.
                    if (featureId != 42)
                    {
                        myDog.Login(VendorCode.Code, scope);
                    }
                    else
                    {
                        myDog.Login(VendorCode.Code, scope1);
                    }

                    bool flag = myDog.IsLoggedIn();
                    myDog.Logout();
                    return flag;
                }

                // ConvertType maps the id to HaspDog numbering; ids it does not know become 0.
                HaspDog.Instance.VerifyFeature(ConvertType(featureId), out _hasp_status);
                // The assignment expression records the outcome on HaspDog and also returns it.
                return HaspDog.Instance.FeatureUnlimit = _hasp_status == Aladdin.HASP.HaspStatus.StatusOk;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
        }


        /// <summary>
        /// Maps 2 to 20002 and 1001–1009 to 21001–21009, so 1004 becomes 21004; any other id
        /// returns 0.
        /// </summary>
        public int ConvertType(int feature)
        {
            int Hasp_Feature = 0;
            switch (feature)
            {
                case 2:                                                //手术CD    
                    Hasp_Feature = 20002;
                    break;
                case 1001:                                            //PACS软件核心功能
                    Hasp_Feature = 21001;
                    break;
                case 1002:                                            //3D图像处理
                    Hasp_Feature = 21002;
                    break;
                case 1003:                                            //检查图像处理
                    Hasp_Feature = 21003;
                    break;
                case 1004:                                            //RIS接口
                    Hasp_Feature = 21004;
                    break;
                case 1005:                                            //HIS接口
                    Hasp_Feature = 21005;
                    break;
                case 1006:                                            //网络查询接口
                    Hasp_Feature = 21006;
                    break;
                case 1007:                                            //CR终端打印
                    Hasp_Feature = 21007;
                    break;
                case 1008:                                            //锁定站点
                    Hasp_Feature = 21008;
                    break;
                case 1009:                                            //访问文献资料
                    Hasp_Feature = 21009;
                    break;
                default:
                    Hasp_Feature = 0;
                    break;
            }
            return Hasp_Feature;
        }
        #endregion
    }
}
