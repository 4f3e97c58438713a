/*
 * Drives film printing from the UI. It builds one toggle button per configured printer node in a
 * panel and tracks the selected node through each button's Hot flag. The selected PrinterNode is
 * read back from the button's Tag. DicomPrint copies that node's IP, port and AE title into a
 * PrintXmlDDS, serializes it for the film compose control and calls PrintOut. Other helpers keep a
 * tab strip of film headers in step with the control's sheet count, and SetPrintInfo applies a
 * procedure's print style and the default node's film size. One shared instance is handed out, and
 * it keeps no per-panel state: selection lives in the panel's buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxFilmComposeCtrlLib;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.NetWork;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.UI;

namespace Belrorel.Library.MVC
{
    /// <summary>
    /// 打印服务代理
    /// 单件模式
    /// </summary>
    public class PrintAgent
    {
        private const string strLogSource = "PrintAgent";
        /// <summary>
        /// Guards lazy creation so that two threads reaching Instance at the same moment get the
        /// same object.
        /// </summary>
        private static readonly object LockObj = new object();
        private static PrintAgent _instance;

        private PrintAgent()
        {

        }

        public static PrintAgent Instance
        {
            get
            {
                lock (LockObj)
                {
                    // The first call creates the instance and later calls return the cached one;
                    // the lock is taken on every read, not only on creation.
                    return _instance ?? (_instance = new PrintAgent());
                }
            }
        }

        #region 辅助方法
        /// <summary>
        /// Rebuilds the panel on every call by removing the existing buttons and adding one button
        /// per configured node, in configuration order. Each node object is stored in Tag so that
        /// GetPrintNode and SetSelectedPrintNode can map a button back to its configuration. A
        /// missing or empty node list leaves the panel empty.
        /// </summary>
        public void LoadPrintNodes(MiniPanel panel)
        {
            if (panel.Controls.Count > 0)
                panel.Controls.Clear();
            var pnc = ConfigManager.PrinterNodesConfigure;
            if (pnc == null || pnc.node == null || pnc.node.Length <= 0)
                return;
            for (var i = 0; i < pnc.node.Length; i++)
            {
                // A null button is skipped, but i still advances, so the vertical slot that button
                // would have used stays blank.
                var btn = CommonMethods.Instance.GeneratorDicomNodeButton();
                if (btn == null) continue;
                var pn = pnc.node[i];
                btn.Text = pn.HostName;
                btn.Tag = pn;
                // The handler captures btn and panel. Clicking an unselected button clears every
                // other Hot button before turning this one on, and clicking a selected button only
                // turns it off, so at most one node is selected at a time.
                btn.Click += delegate
                {
                    if (!btn.Hot && (panel.Controls.Count > 0))
                    {
                        foreach (
                            var temp in
                                panel.Controls.Cast<MiniButton>()
                                    .Where(tempBtn => (tempBtn != null) && tempBtn.Hot))
                        {
                            temp.Hot = false;
                        }
                    }
                    btn.Hot = !btn.Hot;
                };

                // Leaves 6 px on the left and 24 px on the right. Buttons stack with a 3 px gap,
                // for example 30 px tall buttons sit at y = 3, 36 and 69 (3 + 33 * i).
                btn.Size = new System.Drawing.Size(panel.Width - 6 - 24, btn.Height);
                btn.Location = new System.Drawing.Point(6, 3 + ((btn.Height + 3) * i));
                panel.Controls.Add(btn);
            }
        }

        /// <summary>
        /// Returns the Tag of the first Hot button. The result is null when the panel is empty,
        /// when nothing is selected, or when that Tag is not a PrinterNode.
        /// </summary>
        public PrinterNode GetPrintNode(MiniPanel panel)
        {
            if (panel.Controls.Count <= 0)
                return null;
            return (panel.Controls.Cast<MiniButton>()
                .Where(
                    btn =>
                        btn != null && btn.Hot)
                .Select(btn => btn.Tag as PrinterNode)).FirstOrDefault();
        }

        /// <summary>
        /// Clears all selections first, then selects the first matching button and returns its
        /// node. With no name, the first node whose Default flag passes Ex_IsTrue matches; with a
        /// name, the first node whose HostName equals it exactly, case included. If nothing
        /// matches, the result is null and no button is left selected.
        /// </summary>
        public PrinterNode SetSelectedPrintNode(MiniPanel panel, string printNode = null)
        {
            foreach (var temp in panel.Controls.Cast<MiniButton>().Where(tempBtn => (tempBtn != null) && tempBtn.Hot))
            {
                temp.Hot = false;
            }

            foreach (
                var btn in
                    panel.Controls.Cast<MiniButton>()
                        .Where(
                            b =>
                                b != null))
            {
                var pn = btn.Tag as PrinterNode;
                if (pn == null)
                    continue;
                if (string.IsNullOrEmpty(printNode))
                {
                    if (!pn.Default.Ex_IsTrue())
                        continue;
                    btn.Hot = true;
                    return pn;
                }
                if (!pn.HostName.Equals(printNode))
                    continue;
                btn.Hot = true;
                return pn;
            }
            return null;
        }

        /// <summary>
        /// With no node chosen, the user is warned and null is returned. A node with no configured
        /// sizes also yields null, but shows no message.
        /// </summary>
        public List<string> GetFilmSize(Control ctrl, PrinterNode printNode)
        {
            var dict = ConfigManager.DROCUMResource;
            if (printNode == null)
            {
                MsgBox.ShowOk(ctrl, dict["Print_MsgBox_PrintNode_Empty"], "", dict["MsgBox_Ok"]);
                return null;
            }
            if ((printNode.printsizes == null) || (printNode.printsizes.printsize == null) ||
                (printNode.printsizes.printsize.Length <= 0))
                return null;
            var listFilmSize = new List<string>();
            // Where runs lazily inside the loop, so Contains sees the sizes added by earlier
            // iterations and repeated texts are dropped; for example A, B, A becomes A, B.
            foreach (var ps in printNode.printsizes.printsize.Where(ps => !listFilmSize.Contains(ps.Text)))
            {
                listFilmSize.Add(ps.Text);
            }
            return listFilmSize;
        }

        /// <summary>
        /// Order matters: licence checks, printer chosen, confirm a partly filled film, confirm the
        /// sheet count, then push parameters before PrintOut. Any exception is logged and its
        /// message is shown to the user.
        /// </summary>
        public void DicomPrint(Control ctrl, AxFilmComposeCtrl filmCtrl, PrintXmlDDS printDds,
           PrinterNode printNode)
        {
            var dict = ConfigManager.DROCUMResource;
            try
            {
                // If either licence check fails, printing ends here without any further message
                // from this method.
                if (!CustomDogCheck.Instance.VerifyPACS(true) ||
                    !CustomDogCheck.Instance.VerifyPRINTER(true))
                    return;
                if (printNode == null)
                {
                    MsgBox.ShowOk(ctrl, dict["Print_MsgBox_PrintNode_Empty"], "", dict["MsgBox_Ok"]);
                    return;
                }
                // An IsFull result of 0 makes the user confirm printing a partly filled film; any
                // other value continues without asking.
                int isFull = filmCtrl.IsFull();
                Loggers.LogForWorkFlow.debug(string.Format("IsFull -> FilmComposer: {0}", isFull), strLogSource);
                if ((isFull == 0) &&
                    !MsgBox.ShowOkOrCancel(ctrl, dict["Print_MsgBox_NotFullFilmExist"], "",
                        dict["MsgBox_Ok"], dict["MsgBox_Cancel"]))
                    return;
                int sheetCount = filmCtrl.GetNbOfSheet();
                Loggers.LogForWorkFlow.info(string.Format("GetNbOfSheet -> FilmComposer: {0}", sheetCount), strLogSource);
                // The prompt is the sheet count followed by the resource text, so 3 sheets produce
                // "3" plus that text. Cancel aborts before any parameters are sent.
                if (!MsgBox.ShowOkOrCancel(ctrl, (sheetCount + dict["Print_MsgBox_PrintImageInfo"]), "",
                        dict["MsgBox_Ok"], dict["MsgBox_Cancel"]))
                    return;

                Loggers.LogForWorkFlow.info("Print Film...", strLogSource);
                // HostName receives the node's IP address, not its host name. FilmSizeID is left
                // as the caller set it and is only logged here.
                printDds.HostName = printNode.HostIP;
                printDds.HostPort = printNode.HostPort;
                printDds.RemoteAETitle = printNode.CalledAETitle;
                Loggers.LogForWorkFlow.info(
                    string.Format("HostIP({0}), HostPort({1}), CalledAETitle({2}), FilmSize({3})", printDds.HostName,
                        printDds.HostPort, printDds.RemoteAETitle, printDds.FilmSizeID), strLogSource);
                Loggers.LogForWorkFlow.debug("SetPrinterParameterDDSXML -> FilmComposer", strLogSource);
                // The parameter XML must reach the control before PrintOut, which takes no
                // arguments and prints with whatever was set last.
                filmCtrl.SetPrinterParameterDDSXML(PrintXmlDDSHelp.ReturnPrintXmlDDS(printDds));
                Loggers.LogForWorkFlow.info("PrintOut -> FilmComposer", strLogSource);
                filmCtrl.PrintOut();
            }
            catch (Exception ex)
            {
                // The full exception goes to the log, and only its message is shown to the user.
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                MsgBox.ShowOk(ctrl, ex.Message, "", dict["MsgBox_Ok"]);
            }
        }

        /// <summary>
        /// Makes the tab count equal the control's sheet count. With 4 sheets and 2 tabs, tabs
        /// numbered 3 and 4 are added and the last one is selected. With 1 sheet and 3 tabs, the
        /// tabs at indices 2 and 1 are removed and the selection steps back from its old index.
        /// </summary>
        public void SynFilmHeadAndSheet(AxFilmComposeCtrl filmCtrl, FlatTabControl filmHead)
        {
            int sheetCount = filmCtrl.GetNbOfSheet();
            Loggers.LogForWorkFlow.debug(string.Format("GetNbOfSheet -> FilmComposer: {0}", sheetCount), strLogSource);
            int tabCount = filmHead.TabCount;
            Loggers.LogForWorkFlow.debug(string.Format("Film head count: {0}", tabCount), strLogSource);
            if (sheetCount > tabCount)
            {
                AppSettingClass dict = ConfigManager.DROCUMResource;
                for (int i = sheetCount - tabCount; i > 0; i--)
                {
                    // The number is TabPages.Count + 1, so numbering continues from the tabs
                    // already present. PadRight(20) fills the title with trailing spaces to 20
                    // characters.
                    System.Windows.Forms.TabPage newTabPage = new TabPage((dict["Print_TabTitle_Prefix"] + (filmHead.TabPages.Count + 1)).PadRight(20).PadLeft(20))
                    {
                        BackColor = filmHead.SelectTabColor
                    };
                    Loggers.LogForWorkFlow.debug("Add film head", strLogSource);
                    filmHead.TabPages.Add(newTabPage);
                }
                filmHead.SelectedIndex = filmHead.TabCount - 1;
            }
            else if (sheetCount < tabCount)
            {
                int curSelectedIndex = filmHead.SelectedIndex;
                // Tabs are removed from the end downward so the indices still to be removed stay
                // valid. A sheet count of 0 removes every tab.
                for (int i = tabCount - 1; i > sheetCount - 1; i--)
                {
                    filmHead.TabPages.RemoveAt(i);
                    Loggers.LogForWorkFlow.debug("Remove film head", strLogSource);
                }
                // The new selection is one less than the index selected before removal, or 0 if
                // that index was 0.
                if (curSelectedIndex > 0)
                {
                    filmHead.SelectedIndex = curSelectedIndex - 1;
                }
                else
                {
                    filmHead.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Appends a tab numbered Count + 1 and returns it without selecting it; ResetFilmHead does
        /// the selecting.
        /// </summary>
        public System.Windows.Forms.TabPage AddFilmHead(FlatTabControl filmHead)
        {
            TabPage newTabPage = new TabPage((ConfigManager.DROCUMResource["Print_TabTitle_Prefix"] + (filmHead.TabPages.Count + 1)).PadRight(20).PadLeft(20))
                                     {
                                         BackColor =
                                             filmHead.SelectTabColor
                                     };
            Loggers.LogForWorkFlow.debug("Add film head", strLogSource);
            filmHead.TabPages.Add(newTabPage);
            return newTabPage;
        }

        /// <summary>
        /// Removes the selected tab, then renumbers the remaining tabs 1..n so the titles stay
        /// contiguous; removing tab 2 of 3 renames the old tab 3 to 2. The tab before the removed
        /// one is then selected, or the first tab.
        /// </summary>
        public void RemoveFilmHead(FlatTabControl filmHead)
        {
            int curSelectedIndex = filmHead.SelectedIndex;
            Loggers.LogForWorkFlow.debug(string.Format("Selected film head index: {0}", curSelectedIndex), strLogSource);
            Loggers.LogForWorkFlow.debug("Remove film head", strLogSource);
            filmHead.TabPages.RemoveAt(curSelectedIndex);
            for (int i = 0; i < filmHead.TabPages.Count; i++)
            {
                filmHead.TabPages[i].Text = (ConfigManager.DROCUMResource["Print_TabTitle_Prefix"] + (i + 1)).PadRight(20).PadLeft(20);
            }
            if (curSelectedIndex > 0)
            {
                filmHead.SelectedIndex = curSelectedIndex - 1;
            }
            else
            {
                filmHead.SelectedIndex = 0;
            }
        }

        public void ResetFilmHead(FlatTabControl filmHead)
        {
            // A TabControl's Controls collection holds its TabPages, so clearing it empties the
            // strip and the new tab gets the number 1.
            filmHead.Controls.Clear();
            filmHead.SelectedTab = AddFilmHead(filmHead);
        }

        /// <summary>
        /// Returns the film size the caller should use. It starts from 14INX17IN and changes only
        /// when the panel holds a default node. Any exception is logged and the fallback is
        /// returned, so a failure partway through can leave orientation and layout already applied
        /// without a film size.
        /// </summary>
        public string SetPrintInfo(object body, MiniPanel panel, AxFilmComposeCtrl filmCtrl)
        {
            var defaultPrintSize = "14INX17IN";
            try
            {
                var work = body as BELROREL_WORK;
                // A body that is not a work item changes nothing on the control.
                if (work == null)
                    return defaultPrintSize;
                Loggers.LogForWorkFlow.info(string.Format("Procedure Code: {0}", work.PerformedProtocolCodeValue), strLogSource);
                var procedure = ConfigManager.Procedure[work.PerformedProtocolCodeValue];
                if (procedure != null)
                {
                    var printStyle =
                        ConfigManager.Procedure.GetPrintStyleByPrintStyleID(procedure.PrintStyleID);
                    // The comparison ignores case and surrounding spaces, so " landscape " gives
                    // SetPortrait(1). Any other value, including an empty one, gives 0.
                    if (printStyle.FilmOrientation.ToUpperInvariant().Trim() == "LANDSCAPE")
                    {
                        Loggers.LogForWorkFlow.info("SetPortrait -> FilmComposer: 1 Landscape", strLogSource);
                        filmCtrl.SetPortrait(1);
                    }
                    else
                    {
                        Loggers.LogForWorkFlow.info("SetPortrait -> FilmComposer: 0 Portrait", strLogSource);
                        filmCtrl.SetPortrait(0);
                    }
                    Loggers.LogForWorkFlow.debug(string.Format("SetLayout -> FilmComposer: {0}", printStyle.PrintFormat), strLogSource);
                    filmCtrl.SetLayout(printStyle.PrintFormat);
                }
                if (panel.Controls.Count > 0)
                {
                    // With no name given, the default node is chosen and its button is marked Hot,
                    // so this call also changes the selection shown in the panel.
                    var pn = this.SetSelectedPrintNode(panel);
                    if (pn != null)
                    {
                        defaultPrintSize = pn.DefaultSize;
                        Loggers.LogForWorkFlow.info(string.Format("SetFilmSize -> FilmComposer: {0}", defaultPrintSize), strLogSource);
                        filmCtrl.SetFilmSize(defaultPrintSize);
                    }
                }
                return defaultPrintSize;
            }
            catch (Exception ex)
            {
                Loggers.LogForException.error(ex.ToString(), strLogSource);
                return defaultPrintSize;
            }
        }
        #endregion
    }
}
