/*
 * Lets the user map a work item's scheduled RIS code onto one of the procedures in the procedure
 * table from ConfigManager. The constructor loads the resource captions and list columns, then
 * shows the work item's code and study description. The Load event then fills the list from the
 * procedure table. On OK, a non-empty scheduled code renames the selected procedure's code and
 * saves the configuration. An empty one instead copies the selected procedure's code, description
 * and type onto the work item.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Belrorel.Library.DataModel.XmlEntity.Protocol;
using Belrorel.Library.MiniControl;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;


namespace Belrorel.Library.MVC.UI
{
    public partial class FrmRISCodeMapping : MiniForm
    {
        private const string StrLogSource = "DROC.RISCodeMapping";
        private readonly BELROREL_WORK _work;
        private readonly AppSettingClass _dr;
        /// <summary>
        /// The OK handler edits entries of this table in place before calling SaveProcedureConf.
        /// </summary>
        private readonly ProcedureTable _procedureTable = ConfigManager.Procedure;

        public FrmRISCodeMapping(BELROREL_WORK work)
        {
            InitializeComponent();
            // _dr must be assigned before LoadResource, which reads every caption from it.
            _dr = ConfigManager.DROCUMResource;
            LoadResource();
            _work = work;
            m_LblRISCodeValue.Text = _work.ScheduledProtocolCodeValue;
            m_LblRISDescriptionValue.Text = _work.StudyDescription;
        }

        #region Events

        /// <summary>
        /// Runs after the constructor, so the columns added in LoadResource already exist when rows
        /// are added.
        /// </summary>
        private void FrmRISCodeMapping_Load(object sender, EventArgs e)
        {
            LoadProcedureList();
        }

        #endregion

        #region Functions

        //读取资源文件中相关配置
        private void LoadResource()
        {
            m_LblTitle.Text = _dr["RISCodeMapping_Btn_RISMapping"];
            m_LblRISCode.Text = _dr["RISCodeMapping_Lbl_RISCode"];
            m_LblRISDescription.Text = _dr["RISCodeMapping_Lbl_RISDescription"];
            m_LblNote.Text = _dr["RISCodeMapping_Lbl_Note"];
            //初始化列表
            m_LsvProcedure.Columns.Add(new MyColumn { Text = _dr["RISCodeMapping_ColHeader_ProcedureCode"], Width = 400, ImageIndex = 0, OwnerDraw = true, ImageOnRight = true });
            m_LsvProcedure.Columns.Add(new MyColumn { Text = _dr["RISCodeMapping_ColHeader_ProcedureDescription"], Width = 400, ImageIndex = 0, OwnerDraw = true, ImageOnRight = true });
            // Sets one text sorter per column, and -1 with SortOrder.None starts the list
            // unsorted.
            m_LsvProcedure.SetSortManager(Enumerable.Repeat(typeof(ListViewTextSort), m_LsvProcedure.Columns.Count).ToArray(), -1, SortOrder.None);
            //按钮文字
            m_BtnOK.Text = _dr["MsgBox_Ok"];
            m_BtnCancel.Text = _dr["MsgBox_Cancel"];
        }

        //加载协议列表
        private void LoadProcedureList()
        {
            foreach (Procedure procedure in _procedureTable.procedures.procedure)
            {
                m_LsvProcedure.Items.Add(GetProcedureListViewItem(procedure));
            }
        }

        //将传入协议生成一个ListViewItem
        private ListViewItem GetProcedureListViewItem(Procedure p)
        {
            // The first column shows the code and the second the description. The Procedure is
            // kept in Tag so the OK handler can read it back from the selection.
            var item = new ListViewItem(p.ProcedureCode)
            {
                SubItems = { p.ProcedureDescription },
                Tag = p
            };
            return item;
        }

        //判断传入Code是否已存在
        private bool IsProcedureExist(ProcedureTable procedureTable, string procedureCode)
        {
            // True when the table's string indexer returns an entry for the code, false when it
            // returns null.
            return procedureTable[procedureCode] != null;
        }

        private void m_BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, the user is warned and the dialog stays open.
                if (m_LsvProcedure.SelectedItems.Count <= 0)
                {
                    MsgBox.ShowOk(this, _dr["RISCodeMapping_MsgBox_SelectDROCProtocol"], "", _dr["MsgBox_Ok"]);
                    return;
                }
                if (!string.IsNullOrEmpty(_work.ScheduledProtocolCodeValue))
                {
                    // If a procedure already carries the scheduled code, the rename would create a
                    // duplicate code, so it is refused and the dialog stays open.
                    if (IsProcedureExist(_procedureTable, _work.ScheduledProtocolCodeValue))
                    {
                        MsgBox.ShowOk(_dr["RISCodeMapping_MsgBox_RepeatCode"], "", _dr["MsgBox_Ok"]);
                    }
                    else
                    {
                        var selectedProcedure = m_LsvProcedure.SelectedItems[0].Tag as Procedure;
                        // Kept so the catch below can rename the entry back if saving fails.
                        var originalCode = selectedProcedure.ProcedureCode;
                        // Renames the table entry found by the selected code to the scheduled
                        // code.
                        _procedureTable[selectedProcedure.ProcedureCode].ProcedureCode = _work.ScheduledProtocolCodeValue;
                        _work.Reserve1 = _procedureTable[selectedProcedure.ProcedureCode].ProcedureType;
                        //保存配置
                        try
                        {
                            ConfigManager.SaveProcedureConf();
                        }
                        catch
                        {
                            // Restores the original code so the table matches the saved configuration.
                            _procedureTable[_work.ScheduledProtocolCodeValue].ProcedureCode = originalCode;
                            throw;
                        }
                        // Reached only after the save succeeded, so the performed code is set only
                        // when the renamed table was saved.
                        _work.PerformedProtocolCodeValue = _work.ScheduledProtocolCodeValue;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                else
                {
                    // With no scheduled code there is nothing to rename. The table is left
                    // unchanged and the selected procedure's code, description and type are copied
                    // onto the work item.
                    var selectedProcedure = m_LsvProcedure.SelectedItems[0].Tag as Procedure;
                    _work.PerformedProtocolCodeValue = _procedureTable[selectedProcedure.ProcedureCode].ProcedureCode;
                    _work.PerformedProtocolCodeMeaning = _procedureTable[selectedProcedure.ProcedureCode].ProcedureDescription;
                    _work.Reserve1 = _procedureTable[selectedProcedure.ProcedureCode].ProcedureType;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown. The dialog stays open and DialogResult is not set to
                // OK.
                Loggers.LogForException.error(ex.Message, StrLogSource);
                MsgBox.ShowOk(this, ex.Message, "", _dr["MsgBox_Ok"]);
            }
        }

        /// <summary>
        /// Closes without setting DialogResult to OK, so neither the work item nor the table is
        /// changed.
        /// </summary>
        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
