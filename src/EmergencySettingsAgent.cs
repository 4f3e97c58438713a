/*
 * Reads and writes emergency auto-registration settings: default prefix, prefix list, default
 * protocol, and initial and current numbers. Every value passes through one shared settings
 * object; setters change it in memory, and only Commit writes it out through ConfigManager. The
 * protocol is stored as a comma list of procedure codes paired by index with a semicolon list of
 * view groups, or as a plain comma list of views when procedure mode is off. LoadProtocol turns
 * the stored IDs into image viewers, and LoadProtocolForSimplifiedDROC returns the protocol
 * records instead. SaveProtocol writes the same formats that both loaders read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrorel.Library.CommonLib;
using Belrorel.Library.MVC.UI;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;


namespace Belrorel.Library.MVC
{
    public static class EmergencySettingsAgent
    {
        #region Implementation

        private const string strLogSource = "DROC.EmergencySetting";

        /// <summary>
        /// Captured once when the type initializes, so every getter and setter works on this same
        /// instance until Commit saves it.
        /// </summary>
        private static readonly AppSettingClass AutoRegistConf = ConfigManager.AutoRegistConf;

        #endregion

        public static string LoadDefaultPrefix()
        {
            return AutoRegistConf["DefaultPrefix"];
        }

        public static void SaveDefaultPrefix(string prefix)
        {
            Loggers.LogForWorkFlow.info("DefaultPrefix: " + prefix, strLogSource);

            AutoRegistConf["DefaultPrefix"] = prefix;
        }

        public static string[] LoadPrefixList()
        {
            // An empty stored value yields a one-element array holding an empty string.
            return AutoRegistConf["PrefixList"].Split(',');
        }

        public static void SavePrefixList(IEnumerable<string> prefixList)
        {
            Loggers.LogForWorkFlow.info("Save prefix list", strLogSource);

            // Joins with commas; for example, ["A","B"] builds "A,B," and then becomes "A,B". An
            // empty list stores "".
            AutoRegistConf["PrefixList"] = prefixList.Aggregate("", (c, p) => c + p + ",").TrimEnd(',');
        }

        public static CommonLib.UIControl.ImageViewer[] LoadProtocol()
        {
            var result = new List<CommonLib.UIControl.ImageViewer>();
            if (ProtocolOperation.IsProcedureMode)
            {
                // Codes and view groups pair by position. For example, codes "P1,P2" with views
                // "V1,V2;V3" give P1 views V1 and V2, and P2 view V3.
                var arrProcedureCode = AutoRegistConf["DefaultProcedureCode"].Split(',');
                var arrViewsOfProcedureCode = AutoRegistConf["DefaultViewOfDefaultProcedureCode"].Split(';');
                // Split never returns an empty array, so this test always passes. A code with no
                // matching view group gets no views.
                if (arrProcedureCode.Length > 0 && arrViewsOfProcedureCode.Length > 0)
                {
                    for (var i = 0; i < arrProcedureCode.Length; i++)
                    {
                        // An unknown code yields null, so it is logged and skipped. Its view group
                        // is skipped with it, so later pairings stay aligned.
                        var procedureTable = ConfigManager.Procedure[arrProcedureCode[i]];
                        if (procedureTable == null)
                        {
                            Loggers.LogForWorkFlow.error(string.Format("Emergency procedure code not exist: {0}", arrProcedureCode[i]), strLogSource);
                            continue;
                        }
                        // A code with no group at its index gets an empty view list.
                        var viewIds = i < arrViewsOfProcedureCode.Length ? arrViewsOfProcedureCode[i].Split(',') : new string[0];
                        // Each procedure gets its own GUID, so its viewers are grouped apart. In
                        // non-procedure mode, one GUID covers all views.
                        var guid = ProtocolOperation.GetGuidOfProtocol();
                        result.AddRange(GetImageViewerFromViewIdArray(guid, viewIds, procedureTable));
                    }
                }
            }
            else    //not procedure mode
            {
                var viewIds = AutoRegistConf["DefaultView"].Split(',');

                var guid = ProtocolOperation.GetGuidOfProtocol();

                result.AddRange(GetImageViewerFromViewIdArray(guid, viewIds));
            }

            return result.ToArray();
        }

        public static CommonLib.UIControl.ImageViewer[] LoadProtocol(IEnumerable<BELROREL_PROTOCOL_INFO> list)
        {
            // Protocol entries for which GenerateImageViewer returns null are dropped, so the
            // result can be shorter than the input.
            return list.Select(CommonMethods.GenerateImageViewer).Where(i => i != null).Cast<CommonLib.UIControl.ImageViewer>().ToArray();
        }

        public static IEnumerable<BELROREL_PROTOCOL_INFO> LoadProtocolForSimplifiedDROC()
        {
            var result = new List<BELROREL_PROTOCOL_INFO>();
            if (ProtocolOperation.IsProcedureMode)
            {
                var arrProcedureCode = AutoRegistConf["DefaultProcedureCode"].Split(',');
                var arrViewsOfProcedureCode = AutoRegistConf["DefaultViewOfDefaultProcedureCode"].Split(';');
                if (arrProcedureCode.Length > 0 && arrViewsOfProcedureCode.Length > 0)
                {
                    for (var i = 0; i < arrProcedureCode.Length; i++)
                    {
                        var procedureTable = ConfigManager.Procedure[arrProcedureCode[i]];
                        // Unlike LoadProtocol, an unknown procedure code is skipped here without
                        // logging.
                        if (procedureTable == null)
                            continue;
                        var viewIds = i < arrViewsOfProcedureCode.Length ? arrViewsOfProcedureCode[i].Split(',') : new string[0];
                        var guid = ProtocolOperation.GetGuidOfProtocol();
                        result.AddRange(GetImageViewerFromViewIdArrayForSimplifiedDROC(guid, viewIds, procedureTable));
                    }
                }
            }
            else    //not procedure mode
            {
                var viewIds = AutoRegistConf["DefaultView"].Split(',');

                var guid = ProtocolOperation.GetGuidOfProtocol();

                result.AddRange(GetImageViewerFromViewIdArrayForSimplifiedDROC(guid, viewIds));
            }

            return result;
        }

        public static void SaveProtocol(IEnumerable<BELROREL_PROTOCOL_INFO> listProtocol)
        {
            // The flat protocol list is regrouped into procedure groups and ungrouped views before
            // serializing.
            var protocolGroup = ProtocolOperation.GetProtocolGroupList(listProtocol.ToList());

            var strProcedureCode = "";
            var strViewsOfProcedureCode = "";
            var strViews = "";
            foreach (var p in protocolGroup)
            {
                if (p.ProcedureInfo != null)
                {
                    strProcedureCode += p.ProcedureInfo.strProcedureCode + ",";
                    // Every procedure group adds one ";" group, empty when its view list is null,
                    // so the index pairing holds on load.
                    if (p.ViewInfoList != null)
                    {
                        // The views are appended to the running string. For example, P1 [V1,V2]
                        // then P2 [V3] builds "V1,V2;" and then "V1,V2;V3;".
                        strViewsOfProcedureCode = p.ViewInfoList.Aggregate(strViewsOfProcedureCode, (current, v) => current + v.ViewID + ",");
                        // TrimEnd removes only the trailing commas after the last group; earlier
                        // groups already end in ";".
                        strViewsOfProcedureCode = strViewsOfProcedureCode.TrimEnd(',');
                    }
                    strViewsOfProcedureCode += ";";
                }
                else if (p.ViewInfoList != null)
                {
                    // Views without a procedure all accumulate into one comma list.
                    strViews = p.ViewInfoList.Aggregate(strViews, (current, v) => current + v.ViewID + ",");
                }
            }
            // A key is written only when there is something to save, so a key with nothing new
            // keeps its old value.
            if (!string.IsNullOrEmpty(strProcedureCode))
            {
                AutoRegistConf["DefaultProcedureCode"] = strProcedureCode.TrimEnd(',');
                Loggers.LogForWorkFlow.info(string.Format("Default procedure code: {0}", strProcedureCode.TrimEnd(',')), strLogSource);
            }
            if (!string.IsNullOrEmpty(strViewsOfProcedureCode))
            {
                // Drops the final ";"; for example, "V1,V2;V3;" is stored as "V1,V2;V3".
                AutoRegistConf["DefaultViewOfDefaultProcedureCode"] = strViewsOfProcedureCode.Substring(0, strViewsOfProcedureCode.Length - 1);
                Loggers.LogForWorkFlow.info(string.Format("View of default procedure code: {0}", strViewsOfProcedureCode.Substring(0, strViewsOfProcedureCode.Length - 1)), strLogSource);
            }
            if (!string.IsNullOrEmpty(strViews))
            {
                AutoRegistConf["DefaultView"] = strViews.TrimEnd(',');
                Loggers.LogForWorkFlow.info(string.Format("Default view: {0}", strViews.TrimEnd(',')), strLogSource);
            }
        }

        public static string LoadInitialNumber()
        {
            return AutoRegistConf["InitialNumber"];
        }

        public static void SaveInitialNumber(string initialNum)
        {
            Loggers.LogForWorkFlow.info(string.Format("Initial number: {0}", initialNum), strLogSource);

            AutoRegistConf["InitialNumber"] = initialNum;
        }

        public static string LoadCurrentNumber()
        {
            return AutoRegistConf["CurrentNumber"];
        }

        public static void SaveCurrentNumber(string curNum)
        {
            Loggers.LogForWorkFlow.info(string.Format("Current number: {0}", curNum), strLogSource);

            AutoRegistConf["CurrentNumber"] = curNum;
        }

        /// <summary>
        /// Must be called after the Save methods; until then the changes live only in memory.
        /// </summary>
        public static void Commit()
        {
            ConfigManager.SaveAutoRegistConf(AutoRegistConf);
        }

        /// <summary>
        /// View IDs with no configured view are dropped. The query is lazy and runs when
        /// LoadProtocol's ToArray enumerates it.
        /// </summary>
        private static IEnumerable<CommonLib.UIControl.ImageViewer> GetImageViewerFromViewIdArray(string guid, IEnumerable<string> arrViewID, Procedure procedureTable = null)
        {
            var arrProtocolInfo = arrViewID.Select(
                viewID => new { viewID, ViewTable = ConfigManager.View[viewID] }).Where(a => a.ViewTable != null).Select(a =>
                                                                                     new BELROREL_PROTOCOL_INFO
                                                                                     {
                                                                                         Guid = guid,
                                                                                         ViewInfo = a.ViewTable,
                                                                                         ProcedureInfo =
                                                                                             procedureTable == null ? null : procedureTable.ToNameDescription()
                                                                                     });

            return LoadProtocol(arrProtocolInfo);
        }

        /// <summary>
        /// Returns a lazy query; the config lookups run when the caller's AddRange enumerates it.
        /// </summary>
        private static IEnumerable<BELROREL_PROTOCOL_INFO> GetImageViewerFromViewIdArrayForSimplifiedDROC(string guid, IEnumerable<string> arrViewID, Procedure p = null)
        {
            return arrViewID.Select(
                viewID => new { viewID, ViewTable = ConfigManager.View[viewID] }).Where(a => a.ViewTable != null).Select(a =>
                                                                                     new BELROREL_PROTOCOL_INFO
                                                                                     {
                                                                                         Guid = guid,
                                                                                         ViewInfo = a.ViewTable,
                                                                                         ProcedureInfo = p == null ? null : p.ToNameDescription()
                                                                                     });
        }
    }
}
