/*
 * Splits a byte buffer received from the type-304 gas detector into fixed 16-byte records and
 * rebuilds a list of Data304 measurements from them. GetDataMeasure checks each record's checksum
 * and reads the class code in byte 0. A small state machine accepts Header1, then Header2, then
 * any number of data records, then an optional footer. Each accepted record goes to one private
 * parser that fills the measurement being built, and finished measurements are appended to the
 * output list. CheckDate then drops later measurements whose key repeats an earlier one, and all
 * decoding, checksum and logging go through the shared AnalysisComuCommon instance.
 */
using System;
using System.Collections.Generic;

using PeltaLio.XaiConnect.SubFunc.Class.Models;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    /// <summary>
    /// XAIで使用する機器への受信データの変換クラス
    /// 機器：ガス濃度計 ガステクター304型
    /// </summary>
    public class AnalysisComuData304
    {
        #region "メンバ変数"
        /// <summary>
        /// Shared helper that supplies decoding, checksum and error logging for every parsing step;
        /// it is only assigned in the constructor.
        /// </summary>
        private AnalysisComuCommon s_Common;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="common">私用する機器共通クラス</param>
        public AnalysisComuData304(AnalysisComuCommon common)
        {
            this.s_Common = common;
        }
        #endregion

        #region "機器測定データ"
        /// <summary>
        /// 機器測定データ受取り
        /// </summary>
        /// <param name="data">機器受信データ</param>
        /// <param name="continuousList">整列済測定データ</param>
        /// <returns></returns>
        public Boolean GetDataMeasure(byte[] data, out List<Data304> continuousList)
        {
            // Holds the result of the last checksum or parse call and is what the method returns,
            // so an empty buffer skips the loop and returns false with an empty list.
            Boolean ret = false;
            // Parser state, meaning the class of the last accepted record; First means nothing has
            // been read yet, and the switch below uses it to reject records that arrive out of
            // order.
            AnalysisDefine.StatusFlag sts = AnalysisDefine.StatusFlag.First;
            // Measurement being assembled: created on each Header1 and filled in place by the
            // parsers until it is added to the list.
            Data304 data_org = null;

            // 初期化
            continuousList = new List<Data304>();

            // 受信データはレコード長の整数倍に並んでいるかチェック
            if ((data.Length % 16) != 0)
            {
                // The whole buffer is logged and nothing is parsed; for example a 40-byte buffer
                // leaves a remainder of 8 and is rejected here.
                this.s_Common.OutputErrorLogBytes(XaiConnect.SubFunc.Resources.SubFuncString.Comu_CheckSumError,
                                16.ToString(),
                                XaiConnect.SubFunc.Resources.SubFuncString.MessageResize, data);
                return ret;
            }

            // Number of whole records; a 48-byte buffer gives 3 records, at offsets 0, 16 and 32.
            Int32 counts = data.Length / 16;
            // One buffer is reused for every record and is overwritten on each pass of the loop.
            Byte[] record = new Byte[16];
            sts = AnalysisDefine.StatusFlag.First;

            for (Int32 i = 0; i <= counts - 1; i++)
            {
                // 記録単位のデータ抽出
                Array.Copy(data, (i * 16), record, 0, 16);

                //レコードSUM値の有効性チェック
                ret = this.s_Common.CheckSum(record, 0, 16 - 1, record[16 - 1]);

                // The last byte of the record is passed to CheckSum as the expected value. On a
                // mismatch this record is logged and parsing stops, so the out list keeps only
                // measurements completed earlier and CheckDate is not applied.
                if (ret == false)
                {
                    this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_SumCheckError,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_SumCheckText1,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                    return ret;
                }

                // Byte 0 selects the record class; any value outside the four handled classes
                // falls to the default branch and stops parsing.
                switch ((AnalysisDefine.DataClass304)record[0])
                {
                    case AnalysisDefine.DataClass304.Header1:

                        switch (sts)
                        {
                            case AnalysisDefine.StatusFlag.First:
                            case AnalysisDefine.StatusFlag.Data:
                            case AnalysisDefine.StatusFlag.Footer:
                                // A measurement that ended without a footer is still pending when
                                // the next Header1 arrives, so it is saved here. After Footer it
                                // was already added, and after First there is nothing to save.
                                // Header1 and Header2 states fall to the default branch, so
                                // headers repeated without data are rejected.
                                if (sts == AnalysisDefine.StatusFlag.Data)
                                {
                                    continuousList.Add(data_org);
                                }

                                data_org = new Data304();
                                // The detail list is created here so that GetDataSub1 can number
                                // each entry from its count.
                                data_org.DataRecords = new List<Data304Detail>();
                                // ヘッダー１解析
                                ret = GetHeader1_304(record, ref data_org);

                                sts = AnalysisDefine.StatusFlag.Header1;
                                break;
                            default:
                                this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                                return false;
                        }
                        break;
                    case AnalysisDefine.DataClass304.Header2:

                        // Header2 is accepted only immediately after Header1.
                        if (sts != AnalysisDefine.StatusFlag.Header1)
                        {
                            this.s_Common.OutputErrorLogBytes(
                                             XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                             XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader2,
                                             XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                             record);
                            return false;
                        }
                        // ヘッダー２解析
                        ret = GetHeader2_304(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Header2;
                        break;
                    case AnalysisDefine.DataClass304.Data:

                        // Data records may follow Header2 or another data record; each one appends
                        // one detail to the current measurement.
                        switch (sts)
                        {
                            case AnalysisDefine.StatusFlag.Header2:
                            case AnalysisDefine.StatusFlag.Data:
                                break;
                            default:
                                this.s_Common.OutputErrorLogBytes(
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader2,
                                                XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                                record);
                                return false;
                        }

                        // データ解析１
                        ret = GetDataSub1(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Data;
                        break;
                    case AnalysisDefine.DataClass304.Footer:

                        // A footer closes the measurement after Header2 or data, so a measurement
                        // with no data records is allowed. A footer straight after Header1 or a
                        // second footer is rejected.
                        switch (sts)
                        {
                            case AnalysisDefine.StatusFlag.Header2:
                            case AnalysisDefine.StatusFlag.Data:
                                break;
                            default:
                                this.s_Common.OutputErrorLogBytes(
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader,
                                                XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                                record);
                                return false;
                        }

                        // フッター解析
                        ret = GetDataSub2(record, ref data_org);

                        // After Footer only Header1 is accepted next, so each measurement gets at
                        // most one footer.
                        sts = AnalysisDefine.StatusFlag.Footer;

                        // 最終レコード
                        continuousList.Add(data_org);
                        break;
                    default:
                        this.s_Common.OutputErrorLogBytes(
                                        XaiConnect.SubFunc.Resources.SubFuncString.Comu_SumCheckError,
                                        XaiConnect.SubFunc.Resources.SubFuncString.Comu_SumCheckText2,
                                        XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                        record);
                        return false;
                }
            }

            // A pending measurement is saved at the end only if its last record was data; one that
            // stopped after Header1 or Header2 is discarded.
            if (sts == AnalysisDefine.StatusFlag.Data)
            {
                // 最終レコード
                continuousList.Add(data_org);
            }

            // 時刻の重複確認
            CheckDate(ref continuousList);

            // When at least one record was read, this value comes from the last parser, and every
            // parser in this class returns true.
            return ret;
        }

        /// <summary>
        /// ヘッダー方メソッド(ID)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data304セット</param>
        private Boolean GetHeader1_304(byte[] value, ref Data304 data)
        {
            // Key and StartDateTime are both decoded from the bytes starting at offset 1, through
            // two different helpers.
            data.Key = this.s_Common.LittleToDateBcd(value, 1);
            if (data.Key.Equals(XaiConnect.SubFunc.Resources.SubFuncString.Text_IdZero))
            {
                // When the decoded key matches the Text_IdZero resource, a substitute key is built
                // from the Text_Id resource and the current time to the millisecond.
                data.Key = XaiConnect.SubFunc.Resources.SubFuncString.Text_Id + System.DateTime.Now.ToString("yyyyMMddHHmmss.fff");
                // The 150 ms pause gives the next substitute key a later timestamp, so CheckDate
                // does not remove two such measurements as duplicates.
                System.Threading.Thread.Sleep(150);
            }

            //計測開始時刻
            data.StartDateTime = this.s_Common.LittleToDateTimeStringBcd(value, 1);
            // 記録種別
            data.LogKind = value[7];

            // 曜日
            data.DayNo = value[8];

            // ＦＷバージョン
            data.FWVersion = this.s_Common.LittleToUInt16(value, 9);

            return true;
        }

        /// <summary>
        /// ヘッダー方メソッド(BumpTest)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data304セット</param>
        private Boolean GetHeader2_304(byte[] value, ref Data304 data)
        {
            data.FinalBumpTestResult = value[1];
            data.FinalBumpTestDate = this.s_Common.LittleToDateTimeStringBcd(value, 2);
            if (data.FinalBumpTestDate.Equals(XaiConnect.SubFunc.Resources.SubFuncString.Text_TestDateZero))
            {
                // The result is forced to -1 when the bump test date matches the Text_TestDateZero
                // resource; a byte read from offset 1 can only be 0 to 255, so -1 stays distinct
                // from any real value.
                data.FinalBumpTestResult = -1;
            }
            data.FinalProofreadingResult = value[8];
            data.FinalProofreadingDate = this.s_Common.LittleToDateTimeStringBcd(value, 9);

            return true;
        }

        /// <summary>
        /// データ方メソッド
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data304セット</param>
        private Boolean GetDataSub1(byte[] value, ref Data304 data)
        {
            Data304Detail detail = new Data304Detail();
            // Entries are numbered from 1 in arrival order within their own measurement.
            detail.Id = data.DataRecords.Count + 1;

            // 時刻表示
            detail.AlertTime = this.s_Common.LittleToTimeStringBcd(value, 1);

            // 警報判定結果
            detail.IdentificationResult = this.s_Common.GetBytePartReverse(value[4], 5, 7);

            // 表示部表示
            detail.DisplayScreen = this.s_Common.GetBytePartReverse(value[5], 5, 7);

            // 表示部固定アイコンVOL
            detail.FixedIconVOL = this.s_Common.GetBytePartReverse(value[5], 4, 4);

            // 表示部変換アイコンLPG
            detail.ConversionIconLPG = this.s_Common.GetBytePartReverse(value[5], 3, 3);

            // 表示部 待機ランプ
            detail.PreparingLampStatus = this.s_Common.GetBytePartReverse(value[5], 2, 2);

            // 濃度値酸素
            detail.ConcentrationValueOxygen = this.s_Common.GetBytePartReverse(value[5], 00, 00) * 0x100;
            // Byte 6 is added to the high part taken from bit field 0 of byte 5, and the sum is
            // scaled by 0.1 on the next line. For example, a high part of 1 and byte 6 of 44 give
            // (256 + 44) × 0.1 = 30.0.
            detail.ConcentrationValueOxygen = detail.ConcentrationValueOxygen + value[6];
            detail.ConcentrationValueOxygen = detail.ConcentrationValueOxygen * 0.1;

            // 濃度値ガス
            detail.ConcentrationValueGas = value[7];

            // 警報判定結果LEL
            detail.IdentificationResultLEL = this.s_Common.GetBytePartReverse(value[8], 5, 7);

            // 警報判定結果VOL
            detail.IdentificationResultVOL = this.s_Common.GetBytePartReverse(value[8], 2, 4);

            // オートレンジ
            detail.AutoRange = this.s_Common.GetBytePartReverse(value[8], 1, 1);

            // 変換状態LPG
            detail.ConversionStatusLPG = this.s_Common.GetBytePartReverse(value[8], 0, 0);

            // 濃度値センサ　メイン（LEL時）
            detail.ConcentrationValueSensorML = value[9];

            // 濃度値センサ　メイン（LEL時）
            detail.ConcentrationValueSensorML2 = value[10];

            // 濃度値センサ　サブ（LEL時）
            detail.ConcentrationValueSensorSL = value[11];

            // 濃度値センサ　メイン（VOL時）
            detail.ConcentrationValueSensorMV = value[12];

            // 濃度値センサ　サブ（VOL時）
            detail.ConcentrationValueSensorSV = value[13];

            // 温度
            detail.Temperature = this.s_Common.GetTemperature(value[14]);

            // Adding only after every field is set keeps Count, and so the next Id, in step with
            // the records parsed.
            data.DataRecords.Add(detail);
            return true;
        }

        /// <summary>
        /// データ方メソッド
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data304セット</param>
        private Boolean GetDataSub2(byte[] value, ref Data304 data)
        {
            // 停止時刻
            data.EndDateTime = this.s_Common.LittleToDateTimeStringBcd(value, 1);

            // Bits 0 to 6 of byte 7 are appended one per entry, bit 0 first, giving seven entries
            // per footer.
            for (Int32 i = 0; i <= 6; i++)
            {
                // 通算警報判定ビット
                data.IdentificationResultAll.Add(this.s_Common.GetBytePartReverse(value[7], i, i));
            }

            // 通算レンジ
            data.TotalRange = this.s_Common.GetBytePartReverse(value[8], 7, 7);

            // 通算警報判定
            data.IdentificationResultTotal = this.s_Common.GetBytePartReverse(value[8], 4, 6);

            // 終了理由
            data.EndReason = this.s_Common.GetBytePartReverse(value[8], 2, 3);

            //濃度値センサ　メイン（LEL時）
            data.LastValueSensorML = value[9];
            // Bytes 9 to 11 hold the last, peak and average main-sensor values for LEL, and bytes
            // 12 to 14 the same three for VOL.
            data.PeakValueSensorML = value[10];
            data.AverageValueSensorML = value[11];

            //濃度値センサ　メイン（VOL時）
            data.LastValueSensorMV = value[12];
            data.PeakValueSensorMV = value[13];
            data.AverageValueSensorMV = value[14];
            return true;
        }

        /// <summary>
        /// 測定時刻の重複確認
        /// </summary>
        /// <param name="continuousList">整列済測定データ</param>
        private void CheckDate(ref List<Data304> continuousList)
        {
            // 開始時刻（キー）が前の測定と重複する測定は取り除く
            List<String> keys = new List<String>();
            // Keeps the first measurement for each key and removes later ones; keys A, B, A, C
            // become A, B, C.
            for (Int32 i = 0; i < continuousList.Count; i++)
            {
                if (keys.Contains(continuousList[i].Key))
                {
                    continuousList.RemoveAt(i);
                    // Stepping back re-examines index i, which now holds the item that followed
                    // the removed one; without it that item would be skipped.
                    i--;
                    continue;
                }
                keys.Add(continuousList[i].Key);
            }
        }
        #endregion
    }
}
