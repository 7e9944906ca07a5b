/*
 * Runs the host side of a firmware update over the serial link. It loads the image file, checks
 * each device reply (start, erase, write, verify, reset), builds one write packet per 256-byte
 * sector, builds a verify checksum, and decides whether a retry may start. All progress lives in
 * one FirmwareInfo: ReadFile fills FileData, the start-reply parser receives it by ref, and
 * FileDataIdx is the write cursor. FileDataIdx moves only through NextFileDataIdx or a reset in
 * CanRetry. ReadFile must succeed before GetDataFirmwareStart, because the size check reads
 * FileData. Every reply check returns false and leaves a message id in msgDispInfo for display.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using System.IO;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    public class ComuSerialPortFirmware
    {
        /// <summary>
        /// Returns the same object as the private field, so changes made through Info and through
        /// info are the same state.
        /// </summary>
        public FirmwareInfo Info { get { return info; } }

        /// <summary>
        /// Passed by ref to the start-reply parser, so that parser can update it before
        /// GetDataFirmwareStart compares the image length with AddressSize.
        /// </summary>
        private FirmwareInfo info = new FirmwareInfo();

        private AppInfo appInfo = null;

        private CommonLibrary comuLog = null;

        private MessageDispInfo msgDispInfo = null;

        private AnalysisComuData analysisData = null;

        private AnalysisComuCommon analysisCommon = null;

        /// <summary>
        /// Payload bytes per write packet; NextFileDataIdx advances the cursor by this amount.
        /// </summary>
        private const int FIRMWARE_SECTOR_SIZE = 256;

        /// <summary>
        /// Padding byte used for two things: the tail of a short last sector and, in the verify
        /// sum, each address between the file end and AddressSize.
        /// </summary>
        private const byte FIRMWARE_FILLING_VALUE = 0xFF;

        /// <summary>
        /// Only this many low-order bytes of the little-endian address open each packet, e.g.
        /// 0x012345 gives 45 23 01.
        /// </summary>
        private const int ByteAddress = 3;

        /// <summary>
        /// Write payloads are padded to a multiple of this length.
        /// </summary>
        private const int ByteFirmware = 4;

        public ComuSerialPortFirmware(AppInfo appInfo, CommonLibrary comuLog, MessageDispInfo msgDispInfo)
        {
            this.appInfo = appInfo;
            this.comuLog = comuLog;
            this.analysisData = new AnalysisComuData(this.comuLog);
            this.analysisCommon = new AnalysisComuCommon(this.comuLog);
            this.msgDispInfo = msgDispInfo;
        }

        /// <summary>
        /// Reads the whole file named by Info.FileName into memory. Any exception, such as a
        /// missing file or denied access, is turned into false with IDS_LOG_FIRMWARE_READ_NG, and
        /// FileData is left unchanged.
        /// </summary>
        public bool ReadFile()
        {
            FileStream fs = null;
            try
            {
                using (fs = new FileStream(Info.FileName, FileMode.Open, FileAccess.Read))
                {
                    byte[] fileData = new byte[fs.Length];
                    fs.Read(fileData, 0, fileData.Length);
                    fs.Close();

                    Info.FileData = fileData;
                }
            }
            catch
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_FIRMWARE_READ_NG;

                return false;
            }
            finally
            {
                // fs stays null only when the constructor threw; calling Close again on a stream
                // that is already disposed does nothing.
                if (fs != null) { fs.Close(); }
            }
            return true;
        }

        /// <summary>
        /// Checks in fixed order: frame parse failure, then NAK, then busy, then image size; the
        /// size check only runs on a well-formed, accepted reply.
        /// </summary>
        public bool GetDataFirmwareStart(byte[] data)
        {
            int errorValue = 0;
            if (!analysisData.GetDataFirmwareStart(data, ref info, out errorValue))
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgNak)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgBusy)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_BUSY_NG;

                return false;
            }
            else if (Info.FileData.Length > Info.AddressSize)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_FIRMWARE_SIZE_NG;
                // Pushing RetryIdx up to RetryCount makes CanRetry return false, so an image that
                // is too large is never retried.
                Info.RetryIdx = Info.RetryCount;

                return false;
            }
            return true;
        }

        /// <summary>
        /// A busy reply to erase gets its own erase message rather than the generic busy message
        /// used for start.
        /// </summary>
        public bool GetDataFirmwareElase(byte[] data)
        {
            int errorValue = 0;
            if (!analysisData.GetDataFirmwareElase(data, out errorValue))
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgNak)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgBusy)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_ELASE_NG;

                return false;
            }
            return true;
        }

        /// <summary>
        /// NgFace is checked only after NAK and busy; any other error value counts as success.
        /// </summary>
        public bool GetDataFirmwareWrite(byte[] data)
        {
            int errorValue = 0;
            if (!analysisData.GetDataFirmwareWrite(data, out errorValue))
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgNak)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgBusy)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgFace)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_ELASE_NG;

                return false;
            }
            return true;
        }

        public bool GetDataFirmwareVerify(byte[] data)
        {
            int sum = 0;
            int errorValue = 0;
            // The returned sum is not compared here; only the NgVerify error value decides the
            // result.
            if (!analysisData.GetDataFirmwareVerify(data, out sum, out errorValue))
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgVerify)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_NG;

                return false;
            }
            return true;
        }

        public bool GetDataReset(byte[] data)
        {
            int errorValue = 0;
            if (!analysisData.GetDataReset(data, out errorValue))
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;

                return false;
            }
            else if (errorValue == (int)AnalysisError.NgVerify)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_EXE_NG;

                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one packet at the current cursor without moving it, so calling it again resends
        /// the same sector. Example: AddressStart 0x1000 and FileDataIdx 512 give AddressNext
        /// 0x1200 and a packet of 3 + 256 = 259 bytes.
        /// </summary>
        public byte[] MakeFirmwareWriteData()
        {
            byte[] fileData = MakeFileData();
            int lenData = ByteAddress + fileData.Length;
            Info.AddressNext = Info.AddressStart + Info.FileDataIdx;
            byte[] adrData = analysisCommon.LittleGetBytes(Info.AddressNext);
            byte[] data = new byte[lenData];
            System.Buffer.BlockCopy(adrData, 0, data, 0, ByteAddress);
            System.Buffer.BlockCopy(fileData, 0, data, ByteAddress, fileData.Length);

            return data;
        }

        public void NextFileDataIdx()
        {
            // Nothing here checks against the file length; the caller decides when the whole image
            // has been sent.
            Info.FileDataIdx += FIRMWARE_SECTOR_SIZE;
        }

        public byte[] MakeFirmwareVerifyData()
        {
            // The cast keeps only the low 16 bits of the sum, e.g. 0x01234567 becomes 0x4567
            // before it is turned into bytes.
            return analysisCommon.LittleGetBytes((short)(MakeFirmwareVerifyFileSum()));
        }

        /// <summary>
        /// RetryIdx counts attempts and RetryTotalIdx counts retry sequences; each is limited by
        /// RetryCount. The total grows only on the first retry of a sequence (RetryIdx 0). Example
        /// with RetryCount 3: the first call sets both to 1. A successful call rewinds the cursor
        /// and address so the image is written again from its start.
        /// </summary>
        public bool CanRetry()
        {
            if (Info.RetryCount <= Info.RetryIdx) { return false; }
            else if (Info.RetryCount <= Info.RetryTotalIdx) { return false; }
            if (Info.RetryIdx == 0) { Info.RetryTotalIdx++; }
            Info.RetryIdx++;

            Info.FileDataIdx = 0;
            Info.AddressNext = Info.AddressStart;
            return true;
        }

        private byte[] MakeFileData()
        {
            // バッファサイズ計算
            int dataSize = FIRMWARE_SECTOR_SIZE;
            // Only the last sector can be shorter than FIRMWARE_SECTOR_SIZE.
            if ((Info.FileData.Length) - Info.FileDataIdx < FIRMWARE_SECTOR_SIZE)
            {
                dataSize = Info.FileData.Length - Info.FileDataIdx;
            }

            // 穴埋め計算
            int fillingSize = dataSize % ByteFirmware;
            // Example: 1030-byte file with FileDataIdx 1024 gives dataSize 6; 6 % 4 = 2, so 2
            // bytes of 0xFF are added and the array is 8 bytes long.
            if (fillingSize != 0)
            {
                fillingSize = ByteFirmware - fillingSize;
            }

            // ファイルデータ作成
            byte[] lData = new byte[dataSize + fillingSize];
            System.Buffer.BlockCopy(Info.FileData, Info.FileDataIdx, lData, 0, dataSize);

            // 空きを埋める
            for (int i = 0; i < fillingSize; i++)
            {
                lData[dataSize + i] = FIRMWARE_FILLING_VALUE;
            }
            return lData;
        }

        /// <summary>
        /// Sums the whole target area as if every byte after the file held 0xFF. Example:
        /// AddressSize 1024 and a 1000-byte file add 24 × 255 = 6120 to the file sum. A file larger
        /// than the area adds nothing, but GetDataFirmwareStart already rejects that case.
        /// </summary>
        private int MakeFirmwareVerifyFileSum()
        {
            // ファイルのチェックサム計算
            int sum = GetFileSum();

            // ファイルの空きをチェックサムに追加
            int fillingSize = Info.AddressSize - Info.FileData.Length;
            for (int i = 0; i < fillingSize; i++)
            {
                sum += FIRMWARE_FILLING_VALUE;
            }
            return sum;
        }

        private int GetFileSum()
        {
            int sum = 0;
            // Each byte is added as an unsigned value from 0 to 255, so the int sum never goes
            // negative.
            for (int i = 0; i < Info.FileData.Length; i++)
            {
                sum += Info.FileData[i];
            }
            return sum;
        }
    }
}
