/*
 * Gives the rest of the program static, cached access to XML settings files in a conf folder and
 * in per-user profile folders, backed by one private instance. That instance holds a cache keyed
 * by bare file name. Getters load a file on first use and return the same object until its entry
 * is removed. User files are found through Profiles.xml: reading CurrentUserProfile resolves the
 * current user's Location and stores it, and GetUserProfileConf then reads from it, so that
 * property must be read first. A file watcher drops cache entries when XML files change, and may
 * reload profile data, send a print notification or prompt for a restart. Separate methods read
 * DICOM node settings straight from XML files under WorkFlow.Instance.PPacsRootPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Belrorel.Library.CommonLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.HardWare;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.DataModel.XmlEntity.Other;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// Singleton with a private constructor. Every public member is static and reaches its state
    /// through Instance.
    /// </summary>
    public class ConfigManager
    {
        #region Singleton
        /// <summary>
        /// Built when the type is initialised. It owns the watcher and the cache that all static
        /// members share.
        /// </summary>
        private static readonly ConfigManager Instance = new ConfigManager();

        private ConfigManager()
        {
        }
        #endregion

        #region Fields
        private const string StrLogSource = "ConfigManager";
        /// <summary>
        /// Startup folder with a trailing separator. It is the watcher's root, so XML changes in
        /// any subfolder, the conf folder included, raise events.
        /// </summary>
        public static string AppStartPath = Application.StartupPath + Path.DirectorySeparatorChar;
        /// <summary>
        /// Ends with a separator because callers append file names by string concatenation rather
        /// than Path.Combine.
        /// </summary>
        private static string AppConfigPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "conf") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Profile folder of the current user, with a trailing separator. Only CurrentUserProfile
        /// sets it. While it is empty, file names passed to GetUserProfileConf resolve against the
        /// process's current directory.
        /// </summary>
        static string _currentUserProfileLocation = "";
        /// <summary>
        /// Created lazily by StartFileWatcher and kept until the process ends. Stopping only
        /// disables its events.
        /// </summary>
        FileSystemWatcher m_FileWatcher;
        /// <summary>
        /// Shared by conf files and profile files. Because keys are bare names, a profile file and
        /// a conf file with the same name share one entry.
        /// </summary>
        readonly ReferenceCache<Object> _buffers = new ReferenceCache<Object>();
        #endregion



        /// <summary>
        /// This replaces the conf folder path as given, so the path must end with a separator,
        /// because file names are appended to it directly. Entries already cached are not reloaded.
        /// </summary>
        public static void SetAPPPath(string path)
        {
            // Does not touch _currentUserProfileLocation. That value is rebuilt from AppConfigPath
            // the next time CurrentUserProfile is read.
            AppConfigPath = path;
        }

        /// <summary>
        /// Builds a new info object on every read from three keys of Manufacture.xml. If that file
        /// is missing, GetConfiguration throws instead of reaching the null check.
        /// </summary>
        public static BELROREL_SOFTWARE_INFO SoftWareInfo
        {
            get
            {
                BELROREL_SOFTWARE_INFO info = new BELROREL_SOFTWARE_INFO();
                if (Manufacture == null)
                    return info;

                info.strManufacturer = Manufacture["Manufacturer"];
                info.strManufacturerModelName = Manufacture["ModelName"];
                info.strSoftwareVersion = Manufacture["SoftwareVersion"];

                return info;
            }
        }


        #region File changed Watcher

        /// <summary>
        /// Each call adds the Changed handler to the same watcher again. A second call without a
        /// restart would run FileWatcher_FileChanged twice per event, so use ResetFileWatcher to
        /// resume after a stop.
        /// </summary>
        public static void StartFileWatcher()
        {
            try
            {
                Loggers.LogForWorkFlow.info("Start file watcher", StrLogSource);
                if (Instance.m_FileWatcher == null)
                    Instance.m_FileWatcher = new FileSystemWatcher();

                // Watches the whole startup folder, not AppConfigPath, so a SetAPPPath pointing
                // elsewhere is not covered.
                Instance.m_FileWatcher.Path = AppStartPath;
                Instance.m_FileWatcher.IncludeSubdirectories = true;
                // Only last-write changes raise Changed. Created, renamed or deleted files are not
                // reported.
                Instance.m_FileWatcher.NotifyFilter = NotifyFilters.LastWrite;
                Instance.m_FileWatcher.Filter = "*.xml"; // xml
                Instance.m_FileWatcher.Changed += new FileSystemEventHandler(FileWatcher_FileChanged);
                Instance.m_FileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread. Events are switched off while it runs,
        /// so further changes during handling (including the three-second wait or an open dialog)
        /// are not reported.
        /// </summary>
        static void FileWatcher_FileChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Keeps the several Changed events that a single save can produce from re-entering
                // this handler while the first is still being handled.
                Instance.m_FileWatcher.EnableRaisingEvents = false;
                // e.Name is relative to the watched root and may hold subfolders, so only the part
                // after the last separator is kept to match the cache keys, which are bare file
                // names.
                string configFile = Path.GetFileName(e.Name);
                // Substring tests, checked before the exact-name branches. For example,
                // "Profiles.xml", "Profile.xml" and "TechnicalParameter_X.xml" all take this
                // branch. Any file whose name contains these words does too.
                if (configFile.ToLowerInvariant().Contains("profiles") ||
                    configFile.ToLowerInvariant().Contains("profile") ||
                    configFile.ToLowerInvariant().Contains("technicalparameter"))
                {
                    Loggers.LogForWorkFlow.info("ConfigureChanged: " + configFile, StrLogSource);
                    // Blocks this handler thread for three seconds with events still disabled
                    // before the entry is dropped and the profile data is reloaded.
                    System.Threading.Thread.Sleep(3000);
                    // Removing the changed name first matters for Profiles.xml, which InitProfile
                    // does not drop itself. Its next read through CurrentUserProfile then loads
                    // from disk.
                    Instance._buffers.Remove(configFile);
                    // The return value is ignored. When no user is logged in, Profile.xml and the
                    // changed entry are still dropped, but nothing is preloaded.
                    InitProfile();
                }
                else if (configFile.ToLowerInvariant() == "procedure.xml" ||
                         configFile.ToLowerInvariant() == "view.xml" ||
                         configFile.ToLowerInvariant() == "imagecomment.xml" ||
                         configFile.ToLowerInvariant() == "rejectreason.xml" ||
                         configFile.ToLowerInvariant() == "station.xml" ||
                         configFile.ToLowerInvariant() == "logonconf.xml" ||
                         configFile.ToLowerInvariant() == "systemconfig.xml" ||
                         configFile.ToLowerInvariant() == "workflowconfig.xml")
                {
                    Loggers.LogForWorkFlow.info("ConfigureChanged: " + configFile, StrLogSource);
                    // Dropping the entry is enough for these files. The next getter call reloads
                    // the file from disk.
                    Instance._buffers.Remove(configFile);
                }
                else if (configFile.ToLowerInvariant() == "printernodesconf.xml")
                {
                    Loggers.LogForWorkFlow.info("ConfigureChanged: " + configFile, StrLogSource);
                    Instance._buffers.Remove(configFile);
                    // After the entry is dropped, interested listeners are told so they can reread
                    // PrinterNodesConfigure.
                    MyFacade.getInstance().SendNotification("NT_Print_PrintNodesChanged");
                }
                else if (configFile.ToLowerInvariant() == "worklistconfigure.xml" ||
                    configFile.ToLowerInvariant() == "workidentityindex.xml" ||
                    configFile.ToLowerInvariant() == "genoprconf.xml" ||
                    configFile.ToLowerInvariant() == "paneloprconf.xml" ||
                    configFile.ToLowerInvariant() == "synconf.xml" ||
                    configFile.ToLowerInvariant() == "dapoprconf.xml" ||
                    configFile.ToLowerInvariant() == "barcodeoprconf.xml" ||
                    configFile.ToLowerInvariant() == "imageproccontrol.xml" ||
                    configFile.ToLowerInvariant() == "geninfoparameter.xml")
                {
                    // These files are not evicted, so the running program keeps its old cached
                    // values and only asks for a restart.
                    Loggers.LogForWorkFlow.info("ConfigureChanged -> Prompt Restart DROC: " + configFile, StrLogSource);
                    // Invoke runs the dialog on the UI thread and waits for it to return, so the
                    // watcher stays disabled until the dialog code finishes. DROCUMResource
                    // supplies the text from its cache.
                    WorkFlow.MainForm.Invoke(new Action(() => { MsgBox.ShowOk(WorkFlow.MainForm, DROCUMResource["MsgBox_ConfigureChanged_PromptRestart"], "", DROCUMResource["MsgBox_Ok"]); }));
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
            finally
            {
                // Turns events back on even when handling threw. This is skipped only if the
                // watcher was never created.
                Instance.m_FileWatcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Only disables events. The watcher and its handler stay in place so ResetFileWatcher can
        /// resume without adding the handler again.
        /// </summary>
        public static void StopFileWatcher()
        {
            try
            {
                Loggers.LogForWorkFlow.info("Stop file watcher", StrLogSource);
                if (Instance.m_FileWatcher != null)
                    Instance.m_FileWatcher.EnableRaisingEvents = false;
                Loggers.LogForWorkFlow.info("", StrLogSource);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }
        }

        /// <summary>
        /// Resumes a watcher stopped by StopFileWatcher. It does nothing if StartFileWatcher was
        /// never called.
        /// </summary>
        public static void ResetFileWatcher()
        {
            try
            {
                if (Instance.m_FileWatcher != null)
                    Instance.m_FileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), StrLogSource);
            }

        }
        #endregion File changed Watcher


        #region Global Settings
        /// <summary>
        /// Like every getter here, this returns the cached instance. Changes made to it are seen by
        /// all callers and are written by the matching save method until the entry is evicted.
        /// </summary>
        public static AppSettingClass AutoRegistConf { get { return Instance.GetConfiguration<AppSettingClass>("AutoRegistConf.xml"); } }
        /// <summary>
        /// Writes the given object, then replaces the cache entry with a freshly loaded copy.
        /// Callers holding obj keep a different instance from the one now cached.
        /// </summary>
        public static void SaveAutoRegistConf(AppSettingClass obj)
        {
            Instance.SaveConfiguration(obj, "AutoRegistConf.xml");
        }
        public static AppSettingClass BarcodeOprConf { get { return Instance.GetConfiguration<AppSettingClass>("BarcodeOprConf.xml"); } }
        public static AppSettingClass ConvertFieldContent { get { return Instance.GetConfiguration<AppSettingClass>("ConvertFieldContent.xml"); } }
        public static AppSettingClass DataFlowConfigure { get { return Instance.GetConfiguration<AppSettingClass>("DataFlowConfigure.xml"); } }
        public static AppSettingClass DataFlowNotify { get { return Instance.GetConfiguration<AppSettingClass>("DataFlowNotify.xml"); } }
        public static AppSettingClass DROCDemoImageMapping { get { return Instance.GetConfiguration<AppSettingClass>("DROCDemoImageMapping.xml"); } }
        public static AppSettingClass DROCTheme { get { return Instance.GetConfiguration<AppSettingClass>("DROCTheme.xml"); } }
        public static AppSettingClass DROCUMResource { get { return Instance.GetConfiguration<AppSettingClass>("DROCUMResource.xml"); } }
        public static AppSettingClass FilmSpecialLayoutFormat { get { return Instance.GetConfiguration<AppSettingClass>("FilmSpecialLayoutFormat.xml"); } }
        public static AppSettingClass FlatTabControlColor { get { return Instance.GetConfiguration<AppSettingClass>("FlatTabControlColor.xml"); } }
        public static AppSettingClass GenInfoParameter { get { return Instance.GetConfiguration<AppSettingClass>("GenInfoParameter.xml"); } }
        public static AppSettingClass GenOprConf { get { return Instance.GetConfiguration<AppSettingClass>("GenOprConf.xml"); } }

        public static AppSettingClass HWNotify { get { return Instance.GetConfiguration<AppSettingClass>("HWNotify.xml"); } }
        public static AppSettingClass ImageClipFormat { get { return Instance.GetConfiguration<AppSettingClass>("ImageClipFormat.xml"); } }
        public static AppSettingClass ImageComment { get { return Instance.GetConfiguration<AppSettingClass>("ImageComment.xml"); } }
        public static AppSettingClass ImageCurveMode { get { return Instance.GetConfiguration<AppSettingClass>("ImageCurveMode.xml"); } }
        public static AppSettingClass ImageProcControl { get { return Instance.GetConfiguration<AppSettingClass>("ImageProcControl.xml"); } }
        public static AppSettingClass LogonConf { get { return Instance.GetConfiguration<AppSettingClass>("LogonConf.xml"); } }
        public static ImageMarks Marks { get { return Instance.GetConfiguration<ImageMarks>("Marks.xml"); } }
        public static AppSettingClass Manufacture { get { return Instance.GetConfiguration<AppSettingClass>("Manufacture.xml"); } }
        public static MPPS Mpps { get { return Instance.GetConfiguration<MPPS>("MPPS.xml"); } }
        public static PanelOprConf PanelOprConf { get { return Instance.GetConfiguration<PanelOprConf>("PanelOprConf.xml"); } }

        public static PACSConfigure PACSConfigure { get { return Instance.GetConfiguration<PACSConfigure>("PACSConfigure.xml"); } }
        public static PrinterNodesConfigure PrinterNodesConfigure { get { return Instance.GetConfiguration<PrinterNodesConfigure>("PrinterNodesConf.xml"); } }
        public static ProcedureTable Procedure { get { return Instance.GetConfiguration<ProcedureTable>("Procedure.xml"); } }
        public static AppSettingClass RejectReason { get { return Instance.GetConfiguration<AppSettingClass>("RejectReason.xml"); } }
        public static SIDRange SIDRangeConf { get { return Instance.GetConfiguration<SIDRange>("SIDRange.xml"); } }
        public static FilterRange FilterRangeConf { get { return Instance.GetConfiguration<FilterRange>("FilterRange.xml"); } }
        public static AppSettingClass Station { get { return Instance.GetConfiguration<AppSettingClass>("Station.xml"); } }

        public static AppSettingClass SystemConfig { get { return Instance.GetConfiguration<AppSettingClass>("SystemConfig.xml"); } }
        public static AppSettingClass UIConfigure { get { return Instance.GetConfiguration<AppSettingClass>("UIConfigure.xml"); } }
        /// <summary>
        /// Merges the user's view settings into the cached ViewTable in place. The changes stay in
        /// the cache until View.xml is evicted, which InitProfile does.
        /// </summary>
        public static ViewTable View
        {
            get
            {
                ViewTable viewTable = Instance.GetConfiguration<ViewTable>("View.xml");
                // A missing View.xml throws inside GetConfiguration. This check covers only a file
                // that loads as null.
                if (viewTable == null)
                    return null;

                // Uses the profile folder stored by the last CurrentUserProfile read. This
                // property does not refresh it, and it returns null for the whole table when no
                // profile is available.
                UserProfile profile = GetUserProfileConf<UserProfile>("Profile.xml");
                if (profile == null || profile.views == null || profile.views.data == null)
                    return null;

                foreach (var view in viewTable.views)
                {
                    // A view with no profile entry keeps the values it already has in the cached
                    // table, whether they came from the file or from an earlier merge.
                    UserProfileView profileView = profile.views[view.ViewID];
                    if (profileView != null)
                    {
                        // Whatever Ex_IsTrue accepts becomes "TRUE"; every other value, including
                        // an unset one, becomes "FALSE".
                        view.Visible = profileView.Enable.Ex_IsTrue() ? "TRUE" : "FALSE";
                        view.WorkStation = profileView.Workstation;
                    }
                }


                return viewTable;
            }
        }
        public static AppSettingClass WaitingRoomConf { get { return Instance.GetConfiguration<AppSettingClass>("WaitingRoomConf.xml"); } }
        public static AppSettingClass WorkFlowConfig { get { return Instance.GetConfiguration<AppSettingClass>("WorkFlowConfig.xml"); } }
        public static WorkIdentityIndex WorkIdentity { get { return Instance.GetConfiguration<WorkIdentityIndex>("WorkIdentityIndex.xml"); } }
        public static ColumnHeaders WorklistColumnConf { get { return Instance.GetConfiguration<ColumnHeaders>("WorklistColumnConf.xml"); } }
        public static ColumnHeaders WorklistColumnExConf { get { return Instance.GetConfiguration<ColumnHeaders>("WorklistColumnExConf.xml"); } }
        public static ColumnHeaders WorklistImportColumnConf { get { return Instance.GetConfiguration<ColumnHeaders>("WorklistImportColumnconf.xml"); } }
        public static WorklistConfigure WorklistConfigure { get { return Instance.GetConfiguration<WorklistConfigure>("WorklistConfigure.xml"); } }

        public static AppSettingClass OTCOprConf { get { return Instance.GetConfiguration<AppSettingClass>("OTCOprConf.xml"); } }

        #region HardwarelConfig For QC Module In DROC
        /// <summary>Hardware Layout Config</summary>
        public static HWLayoutConf HWLayoutConf { get { return Instance.GetConfiguration<HWLayoutConf>("HWLayoutConf.xml"); } }

        /// <summary>New Patient Layout Strategy Config For QC Module In DROC</summary>
        public static HWLayoutConf NewPatientLayoutConf { get { return Instance.GetConfiguration<HWLayoutConf>("NewPatientLayoutConf.xml"); } }

        /// <summary>Edit Patient Layout Strategy Config For QC Module In DROC</summary>
        public static HWLayoutConf EditPatientLayoutConf { get { return Instance.GetConfiguration<HWLayoutConf>("EditPatientLayoutConf.xml"); } }

        /// <summary>Hardware Config</summary>
        public static AppSettingClass HWConf { get { return Instance.GetConfiguration<AppSettingClass>("HWConf.xml"); } }

        /// <summary>For The Calibraton Layout</summary>
        public static HWLayoutConf HWCalibratonLayoutConf { get { return Instance.GetConfiguration<HWLayoutConf>("HWCalibrationLayoutConf.xml"); } }

        /// <summary>Ignis Quick Guide Config</summary>
        public static AppSettingClass QCGuideConf { get { return Instance.GetConfiguration<AppSettingClass>("QCGuideConf.xml"); } }
        #endregion HardwarelConfig For QC Module In DROC

        /// <summary>Print Config</summary>
        public static AppSettingClass PrintConf { get { return Instance.GetConfiguration<AppSettingClass>("PrintConf.xml"); } }

        /// <summary>
        /// Cache-first loader for conf-folder files. On a miss it checks that the file exists and
        /// throws if not, then deserialises it and stores it. An entry cached under the same name
        /// as another type reads as null through the as cast, so the file is reloaded as T and
        /// replaces that entry.
        /// </summary>
        private T GetConfiguration<T>(string fileName) where T : class
        {
            var config = _buffers[fileName] as T;
            if (config == null)
            {
                // For example, with the default path, "Station.xml" becomes
                // "<startup>\conf\Station.xml".
                String filePath = AppConfigPath + fileName;
                if (!File.Exists(filePath))
                {
                    Loggers.LogForException.error("File Not Exists: " + filePath, StrLogSource);
                    throw new Exception(String.Format("File Not Exists: {0}", filePath));
                }
                // Sits outside the try, so a load failure reaches the caller. Only storing into
                // the cache is guarded.
                config = ObjectXMLSerializer<T>.Load(filePath);
                try
                {
                    _buffers[fileName] = config;
                }
                catch (Exception ex)
                {
                    Loggers.LogForException.error(ex.ToString(), StrLogSource);
                }
            }
            return config;
        }

        private void SaveConfiguration<T>(T obj, string fileName) where T : class
        {
            // Save to file, then reload into cache
            ObjectXMLSerializer<T>.Save(obj, AppConfigPath + fileName);
            // Reloading after the save puts into the cache the object as read back from disk, not
            // the caller's instance.
            T config = ObjectXMLSerializer<T>.Load(AppConfigPath + fileName);
            _buffers[fileName] = config;
        }

        public static void SaveLogonConf()
        {
            // The argument is the cached LogonConf itself, so edits made through the getter are
            // what get written. Afterwards the cache holds the reloaded copy.
            Instance.SaveConfiguration(LogonConf, "LogonConf.xml");
        }
        public static void SaveSystemConfig()
        {
            Instance.SaveConfiguration(SystemConfig, "SystemConfig.xml");
        }
        public static void SaveWorkflowConfig()
        {
            Instance.SaveConfiguration(WorkFlowConfig, "WorkFlowConfig.xml");
        }
        public static void SaveAutoRegistConf()
        {
            Instance.SaveConfiguration(AutoRegistConf, "AutoRegistConf.xml");
        }
        public static void SaveProcedureConf()
        {
            // Writes the cached Procedure table and then replaces it in the cache with the copy
            // read back from disk, like the other parameterless save methods.
            Instance.SaveConfiguration(Procedure, "Procedure.xml");
        }
        public static void SavePanelOprConf()
        {
            Instance.SaveConfiguration(PanelOprConf, "PanelOprConf.xml");
        }


        /// <summary>
        /// Refreshes the current user's cached profile, view and technical parameter entries. It returns
        /// false when no user or profile is found, or when the profile lists no workstations.
        /// </summary>
        public static bool InitProfile()
        {
            // Must come first so that the CurrentUserProfile read on the next line loads
            // Profile.xml from the folder of the user now logged in, not the previous user's copy.
            Instance._buffers.Remove("Profile.xml");
            // Also updates _currentUserProfileLocation, which the preload loop below depends on.
            UserProfile profile = ConfigManager.CurrentUserProfile;
            if (profile == null)
                return false;

            // Clean view cache
            Instance._buffers.Remove("View.xml");

            // View.xml is already evicted by this point, so even when this returns false the next
            // View read merges again.
            if (profile.workstations == null || profile.workstations.data == null)
                return false;

            // For each workstation, drops the cached technical parameter file and loads it again
            // from the current user's folder. A file missing there is logged and skipped, because
            // GetUserProfileConf returns null.
            foreach (var ws in profile.workstations.data)
            {
                // Clean TechnicalParameter.xml cache
                Instance._buffers.Remove(ws.TechnicalParaFile);
                // Get TechnicalParameter.xml to cache
                GetUserProfileConf<TechnicalParameter>(ws.TechnicalParaFile);
            }

            return true;
        }

        public static Profiles Profiles
        {
            get
            {
                // Cached like the other conf files. The add, update and delete methods below
                // change this cached object and then write it out.
                return Instance.GetConfiguration<Profiles>("Profiles.xml");
            }
        }
        public static UserProfile CurrentUserProfile
        {
            get
            {
                // With no logged-in user this returns null and leaves the stored profile folder as
                // it was.
                if (WorkFlow.Instance.CurrentUser == null || string.IsNullOrEmpty(WorkFlow.Instance.CurrentUser.Userid))
                    return null;

                var profile = Profiles[WorkFlow.Instance.CurrentUser.Userid];
                if (profile == null)
                    return null;


                // Location is relative to the conf folder. For example, "<startup>\conf\" combined
                // with "UserA" gives "<startup>\conf\UserA\". A rooted Location replaces the base,
                // because Path.Combine does that.
                _currentUserProfileLocation = Path.Combine(AppConfigPath, profile.Location) + Path.DirectorySeparatorChar;
                // Profile.xml is cached under its bare name, so after a user switch the cached
                // copy of the previous user is returned until InitProfile removes that entry.
                return GetUserProfileConf<UserProfile>("Profile.xml");

            }
        }


        /// <summary>
        /// Writes to the folder found by the last CurrentUserProfile read and does not create the
        /// file if it is missing. The cached Profile.xml entry is not replaced, so reads return the
        /// cached object until InitProfile evicts it.
        /// </summary>
        public static bool SaveUserProfile(UserProfile up)
        {
            string filePath = _currentUserProfileLocation + "Profile.xml";
            if (!File.Exists(filePath))
            {
                Loggers.LogForWorkFlow.error("File Not Exist: " + filePath, StrLogSource);
                return false;
            }
            ObjectXMLSerializer<UserProfile>.Save(up, filePath);
            return true;
        }

        public static bool DeleteUserProfiles(string userid)
        {
            // Each use of Profiles reads the same cached instance, so the filter and the save
            // below act on one object.
            if (Profiles == null || Profiles.data == null || string.IsNullOrEmpty(userid))
                return false;

            // Keeps entries whose Key does not match userid under TrimEqualNoCase. It returns true
            // even when no entry matched.
            Profiles.data = Profiles.data.Where(d => !(userid.TrimEqualNoCase(d.Key))).ToArray();
            ObjectXMLSerializer<Profiles>.Save(Profiles, AppConfigPath + "Profiles.xml");

            return true;
        }

        public static bool UpdateUserProfiles(Profile profile)
        {
            if (Profiles == null || Profiles.data == null || profile == null || string.IsNullOrEmpty(profile.Key))
                return false;

            // Removes any entry with a matching key, then appends the new profile, so an update is
            // a replace. The new profile ends up last in the array.
            Profiles.data = Profiles.data.Where(d => !(profile.Key.TrimEqualNoCase(d.Key))).Union(new Profile[] { profile }).ToArray();
            ObjectXMLSerializer<Profiles>.Save(Profiles, AppConfigPath + "Profiles.xml");


            return true;
        }

        public static bool AddUserProfiles(Profile profile)
        {
            if (Profiles == null || Profiles.data == null || profile == null || string.IsNullOrEmpty(profile.Key))
                return false;

            // Does not check keys. Union drops the new profile only if the Profile type's equality
            // treats it as equal to an existing entry.
            Profiles.data = Profiles.data.Union(new Profile[] { profile }).ToArray();
            ObjectXMLSerializer<Profiles>.Save(Profiles, AppConfigPath + "Profiles.xml");


            return true;
        }

        /// <summary>
        /// Checks that the file exists before consulting the cache, so a deleted file yields null
        /// even if a copy is still cached. A cached hit is otherwise returned without checking the
        /// folder it came from.
        /// </summary>
        public static T GetUserProfileConf<T>(string fileName) where T : class
        {
            string filePath = _currentUserProfileLocation + fileName;
            if (!File.Exists(filePath))
            {
                Loggers.LogForWorkFlow.error("File Not Exist: " + filePath, StrLogSource);
                return default(T);
            }

            // Looked up by bare name, so a file with the same name loaded earlier from another
            // user's folder is returned until it is evicted.
            T config = Instance._buffers[fileName] as T;
            if (config == null)
            {
                config = ObjectXMLSerializer<T>.Load(filePath);
                Instance._buffers[fileName] = config;
            }
            return config;
        }

        /// <summary>
        /// Reads CurrentUserProfile, which also refreshes the profile folder. Names match after
        /// trimming and upper-casing, so " ws1 " matches "WS1". The first match wins; no match
        /// gives null.
        /// </summary>
        public static TechnicalParameter GetTechnicalParameterByWorkstation(string ws)
        {
            UserProfile profile = CurrentUserProfile;
            if (profile == null)
                return null;

            if (profile.workstations == null || profile.workstations.data == null)
                return null;

            return profile.workstations.data.Where(upWs => upWs.WorkstationName.ToUpperInvariant().Trim() ==
                ws.ToUpperInvariant().Trim()).Select(upWs => GetUserProfileConf<TechnicalParameter>(upWs.TechnicalParaFile)).FirstOrDefault();
        }

        /// <summary>
        /// Resolves the view to its workstation through the user's profile, then looks up that
        /// workstation's technical parameters. A view without a workstation gives null.
        /// </summary>
        public static TechnicalParameter GetTechnicalParameterByView(string viewId)
        {
            UserProfile profile = CurrentUserProfile;
            if (profile == null || profile.views == null || profile.views.data == null)
                return null;

            var view = profile.views[viewId];
            if (view == null || string.IsNullOrEmpty(view.Workstation))
                return null;

            return GetTechnicalParameterByWorkstation(view.Workstation);
        }

        /// <summary>
        /// Returns a full path without checking that the file exists. The result is null when the
        /// profile or its workstation list is missing, and "" when no workstation name matches.
        /// </summary>
        public static string GetTechnicalParameterFileByWorkstation(string ws)
        {
            UserProfile profile = CurrentUserProfile;
            if (profile == null)
                return null;

            if (profile.workstations == null || profile.workstations.data == null)
                return null;

            // The loop returns on its first iteration, so only the first matching workstation is
            // used.
            foreach (var upWs in profile.workstations.data.Where(upWs => upWs.WorkstationName.ToUpperInvariant().Trim() == ws.ToUpperInvariant().Trim()))
                return _currentUserProfileLocation + upWs.TechnicalParaFile;

            return "";
        }

        /// <summary>
        /// Same view-to-workstation step as GetTechnicalParameterByView, but it yields a file path
        /// with the null and "" results described above.
        /// </summary>
        public static string GetTechnicalParameterFileByView(string viewId)
        {
            UserProfile profile = CurrentUserProfile;
            if (profile == null || profile.views == null || profile.views.data == null)
                return null;

            var view = profile.views[viewId];
            if (view == null || string.IsNullOrEmpty(view.Workstation))
                return null;

            return GetTechnicalParameterFileByWorkstation(view.Workstation);
        }

        /// <summary>
        /// Same matching and return rules as GetTechnicalParameterFileByWorkstation, but builds the
        /// path from ImgProcParaFile.
        /// </summary>
        public static string GetImgProcParameterFileByWorkstation(string ws)
        {
            UserProfile profile = CurrentUserProfile;
            if (profile == null)
                return null;

            if (profile.workstations == null || profile.workstations.data == null)
                return null;

            foreach (var upWs in profile.workstations.data.Where(upWs => upWs.WorkstationName.ToUpperInvariant().Trim() == ws.ToUpperInvariant().Trim()))
                return _currentUserProfileLocation + upWs.ImgProcParaFile;

            return "";
        }

        /// <summary>
        /// View-based form of GetImgProcParameterFileByWorkstation. A missing view or workstation
        /// gives null.
        /// </summary>
        public static string GetImgProcParameterFileByView(string viewId)
        {
            UserProfile profile = CurrentUserProfile;
            if (profile == null || profile.views == null || profile.views.data == null)
                return null;

            var view = profile.views[viewId];
            if (view == null || string.IsNullOrEmpty(view.Workstation))
                return null;

            return GetImgProcParameterFileByWorkstation(view.Workstation);
        }

        /// <summary>
        /// Get Local PPACS Dicom Config
        /// </summary>
        public static DicomNode GetLocalDicomNode()
        {
            // Reads the local node file directly on every call. It is not cached and the watcher
            // does not cover it.
            string PPacsDicomLocalConfigPath = Path.Combine(WorkFlow.Instance.PPacsRootPath, Path.Combine("Config", "PPACS.Config.DICOM.Local.xml"));
            if (!File.Exists(PPacsDicomLocalConfigPath))
            {
                Loggers.LogForWorkFlow.error(string.Format("File not exist: {0}", PPacsDicomLocalConfigPath), StrLogSource);
                return null;
            }

            DicomNode item = new DicomNode();
            XDocument xDoc = XDocument.Load(PPacsDicomLocalConfigPath);

            // Takes the first AETitle found at any depth under the root for both Name and Acrnema.
            // A missing element gives an empty string rather than an error.
            item.Name = xDoc.Root.Descendants("AETitle").Any() ? xDoc.Root.Descendants("AETitle").First().Value : string.Empty;
            item.Acrnema = xDoc.Root.Descendants("AETitle").Any() ? xDoc.Root.Descendants("AETitle").First().Value : string.Empty;
            // The local node is always addressed on the loopback host, whatever the file says.
            item.HostName = "127.0.0.1";
            item.HostPort = xDoc.Root.Descendants("TCPPort").Any() ? xDoc.Root.Descendants("TCPPort").First().Value : string.Empty;
            item.StorageCommitmentAETitle = xDoc.Root.Descendants("StorageCommitmentAETitle").Any() ? xDoc.Root.Descendants("StorageCommitmentAETitle").First().Value : string.Empty;
            item.StorageCommitmentPort = xDoc.Root.Descendants("StorageCommitmentPort").Any() ? xDoc.Root.Descendants("StorageCommitmentPort").First().Value : string.Empty;
            return item;
        }

        /// <summary>
        /// Get PPACS Dicom Configs
        /// </summary>
        public static List<DicomNode> GetDicomNodes()
        {
            //PPACS Dicom Network 配置档路径(Query/Move 中的目的节点)
            string PPacsDicomNetworkConfigPath = Path.Combine(WorkFlow.Instance.PPacsRootPath, Path.Combine("Config", "PPACS.Config.DICOM.Network.xml"));
            if (!File.Exists(PPacsDicomNetworkConfigPath))
            {
                Loggers.LogForWorkFlow.error(string.Format("File not exist: {0}", PPacsDicomNetworkConfigPath), StrLogSource);
                return null;
            }

            // Every Modality child of every Query element at any depth becomes one node.
            XDocument xDoc = XDocument.Load(PPacsDicomNetworkConfigPath);
            var nodes = xDoc.Root.Descendants("Query");
            var modalities = from m in nodes.Elements("Modality")
                             select m;

            List<DicomNode> result = new List<DicomNode>();
            foreach (var node in modalities)
            {
                DicomNode item = new DicomNode();
                // These required child elements have no fallback: a missing one throws a
                // NullReferenceException, and a non-numeric StorageCommitment throws in
                // Convert.ToInt32. In both cases no list is returned.
                item.Name = node.Element("Name").Value;
                item.Acrnema = node.Element("AETitle").Value;
                item.Vendor = node.Element("Vendor").Value;
                item.HostName = node.Element("HostName").Value;
                item.HostPort = node.Element("HostPort").Value;
                item.StorageCommitmentAETitle = node.Element("StorageCommitmentAETitle").Value;
                item.StorageCommitmentPort = node.Element("StorageCommitmentPort").Value;
                item.StorageCommitment = Convert.ToInt32(node.Element("StorageCommitment").Value);

                item.TransferSyntax = new TransferSyntaxElement();
                var transfers = node.Descendants("TransferSyntaxes");
                var transferlist = from t in transfers.Elements("TransferSyntax")
                                   select t;

                foreach (var transfer in transferlist)
                {
                    // Only these two names are recognised and others are ignored. A repeated name
                    // overwrites the earlier value.
                    switch (transfer.Element("Name").Value)
                    {
                        case "Transfer_Little_Endian":
                            item.TransferSyntax.Transfer_Little_Endian = transfer.Element("Value").Value;
                            break;
                        case "Transfer_Little_Endian_Explicit":
                            item.TransferSyntax.Transfer_Little_Endian_Explicit = transfer.Element("Value").Value;
                            break;
                        default:
                            break;
                    }
                }
                result.Add(item);
            }

            // Copies the Default flag from PACSConfigure.xml onto nodes whose Name matches an
            // entry there. If that file is missing, GetConfiguration throws after the network file
            // has been read.
            if (PACSConfigure != null && PACSConfigure.node != null)
            {
                foreach (var node in result)
                {
                    var n = PACSConfigure[node.Name];
                    if (n != null) { node.Default = n.Default; }
                }
            }

            return result;
        }

        #endregion
    }
}
