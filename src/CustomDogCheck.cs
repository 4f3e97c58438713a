/*
 * Answers licensing questions for the rest of the application by reading feature data from two
 * dongle singletons, HaspDog and SuperDog, and comparing it with local configuration. The one
 * shared instance builds a table of detector-type names to licence codes, loaded from an encrypted
 * file when possible and otherwise from a built-in list. VerifyKey should run first: only it sets
 * HaspDog.Instance.IsUnlimitedUsage, which many later checks use to skip their own tests. Most
 * other checks call SuperDog.VerifyFeature for a feature number, or read the KeyData record from
 * SuperDog.VerifyFeatureList(2, ...) and test its FPD, Reserve and OEMSN fields. Failed checks log
 * through LogForDogCheck and, when bPrompt is true, show a modal box using resource strings from
 * DROCUMResource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel.XmlEntity;
using System.Xml.Serialization;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 检查授权点MVC类，单件模式
    /// </summary>
    public class CustomDogCheck
    {
        /// <summary>
        /// Source tag passed with every log entry from this class.
        /// </summary>
        private const string strLogSource = "DROC.CheckLicense";
        /// <summary>
        /// 授权机探测器授权码映射表
        /// </summary>
        private readonly Dictionary<string, string> DetectorLicenseMapping;

		/// <summary>
		/// Created lazily on the first Instance read and kept for the life of the process.
		/// </summary>
		private static CustomDogCheck _instance;
		/// <summary>
		/// Guards creation so that two threads reading Instance at once still share a single
		/// instance and a single mapping load.
		/// </summary>
		private static readonly object LockObj = new object();

		/// <summary>
		/// The lock is taken on every read, not only the first. The constructor, including the file
		/// read, runs inside it once.
		/// </summary>
		public static CustomDogCheck Instance
		{
			get
			{
			    lock (LockObj)
			    {
			        return _instance ?? (_instance = new CustomDogCheck());
			    }
			}
		}

	    /// <summary>
	    /// Fills ret from the encrypted mapping file. Returns true only when at least one entry was
	    /// read. ret is always assigned, even on failure.
	    /// </summary>
	    private bool CustomMappingFromFile(out Dictionary<string, string> ret)
	    {
            ret = new Dictionary<string, string>();
	        try
	        {
	            // The relative name resolves against the process's current directory, not the
	            // application folder.
	            if (!System.IO.File.Exists("NPOI.dat"))
	            {
	                return false;
	            }

	            // Decryptor used to turn the file contents back into XML text.
	            var aes = new RijndaelEncryptor("MAPPING_KEY_PLACEHOLDER");

	            // Reads the whole file into one buffer. The loop repeats because a single Read may
	            // return fewer bytes than requested.
	            var fs = File.OpenRead("NPOI.dat");
                var buffer = new byte[fs.Length];
                var n = 0;
                while (n < buffer.LongLength)
                {
                    n += fs.Read(buffer, n, buffer.Length - n);
                }

	            // Decrypt takes a Base64 string, so the raw file bytes are encoded before they are
	            // passed in.
	            var str = aes.Decrypt(Convert.ToBase64String(buffer));

                // Drops the first character of the decrypted text before XML parsing. Empty
                // decrypted text makes Remove throw, which the catch turns into false.
                str = str.Remove(0,1);
                var xmlS = new XmlSerializer(typeof (AppSettingClass));
                var sr = new StringReader(str);
                // An unrecognised root gives null from the as cast. The Count call on the next
                // line then throws, and the method returns false.
                var cd = xmlS.Deserialize(sr) as AppSettingClass;
                // A file that parses but holds no entries counts as a failure, so the constructor
                // falls back to the built-in table.
                if (cd.data.Count() == 0)
                {
                    return false;
                }
                    

                // With duplicate keys the first occurrence wins, and later values for that key are
                // ignored. Keys that differ only in letter case are both kept.
                foreach (var d in cd.data)
                {
                    if (!ret.ContainsKey(d.key))
                    {
                        ret.Add(d.key, d.value);
                    }
                }

                return true;
	        }
	        catch (Exception)
	        {
                // Any error, from I/O, decryption, Base64 or XML, is logged and reported as false,
                // so the constructor uses the built-in table.
                Loggers.LogForDogCheck.info(string.Format("Load Map Failed"), strLogSource);
	            return false;
	        }
	    }

		/// <summary>
		/// Private, so Instance is the only way to get an object. The file mapping, when it loads,
		/// replaces the built-in table entirely; the two are never merged.
		/// </summary>
		private CustomDogCheck()
		{
		    Dictionary<string, string> ret;
		    if (CustomMappingFromFile(out ret))
            {
                // Copies the loaded entries into the readonly field.
                DetectorLicenseMapping = new Dictionary<string, string>(ret);
                return;
		    }
            // Built-in table. Several names share a code, and entries valued 201 to 210 are the
            // vendor prefixes that VerifyDectByCorp matches against the start of a panel type.
            DetectorLicenseMapping = new Dictionary<string, string>() {
				{ "ATLAIM ATAL8", "15"},
				{ "Carestream DRX-1", "18"},
				{ "DRTECH FDXD 810", "11" },
				{ "DRTECH FDXD 1417", "6" },
				{ "DRTECH FLAATZ 750", "7" },
				{ "SAMSUNG Xmaru 1417", "12" },
				{ "SAMSUNG Xmaru 1717", "12" },
				{ "SAMSUNG Xmaru 1417P", "12" },
				{ "SAMSUNG Xmaru 1210P", "12" },
				{ "Toshiba FDX4343R", "14" },
				{ "Toshiba FDX3543RP", "27" },
				{ "FDX3543RPW", "37"},
				{ "PIXIUM4143C", "16" },
				{ "PIXIUM4143G", "16" },
				{ "PIXIUM4343RC", "26" },
				{ "PIXIUM4343RG", "26" },
				{ "Trixell Pixium RAD 4600", "1" },
                { "PIXIUM3543EZ", "28" },
				{ "Varian PaxScan 4336R", "9" },
				{ "Varian PaxScan 4343R", "8" },
				{ "Varian PaxScan 4336W", "35" },
				{ "Varian PaxScan 4336X", "36" },
				{ "CARERAY1500", "19" },
				{ "CARERAY1800R", "29" },
				{ "XRPAD4336(16 bit)", "31" },
				{ "XRPAD4336(14 bit)", "31" },
				{ "XRPAD4343F", "29" },
				{ "AeroDR1417", "30" },
				{ "Konica Minolta AeroDR 1717", "34" },
                { "Konica Minolta AeroDR 1012", "33" },
				{ "FDX2530RPW", "39" },
				{ "IRay1717MF", "42" },
				{ "THALES" , "201"}, //THALES, start from 200
				{ "VARIAN" , "202"},
				{ "TOSHIBA" , "203"},
				{ "CARERAY" , "204"},
				{ "IRAY" , "205"},
				{ "KONICA" , "206"},
				{ "ANRAD" , "207"},
				{ "PE" , "208"},
				{ "SAMSUNG" , "209"},
				{ "FUJI" , "210"},
			};

		}

		/// <summary>
		/// 校验授权_SUPER狗
		/// </summary>
		public int VerifyKey()
		{
			// Returns 1 at once when the HASP feature check succeeds. Otherwise it returns
			// whatever SuperDog.VerifyFeatureList(2, ...) returns.
			LogForDogCheck.warn("================ Verify License ================", strLogSource);

			KeyData tmp_Dog_Data = null;

            //BugID:7879,加密狗是否为超级加密狗
            HaspDog.Instance.VerifyFeature(20002, out SuperDog.Instance._hasp_status);
            switch (SuperDog.Instance._hasp_status)
		    {
                case Aladdin.HASP.HaspStatus.StatusOk:
                    // Sets the flag that VerifyFPD, VerifyGENIO, VerifyUMC, VerifyLanguage,
                    // VerifyKeyFile and other checks test before anything else. Nothing else in
                    // this class sets it.
                    HaspDog.Instance.IsUnlimitedUsage = true;
                    Loggers.LogForDogCheck.info(string.Format("Hasp Dog lonin........."), strLogSource);
                    return 1;
                case Aladdin.HASP.HaspStatus.ScopeResultsEmpty:
                    Loggers.LogForDogCheck.info(string.Format("Hasp Dog Not Found........"), strLogSource);                  
                    // The not-found and unknown statuses are only logged. Control falls through to
                    // the SuperDog check below.
                    break;
                case Aladdin.HASP.HaspStatus.HaspNotFound:
                    Loggers.LogForDogCheck.info(string.Format("Hasp Dog Not Found........."), strLogSource);
                    break;
                case Aladdin.HASP.HaspStatus.FeatureNotFound:
                    Loggers.LogForDogCheck.info(string.Format("Hasp Dog Featrue Not Found........."), strLogSource);
                    break;
                default:
                    Loggers.LogForDogCheck.info(string.Format("Hasp Dog State: " + SuperDog.Instance._hasp_status), strLogSource);
                    break;
		    }

			// The KeyData output is discarded; only the integer result is returned to the caller.
			int ret = SuperDog.Instance.VerifyFeatureList(2, out tmp_Dog_Data);

			return ret;
		}

		/// <summary>
		/// 检查版本号
		/// </summary>
		public bool VerifyVER(params int[] arrVerNum)
		{
            // Ignores arrVerNum and returns true for every input.
            return true;
            
		}

		/// <summary>
		/// 是否支持当前探测器
		/// </summary>
		public bool VerifyFPD(bool bPrompt)
		{
			KeyData keyData = null;
            // Unlimited usage skips the panel count and panel type checks entirely.
            if (HaspDog.Instance.IsUnlimitedUsage)
		    {
		        return true;
		    }
			// The return value is ignored here; success is judged only by whether keyData came
			// back non-null.
			SuperDog.Instance.VerifyFeatureList(2, out keyData);
			if (keyData == null)
			{
				LogForDogCheck.error("Super dog: FPD not support -> (Key data is null)", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
						DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
				return false;
			}

			// PanelNum is kept as text. It is converted for the count test but compared as a
			// string for branch selection below. A value of "02" passes the count test, matches
			// none of "1", "2" or "3", and so reaches the final return false.
			string pannelNum = ConfigManager.PanelOprConf.PanelNum.Trim();
			// The dongle must allow at least as many panels as are configured. For example, FPDNum
			// 1 with PanelNum "2" fails here.
			if (keyData.FPDNum < Convert.ToInt32(pannelNum))
			{
				LogForDogCheck.error(string.Format("Super dog: FPD number not suppot -> (Config: {0}, Dog: {1})", pannelNum, keyData.FPDNum), strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_DetectorNumberSettingNotMatch"],
						DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

				return false;
			}

			// 255 in the first type slot licenses every detector type, so the per-panel checks are
			// skipped.
			if (keyData.FPD1Type == 255)
			{
				LogForDogCheck.info("Super Dog: FPD full support" , strLogSource);
				return true;
			}

			// The three licensed type codes as decimal strings, so they can be compared with the
			// string codes from DetectorLicenseMapping.
			List<string> typeList = new List<string>() { keyData.FPD1Type.ToString(), keyData.FPD2Type.ToString(), keyData.FPD3Type.ToString() };

			string pannel1Type = ConfigManager.PanelOprConf.panels[0].PanelType;
            // An unknown panel type gives "", which can never equal a numeric code in typeList.
            // Such a panel can then only pass through the vendor-prefix rule.
            string pannel1Code = GetDetectorLicenseCode(pannel1Type);
			if (pannelNum == "1")
			{
				// A panel passes if its code appears in any of the three slots, or if its own slot
				// (slot 1 here) holds 255 or a vendor code whose prefix starts the panel type.
				if (typeList.Contains(pannel1Code) || VerifyDectByCorp(typeList[0], pannel1Type))
				{
					return true;
				}
				else
				{
					LogForDogCheck.error(string.Format("Super dog: FPD type not support -> Config({0}, {1}); Dog({2}, {3}, {4})",
						pannel1Type, pannel1Code, keyData.FPD1Type, keyData.FPD2Type, keyData.FPD3Type), strLogSource);
					if (bPrompt)
						System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_DetectorTypeNotMatch"],
						    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

					return false;

				}
			}

			// Read only after the single-panel case has returned, so a one-panel configuration
			// never touches panels[1].
			string pannel2Type = ConfigManager.PanelOprConf.panels[1].PanelType;
            string pannel2Code = GetDetectorLicenseCode(pannel2Type);
			if (pannelNum == "2")
			{
				// Both panels must pass. Each may match any slot by exact code, but the vendor
				// fallback checks only the slot at the panel's own position.
				if ( (typeList.Contains(pannel1Code) || VerifyDectByCorp(typeList[0], pannel1Type)) &&
				    (typeList.Contains(pannel2Code) || VerifyDectByCorp(typeList[1], pannel2Type)))
				{
					return true;
				}
				else
				{
					LogForDogCheck.error(string.Format("Super dog: FPD type not support -> Config({0}, {1}; {2}, {3}), Dog({4}, {5}, {6})",
						pannel1Type, pannel1Code, pannel2Type, pannel2Code, keyData.FPD1Type, keyData.FPD2Type, keyData.FPD3Type), strLogSource);
					if (bPrompt)
						System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_DetectorTypeNotMatch"],
						    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
					return false;

				}
			}

			// With only two configured panels, the third check reuses the second panel's type.
			string pannel3Type = ConfigManager.PanelOprConf.panels.Count > 2 ? ConfigManager.PanelOprConf.panels[2].PanelType : ConfigManager.PanelOprConf.panels[1].PanelType;
            string pannel3Code = GetDetectorLicenseCode(pannel3Type);
			if (pannelNum == "3")
			{
                // All three panels must pass, each by exact code in any slot or by the vendor or
                // 255 rule on its own slot.
                if ((typeList.Contains(pannel1Code) || VerifyDectByCorp(typeList[0], pannel1Type)) &&
                    (typeList.Contains(pannel2Code) || VerifyDectByCorp(typeList[1], pannel2Type)) &&
                    (typeList.Contains(pannel3Code) || VerifyDectByCorp(typeList[2], pannel3Type)))
				{
					return true;
				}
				else
				{
					LogForDogCheck.error(string.Format("Super dog: FPD type not support -> Config({0}, {1}; {2}, {3}; {4}, {5}), Dog({6}, {7}, {8})",
						pannel1Type, pannel1Code, pannel2Type, pannel2Code, pannel3Type, pannel3Code, keyData.FPD1Type, keyData.FPD2Type, keyData.FPD3Type), strLogSource);
					if (bPrompt)
						System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_DetectorTypeNotMatch"],
						    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

					return false;
				}
			}

			// Reached when PanelNum is not "1", "2" or "3".
			return false;
		}

		/// <summary>
		/// Decides whether one dongle slot value allows a panel type without an exact code match.
		/// DCode is always the ToString of a numeric KeyData field, so int.Parse gets digits.
		/// </summary>
		private bool VerifyDectByCorp(string DCode, string fpdType1)
		{
            int dCodeNumber = int.Parse(DCode);
		    // 255 in a slot allows any panel type.
		    if (dCodeNumber == 255)
		    {
                return true;
		    }

		    // Only values from 200 to 254 are treated as vendor codes. Any other value returns
		    // false here.
		    if (dCodeNumber >= 200 && dCodeNumber < 255)
		    {
                // Finds the mapping key stored under this value. In the built-in table, each value
                // from 201 to 210 belongs to exactly one short vendor prefix.
                string corp = GetDetectorCorpLicenseCode(dCodeNumber.ToString());
		        if (string.IsNullOrEmpty(corp))
		        {
		            return false;
		        }

                // Prefix match on the upper-cased panel type. If the slot maps to key K, any
                // configured type whose upper-case form starts with K passes.
                if (fpdType1.ToUpper().StartsWith(corp))
                {
                    return true;
                }
		    }
            return false;
		}

		/// <summary>
		/// 是否支持worklist
		/// </summary>
		public bool VerifyWORKLIST(bool bPrompt)
		{
			// The result depends only on SuperDog feature 1001. IsUnlimitedUsage is not consulted.
			bool ret = SuperDog.Instance.VerifyFeature(1001);
			if (!ret)
			{
				LogForDogCheck.error("Super dog: worklist not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}

			return ret;
		}

		/// <summary>
		/// 是否支持mpps
		/// </summary>
		public bool VerifyMPPS(bool bPrompt)
		{
			// Same pattern as VerifyWORKLIST, for feature 1004.
			bool ret = SuperDog.Instance.VerifyFeature(1004);
			if (!ret)
			{
				LogForDogCheck.error("Super dog: mpps not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}

			return ret;
		}

		/// <summary>
		/// 是否支持打印
		/// </summary>
		public bool VerifyPRINTER(bool bPrompt)
		{
			// Feature 1003 gates all three print checks. When HaspDog.FeatureUnlimit is also set,
			// the Reserve1 bit tests below are skipped.
			bool ret = SuperDog.Instance.VerifyFeature(1003);
			if (ret && HaspDog.Instance.FeatureUnlimit)
			{
				return true;
			}
			if (!ret)
			{
				LogForDogCheck.error("Super dog: print not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

				return false;
			}

			KeyData keyData = null;
			SuperDog.Instance.VerifyFeatureList(2, out keyData);
			if (keyData == null)
			{
				LogForDogCheck.error("Super dog: print not support -> (Key data is null)", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
				return false;
			}

			// Bit 0 of Reserve1 enables plain printing. For example, Reserve1 = 5 (binary 101)
			// passes here and in VerifyWINDOWSPRINT, but fails VerifyADPRINT.
			if ((keyData.Reserve1 & 0x01) != 0x01)
			{
				LogForDogCheck.error(string.Format("Super dog: print not support -> (Key data: {0})", keyData.Reserve1), strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
				return false;
			}

			return true;
		}

        /// <summary>
        /// 是否支持高级打印
        /// </summary>
        public bool VerifyADPRINT(bool bPrompt)
        {
            // Identical gate to VerifyPRINTER; only the Reserve1 bit tested below differs.
            bool ret = SuperDog.Instance.VerifyFeature(1003);
            if (ret && HaspDog.Instance.FeatureUnlimit)
            {
                return true;
            }
            if (!ret)
            {
                LogForDogCheck.error("Super dog: print not support", strLogSource);
                if (bPrompt)
                    System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                        DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

                return false;
            }

            KeyData keyData = null;
            SuperDog.Instance.VerifyFeatureList(2, out keyData);
            if (keyData == null)
            {
                LogForDogCheck.error("Super dog: advanced print not support -> (Key data is null)", strLogSource);
                if (bPrompt)
                    System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                        DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            // Bit 1 of Reserve1 (value 2) enables this print mode.
            if ((keyData.Reserve1 & 0x02) != 0x02)
            {
                LogForDogCheck.error(string.Format("Super dog: advanced print not support -> (Key data: {0})", keyData.Reserve1), strLogSource);
                if (bPrompt)
                    System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                        DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 是否支持调用标准打印(BugID:7928)
        /// </summary>
        public bool VerifyWINDOWSPRINT(bool bPrompt)
        {
            // Same feature-1003 gate as the other print checks.
            bool ret = SuperDog.Instance.VerifyFeature(1003);
            if (ret && HaspDog.Instance.FeatureUnlimit)
            {
                return true;
            }
            if (!ret)
            {
                LogForDogCheck.error("Super dog: print not support", strLogSource);
                if (bPrompt)
                    System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                        DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

                return false;
            }

            KeyData keyData = null;
            SuperDog.Instance.VerifyFeatureList(2, out keyData);
            if (keyData == null)
            {
                LogForDogCheck.error("Super dog: windows print not support -> (Key data is null)", strLogSource);
                if (bPrompt)
                    System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                        DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            // Bit 2 of Reserve1 (value 4) enables this print mode.
            if ((keyData.Reserve1 & 0x04) != 0x04)
            {
                LogForDogCheck.error(string.Format("Super dog: windows print not support -> (Key data: {0})", keyData.Reserve1), strLogSource);
                if (bPrompt)
                    System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                        DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

		/// <summary>
		/// 是否支持PACS
		/// </summary>
		public bool VerifyPACS(bool bPrompt)
		{
			// Feature 1002 alone decides the result. FeatureUnlimit only returns earlier, with the
			// same true.
			bool ret = SuperDog.Instance.VerifyFeature(1002);
			if (ret && HaspDog.Instance.FeatureUnlimit)
			{
				return true;
			}
			if (!ret)
			{
				LogForDogCheck.error("Super dog: pacs not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}

			return ret;
		}

		/// <summary>
		/// Returns text, not a bool: "1" when the feature is present and FeatureUnlimit is set, "0"
		/// on any failure, and otherwise Reserve2 in decimal.
		/// </summary>
		public string VerifyGRID()
		{
			// Feature 1008 must be present before Reserve2 is read at all.
			bool ret = SuperDog.Instance.VerifyFeature(1008);//authorize!!!
			if (ret && HaspDog.Instance.FeatureUnlimit)
			{
				return "1";
			}
			if (!ret)
			{
				LogForDogCheck.error("Super dog: grid suppression not support", strLogSource);
				return "0";
			}

			KeyData keyData = null;
			SuperDog.Instance.VerifyFeatureList(2, out keyData);
			if (keyData == null)
			{
				LogForDogCheck.error("Super dog: grid suppression not support -> (Key data is null)", strLogSource);
				return "0";
			}

			LogForDogCheck.info(string.Format("Super dog: grid suppression data: {0}", keyData.Reserve2), strLogSource);

			// The caller receives the raw Reserve2 value, for example "3" when Reserve2 is 3.
			return keyData.Reserve2.ToString();
		}

		public bool VerifyGENIO()
		{
			KeyData keyData = null;
		    // Key data is fetched before the unlimited test, so the dongle is queried even when
		    // the result is already true.
		    SuperDog.Instance.VerifyFeatureList(2, out keyData);
		    if (HaspDog.Instance.IsUnlimitedUsage)
		    {
		        return true;
		    }
            if (keyData == null)
		    {
		        LogForDogCheck.error("Super dog: generator io not support -> (Key data is null)", strLogSource);
                return false;
		    }
		    // Only bit 0 of Reserve3 matters here, and a clear bit means allowed. Reserve3 = 6
		    // returns true; Reserve3 = 7 returns false.
		    switch (keyData.Reserve3 & 0x01)
		    {
		        case 0:
		            return true;
		        default:
                    LogForDogCheck.warn(string.Format("Super dog: generator io not support({0})", keyData.Reserve3), strLogSource);
                    return false;
		    }
		}

		/// <summary>
		/// Returns Reserve3 as decimal text, the same field whose bit 0 VerifyGENIO tests. "112" is
		/// returned under unlimited usage, and "0" when there is no key data.
		/// </summary>
		public string VerifyUMC()
		{
            if (HaspDog.Instance.IsUnlimitedUsage)
            {
                return "112";
            }
			KeyData keyData = null;
			SuperDog.Instance.VerifyFeatureList(2, out keyData);
			if (keyData == null)
			{
				LogForDogCheck.error("Super dog: umc not support -> (Key data is null)", strLogSource);
				return "0";
			}

			LogForDogCheck.info(string.Format("Super dog: umc data: {0}", keyData.Reserve3), strLogSource);

			return keyData.Reserve3.ToString();
		}

		/// <summary>
		/// 是否支持拼接
		/// </summary>
		public bool VerifySTITCH(bool bPrompt)
		{
			bool ret = SuperDog.Instance.VerifyFeature(1006);
			if (!ret)
			{
				LogForDogCheck.error("Super dog: stitch not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}

			return ret;
		}

		/// <summary>
		/// 是否支持手动拼接
		/// </summary>
		public bool VerifyManualSTITCH(bool bPrompt)
		{
			bool ret = SuperDog.Instance.VerifyFeature(42);//特殊授权
			if (!ret)
			{
				LogForDogCheck.error("Super dog: manual stitch not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}

			return ret;
		}

		/// <summary>
		/// 是否支持双能
		/// </summary>
		public bool VerifyDE(bool bPrompt)
		{
			bool ret = SuperDog.Instance.VerifyFeature(1007);
			if (!ret)
			{
				LogForDogCheck.error("Super dog: dual energy not support", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}

			return ret;
		}

		public bool VerifyReport()
		{
		    if (HaspDog.Instance.IsUnlimitedUsage)
		    {
		        return false;
		    }

			KeyData keyData = null;
			// When not unlimited, the result is true only when Reserve4 is exactly 1.
			SuperDog.Instance.VerifyFeatureList(2, out keyData);
			if (keyData == null)
			{
				LogForDogCheck.error("Super dog: report not support -> (Key data is null)", strLogSource);
				return false;
			}

		    return keyData.Reserve4 == 1;
		}

		/// <summary>
		/// 是否有权访问该语言
		/// </summary>
		public bool VerifyLanguage(bool bPrompt)
		{
            // Starts as allowed, so the method fails only in the two explicit branches below.
            bool ret = true;
            if (HaspDog.Instance.IsUnlimitedUsage)
            {
                ret = true;
            }
            else
            {
                KeyData keyData = null;
                SuperDog.Instance.VerifyFeatureList(2, out keyData);
                if (keyData == null)
                {
                    LogForDogCheck.error("Super dog: Language limited -> (Key data is null)", strLogSource);
                    ret = false;
                }
                else if ((keyData.Reserve6 & 0x01) == 0x01) 
                {
                    if (VerifyNavigateInvalidChn())
                    {
                        // The prompt is shown only in this branch. A missing key data record
                        // returns false without a message box.
                        if (bPrompt)
                            System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_Unsupported"],
                                DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);

                        ret = false;
                        LogForDogCheck.info(string.Format("Super dog: Language limited -> (Key data: {0})", keyData.Reserve6), strLogSource);
                    }
                }
                else
                {
                    ret = true;//不长在列，ret = true，继续其他判断
                }
            }
            return ret;
		}

        /// <summary>
        /// Returns true if any of the seven navigation-button resource strings fails
        /// IsChineseString. It is used to tell whether the loaded UI language is not Chinese.
        /// </summary>
        private bool VerifyNavigateInvalidChn()
        {
            List<string> Navigates = new List<string>() { DROCUMResource["Navigate_Btn_System"], DROCUMResource["Navigate_Btn_Work"], 
                DROCUMResource["Navigate_Btn_Exam"], DROCUMResource["Navigate_Btn_Process"],  DROCUMResource["Navigate_Btn_Stitch"], 
                DROCUMResource["Navigate_Btn_Output"], DROCUMResource["Navigate_Btn_Exit"] };
            return Navigates.Exists((string nav) =>
                {
                    return !CommonMethod.EncodeControl.Instance.IsChineseString(nav);
                });
        }

		/// <summary>
		/// 是否有权访问该版本
		/// </summary>
		public bool VerifyKeyFile(bool bPrompt)
		{
		    bool verifyRet = false;
            // Either unlimited usage or bit 7 of Reserve6 (see SuperDongleSpecialCase) skips the
            // key-file hash comparison.
            if (HaspDog.Instance.IsUnlimitedUsage || this.SuperDongleSpecialCase())
			{
				verifyRet = true;
			}
			else
			{
			    string tmp_KeyFileHashString = string.Empty;
			    // The runtime component list lives under the application start path, not the
			    // working directory.
			    string keyFileHashName = System.IO.Path.Combine(ConfigManager.AppStartPath, @"conf\RuntimeComponent.xml"); //KeyFile Name
			    string VSCode = string.Empty;
			    string lanCode = ConfigManager.DROCTheme["DefaultLanguageType"]; //default	language	
			    // Load system language type and KeyFile
			    var xdoc = System.Xml.Linq.XDocument.Load(keyFileHashName);
                // If any RCConfig entry has lan="00", that entry is used whatever
                // DefaultLanguageType says.
                var es = xdoc.Descendants("RCConfig").Where(item => item.Attribute("lan").Value == "00").ToList(); //EN KeyFile is First
			    if (es.Count > 0) lanCode = "00";
			    if (!string.IsNullOrEmpty(lanCode) && System.IO.File.Exists(keyFileHashName))
			    {
			        // Load KeyFile
			        xdoc = System.Xml.Linq.XDocument.Load(keyFileHashName);
			        // Exactly one RCConfig must match the chosen language. None, or more than one,
			        // ends in failure.
			        es = xdoc.Descendants("RCConfig").Where(item => item.Attribute("lan").Value == lanCode).ToList(); //Load VSCode & KeyFile
			        if (es.Count == 1)
			        {
			            // rcfile layout: one start-code character, then the two-character language
			            // code, then an encoded file name. For rcfile "100abc", the start code is
			            // "1", the language is "00", and "abc" is decoded.
			            VSCode = es[0].Attribute("rcfile").Value; 
			            var VSCodeStart = VSCode.Substring(0, 1); //DROC Start CODE
			            var VSCodelan = VSCode.Substring(1, 2); // language CODE	
			            // The language embedded in rcfile must match the selected language,
			            // ignoring case.
			            if (VSCodelan.ToLower() == lanCode.ToLower())
			            {
			                VSCode = VSCode.Substring(3, VSCode.Length - 3); // remove start code and language code					
			                List<string> files = new List<string>();
			                // The decoded name is resolved against AppStartPath. This is the file
			                // whose text must contain the expected hash.
			                VSCode = System.IO.Path.Combine(ConfigManager.AppStartPath, CommonMethod.EncodeControl.Instance.DecodeString(VSCode));
			                if (!string.IsNullOrEmpty(VSCode) && System.IO.File.Exists(VSCode))
			                {
			                    // Each File child holds an encoded path, decoded and resolved the
			                    // same way. Their combined hash is what gets checked.
			                    files = es[0].Elements("File").Select((file) =>
			                        {
			                            return System.IO.Path.Combine(ConfigManager.AppStartPath, CommonMethod.EncodeControl.Instance.DecodeString(file.Value));
			                        }).ToList();

			                    string startHashCode = string.Empty;
			                    // Start code "1" selects the GetKeyFilesHash overload called with
			                    // true; any other start code uses the default call.
			                    if (VSCodeStart == "1")
			                    {
			                        startHashCode = VSCodeStart + VSCodelan + CommonMethod.EncodeControl.Instance.GetKeyFilesHash(files, true);
			                    }
			                    else
			                    {
			                        startHashCode = VSCodeStart + VSCodelan + CommonMethod.EncodeControl.Instance.GetKeyFilesHash(files);
			                    }
			                    // Passes only if the expected string (start code, language code,
			                    // then hash) appears somewhere in the rcfile text. A config with
			                    // no File elements always fails.
			                    verifyRet = files.Count > 0 ? System.IO.File.ReadAllText(VSCode).Contains(startHashCode) : false;
			                }
			            }
			            else
			            {
			                verifyRet = false;
			            }
			        }
			        else
			        {
			            verifyRet = false;
			        }
			    }
			    else
			    {
			        verifyRet = false;
			    }
			}

			// One log entry and one optional prompt cover every failure path above.
			if (!verifyRet)
			{
				LogForDogCheck.info("Super dog: Version limited", strLogSource);
				if (bPrompt)
					System.Windows.Forms.MessageBox.Show(DROCUMResource["CheckLicense_DogCheck_NOKEY"],
					    DROCUMResource["MessageBox_DROC_Alert"], System.Windows.Forms.MessageBoxButtons.OK);
			}
			return verifyRet;
		}

		/// <summary>
		/// BugID:4753,获取OEM客户ID
		/// </summary>
		public string GetOEMID()
		{
			string ret = string.Empty;
			KeyData keyData = null;

		    // OEMSN as text, or an empty string when the dongle returns no key data.
		    SuperDog.Instance.VerifyFeatureList(2, out keyData);
		    if (keyData != null)
		    {
		        ret = keyData.OEMSN.ToString();
		    }

		    return ret;
		}

		/// <summary>
		/// 超级加密狗且无限制
		/// </summary>
		private bool SuperDongleSpecialCase()
		{
			bool ret = false;

		    if (HaspDog.Instance.IsUnlimitedUsage)
			{
				ret = true;
			}
		    else
		    {
		        KeyData keyData = null;
		        SuperDog.Instance.VerifyFeatureList(2, out keyData);
		        if (keyData == null)
		        {
		            LogForDogCheck.error("Super dog: Not licensed -> (Key data is null)", strLogSource);
		            ret = false;
		        }
		        else
		        {
		            // Tests bit 7 of Reserve6. After masking, the value is either 0 or 128, so >=
		            // 128 means the bit is set. For example, Reserve6 = 129 also sets the
		            // language-restriction bit used by VerifyLanguage.
		            ret = (keyData.Reserve6 & 128) >= 128;
		        }
		    }

		    return ret;
		}
        /// <summary>
        /// DROC 界面中，探测器类型和授权号的映射
        /// </summary>
        private string GetDetectorLicenseCode(string panelType)
        {
            try
            {
                foreach (var kv in DetectorLicenseMapping)
                {
                    if (kv.Key.ToUpperInvariant() == panelType.ToUpperInvariant())
                    {
                        return kv.Value;
                    }
                }
                return "";
            }
            catch (Exception err)
            {
                LogForDogCheck.error(err.ToString(), strLogSource);
                return "";
            }
        }

        /// <summary>
        /// 返回探测器的 pannelID 至 当前代码约定的厂商授权信息
        /// </summary>
        private string GetDetectorCorpLicenseCode(string panelID)
        {
            try
            {
                foreach (var kv in DetectorLicenseMapping)
                {
                    if (kv.Value == panelID)
                    {
                        return kv.Key;
                    }
                }
                return "";
            }
            catch (Exception err)
            {
                LogForDogCheck.error(err.ToString(), strLogSource);
                return "";
            }
        }

        /// <summary>
        /// Localised strings for the message-box texts and captions, and for the navigation labels
        /// tested by VerifyNavigateInvalidChn.
        /// </summary>
        private AppSettingClass DROCUMResource
        {
            get
            {
                return ConfigManager.DROCUMResource;
            }
        }

        private ILogger LogForDogCheck
        {
            get
            {
                return Loggers.LogForDogCheck;
            }
        }

        /// <summary>
        /// Number of days taken from system configuration. Any lookup or conversion failure gives
        /// 3.
        /// </summary>
        private int RemainingDaysGiveExpiredPrompt
        {
            get
            {
                try
                {
                    return Convert.ToInt32(ConfigManager.SystemConfig["CheckLicense_GiveExpiredPrompt_RemainingDays"]);
                }
                catch
                {
                    return 3;
                }
            }
        }
	}
}
