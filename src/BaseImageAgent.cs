/*
 * Declares the common base for image agents. Subclasses receive the image processing control, the
 * process parameters, and the DICOM and view proxies, all set once in the constructor. They must
 * implement reading, saving, save-as, dual-energy saving, technical-parameter update, cancel and
 * storage-path lookup.
 */
using System;
using Belrorel.Library.DataModel;
using Belrorel.Library.MiniControl;
using Belrorel.Library.MVC.Model;
using PureMVC.Interfaces;
using Belrorel.Library.MVC;
using Belrorel.Library.CommonLib;
using ImageProc;


namespace Belrorel.Library.MVC
{
    public abstract class BaseImageAgent
    {
        public Action UpdatePatientName;
        protected readonly Model.DicomProxy m_DicomProxy;
        protected readonly Model.ViewProxy m_ViewProxy;
        protected readonly string strLogSource;
        protected readonly ImageProcControl m_ImgProcCtrl;
        protected readonly Belrorel.Library.DataModel.BELROREL_PROCESS_PARAMETER m_ProcessParameter;

        /// <summary>
        /// strLogSource takes the runtime type name, so a subclass logs under its own name. The
        /// proxies are fetched with as, so each field is null if the facade holds no proxy of that
        /// type.
        /// </summary>
        protected BaseImageAgent(ImageProcControl ctrl, Belrorel.Library.DataModel.BELROREL_PROCESS_PARAMETER parameter)
        {
            strLogSource = this.GetType().Name;
            m_ImgProcCtrl = ctrl;
            m_ProcessParameter = parameter;
            m_DicomProxy = MyFacade.getInstance().RetrieveProxy(Model.DicomProxy.NAME) as Model.DicomProxy;
            m_ViewProxy = MyFacade.getInstance().RetrieveProxy(Model.ViewProxy.NAME) as Model.ViewProxy;
        }
        public abstract void Read();
        public abstract string Save();
        public abstract string SaveAs();
        public abstract string  DualEnergySave();
        public abstract void UpdateTechnicalParam();
        public abstract void Cancel(params string[] reason);
        public abstract string GetImageStoragePath();

    }
}
