/*
 * Groups flat protocol items, each one view with an optional procedure and a Guid, into groups of
 * views by procedure. It also supplies the body-diagram image and the hit rectangles used by the
 * virtual-man pickers. The three configuration flags are static fields, read once when the type is
 * first used, and GetProtocolGroupList chooses its matching rule from them. BELROREL_PROTOCOL_INFO
 * is the input item, BELROREL_PROTOCOL_GROUP is the output, and BELROREL_PROTOCOL_MODE holds the
 * value that the mode setting is compared with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public class ProtocolOperation
    {
        #region 协议页分组

        /// <summary>
        /// True when the NewPatient_ProtocolMode setting matches ProcedureMode; the child diagram
        /// uses it to choose procedure body parts over view body parts.
        /// </summary>
        public static bool IsProcedureMode = ConfigManager.SystemConfig["NewPatient_ProtocolMode"].TrimEqualNoCase(BELROREL_PROTOCOL_MODE.ProcedureMode);
        /// <summary>
        /// When set, this takes precedence over the stitch flag below, and every item is matched by
        /// both Guid and procedure code.
        /// </summary>
        public static bool IsOneProcedureOneStudy = ConfigManager.SystemConfig["AddProtocol_OneProcedureOneStudy"].Ex_IsYes();
        /// <summary>
        /// Only consulted when IsOneProcedureOneStudy is false; items whose procedure type is
        /// "stitch" in any case are then matched separately.
        /// </summary>
        public static bool IsOneStitchProcdedureOneStudy = ConfigManager.SystemConfig["AddProtocol_OneStitchProcedureOneStudy"].Ex_IsYes();
        public static bool IsEditViewFun = false;

        /// <summary>
        /// Consumes the list: grouped items are removed, so it is empty on return. Returns null,
        /// not an empty list, for null or empty input. Each pass seeds a group from the first
        /// remaining item, and the seed meets its own test in every branch, so each pass shrinks
        /// the list. Groups come out in the order their seeds appear.
        /// </summary>
        public static List<BELROREL_PROTOCOL_GROUP> GetProtocolGroupList(List<BELROREL_PROTOCOL_INFO> listProtocol)
        {
            if (listProtocol == null || listProtocol.Count == 0)
            {
                return null;
            }
            List<BELROREL_PROTOCOL_GROUP> resultList = new List<BELROREL_PROTOCOL_GROUP>();

            while (listProtocol.Count > 0)
            {
                string strGuid = "";
                string procedureCode = "";
                strGuid = listProtocol[0].Guid;
                if (listProtocol[0].ProcedureInfo != null)
                {
                    procedureCode = listProtocol[0].ProcedureInfo.strProcedureCode;
                }

                BELROREL_PROTOCOL_GROUP protocolGroup = new BELROREL_PROTOCOL_GROUP()
                {
                    ProcedureInfo = listProtocol[0].ProcedureInfo,
                    ViewInfoList = new List<Views>()
                };

                // The scan starts at 0 so the seed itself is added; i-- after each RemoveAt keeps
                // the index on the item that slid into the freed slot.
                for (int i = 0; i < listProtocol.Count; i++)
                {
                    // Example: items (g1,P1),(g1,P2),(g1,P1) give two groups, P1 with two views
                    // and then P2 with one.
                    if (IsOneProcedureOneStudy)
                    {
                        // Items without a procedure code are grouped only with each other, and Guid is
                        // ignored for them. Items with a procedure must match both the seed's Guid
                        // and its procedure code.
                        if (!string.IsNullOrEmpty(procedureCode) && listProtocol[i].ProcedureInfo != null)
                        {
                            // Both comparisons are ordinal and case-sensitive.
                            if (strGuid.Equals(listProtocol[i].Guid) && procedureCode.Equals(listProtocol[i].ProcedureInfo.strProcedureCode))
                            {
                                protocolGroup.ViewInfoList.Add(listProtocol[i].ViewInfo);
                                listProtocol.RemoveAt(i);
                                i--;
                            }
                        }
                        else if (string.IsNullOrEmpty(procedureCode) && (listProtocol[i].ProcedureInfo == null || string.IsNullOrEmpty(listProtocol[i].ProcedureInfo.strProcedureCode)))
                        {
                            protocolGroup.ViewInfoList.Add(listProtocol[i].ViewInfo);
                            listProtocol.RemoveAt(i);
                            i--;
                        }
                    }
                    else if (IsOneStitchProcdedureOneStudy && listProtocol[i].ProcedureInfo != null && listProtocol[i].ProcedureInfo.strProcedureType.ToLower().Equals("stitch")) //“一协议项多检查”情况下，拼接协议项的单独处理
                    {
                        // A stitch item joins when it has the seed's Guid and either the very same
                        // ProcedureInfo object or the seed's non-empty procedure code.
                        if (strGuid.Equals(listProtocol[i].Guid) && (listProtocol[i].ProcedureInfo == protocolGroup.ProcedureInfo || !string.IsNullOrEmpty(procedureCode) && procedureCode.Equals(listProtocol[i].ProcedureInfo.strProcedureCode)))
                        {
                            protocolGroup.ViewInfoList.Add(listProtocol[i].ViewInfo);
                            listProtocol.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        // Items reaching here join the current group unconditionally, so with both
                        // flags off the whole list becomes one group; with only the stitch flag
                        // on, every non-stitch item lands in the first group.
                        protocolGroup.ViewInfoList.Add(listProtocol[i].ViewInfo);
                        listProtocol.RemoveAt(i);
                        i--;
                    }
                }
                // The group's ProcedureInfo is its seed's, even when that is null.
                resultList.Add(protocolGroup);
            }

            return resultList;
        }

        public static string GetGuidOfProtocol()
        {
            return Guid.NewGuid().ToString();
        }

        public static string GetVirtualManImage(BELROREL_WORK work)
        {
            if (work == null)
            {
                return Constants.MediumManImgPath;
            }
            else
            {
                // Only the exact string "F" selects the woman image; a null work, any other value
                // or another case gets the man image.
                if (work.PatientSex == "F")
                {
                    return Constants.MediumWomanImgPath;
                }
                else
                {
                    return Constants.MediumManImgPath;
                }
            }
        }
                
        /// <summary>
        /// Rectangles are in diagram pixel coordinates and are keyed by new BELROREL_BODY instances
        /// on every call, so lookups need the caller's own key objects unless BELROREL_BODY
        /// overrides equality. Some areas overlap; for example, ELBOW (200–230 on x, 190–240 on y)
        /// overlaps ABDOMEN at x 200.
        /// </summary>
        public static Dictionary<BELROREL_BODY, RectangleF> GetViewHotAreas()
        {
            // Each call builds a new dictionary with labels looked up from DROCUMResource, so
            // callers may change it freely.
            var appSetting = ConfigManager.DROCUMResource;
            var GrayRectangles = new Dictionary<BELROREL_BODY, RectangleF>()
            {
                {new BELROREL_BODY("HEAD" ,appSetting["VirtualMan_Btn_VHead"]), new RectangleF(110, 0, 60, 70)},
                {new BELROREL_BODY("NECK" ,appSetting["VirtualMan_Btn_VNeck"]), new RectangleF(110, 80, 60, 25)},
                {new BELROREL_BODY("SHOULDER" ,appSetting["VirtualMan_Btn_VShoulder"]), new RectangleF(60, 105, 160, 15)},
                {new BELROREL_BODY("RIBS" ,appSetting["VirtualMan_Btn_VRibs"]), new RectangleF(80, 120, 40, 80)},
                {new BELROREL_BODY("CHEST" , appSetting["VirtualMan_Btn_VChest"]), new RectangleF(160, 120, 40, 80)},
                {new BELROREL_BODY("TSPINE" , appSetting["VirtualMan_Btn_VTSpine"]), new RectangleF(120, 120, 40, 80)},
                {new BELROREL_BODY("ARM" , appSetting["VirtualMan_Btn_VArm"]), new RectangleF(40, 120, 40, 180)},
                {new BELROREL_BODY("LSPINE" , appSetting["VirtualMan_Btn_VLSpine"]), new RectangleF(90, 200, 50, 70)},
                {new BELROREL_BODY("ABDOMEN" , appSetting["VirtualMan_Btn_VAbdomen"]), new RectangleF(140, 200, 50, 70)},
                {new BELROREL_BODY("ELBOW" , appSetting["VirtualMan_Btn_VElbow"]), new RectangleF(200, 190, 30, 50)},
                {new BELROREL_BODY("HAND" , appSetting["VirtualMan_Btn_VHand"]), new RectangleF(220, 300, 50, 50)},
                {new BELROREL_BODY("PELVIS" , appSetting["VirtualMan_Btn_VPelvis"]), new RectangleF(80, 270 ,100, 40)},
                {new BELROREL_BODY("LEG" , appSetting["VirtualMan_Btn_VLeg"]), new RectangleF(80, 310, 50, 320)},
                {new BELROREL_BODY("HIP" , appSetting["VirtualMan_Btn_VHip"]), new RectangleF(140, 310, 60, 100)},
                {new BELROREL_BODY("KNEE" , appSetting["VirtualMan_Btn_VKnee"]), new RectangleF(150, 410, 50, 80)},
                {new BELROREL_BODY("FOOT" , appSetting["VirtualMan_Btn_VFoot"]), new RectangleF(165, 580, 40, 80)}
            };
            return GrayRectangles;

        }

        /// <summary>
        /// Procedure-mode counterpart with six coarser regions; SKULL reuses HEAD's rectangle and
        /// LOWER LIMB reuses LEG's. UPPER LIMB (x 10–90, y 120–380) and LOWER LIMB (x 80–130, y
        /// 310–630) share the block x 80–90, y 310–380.
        /// </summary>
        public static Dictionary<BELROREL_BODY, RectangleF> GetProceudreHotAreas()
        {
            var appSetting = ConfigManager.DROCUMResource;
            var GrayRectangles = new Dictionary<BELROREL_BODY, RectangleF>()
            {
                {new BELROREL_BODY("SKULL", appSetting["VirtualMan_Btn_PSkull"]), new RectangleF(110, 0, 60, 70)}, //头
                {new BELROREL_BODY("SPINE", appSetting["VirtualMan_Btn_PSpine"]), new RectangleF(120, 120, 40, 100)}, //脊柱
                {new BELROREL_BODY("THORAX", appSetting["VirtualMan_Btn_PThorax"]), new RectangleF(90, 120, 30, 70)}, //胸
                {new BELROREL_BODY("ABDOMEN", appSetting["VirtualMan_Btn_PAbdomen"]), new RectangleF(145, 200, 45, 70)}, //腹
                {new BELROREL_BODY("UPPER LIMB", appSetting["VirtualMan_Btn_PUpperExtremities"]), new RectangleF(10, 120, 80, 260)}, //上肢
                {new BELROREL_BODY("LOWER LIMB", appSetting["VirtualMan_Btn_PDownExtremities"]), new RectangleF(80, 310, 50, 320)} //下肢
            };
            return GrayRectangles;
        }

        #endregion
    }

    /// <summary>
    /// ProcedureMode is the value IsProcedureMode compares the mode setting against.
    /// </summary>
    public class BELROREL_PROTOCOL_MODE
    {
        public const string ProcedureMode = "PROCEDURE";
        public const string ViewMode = "VIEW";
    }

    /// <summary>
    /// When either grouping flag is on, GetProtocolGroupList calls Equals on the seed's Guid, so
    /// Guid must not be null; it defaults to an empty string.
    /// </summary>
    public class BELROREL_PROTOCOL_INFO
    {
        public string Guid = "";
        public NameDescription ProcedureInfo;
        public Views ViewInfo;
    }

    /// <summary>
    /// Output of GetProtocolGroupList: one procedure, possibly null, and the views grouped under it
    /// in input order.
    /// </summary>
    public class BELROREL_PROTOCOL_GROUP
    {
        public NameDescription ProcedureInfo;
        public List<Views> ViewInfoList;
    }
}
