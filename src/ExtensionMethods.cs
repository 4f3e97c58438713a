/*
 * Extension helpers shared across the MVC layer, grouped by what they extend. Config strings are
 * read as yes/true flags and decimal text is parsed with a fixed "." separator. Other helpers
 * adjust window width and level on an image control, gather image file names from a viewer and lay
 * them out on a film control, and trim a settings list to a size. The rest maintain the active
 * viewer of a flow panel and map a string ID to the selected item of a combo or list box, with
 * empty objects standing in for a missing selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using System.Windows.Forms;
using Belrorel.Library.DataModel.XmlEntity.Other;
using Belrorel.Library.MVC.UI;
using System.IO;
using ImageProc;
using AxXRViewerCtrlLib;
using AxFilmComposeCtrlLib;
using Belrorel.Library.MiniControl;
using Belrorel.Library.CommonLib.UIControl;

namespace Belrorel.Library.MVC
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Null or empty gives false; otherwise the text is upper-cased invariantly and trimmed, so
        /// " yes " and "Yes" both count as yes.
        /// </summary>
        public static bool Ex_IsYes(this string s)
        {
            return !String.IsNullOrEmpty(s) && s.ToUpperInvariant().Trim().Equals("YES");
        }

        /// <summary>
        /// Same rule as Ex_IsYes, but matching "TRUE".
        /// </summary>
        public static bool Ex_IsTrue(this string s)
        {
            return !String.IsNullOrEmpty(s) && s.ToUpperInvariant().Trim().Equals("TRUE");
        }

        /// <summary>
        /// Both sides are trimmed before an ordinal case-insensitive compare; a null argument
        /// throws NullReferenceException from Trim.
        /// </summary>
        public static bool TrimEqualNoCase(this string s1, string s2)
        {
            return String.Equals(s1.Trim(), s2.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static float Ex_ToSingle(this string s)
        {
            // Fixing the separator to "." makes parsing independent of the machine's culture, so
            // "2.5" gives 2.5f even where the culture uses a comma.
            var ni = new System.Globalization.NumberFormatInfo() { NumberDecimalSeparator = "." };
            return Convert.ToSingle(s, ni);
        }

        public static string Ex_ToSingleString(this string s)
        {
            // Turns a comma decimal such as "2,5" into "2.5", the form Ex_ToSingle expects.
            return s.Replace(",", ".");
        }

        public static string Ex_ToValidSingle(this float f)
        {
            #region Check

            // Single.Epsilon is the smallest positive float, so the test is false only for zero
            // (or negative zero), which is shown as "--"; any other value is rounded to
            // Constants.ExpParamPrecision digits and printed with the current culture.
            if (!(Math.Abs(f - 0.0f) < Single.Epsilon))
                return Math.Round(f, Constants.ExpParamPrecision).ToString();
            return "--";

            #endregion  
        }

        /// <summary>
        /// Removes every control of the collection and disposes it, so reloaded buttons do not
        /// keep their handles and handlers.
        /// </summary>
        public static void Ex_ClearAndDispose(this Control.ControlCollection controls)
        {
            // The controls are copied out before Clear so they can still be reached and disposed
            // once the collection no longer holds them.
            Control[] removed = new Control[controls.Count];
            controls.CopyTo(removed, 0);
            controls.Clear();
            foreach (Control control in removed)
            {
                control.Dispose();
            }
        }

        public static void Ex_IncreaseWW(this ImageProcControl ImgCtrl, int v)
        {
            int ww, wl;
            ww = wl = 0;
            ImgCtrl.GetWWWL(ref ww,ref wl);
            // v may be negative; the sum is clamped at 0, so a width of 400 with v = -500 becomes
            // 0 while the level is kept.
            int wwNow = Math.Max(0, ww + v);
            ImgCtrl.SetWWWL(wwNow,wl);
        }

        /// <summary>
        /// Mirror of Ex_IncreaseWW for the level, with the width unchanged and the level clamped at
        /// 0.
        /// </summary>
        public static void Ex_IncreaseWL(this ImageProcControl ImgCtrl, int v)
        {
            int ww, wl;
            ww = wl = 0;
            ImgCtrl.GetWWWL(ref ww, ref wl);
            int wlNow = Math.Max(0, wl + v);
            ImgCtrl.SetWWWL(ww, wlNow);
        }

        public static IEnumerable<string> Ex_GetSelectedOrHotImageFileNames(this AxXRViewerCtrl viewCtrl)
        {
            var ls = new List<string>();

            // With at least one selected image, every selected name is returned; with none, only
            // the hot image's name is.
            var num = viewCtrl.GetNbOfSelectedImages();
            if (num>0)
            {
                for (int i = 0; i < num; i++)
                {
                    ls.Add(viewCtrl.GetSelectedFileNameAt(i));
                }
            }
            else
            {
                ls.Add(viewCtrl.GetHotImageFileName());
            }
            // Where is deferred, so File.Exists is checked when the caller enumerates the result,
            // and names of missing files, including an empty hot-image name, are dropped.
            return ls.Where(File.Exists);
        }

        /// <summary>
        /// 把本地Dicom文件装载FilmCtrl
        /// 并根据其数量智能的运用排版算法
        /// </summary>
        /// <param name="filenames"></param>
        public static void Ex_LoadDicomFilesAndAutoSetLayout(this AxFilmComposeCtrl filmCtrl,IEnumerable<string> filenames)
        {
            // The files are all added before the layout is set, and the count picks the grid: 0 or
            // 1 file gives 1,1, 2 gives 2,1, 3 or 4 give 2,2, and 5 or more give 4,4.
            var ls = filenames.ToList();
            ls.ForEach(f =>
                {
                    filmCtrl.AddDicomFile(f);
                });

            if (ls.Count<=1)
            {
                filmCtrl.SetLayout("STANDARD\\1,1");
            }
            else if (ls.Count <= 2)//两张图垂直排版
            {
                filmCtrl.SetLayout("STANDARD\\2,1");
            }
            else if (ls.Count <= 4)
            {
                filmCtrl.SetLayout("STANDARD\\2,2");
            }
            else 
            {
                filmCtrl.SetLayout("STANDARD\\4,4");
            }
        }

        /// <summary>
        /// 将Settings类转为一个List{String}
        /// </summary>
        /// <param name="src"></param>
        /// <param name="num">需要返回的数字</param>
        /// <param name="prefix">首部附加的项目</param>
        /// <returns>返回含有最大值为num的字符串表</returns>
        public static List<string> Ex_TakeDistinct(this AppSettingClass src,int num=0, List<string> prefix = null)
        {
            // When prefix alone already reaches num, that same list instance is returned and the
            // settings are not read, so even a null src does not throw here.
            if (prefix != null && num > 0 && prefix.Count >= num) return prefix;
            if (src == null) throw new Exception("An object of AppSettingClass has no corresponding file!");
            var ls = src.GetDataWithoutRepeat();

            // A null src or a settings object with no data both throw, so callers always get at
            // least one item when prefix is short of num.
            if (ls.Count == 0) throw new Exception("An object of AppSettingClass is empty!");

            var ls2 = new List<string>();
            if (prefix != null)
                ls2.AddRange(prefix);
            // With num > 0 only the remainder is taken, e.g. num 5 and a prefix of 2 add the first
            // 3 settings; num 0 adds all of them. Prefix entries are not checked against the
            // settings, so a value can appear twice.
            ls2.AddRange(num>0?ls.Take(num - ls2.Count).ToList():ls);
            return ls2;
        }

        public static NameDescription ToNameDescription(this Procedure p)
        {
            // ProcedureType is copied into both strProcedureType and Type.
            return new NameDescription
            {
                strDescription = p.ProcedureDescription,
                strName = p.ProcedureName,
                strProcedureCode = p.ProcedureCode,
                strProcedureType = p.ProcedureType,
                Type = p.ProcedureType
            };
        }

        public static void RemoveActiveImageViewer(this ImageViewerFlowLayoutPanel panel)
        {
            if (panel.ActiveImageViewer == null)
            {
                return;
            }

            // The index is taken before removal so the successor can be chosen from the same
            // position afterwards.
            int pos = panel.Controls.IndexOf(panel.ActiveImageViewer);
            panel.Controls.Remove(panel.ActiveImageViewer);

            if (panel.Controls.Count == 0)
            {
                return;
            }

            // Removing the first viewer selects the new first, removing the last (pos equals the
            // new count) selects the new last, and otherwise the viewer that slid into pos, the
            // former next one, becomes active. For example, with four viewers, removing index 1
            // activates the one that was at index 2. Cast throws if the panel holds a control that
            // is not an ImageViewer.
            if (pos == 0)
            {
                panel.ActiveImageViewer = panel.Controls.Cast<ImageViewer>().First();
            }
            else if (pos == panel.Controls.Count)
            {
                panel.ActiveImageViewer = panel.Controls.Cast<ImageViewer>().Last();
            }
            else
            {
                panel.ActiveImageViewer = panel.Controls[pos] as ImageViewer;
            }
        }

        /// <summary>
        /// Keeps panel order. Viewers whose Tag is not a BELROREL_PROTOCOL_INFO are skipped.
        /// </summary>
        public static List<BELROREL_PROTOCOL_INFO> GetProtocolInfoList(this ImageViewerFlowLayoutPanel panel)
        {
            return panel.Controls
                .OfType<ImageViewer>()
                .Select(i => i.Tag as BELROREL_PROTOCOL_INFO)
                .Where(i => i != null)
                .ToList();
        }

        public static bool Ex_IsFromRis(this BELROREL_WORK work)
        {
            // The compare is exact and case-sensitive: only "W" counts; Ex_IsFromRemote likewise
            // matches only "R".
            return work.RegSource == "W";
        }

        public static bool Ex_IsFromRemote(this BELROREL_WORK work)
        {
            return work.RegSource == "R";
        }

        public static void Ex_SetSelectedItem<T>(this MiniComboBox cbo, string pTargetViewID) where T : BELROREL_VIEW
        {
            // An empty list or a null ID returns early and leaves the current selection as it is.
            if (cbo.Items.Count == 0)
                return;
            if (pTargetViewID == null)
            {
                return;
            }

            // Items that are not Views are skipped; the first with an equal ViewID is selected.
            foreach (var item in cbo.Items)
            {
                var view = item as Views;
                if (view == null)
                {
                    continue;
                }
                if (view.ViewID == pTargetViewID)
                {
                    cbo.SelectedItem = item;
                    return;
                }
            }

            // When nothing matches, a new DropDownItem is selected so the old selection is not
            // kept.
            cbo.SelectedItem = new DropDownItem();
        }

        /// <summary>
        /// Never returns null: no selection, or a selected item that is not a Views, gives a new
        /// empty Views.
        /// </summary>
        public static Views Ex_GetSelectedItem(this MiniComboBox cbo)
        {
            if (cbo.SelectedItem == null)
            {
                return new Views();
            }

            var v = cbo.SelectedItem as Views;
            if (v == null)
            {
                v = new Views();
            }
            return v;
        }

        public static void Ex_SetSelectedItem(this MiniListBox lst, string pTargetStudyID)
        {
            // As with the combo box, an empty list or a null ID leaves the selection unchanged;
            // only BELROREL_WORK items are compared by StudyID.
            if (lst.Items.Count == 0)
                return;
            if (pTargetStudyID == null)
            {
                return;
            }

            foreach (var item in lst.Items)
            {
                var w = item as BELROREL_WORK;
                if (w == null)
                {
                    continue;
                }
                if (w.StudyID == pTargetStudyID)
                {
                    lst.SelectedItem = item;
                    return;
                }
            }

            // No study matches, so an empty BELROREL_WORK is selected rather than keeping the old
            // selection.
            lst.SelectedItem = new BELROREL_WORK();
        }

        /// <summary>
        /// Never returns null. No selection, or an item of another type, gives an empty
        /// BELROREL_WORK.
        /// </summary>
        public static BELROREL_WORK Ex_GetSelectedItem(this MiniListBox lst)
        {
            if (lst.SelectedItem == null)
            {
                return new BELROREL_WORK();
            }

            var v = lst.SelectedItem as BELROREL_WORK;
            if (v == null)
            {
                v = new BELROREL_WORK();
            }
            return v;
        }
    }
}
