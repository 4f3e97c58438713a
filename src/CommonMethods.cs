/*
 * A process-wide singleton of helpers for a WinForms imaging workstation. It runs delegates on two
 * background workers, one behind a modal wait window and one silent. It derives sibling file paths
 * from .dcm, .rej and .emi images, launches external tools for export and RDSR reports, copies
 * images to a screening folder, and applies named styles to controls. Instance helpers are reached
 * through Instance, which builds the object once under a lock, while the static helpers need no
 * instance. Most methods log failures through the shared loggers and return; StartService and
 * StopService instead rethrow them wrapped with the service name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using Belrorel.Library.CommonLib;
using Belrorel.Library.CommonLib.Framework.Settings;
using Belrorel.Library.CommonLib.UIControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// CommonMethods
    /// </summary>
    public class CommonMethods
    {
        /// <summary>
        /// Source tag passed with every log entry this class writes, from both instance and static
        /// members.
        /// </summary>
        private const string strLogSource = "DROC.CommonMethods";
        /// <summary>
        /// Guards the one-time creation of _instance; it is static so it exists before any instance
        /// does.
        /// </summary>
        private static readonly object LockObj = new object();
        private object obj = new object();

        /// <summary>
        /// Private so that Instance is the only way to obtain an object.
        /// </summary>
        private CommonMethods()
        {
        }

        private ILogger LogForWorkFlow
        {
            get { return Loggers.LogForWorkFlow; }
        }

        private ILogger LogForException
        {
            get { return Loggers.LogForException; }
        }

        #region Instance

        /// <summary>
        /// volatile so a thread that reads a non-null reference outside the lock also sees a fully
        /// constructed object.
        /// </summary>
        private static volatile CommonMethods _instance;

        /// <summary>
        /// Double-checked locking: the unlocked null test keeps the common path lock-free, and the
        /// second test inside the lock stops two threads that both saw null from each creating an
        /// instance.
        /// </summary>
        public static CommonMethods Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (LockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new CommonMethods();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region Lock Async Thread

        /// <summary>
        /// Worker for StartLockAsyncThread, created on first use and then reused, so its three
        /// event handlers are attached exactly once.
        /// </summary>
        private CustomBackgroundWorker _lockAsyncProgress;
        /// <summary>
        /// Delegates of the current lock request. They are replaced on each accepted call and read
        /// later by the DoWork and completed handlers, so they belong to whichever request the
        /// worker is running.
        /// </summary>
        private Action _doWorkMethod;
        private Action _completedMethod;
        /// <summary>
        /// Flag polled by StartWaitingTask and set by StopWaitingTask from another thread.
        /// </summary>
        private bool _asyncTaskCompleted;
        /// <summary>
        /// Runs doWork on the background worker while FrmWait is shown over parent with prompt,
        /// then closes the window and calls commpletedMethod. If the worker is still busy with an
        /// earlier request, the new one is only logged as a warning: doWork never runs and
        /// commpletedMethod is never called. Exceptions raised while starting are logged, not
        /// thrown.
        /// </summary>
        public void StartLockAsyncThread(Action doWork, Form parent, string prompt, Action commpletedMethod = null)
        {
            try
            {
                if (_lockAsyncProgress == null)
                {
                    _lockAsyncProgress = new CustomBackgroundWorker
                    {
                        EnableTimer = true
                    };
                    _lockAsyncProgress.DoWork += LockAsyncProgress_DoWork;
                    _lockAsyncProgress.OnProgressReport += LockAsyncProgress_OnProgressReport;
                    _lockAsyncProgress.OnProgressCompleted += LockAsyncProgress_OnProgressCompleted;
                }

                // The delegates are stored before StartWork because the DoWork handler reads them
                // from these fields, not from its event arguments.
                if (!_lockAsyncProgress.IsBusy)
                {
                    _doWorkMethod = doWork;
                    _completedMethod = commpletedMethod;
                    _lockAsyncProgress.StartWork();
                    FrmWait.Instance.ShowWindow(parent, prompt);
                }
                else
                {
                    LogForWorkFlow.warn("Lock async process is busy", strLogSource);
                }
            }
            catch (Exception exp)
            {
                LogForException.error(exp.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Raised on each report of the worker's timer (EnableTimer) to advance the wait window's
        /// progress display.
        /// </summary>
        private void LockAsyncProgress_OnProgressReport(object sender, EventArgs e)
        {
            FrmWait.Instance.UpdateProcessValue();
        }

        /// <summary>
        /// Exceptions from the caller's delegate are logged here, so the completed handler still
        /// runs and the wait window still closes after a failure.
        /// </summary>
        private void LockAsyncProgress_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_doWorkMethod != null)
                {
                    _doWorkMethod();
                }
            }
            catch (Exception exp)
            {
                LogForException.error(exp.ToString(), strLogSource);
            }
        }

        private void LockAsyncProgress_OnProgressCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Waits 50 ms and closes the wait window before the completion callback runs, so the
            // callback never sees the window open.
            System.Threading.Thread.Sleep(50);
            FrmWait.Instance.CloseWindow();
            if (_completedMethod != null)
            {
                _completedMethod();
            }
        }

        /// <summary>
        /// Blocks the calling thread, checking once per second, until StopWaitingTask is called
        /// from another thread. The flag is reset first, so a stop made before this call is
        /// discarded. On the UI thread, this blocking stops message processing for the whole wait.
        /// </summary>
        public void StartWaitingTask()
        {
            _asyncTaskCompleted = false;
            while (!_asyncTaskCompleted)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        public void StopWaitingTask()
        {
            _asyncTaskCompleted = true;
        }

        #endregion

        #region Unlock Async Thread

        /// <summary>
        /// A second worker, separate from the lock worker, so an unlock request can run while a
        /// lock request is still in progress; it has no wait window and no completion callback.
        /// </summary>
        private CustomBackgroundWorker _unlockAsyncProgress;
        private Action _unlockAsyncMethod;

        /// <summary>
        /// Runs mi once on the unlock worker. As with the lock worker, a call made while it is busy
        /// is logged and dropped, and exceptions thrown by mi are logged in
        /// UnlockAsyncProgress_DoWork.
        /// </summary>
        public void StartUnlockAsyncThread(Action mi)
        {
            try
            {
                if (_unlockAsyncProgress == null)
                {
                    _unlockAsyncProgress = new CustomBackgroundWorker
                    {
                        EnableTimer = true
                    };
                    _unlockAsyncProgress.DoWork += UnlockAsyncProgress_DoWork;
                }

                if (!_unlockAsyncProgress.IsBusy)
                {
                    _unlockAsyncMethod = mi;
                    _unlockAsyncProgress.StartWork();
                }
                else
                {
                    LogForWorkFlow.warn("Unlock async process is busy", strLogSource);
                }
            }
            catch (Exception exp)
            {
                LogForException.error(exp.ToString(), strLogSource);
            }
        }

        private void UnlockAsyncProgress_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_unlockAsyncMethod != null)
                {
                    _unlockAsyncMethod();
                }
            }
            catch (Exception exp)
            {
                LogForException.error(exp.ToString(), strLogSource);
            }
        }

        #endregion

        #region Get gps file / org file

        /// <summary>
        /// Companion .gsp file of an image, or an empty string when none is found; see
        /// GetExtFilename.
        /// </summary>
        public string GetGsps(string fileName)
        {
            return GetExtFilename(fileName, "gsp");
        }

        public string GetOrg(string fileName)
        {
            return GetExtFilename(fileName, "org");
        }

        /// <summary>
        /// Returns the companion file with extension ext next to a .dcm, .rej or .emi image, or an
        /// empty string if the input has another extension or the file is missing. The extension
        /// is matched as written, in lower case, and the path keeps its case.
        /// </summary>
        private string GetExtFilename(string fileName, string ext)
        {
            var seriesUid = "";
            if (fileName.EndsWith(".dcm")) seriesUid = fileName.TrimEnd(@".dcm".ToCharArray());
            else if (fileName.EndsWith(@".rej")) seriesUid = fileName.TrimEnd(@".rej".ToCharArray());
            else if (fileName.EndsWith(@".emi")) seriesUid = fileName.TrimEnd(@".emi".ToCharArray());
            else seriesUid = string.Empty;
            // The companion is looked up beside the image as stem, dot, ext. For example,
            // 'D:\img\1.2.dcm' with ext 'org' gives stem 'D:\img\1.2' and candidate
            // 'D:\img\1.2.org'.
            var fullName = string.Format(@"{0}.{1}", seriesUid, ext);
            if (File.Exists(fullName))
                return fullName;
            return string.Empty;
        }

        #endregion

        #region Get icon file

        // Create Series icon

        [DllImport(@"ActiveX\XRViewer90X64.dll")]
        public static extern int DICOM2JPEG(string strDicomFile, string strOutFiles);

        /// <summary>
        /// Returns the .jpg thumbnail path for an image. .emi.rej is tested before .rej so that the
        /// longer suffix is stripped. When the .jpg is missing, the source exists and bCreated is
        /// true, DICOM2JPEG from the native viewer library writes it; its return code is ignored,
        /// and the path is returned whether or not the file now exists.
        /// </summary>
        public string GetIcon(string fileName, bool bCreated)
        {
            var iconFilename = "";
            if (fileName.EndsWith(".dcm")) iconFilename = fileName.TrimEnd(@".dcm".ToCharArray()) + ".jpg";
            else if (fileName.EndsWith(".emi.rej")) iconFilename = fileName.TrimEnd(@".emi.rej".ToCharArray()) + ".jpg";
            else if (fileName.EndsWith(@".rej")) iconFilename = fileName.TrimEnd(@".rej".ToCharArray()) + ".jpg";
            else if (fileName.EndsWith(@".emi")) iconFilename = fileName.TrimEnd(@".emi".ToCharArray()) + ".jpg";

            if (!File.Exists(iconFilename))
            {
                if (File.Exists(fileName))
                {
                    if (bCreated)
                        DICOM2JPEG(fileName, iconFilename);
                }
            }
            return iconFilename;
        }

        #endregion

        #region Get Bak file

        /// <summary>
        /// Derives '&lt;stem&gt;.bak' from the image name as GetExtFilename does, and returns that
        /// path whether or not the file exists, so callers must test for it themselves.
        /// </summary>
        public string GetBak(string fileName)
        {
            var seriesUid = "";
            if (fileName.EndsWith(".dcm")) seriesUid = fileName.TrimEnd(@".dcm".ToCharArray());
            else if (fileName.EndsWith(@".rej")) seriesUid = fileName.TrimEnd(@".rej".ToCharArray());
            else if (fileName.EndsWith(@".emi")) seriesUid = fileName.TrimEnd(@".emi".ToCharArray());

            string fullName = seriesUid + ".bak";
            if (File.Exists(fullName))
                return fullName;

            return fullName;
        }

        #endregion

        #region Get raw file

        /// <summary>
        /// Looks first for '&lt;stem&gt;.1.raw' beside the image. If that file is absent, it falls
        /// back to '&lt;referenced SOP UID&gt;.raw' in the image's folder. The fallback path is
        /// returned without an existence check, and building it requires the image to be readable
        /// as DICOM.
        /// </summary>
        public string GetRaw(string fileName)
        {
            var seriesUid = "";
            if (fileName.EndsWith(".dcm")) seriesUid = fileName.TrimEnd(@".dcm".ToCharArray());
            else if (fileName.EndsWith(@".rej")) seriesUid = fileName.TrimEnd(@".rej".ToCharArray());
            else if (fileName.EndsWith(@".emi")) seriesUid = fileName.TrimEnd(@".emi".ToCharArray());

            var fullName = seriesUid + ".1.raw";
            if (File.Exists(fullName))
                return fullName;

            var sopUid = GetReferenceSopInstanceUid(fileName);

            // The raw file named after the referenced UID sits in the image's folder.
            fullName = Path.Combine(Path.GetDirectoryName(fileName), sopUid + ".raw");
            return fullName;
        }

        /// <summary>
        /// Reads fileName into a BELROREL_LOCAL_IMAGE through DicomDataSet.ReadFile, passing null
        /// for the other targets, and returns its SecondarySopUID.
        /// </summary>
        public string GetReferenceSopInstanceUid(string fileName)
        {
            var belrorelImage = new BELROREL_LOCAL_IMAGE();
            DicomDataSet.ReadFile(fileName, null, null, null, belrorelImage);
            return belrorelImage.SecondarySopUID;
        }
        #endregion

        #region Export

        [DllImport("user32.dll")]
        public static extern
            bool SetForegroundWindow(int hWnd);

        /// <summary>
        /// Starts Tools\ExportRecord.exe under the application folder, passing the output folder
        /// and the file list as two quoted arguments. If an ExportRecord process is already running
        /// from that path, nothing is started, so a second call made while an export runs is
        /// ignored. Any failure is logged.
        /// </summary>
        public static void ExportFiles(string strOutFolder, string strOutFiles)
        {
            try
            {
                var procDir = WorkFlow.Instance.AppStartPath + "Tools" + Path.DirectorySeparatorChar;
                var ps = Process.GetProcessesByName("ExportRecord");
                // The match compares full executable paths, so an ExportRecord process started
                // from another folder does not block this one.
                if (ps.Any(p => p.MainModule.FileName == string.Format(@"{0}{1}.exe", procDir, "ExportRecord")))
                {
                    return;
                }

                var exp = new Process
                {
                    StartInfo =
                    {
                        FileName = string.Format(@"{0}{1}.exe", procDir, "ExportRecord"),
                        WorkingDirectory = procDir,
                        Arguments = string.Format(@"{0} {1}", "\"" + strOutFolder + "\"", "\"" + strOutFiles + "\"")
                    }
                };
                exp.Start();
            }
            catch (Exception e)
            {
                Loggers.LogForException.error(@"ExportFiles error: " + e, strLogSource);
            }
        }
        #endregion

        #region Outpue Result file for screening
        /// <summary>
        /// Physics the exam_ output file.
        /// </summary>
        public void PhysicalExam_OutputFile(string fileName)
        {
            // Copies the image to a screening output folder when Process_PhysicalExam_OutputFile
            // is enabled. The folder comes from Process_PhysicalExam_OutputFilePath and is
            // extended according to Process_PhysicalExam_OutputFilePathFormat. Patient fields read
            // from the DICOM file become folder and file names. Folder errors are shown in a
            // message box over the main form, while other failures are only logged.
            try
            {
                if (ConfigManager.WorkFlowConfig["Process_PhysicalExam_OutputFile"].Ex_IsYes() == false)
                {
                    return;
                }

                var path = ConfigManager.WorkFlowConfig["Process_PhysicalExam_OutputFilePath"];
                var pathFormat = ConfigManager.WorkFlowConfig["Process_PhysicalExam_OutputFilePathFormat"];
                Loggers.LogForWorkFlow.info("Output file for screening...", strLogSource);
                var belrorelWork = new BELROREL_WORK();
                var belrorelView = new BELROREL_VIEW();

                DicomDataSet.ReadFile(fileName, belrorelWork, null, belrorelView, null);

                // These values pass through ToPathSegment because they become path segments and
                // must not carry separators or other characters that are invalid in file names.
                var patientId = ToPathSegment(belrorelWork.PatientID);
                var patientName = ToPathSegment(belrorelWork.PatientName);
                var admdate = belrorelWork.AdmittingTime.ToString("yyyyMMdd");

                // Format '0' and any unlisted value keep the configured path. '1' appends the
                // admitting date as yyyyMMdd and then the patient ID, e.g.
                // '<path>\<yyyyMMdd>\P001\'. '2' appends the prefix returned by
                // EmergencySettingsAgent.LoadDefaultPrefix().
                switch (pathFormat)
                {
                    case "0":
                        //result_path
                        break;
                    case "1":
                        //result_path + Admdate + PID
                        path = Path.Combine(path, admdate, patientId) + Path.DirectorySeparatorChar;
                        break;
                    case "2":
                        path = Path.Combine(path, EmergencySettingsAgent.LoadDefaultPrefix()) + Path.DirectorySeparatorChar;
                        break;
                }

                try
                {
                    Loggers.LogForWorkFlow.debug(string.Format("Output path: {0}", path), strLogSource);
                    if (Directory.Exists(path) == false)
                    {
                        Directory.CreateDirectory(path);
                    }

                    // The file name joins patient name and series number, so name 'A_B' with
                    // series 3 gives 'A_B-3.dcm'; an existing file of that name is overwritten.
                    var destFile = Path.Combine(path, string.Format("{0}-{1}.dcm", patientName, belrorelView.SeriesNumber));

                    Loggers.LogForWorkFlow.debug(string.Format("Destination image file: {0}", destFile), strLogSource);

                    File.Copy(fileName, destFile, true);
                }
                catch (DirectoryNotFoundException)
                {
                    // DirectoryNotFoundException derives from IOException, so this handler must
                    // stay before the IOException handler or it would never be reached.
                    Loggers.LogForScreeningError.error(string.Format("directory is invalid: {0}", path), strLogSource);
                    MsgBox.ShowOk(WorkFlow.MainForm,
                        string.Format(ConfigManager.DROCUMResource["CommonMessage_MsgBox_OutputFileError_DirectoryInvalid"], path), "",
                        ConfigManager.DROCUMResource["MsgBox_Ok"]);
                }
                catch (IOException)
                {
                    // Every other IOException, such as a locked destination file, is reported with
                    // the read-only message. UnauthorizedAccessException is not an IOException and
                    // falls through to the outer handler, which only logs.
                    Loggers.LogForScreeningError.error(string.Format("directory is readonly: {0}", path), strLogSource);
                    MsgBox.ShowOk(WorkFlow.MainForm,
                        string.Format(ConfigManager.DROCUMResource["CommonMessage_MsgBox_OutputFileError_DirectoryReadOnly"], path), "",
                        ConfigManager.DROCUMResource["MsgBox_Ok"]);
                }

                // Also reached after either handled IO error, so 'done' is logged even when
                // nothing was copied.
                Loggers.LogForWorkFlow.info("Output file for screening done", strLogSource);
            }
            catch (Exception exp)
            {
                Loggers.LogForScreeningError.error(exp.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with '_', and returns null and
        /// empty values unchanged. A result made only of dots, such as '..', becomes '__' so it
        /// cannot name the current or parent folder. Example: 'A/B' gives 'A_B'.
        /// </summary>
        private static string ToPathSegment(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var invalid = Path.GetInvalidFileNameChars();
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }

            var segment = new string(chars);
            return segment.Trim('.').Length == 0 ? segment.Replace('.', '_') : segment;
        }
        #endregion

        #region Generate RDSR report

        /// <summary>
        /// Runs the RDSR tool on the image and waits for it to exit. The tool prints the path of
        /// the report it wrote; a report whose file name starts with "SRd." is moved next to the
        /// source image and its .jpg preview is deleted. Returns the path of the moved report, or
        /// an empty string when no report was produced or an error occurred.
        /// </summary>
        public string GenerateRDSRReport(string pDCMFile)
        {
            // Written from the output handler and returned after WaitForExit; it stays empty if no
            // report line is handled.
            string rdsrFile = string.Empty;
            try
            {
                // Redirecting output requires UseShellExecute to be false, and CreateNoWindow
                // hides the tool's console.
                var pro = new Process();
                pro.StartInfo.CreateNoWindow = true;
                pro.StartInfo.UseShellExecute = false;

                var procName = Path.Combine(Application.StartupPath, @"RDSR\UI.RDSR.exe");
                pro.StartInfo.FileName = procName;
                pro.StartInfo.Arguments = pDCMFile;
                pro.StartInfo.RedirectStandardOutput = true;
                pro.Start();

                var s = string.Empty;

                // Acts on the first line the tool prints. A non-empty line naming an existing file
                // whose name starts with 'SRd.' is moved into the source image's folder: output
                // 'C:\tmp\SRd.5.dcm' for 'D:\img\x.dcm' ends up as 'D:\img\SRd.5.dcm'. A null
                // line, sent when the output stream ends, logs a failure. Every branch then
                // cancels reading and closes the process, so later lines are not handled.
                pro.OutputDataReceived += ((sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.Data) == false)
                    {
                        s = e.Data;

                        if (Path.GetFileName(s).StartsWith("SRd.", StringComparison.CurrentCultureIgnoreCase) && File.Exists(s))
                        {
                            var destFile = Path.Combine(Path.GetDirectoryName(pDCMFile), Path.GetFileName(s));

                            LogForWorkFlow.warn(string.Format("Move {0} to {1}.", s, destFile), strLogSource);

                            File.Move(s, destFile);
                            rdsrFile = destFile;

                            // The preview shares the report's path up to its last dot, so
                            // 'C:\tmp\SRd.5.dcm' gives 'C:\tmp\SRd.5.jpg'. LastIndexOf always
                            // finds a dot because the file name starts with 'SRd.'.
                            string jpgFile = s.Remove(s.LastIndexOf('.')) + ".jpg";
                            if (File.Exists(jpgFile))
                            {
                                LogForWorkFlow.warn(string.Format("Remove jpg file: {0}", jpgFile), strLogSource);
                                File.Delete(jpgFile);
                            }
                        }
                        else
                        {
                            LogForWorkFlow.warn(string.Format("File {0} is not RDSR report or Does Not Exist.", pDCMFile), strLogSource);
                        }
                    }
                    else
                    {
                        LogForWorkFlow.warn("Failed to Generate RDSR report for " + pDCMFile, strLogSource);
                    }

                    pro.CancelOutputRead();

                    pro.Close();
                    pro.Dispose();
                });

                // Reading starts only after the handler is attached. WaitForExit then blocks the
                // caller until the tool exits, which makes this method synchronous.
                pro.BeginOutputReadLine();
                pro.WaitForExit();
            }
            catch (Exception pErr)
            {
                // Errors are logged as warnings, and the method still returns rdsrFile, which may
                // already hold the moved path.
                LogForException.warn(string.Format("Error occurred when generating RDSR report for {0}:", pDCMFile) + pErr.ToString(), strLogSource);
            }

            return rdsrFile;
        }
        #endregion

        #region Handle Control

        /// <summary>
        /// Creates a transparent MiniButton with AutoConfig off and styles it with
        /// Local_BtnQueryDateStyle. When that style is missing it falls back to DefaultStyle
        /// without writing a log entry.
        /// </summary>
        public MiniButton GenerateDefaultButton()
        {
            MiniButton btn = new MiniButton
            {
                AutoConfig = false
            };

            SetButtonTransparent(btn);
            var style = StyleManager.GetStyle<MiniButtonStyle>("Local_BtnQueryDateStyle") ??
                       StyleManager.GetStyle<MiniButtonStyle>("DefaultStyle");

            btn.UpdateStyle(style);

            return btn;
        }

        /// <summary>
        /// Same as GenerateDefaultButton but with View_BtnArchiveNodeStyle; here a missing style is
        /// logged before the DefaultStyle fallback.
        /// </summary>
        public MiniButton GeneratorDicomNodeButton()
        {
            MiniButton btn = new MiniButton
            {
                AutoConfig = false
            };

            MiniButtonStyle style;
            SetButtonTransparent(btn);

            style = StyleManager.GetStyle<MiniButtonStyle>("View_BtnArchiveNodeStyle");
            if (style == null)
            {
                LogForWorkFlow.warn(string.Format("Style not exist: {0}", "View_BtnArchiveNodeStyle"), strLogSource);
                style = StyleManager.GetStyle<MiniButtonStyle>("DefaultStyle");
            }

            btn.UpdateStyle(style);

            return btn;
        }

        /// <summary>
        /// Makes the normal, pressed and hover backgrounds transparent and removes the flat border.
        /// </summary>
        public void SetButtonTransparent(MiniButton btn)
        {
            btn.BackColor = Color.Transparent;

            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btn.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btn.UseVisualStyleBackColor = true;
        }

        /// <summary>
        /// The five Update*Style methods share one pattern. Each looks up styleId for its control's
        /// style type, logs and returns if the style is missing, returns silently if the control is
        /// null, and otherwise applies the style. Because the lookup comes first, a missing style
        /// is logged even when the control is null.
        /// </summary>
        public void UpdateButtonStyle(MiniButton btn, string styleId)
        {
            var style = StyleManager.GetStyle<MiniButtonStyle>(styleId);
            if (style == null)
            {
                LogForWorkFlow.warn(string.Format("Style not exist: {0}", styleId), strLogSource);
                return;
            }

            if (btn == null)
            {
                return;
            }

            btn.UpdateStyle(style);
        }

        public void UpdateLabelStyle(MiniLabel lbl, string styleId)
        {
            var style = StyleManager.GetStyle<MiniLabelStyle>(styleId);
            if (style == null)
            {
                LogForWorkFlow.warn(string.Format("Style not exist: {0}", styleId), strLogSource);
                return;
            }

            if (lbl == null)
            {
                return;
            }

            lbl.UpdateStyle(style);
        }

        public void UpdateTextBoxStyle(MiniTextBox txt, string styleId)
        {
            var style = StyleManager.GetStyle<MiniTextBoxStyle>(styleId);
            if (style == null)
            {
                LogForWorkFlow.warn(string.Format("Style not exist: {0}", styleId), strLogSource);
                return;
            }

            if (txt == null)
            {
                return;
            }

            txt.UpdateStyle(style);
        }

        public void UpdateUserControlStyle(MiniUserControl uc, string styleId)
        {
            var style = StyleManager.GetStyle<MiniUserControlStyle>(styleId);
            if (style == null)
            {
                LogForWorkFlow.warn(string.Format("Style not exist: {0}", styleId), strLogSource);
                return;
            }

            if (uc == null)
            {
                return;
            }

            uc.UpdateStyle(style);
        }

        public void UpdateTlpStyle(MiniTableLayoutPanel tlp, string styleId)
        {
            var style = StyleManager.GetStyle<MiniTableLayoutPanelStyle>(styleId);
            if (style == null)
            {
                LogForWorkFlow.warn(string.Format("Style not exist: {0}", styleId), strLogSource);
                return;
            }

            if (tlp == null)
            {
                return;
            }

            tlp.UpdateStyle(style);
        }

        /// <summary>
        /// Assigns Enabled only when the value changes, and ignores a null button; EnalbeButton is
        /// the mirror image.
        /// </summary>
        public void DisableButton(MiniButton btn)
        {
            if (btn == null)
            {
                return;
            }

            if (btn.Enabled)
            {
                btn.Enabled = false;
            }
        }

        public void EnalbeButton(MiniButton btn)
        {
            if (btn == null)
            {
                return;
            }

            if (!btn.Enabled)
            {
                btn.Enabled = true;
            }
        }

        #endregion

        #region convert color from configure string to Color object

        /// <summary>
        /// Parses an 'R, G, B' string into an opaque Color, using defaultValue when colorValue is
        /// null or empty. Convert.ToInt32 accepts spaces around each part, so '71, 51, 244' gives
        /// (71, 51, 244). Fewer than three parts throw IndexOutOfRangeException, components outside
        /// 0 to 255 make Color.FromArgb throw, and parts after the third are ignored.
        /// </summary>
        public static Color ReturnColor(string colorValue, string defaultValue)
        {
            string[] rgbArray = string.IsNullOrEmpty(colorValue)
                ? defaultValue.Split(new[] { ',' })
                : colorValue.Split(new[] { ',' });

            var c = Color.FromArgb(Convert.ToInt32(rgbArray[0]), Convert.ToInt32(rgbArray[1]), Convert.ToInt32(rgbArray[2]));
            return c;
        }

        #endregion

        #region Get Color for Sample in ListPatient view

        /// <summary>
        /// Chooses a text colour from the item's study status, each status having a UIConfigure key
        /// and a built-in default. For example, 'in progress ' normalizes to 'IN PROGRESS' and uses
        /// LISTINPROGRESS, or 117, 118, 121 when that key is unset. Items whose Tag is not a
        /// BELROREL_WORK, and unknown statuses, get the completed colour.
        /// </summary>
        public static Color GetListViewItemTextColor(ListViewItem lvi)
        {
            var belrorelWork = lvi.Tag as BELROREL_WORK;
            if (belrorelWork == null)
            {
                return ReturnColor(
                    ConfigManager.UIConfigure["LISTCOMPLETED"], "0, 0, 0");
            }

            var studyStatus = belrorelWork.StudyStatus;
            // Set only for tagged items, so their subitems can be coloured separately from the
            // item.
            lvi.UseItemStyleForSubItems = false;
            switch (studyStatus.ToUpperInvariant().Trim())
            {
                case "IMAGE ARRIVED":
                    return ReturnColor(
                        ConfigManager.UIConfigure["LISTIMAGEARRIVED"], "0, 0, 0");
                case "COMPLETED":
                    return ReturnColor(
                        ConfigManager.UIConfigure["LISTCOMPLETED"], "0, 0, 0");
                case "IN PROGRESS":
                    return ReturnColor(
                        ConfigManager.UIConfigure["LISTINPROGRESS"], "117, 118, 121");
                case "SCHEDULED":
                    return ReturnColor(
                        ConfigManager.UIConfigure["LISTSCHEDULED"], "71, 51, 244");
                default:
                    return ReturnColor(
                        ConfigManager.UIConfigure["LISTCOMPLETED"], "0, 0, 0");
            }
        }
        #endregion

        #region generate image viewer for BaseExamInfoControl

        /// <summary>
        /// Builds one viewer per protocol, dropping null protocols and protocols without ViewInfo.
        /// </summary>
        public static List<ImageViewerGeneral> GenerateImageViewer(IEnumerable<BELROREL_PROTOCOL_INFO> protocols)
        {
            return protocols.Select(GenerateImageViewer).Where(i => i != null).ToList();
        }

        public static ImageViewerGeneral GenerateImageViewer(BELROREL_PROTOCOL_INFO protocol)
        {
            if (protocol == null)
            {
                return null;
            }

            if (protocol.ViewInfo == null)
            {
                return null;
            }

            var viewer = new ImageViewerGeneral
            {
                TitleTop = protocol.ViewInfo.ViewDescription,
                Tag = protocol
            };

            // 显示 View 图标
            if (ConfigManager.SystemConfig["ShowViewIcon"].Ex_IsYes())
            {
                // Icon files are resolved against the application folder. ShowViewIcon shows every
                // view's icon, while ShowViewIcon_ChestPA on its own shows it only for the view
                // whose ViewID is 'Chest PA'.
                viewer.LoadImage(Path.Combine(Application.StartupPath, protocol.ViewInfo.ViewIconName));
            }
            else if (ConfigManager.SystemConfig["ShowViewIcon_ChestPA"].Ex_IsYes() && protocol.ViewInfo.ViewID.TrimEqualNoCase("Chest PA"))
            {
                viewer.LoadImage(Path.Combine(Application.StartupPath, protocol.ViewInfo.ViewIconName));
            }

            return viewer;
        }

        #endregion

        #region Thread-safe UI operations
        /// <summary>
        /// Runs method on ctrl's UI thread. It calls directly when ctrl is null or the caller is
        /// already on that thread, and otherwise goes through Control.Invoke, which blocks until
        /// the method finishes. The generic overloads do the same with one and two arguments.
        /// </summary>
        public void Invoke(Control ctrl, Action method)
        {
            if (ctrl == null || (ctrl.InvokeRequired == false))
            {
                method();
                return;
            }
            ctrl.Invoke(method);
        }

        public void Invoke<T>(Control ctrl, Action<T> method, T arg1)
        {
            if (ctrl == null || (ctrl.InvokeRequired == false))
            {
                method(arg1);
                return;
            }
            ctrl.Invoke(method, arg1);
        }

        public void Invoke<T1, T2>(Control ctrl, Action<T1, T2> method, T1 arg1, T2 arg2)
        {
            if (ctrl == null || (ctrl.InvokeRequired == false))
            {
                method(arg1, arg2);
                return;
            }
            ctrl.Invoke(method, arg1, arg2);
        }

        #endregion

        #region Dialog Movable
        /// <summary>
        /// Dialogs the movable.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        public void SetDialogMovable(IntPtr hWnd)
        {
            Win32Api.ReleaseCapture();
            Win32Api.SendMessage(hWnd, 0x0112, 0xF012, 0);
        }
        #endregion

        #region Scroll
        /// <summary>
        /// Scrolls up.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        public void ScrollUp(IntPtr hWnd)
        {
            Win32Api.SendMessage(hWnd, 0x0115, 2, 0);
        }

        /// <summary>
        /// Scrolls down.
        /// </summary>
        /// <param name="hWnd">The h WND.</param>
        public void ScrollDown(IntPtr hWnd)
        {
            Win32Api.SendMessage(hWnd, 0x0115, 3, 0);
        }
        #endregion

        #region Service
        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void StartService(string serviceName)
        {
            // Finds the service by exact, case-sensitive ServiceName and throws if none matches. A
            // stopped service is started and the method returns at once, without waiting for
            // Running. A paused one is continued and polled every 100 ms. If it is still not
            // running after 5 seconds, a timeout is raised. Every failure, including these, is
            // rethrown wrapped in an exception naming the service.
            var map = new Stopwatch();
            try
            {
                var realServices = ServiceController.GetServices().Where(s => s.ServiceName == serviceName).ToList();
                if (realServices.Any() == false)
                {
                    throw new Exception("Specified service doesn't EXIST! Please check the service name.");
                }

                var realService = realServices.First();

                map.Start();
                while (realService.Status != ServiceControllerStatus.Running)
                {
                    switch (realService.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            realService.Refresh();
                            realService.Start();
                            return;
                        case ServiceControllerStatus.Paused:
                            realService.Continue();
                            break;
                        case ServiceControllerStatus.Running:
                            break;
                    }
                    System.Threading.Thread.Sleep(100);
                    realService.Refresh();

                    // Checked after each sleep, so the wait can run past 5000 ms by up to one
                    // poll.
                    if (map.ElapsedMilliseconds > 5000)
                    {
                        throw new Exception("Time Out");
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(string.Format("Starting service {0} FAILED!", serviceName), exp);
            }
            finally
            {
                map.Stop();
            }
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        public static void StopService(string serviceName)
        {
            // Mirrors StartService except for a missing service, which is logged and returns. A
            // running or paused service is stopped if CanStop allows, and the method returns
            // without waiting for Stopped; CanStop false throws. Pending states are polled every
            // 100 ms for up to 5 seconds. Failures are rethrown wrapped with the service name.
            var map = new Stopwatch();
            try
            {
                var realServices = ServiceController.GetServices().Where(s => s.ServiceName == serviceName).ToList();
                if (realServices.Any() == false)
                {
                    Loggers.LogForException.info(string.Format("Specified service {0} doesn't EXIST! Please check the service name.", serviceName), strLogSource);
                    return;
                }

                var realService = realServices.First();

                map.Start();
                while (realService.Status != ServiceControllerStatus.Stopped)
                {
                    switch (realService.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            break;
                        case ServiceControllerStatus.Running:
                        case ServiceControllerStatus.Paused:
                            if (realService.CanStop)
                            {
                                realService.Refresh();
                                realService.Stop();
                                return;
                            }
                            else
                            {
                                throw new Exception("CanStop Function of ServiceController object returns false.");
                            }
                        default:
                            System.Threading.Thread.Sleep(100);
                            realService.Refresh();
                            break;
                    }

                    if (map.ElapsedMilliseconds > 5000)
                    {
                        throw new Exception("Time Out");
                    }
                }
            }
            catch (Exception exp)
            {
                throw new Exception(string.Format("Stopping service {0} FAILED!", serviceName), exp);
            }
            finally
            {
                map.Stop();
            }
        }

        #endregion

        #region FreezePainting

        /// <summary>
        /// Count of outstanding freeze requests, shared by every control in the process rather than
        /// kept per control.
        /// </summary>
        private static int _paintFrozen;
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, Int32 wParam, Int32 lParam);

        /// <summary>
        /// To freeze or not to freeze, that is the question.
        /// </summary>
        /// <param name="toFreezeControl">The Control/Form to freeze</param>
        /// <param name="isToFreeze">True if to freeze, False if to reset (un-freeze)</param>
        public static void FreezePainting(Control toFreezeControl, bool isToFreeze)
        {
            // Freeze and unfreeze calls are meant to be paired. A freeze counts only when the
            // control's handle exists and it is visible, and only the first one sends the message
            // that stops redrawing. Unfreezing with a zero count does nothing. Otherwise it
            // decrements, and at zero it re-enables redrawing on the control passed to that call
            // and invalidates it with its children. Example: two freezes give a count of 2; the
            // first unfreeze leaves 1 with no repaint, and the second repaints.
            if (toFreezeControl == null)
            {
                throw new ArgumentNullException("toFreezeControl");
            }

            if (isToFreeze)
            // to freeze
            {
                if (toFreezeControl.IsHandleCreated && toFreezeControl.Visible)
                // window exists
                {
                    if (_paintFrozen++ == 0)
                    {
                        SendMessage(toFreezeControl.Handle, 0x0B, 0, 0);
                    }
                }
            }

            if (isToFreeze == false)
            // to reset (to un-freeze)
            {
                if (_paintFrozen == 0)
                // call forbidden
                {
                    return;
                }

                if (--_paintFrozen == 0)
                // no more freezing requests registered, paint!!
                {
                    // on enabling, control will redraw.
                    SendMessage(toFreezeControl.Handle, 0x0B, -1, 0);
                    toFreezeControl.Invalidate(true); // invalidate for un-freeze
                }
            }
        }

        #endregion

        /// <summary>
        /// Walks up the Parent chain and returns the nearest ancestor that is a Form. ctrl itself
        /// is never tested, so a Form passed in yields its own parent form or null. Returns null
        /// for a null control or when no ancestor is a Form.
        /// </summary>
        public static Form GetParentForm(Control ctrl)
        {
            if (ctrl == null)
            {
                return null;
            }

            if (ctrl.Parent != null)
            {
                if (ctrl.Parent is Form)
                {
                    return ctrl.Parent as Form;
                }
                return GetParentForm(ctrl.Parent);
            }

            return null;
        }

        /// <summary>
        /// Returns the skin logo from the style folder, or null if it is absent. Image.FromFile
        /// keeps the file open for the life of the image, so the caller owns it and should dispose
        /// it.
        /// </summary>
        public static Image GetLogoImage()
        {
            var png=Path.Combine(WorkFlow.Instance.AppStylePath, "skin", "common", "logo.png");
            if (File.Exists(png))
            {
                return Image.FromFile(png);
            }

            return null;
        }

        /// <summary>
        /// Embeds child inside parent, borderless and filling it. TopLevel must be set to false
        /// before Parent, because WinForms refuses to add a top-level form to a control.
        /// </summary>
        public void ShowFormAsChild(Form child, Control parent)
        {
            child.FormBorderStyle = FormBorderStyle.None;
            child.TopLevel = false;
            child.Parent = parent;
            child.Dock = DockStyle.Fill;
            child.Show();
            child.BringToFront();
            child.Focus();
        }

        /// <summary>
        /// Starts &lt;procName&gt;.exe from the application folder unless a process with that name
        /// is already running, wherever it was started from. Failures are logged.
        /// </summary>
        public static void StartProcess(string procName)
        {
            try
            {
                if (Process.GetProcessesByName(procName).Length > 0)
                {
                    return;
                }
                var fileName = Path.Combine(Application.StartupPath, procName + @".exe");
                Process.Start(fileName);
            }
            catch (Exception exp)
            {
                Loggers.LogForException.error(exp.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// Kills every running process with that name; errors are logged rather than thrown.
        /// </summary>
        public static void StopProcess(string procName)
        {
            try
            {
                var procs = Process.GetProcessesByName(procName);
                procs.ToList().ForEach(p => p.Kill());
            }
            catch (Exception exp)
            {
                Loggers.LogForException.error(exp.ToString(), strLogSource);
            }
        }

        /// <summary>
        /// True if any process with the name is running; false after logging if the lookup throws.
        /// </summary>
        public static bool IsProcessExist(string procName)
        {
            try
            {
                return Process.GetProcessesByName(procName).Length > 0;
            }
            catch (Exception exp)
            {
                Loggers.LogForException.error(exp.ToString(), strLogSource);
            }
            return false;
        }

        #region for Generator

        /// <summary>
        /// True only when drocVer is 5 and CustomDogCheck.Instance.VerifyGENIO() passes; because
        /// &amp;&amp; short-circuits, the check is not run for other versions.
        /// </summary>
        public static bool VerifyGeneratorConsoleLicense(int drocVer)
        {
            return drocVer == 5 && CustomDogCheck.Instance.VerifyGENIO();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Restores the layout saved for the current primary-screen resolution. Every file in
        /// layout\&lt;width&gt;X&lt;height&gt;, e.g. layout\1920X1080, is copied over the file of
        /// the same name in layout. Nothing happens when no folder exists for that resolution;
        /// SaveLayout is what writes these folders.
        /// </summary>
        public static void ChangeLayout()
        {
            string resolution = string.Format("{0}X{1}", Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            string path = string.Format(@"{0}\layout\{1}", Application.StartupPath, resolution);

            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // Only the part after the last backslash is kept, so each file lands directly
                    // in the layout folder.
                    string destFile = string.Format(@"{0}\layout\{1}", Application.StartupPath, file.Substring(file.LastIndexOf('\\') + 1));
                    File.Copy(file, destFile, true);
                }
            }
        }

        /// <summary>
        /// Runs only when DesignMode is TRUE. It copies every file in layout into
        /// layout\&lt;width&gt;X&lt;height&gt;, creating that folder and overwriting earlier
        /// copies, so ChangeLayout can restore them later. Subfolders are not copied.
        /// </summary>
        public static void SaveLayout()
        {
            if (SettingContext.Instance["DesignMode"].TrimEqualNoCase("TRUE"))
            {
                Loggers.LogForWorkFlow.info(@"Save layout...", strLogSource);
                string resolution = String.Format("{0}X{1}", Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                Loggers.LogForWorkFlow.info(string.Format("Resolution: {0}", resolution), strLogSource);

                string path = string.Format(@"{0}\layout\{1}", Application.StartupPath, resolution);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string src = Application.StartupPath + @"\layout\";
                string[] files = Directory.GetFiles(src);
                foreach (var file in files)
                {
                    string destFile = string.Format(@"{0}\{1}", path, file.Substring(file.LastIndexOf('\\') + 1));
                    File.Copy(file, destFile, true);
                }
                Loggers.LogForWorkFlow.info(@"Save layout done", strLogSource);
            }
        }
        #endregion

        #region Power

        public static void ShutDown()
        {
            // Delegates to Win32Api.PowerOff without asking the user.
            Win32Api.PowerOff();
        }

        #endregion

        #region Get Patient Pregnancy State
        /// <summary>
        /// Gets the state of the patient pregnancy.
        /// </summary>
        /// <param name="pPregnancyStateCode">The p pregnancy state code.</param>
        /// <returns></returns>
        public static string GetPatientPregnancyState(string pPregnancyStateCode)
        {
            // Maps a pregnancy code to its display text: 0001 gives the NoPregnant text, 0002
            // PossiblyPregnant and 0003 DefinitelyPregnant. Null or any other code keeps the
            // UnknownPregnant text read here first.
            var result = ConfigManager.DROCUMResource["NewPatient_BtnUnknownPregnant"];

            switch (pPregnancyStateCode)
            {
                case "0003":
                    result = ConfigManager.DROCUMResource["NewPatient_BtnDefinitelyPregnant"];
                    break;
                case "0001":
                    result = ConfigManager.DROCUMResource["NewPatient_BtnNoPregnant"];
                    break;
                case "0002":
                    result = ConfigManager.DROCUMResource["NewPatient_BtnPossiblyPregnant"];
                    break;
            }
            return result;
        }
        #endregion
    }
}
