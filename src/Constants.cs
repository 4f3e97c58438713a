/*
 * Holds shared values for the UI and workflow layers: compile-time constants for length limits,
 * sizes, body-part and source codes, ports and style names, plus static members filled from
 * ConfigManager and from application paths. The three precision properties read configuration on
 * every access and fall back to a fixed number when the read or the conversion throws. The static
 * readonly fields read configuration once, during type initialization, and keep that value for the
 * life of the process. The image path fields are built by string concatenation onto two private
 * base folders, so those folders must be declared, and therefore initialized, before the fields
 * that use them.
 */
using System;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Constants
    /// </summary>
    public class Constants
    {
        #region PatientInfo
        /// <summary>
        /// Evaluates to 62; the PID limit below has the same value, and the comments limit
        /// evaluates to 10238.
        /// </summary>
        public const int PatientNameMaxLength = 31 * 2;
        public const int PatientPIDMaxLength = 31 * 2;
        public const int PatientAccMaxLength = 16;
        public const int PatientCommentsMaxLength = 5119 * 2;
        public const string PatientNameSeparator = "^";
        #endregion

        #region UCView
        /// <summary>
        /// Re-reads WorkFlowConfig on every get instead of caching, unlike the readonly fields of
        /// this class, so each caller sees the value present at that moment.
        /// </summary>
        public static int DapPrecision
        {
            get
            {
                try
                {
                    // Only an exception from the lookup or from Convert.ToInt32 reaches the
                    // fallback below; a null value does not throw and converts to 0, not to 4.
                    return Convert.ToInt32(ConfigManager.WorkFlowConfig["DapPrecision"]);
                }
                catch
                {
                    // Returned for a value that cannot be read or converted, for example "4.5"
                    // throws FormatException and the getter returns 4.
                    return 4;
                }
            }
        }

        /// <summary>
        /// Same pattern as DapPrecision, with the Exam_ExposureParamPrecision key and a fallback of
        /// 2; ExiPrecision below also falls back to 2.
        /// </summary>
        public static int ExpParamPrecision
        {
            get
            {
                try
                {
                    return Convert.ToInt32(ConfigManager.WorkFlowConfig["Exam_ExposureParamPrecision"]);
                }
                catch
                {
                    return 2;
                }
            }
        }

        public static int ExiPrecision
        {
            get
            {
                try
                {
                    return Convert.ToInt32(ConfigManager.WorkFlowConfig["ExiPrecision"]);
                }
                catch
                {
                    return 2;
                }
            }
        }

        /// <summary>
        /// 不良项的显示个数
        /// </summary>
        public const int nMaxRejectItemCount = 10;
        /// <summary>
        /// 评论的显示个数
        /// </summary>
        public const int nMaxCommentCount = 10;

        public const int WWWLStep = 100;
        public const int HDMode = 1024;
        public const int TopBottomMargin = 3;
        public const int LeftRightMargin = 6;
        public const int ScrollbarWidth = 24;
        #endregion

        #region ExamAgent

        #region 体位
        /// <summary>
        /// Values are fixed upper-case text, and two of them contain a space ("UPPER LIMB", "LOWER
        /// LIMB"), so any value compared against them must match that spelling exactly.
        /// </summary>
        public const string BP_SKULL = "SKULL";
        public const string BP_CSPINE = "CSPINE";
        public const string BP_SCAPULA = "SCAPULA";
        public const string BP_UPPERLIMB = "UPPER LIMB";
        public const string BP_THORAX = "THORAX";
        public const string BP_ABDOMEN = "ABDOMEN";
        public const string BP_PELVIS = "PELVIS";
        public const string BP_SPINE = "SPINE";
        public const string BP_LOWERLIMB = "LOWER LIMB";
        #endregion

        #region 图像来源
        /// <summary>
        /// One-letter string codes, one per source: worklist, local and remote.
        /// </summary>
        public const string RegSource_Worklist = "W";
        public const string RegSource_Local = "L";
        public const string RegSource_Remote = "R";
        #endregion

        /// <summary>
        /// Evaluated once at type initialization: true only when GenOprConf's GenState equals "0"
        /// and the Exam_DemoMode_ShowAPR value does not pass Ex_IsYes. For example GenState "1"
        /// gives false whatever the demo setting, and GenState "0" with the demo setting passing
        /// Ex_IsYes also gives false.
        /// </summary>
        public static readonly bool IsHideAPR =
            ((ConfigManager.GenOprConf["GenState"] == "0" &&
              !ConfigManager.WorkFlowConfig["Exam_DemoMode_ShowAPR"].Ex_IsYes()));

        /// <summary>
        /// Unlike IsHideAPR this is a writable static shared by the whole process, starting at
        /// false, and any code may change it at run time.
        /// </summary>
        public static bool IsInitiativeHideAPR = false;
        #endregion

        #region ExamForm
        public const int VirtualKeyboardDefaultHeight = 360;
        #endregion

        #region ReportManagerUC
        /// <summary>
        /// Read once during type initialization; because the field is readonly, no later change to
        /// Dap_Show is reflected here.
        /// </summary>
        public static readonly bool IsDAPShow =
            ConfigManager.WorkFlowConfig["Dap_Show"].Ex_IsYes();
        /// <summary>
        /// Display text looked up by key in the DROCUMResource table, read once like the fields
        /// around it.
        /// </summary>
        public static readonly string DapUnit =
            ConfigManager.DROCUMResource["Work_LsvItem_DAPUnit"];
        #endregion

        #region WorkReceiver
        public const string SendFileSCUPort = "5053";
        public const string PrintFilmSCUPort = "5054";
        #endregion

        #region StyleConstans
        /// <summary>
        /// Each value is a fixed key string, and the field name is a shortened form of it, e.g.
        /// Exam_SmallFocusStyle holds "Exam_BtnSmallFocusStyle", so search by the value when
        /// tracing where a style is defined.
        /// </summary>
        public const string NewPatient_PIDStyle = "NewPatient_LblPIDStyle";
        public const string Local_QueryDateStyle = "Local_BtnQueryDateStyle";
        public const string Exam_SmallFocusStyle = "Exam_BtnSmallFocusStyle";
        public const string Exam_BigFocusStyle = "Exam_BtnBigFocusStyle";
        public const string Exam_NormalExposeStyle = "Exam_BtnNormalExposeStyle";
        public const string Exam_ExposingStyle = "Exam_BtnExposingStyle";
        public const string Exam_DisableExposeStyle = "Exam_BtnDisableExposeStyle";
        public const string Exam_GeneratorStatus_SequenceBeginStyle = "Exam_BtnGeneratorStatus(SequenceBegin)Style";
        public const string Exam_GeneratorStatus_SequenceEndStyle = "Exam_BtnGeneratorStatus(SequenceEnd)Style";
        public const string Exam_GeneratorStatus_WarningStyle = "Exam_BtnGeneratorStatus(Warning)Style";
        public const string Exam_GeneratorStatus_ErrorStyle = "Exam_BtnGeneratorStatus(Error)Style";
        public const string Exam_GeneratorStatus_PrepareStyle = "Exam_BtnGeneratorStatus(Prepare)Style";
        public const string Exam_GeneratorStatus_ReadyStyle = "Exam_BtnGeneratorStatus(Ready)Style";
        public const string Exam_GeneratorStatus_XRayOnStyle = "Exam_BtnGeneratorStatus(XRayOn)Style";
        public const string Exam_DetectorStatus_ReadyStyle = "Exam_BtnDetectorStatus(Ready)Style";
        public const string Exam_DetectorStatus_BusyStyle = "Exam_BtnDetectorStatus(Busy)Style";
        public const string Exam_DetectorStatus_ErrorStyle = "Exam_BtnDetectorStatus(Error)Style";
        public const string Exam_DetectorStatus_InterruptStyle = "Exam_BtnDetectorStatus(Interrupt)Style";
        public const string Exam_XWindow05Style = "Exam_BtnXWindow05Style";
        public const string Exam_XWindow10Style = "Exam_BtnXWindow10Style";
        public const string Exam_XWindow15Style = "Exam_BtnXWindow15Style";
        public const string Exam_XWindow20Style = "Exam_BtnXWindow20Style";
        public const string Exam_XWindow23Style = "Exam_BtnXWindow23Style";
        public const string Exam_XWindow32Style = "Exam_BtnXWindow32Style";
        public const string Exam_XWindow40Style = "Exam_BtnXWindow40Style";
        public const string Exam_XWindowDefaultStyle = "Exam_BtnXWindowDefaultStyle";
        public const string Process_MaskStyle = "Process_BtnMaskStyle";
        public const string Process_RemoveMaskStyle = "Process_BtnRemoveMaskStyle";
        public const string View_OriginalSizeStyle = "View_BtnOriginalSizeStyle";
        public const string View_FitWindowStyle = "View_BtnFitWindowStyle";
        public const string View_ArchiveNodeStyle = "View_BtnArchiveNodeStyle";
        public const string Print_ShowLabelStyle = "Print_BtnShowLabelStyle";
        public const string Print_HideLabelStyle = "Print_BtnHideLabelStyle";
        public const string Cm_HardwareStatus_ReadyStyle = "CommonMessage_UcHardwareStatus_ReadyStyle";
        public const string Cm_HardwareStatus_BusyStyle = "CommonMessage_UcHardwareStatus_BusyStyle";
        public const string Cm_NetworkStatus_NormalStyle = "CommonMessage_UcNetworkStatus_NormalStyle";
        public const string Cm_NetworkStatus_AbnormalStyle = "CommonMessage_UcNetworkStatus_AbnormalStyle";
        public const string Cm_DiskSpace01Style = "CommonMessage_UcDiskSpace01Style";
        public const string Cm_DiskSpace02Style = "CommonMessage_UcDiskSpace02Style";
        public const string Cm_DiskSpace03Style = "CommonMessage_UcDiskSpace03Style";
        public const string Cm_DiskSpace04Style = "CommonMessage_UcDiskSpace04Style";
        public const string Cm_DiskSpace05Style = "CommonMessage_UcDiskSpace05Style";
        public const string Cm_ErrorStyle = "CommonMessage_UcErrorStyle";
        public const string Cm_NoErrorStyle = "CommonMessage_UcNoErrorStyle";
        public const string Cm_WarningStyle = "CommonMessage_UcWarningStyle";
        public const string Cm_NoWarningStyle = "CommonMessage_UcNoWarningStyle";
        public const string Cm_MobileDisk_AbnormalStyle = "CommonMessage_UcMobileDiskAbnormalStyle";
        public const string Cm_MobileDisk_NormalStyle = "CommonMessage_UcMobileDiskNormalStyle";
        public const string Cm_GeneratorBattery01Style = "CommonMessage_UcGeneratorBattery01Style";
        public const string Cm_GeneratorBattery02Style = "CommonMessage_UcGeneratorBattery02Style";
        public const string Cm_GeneratorBattery03Style = "CommonMessage_UcGeneratorBattery03Style";
        public const string Cm_GeneratorHU01Style = "CommonMessage_UcGeneratorHU01Style";
        public const string Cm_GeneratorHU02Style = "CommonMessage_UcGeneratorHU02Style";
        public const string Cm_GeneratorHU03Style = "CommonMessage_UcGeneratorHU03Style";
        public const string Cm_GeneratorTemp01Style = "CommonMessage_UcGeneratorTemp01Style";
        public const string Cm_GeneratorTemp02Style = "CommonMessage_UcGeneratorTemp02Style";
        public const string Cm_GeneratorTemp03Style = "CommonMessage_UcGeneratorTemp03Style";
        public const string Cm_DetectorTemp_TooHighStyle = "CommonMessage_UcDetectorTemp_TooHighStyle";
        public const string Cm_DetectorTemp_HighStyle = "CommonMessage_UcDetectorTemp_HighStyle";
        public const string Cm_DetectorTemp_NormalStyle = "CommonMessage_UcDetectorTemp_NormalStyle";
        public const string Cm_DetectorTemp_TooLowStyle = "CommonMessage_UcDetectorTemp_TooLowStyle";
        public const string Cm_DetectorTemp_NAStyle = "CommonMessage_UcDetectorTemp_NAStyle";
        public const string Cm_DetectorTemp_CLEARStyle = "CommonMessage_UcDetectorTemp_CLEARStyle";
        /// <summary>
        /// The _B fields repeat the detector temperature states above with a _B suffix on both name
        /// and value; the panel battery and wifi sets below follow the same pairing.
        /// </summary>
        public const string Cm_DetectorTemp_TooHighStyle_B = "CommonMessage_UcDetectorTemp_TooHighStyle_B";
        public const string Cm_DetectorTemp_HighStyle_B = "CommonMessage_UcDetectorTemp_HighStyle_B";
        public const string Cm_DetectorTemp_NormalStyle_B = "CommonMessage_UcDetectorTemp_NormalStyle_B";
        public const string Cm_DetectorTemp_TooLowStyle_B = "CommonMessage_UcDetectorTemp_TooLowStyle_B";
        public const string Cm_DetectorTemp_NAStyle_B = "CommonMessage_UcDetectorTemp_NAStyle_B";
        public const string Cm_DetectorTemp_CLEARStyle_B = "CommonMessage_UcDetectorTemp_CLEARStyle_B";
        /// <summary>
        /// Battery levels run from 01 to 05 plus a separate 0 entry; the wifi set below uses the
        /// same numbering and adds a Disconnected state.
        /// </summary>
        public const string Cm_PanelBattery01Style = "CommonMessage_UcPanelBattery01Style";
        public const string Cm_PanelBattery02Style = "CommonMessage_UcPanelBattery02Style";
        public const string Cm_PanelBattery03Style = "CommonMessage_UcPanelBattery03Style";
        public const string Cm_PanelBattery04Style = "CommonMessage_UcPanelBattery04Style";
        public const string Cm_PanelBattery05Style = "CommonMessage_UcPanelBattery05Style";
        public const string Cm_PanelBattery0Style = "CommonMessage_UcPanelBattery0Style";
        public const string Cm_PanelBattery01Style_B = "CommonMessage_UcPanelBattery01Style_B";
        public const string Cm_PanelBattery02Style_B = "CommonMessage_UcPanelBattery02Style_B";
        public const string Cm_PanelBattery03Style_B = "CommonMessage_UcPanelBattery03Style_B";
        public const string Cm_PanelBattery04Style_B = "CommonMessage_UcPanelBattery04Style_B";
        public const string Cm_PanelBattery05Style_B = "CommonMessage_UcPanelBattery05Style_B";
        public const string Cm_PanelBattery0Style_B = "CommonMessage_UcPanelBattery0Style_B";
        public const string Cm_PanelWifi01Style = "CommonMessage_UcPanelWifi01Style";
        public const string Cm_PanelWifi02Style = "CommonMessage_UcPanelWifi02Style";
        public const string Cm_PanelWifi03Style = "CommonMessage_UcPanelWifi03Style";
        public const string Cm_PanelWifi04Style = "CommonMessage_UcPanelWifi04Style";
        public const string Cm_PanelWifi05Style = "CommonMessage_UcPanelWifi05Style";
        public const string Cm_PanelWifi0Style = "CommonMessage_UcPanelWifi0Style";
        /// <summary>
        /// The value of this entry and of its _B partner equals the field name itself rather than
        /// following the CommonMessage_Uc prefix used by the neighbouring entries.
        /// </summary>
        public const string Cm_PanelWifi_DisconnectedStyle = "Cm_PanelWifi_DisconnectedStyle";
        public const string Cm_PanelWifi01Style_B = "CommonMessage_UcPanelWifi01Style_B";
        public const string Cm_PanelWifi02Style_B = "CommonMessage_UcPanelWifi02Style_B";
        public const string Cm_PanelWifi03Style_B = "CommonMessage_UcPanelWifi03Style_B";
        public const string Cm_PanelWifi04Style_B = "CommonMessage_UcPanelWifi04Style_B";
        public const string Cm_PanelWifi05Style_B = "CommonMessage_UcPanelWifi05Style_B";
        public const string Cm_PanelWifi0Style_B = "CommonMessage_UcPanelWifi0Style_B";
        public const string Cm_PanelWifi_DisconnectedStyle_B = "Cm_PanelWifi_DisconnectedStyle_B";
        public const string Login_SwitchUserModeStyle = "Login_SwitchUserModeStyle";
        #endregion

        #region ImageProc

        /// <summary>
        /// Read once during type initialization; true only when Exam_AccessionNum_Visible passes
        /// Ex_IsYes.
        /// </summary>
        public static readonly bool IsAccNumShow = ConfigManager.WorkFlowConfig["Exam_AccessionNum_Visible"].Ex_IsYes();
        public static readonly bool IsUmcConnected = true;
        /// <summary>
        /// The waiting room and exam room flags come from WaitingRoomConf rather than
        /// WorkFlowConfig, each from its own key, and are fixed after type initialization.
        /// </summary>
        public static readonly bool IsWaitingRoomConnected = ConfigManager.WaitingRoomConf["Load_WaitingRoom_Module"].Ex_IsYes();
        public static readonly bool IsExamRoomConnected = ConfigManager.WaitingRoomConf["Load_ExamRoom_Module"].Ex_IsYes();
        
        /// <summary>
        /// AutoClipSize is display text from the resource table and Font is a font name from
        /// ImageProcControl; both are stored as read, with no conversion or fallback.
        /// </summary>
        public static readonly string AutoClipSize = ConfigManager.DROCUMResource["Process_ClipSize_Auto"];
        public static readonly string Font = ConfigManager.ImageProcControl["MarkFont"];
        /// <summary>
        /// Converted without a try/catch, unlike the precision properties: a non-numeric
        /// MarkFontSize throws inside the type initializer, which surfaces as a
        /// TypeInitializationException when static fields or properties of this class are used,
        /// while a null value gives 0.
        /// </summary>
        public static readonly int FontSize = Convert.ToInt32(ConfigManager.ImageProcControl["MarkFontSize"]);
        #endregion

        #region StudyStatus
        /// <summary>
        /// Column width for the patient name status icon; the lock, send, print and report regions
        /// below use the same width of 24.
        /// </summary>
        public const int PatientNameStatusWidth = 24;
        /// <summary>
        /// Ends with a directory separator, which lets file names be appended by plain
        /// concatenation: with startup folder S, ScheduledImgPath becomes
        /// S\Theme\Status\StudyStatus_scheduled.png on Windows. Static initializers run in textual
        /// order, so this field must stay above every field that concatenates onto it; placed below
        /// them, it would still be null when they run and they would hold only the bare file name.
        /// </summary>
        private static readonly string StatusImgPath =
            System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Theme", "Status") + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// the path of 计划中 Image
        /// </summary>
        public static readonly string ScheduledImgPath =
            StatusImgPath + "StudyStatus_scheduled.png";

        /// <summary>
        /// the path of 进行中 Image
        /// </summary>
        public static readonly string InProgressImgPath =
            StatusImgPath + "StudyStatus_inprogress.png";

        /// <summary>
        /// the path of 完成 Image
        /// </summary>
        public static readonly string CompletedImgPath =
            StatusImgPath + "StudyStatus_completed.png";

        /// <summary>
        ///  the path of 未曝光 Image
        /// </summary>
        public static readonly string DiscontinuedImgPath =
            StatusImgPath + "StudyStatus_discontinued.png";
        #endregion

        #region LockStatus
        public const int LockStatusWidth = 24;
        /// <summary>
        /// the path of 开锁 Image
        /// </summary>
        public static readonly string UnlockImgPath =
            StatusImgPath + "unlock.png";

        /// <summary>
        /// the path of 锁定 Image
        /// </summary>
        public static readonly string LockImgPath =
            StatusImgPath + "lock.png";
        #endregion

        #region SendStatus
        public const int SendStatusWidth = 24;
        /// <summary>
        /// the path of 完成 Image
        /// </summary>
        public static readonly string SendCompletedImgPath =
            StatusImgPath + "SendStatus_completed.png";

        /// <summary>
        /// the path of 失败 Image
        /// </summary>
        public static readonly string SendFailedImgPath =
            StatusImgPath + "SendStatus_failed.png";
        #endregion

        #region PrintStatus
        public const int PrintStatusWidth = 24;
        /// <summary>
        /// the path of 成功 Image
        /// </summary>
        public static readonly string PrintCompletedImgPath =
            StatusImgPath + "PrintStatus_completed.png";

        /// <summary>
        /// the path of 失败 Image
        /// </summary>
        public static readonly string PrintFailedImgPath =
            StatusImgPath + "PrintStatus_failed.png";
        #endregion

        #region ReportStatus
        public const int ReportStatusWidth = 24;
        /// <summary>
        /// the path of 审核 Image
        /// </summary>
        public static readonly string ReportAuditImgPath =
            StatusImgPath + "ReportStatus_audit.png";

        /// <summary>
        /// the path of 最终 Image
        /// </summary>
        public static readonly string ReportFinalImgPath =
            StatusImgPath + "ReportStatus_final.png";
        #endregion

        #region VirtualMan
        /// <summary>
        /// Built from WorkFlow.Instance.AppStylePath at type initialization, so it reflects the
        /// style path at the first use of this class and does not follow a later change of that
        /// path. Like StatusImgPath it ends in a separator and must stay declared above the fields
        /// that append to it. In this folder adult images use the s_ prefix, child images the c_
        /// prefix, and the Ct entries have no prefix.
        /// </summary>
        private static readonly string VirtualManImgPath =
            System.IO.Path.Combine(WorkFlow.Instance.AppStylePath, "skin", "patient") + System.IO.Path.DirectorySeparatorChar;

        /// <summary>
        /// the path of 男头 Image
        /// </summary>
        public static readonly string PatientHeadImgPath =
            VirtualManImgPath + "s_Head.png";

        /// <summary>
        /// the path of 男颈 Image
        /// </summary>
        public static readonly string PatientNeckImgPath =
            VirtualManImgPath + "s_Neck.png";

        /// <summary>
        /// the path of 男肩 Image
        /// </summary>
        public static readonly string PatientShoulderImgPath =
            VirtualManImgPath + "s_Showlder.png";

        /// <summary>
        /// the path of 男胸 Image
        /// </summary>
        public static readonly string PatientThoraxImgPath =
            VirtualManImgPath + "s_Thorax.png";

        /// <summary>
        /// the path of 男脊 Image
        /// </summary>
        public static readonly string PatientSpineImgPath =
            VirtualManImgPath + "s_Spine.png";

        /// <summary>
        /// the path of 男臂 Image
        /// </summary>
        public static readonly string PatientArmsImgPath =
            VirtualManImgPath + "s_Arms.png";

        /// <summary>
        /// the path of 男腹 Image
        /// </summary>
        public static readonly string PatientAbdomenImgPath =
            VirtualManImgPath + "s_Abdomen.png";

        /// <summary>
        /// the path of 男骨盆 Image
        /// </summary>
        public static readonly string PatientPelvisImgPath =
            VirtualManImgPath + "s_Pelvis.png";

        /// <summary>
        /// the path of 男腿 Image
        /// </summary>
        public static readonly string PatientLegsImgPath =
            VirtualManImgPath + "s_Legs.png";

        /// <summary>
        /// the path of 儿童头 Image
        /// </summary>
        public static readonly string ChildHeadImgPath =
            VirtualManImgPath + "c_Head.png";

        /// <summary>
        /// the path of 儿童颈 Image
        /// </summary>
        public static readonly string ChildNeckImgPath =
            VirtualManImgPath + "c_Neck.png";

        /// <summary>
        /// the path of 儿童肩 Image
        /// </summary>
        public static readonly string ChildShoulderImgPath =
            VirtualManImgPath + "c_Showlder.png";

        /// <summary>
        /// the path of 儿童胸 Image
        /// </summary>
        public static readonly string ChildThoraxImgPath =
            VirtualManImgPath + "c_Thorax.png";

        /// <summary>
        /// the path of 儿童脊 Image
        /// </summary>
        public static readonly string ChildSpineImgPath =
            VirtualManImgPath + "c_Spine.png";

        /// <summary>
        /// the path of 儿童臂 Image
        /// </summary>
        public static readonly string ChildArmsImgPath =
            VirtualManImgPath + "c_Arms.png";

        /// <summary>
        /// the path of 儿童腹 Image
        /// </summary>
        public static readonly string ChildAbdomenImgPath =
            VirtualManImgPath + "c_Abdomen.png";

        /// <summary>
        /// the path of 儿童骨盆 Image
        /// </summary>
        public static readonly string ChildPelvisImgPath =
            VirtualManImgPath + "c_Pelvis.png";

        /// <summary>
        /// the path of 儿童腿 Image
        /// </summary>
        public static readonly string ChildLegsImgPath =
            VirtualManImgPath + "c_Legs.png";

        /// <summary>
        /// the path of 头颅 Image
        /// </summary>
        public static readonly string CtSkullImgPath =
            VirtualManImgPath + "Skull.png";

        /// <summary>
        /// the path of 上肢 Image
        /// </summary>
        public static readonly string CtUpperLimbImgPath =
            VirtualManImgPath + "UpperLimb.png";

        /// <summary>
        /// the path of 胸部 Image
        /// </summary>
        public static readonly string CtThoraxImgPath =
            VirtualManImgPath + "Thorax.png";

        /// <summary>
        /// the path of 腹部 Image
        /// </summary>
        public static readonly string CtAbdomenImgPath =
            VirtualManImgPath + "Abdomen.png";

        /// <summary>
        /// the path of 脊柱 Image
        /// </summary>
        public static readonly string CtSpineImgPath =
            VirtualManImgPath + "Spine.png";

        /// <summary>
        /// the path of 下肢 Image
        /// </summary>
        public static readonly string CtLowerLimbImgPath =
            VirtualManImgPath + "LowerLimb.png";
        #endregion

        #region MediumMan
        /// <summary>
        /// Unlike the base folders above, Path.Combine here includes the file name, giving a
        /// complete file path directly; it is evaluated once from AppStylePath, like
        /// VirtualManImgPath.
        /// </summary>
        public static readonly string MediumManImgPath =
            System.IO.Path.Combine(WorkFlow.Instance.AppStylePath, "skin", "common", "VM_Man.png");
        public static readonly string MediumWomanImgPath =
            System.IO.Path.Combine(WorkFlow.Instance.AppStylePath, "skin", "common", "VM_Woman.png");
        #endregion
    }
}
