// Stand-in for the DICOM file reader of the ECOMP DICOM toolkit (DCMFileCLRDll). Not the vendor's
// code: it reads the header with the toolkit stand-in's Part 10 reader and fills the entities.
using System;
using System.Globalization;
using Belrorel.Library.DataModel;
using ECOMPDicomCLR;

namespace DCMFileCLRDll
{
    public class ClrDicomFile
    {
        /// <summary>
        /// Fills the given entities (any may be null) from the values present in the file's
        /// header; throws when the file can't be read.
        /// </summary>
        public void ReadFile(string fileName, BELROREL_WORK work, BELROREL_WORKREF workRef, BELROREL_VIEW view, BELROREL_LOCAL_IMAGE localImage)
        {
            DcmDataSet ds = DicomPart10File.Load(fileName, true).DataSet;
            DateTime date;

            if (work != null)
            {
                Text(ds, DcmTag.StudyID, v => work.StudyID = v);
                Text(ds, DcmTag.StudyInstanceUID, v => work.StudyInstanceUID = v);
                Text(ds, DcmTag.AccessionNumber, v => work.AccessionNum = v);
                Text(ds, DcmTag.StudyDescription, v => work.StudyDescription = v);
                Text(ds, DcmTag.Modality, v => work.Modality = v);
                Text(ds, DcmTag.SpecificCharacterSet, v => work.SpecificCharacterSet = v);
                Text(ds, DcmTag.ReferringPhysicianName, v => work.RefPhysician = v);
                Text(ds, DcmTag.PatientID, v => work.PatientID = v);
                Text(ds, DcmTag.PatientName, v => work.PatientName = v);
                Text(ds, DcmTag.PatientSex, v => work.PatientSex = v);
                Text(ds, DcmTag.PatientAge, v => work.PatientAge = v);
                Text(ds, DcmTag.OtherPatientIDs, v => work.OtherPatientID = v);
                Text(ds, DcmTag.OtherPatientNames, v => work.OtherPatientName = v);
                if (TryDateTime(ds, DcmTag.PatientBirthDate, 0, out date))
                    work.PatientDOB = date;
                if (TryDateTime(ds, DcmTag.StudyDate, DcmTag.StudyTime, out date))
                    work.StudyStartDatetime = date;
            }

            if (workRef != null)
            {
                Text(ds, DcmTag.StudyID, v => workRef.StudyID = v);
                Text(ds, DcmTag.PatientComments, v => workRef.PatientComments = v);
                Text(ds, DcmTag.StudyComments, v => workRef.StudyComments = v);
                Text(ds, DcmTag.PregnancyStatus, v => workRef.PregnancyStatus = v);
                Text(ds, DcmTag.RequestingPhysician, v => workRef.RequestingPhysician = v);
            }

            if (view != null)
            {
                Text(ds, DcmTag.StudyID, v => view.StudyID = v);
                Text(ds, DcmTag.SeriesInstanceUID, v => view.SeriesInstanceUID = v);
                Text(ds, DcmTag.StudyDescription, v => view.StudyDescription = v);
                Text(ds, DcmTag.SeriesDescription, v => view.ViewDescription = v);
                // The view and the workstation that the image-processing stand-in writes.
                Text(ds, Stubs.Imaging.DicomImageIO.ProtocolName, v => view.ViewID = v);
                Text(ds, Stubs.Imaging.DicomImageIO.AcquisitionDeviceProcessingDescription, v => view.Reserve1 = v);
                Text(ds, DcmTag.BodyPartExamined, v => view.BodyPart = v);
                if (ds.Contains(DcmTag.SeriesNumber))
                    view.SeriesNumber = (int)ds.GetNumber(DcmTag.SeriesNumber, view.SeriesNumber);
                view.KVP = (float)ds.GetNumber(DcmTag.KVP, view.KVP);
                view.MA = (float)ds.GetNumber(DcmTag.XRayTubeCurrent, view.MA);
                view.MS = (float)ds.GetNumber(DcmTag.ExposureTime, view.MS);
                view.MAS = (float)ds.GetNumber(DcmTag.Exposure, view.MAS);
                view.DAP = (float)ds.GetNumber(DcmTag.AreaDoseProduct, view.DAP);
                if (TryDateTime(ds, DcmTag.SeriesDate, DcmTag.SeriesTime, out date))
                    view.PerformedDatetime = date;
            }

            if (localImage != null)
            {
                localImage.ImageFileName = fileName;
                Text(ds, DcmTag.SeriesInstanceUID, v => localImage.SeriesInstanceUID = v);
                Text(ds, DcmTag.SOPInstanceUID, v => localImage.PrimarySopUID = v);
                Text(ds, DcmTag.ImageComments, v => localImage.Comments = v);
                if (ds.Contains(DcmTag.SeriesNumber))
                    localImage.SeriesNumber = (int)ds.GetNumber(DcmTag.SeriesNumber, localImage.SeriesNumber);
                if (ds.Contains(DcmTag.InstanceNumber))
                    localImage.ImageNumber = (short)ds.GetNumber(DcmTag.InstanceNumber, localImage.ImageNumber);
                if (TryDateTime(ds, DcmTag.ContentDate, DcmTag.ContentTime, out date))
                    localImage.CreatedDatetime = date;
                // The image this one was made from (e.g. the raw image of a processed one).
                var source = ds.GetSequence(DcmTag.SourceImageSequence);
                if (source != null && source.Count > 0)
                    localImage.SecondarySopUID = source[0].GetString(DcmTag.ReferencedSOPInstanceUID);
            }
        }

        private static void Text(DcmDataSet ds, uint tag, Action<string> set)
        {
            if (ds.Contains(tag))
                set(ds.GetString(tag));
        }

        /// <summary>A DA value, joined with the TM value when a time tag is given.</summary>
        private static bool TryDateTime(DcmDataSet ds, uint dateTag, uint timeTag, out DateTime value)
        {
            string text = ds.GetString(dateTag);
            if (timeTag != 0)
            {
                string time = ds.GetString(timeTag);
                int dot = time.IndexOf('.');
                text += (dot >= 0 ? time.Substring(0, dot) : time).PadRight(6, '0');
            }
            return DateTime.TryParseExact(text, timeTag != 0 ? "yyyyMMddHHmmss" : "yyyyMMdd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
        }
    }
}
