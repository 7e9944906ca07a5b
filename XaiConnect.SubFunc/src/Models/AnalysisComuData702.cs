/*
 * Parses a downloaded 702 byte stream into a list of measurement sessions. The input is cut into
 * 16-byte records; the last byte of each is passed as the expected sum and the first byte picks
 * the record kind. GetDataMeasure walks the records as a state machine: Header1 opens a session,
 * Header2 must follow it, Header3 to Header5 follow in order when present, Data records add
 * samples, and a Footer closes the session and stores it. The private per-kind methods fill the
 * current session object in place, and a final pass sets each session's peak concentration and
 * warning total. Any length, sum, order or kind error is logged and aborts the parse with false.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using System;
using System.Collections.Generic;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    /// <summary>
    /// 機能: ダウンロード系電文解析(702系)
    /// </summary>
    public class AnalysisComuData702
    {
        /// <summary>
        /// 共通インスタンス
        /// </summary>
        private AnalysisComuCommon Common;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="common"></param>
        public AnalysisComuData702(AnalysisComuCommon common)
        {
            // Every parse step below goes through this shared helper, so it must be set before
            // GetDataMeasure is called.
            this.Common = common;
        }

        /// <summary>
        /// ダウンロード系電文(702系)を解析する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="continuousList"></param>
        /// <returns></returns>
        public bool GetDataMeasure(byte[] data, out List<CommonXaiConnect.Class.DataInfo.Data702> continuousList)
        {
            // ret ends as the last sum-check or parser result, and every parser returns true, so a
            // completed loop yields true; empty input passes the modulo check (0 % 16 = 0) but
            // runs no iterations, so it returns false with an empty list.
            bool ret = false;
            // Tracks the kind of the last accepted record; starting at First means only a Header1
            // is accepted as the opening record.
            AnalysisDefine.StatusFlag sFlag = AnalysisDefine.StatusFlag.First;
            // Current session; it stays null until a Header1 arrives, and the order checks keep
            // every other record kind from reaching a parser before then.
            CommonXaiConnect.Class.DataInfo.Data702 data702 = null;
            // The out list exists before any check, so callers get an empty list, or the sessions
            // already closed, rather than null when false is returned early.
            continuousList = new List<CommonXaiConnect.Class.DataInfo.Data702>();

            if (data.Length % 16 != 0)
            {
                // Example: 48 bytes pass as three records, while 50 bytes (50 % 16 = 2) are
                // rejected before any parsing and the whole buffer is logged.
                this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisErrorLength_503, Info.Message.Message_D_analysisErrorLength_503, Info.Message.LogLevel_E_Analysis503, data);
                return false;
            }

            int count = data.Length / 16;
            // One buffer is reused for every record, so the parsers copy values out and must not
            // keep the array.
            byte[] record = new byte[16];
            sFlag = AnalysisDefine.StatusFlag.First;

            for(int i = 0; i <= count - 1; i++)
            {
                // Record i starts at byte i * 16, e.g. the third record (i = 2) copies bytes 32 to
                // 47.
                Array.Copy(data, i * 16, record, 0, 16);

                // サム値チェック
                ret = this.Common.CheckSum(record, 0, 15, record[15]);
                // A bad sum aborts the whole parse, unlike the 707 parser, which skips the record.
                if (ret == false)
                {
                    this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisCheckSumError_503, Info.Message.Message_D_analysisCheckSumError_503, Info.Message.LogLevel_E_Analysis503, record);
                    return false;
                }

                // Byte 0 selects the record kind; a value matching no case falls to the default
                // branch and ends the parse.
                switch((AnalysisDefine.DataClass702)record[0])
                {
                    case AnalysisDefine.DataClass702.Header1:
                        switch(sFlag)
                        {
                            case AnalysisDefine.StatusFlag.First:
                            case AnalysisDefine.StatusFlag.Data:
                            case AnalysisDefine.StatusFlag.Footer:
                                // A Header1 arriving in the Data state means the previous session
                                // had no footer, so it is stored before being replaced; after a
                                // Footer it is already stored, and from First there is none.
                                if (sFlag == AnalysisDefine.StatusFlag.Data)
                                {
                                    continuousList.Add(data702);    // 継続分の格納
                                }
                                // A fresh session with an empty sample list is made for every
                                // Header1, so sample ids restart at 1.
                                data702 = new CommonXaiConnect.Class.DataInfo.Data702();
                                data702.DataRecords = new List<CommonXaiConnect.Class.DataInfo.Data702Detail>();
                                ret = this.Analysis702Header1(record, ref data702);

                                sFlag = AnalysisDefine.StatusFlag.Header1;
                                break;
                            // Header1 is refused right after any header state, e.g. two Header1
                            // records in a row.
                            default:
                                this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisStepError_503, Info.Message.LogLevel_E_Analysis503, record);
                                return false;
                        }
                        break;
                    case AnalysisDefine.DataClass702.Header2:
                        // Each of Header2 to Header5 is accepted only directly after the header
                        // before it.
                        if(sFlag != AnalysisDefine.StatusFlag.Header1)
                        {
                            this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisH2StepError_503, Info.Message.LogLevel_E_Analysis503, record);
                            return false;
                        }
                        ret = this.Analysis702Header2(record, ref data702);
                        sFlag = AnalysisDefine.StatusFlag.Header2;
                        break;
                    case AnalysisDefine.DataClass702.Header3:
                        if (sFlag != AnalysisDefine.StatusFlag.Header2)
                        {
                            this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisH3StepError_503, Info.Message.LogLevel_E_Analysis503, record);
                            return false;
                        }
                        ret = this.Analysis702Header3(record, ref data702);
                        sFlag = AnalysisDefine.StatusFlag.Header3;
                        break;
                    case AnalysisDefine.DataClass702.Header4:
                        if (sFlag != AnalysisDefine.StatusFlag.Header3)
                        {
                            this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisH4StepError_503, Info.Message.LogLevel_E_Analysis503, record);
                            return false;
                        }
                        ret = this.Analysis702Header4(record, ref data702);
                        sFlag = AnalysisDefine.StatusFlag.Header4;
                        break;
                    case AnalysisDefine.DataClass702.Header5:
                        if (sFlag != AnalysisDefine.StatusFlag.Header4)
                        {
                            this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisH5StepError_503, Info.Message.LogLevel_E_Analysis503, record);
                            return false;
                        }
                        ret = this.Analysis702Header5(record, ref data702);
                        sFlag = AnalysisDefine.StatusFlag.Header5;
                        break;
                    case AnalysisDefine.DataClass702.Data:
                        switch (sFlag)
                        {
                            // Data may follow Header2 (short header set), Header5 (full header
                            // set) or another Data record; the Header1, Header3 and Header4 states
                            // are refused.
                            case AnalysisDefine.StatusFlag.Header2:
                            case AnalysisDefine.StatusFlag.Header5:
                            case AnalysisDefine.StatusFlag.Data:
                                ret = this.Analysis702Data(record, ref data702);
                                sFlag = AnalysisDefine.StatusFlag.Data;
                                break;
                            default:
                                this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisDataStepError_503, Info.Message.LogLevel_E_Analysis503, record);
                                return false;
                        }
                        break;
                    case AnalysisDefine.DataClass702.Footer:
                        switch (sFlag)
                        {
                            case AnalysisDefine.StatusFlag.Header2:
                            case AnalysisDefine.StatusFlag.Header5:
                            case AnalysisDefine.StatusFlag.Data:
                                ret = this.Analysis702Footer(record, ref data702);
                                sFlag = AnalysisDefine.StatusFlag.Footer;
                                // Sessions are stored only here, on the Data-to-Header1 path and
                                // at end of input; a session whose last record is a header is
                                // never stored.
                                continuousList.Add(data702);    // 継続分の格納
                                break;
                            default:
                                this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisStepError_503, Info.Message.Message_D_analysisFooterStepError_503, Info.Message.LogLevel_E_Analysis503, record);
                                return false;
                        }
                        break;
                    default:
                        this.Common.OutputErrorLogBytes(Info.Message.Message_E_analysisErrorLengthNo_503, Info.Message.Message_D_analysisErrorLengthNo_503, Info.Message.LogLevel_E_Analysis503, record);
                        return false;
                }
            }

            // Input that ends inside the samples still yields that session, with no end time set
            // by a footer.
            if(sFlag == AnalysisDefine.StatusFlag.Data)
            {
                continuousList.Add(data702);    // 継続分の格納
            }

            // Peak and warning totals are computed only after all sessions are collected.
            this.WriteData702LoggingOutput(ref continuousList);

            return ret;
        }

        /// <summary>
        /// 702電文ヘッダ１解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Header1(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            // キー
            getDat.Key = Common.LittleToDateBcd(recvData, 1);
            // A key equal to the DateKeyError marker is replaced by ERROR_ plus the current time
            // to the millisecond, i.e. ERROR_ followed by 17 digits.
            if (getDat.Key.Equals(Info.Message.DateKeyError))
            {
                getDat.Key = string.Format("ERROR_{0}", DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                // The 150 ms pause makes the next generated error key carry a later millisecond
                // stamp, keeping error keys distinct within one parse.
                System.Threading.Thread.Sleep(150);
            }

            // 測定開始日時
            getDat.StartDateTime = Common.LittleToDateTimeStringBcd(recvData, 1);

            // モニタ間隔
            getDat.LoggingIntervalMonitoring = recvData[7];

            // アラーム間隔
            getDat.LoggingIntervalAlarm = recvData[8];

            // ガス種
            getDat.GasKindId = recvData[9];

            // The start time is decoded from the same offset 1 as the key, and bytes 7, 8 and 9
            // are stored as raw values without range checks.
            return true;
        }

        /// <summary>
        /// 702電文ヘッダ２解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Header2(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            // 始点GPS位置(緯度)
            getDat.Latitude = Common.GetLatLon(recvData, 1);

            // 始点GPS位置(経度)
            getDat.Longitude = Common.GetLatLon(recvData, 5);

            // Latitude and longitude are decoded from offsets 1 and 5; the result is always true.
            return true;
        }

        /// <summary>
        /// 702電文ヘッダ３解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Header3(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            // 防爆係わり最終動作確認試験結果
            getDat.FinalBumpTestResult = recvData[1];

            // 防爆係わり最終動作確認試験日時
            getDat.FinalBumpTestDate = Common.LittleToDateTimeStringBcd(recvData, 2);
            // When the bump test date decodes to the DateKeyErrorYear marker, the test counts as
            // not done and its result byte is overridden with -1.
            if (getDat.FinalBumpTestDate.Equals(Info.Message.DateKeyErrorYear))
            {
                // 0の場合未実施
                getDat.FinalBumpTestResult = -1;
            }

            // 最終校正結果
            getDat.FinalProofreadingResult = recvData[8];

            // 最終校正日時
            getDat.FinalProofreadingDate = Common.LittleToDateTimeStringBcd(recvData, 9);

            // Layout: a result at byte 1 with its date from byte 2, and a second result at byte 8
            // with its date from byte 9.
            return true;
        }

        /// <summary>
        /// 702電文ヘッダ４解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Header4(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            // 第1ガス最終校正結果
            getDat.Gas1FinalProofreadingResult = recvData[1];

            // 第1ガス最終校正日時
            getDat.Gas1FinalProofreadingDate = Common.LittleToDateTimeStringBcd(recvData, 2);

            // 第2ガス最終校正結果
            getDat.Gas2FinalProofreadingResult = recvData[8];

            // 第2ガス最終校正日時
            getDat.Gas2FinalProofreadingDate = Common.LittleToDateTimeStringBcd(recvData, 9);

            // Same result-then-date layout as Header3, for the first and second gas.
            return true;
        }

        /// <summary>
        /// 702電文ヘッダ５解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Header5(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            // ポンプ調整結果
            getDat.PumpFinalProofreadingResult = recvData[1];

            // ポンプ調整日時
            getDat.PumpFinalProofreadingDate = Common.LittleToDateTimeStringBcd(recvData, 2);

            // Only the result at byte 1 and the date from byte 2 are read; the rest of the record
            // is ignored.
            return true;
        }

        /// <summary>
        /// 702電文データ解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Data(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            int offset = 0;

            // All samples in one record share this time, decoded once from offset 1.
            string logTime = Common.LittleToTimeStringBcd(recvData, 1);

            // Byte 14 is added to the session's running warning count before the samples are read,
            // so it counts even when the first sample slot holds the end marker.
            getDat.WarningCount += recvData[14];

            // Up to five 2-byte samples sit at offsets 4, 6, 8, 10 and 12 (i = 4 gives 4 + 8 =
            // 12); the first byte holds concentration and sensitivity, the second holds
            // temperature.
            for (int i = 0; i < 5; i++)
            {
                // 初期値準備
                offset = 4 + (i * 2);

                // 濃度値と終了と判断するとき
                if (recvData[offset] == 0xFF && recvData[offset + 1] == 0xFF)
                {
                    // An FF FF pair ends the record and later slots are not read, e.g. a marker at
                    // offset 8 leaves only two samples.
                    return true;
                }

                // 格納部
                CommonXaiConnect.Class.DataInfo.Data702Detail dataDetail = new CommonXaiConnect.Class.DataInfo.Data702Detail();

                // 連番
                dataDetail.Id = getDat.DataRecords.Count + 1;

                // 時刻
                dataDetail.AlertTime = logTime;

                // 濃度値
                dataDetail.ConcentrationLevel = Common.GetBytePartReverse(recvData[offset], 0, 2);

                // 感度値
                dataDetail.SensitivityLevel = Common.GetBytePartReverse(recvData[offset], 3, 5);

                // 温度
                dataDetail.Temperature = Common.GetTemperature(recvData[offset + 1]);

                // データ追加
                getDat.DataRecords.Add(dataDetail);
            }

            // Reached when all five slots hold samples; ids stay sequential across records because
            // each is the session's current count plus one, e.g. 7 stored samples give the next id
            // 8.
            return true;
        }

        /// <summary>
        /// 702電文フッタ解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">格納データ</param>
        /// <returns>解析結果</returns>
        private bool Analysis702Footer(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data702 getDat)
        {
            // 測定終了日時
            getDat.EndDateTime = Common.LittleToDateTimeStringBcd(recvData, 1);

            // Only the end time at offset 1 is read; storing the session is left to the caller.
            return true;
        }

        /// <summary>
        /// Data702のリストにピーク値と警報回数を設定する
        /// </summary>
        /// <param name="data702List"></param>
        private void WriteData702LoggingOutput(ref List<CommonXaiConnect.Class.DataInfo.Data702> data702List)
        {
            // Each session's peak is the largest ConcentrationLevel among its samples.
            foreach (var session in data702List)
            {
                // Starting from 0 means a session with no samples, or only values of 0 or below,
                // gets peak 0; levels 3, 7, 5 give 7.
                int peekLevel = 0;
                foreach (var detail in session.DataRecords)
                {
                    if (peekLevel < detail.ConcentrationLevel)
                    {
                        peekLevel = detail.ConcentrationLevel;
                    }
                }

                // The session's warning calculation runs after WarningCount has accumulated byte
                // 14 from every one of its Data records.
                session.PeekLevel = peekLevel;
                // 警報回数のセット
                session.SetWarningCountCalc();
            }
        }
    }
}
