using System.Collections;
using System.Management;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// The WMI classes the console reads.
    /// </summary>
    public enum WMIPath
    {
        /// <summary>Win32_OperatingSystem</summary>
        OperatingSystem,
        /// <summary>Win32_Processor</summary>
        Processor,
        /// <summary>Win32_NetworkAdapterConfiguration</summary>
        NetEnable
    }

    /// <summary>
    /// Reads all instances of one WMI class (a Windows service) into MocList, one Hashtable of
    /// property name to value per instance; wmi[0, "Caption"] reads a property of the first.
    /// </summary>
    public class WMI
    {
        private readonly ArrayList m_MocList = new ArrayList();

        public WMI(WMIPath path)
        {
            using (ManagementClass mc = new ManagementClass(GetClassName(path)))
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (ManagementBaseObject mo in moc)
                {
                    Hashtable properties = new Hashtable();
                    foreach (PropertyData property in mo.Properties)
                    {
                        properties[property.Name] = property.Value;
                    }
                    m_MocList.Add(properties);
                    mo.Dispose();
                }
            }
        }

        /// <summary>
        /// One Hashtable per instance.
        /// </summary>
        public ArrayList MocList
        {
            get { return m_MocList; }
        }

        /// <summary>
        /// The property of the instance at index; null when the property is not there.
        /// </summary>
        public object this[int index, string propertyName]
        {
            get { return ((Hashtable)m_MocList[index])[propertyName]; }
        }

        private static string GetClassName(WMIPath path)
        {
            switch (path)
            {
                case WMIPath.OperatingSystem:
                    return "Win32_OperatingSystem";
                case WMIPath.Processor:
                    return "Win32_Processor";
                default:
                    return "Win32_NetworkAdapterConfiguration";
            }
        }
    }
}
