/*
 * Shows a patient header strip: a designer-built table of two rows and six columns, with captions
 * and values for name, ordering physician, PID, accession number, birth date with age, and sex.
 * SetInfo first loads captions from localized resource strings, then copies values from a work
 * record. Clear blanks only the value labels. IsShowLogo acts only on false, when it collapses the
 * logo column.
 */
using System;
using System.Windows.Forms;
using Belrorel.Library.DataModel;
using Belrorel.Library.DataModel.XmlEntity;
using Belrorel.Library.MiniControl;

namespace Belrorel.Library.MVC.UI
{
    public partial class PatientInfoCtrl : UserControl
    {
        public PatientInfoCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        ///是否显示Logo信息
        /// </summary>
        public bool IsShowLogo
        {
            set
            {
                if (!value)
                {
                    // Clearing before adding keeps exactly six styles, one per column. The new
                    // percentages still sum to 100 (28+15+25+7+25), widen the birth/sex value
                    // column from 20 to 25, and set the logo column to zero width.
                    m_TlpPatientInfoCtrl.ColumnStyles.Clear();
                    m_TlpPatientInfoCtrl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 28));
                    m_TlpPatientInfoCtrl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15));
                    m_TlpPatientInfoCtrl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
                    m_TlpPatientInfoCtrl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 7));
                    m_TlpPatientInfoCtrl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25));
                    m_TlpPatientInfoCtrl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
                }
            }
        }

        public void SetInfo(BELROREL_WORK work)
        {
            // Captions are set before the null check, so they are localized even when no work is
            // passed.
            AppSettingClass appSettings = ConfigManager.DROCUMResource;
            m_LblPIDCaption.Text = appSettings["NewPatient_Lbl_PID"];
            m_LblAccessionNumCaption.Text = appSettings["NewPatient_Lbl_AccessionNumber"];
            m_LblBirthCaption.Text = appSettings["NewPatient_Lbl_BirthDate"];
            m_LblSexCaption.Text = appSettings["NewPatient_Lbl_Sex"];
            
            if (work == null)
            {
                // On null, value labels keep whatever text they had; call Clear to blank them.
                return;
            }

            m_LblPatientName.Text = work.PatientName;
            m_LblOrderingPhysician.Text = work.OrderingPhysician;
            m_LblPID.Text = work.PatientID;
            m_LblAccessionNum.Text = work.AccessionNum;

            string birthDateString = work.PatientDOB.ToShortDateString();

            string age = "";
            // The age's last letter picks the unit text, so "045Y" becomes "(045 <years text>)".
            // TrimEnd strips every trailing copy of that letter. A value with no known suffix,
            // such as "45", is shown as years.
            if (!string.IsNullOrEmpty(work.PatientAge))
            {
                if (work.PatientAge.EndsWith("Y"))
                {
                    age = string.Format("({0} {1})", work.PatientAge.TrimEnd(new char[] { 'Y'}), appSettings["NewPatient_Lbl_AgeUnit_Years"]);
                }
                else if (work.PatientAge.EndsWith("M"))
                {
                    age = string.Format("({0} {1})", work.PatientAge.TrimEnd(new char[] { 'M' }), appSettings["NewPatient_Lbl_AgeUnit_Months"]);
                }
                else if (work.PatientAge.EndsWith("D"))
                {
                    age = string.Format("({0} {1})", work.PatientAge.TrimEnd(new char[] { 'D' }), appSettings["NewPatient_Lbl_AgeUnit_Days"]);
                }
                else
                {
                    age = string.Format("({0} {1})", work.PatientAge, appSettings["NewPatient_Lbl_AgeUnit_Years"]);
                }
            }          
            // With no age, the label is the date followed by a trailing space.
            m_LblBirth.Text = string.Format("{0} {1}", birthDateString, age);
            m_LblSex.Text = work.PatientSex;

        }

        public void Clear()
        {
            // Caption labels are left as they are.
            m_LblPatientName.Text = "";
            m_LblOrderingPhysician.Text = "";
            m_LblPID.Text = "";
            m_LblAccessionNum.Text = "";
            m_LblBirth.Text = "";
            m_LblSex.Text = "";
        }
    }
}
