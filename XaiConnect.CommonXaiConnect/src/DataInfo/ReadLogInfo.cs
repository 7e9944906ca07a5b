/*
 * Reports the outcome of one log read, whether through Comu or from a File. It records the file
 * name, detector serial number, counts of records read and overlapping, and the failure text.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class ReadLogInfo
    {
        public enum ReadTypes
        {
            Comu,
            File
        }

        public bool Result { get; set; }
        public ReadTypes ReadType { get; set; }
        public string FileName { get; set; }
        public string DetectorSN { get; set; }
        public int ReadCount { get; set; }
        public int OverlapCount { get; set; }
        public string FailureError { get; set; }
    }
}
