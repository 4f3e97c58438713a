/*
 * Wraps the embedded ActiveX viewer from the designer part behind the IViewImage methods, and most
 * of them log through Loggers.LogForWorkFlow before forwarding to the viewer. A forwarded call is
 * a direct viewer call, a mode code given to SetLeftButton, or a WM_COMMAND posted to the hot
 * image, the hot view or the main window. Files are opened one at a time, and only if they exist;
 * SetLayout then picks a grid from how many images the viewer holds. When a configuration switch
 * is on, a selection change applies the window level stored in the image's DICOM data once per SOP
 * instance UID, tracked in _monitor_list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using AxXRViewerCtrlLib;

using Belrorel.Library.DataModel;

namespace Belrorel.Library.MVC.UI
{
    public partial class ImageViewControl : UserControl, IViewImage
    {

        /// <summary>
        /// Passed as the source argument of every log call here, so these entries can be told apart
        /// from other components.
        /// </summary>
        private const string strLogSource = "ImageViewControl";

        /// <summary>
        /// The Win32 WM_COMMAND message id, used as the message for every PostMessageTo* call; the
        /// command code goes in wParam and lParam is always 0.
        /// </summary>
        private const uint WM_COMMAND = 0x0111;

        /// <summary>
        /// Holds the SOP instance UIDs whose stored window level the selection handler has already
        /// applied; the handler checks Contains before adding, so it never adds a UID twice.
        /// </summary>
        List<string> _monitor_list = new List<string>();

        public ImageViewControl()
        {
            // Creates the ActiveX viewer, so it must run before any member touches _xrViewerCtrl.
            InitializeComponent();
        }

        public string GetHotImageFileName()
        {
            return this._xrViewerCtrl.GetHotImageFileName();
        }

        /// <summary>
        /// Uses the selected images when at least one is selected and otherwise falls back to the
        /// hot image alone. Names that are not on disk are then dropped, so with 3 selected and one
        /// deleted the result holds 2 names, and the result can be empty.
        /// </summary>
        public List<string> GetSelectedOrHotImageFileNames()
        {
            var items = new List<string>();
            int count = this._xrViewerCtrl.GetNbOfSelectedImages();

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    items.Add(this._xrViewerCtrl.GetSelectedFileNameAt(i));
                }
            }
            else
            {
                items.Add(this._xrViewerCtrl.GetHotImageFileName());
            }

            // File.Exists returns false for null or empty paths, so those are removed as well.
            return items.Where(File.Exists).ToList(); 
        }

        /// <summary>
        /// ImageFileList stays empty unless the hot file exists and the raw file that
        /// CommonMethods.Instance.GetRaw derives from it also exists. Only the hot file name, not
        /// the raw name, is added, so a caller can test the list count to see which case occurred.
        /// </summary>
        public BELROREL_PROCESS_PARAMETER GetProcessParameterOfHotImage()
        {
            var pp = new BELROREL_PROCESS_PARAMETER { ImageFileList = new List<string>() };
            var strFileName = this._xrViewerCtrl.GetHotImageFileName();

            Loggers.LogForWorkFlow.info(string.Format("GetHotImageFileName -> XRViewer: {0}", strFileName), strLogSource);
            // EndsWith here is case-sensitive, so only names ending in lowercase ".emi" take this
            // early return.
            if (strFileName.EndsWith(".emi"))
            {
                // REMARK: procesed image handleing
                return pp;
            }

            if (!File.Exists(strFileName))
                return pp;

            var strRawFileName = CommonMethods.Instance.GetRaw(strFileName);
            Loggers.LogForWorkFlow.debug(string.Format("Raw image file: {0}", strRawFileName), strLogSource);

            if (!File.Exists(strRawFileName))
                return pp;

            pp.ImageFileList.Add(strFileName);

            return pp; 
        }

        #region IViewImage Members

        /// <summary>
        /// The layout is chosen after opening, so GetNbOfImage counts the new images together with
        /// any already loaded.
        /// </summary>
        public void OpenDicomImagesAndSetLayout(IEnumerable<string> imagefilenames)
        {
            this.OpenDicomImages(imagefilenames);
            this.SetLayout();
        }

        public void OpenDicomImages(IEnumerable<string> imagefilenames)
        {
            // The sequence is turned into a list first. A missing file is logged and skipped by
            // OpenDicomImage, so the loop goes on to the remaining names.
            imagefilenames.ToList().ForEach(this.OpenDicomImage);
        }

        public void ClearScreen()
        {
            Loggers.LogForWorkFlow.debug("ClearScreen -> XRViewer", strLogSource);
            this._xrViewerCtrl.ClearScreen();
        }

        /// <summary>
        /// Maps the image count to a grid: 1 gives 1x1, 2 gives 1x2, 3 or 4 give 2x2, and any other
        /// count, including 0 or 7, gives 4x4.
        /// </summary>
        public void SetLayout()
        {
            var uiCount = this._xrViewerCtrl.GetNbOfImage();

            Loggers.LogForWorkFlow.debug("GetNbOfImage -> XRViewer: " + uiCount, strLogSource);
            switch (uiCount)
            {
                case 1:
                    this.SetLayout(1, 1);
                    break;
                case 2:
                    this.SetLayout(1, 2);
                    break;
                case 3:
                case 4:
                    this.SetLayout(2, 2);
                    break;
                default:
                    this.SetLayout(4, 4);
                    break;
            }
        }

        /// <summary>
        /// Row and column counts are forwarded unchanged, with no range check at this level.
        /// </summary>
        public void SetLayout(Int32 row, Int32 col)
        {
            Loggers.LogForWorkFlow.debug(string.Format("SetLayout -> XRViewer: {0}X{1}", row, col), strLogSource);
            this._xrViewerCtrl.SetLayout(row, col);
        }

        /// <summary>
        /// The selection handler parses this same XML through DicomDataSet to get the UID and the
        /// stored window values.
        /// </summary>
        public string GetDicomInfo()
        {
            Loggers.LogForWorkFlow.debug("GetDicomFileInfoXML -> XRViewer", strLogSource);
            return this._xrViewerCtrl.GetDicomFileInfoXML();
        }

        /// <summary>
        /// A missing file is only logged as a warning; nothing is thrown and the viewer is not
        /// called.
        /// </summary>
        public void OpenDicomImage(string imagefilename)
        {
            if (File.Exists(imagefilename))
            {
                Loggers.LogForWorkFlow.info("OpenDicomFile of AxViewerCtrl: " + imagefilename, strLogSource);
                this._xrViewerCtrl.OpenDicomFile(imagefilename);
            }
            else
            {
                Loggers.LogForWorkFlow.warn(string.Format("Image file not exist: {0}", imagefilename), strLogSource);
            }
        }

        /// <summary>
        /// Like the other left-button methods, this passes a fixed integer code to SetLeftButton;
        /// the viewer alone interprets the code.
        /// </summary>
        public void SetDragDrop()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: DragDrop 13", strLogSource);
            this._xrViewerCtrl.SetLeftButton(13);
        }

        public void Length()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Length 6", strLogSource);
            this._xrViewerCtrl.SetLeftButton(6);
        }

        public void Angle()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Angle 7", strLogSource);
            this._xrViewerCtrl.SetLeftButton(7);
        }

        public void Grid()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Grid 91", strLogSource);
            this._xrViewerCtrl.SetLeftButton(91);
        }

        /// <summary>
        /// The viewer takes integer flags, so the Boolean is mapped to 1 or 0; EnableSwapLayout
        /// below does the same.
        /// </summary>
        public void ShowLabel(Boolean bShow)
        {
            if (bShow)
            {
                Loggers.LogForWorkFlow.debug("ShowLabel -> XRViewer: 1", strLogSource);
                this._xrViewerCtrl.ShowLabel(1);
            }
            else
            {
                Loggers.LogForWorkFlow.debug("ShowLabel -> XRViewer: 0", strLogSource);
                this._xrViewerCtrl.ShowLabel(0);
            }
        }

        public void EnableSwapLayout(Boolean bEnable)
        {
            if (bEnable)
            {
                Loggers.LogForWorkFlow.debug("EnableSwapLayout -> XRViewer: 1", strLogSource);
                this._xrViewerCtrl.EnableSwapLayout(1);
            }
            else
            {
                Loggers.LogForWorkFlow.debug("EnableSwapLayout -> XRViewer: 0", strLogSource);
                this._xrViewerCtrl.EnableSwapLayout(0);
            }
        }

        public int GetNbOfSelectedImages()
        {
            Loggers.LogForWorkFlow.debug("GetNbOfSelectedImages -> XRViewer", strLogSource);
            return this._xrViewerCtrl.GetNbOfSelectedImages();
        }

        /// <summary>
        /// Valid indexes run from 0 to GetNbOfSelectedImages() minus 1, as in the loop of
        /// GetSelectedOrHotImageFileNames.
        /// </summary>
        public string GetSelectedFileNameAt(int idx)
        {
            Loggers.LogForWorkFlow.debug(string.Format("GetSelectedFileNameAt -> XRViewer: {0}", idx), strLogSource);
            return this._xrViewerCtrl.GetSelectedFileNameAt(idx);
        }

        public void Point()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Pointer 0", strLogSource);
            this._xrViewerCtrl.SetLeftButton(0);
        }

        public void Pan()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Pan 5", strLogSource);
            this._xrViewerCtrl.SetLeftButton(5);
        }

        public void Magnify()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Glass 3", strLogSource);
            this._xrViewerCtrl.SetLeftButton(3);
        }

        public void Zoom()
        {
            Loggers.LogForWorkFlow.debug("SetLeftButton -> XRViewer: Zoom 4", strLogSource);
            this._xrViewerCtrl.SetLeftButton(4);
        }

        /// <summary>
        /// ZoomIn and ZoomOut post to the hot image, rotation, flip and invert post to the main
        /// window, and Reset posts to the hot view; a new command code has to go through the
        /// matching PostMessageTo* call.
        /// </summary>
        public void ZoomIn()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotImage -> XRViewer: 4331 ZoomIn", strLogSource);
            this._xrViewerCtrl.PostMessageToHotImage(WM_COMMAND, 4331u, 0u);
        }

        public void ZoomOut()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotImage -> XRViewer: 4330 ZoomOut", strLogSource);
            this._xrViewerCtrl.PostMessageToHotImage(WM_COMMAND, 4330u, 0u);
        }

        public void SameMagnification()
        {
        }

        public void FitWindow()
        {
            Loggers.LogForWorkFlow.debug("ZoomFitInWindow -> XRViewer", strLogSource);
            this._xrViewerCtrl.ZoomFitInWindow();
        }

        public void PixelToPixel()
        {
            Loggers.LogForWorkFlow.debug("ZoomPixelByPixel -> XRViewer", strLogSource);
            this._xrViewerCtrl.ZoomPixelByPixel();
        }

        public void TrueSize()
        {
        }

        /// <summary>
        /// The command code travels in wParam of a WM_COMMAND posted to the viewer's main window.
        /// </summary>
        public void RotateL90()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToMainWindow -> XRViewer: 4410 RotateL90", strLogSource);
            this._xrViewerCtrl.PostMessageToMainWindow(WM_COMMAND, 4410u, 0u);
        }

        public void RotateR90()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToMainWindow -> XRViewer: 4412 RotateR90", strLogSource);
            this._xrViewerCtrl.PostMessageToMainWindow(WM_COMMAND, 4412u, 0u);
        }

        public void FlipHorizontal()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToMainWindow -> XRViewer: 4400 HFlip", strLogSource);
            this._xrViewerCtrl.PostMessageToMainWindow(WM_COMMAND, 4400u, 0u);
        }

        public void FlipVertical()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToMainWindow -> XRViewer: 4401 VFlip", strLogSource);
            this._xrViewerCtrl.PostMessageToMainWindow(WM_COMMAND, 4401u, 0u);
        }

        public void Invert()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToMainWindow -> XRViewer: 5105 Invert", strLogSource);
            this._xrViewerCtrl.PostMessageToMainWindow(WM_COMMAND, 5105u, 0u);
        }

        /// <summary>
        /// Unlike the zoom and rotate commands, this code is posted to the hot view.
        /// </summary>
        public void Reset()
        {
            Loggers.LogForWorkFlow.debug("PostMessageToHotView -> XRViewer: 5500 Reset", strLogSource);
            this._xrViewerCtrl.PostMessageToHotView(WM_COMMAND, 5500u, 0u);
        }

        /// <summary>
        /// Reads the current width and centre into locals and writes them back with only the width
        /// changed: width 400, centre 40 and v 50 give SetWindowLevel(350, 40). No bound is applied
        /// here.
        /// </summary>
        public void DecreaseWW(int v)
        {
            int ww = 0, wc = 0;
            this._xrViewerCtrl.GetWindowLevel(ref ww, ref wc);
            this._xrViewerCtrl.SetWindowLevel(ww - v, wc);
        }

        public void IncreaseWW(int v)
        {
            int ww = 0, wc = 0;
            this._xrViewerCtrl.GetWindowLevel(ref ww, ref wc);
            this._xrViewerCtrl.SetWindowLevel(ww + v, wc);
        }

        /// <summary>
        /// Same read-then-write as the width methods, but only the centre moves: width 400, centre
        /// 40 and v 10 give SetWindowLevel(400, 30).
        /// </summary>
        public void DecreaseWL(int v)
        {
            int ww = 0, wc = 0;
            this._xrViewerCtrl.GetWindowLevel(ref ww, ref wc);
            this._xrViewerCtrl.SetWindowLevel(ww, wc - v);
        }

        public void IncreaseWL(int v)
        {
            int ww = 0, wc = 0;
            this._xrViewerCtrl.GetWindowLevel(ref ww, ref wc);
            this._xrViewerCtrl.SetWindowLevel(ww, wc + v);
        }

        #endregion

        /// <summary>
        /// Runs on every selection change and does nothing unless the configuration value counts as
        /// yes. Otherwise it reads the current image's DICOM XML and gets its SOP instance UID. The
        /// stored width and centre are applied only the first time that UID is seen, so later
        /// selections of the same image keep whatever level is then in effect.
        /// </summary>
        private void _xrViewerCtrl_OnSelChangeEx(object sender, _DXRViewerCtrlEvents_OnSelChangeExEvent e)
        {
            // REMARK: To solve the problem that the window level is changed 
            //         accordingly as selecting an image 

            if (ConfigManager.SystemConfig["Review_HotViewChanged_SetWindowLevel"].Ex_IsYes())
            {
                var strDiocmInfoXmlString = this._xrViewerCtrl.GetDicomFileInfoXML();
                var strSopInstanceUid = DicomDataSet.GetSopInstanceUid(strDiocmInfoXmlString);

                if (!_monitor_list.Contains(strSopInstanceUid))
                {
                    // The UID is recorded before the width and centre are parsed. If parsing
                    // then throws, this image is still marked and the stored level is never
                    // retried for it. Only the first of several values is used, rounded.
                    _monitor_list.Add(strSopInstanceUid);
                    var iWW = ParseWindowValue(DicomDataSet.GetWindowWidth(strDiocmInfoXmlString));
                    var iWC = ParseWindowValue(DicomDataSet.GetWindowCenter(strDiocmInfoXmlString));

                    Loggers.LogForWorkFlow.info(string.Format("SetWindowLevel -> XRViewer: SopInstanceUid({0}), WindowWidth({1}), WindowCenter({2})", strSopInstanceUid, iWW, iWC), strLogSource);
                    this._xrViewerCtrl.SetWindowLevel(iWW, iWC);
                }
            }
        }

        /// <summary>
        /// DICOM can hold several values split by backslashes, so only the first is kept, trimmed
        /// and parsed with the invariant culture. Math.Round uses banker's rounding: "400\350"
        /// gives 400, "40.5" gives 40 and "41.5" gives 42. Non-numeric text throws FormatException,
        /// and a null value throws at Split.
        /// </summary>
        private static int ParseWindowValue(string strValue)
        {
            var strFirst = strValue.Split('\\')[0].Trim();
            return (int)Math.Round(double.Parse(strFirst, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

    }
}
