// Stand-in for the ECOMP DICOM toolkit (ECOMPDicomCLR): reading and updating the tags of DICOM
// files. Not the vendor's code. The measurement block is kept in the private group 0029 under the
// creator "ECOMP MEASUREMENT": (0029,1010) LT holds the PostItText XML; the pixel spacing is the
// standard (0028,0030).
using System;
using System.Globalization;

namespace ECOMPDicomCLR
{
    [Serializable]
    public class MeasurementItemRef
    {
        /// <summary>The calibration/measurement annotation as XML (Begin/End points).</summary>
        public string PostItText { get; set; }

        /// <summary>Row and column spacing in mm, "row\column".</summary>
        public string PixelSpacing { get; set; }
    }

    [Serializable]
    public class ImageInfoRef
    {
        public string SOPInstanceUID { get; set; }
    }

    public static class DICOMUtilityRef
    {
        /// <summary>
        /// Writes the patient and study values of a worklist item into the file; null values are
        /// left as they are, empty ones are written empty.
        /// </summary>
        public static bool UpdateDicomFileStudyInfo(string fileName, ModalityWorklistItemRef item)
        {
            return Update(fileName, ds =>
            {
                Set(ds, DcmTag.StudyInstanceUID, item.StudyInstanceUID);
                Set(ds, DcmTag.AccessionNumber, item.AccessionNumber);
                Set(ds, DcmTag.PatientID, item.PatientID);
                Set(ds, DcmTag.PatientName, item.PatientName);
                Set(ds, DcmTag.PatientAge, item.PatientAge);
                Set(ds, DcmTag.PatientBirthDate, item.PatientBirthDate);
                Set(ds, DcmTag.PatientSex, item.PatientSex);
                Set(ds, DcmTag.OtherPatientIDs, item.OtherPatientIDs);
                Set(ds, DcmTag.OtherPatientNames, item.OtherPatientNames);
                Set(ds, DcmTag.StudyDescription, item.RequestedProcedureDescription);
                Set(ds, DcmTag.RequestedProcedureDescription, item.RequestedProcedureDescription);
                Set(ds, DcmTag.PatientComments, item.PatientComments);
                Set(ds, DcmTag.StudyComments, item.StudyComments);
                Set(ds, DcmTag.RequestingPhysician, item.RequestingPhysician);
                Set(ds, DcmTag.ReferringPhysicianName, item.ReferringPhysicianName);
                // Pregnancy status is a coded number (1 not pregnant ... 4 unknown).
                ushort pregnancy;
                if (ushort.TryParse(item.PregnancyStatus, NumberStyles.Integer, CultureInfo.InvariantCulture, out pregnancy))
                    ds.SetString(DcmTag.PregnancyStatus, item.PregnancyStatus);
            });
        }

        public static bool UpdateDicomFileImageNumber(string fileName, int imageNumber)
        {
            return Update(fileName, ds => ds.SetString(DcmTag.InstanceNumber, imageNumber.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>Moves a stitched image into the given study.</summary>
        public static bool UpdateStitchImageInfo(string fileName, string studyId, string studyInstanceUid)
        {
            return Update(fileName, ds =>
            {
                Set(ds, DcmTag.StudyID, studyId);
                Set(ds, DcmTag.StudyInstanceUID, studyInstanceUid);
            });
        }

        /// <summary>The measurement block of the file, or null when the file can't be read.</summary>
        public static MeasurementItemRef GetMeasurementInfoFromDicomFile(string fileName)
        {
            try
            {
                DcmDataSet ds = DicomPart10File.Load(fileName, true).DataSet;
                bool ours = ds.GetString(DcmTag.MeasurementCreator) == DcmTag.MeasurementCreatorName;
                return new MeasurementItemRef
                {
                    PostItText = ours ? ds.GetString(DcmTag.PostItText) : string.Empty,
                    PixelSpacing = ds.GetString(DcmTag.PixelSpacing)
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Writes the non-null values of the measurement item into the file.</summary>
        public static bool SetMeasurementInfoToDicomFile(string fileName, MeasurementItemRef item)
        {
            return Update(fileName, ds =>
            {
                Set(ds, DcmTag.PixelSpacing, item.PixelSpacing);
                if (item.PostItText != null)
                {
                    ds.SetString(DcmTag.MeasurementCreator, DcmTag.MeasurementCreatorName);
                    ds.SetString(DcmTag.PostItText, item.PostItText);
                }
            });
        }

        /// <summary>The identity of the image in the file; its values are null when it can't be read.</summary>
        public static ImageInfoRef GetImageInfoFromDicomFile(string fileName)
        {
            var info = new ImageInfoRef();
            try
            {
                info.SOPInstanceUID = DicomPart10File.Load(fileName, true).DataSet.GetString(DcmTag.SOPInstanceUID);
            }
            catch (Exception)
            {
                info.SOPInstanceUID = null;
            }
            return info;
        }

        private static void Set(DcmDataSet ds, uint tag, string value)
        {
            if (value != null)
                ds.SetString(tag, value);
        }

        private static bool Update(string fileName, Action<DcmDataSet> change)
        {
            try
            {
                DicomPart10File file = DicomPart10File.Load(fileName, false);
                change(file.DataSet);
                file.Save(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
