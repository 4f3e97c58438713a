/*
 * Defines public string constants that act as notification identifiers, grouped by comment
 * headings into areas such as navigation, work lists, exam, process, review, print and queue. The
 * class holds no state and has no methods. It only gives each notification one named value, so the
 * code that raises a notification and the code that handles it can refer to the same string.
 * Nearly every value repeats its constant's name, but a few do not, so any code that compares raw
 * strings must use the value, not the name. Because the members are const, C# copies their values
 * into each referencing assembly at compile time, so changing a value needs those assemblies
 * rebuilt.
 */
using System.Collections.Generic;

namespace Belrorel.Library.MVC
{
    ///<summary>
    ///Description: This is the NotificationType for the MVC lib.
    ///</summary>
    public class NotificationType
    {
        /// <summary>
        /// A notification is told apart only by its string value. A new constant therefore needs a
        /// value no other member uses, or two notifications would compare equal and could not be
        /// distinguished.
        /// </summary>
        public const string NT_CurrentWindow                    = "NT_CurrentWindow";
        public const string NT_WarningError                     = "NT_WarningError";
        public const string NT_DisconnectedDicomNodes           = "NT_DisconnectedDicomNodes";
        /// <summary>
        /// Success and failure of sending a file are two separate keys rather than one key with a
        /// status. Code that reacts to both outcomes has to match each string.
        /// </summary>
        public const string NT_SendFile_Successful              = "NT_SendFile_Successful";
        public const string NT_SendFile_Failed                  = "NT_SendFile_Failed";
        /// <summary>
        /// Printing a film follows the same split into a successful key and a failed key.
        /// </summary>
        public const string NT_PrintFilm_Successful             = "NT_PrintFilm_Successful";
        public const string NT_PrintFilm_Failed                 = "NT_PrintFilm_Failed";
        public const string NT_RefreshIcons                     = "NT_RefreshIcons";

        //Navigate
        public const string NT_Navigate_EnableWork              = "NT_Navigate_EnableWork";
        /// <summary>
        /// The Navigate block has one enable key and three disable keys. Work, exam and output each
        /// have their own disable value, while only work has an enable value in this class.
        /// </summary>
        public const string NT_Navigate_DisableWork             = "NT_Navigate_DisableWork";
        public const string NT_Navigate_DisableExam             = "NT_Navigate_DisableExam";
        public const string NT_Navigate_DisableOutput           = "NT_Navigate_DisableOutput";
        /// <summary>
        /// The logon-user keys (adjust, run as switch-user mode, switch) are three distinct
        /// strings, so each must be raised and matched on its own.
        /// </summary>
        public const string NT_AdjustLogonUser                  = "NT_AdjustLogonUser";
        public const string NT_RunAsSwitchUserMode              = "NT_RunAsSwitchUserMode";
        public const string NT_SwitchLogonUser                  = "NT_SwitchLogonUser";
        public const string NT_SetToFrontSystem                 = "NT_SetToFrontSystem";
        public const string NT_BringToFrontStationInformation   = "NT_BringToFrontStationInformation";
        public const string NT_RefreshUserManagement            = "NT_RefreshUserManagement";
        public const string NT_UserManagement_NewUser           = "NT_UserManagement_NewUser";
        public const string NT_UserManagement_EditUser          = "NT_UserManagement_EditUser";
        public const string NT_Statistic_ExportWorkInfo         = "NT_Statistic_ExportWorkInfo";

        //SystemManage
        public const string NT_EmergencySetting_ShowKeyBoard    = "NT_EmergencySetting_ShowKeyBoard";
        public const string NT_NewUser_ShowKeyBoard             = "NT_NewUser_ShowKeyBoard";

        //调整探测器
        public const string NT_DetectorCalibration_Start         = "NT_DetectorCalibration_Start";
        public const string NT_DetectorCalibrationImageInfo      = "NT_DetectorCalibrationImageInfo";
        public const string NT_AcceptDetectorCalibration         = "NT_AcceptDetectorCalibration";
        public const string NT_DetectorCalibrationFinished       = "NT_DetectorCalibrationFinished";
        public const string NT_RejectDetectorCalibration         = "NT_RejectDetectorCalibration";
        
        //Work
        public const string NT_LocalWorklistCommand              = "NT_LocalWorklistCommand";
        public const string NT_TodayWorklistCommand              = "NT_TodayWorklistCommand";
        /// <summary>
        /// The value does not match the constant name. NT_WorklistCommand holds
        /// "NT_RemoteWorklistCommand", so comparing against the text "NT_WorklistCommand" gives
        /// false. Only the constant itself, or the exact value, matches.
        /// </summary>
        public const string NT_WorklistCommand                   = "NT_RemoteWorklistCommand";
        public const string NT_PPACSWorklistCommand              = "NT_PPACSWorklistCommand";
        /// <summary>
        /// This value and the PPACS one above differ by one word, so the two work-list commands
        /// never compare equal.
        /// </summary>
        public const string NT_RemotePACSWorklistCommand = "NT_RemotePACSWorklistCommand";
        public const string NT_LocalWorksForWaitingRoom          = "NT_LocalWorksForWaitingRoom";
        public const string NT_RISWorksForWaitingRoom            = "NT_RISWorksForWaitingRoom";
        public const string NT_RefreshPPACSWorklist              = "NT_RefreshPPACSWorklist";

        //(NewPatient ==> Work)
        public const string NT_Work_PerformRefresh               = "NT_Work_PerformRefresh";
        public const string NT_RefreshNewPatient                 = "NT_RefreshNewPatient";
        public const string NT_SetToFrontNewPatient              = "NT_SetToFrontNewPatient";
        public const string NT_SearchHistoryList                 = "NT_SearchHistoryList";
        public const string NT_CurrentHistoryInfo                = "NT_CurrentHistoryInfo";

        //Local
        public const string NT_SetToFrontLocal                   = "NT_SetToFrontLocal";
        public const string NT_RefreshLocalWorklist              = "NT_RefreshLocalWorklist";
        public const string NT_LocalQueryCommand                 = "NT_LocalQueryCommand";
        public const string NT_Local_SetToolBarStatus            = "NT_Local_SetToolBarStatus";
        public const string NT_EditLocalWorklist                 = "NT_EditLocalWorklist";
        public const string NT_DeleteLocalWorklist               = "NT_DeleteLocalWorklist";
        public const string NT_ProtectLocalWorklist              = "NT_ProtectLocalWorklist";
        public const string NT_ExportLocalWorklist               = "NT_ExportLocalWorklist";
        public const string NT_SendLocalWorklist                 = "NT_SendLocalWorklist";
        public const string NT_Local_ShowKeyBoard                = "NT_Local_ShowKeyBoard";
        /// <summary>
        /// Local and RIS barcode keys are separate values. A handler matching one of them does not
        /// receive the other.
        /// </summary>
        public const string NT_LocalBarcode                      = "NT_LocalBarcode";
        public const string NT_RISBarcode                        = "NT_RISBarcode";
        /// <summary>
        /// Setting barcode focus is split by target as well, one value for the local list and one
        /// for the work list.
        /// </summary>
        public const string NT_SetFocusForBarcodeLocal           = "NT_SetFocusForBarcodeLocal";
        public const string NT_SetFocusForBarcodeWorklist        = "NT_SetFocusForBarcodeWorklist";
        public const string NT_Local_SendImages                  = "NT_Local_SendImages";
        public const string NT_Local_GetImagesCollection = "NT_Local_GetImagesCollection";        

        //Remote
        public const string NT_SetToFrontRemote                  = "NT_SetToFrontRemote";
        public const string NT_RefreshRemotePACSWorklist         = "NT_RefreshRemotePACSWorklist";
        public const string NT_RemoteQueryCommand                = "NT_RemoteQueryCommand";
        public const string NT_Remote_SetToolBarStatus           = "NT_Remote_SetToolBarStatus";
        /// <summary>
        /// Every ShowKeyBoard key in this class carries its own area's name in the value. A handler
        /// listening for one area's keyboard request does not see requests from the emergency
        /// setting, new user, local, remote or work-list keys.
        /// </summary>
        public const string NT_Remote_ShowKeyBoard               = "NT_Remote_ShowKeyBoard"; 

        //Work
        public const string NT_SetToFrontWorklist                = "NT_SetToFrontWorklist";
        public const string NT_RefreshWorklist                   = "NT_RefreshWorklist";
        public const string NT_WorklistQueryCommand              = "NT_WorklistQueryCommand";
        //Work
        public const string NT_Worklist_ShowKeyBoard             = "NT_Worklist_ShowKeyBoard";

        //Exam 
        public const string NT_SetToFrontExam                    = "NT_SetToFrontExam";
        /// <summary>
        /// Each RefreshXFromY key encodes both the area being refreshed and where the refresh comes
        /// from. The same refresh arriving from two sources therefore uses two different strings,
        /// and supporting a new source means adding a new constant. The Review, Print, Queue and
        /// Stitch blocks below follow the same scheme.
        /// </summary>
        public const string NT_RefreshExamFromWork               = "NT_RefreshExamFromWork";
        public const string NT_RefreshExamFromProcess            = "NT_RefreshExamFromProcess";
        public const string NT_RefreshExamFromReview             = "NT_RefreshExamFromReview";
        public const string NT_RefreshExamFromPrint              = "NT_RefreshExamFromPrint";
        public const string NT_RefreshExamFromQueue              = "NT_RefreshExamFromQueue";
        public const string NT_RefreshExamFromStitch             = "NT_RefreshExamFromStitch";
        public const string NT_RefreshExamFromDualEnergy         = "NT_RefreshExamFromDualEnergy";
        public const string NT_Exam_DemoExposure                 = "NT_Exam_DemoExposure";
        public const string NT_Exam_ViewDescription              = "NT_Exam_ViewDescription";
        public const string NT_Exam_BodySizeChanged              = "NT_Exam_BodySizeChanged";
        public const string NT_Exam_SetBodySize                  = "NT_Exam_SetBodySize";
        public const string NT_Exam_SetEnableExposeIndicator     = "NT_Exam_SetEnableExposeIndicator";
        public const string NT_Exam_SetDisableExposeIndicator    = "NT_Exam_SetDisableExposeIndicator";
        public const string NT_Exam_AutoAcceptImage              = "NT_Exam_AutoAcceptImage";
        public const string NT_Exam_ChangeWorkstation            = "NT_Exam_ChangeWorkstation";
        public const string NT_Exam_NoChangeWsDuringStitch       = "NT_Exam_NoChangeWsDuringStitch";
        /// <summary>
        /// The value repeats the name letter for letter, including its spelling, so a string built
        /// from the name matches it exactly.
        /// </summary>
        public const string NT_Exam_ComleteExposure_Simulation   = "NT_Exam_ComleteExposure_Simulation";
        public const string NT_Exam_NextStepHeight               = "NT_Exam_NextStepHeight";
        public const string NT_Exam_ExposureSequenceBegin        = "NT_Exam_ExposureSequenceBegin";
        /// <summary>
        /// As with the exposure simulation key, the value reproduces the name's spelling exactly.
        /// </summary>
        public const string NT_Exam_VerifyGenratorIOLicense       = "NT_Exam_VerifyGenratorIOLicense";
        public const string NT_Exam_ViewerGroupRefresh        = "NT_Exam_ViewerGroupRefresh";
        /// <summary>
        /// Receive_ constants drop the NT_ prefix in both name and value. Code that selects
        /// notifications by an NT_ prefix would not pick these up.
        /// </summary>
        public const string Receive_SendDualEnergyInfo           = "Receive_SendDualEnergyInfo";
        public const string Receive_AbortDualEnergy              = "Receive_AbortDualEnergy";
        public const string Receive_DualEnergy_SecondExpBegin    = "Receive_DualEnergy_SecondExpBegin";
        public const string Receive_Exam_AutoAcceptImage         = "Receive_Exam_AutoAcceptImage";
        public const string NT_Exam_DualEnergyExit               = "NT_Exam_DualEnergyExit";
        public const string NT_RefreshExamImageIcon              = "NT_RefreshExamImageIcon";
        /// <summary>
        /// The wide gap before the value is whitespace only; the value equals the name.
        /// </summary>
        public const string NT_Exam_ConfirmPregnancyState                      = "NT_Exam_ConfirmPregnancyState";

        //Process                                                  
        public const string NT_Process_ImageProcControl          = "NT_Process_ImageProcControl";
        public const string NT_SetToFrontProcess                 = "NT_SetToFrontProcess";
        /// <summary>
        /// The value does not match the constant name. NT_RefreshProcessFromExam holds
        /// "NT_RefreshProcessFormExam", spelled with "Form", so code that builds the string from
        /// the name gets a different value and does not match.
        /// </summary>
        public const string NT_RefreshProcessFromExam            = "NT_RefreshProcessFormExam";
        public const string NT_RefreshProcessFromReview          = "NT_RefreshProcessFromReview";
        public const string NT_Process_SetInitInfo               = "NT_Process_SetInitInfo";
        public const string NT_Process_AutoAddMark               = "NT_Process_AutoAddMark";
        public const string NT_Process_AcceptImageFromEnter      = "NT_Process_AcceptImageFromEnter";
        /// <summary>
        /// This mark-delete key extends the image-processing-control value with a suffix. It is
        /// still a separate string, so a handler for NT_Process_ImageProcControl does not receive
        /// it through an equality check.
        /// </summary>
        public const string NT_Process_ImageProcControl_MarkDelete = "NT_Process_ImageProcControl_MarkDelete";
        public const string NT_Process_EditPostAPR               = "NT_Process_EditPostAPR";
        
        //Review
        public const string NT_SetToFrontReview                  = "NT_SetToFrontReview";
        public const string NT_RefreshReviewFromLocal            = "NT_RefreshReviewFromLocal";
        public const string NT_RefreshReviewFromWorklist         = "NT_RefreshReviewFromWorklist";
        public const string NT_RefreshReviewFromRemote           = "NT_RefreshReviewFromRemote";
        public const string NT_RefreshReviewFromExam             = "NT_RefreshReviewFromExam";
        public const string NT_RefreshReviewFromProcess          = "NT_RefreshReviewFromProcess";
        public const string NT_RefreshReviewFromPrint            = "NT_RefreshReviewFromPrint";
        public const string NT_RefreshReviewFromQueue            = "NT_RefreshReviewFromQueue";        
        public const string NT_RefreshReviewFromStitch           = "NT_RefreshReviewFromStitch";
        /// <summary>
        /// The Review block ends with two keys that are not refreshes: one names a viewer control
        /// and one clears content. Both values equal their names.
        /// </summary>
        public const string NT_Review_AxXRViewerCtrl             = "NT_Review_AxXRViewerCtrl";
        public const string NT_Review_ClearContent               = "NT_Review_ClearContent";

        //Print
        public const string NT_SetToFrontPrint                   = "NT_SetToFrontPrint";
        public const string NT_RefreshPrintFromLocal             = "NT_RefreshPrintFromLocal";
        public const string NT_RefreshPrintFromWorklist          = "NT_RefreshPrintFromWorklist";
        public const string NT_RefreshPrintFromRemote            = "NT_RefreshPrintFromRemote";
        public const string NT_RefreshPrintFromExam              = "NT_RefreshPrintFromExam";
        public const string NT_RefreshPrintFromReview            = "NT_RefreshPrintFromReview";
        public const string NT_RefreshPrintFromQueue             = "NT_RefreshPrintFromQueue";
        /// <summary>
        /// Print has its own init-info key, separate from the Process one, so each area's initial
        /// information travels under a different string.
        /// </summary>
        public const string NT_Print_SetInitInfo                 = "NT_Print_SetInitInfo";
        public const string NT_Print_CtrlReference               = "NT_Print_CtrlReference";
        public const string NT_Print_PrintNodesChanged              = "NT_Print_PrintNodesChanged";

        //Queue
        public const string NT_SetToFrontQueue                   = "NT_SetToFrontQueue";
        public const string NT_RefreshQueueFromWorklist          = "NT_RefreshQueueFromWorklist";
        public const string NT_RefreshQueueFromReview            = "NT_RefreshQueueFromReview";
        public const string NT_RefreshQueueFromPrint             = "NT_RefreshQueueFromPrint";
        /// <summary>
        /// Queue keys pair send and print variants for load, retry and delete, which gives six
        /// strings that each need their own handler match.
        /// </summary>
        public const string NT_Queue_GetQueryCommand             = "NT_Queue_GetQueryCommand";
        public const string NT_Queue_LoadSendQueue               = "NT_Queue_LoadSendQueue";
        public const string NT_Queue_LoadPrintQueue              = "NT_Queue_LoadPrintQueue";
        public const string NT_Queue_RetrySendQueue              = "NT_Queue_RetrySendQueue";
        public const string NT_Queue_RetryPrintQueue             = "NT_Queue_RetryPrintQueue";
        public const string NT_Queue_DeleteSendQueue             = "NT_Queue_DeleteSendQueue";
        public const string NT_Queue_DeletePrintQueue            = "NT_Queue_DeletePrintQueue";
        /// <summary>
        /// The Export, Email and Stitch keys sit under the Queue heading but carry no Queue in
        /// their name or value. The heading groups them only in the source.
        /// </summary>
        public const string NT_SetToFrontExport                  = "NT_SetToFrontExport";
        public const string NT_SetToFrontEmail            = "NT_SetToFrontEmail"; 
        public const string NT_SetToFrontStitch                  = "NT_SetToFrontStitch";
        public const string NT_RefreshStitchFromExam             = "NT_RefreshStitchFromExam";
        public const string NT_RefreshStitchFromReview           = "NT_RefreshStitchFromReview";
        public const string NT_AutoStitch                        = "NT_AutoStitch";
        /// <summary>
        /// This dual-energy key sits apart from the other Receive_ dual-energy keys in the Exam
        /// block, but it shares their prefix form and its value equals its name.
        /// </summary>
        public const string Receive_DualEnergy_ClearScreen       = "Receive_DualEnergy_ClearScreen";

        /// <summary>
        /// These last three keep the Receive_ form with values equal to their names. Added to the
        /// Exam-block keys and the clear-screen key, they make up the full set of Receive_
        /// dual-energy strings in this class.
        /// </summary>
        public const string Receive_DualEnergyCtrl = "Receive_DualEnergyCtrl";
        public const string Receive_SaveDualEnergy = "Receive_SaveDualEnergy";
        public const string Receive_RestartDualEnergy = "Receive_RestartDualEnergy";
    }    
}
