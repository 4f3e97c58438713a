// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): C-ECHO. Not the vendor's code: a node is
// reachable when its host is this machine and the folder that stands for it exists.
using System.IO;
using BELROREL.PPACS;

namespace ECOMPDicomCLR
{
    public class DICOMEchoRef
    {
        public int Send(string strHostIP, string strHostPort, string strCallingAETitle, string strCalledAETitle)
        {
            string folder = GlobalData.GetNodeFolder(strHostIP, strCalledAETitle);
            bool reachable = folder != null && Directory.Exists(folder);
            DicomLog.Write(DicomLog.QueryLog, "C-ECHO {0} -> {1}@{2}:{3}: {4}", strCallingAETitle, strCalledAETitle,
                strHostIP, strHostPort, reachable ? "success" : "failed");
            return reachable ? DicomStatus.Success : DicomStatus.Failed;
        }
    }
}
