/*
 * Hosts a film composer control and a row of tabs, one tab per film sheet, and drives both for
 * printing medical images. Images go into the composer by file name and layouts are chosen by
 * format strings or a grid selector. Most editing commands end in SynFilmHeadAndSheet, which adds
 * or removes tabs until their count matches the composer's sheet count, and selecting a tab
 * highlights that sheet in turn. DICOM printing sends printer settings to the composer, records
 * the images' SOP Instance UIDs under the job id, then prints. Windows printing saves the sheets
 * as .dcm files in a fresh temp folder, waits for them through a file watcher, converts them to
 * JPEG, can add a cover image, prints each JPEG as a page and deletes the folder when printing
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.Model;

namespace Belrorel.Library.MVC.UI
{
    public partial class ImagePrintControl : UserControl, IViewImage
    {
        /// <summary>
        /// Source tag passed with every log call from this control.
        /// </summary>
        private const string strLogSource = "ImagePrintControl";

        /// <summary>
        /// Film size sent to the composer. The setter forwards every assignment, even of the same
        /// value, so assigning the property to itself re-sends the current size.
        /// </summary>
        public string FilmSize
        {
            get { return _FilmSize; }
            set
            {
                _FilmSize = value;
                Loggers.LogForWorkFlow.info("SetFilmSize -> FilmComposer: " + _FilmSize, strLogSource);
                m_AxFilmComposeCtrl.SetFilmSize(_FilmSize);
            }
        }

        /// <summary>
        /// Chooses what a click on the layout selector does. True applies the grid to the
        /// highlighted view as a sub-layout, and false replaces the whole film layout. It is set by
        /// SetSubLayout(Control, Point) and SetStandardLayout(Control, Point).
        /// </summary>
        private bool m_bIsSubLayout;
        /// <summary>
        /// Popup grid of up to 4 by 4 cells. It is created in the Load handler, so the methods that
        /// show it need Load to have run first.
        /// </summary>
        private MiniLayoutSelector m_LayoutSelector;
        /// <summary>
        /// Page orientation for Windows printing. Only SwitchPortraitAndLandscape flips it;
        /// SetPortrait does not.
        /// </summary>
        private bool _windowLandscape;
        /// <summary>
        /// Number of sheets holding at least one image, set at the start of each Windows print. It
        /// is the count of .dcm files that OnDicomFileSaved waits for, and it feeds the cover
        /// file's name.
        /// </summary>
        private int _validSheetNumber;
        /// <summary>
        /// Names of .dcm files the watcher has already seen, so repeated Changed events for one
        /// file count once.
        /// </summary>
        private readonly HashSet<string> _fileChangedRecorder = new HashSet<string>();
        /// <summary>
        /// Signalled when all expected .dcm files have appeared. It starts signalled and is reset
        /// only inside SaveFilm2Dicom.
        /// </summary>
        private readonly ManualResetEvent _dcmsOutputCompletedEvent = new ManualResetEvent(true);

        /// <summary>
        /// Full path of the composed cover image. GetWpCover writes it, and the cover-only print
        /// reads it.
        /// </summary>
        private string _wpCoverFileName = "";
        /// <summary>
        /// Image files to print, one page each, filled by SaveDicom2Jpeg.
        /// </summary>
        private string[] _arrJpgFile;
        /// <summary>
        /// Index into _arrJpgFile of the next page to print; reset to 0 before each print run.
        /// </summary>
        private int _curPage;

        /// <summary>
        /// Temp folder of the current Windows print run; it is deleted when printing ends.
        /// </summary>
        private string _wpTempFolder;

        /// <summary>
        /// Default film size until a caller sets FilmSize.
        /// </summary>
        private string _FilmSize = "14INX17IN";

        #region Constructor
        /// <summary>
        /// InitFlatTabControl needs the tab control that InitializeComponent builds, so the order
        /// matters. It also adds the first film tab.
        /// </summary>
        public ImagePrintControl()
        {
            InitializeComponent();

            InitFlatTabControl();
        }

        /// <summary>
        /// Builds the layout selector as a 180 by 180 popup with a 4 by 4 grid. Clicking a cell
        /// applies that layout, and leaving the popup hides it behind other controls.
        /// </summary>
        private void ImagePrintControl_Load(object sender, EventArgs e)
        {
            m_LayoutSelector = new MiniLayoutSelector
            {
                Size = new Size(180, 180)
            };
            m_LayoutSelector.SetFormat(4, 4);
            m_LayoutSelector.OnCustomMouseClick += LayoutSelector_OnCustomMouseClick;
            m_LayoutSelector.OnCustomMouseLeave += LayoutSelector_OnCustomMouseLeave;
        }
        #endregion   
        #region Media Utilities
        /// <summary>
        /// 自动匹配Layout转换成DICOM后打印
        /// </summary>
        /// <param name="filenames">Dicom文件名列表</param>
        public void OpenDicomFilesAndAutoSetLayout(IEnumerable<string> filenames)
        {
            // Only paths that exist are counted and opened, so missing files affect neither the
            // layout choice nor the images.
            var allDcmFileNames = filenames.Where(File.Exists).ToList();
            // Picks the smallest standard grid that holds the files, capped at 4 by 4. For
            // example, 0 or 1 file gives 1 by 1, 2 files give 2 by 1, 3 or 4 give 2 by 2, and 5 or
            // more, say 7, give 4 by 4.
            switch (allDcmFileNames.Count)
            {
                case 0:
                case 1:
                    SetStandardLayout(1, 1);
                    break;
                case 2:
                    SetStandardLayout(2, 1);
                    break;
                case 3:
                case 4:
                    SetStandardLayout(2, 2);
                    break;
                default:
                    SetStandardLayout(4, 4);
                    break;
            }
            // The layout is set first so the images fill the new grid. SetStandardLayout has
            // already synced the tabs, and opening the images here does not sync them again.
            OpenDicomImages(allDcmFileNames);
        }
        /// <summary>
        /// 打开Dicom图像并显示
        /// </summary>
        /// <param name="imagefilenames">Dicom文件名列表</param>
        public void OpenDicomImages(IEnumerable<string> imagefilenames)
        {
            // Opens each file in order. OpenDicomImage logs and skips missing files rather than
            // throwing.
            imagefilenames.ToList().ForEach(OpenDicomImage);
        }
        /// <summary>
        /// 打开Dicom文件,读取并显示图像
        /// </summary>
        /// <param name="imagefilename">Dicom文件名</param>
        public void OpenDicomImage(string imagefilename)
        {
            // A missing file only raises a warning, so a batch keeps going. Unlike AddImage, this
            // does not sync the tab row afterwards.
            if (File.Exists(imagefilename))
            {
                Loggers.LogForWorkFlow.info("AddDicomFile -> FilmComposer: " + imagefilename, strLogSource);
                m_AxFilmComposeCtrl.AddDicomFile(imagefilename);
            }
            else
            {
                Loggers.LogForWorkFlow.warn(string.Format("{0}, file doesn't exist.", imagefilename), strLogSource);
            }
        }
        #endregion
        #region Dicom Print Common Use

        /// <summary>
        /// Order matters: printer settings go to the composer first, then the SOP Instance UIDs are
        /// recorded under the job id, and only then is the film printed. Afterwards the tab row is
        /// reset to a single tab, and the FilmSize setter sends the current film size to the
        /// composer again.
        /// </summary>
        public void DicomPrint(PrinterNode printNode)
        {
            Loggers.LogForWorkFlow.info("-------------- Print Image(s) --------------", strLogSource);
            
            // Film size comes from the FilmSize property; host, port and called AE title come from
            // the chosen printer node.
            var dds = new PrintXmlDDS
            {
                FilmSizeID = FilmSize,
                HostName = printNode.HostIP,
                HostPort = printNode.HostPort,
                RemoteAETitle = printNode.CalledAETitle
            };

            Loggers.LogForWorkFlow.info(string.Format("HostIP({0}), HostPort({1}), CalledAETitle({2}), FilmSize({3})", dds.HostName, dds.HostPort, dds.RemoteAETitle, dds.FilmSizeID), strLogSource);
            Loggers.LogForWorkFlow.debug("SetPrinterParameterDDSXML -> FilmComposer", strLogSource);
            // PrintXmlDDSHelp.ReturnPrintXmlDDS turns the settings into the XML string the
            // composer takes.
            m_AxFilmComposeCtrl.SetPrinterParameterDDSXML(PrintXmlDDSHelp.ReturnPrintXmlDDS(dds));
            SaveJobIdToDb(dds);
            Loggers.LogForWorkFlow.info("PrintOut -> FilmComposer", strLogSource);
            m_AxFilmComposeCtrl.PrintOut();
            ResetFilmHead();
            FilmSize = FilmSize;
        }

        /// <summary>
        /// Walks every image box of every sheet and keeps the SOP Instance UID of each box that
        /// reports file info. It then hands the list, with dds.Jobid, to
        /// ViewProxy.UpdateLocalImagePrintId. Boxes returning null or empty info are skipped, and
        /// if no ViewProxy is registered nothing is recorded.
        /// </summary>
        private void SaveJobIdToDb(PrintXmlDDS dds)
        {
            Loggers.LogForWorkFlow.debug("--------- SaveJobIdToDb ------------", strLogSource);
            var sopInstanceUidList = new List<string>();//gets the list of the  sopInstanceUid
            //gets the list of ALL sopInstanceUIDs
            int sheetNumber = m_AxFilmComposeCtrl.GetNbOfSheet();
            for (int i = 0; i < sheetNumber; i++)
            {
                int picNumber = m_AxFilmComposeCtrl.GetNbOfImageBoxAtSheet(i);
                for (int j = 0; j < picNumber; j++)
                {
                    string result = m_AxFilmComposeCtrl.GetDicomFileInfoXML(i, j);
                    if ((result != null) && (result != ""))
                    {
                        string imageDocument = DicomDataSet.GetSopInstanceUid(result);
                        Loggers.LogForWorkFlow.debug("SopInstanceUID: " + imageDocument, strLogSource);
                        sopInstanceUidList.Add(imageDocument);
                    }

                }
            }

            // The proxy is looked up through the facade on each call. The 'as' cast gives null
            // when the proxy is missing or of another type, and that ends the method quietly.
            var view = MyFacade.getInstance().RetrieveProxy(ViewProxy.NAME) as ViewProxy;
            if (view == null) return;
            Loggers.LogForWorkFlow.debug(string.Format("UpdateLocalImagePrintId of ViewProxy: UserID({0})", dds.Jobid), strLogSource);
            view.UpdateLocalImagePrintId(dds.Jobid, sopInstanceUidList.ToArray());
        }
        #endregion
        #region Windows Print Common Use
        /// <summary>
        /// Entry point for printing without a cover. When VerifyWINDOWSPRINT(true) returns false,
        /// the method returns without printing.
        /// </summary>
        public void WindowsPrint()
        {
            if (CustomDogCheck.Instance.VerifyWINDOWSPRINT(true) == false) return;
            this.WindowsPrint(false);
        }

        /// <summary>
        /// Lets the user pick a bitmap for the front cover and stores its path under
        /// WindowsPrint_FrontCover, saving the system config at once. Cancelling leaves the setting
        /// unchanged.
        /// </summary>
        public void SelectWpFrontCover()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // string.Format with no arguments returns the filter text unchanged. Each pair of
                // parts is a label followed by its pattern.
                openFileDialog.Filter = string.Format("BMP Files|*.bmp|JPEG Files|*.jpg|PNG Files|*.png");
                if (openFileDialog.ShowDialog(WorkFlow.MainForm) != DialogResult.OK) return;
                Loggers.LogForWorkFlow.info(string.Format("Save Windows Print Front Cover: {0}", openFileDialog.FileName), strLogSource);
                ConfigManager.SystemConfig["WindowsPrint_FrontCover"] = openFileDialog.FileName;
                ConfigManager.SaveSystemConfig();
            }
        }

        /// <summary>
        /// Same as SelectWpFrontCover, but for the WindowsPrint_BackCover setting.
        /// </summary>
        public void SelectWpBackCover()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = string.Format("BMP Files|*.bmp|JPEG Files|*.jpg|PNG Files|*.png");
                if (openFileDialog.ShowDialog(WorkFlow.MainForm) != DialogResult.OK) return;
                Loggers.LogForWorkFlow.info(string.Format("Save Windows Print Back Cover: {0}", openFileDialog.FileName), strLogSource);
                ConfigManager.SystemConfig["WindowsPrint_BackCover"] = openFileDialog.FileName;
                ConfigManager.SaveSystemConfig();
            }
        }

        /// <summary>
        /// Checks run before any file is written: no sheet with images ends with a message, and a
        /// cover is allowed only with exactly one such sheet. Then a temp folder is made, the cover
        /// is composed into it if asked for, and the print dialog is shown. Only after OK are the
        /// sheets saved as .dcm, converted to .jpg and printed. No exception is caught here, so a
        /// failure reaches the caller after the end line is logged.
        /// </summary>
        public void WindowsPrint(bool bWithCover)
        {
            try
            {
                Loggers.LogForWorkFlow.debug("============= Windows Print Start =============", strLogSource);
                // Stored in the field because OnDicomFileSaved and GetWpCover read it later in
                // this run.
                _validSheetNumber = GetValidFilmSheet();
                if (_validSheetNumber == 0)
                {
                    Loggers.LogForWorkFlow.error("No Valid Images Available.", strLogSource);
                    MsgBox.ShowOk(WorkFlow.MainForm, ConfigManager.DROCUMResource["View_MsgBox_NoImageAvailable"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                    return;
                }
                if (_validSheetNumber > 1)
                {
                    if (bWithCover)
                    {
                        Loggers.LogForWorkFlow.error("Too many films to windows print with cover.", strLogSource);
                        MsgBox.ShowOk(WorkFlow.MainForm, ConfigManager.DROCUMResource["Print_MsgBox_TooManyFilmToWindowsPrintWithCover"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                        return;
                    }
                }
                // Each run gets its own folder, so files from an earlier run don't mix into this
                // run's page list.
                _wpTempFolder = CreateWpTempFolder();

                // The cover is saved into the same folder before conversion. SaveDicom2Jpeg
                // therefore picks it up in _arrJpgFile, and it prints as one of the pages.
                if (bWithCover && !GetWpCover(_wpTempFolder))
                {
                    Loggers.LogForWorkFlow.warn("Get Windows Print Cover failed.", strLogSource);
                    MsgBox.ShowOk(WorkFlow.MainForm, ConfigManager.DROCUMResource["Print_MsgBox_GetWindowsPrintCoverFailed"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                    return;
                }
                PrintDialog dialog = new PrintDialog { UseEXDialog = true };
                PrintDocument document = new PrintDocument();
                document.DefaultPageSettings.Landscape = false;
                // Orientation follows _windowLandscape, which SwitchPortraitAndLandscape toggles
                // together with the composer view.
                if (_windowLandscape)
                {
                    document.DefaultPageSettings.Landscape = true;
                }
                document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
                document.EndPrint += new PrintEventHandler(Document_EndPrint);
                dialog.Document = document;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    Loggers.LogForWorkFlow.debug("Cancel Windows Print.", strLogSource);
                    return;
                }

                // Blocks the UI thread until the expected .dcm files appear or one minute passes.
                this.SaveFilm2Dicom(_wpTempFolder);

                this.SaveDicom2Jpeg(_wpTempFolder);

                // Must be reset before Print, because Document_PrintPage reads and advances it for
                // every page.
                _curPage = 0;
                // Print raises PrintPage once per page until HasMorePages is false, then raises
                // EndPrint, which deletes the temp folder.
                document.Print();

                ResetFilmHead();

                Loggers.LogForWorkFlow.debug("Windows Print Completed.", strLogSource);
            }
            finally
            {
                Loggers.LogForWorkFlow.debug("============= Windows Print End =============", strLogSource);
                // The landscape choice is kept, so it stays in step with the composer view.
            }
        }
        /// <summary>
        /// Prints only the composed cover as a single page, without the film sheets. The cover's
        /// file name depends on _validSheetNumber as last set by WindowsPrint(bool). Exceptions are
        /// logged rather than passed on.
        /// </summary>
        public void WpCover()
        {

            try
            {
                Loggers.LogForWorkFlow.debug("============= Windows Print Cover Start =============", strLogSource);

                _wpTempFolder = CreateWpTempFolder();

                if (!GetWpCover(_wpTempFolder))
                {
                    Loggers.LogForWorkFlow.error("Get Windows Print Cover failed.", strLogSource);
                    MsgBox.ShowOk(WorkFlow.MainForm, ConfigManager.DROCUMResource["Print_MsgBox_GetWindowsPrintCoverFailed"], "", ConfigManager.DROCUMResource["MsgBox_Ok"]);
                    return;
                }

                PrintDialog dialog = new PrintDialog();
                PrintDocument document = new PrintDocument();
                // DocumentWpCover_PrintPage leaves HasMorePages at its default of false, so one
                // page prints.
                document.PrintPage += new PrintPageEventHandler(DocumentWpCover_PrintPage);
                document.EndPrint += new PrintEventHandler(Document_EndPrint);
                dialog.Document = document;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    Loggers.LogForWorkFlow.debug("Cancel Windows Print Cover.", strLogSource);
                    return;
                }
                document.Print();
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
            finally
            {
                Loggers.LogForWorkFlow.debug("============= Windows Print Cover End =============", strLogSource);
            }
        }
        #region Windows Print APIs

        #region Integrate APIs

        /// <summary>
        /// Counts sheets holding at least one image; the inner loop stops at the first box with
        /// non-empty file info. For example, three sheets with an empty middle one give 2.
        /// </summary>
        internal int GetValidFilmSheet()
        {
            var validSheetCount = 0;
            for (var i = 0; i < m_AxFilmComposeCtrl.GetNbOfSheet(); ++i)
            {
                for (var j = 0; j < m_AxFilmComposeCtrl.GetNbOfImageBoxAtSheet(i); ++j)
                {
                    if (!string.IsNullOrEmpty(m_AxFilmComposeCtrl.GetDicomFileInfoXML(i, j)))
                    {
                        validSheetCount++;
                        break;
                    }
                }
            }
            return validSheetCount;
        }

        /// <summary>
        /// Builds a folder under the app's temp path, inside WindowsPrint, named by the current
        /// time to the millisecond in the form yyyyMMddHHmmssfff. The folder is created if it
        /// doesn't exist.
        /// </summary>
        private string CreateWpTempFolder()
        {
            var path = Path.Combine(WorkFlow.Instance.AppSysTempPath, "WindowsPrint", DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                Loggers.LogForWorkFlow.debug("Temporary Folder Created: " + path, strLogSource);
            }
            return path;
        }

        /// <summary>
        /// Stacks the back cover above the front cover in one bitmap, each centred across. The
        /// bitmap is as wide as the wider image and as tall as both together. For example, an 800
        /// by 600 front and a 1000 by 400 back give a 1000 by 1000 cover, with the back at (0, 0)
        /// and the front at (100, 400). Any failure, such as an image that cannot be loaded, is
        /// logged and returns false.
        /// </summary>
        private bool GetWpCover(string wpTempFolder)
        {
            try
            {
                var frontCoverBitmapPath = ConfigManager.SystemConfig["WindowsPrint_FrontCover"];
                Loggers.LogForWorkFlow.debug(string.Format("Windows Print Front Cover: {0}", frontCoverBitmapPath), strLogSource);
                var backCoverBitmapPath = ConfigManager.SystemConfig["WindowsPrint_BackCover"];
                Loggers.LogForWorkFlow.debug(string.Format("Windows Print Back Cover: {0}", backCoverBitmapPath), strLogSource);
                var frontCoverBitmap = new Bitmap(frontCoverBitmapPath);
                var backCoverBitmap = new Bitmap(backCoverBitmapPath);
                var cover = new Bitmap(frontCoverBitmap.Width > backCoverBitmap.Width ? frontCoverBitmap.Width : backCoverBitmap.Width, frontCoverBitmap.Height + backCoverBitmap.Height);
                var g = Graphics.FromImage(cover);
                g.DrawImage(backCoverBitmap, (cover.Width - backCoverBitmap.Width) / 2, 0, backCoverBitmap.Width, backCoverBitmap.Height);
                g.DrawImage(frontCoverBitmap, (cover.Width - frontCoverBitmap.Width) / 2, backCoverBitmap.Height, frontCoverBitmap.Width, frontCoverBitmap.Height);
                // When WindowsPrint_CoverFirst passes Ex_IsYes, the cover is named Test.0.jpg.
                // Otherwise it is Test.{n+1}.jpg, where n is the valid sheet count; for one sheet
                // that is Test.2.jpg.
                _wpCoverFileName = ConfigManager.SystemConfig["WindowsPrint_CoverFirst"].Ex_IsYes()
                                    ? Path.Combine(wpTempFolder, "Test.0.jpg")
                                    : Path.Combine(wpTempFolder, string.Format("Test.{0}.jpg", _validSheetNumber + 1));
                Loggers.LogForWorkFlow.debug(string.Format("Windows Print Cover: {0}", _wpCoverFileName), strLogSource);
                cover.Save(_wpCoverFileName);
                frontCoverBitmap.Dispose();
                backCoverBitmap.Dispose();
                cover.Dispose();
                g.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return false;
            }
        }
        #endregion
        #region AxFilmComposeCtrl APIs

        //打印成Dicom函数
        private void SaveFilm2Dicom(string wpTempFolder)
        {
            // Listens for changes to .dcm files in the run's folder. OnDicomFileSaved counts them
            // and stops the watcher once enough have appeared.
            var watcher = new FileSystemWatcher(wpTempFolder, "*.dcm");
            watcher.Changed += OnDicomFileSaved;
            watcher.EnableRaisingEvents = true;
            // Reset before printing so that the WaitOne below blocks until OnDicomFileSaved has
            // seen _validSheetNumber distinct .dcm files, or a minute has passed; then the watch
            // ends and the pages go on with the files that are there.
            _dcmsOutputCompletedEvent.Reset();
            // The composer gets one base name, Test.dcm, while the count check waits for
            // _validSheetNumber distinct .dcm names in the folder.
            var filename = Path.Combine(wpTempFolder, "Test.dcm");
            Loggers.LogForWorkFlow.debug(string.Format("FilmNumber = {0}", _validSheetNumber), strLogSource);
            m_AxFilmComposeCtrl.PrintToDicomFile(filename);
            Loggers.LogForWorkFlow.debug("Creating Dcm File... " + filename, strLogSource);
            // On timeout the watcher is stopped and the seen names are cleared, so the next run
            // starts with an empty set. The caller then converts whatever .dcm files exist.
            if (!_dcmsOutputCompletedEvent.WaitOne(TimeSpan.FromMinutes(1)))
            {
                watcher.EnableRaisingEvents = false;
                _fileChangedRecorder.Clear();
            }
        }

        /// <summary>
        /// Runs on the watcher's thread for each Changed event, and a name already seen is ignored.
        /// New names are recorded until one would bring the count to _validSheetNumber; then the
        /// watcher stops, the waiting thread is released and the set is emptied. For example, with
        /// 3 sheets the first two new names are added and the third signals the event. With 1
        /// sheet, the first event signals at once.
        /// </summary>
        private void OnDicomFileSaved(object sender, FileSystemEventArgs e)
        {
            if (_fileChangedRecorder.Contains(e.Name)) return;

            Loggers.LogForWorkFlow.debug(
                string.Format("[{0}/{1}] Dcm File Save Successfully: {2}", _fileChangedRecorder.Count + 1,
                              _validSheetNumber, e.FullPath), strLogSource);
            if (_fileChangedRecorder.Count + 1 == _validSheetNumber)
            {
                var watcher = sender as FileSystemWatcher;
                if (watcher != null)
                    watcher.EnableRaisingEvents = false;
                _dcmsOutputCompletedEvent.Set();
                _fileChangedRecorder.Clear();
            }
            else
            {
                _fileChangedRecorder.Add(e.Name);
            }
        }

        //Windows打印引用的函数
        //Film->Dicom->Jpeg
        private void SaveDicom2Jpeg(string wpTempFolder)
        {
            // Every .dcm in the folder becomes a .jpg of the same base name beside it, for example
            // Test.dcm to Test.jpg.
            string[] dcmFiles = Directory.GetFiles(wpTempFolder, "*.dcm");
            Loggers.LogForWorkFlow.debug(string.Format("DcmFileNumber = {0}", dcmFiles.Length), strLogSource);
            Loggers.LogForWorkFlow.debug("Transform Dcm to Jpg...", strLogSource);
            foreach (var dcmFile in dcmFiles)
            {
                var fInfo = new FileInfo(dcmFile);
                var jpgFile = Path.Combine(wpTempFolder, fInfo.Name.Replace(".dcm", ".jpg"));
                Loggers.LogForWorkFlow.debug(string.Format("Jpg:{0}", jpgFile), strLogSource);

                // A failed conversion is logged and skipped, so that sheet gets no page while the
                // others still print.
                try
                {
                    CommonMethods.DICOM2JPEG(dcmFile, jpgFile);
                }
                catch (Exception ex)
                {
                    Loggers.LogForWorkFlow.error("Transform Dcm to Jpg Failed." + Environment.NewLine + ex, strLogSource);
                }
            }
            // Collected after conversion, so the list holds the converted sheets plus any cover
            // saved earlier into the folder.
            _arrJpgFile = Directory.GetFiles(wpTempFolder, "*.jpg");
            Loggers.LogForWorkFlow.debug(string.Format("JpgFileNumber = {0}", _arrJpgFile.Length), strLogSource);
        }

        #endregion
        #region Windows Print Event Handler

        /// <summary>
        /// Prints only the cover image; HasMorePages stays false, so the job has one page.
        /// </summary>
        private void DocumentWpCover_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintPage(_wpCoverFileName, sender, e);
        }

        /// <summary>
        /// Prints the current image and asks for another page until every file in _arrJpgFile is
        /// done. With three files, the third call sets HasMorePages to false.
        /// </summary>
        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintPage(_arrJpgFile[_curPage], sender, e);
            _curPage++;
            e.HasMorePages = _curPage != _arrJpgFile.Length;
        }

        /// <summary>
        /// Shared by both print paths: removes the run's temp folder with all its files. A failure
        /// is logged, not thrown.
        /// </summary>
        private void Document_EndPrint(object sender, PrintEventArgs e)
        {
            try
            {
                Directory.Delete(_wpTempFolder, true);
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        /// <summary>
        /// Fits an image into the printable area without enlarging it and centres it. The area is
        /// the page bounds less twice the hard margin on each axis. An image larger on either axis
        /// is scaled to the side that limits it, keeping its aspect ratio. Load or draw errors are
        /// logged, and that page is left blank.
        /// </summary>
        private void PrintPage(string fileName, object sender, PrintPageEventArgs e)
        {
            try
            {
                var document = sender as PrintDocument;
                if (document == null) return;
                using (var bitmap = new Bitmap(fileName))
                {
                    var pWidth = (double)(document.DefaultPageSettings.Bounds.Width - (document.DefaultPageSettings.HardMarginX * 2f));
                    var pHeight = (double)(document.DefaultPageSettings.Bounds.Height - (document.DefaultPageSettings.HardMarginY * 2f));
                    var bWidth = (double)bitmap.Width;
                    var bHeight = (double)bitmap.Height;
                    var width = bWidth;
                    var height = bHeight;
                    if (bWidth > pWidth || bHeight > pHeight)
                    {
                        // Comparing cross products picks the limiting side without dividing. For
                        // an 800 by 1050 area and a 2000 by 1000 image, 2,100,000 > 800,000, so
                        // width becomes 800 and height becomes 400.
                        if ((bWidth * pHeight) > (bHeight * pWidth))
                        {
                            height = (pWidth * bHeight) / bWidth;
                            width = pWidth;
                        }
                        else
                        {
                            width = (pHeight * bWidth) / bHeight;
                            height = pHeight;
                        }
                    }
                    // Centring offsets: in the example above, left is 0 and top is (1050 - 400) /
                    // 2 = 325. The casts to int drop any fractions.
                    var left = (pWidth - width) / 2.0;
                    var top = (pHeight - height) / 2.0;
                    e.Graphics.DrawImage(bitmap, new Rectangle((int)left, (int)top, (int)width, (int)height));
                }
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        #endregion
        #endregion
        #endregion
        #region Data Manipulation
        /// <summary>
        /// 获取胶片数量
        /// </summary>
        /// <returns>胶片数量</returns>
        public int GetNbOfSheet()
        {
            // Sheet count from the composer; SynFilmHeadAndSheet relies on it to size the tab row.
            var result = m_AxFilmComposeCtrl.GetNbOfSheet();
            Loggers.LogForWorkFlow.debug("GetNbOfSheet -> FilmComposer: " + result, strLogSource);
            return result;
        }
        /// <summary>
        /// 判断图像是否排满了
        /// </summary>
        /// <returns></returns>
        public bool IsFull()
        {
            // The composer reports full as the integer 1, and any other value counts as not full.
            var result = (m_AxFilmComposeCtrl.IsFull() == 1);
            Loggers.LogForWorkFlow.debug("IsFull -> FilmComposer: " + result, strLogSource);
            return result;
        }
        /// <summary>
        /// 清除所有图像
        /// </summary>
        public void ClearScreen()
        {
            // Empties the composer and removes every tab, then has PrintAgent add one fresh tab
            // and selects it, so the row again shows a single sheet.
            Loggers.LogForWorkFlow.debug("ClearScreen -> FilmComposer", strLogSource);
            m_AxFilmComposeCtrl.ClearScreen();
            m_TcPages.Controls.Clear();
            m_TcPages.SelectedTab = PrintAgent.Instance.AddFilmHead(m_TcPages);
        }
        #endregion
        #region Layout
        /// <summary>
        /// 设置标准布局
        /// </summary>
        /// <param name="ctrl">父控件</param>
        /// <param name="location">控件位置</param>
        public void SetStandardLayout(Control ctrl, Point location)
        {
            // Shows the layout selector on the parent form at the given point in whole-film mode,
            // so a click calls SetStandardLayout(col, row).
            m_bIsSubLayout = false;
            CommonMethods.GetParentForm(ctrl).Controls.Add(m_LayoutSelector);
            m_LayoutSelector.Location = location;
            m_LayoutSelector.BringToFront();
        }

        public void SetSubLayout(Control ctrl, Point location)
        {
            // Same popup, but a click applies the grid only to the highlighted view through the
            // composer's SetSubLayout.
            m_bIsSubLayout = true;
            CommonMethods.GetParentForm(ctrl).Controls.Add(m_LayoutSelector);
            m_LayoutSelector.Location = location;
            m_LayoutSelector.BringToFront();
        }
        /// <summary>
        /// 在单个窗口设置标准布局
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">排数</param>
        public void SetSubLayout(int col, int row)
        {
            // Builds a standard format string: for example, col 3 and row 2 give STANDARD\3,2.
            m_AxFilmComposeCtrl.SetSubLayout("STANDARD\\" + col + "," + row);
            SynFilmHeadAndSheet();
        }
        /// <summary>
        /// 在单个窗口设置标准布局
        /// </summary>
        /// <param name="format">要设置的布局格式字符串</param>
        public void SetSubLayout(string format)
        {
            // Passes the format as given, then syncs the tabs with the composer's sheet count.
            m_AxFilmComposeCtrl.SetSubLayout(format);
            SynFilmHeadAndSheet();
        }
        /// <summary>
        /// 取消在单个窗口设置的标准布局
        /// </summary>
        public void CancelSubLayout()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotView -> FilmComposer: 1031, CancelChildLayout", strLogSource);
            // Asks the hot view to drop its sub-layout, then syncs the tabs.
            m_AxFilmComposeCtrl.PostMessageToHotView(273, 1031, 0);
            SynFilmHeadAndSheet();
        }
        /// <summary>
        /// 重新排片
        /// </summary>
        public void Repack()
        {
            Loggers.LogForWorkFlow.debug("RepackSheet -> FilmComposer", strLogSource);
            // Repacks the images across sheets. The sheet count can change, so the tabs are synced
            // afterwards.
            m_AxFilmComposeCtrl.RepackSheet();
            SynFilmHeadAndSheet();
        }
        /// <summary>
        /// 设置标准布局
        /// </summary>
        /// <param name="col">列数</param>
        /// <param name="row">排数</param>
        public void SetStandardLayout(int col, int row)
        {
            // For example, (2, 2) becomes STANDARD\2,2 and goes through SetLayout.
            SetLayout("STANDARD\\" + col + "," + row);
        }
        /// <summary>
        /// 设置布局
        /// </summary>
        /// <param name="format">要设置的布局格式字符串</param>
        public void SetLayout(string format)
        {
            Loggers.LogForWorkFlow.debug("SetLayout -> FilmComposer" + format, strLogSource);
            // The format is split on '[' into pieces. A piece without ']' is a whole-film layout,
            // and a piece 'n]fmt' highlights port n and gives it sub-layout fmt. For example,
            // STANDARD\2,2[1]STANDARD\1,2 sets a 2 by 2 film, then splits port 1 into 1 by 2. A
            // non-numeric n makes int.Parse throw.
            foreach (var singleformat in format.Split('['))
            {
                var info = singleformat.Split(']');
                if (info.Length == 2)
                {
                    m_AxFilmComposeCtrl.HilitePortAt(int.Parse(info[0]));
                    m_AxFilmComposeCtrl.SetSubLayout(info[1]);
                }
                else
                {
                    m_AxFilmComposeCtrl.SetLayout(info[0]);
                }
            }
            // The highlight returns to the first port once all sub-layouts are applied.
            m_AxFilmComposeCtrl.HilitePortAt(0);
            SynFilmHeadAndSheet();
        }

        /// <summary>
        /// Thin pass-throughs to the composer's port highlighting and hit testing.
        /// </summary>
        public void HilitePortAt(int index)
        {
            m_AxFilmComposeCtrl.HilitePortAt(index);
        }

        public int IndexOfHilitePort()
        {
            return m_AxFilmComposeCtrl.IndexOfHilitePort();
        }

        public int IndexOfPortAtPoint(int x, int y)
        {
            return m_AxFilmComposeCtrl.IndexOfPortAtPoint(x, y);
        }
        #region Set Layout
        private void LayoutSelector_OnCustomMouseClick(string layoutString)
        {
            // Expects a string like 3X2, column before row. Anything that doesn't split into
            // exactly two parts is ignored, and non-numeric parts make Convert.ToInt32 throw.
            var arr = layoutString.Split(new[] { 'X' });
            if (arr.Length != 2)
            {
                return;
            }
            var col = Convert.ToInt32(arr.GetValue(0));
            var row = Convert.ToInt32(arr.GetValue(1));
            var format = "STANDARD\\" + col + "," + row;
            // In sub-layout mode the format goes straight to the composer. Otherwise
            // SetStandardLayout also syncs the tabs, so the sync below then finds equal counts.
            // Either way, the popup is sent behind other controls rather than removed.
            if (m_bIsSubLayout)
            {
                Loggers.LogForWorkFlow.debug("SetSubLayout -> FilmComposer: " + format, strLogSource);
                m_AxFilmComposeCtrl.SetSubLayout(format);
                m_LayoutSelector.SendToBack();
            }
            else
            {
                SetStandardLayout(col, row);
                m_LayoutSelector.SendToBack();
            }
            SynFilmHeadAndSheet();
        }

        /// <summary>
        /// Leaving the popup hides it behind other controls. It stays on the form and comes back
        /// with BringToFront.
        /// </summary>
        private void LayoutSelector_OnCustomMouseLeave()
        {
            m_LayoutSelector.SendToBack();
        }
        #endregion
        #endregion
        #region Film Composing
        #region Add/Delete Film
        //添加一张新胶片
        public void AddFilm()
        {
            // Inserts a sheet in the composer, then lets PrintAgent add and return a tab, which is
            // selected. The sync then adds or removes tabs if the counts still differ.
            Loggers.LogForWorkFlow.debug("InsertSheet -> FilmComposer", strLogSource);
            m_AxFilmComposeCtrl.InsertSheet();
            m_TcPages.SelectedTab = PrintAgent.Instance.AddFilmHead(m_TcPages);

            SynFilmHeadAndSheet();
        }

        /// <summary>
        /// With more than one tab, the composer removes a sheet and PrintAgent removes a tab. With
        /// one tab the film is kept and only its images are cleared, unless the composer already
        /// reports empty (IsEmpty returns 1). The selection then moves one tab back, or stays at 0,
        /// and the sync fixes any mismatch. For example, index 2 of 3 tabs becomes index 1.
        /// </summary>
        public void DeleteFilm()
        {
            var index = m_TcPages.SelectedIndex;
            if (m_TcPages.TabCount > 1)
            {
                Loggers.LogForWorkFlow.debug("RemoveSheet of AxFilmComoseCtrl", strLogSource);
                m_AxFilmComposeCtrl.RemoveSheet();
                PrintAgent.Instance.RemoveFilmHead(m_TcPages);
            }
            else if (m_TcPages.TabCount == 1)
            {
                Loggers.LogForWorkFlow.debug("IsEmpty -> FilmComposer", strLogSource);
                if (m_AxFilmComposeCtrl.IsEmpty() != 1)
                {
                    Loggers.LogForWorkFlow.debug("ClearScreen -> FilmComposer", strLogSource);
                    m_AxFilmComposeCtrl.ClearScreen();
                }
            }
            m_TcPages.SelectedIndex = index > 0 ? index - 1 : 0;

            SynFilmHeadAndSheet();
        }
        #endregion
        #region Add Image
        public void ShowHideLabel()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToAllView -> FilmComposer: 4051 ShowLabel/HideLabel", strLogSource);
            // Posted to all views, so the label setting changes on every image at once.
            m_AxFilmComposeCtrl.PostMessageToAllView(273, 4051, 0);
        }

        /// <summary>
        /// Missing files are ignored without a log. Otherwise the file is added and the tab row is
        /// synced, so the tabs follow any change in the composer's sheet count.
        /// </summary>
        public void AddImage(string imagefilename)
        {
            if (!File.Exists(imagefilename)) return;
            Loggers.LogForWorkFlow.debug("AddDicomFile -> FilmComposer: " + imagefilename, strLogSource);
            m_AxFilmComposeCtrl.AddDicomFile(imagefilename);
            SynFilmHeadAndSheet();
        }
        public void DeleteImage()
        {
            Loggers.LogForWorkFlow.debug("SendMessageToHotView -> FilmComposer: 0xE120 DeleteImage", strLogSource);
            // Sent to the hot view rather than posted. The Delete key also lands here through
            // ProcessCmdKey, and the tabs are synced afterwards.
            m_AxFilmComposeCtrl.SendMessageToHotView(273, 57632, 0);
            SynFilmHeadAndSheet();
        }
        #endregion
        #region Swith Portrait and Landscape

        public void SetPortrait(bool b)
        {
            Loggers.LogForWorkFlow.debug("SetPortrait -> FilmComposer: " + b, strLogSource);
            // Converts the flag to 1 for portrait and 0 for landscape; _windowLandscape is not
            // touched.
            m_AxFilmComposeCtrl.SetPortrait((uint)(b ? 1 : 0));
        }

        public void SwitchPortraitAndLandscape()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotView -> FilmComposer: 2560 Portrait/Landscape", strLogSource);
            // Switches the hot view's orientation and flips _windowLandscape with it, so Windows
            // printing uses the matching page orientation.
            m_AxFilmComposeCtrl.PostMessageToHotView(273, 2560, 0);
            _windowLandscape = !_windowLandscape;
        }
        #endregion
        #region Drag Drop Sequence

        public void DragDropSequenceOrder()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> FilmComposer: DragDrop 13", strLogSource);
            // Puts the left mouse button into the composer's drag-and-drop reordering mode, code
            // 13 as in the log text.
            m_AxFilmComposeCtrl.SetLeftButton(13);
        }
        #endregion
        #region Synchronize Tab Head and Sheet

        /// <summary>
        /// Keeps the composer's highlighted sheet at the selected tab. This also fires when the
        /// sync code changes SelectedIndex.
        /// </summary>
        private void TcPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            Loggers.LogForWorkFlow.debug("HiliteSheetAt -> FilmComposer: " + m_TcPages.SelectedIndex, strLogSource);
            m_AxFilmComposeCtrl.HiliteSheetAt(m_TcPages.SelectedIndex);
        }

        /// <summary>
        /// Appends or removes tabs at the end until the tab count equals the composer's sheet
        /// count. New tabs are titled with the configured prefix and their 1-based number, padded
        /// to 20 characters, and the last one is selected. When removing, the selection moves one
        /// back from where it was. For example, 3 sheets and 1 tab add tabs 2 and 3 and select 3; 2
        /// sheets and 3 tabs with index 2 selected remove index 2 and select index 1.
        /// </summary>
        public void SynFilmHeadAndSheet()
        {
            var sheetCount = GetNbOfSheet();
            var pageCount = m_TcPages.TabCount;
            Loggers.LogForWorkFlow.debug("TabCount: " + pageCount, strLogSource);
            if (sheetCount > pageCount)
            {
                var config = ConfigManager.DROCUMResource;
                for (var i = sheetCount - pageCount; i > 0; i--)
                {
                    var tabPage = new TabPage((config["Print_TabTitle_Prefix"] + (m_TcPages.TabPages.Count + 1)).PadRight(20).PadLeft(20))
                    {
                        BackColor = m_TcPages.SelectTabColor
                    };
                    Loggers.LogForWorkFlow.debug("AddTabPage of FlatTabControl", strLogSource);
                    m_TcPages.TabPages.Add(tabPage);
                }
                m_TcPages.SelectedIndex = m_TcPages.TabCount - 1;
            }
            else if (sheetCount < pageCount)
            {
                var selectedIndex = m_TcPages.SelectedIndex;
                for (var i = pageCount - 1; i > sheetCount - 1; i--)
                {
                    m_TcPages.TabPages.RemoveAt(i);
                    Loggers.LogForWorkFlow.debug("RemoveTabPage of FlatTabControl", strLogSource);
                }
                m_TcPages.SelectedIndex = selectedIndex > 0 ? selectedIndex - 1 : 0;
            }
        }

        public void ResetFilmHead()
        {
            // Drops every tab and adds one titled with the prefix and 1, since the count is 0 when
            // the title is built. Unlike ClearScreen, this makes no call to the composer.
            m_TcPages.TabPages.Clear();
            var tabPage = new TabPage((ConfigManager.DROCUMResource["Print_TabTitle_Prefix"] + (m_TcPages.TabPages.Count + 1)).PadRight(20).PadLeft(20))
            {
                BackColor = m_TcPages.SelectTabColor
            };
            m_TcPages.TabPages.Add(tabPage);
        }
        #endregion
        #endregion
        #region Initialize Tab Head

        private void InitFlatTabControl()
        {
            try
            {
                // Each colour is built from three config entries read as red, green and blue. A
                // non-numeric or out-of-range value throws, and the catch then skips the remaining
                // colours, the first tab and the SelectedIndexChanged hookup.
                var config = ConfigManager.FlatTabControlColor;
                m_TcPages.SelectTabColor = Color.FromArgb(Convert.ToInt32(config["Selected_Tab_R"]),
                                                          Convert.ToInt32(config["Selected_Tab_G"]), Convert.ToInt32(config["Selected_Tab_B"]));

                m_TcPages.UnselectTabColor = Color.FromArgb(Convert.ToInt32(config["UnSelected_Tab_R"]),
                                                            Convert.ToInt32(config["UnSelected_Tab_G"]), Convert.ToInt32(config["UnSelected_Tab_B"]));
                m_TcPages.CustomBackColor = Color.FromArgb(Convert.ToInt32(config["BackColor_R"]),
                                                           Convert.ToInt32(config["BackColor_G"]), Convert.ToInt32(config["BackColor_B"]));
                m_TcPages.UnselectFontColor = Color.FromArgb(Convert.ToInt32(config["UnSelectedFontColor_R"]),
                                                             Convert.ToInt32(config["UnSelectedFontColor_G"]), Convert.ToInt32(config["UnSelectedFontColor_B"]));
                m_TcPages.SelectFontColor = Color.FromArgb(Convert.ToInt32(config["SelectedFontColor_R"]),
                                                           Convert.ToInt32(config["SelectedFontColor_G"]), Convert.ToInt32(config["SelectedFontColor_B"]));

                m_TcPages.SelectedTab = PrintAgent.Instance.AddFilmHead(m_TcPages);

                // Hooked after the first tab is selected, so that first selection does not call
                // HiliteSheetAt.
                m_TcPages.SelectedIndexChanged += TcPages_SelectedIndexChanged;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
            }
        }
        #endregion


        #region Shortcut Keys

        /// <summary>
        /// Delete removes the image in the hot view and returns true so the key goes no further;
        /// all other keys take the normal path.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                DeleteImage();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
        #region View, Series, Study Key Press

        public void Point()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> FilmComposer: Point 0", strLogSource);
            // Point, Pan, Magnify and Zoom each set the composer's left-button mode by the code
            // shown in their log text; Magnify alone logs nothing.
            m_AxFilmComposeCtrl.SetLeftButton(0);

        }
        public void Pan()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> FilmComposer: Pan 5", strLogSource);
            m_AxFilmComposeCtrl.SetLeftButton(5);
        }
        public void Magnify()
        {
            m_AxFilmComposeCtrl.SetLeftButton(3);
        }
        public void Zoom()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> FilmComposer: Zoom 4", strLogSource);
            m_AxFilmComposeCtrl.SetLeftButton(4);
        }
        public void SameMagnification()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotView -> FilmComposer: 2503 SameMagnification", strLogSource);
            // SameMagnification, FitWindow and TrueSize post their commands to the hot view only,
            // not to every view.
            m_AxFilmComposeCtrl.PostMessageToHotView(273, 2503, 0);
        }
        public void FitWindow()
        {
            Loggers.LogForWorkFlow.debug(
                "PostMessageToHotView -> FilmComposer: 2502 FitWindow",
                strLogSource);
            m_AxFilmComposeCtrl.PostMessageToHotView(273, 2502, 0);
        }

        public void TrueSize()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotView -> FilmComposer: 2510 TrueSize", strLogSource);
            m_AxFilmComposeCtrl.PostMessageToHotView(273, 2510, 0);
        }
        public void RotateL90()
        {
            Loggers.LogForWorkFlow.debug("Rotate -> FilmComposer: 1 L90", strLogSource);
            // Rotate takes 1 for left 90 and 3 for right 90, as the log text shows.
            m_AxFilmComposeCtrl.Rotate(1);
        }
        public void RotateR90()
        {
            Loggers.LogForWorkFlow.debug("Rotate -> FilmComposer: 3 R90", strLogSource);
            m_AxFilmComposeCtrl.Rotate(3);
        }
        public void FlipHorizontal()
        {
            Loggers.LogForWorkFlow.debug("FlipHorizontal -> FilmComposer", strLogSource);
            m_AxFilmComposeCtrl.FlipHorizontal();
        }
        public void FlipVertical()
        {
            Loggers.LogForWorkFlow.debug("FlipVertical -> FilmComposer", strLogSource);
            m_AxFilmComposeCtrl.FlipVertical();
        }
        public void Invert()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotView -> FilmComposer: 5105 Invert", strLogSource);
            // Invert is posted to the hot view only.
            m_AxFilmComposeCtrl.PostMessageToHotView(273, 5105, 0);
        }
        // The film composer has no zoom steps, pixel-to-pixel, reset or window-level commands, so
        // these do nothing on the print screen.
        public void ZoomIn()
        {
        }
        public void ZoomOut()
        {
        }
        public void PixelToPixel()
        {
        }
        public void Reset()
        {
        }
        public void DecreaseWW(int v)
        {
        }
        public void IncreaseWW(int v)
        {
        }
        public void DecreaseWL(int v)
        {
        }
        public void IncreaseWL(int v)
        {
        }
        #endregion
    }
}
