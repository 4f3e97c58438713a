using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Belrorel.Library.MVC;
using Belrorel.Library.MVC.Model;
using Belrorel.Library.DataModel;
using System.ComponentModel;
using DataModel = Belrorel.Library.DataModel;
namespace Belrorel.Library.MVC
{
    public partial class HardwareAgent : Mediator
    {
        #region AEC Dose
        private void GEN_PARAM_AECDOSE(Object body)
        {
            _currentAECDose = Convert.ToSingle(body);
            Loggers.LogForHardwareAgent.info("GEN_PARAM_AECDOSE: " + _currentAECDose, strLogSource);
            OnAECDoseChanged(_currentAECDose);
        }

        public event Action<Single> AECDoseChanged;
        private void OnAECDoseChanged(Single dose)
        {
            if (AECDoseChanged != null)
            {
                AECDoseChanged(dose);
            }
        }
        #endregion

        #region Clear DAP Value
        public static bool ClearDAP()
        {
            Loggers.LogForHardwareAgent.info("ClearDAP -> HW", strLogSource);
            return m_HwProxy.HW_ClearDAP();
        }
        #endregion

        #region DAP Value
        private void GEN_PARAM_DAP(Object body)
        {
            try
            {
                Single dapVal = Convert.ToSingle(body);

                // 更新此值到当前协议
                dapVal = Convert.ToSingle(Math.Round(dapVal, 4));
                if (Math.Abs(WorkFlow.Instance.CurrentTechnical.fDAP - dapVal) < Single.Epsilon)
                {
                    return;
                }

                BusinessLogic.WriteSysLog(BusinessLogic.GetSysLog("05070015", "Receive DAP", string.Format("Receive DAP: {0}", dapVal), null, null, null));
                Loggers.LogForHardwareAgent.info("GEN_PARAM_DAP(Post DAP): " + dapVal, strLogSource);
                 

                WorkFlow.Instance.CurrentTechnical.fDAP = dapVal;
            }
            catch
            {
                Loggers.LogForHardwareAgent.error("GEN_PARAM_DAP(Post DAP): " + body, strLogSource);
            }

        }
        #endregion

        #region GeneratorBattery
        private void GEN_PARAM_AC(Object body)
        {
            try
            {
                int nAC = Convert.ToInt32(body);
                if (nAC == CurrentGeneratorBattery)
                {
                    return;
                }
                CurrentGeneratorBattery = nAC;
                Loggers.LogForHardwareAgent.info("GEN_PARAM_AC: " + body, strLogSource);

                OnGeneratorBatteryChanged(CurrentGeneratorBattery);

            }
            catch
            {
                Loggers.LogForHardwareAgent.error("GEN_PARAM_AC: " + body, strLogSource);
            }
        }

        public event Action<int> GeneratorBatteryChanged;
        private void OnGeneratorBatteryChanged(int ac)
        {
            if (GeneratorBatteryChanged != null)
            {
                GeneratorBatteryChanged(ac);
            }
        }

        #region GEN_BATTERY_STATUS
        private void GEN_BATTERY_STATUS(Object body)
        {
            try
            {
                HARDWAREMESSAGE.GEN_BATTERY_STATUS gen_battery_status = (HARDWAREMESSAGE.GEN_BATTERY_STATUS)body;
                if (gen_battery_status == CurrentGeneratorBatteryStatus)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info(String.Format("GEN_BATTERY_STATUS: {0}, {1}", body, gen_battery_status), strLogSource);

                CurrentGeneratorBatteryStatus = gen_battery_status;

                OnGeneratorBatteryStatusChanged(CurrentGeneratorBatteryStatus);

            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("GEN_BATTERY_STATUS: {0}", body), strLogSource);
            }
        }

        [DefaultValue(HARDWAREMESSAGE.GEN_BATTERY_STATUS.BATTERY_NORMAL)]
        public HARDWAREMESSAGE.GEN_BATTERY_STATUS CurrentGeneratorBatteryStatus
        {
            get;
            private set;
        }

        public event Action<HARDWAREMESSAGE.GEN_BATTERY_STATUS> GeneratorBatteryStatusChanged;
        public void OnGeneratorBatteryStatusChanged(HARDWAREMESSAGE.GEN_BATTERY_STATUS status)
        {
            if (GeneratorBatteryStatusChanged != null)
            {
                GeneratorBatteryStatusChanged(status);
            }
        }
        #endregion
        #endregion

        #region TubeHU
        private void GEN_PARAM_HE(Object body)
        {
            try
            {
                int nHu = Convert.ToInt32(body);
                if (nHu == CurrentTubeHu)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info(String.Format("GEN_PARAM_HE: {0}", nHu), strLogSource);
                CurrentTubeHu = nHu;

                OnTubeHUChanged(CurrentTubeHu);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("GEN_PARAM_HE: {0}", body), strLogSource);
            }
        }

        public event Action<int> TubeHUChanged;
        private void OnTubeHUChanged(int nHu)
        {
            if (TubeHUChanged != null)
            {
                TubeHUChanged(nHu);
            }
        }

        #region GEN_TUBEHU_STATUS
        private void GEN_TUBEHU_STATUS(Object body)
        {
            try
            {
                HARDWAREMESSAGE.GEN_TUBEHU_STATUS tubehu_status = (HARDWAREMESSAGE.GEN_TUBEHU_STATUS)body;
                if (tubehu_status == CurrentTubeHUStatus)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info(String.Format("GEN_TUBEHU_STATUS: {0}, {1}", body, tubehu_status), strLogSource);

                CurrentTubeHUStatus = tubehu_status;

                OnTubeHUStatusChanged(CurrentTubeHUStatus);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("GEN_TUBEHU_STATUS: {0}", body), strLogSource);
            }

        }

        [DefaultValue(HARDWAREMESSAGE.GEN_TUBEHU_STATUS.TUBEHU_NORMAL)]
        public HARDWAREMESSAGE.GEN_TUBEHU_STATUS CurrentTubeHUStatus
        {
            get;
            private set;
        }

        public event Action<HARDWAREMESSAGE.GEN_TUBEHU_STATUS> TubeHUStatusChanged;
        private void OnTubeHUStatusChanged(HARDWAREMESSAGE.GEN_TUBEHU_STATUS status)
        {
            if (TubeHUStatusChanged != null)
            {
                TubeHUStatusChanged(status);
            }
        }
        #endregion
        #endregion

        #region GenHU
        private void GEN_PARAM_GENHEAT(Object body)
        {

            try
            {
                int nGenHU = Convert.ToInt32(body);
                if (nGenHU == CurrentGenHU)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info(String.Format("GEN_PARAM_GENHEAT: {0}", nGenHU), strLogSource);
                CurrentGenHU = nGenHU;

                OnGeneratorHUChanged(CurrentGenHU);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("GEN_PARAM_GENHEAT: {0}", body), strLogSource);
            }
        }

        public event Action<int> GeneratorHUChanged;
        private void OnGeneratorHUChanged(int nGenHU)
        {
            if (GeneratorHUChanged != null)
            {
                GeneratorHUChanged(nGenHU);
            }
        }

        #region GEN_GENHU_STATUS
        private void GEN_GENHU_STATUS(Object body)
        {
            try
            {
                HARDWAREMESSAGE.GEN_GENHU_STATUS generator_status = (HARDWAREMESSAGE.GEN_GENHU_STATUS)body;
                if (generator_status == CurrentGeneratorHUStatus)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info(String.Format("GEN_GENHU_STATUS: {0}, {1}", body, generator_status), strLogSource);

                CurrentGeneratorHUStatus = generator_status;

                OnGeneratorHUStatusChanged(CurrentGeneratorHUStatus);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("GEN_GENHU_STATUS: {0}", body), strLogSource);
            }

        }

        [DefaultValue(HARDWAREMESSAGE.GEN_GENHU_STATUS.GENHU_NORMAL)]
        public HARDWAREMESSAGE.GEN_GENHU_STATUS CurrentGeneratorHUStatus
        {
            get;
            private set;
        }

        public event Action<HARDWAREMESSAGE.GEN_GENHU_STATUS> GeneratorHUStatusChanged;
        private void OnGeneratorHUStatusChanged(HARDWAREMESSAGE.GEN_GENHU_STATUS status)
        {
            if (GeneratorHUStatusChanged != null)
            {
                GeneratorHUStatusChanged(status);
            }
        }
        #endregion
        #endregion

        #region PatientSize
        private void Gen_PATIENT_SIZE(Object body)
        {
            try
            {
                HARDWAREMESSAGE.GEN_Patient_Size genSize = (HARDWAREMESSAGE.GEN_Patient_Size)body;
                string size = "MEDIUM";
                switch (genSize)
                {
                    case HARDWAREMESSAGE.GEN_Patient_Size.PATIENT_BODYSIZE_LARGE:
                        size = "LARGE";
                        break;
                    case HARDWAREMESSAGE.GEN_Patient_Size.PATIENT_BODYSIZE_MEDIUM:
                        size = "MEDIUM";
                        break;
                    case HARDWAREMESSAGE.GEN_Patient_Size.PATIENT_BODYSIZE_SMALL:
                        size = "SMALL";
                        break;
                    case HARDWAREMESSAGE.GEN_Patient_Size.PATIENT_BODYSIZE_PAEDIATRIC:
                        size = "PAEDIATRIC";
                        break;
                }

                if (size == CurrentPatientSize)
                {
                    return;
                }
                Loggers.LogForHardwareAgent.info(String.Format("GEN_PATIENT_SIZE: {0}, {1}", body, size), strLogSource);
                CurrentPatientSize = size;
            }
            catch
            {

            }

        }

        #endregion
        #region HWGenWarning
        public event Action<string> HWGenWarning;
        private void GEN_WARN_WRNING(Object body)
        {
            if (body == null)
            {
                return;
            }

            string warning = body.ToString();
            Loggers.LogForHardwareAgent.info(String.Format("GEN_WARN_WRNING: {0}", warning), strLogSource);
            if (HWGenWarning != null)
            {
                HWGenWarning(warning);
            }

        }
        #endregion

         
        #region HWGenOffWarning
        public event Action<string> HWGenOffWarning;
        private void GEN_WARN_OFFWARNING(Object body)
        {
            if (body == null)
            {
                return;
            }

            string offWarning = body.ToString();
            Loggers.LogForHardwareAgent.info(String.Format("GEN_WARN_OFFWARNING: {0}", offWarning), strLogSource);
            if (HWGenOffWarning != null)
            {
                HWGenOffWarning(offWarning);
            }

        }
        #endregion
#region DetectorBattery
        private void PANEL_INFO_BATTERY_CHARGE(Object body)
        {
            try
            {
                int battery = Convert.ToInt32(body);

                if (battery != CurrentDetectorBattery)
                {
                    CurrentDetectorBattery = battery;
                    Loggers.LogForHardwareAgent.info("PANEL_INFO_BATTERY_CHARGE: " + body, strLogSource);
                }
                OnDetectorBatteryChanged(CurrentDetectorBattery);

            }
            catch
            {
                Loggers.LogForHardwareAgent.error("PANEL_INFO_BATTERY_CHARGE: " + body, strLogSource);
            }
        }

       public event Action<int> DetectorBatteryChanged;
        private void OnDetectorBatteryChanged(int bc)
        {
            if (DetectorBatteryChanged != null)
            {
                DetectorBatteryChanged(bc);
            }
        }
        #endregion

      
        #region DetectorBattery_B
        private void PANEL_INFO_BATTERY_CHARGE_B(Object body)
        {
            try
            {
                int battery = Convert.ToInt32(body);

                if (battery != CurrentDetectorBattery_B)
                {
                    CurrentDetectorBattery_B = battery;
                    Loggers.LogForHardwareAgent.info("PANEL_INFO_BATTERY_CHARGE_B: " + body, strLogSource);
                }

                OnDetectorBatteryChanged_B(CurrentDetectorBattery_B);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error("PANEL_INFO_BATTERY_CHARGE_B: " + body, strLogSource);
            }
        }

        public event Action<int> DetectorBatteryChanged_B;
        private void OnDetectorBatteryChanged_B(int bc)
        {
            if (DetectorBatteryChanged_B != null)
            {
                DetectorBatteryChanged_B(bc);
            }
        }
        #endregion

        #region DetectorBatteryStatus
        private void PANEL_INFO_PNL_BATTERY_STATUS(Object body)
        {
            try
            {
                HARDWAREMESSAGE.PANEL_BATTERY_STATUS batteryStatus = (HARDWAREMESSAGE.PANEL_BATTERY_STATUS)body;

                // 用自由机构来实现的固定机时，允许曝光取决于1号位和2号位的状态
                bool isNormal = CurrentWorkstation == 0 ||
                                (CurrentWorkstation == 3 && ConfigManager.HWConf["FreeWSPanelSel"].Trim() == "0") ||
                                ConfigManager.HWConf["ShowOneGrouppanelStatus"].Trim() == "1";  // 一组平板机的电池状态显示问题

                bool oldAllowExpose = mAllowExpose;
                if (DetectorCommunicationStatus)
                {
                    // 为了兼容数据的流畅性，这里分开陈述
                    if (isNormal)
                    {
                        mAllowExpose = (batteryStatus != HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
                    }
                }

                if (isNormal)
                {
                    if (!oldAllowExpose && mAllowExpose)
                    {
                        Loggers.LogForHardwareAgent.info(String.Format("PNL_BATTERY_STATUS: {0}, {1}. To enable expose.", body, batteryStatus), strLogSource);
                    }
                    else if (oldAllowExpose && !mAllowExpose)
                    {
                        Loggers.LogForHardwareAgent.info(String.Format("PNL_BATTERY_STATUS: {0}, {1}. To disable expose", body, batteryStatus), strLogSource);
                    }
                }


                if (batteryStatus != CurrentDetectorBatteryStatus)
                {
                    Loggers.LogForHardwareAgent.info(String.Format("PNL_BATTERY_STATUS: {0}, {1}", body, batteryStatus), strLogSource);
                    CurrentDetectorBatteryStatus = batteryStatus;
                }

                OnDetectorBatteryStatusChanged(CurrentDetectorBatteryStatus);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("PNL_BATTERY_STATUS: {0}", body), strLogSource);
            }
        }

        [DefaultValue(HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_NORMAL)]
        public HARDWAREMESSAGE.PANEL_BATTERY_STATUS CurrentDetectorBatteryStatus
        {
            get;
            private set;
        }

        public event Action<HARDWAREMESSAGE.PANEL_BATTERY_STATUS> DetectorBatteryStatusChanged;
        private void OnDetectorBatteryStatusChanged(HARDWAREMESSAGE.PANEL_BATTERY_STATUS status)
        {
            if (DetectorBatteryStatusChanged != null)
            {
                DetectorBatteryStatusChanged(status);
            }
        }
        #endregion

        #region DetectorBatteryStatus_B

        private void PANEL_INFO_PNL_BATTERY_STATUS_B(Object body)
        {
            try
            {
                HARDWAREMESSAGE.PANEL_BATTERY_STATUS batteryStatus = (HARDWAREMESSAGE.PANEL_BATTERY_STATUS)body;

                bool isNormal = CurrentWorkstation == 1 ||
                    (CurrentWorkstation == 3 && ConfigManager.HWConf["FreeWSPanelSel"].Trim() == "1");

                bool oldAllowExpose = mAllowExpose;
                if (DetectorCommunicationStatus)
                {
                    // 兼容数据的流畅性
                    if (isNormal)
                    {
                        mAllowExpose = (batteryStatus != HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_TOO_LOW);
                    }
                }
                if (isNormal)
                {
                    if (!oldAllowExpose && mAllowExpose)
                    {
                        Loggers.LogForHardwareAgent.info(String.Format("PNL_BATTERY_STATUS_B: {0}, {1}. To enable expose.", body, batteryStatus), strLogSource);
                    }
                    else if (oldAllowExpose && !mAllowExpose)
                    {
                        Loggers.LogForHardwareAgent.info(String.Format("PNL_BATTERY_STATUS_B: {0}, {1}. To disable expose", body, batteryStatus), strLogSource);
                    }
                }


                if (batteryStatus != CurrentDetectorBatteryStatus_B)
                {
                    Loggers.LogForHardwareAgent.info(String.Format("PNL_BATTERY_STATUS_B: {0}, {1}", body, batteryStatus), strLogSource);
                    CurrentDetectorBatteryStatus_B = batteryStatus;
                }

                OnDetectorBatteryStatusChanged_B(CurrentDetectorBatteryStatus_B);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error(String.Format("PNL_BATTERY_STATUS_B: {0}", body), strLogSource);
            }
        }

        [DefaultValue(HARDWAREMESSAGE.PANEL_BATTERY_STATUS.BATTERY_NORMAL)]
        public HARDWAREMESSAGE.PANEL_BATTERY_STATUS CurrentDetectorBatteryStatus_B
        {
            get;
            private set;
        }

       public event Action<HARDWAREMESSAGE.PANEL_BATTERY_STATUS> DetectorBatteryStatusChanged_B;
        private void OnDetectorBatteryStatusChanged_B(HARDWAREMESSAGE.PANEL_BATTERY_STATUS status)
        {
            if (DetectorBatteryStatusChanged_B != null)
            {
                DetectorBatteryStatusChanged_B(status);
            }
        }
        #endregion

        #region DetectorWifi
        private void PANEL_INFO_WIFI_LEVEL(Object body)
        {
            try
            {
                int wifi = Convert.ToInt32(body);

                if (wifi != CurrentDetectorWifi)
                {
                    CurrentDetectorWifi = wifi;
                    Loggers.LogForHardwareAgent.info("PANEL_INFO_WIFI_LEVEL: " + body, strLogSource);
                }
                OnDetectorWifiChanged(CurrentDetectorWifi);

            }
            catch
            {
                Loggers.LogForHardwareAgent.error("PANEL_INFO_WIFI_LEVEL: " + body, strLogSource);
            }
        }

        public event Action<int> DetectorWifiChanged;
        private void OnDetectorWifiChanged(int wf)
        {
            if (DetectorWifiChanged != null)
            {
                DetectorWifiChanged(wf);
            }
        }

        public event Action<int> DetectorWifiChanged_B;
        private void OnDetectorWifiChanged_B(int wf)
        {
            if (DetectorWifiChanged_B != null)
            {
                DetectorWifiChanged_B(wf);
            }
        }
        private void PANEL_INFO_WIFI_LEVEL_B(Object body)
        {
            try
            {
                int wifi = Convert.ToInt32(body);

                if (wifi != CurrentDetectorWifi_B)
                {
                    CurrentDetectorWifi_B = wifi;
                    Loggers.LogForHardwareAgent.info("PANEL_INFO_WIFI_LEVEL_B: " + body, strLogSource);
                }
                OnDetectorWifiChanged_B(CurrentDetectorWifi_B);
            }
            catch
            {
                Loggers.LogForHardwareAgent.error("PANEL_INFO_WIFI_LEVEL_B: " + body, strLogSource);
            }
        }
        #endregion
    }
}
