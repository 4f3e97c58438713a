using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MiniControl;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace Belrorel.Library.MVC.UI.Screens
{
    /// <summary>
    /// The film print: the images of the body handed in are laid out on films (ImagePrintControl)
    /// in the print style of the study's procedure and printed on the chosen DICOM printer.
    /// </summary>
    public class PrintScreen : ScreenBase
    {
        #region Fields

        private const string strLogSource = "PrintScreen";

        private readonly ImagePrintControl m_PrintCtrl = new ImagePrintControl { Dock = DockStyle.Fill, Name = "m_PrintCtrl" };
        private readonly FlowLayoutPanel m_PnlTools = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 260, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        private readonly MiniPanel m_PnlPrintNodes = new MiniPanel { Width = 250, Height = 120, AutoScroll = true, Name = "m_PnlPrintNodes" };
        private readonly ComboBox m_CmbFilmSize = new ComboBox { Width = 250, DropDownStyle = ComboBoxStyle.DropDownList, Name = "m_CmbFilmSize" };
        private readonly Label m_LblPrintStatus = new Label { Width = 250, Height = 40, Name = "m_LblPrintStatus" };
        private readonly PrintMediator m_Mediator;

        #endregion

        public PrintScreen()
            : base("Print")
        {
            m_PnlTools.Controls.Add(m_PnlPrintNodes);
            m_PnlTools.Controls.Add(m_CmbFilmSize);
            MiniButton layout = AddButton("m_BtnLayout", "Layout");
            layout.Click += (s, e) => m_PrintCtrl.SetStandardLayout(layout,
                CommonMethods.GetParentForm(layout).PointToClient(layout.PointToScreen(new Point(-180, 0))));
            AddButton("m_BtnAddFilm", "Add film").Click += (s, e) => m_PrintCtrl.AddFilm();
            AddButton("m_BtnDeleteFilm", "Delete film").Click += (s, e) => m_PrintCtrl.DeleteFilm();
            AddButton("m_BtnPortraitLandscape", "Portrait / Landscape").Click += (s, e) => m_PrintCtrl.SwitchPortraitAndLandscape();
            AddButton("m_BtnPrint", "Print").Click += (s, e) => DicomPrint();
            AddButton("m_BtnWindowsPrint", "Paper print").Click += (s, e) => m_PrintCtrl.WindowsPrint();
            m_PnlTools.Controls.Add(m_LblPrintStatus);
            Controls.Add(m_PrintCtrl);
            Controls.Add(m_PnlTools);
            m_PrintCtrl.BringToFront();
            m_CmbFilmSize.SelectedIndexChanged += (s, e) =>
            {
                if (m_CmbFilmSize.SelectedItem != null)
                {
                    m_PrintCtrl.FilmSize = (string)m_CmbFilmSize.SelectedItem;
                }
            };
            LoadPrintNodes();

            m_Mediator = new PrintMediator(this);
            MyFacade.getInstance().RegisterCustomMediator(m_Mediator);
            Disposed += (s, e) => MyFacade.getInstance().RemoveCustomMediator(m_Mediator.MediatorName);
        }

        /// <summary>
        /// A body of studies and their images (BELROREL_OUTPUT_PARAMETER) takes the place of the
        /// films: the print style of the first study's procedure, the default printer and its film
        /// size, then each image after the print correction. A switch without one keeps the films.
        /// </summary>
        public override void OnEnter(string fromScreen, object body)
        {
            base.OnEnter(fromScreen, body);
            BELROREL_OUTPUT_PARAMETER parameter = body as BELROREL_OUTPUT_PARAMETER;
            if (parameter == null || parameter.ImageFileList == null)
            {
                return;
            }
            Loggers.LogForWorkFlow.info(string.Format("Print {0} image(s) from {1}", parameter.ImageFileList.Count, fromScreen), strLogSource);
            m_PrintCtrl.ClearScreen();
            PrintCorrection.ClearCache();
            BELROREL_WORK work = parameter.WorkList == null ? null : parameter.WorkList.FirstOrDefault();
            m_PrintCtrl.FilmSize = PrintAgent.Instance.SetPrintInfo(work, m_PnlPrintNodes, m_PrintCtrl.m_AxFilmComposeCtrl);
            LoadFilmSizes();
            parameter.ImageFileList.ForEach(file => m_PrintCtrl.AddImage(PrintCorrection.Correction(file)));
            m_LblPrintStatus.Text = string.Empty;
        }

        #region Jobs

        private MiniButton AddButton(string name, string text)
        {
            var button = new MiniButton { Name = name, Text = text, Width = 250, Height = 40, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
            m_PnlTools.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// One button a configured printer, the default one chosen; choosing another lists its
        /// film sizes.
        /// </summary>
        private void LoadPrintNodes()
        {
            PrintAgent.Instance.LoadPrintNodes(m_PnlPrintNodes);
            PrintAgent.Instance.SetSelectedPrintNode(m_PnlPrintNodes);
            foreach (Control button in m_PnlPrintNodes.Controls)
            {
                button.Click += (s, e) => LoadFilmSizes();
            }
            LoadFilmSizes();
        }

        /// <summary>
        /// The film sizes of the chosen printer; the film keeps its size when the printer has it.
        /// </summary>
        private void LoadFilmSizes()
        {
            string filmSize = m_PrintCtrl.FilmSize;
            m_CmbFilmSize.Items.Clear();
            List<string> sizes = PrintAgent.Instance.GetFilmSize(this, PrintAgent.Instance.GetPrintNode(m_PnlPrintNodes));
            if (sizes == null || sizes.Count == 0)
            {
                return;
            }
            m_CmbFilmSize.Items.AddRange(sizes.Cast<object>().ToArray());
            m_CmbFilmSize.SelectedItem = sizes.Contains(filmSize) ? filmSize : sizes[0];
        }

        /// <summary>
        /// Prints the films on the chosen printer; without a printer, or with no image on any film,
        /// the code's message is shown and nothing is sent.
        /// </summary>
        private void DicomPrint()
        {
            PrinterNode printNode = PrintAgent.Instance.GetPrintNode(m_PnlPrintNodes);
            if (printNode == null)
            {
                ShowMessage("Print_MsgBox_PrintNode_Empty");
                return;
            }
            if (m_PrintCtrl.GetValidFilmSheet() == 0)
            {
                ShowMessage("View_MsgBox_NoImageAvailable");
                return;
            }
            m_LblPrintStatus.Text = string.Empty;
            m_PrintCtrl.DicomPrint(printNode);
        }

        private void ShowPrintStatus(string text)
        {
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }
            BeginInvoke(new Action(() => m_LblPrintStatus.Text = text));
        }

        #endregion

        #region Mediator

        /// <summary>
        /// Takes the print status that the print queue reports and a change of the printer
        /// settings.
        /// </summary>
        private class PrintMediator : Mediator
        {
            private readonly PrintScreen m_Screen;

            public PrintMediator(PrintScreen screen)
                : base("PrintScreenMediator", screen)
            {
                m_Screen = screen;
            }

            public override IList<string> ListNotificationInterests()
            {
                return new List<string>
                {
                    NotificationType.NT_PrintFilm_Successful,
                    NotificationType.NT_PrintFilm_Failed,
                    NotificationType.NT_Print_PrintNodesChanged
                };
            }

            public override void HandleNotification(INotification notification)
            {
                switch (notification.Name)
                {
                    case NotificationType.NT_PrintFilm_Successful:
                        m_Screen.ShowPrintStatus("Film printed.");
                        break;
                    case NotificationType.NT_PrintFilm_Failed:
                        m_Screen.ShowPrintStatus("Film print failed.");
                        break;
                    case NotificationType.NT_Print_PrintNodesChanged:
                        if (m_Screen.IsHandleCreated)
                        {
                            m_Screen.BeginInvoke(new Action(m_Screen.LoadPrintNodes));
                        }
                        break;
                }
            }
        }

        #endregion
    }
}
