/*
 * Splits a buffer from the type-333 gas detector into fixed 20-byte records and rebuilds a list of
 * Data333 measurements from them. GetDataMeasure checks each record's checksum and reads the class
 * code from byte 0. A state machine requires Header1 to Header4 in order, then data records, then
 * an optional footer, and each accepted record goes to one private parser that fills the
 * measurement in progress. Data1 records add up to five readings to DataRecords, while Data2,
 * Data3 and Data4 each fill a single field and set DataMode. No duplicate-key filtering is applied
 * to the result.
 */
using System;
using System.Collections.Generic;

using PeltaLio.XaiConnect.SubFunc.Class.Models;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    /// <summary>
    /// XAIで使用する機器への受信データの変換クラス
    /// 機器：ガス濃度計 ガステクター333型
    /// </summary>
    public class AnalysisComuData333
    {
        #region "メンバ変数"
        /// <summary>
        /// Shared helper for decoding, checksum and error logging; it is only assigned in the
        /// constructor.
        /// </summary>
        private AnalysisComuCommon s_Common;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="common">私用する機器共通クラス</param>
        public AnalysisComuData333(AnalysisComuCommon common)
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
        public Boolean GetDataMeasure(byte[] data, out List<Data333> continuousList)
        {
            // Returned at the end; an empty buffer skips the loop and returns false with an empty
            // list.
            Boolean ret = false;
            // Last accepted record class; First before any record is read. The switch below checks
            // it to enforce record order.
            AnalysisDefine.StatusFlag sts = AnalysisDefine.StatusFlag.First;
            // Measurement in progress: replaced on each Header1 and filled in place by the
            // parsers.
            Data333 data_org = null;

            // 初期化
            continuousList = new List<Data333>();

            // 受信データはレコード長の整数倍に並んでいるかチェック
            if ((data.Length % 20) != 0)
            {
                // The whole buffer is logged and rejected before any record is read; a 50-byte
                // buffer, for example, leaves a remainder of 10.
                this.s_Common.OutputErrorLogBytes(
                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_CheckSumError,
                                20.ToString(),
                                XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                data);
                return ret;
            }

            // Number of whole records; 60 bytes give 3 records, at offsets 0, 20 and 40.
            Int32 counts = data.Length / 20;
            // One buffer reused for every record and overwritten on each pass.
            Byte[] record = new Byte[20];
            sts = AnalysisDefine.StatusFlag.First;

            for (Int32 i = 0; i <= counts - 1; i++)
            {
                // 記録単位のデータ抽出
                Array.Copy(data, (i * 20), record, 0, 20);

                //レコードSUM値の有効性チェック
                ret = this.s_Common.CheckSum(record, 0, 20 - 1, record[20 - 1]);

                // Byte 19 is passed to CheckSum as the expected value. A mismatch logs the record
                // and stops parsing, leaving in the list only measurements completed earlier.
                if (ret == false)
                {
                    this.s_Common.OutputErrorLogBytes(
                                    XaiConnect.SubFunc.Resources.SubFuncString.Comu_SumCheckError,
                                    XaiConnect.SubFunc.Resources.SubFuncString.Comu_SumCheckText1,
                                    XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                    record);
                    return ret;
                }

                // Byte 0 selects the record class; unhandled values reach the default branch and
                // stop parsing.
                switch ((AnalysisDefine.DataClass333)record[0])
                {
                    case AnalysisDefine.DataClass333.Header1:

                        switch (sts)
                        {
                            case AnalysisDefine.StatusFlag.First:
                            case AnalysisDefine.StatusFlag.Data1:
                            case AnalysisDefine.StatusFlag.Data2:
                            case AnalysisDefine.StatusFlag.Data3:
                            case AnalysisDefine.StatusFlag.Data4:
                            case AnalysisDefine.StatusFlag.Footer:
                                // A measurement whose last record was Data1 to Data4 is still
                                // pending and is saved before a new one starts. After Footer it
                                // was already saved, and after First there is none.
                                if (sts >= AnalysisDefine.StatusFlag.Data1 && sts <= AnalysisDefine.StatusFlag.Data4)
                                {
                                    continuousList.Add(data_org);
                                }
                                break;
                            // Header1 to Header4 states end up here, so a header block cut short
                            // by a new Header1 is rejected.
                            default:
                                this.s_Common.OutputErrorLogBytes(
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader,
                                                XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                                record);
                                return false;
                        }

                        // The new Data333 replaces the reference to the previous measurement,
                        // which by now is either saved or was never completed.
                        data_org = new Data333();

                        // ヘッダー１解析
                        ret = GetHeader1333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Header1;
                        break;
                    case AnalysisDefine.DataClass333.Header2:

                        // Header2, Header3 and Header4 are each accepted only directly after the
                        // header before them, so the four headers always arrive as one block.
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
                        ret = GetHeader2333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Header2;
                        break;
                    case AnalysisDefine.DataClass333.Header3:

                        if (sts != AnalysisDefine.StatusFlag.Header2)
                        {
                            this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader3,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                            return false;
                        }
                        // ヘッダー３解析
                        ret = GetHeader3333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Header3;
                        break;
                    case AnalysisDefine.DataClass333.Header4:

                        if (sts != AnalysisDefine.StatusFlag.Header3)
                        {
                            this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader4,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                            return false;
                        }
                        // ヘッダー４解析
                        ret = GetHeader4333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Header4;
                        break;
                    case AnalysisDefine.DataClass333.Data1:

                        // Data1 may follow Header4 or another Data1; it is the only data record
                        // that can repeat in a row.
                        switch (sts)
                        {
                            case AnalysisDefine.StatusFlag.Header4:
                            case AnalysisDefine.StatusFlag.Data1:
                                break;
                            default:
                                this.s_Common.OutputErrorLogBytes(
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                                XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader4,
                                                XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                                record);
                                return false;
                        }

                        // データ解析１
                        ret = GetData1_333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Data1;
                        break;
                    case AnalysisDefine.DataClass333.Data2:

                        // Data2, Data3 and Data4 are each accepted only directly after Data1.
                        // After any of them, only Header1 or Footer is accepted next, because
                        // Data1 needs Header4 or Data1 before it.
                        if (sts != AnalysisDefine.StatusFlag.Data1)
                        {
                            this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader4,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                            return false;
                        }
                        // データ解析２
                        ret = GetData2_333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Data2;
                        break;
                    case AnalysisDefine.DataClass333.Data3:

                        if (sts != AnalysisDefine.StatusFlag.Data1)
                        {
                            this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader4,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                            return false;
                        }
                        // データ解析３
                        ret = GetData3_333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Data3;
                        break;
                    case AnalysisDefine.DataClass333.Data4:

                        if (sts != AnalysisDefine.StatusFlag.Data1)
                        {
                            this.s_Common.OutputErrorLogBytes(
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoData,
                                            XaiConnect.SubFunc.Resources.SubFuncString.Comu_NoDataHeader4,
                                            XaiConnect.SubFunc.Resources.SubFuncString.MessageResize,
                                            record);
                            return false;
                        }
                        // データ解析４
                        ret = GetData4_333(record, ref data_org);

                        sts = AnalysisDefine.StatusFlag.Data4;
                        break;
                    case AnalysisDefine.DataClass333.Footer:

                        // A footer closes the measurement after Header4 or any data record. A
                        // footer right after Header1 to Header3 is rejected, and so is a second
                        // footer.
                        switch (sts)
                        {
                            case AnalysisDefine.StatusFlag.Header4:
                            case AnalysisDefine.StatusFlag.Data1:
                            case AnalysisDefine.StatusFlag.Data2:
                            case AnalysisDefine.StatusFlag.Data3:
                            case AnalysisDefine.StatusFlag.Data4:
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
                        ret = GetData5_333(record, ref data_org);

                        // After Footer only Header1 is accepted next, so each measurement has at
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

            // A trailing measurement with no footer is added when the last record was a data
            // record.
            if (sts >= AnalysisDefine.StatusFlag.Data1 && sts <= AnalysisDefine.StatusFlag.Data4)
            {
                // 最終レコード
                continuousList.Add(data_org);
            }
            // When at least one record was read this comes from the last parser, and every parser
            // here returns true.
            return ret;
        }

        /// <summary>
        /// ヘッダー方メソッド(ID)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetHeader1333(byte[] value, ref Data333 data)
        {
            // Key and StartDateTime are both decoded from the bytes starting at offset 1, through
            // two different helpers.
            data.Key = this.s_Common.LittleToDateBcd(value, 1);

            if (data.Key.Equals(XaiConnect.SubFunc.Resources.SubFuncString.Text_IdZero))
            {
                // When the key matches the Text_IdZero resource, a substitute key is built from
                // the Text_Id resource and the current time to the millisecond.
                data.Key = XaiConnect.SubFunc.Resources.SubFuncString.Text_Id + System.DateTime.Now.ToString("yyyyMMddHHmmss.fff");
                // The pause makes the next substitute key carry a later timestamp, so two such
                // keys do not collide.
                System.Threading.Thread.Sleep(150);
            }
            data.StartDateTime = this.s_Common.LittleToDateTimeStringBcd(value, 1);
            // Bytes 7, 8 and 9 are copied as raw byte values.
            data.LoggingInterval1 = value[7];
            data.LoggingInterval2 = value[8];
            data.GasKindId = value[9];
            return true;
        }

        /// <summary>
        /// ヘッダー方メソッド(BumpTest)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetHeader2333(byte[] value, ref Data333 data)
        {
            data.FinalBumpTestResult = value[1];
            data.FinalBumpTestDate = this.s_Common.LittleToDateTimeStringBcd(value, 2);
            if (data.FinalBumpTestDate.Equals(XaiConnect.SubFunc.Resources.SubFuncString.Text_TestDateZero))
            {
                // The result is forced to -1 when the test date matches the Text_TestDateZero
                // resource, a value no single byte from offset 1 can take.
                data.FinalBumpTestResult = -1;
            }
            data.FinalProofreadingResult = value[8];
            data.FinalProofreadingDate = this.s_Common.LittleToDateTimeStringBcd(value, 9);
            return true;
        }

        /// <summary>
        /// ヘッダー方メソッド(MeasurePage)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetHeader3333(byte[] value, ref Data333 data)
        {
            // Uses the same layout as Header2: a result at offset 1 with a date from offset 2, and
            // a second result at offset 8 with a date from offset 9. No -1 substitution is made
            // here.
            data.FinalHighConcentrationResult = value[1];
            data.FinalHighConcentrationDate = this.s_Common.LittleToDateTimeStringBcd(value, 2);
            data.FinalLowConcentrationResult = value[8];
            data.FinalLowConcentrationDate = this.s_Common.LittleToDateTimeStringBcd(value, 9);
            return true;
        }

        /// <summary>
        /// ヘッダー方メソッド(ポンプ検定)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetHeader4333(byte[] value, ref Data333 data)
        {
            // Only one result, at offset 1, and its date from offset 2 are read from this record.
            data.FinalPumpConcentrationResult = value[1];
            data.FinalPumpConcentrationDate = this.s_Common.LittleToDateTimeStringBcd(value, 2);
            return true;
        }

        /// <summary>
        /// データ方メソッド(測定値±3(測定値もなければ全て読み捨てる))
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetData1_333(byte[] value, ref Data333 data)
        {
            Int32 addr;
            String alertTime;
            // Each Data1 record sets DataMode to Monitor. A later Data2, Data3 or Data4 record
            // overwrites it, so DataMode reflects the kind of the last data record parsed.
            data.DataMode = CommonEnum.DataModes333.Monitor;

            // アラーム発報時刻
            alertTime = this.s_Common.LittleToTimeStringBcd(value, 1);

            // Five readings of 3 bytes each sit at offsets 4, 7, 10, 13 and 16 (addr = 4 + i × 3).
            // The last slot ends at byte 18, just before checksum byte 19.
            for (Int32 i = 0; i <= 4; i++)
            {
                // アドレス計算
                addr = 4 + i * 3;

                // データ有無
                if (value[addr + 1] == 128
                   && value[addr + 0] == 00)
                {
                    // A slot whose first byte is 0 and second is 128 marks the end of the
                    // readings. The method returns at once, so this slot and all later slots in
                    // the record are not added.
                    return true;
                }

                Data333Detail1 detail = new Data333Detail1();
                // Ids continue across Data1 records of one measurement, starting at 1; after two
                // full records of five readings, the next reading gets Id 11.
                detail.Id = data.DataRecords.Count + 1;

                // アラーム発報時刻
                detail.AlertTime = alertTime;

                // 測定値表示
                detail.MeasuredValue = this.s_Common.LittleToInt16(value, addr);

                // 温度表示
                detail.Temperature = this.s_Common.GetTemperature(value[addr + 2]);

                // Added once per slot, so Count, and with it the next Id, advances for each
                // reading.
                data.DataRecords.Add(detail);
            }
            return true;
        }

        /// <summary>
        /// データ方メソッド(作動前記録±2、非常警報記録)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetData2_333(byte[] value, ref Data333 data)
        {
            // セット
            data.DataMode = CommonEnum.DataModes333.Peek;

            // 本レコードのデータをセットする
            data.DataRecordPeek = new Data333Detail1();

            // アラーム発報時刻
            data.DataRecordPeek.AlertTime = this.s_Common.LittleToTimeStringBcd(value, 1);

            // 測定値表示
            data.DataRecordPeek.MeasuredValue = this.s_Common.LittleToInt16(value, 4);

            // 温度表示
            data.DataRecordPeek.Temperature = this.s_Common.GetTemperature(value[6]);
            // Each Data2 record replaces DataRecordPeek with a new object, so only the last one in
            // a measurement is kept. It reads the same offsets as the first Data1 slot: time from
            // 1, value from 4 and temperature from byte 6.
            return true;
        }

        /// <summary>
        /// データ方メソッド(作動中記録)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetData3_333(byte[] value, ref Data333 data)
        {
            // セット
            data.DataMode = CommonEnum.DataModes333.Average;

            // 本レコードのデータをセットする
            data.DataRecordAverage = new Data333Detail1();

            // アラーム発報時刻
            data.DataRecordAverage.AlertTime = this.s_Common.LittleToTimeStringBcd(value, 1);

            // 測定値表示
            data.DataRecordAverage.MeasuredValue = this.s_Common.LittleToInt16(value, 4);

            // 温度表示
            data.DataRecordAverage.Temperature = this.s_Common.GetTemperature(value[6]);

            //--判定情報
            data.DataRecordAverage.JudgeInfo = value[7];
            // Same layout as Data2, plus the judgement byte at offset 7; each Data3 record
            // replaces DataRecordAverage, so only the last one is kept.
            return true;
        }

        /// <summary>
        /// データ方メソッド(作動後記録)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetData4_333(byte[] value, ref Data333 data)
        {
            // セット
            data.DataMode = CommonEnum.DataModes333.Decision;

            // 本レコードのデータをセットする
            data.DataRecordDecision1 = new Data333Detail1();
            // Both decision objects are replaced on each Data4 record. The second one takes raw
            // device settings from bytes 8 to 12 and two thresholds from the bytes after them.
            data.DataRecordDecision2 = new Data333Detail2();

            // アラーム発報時刻
            data.DataRecordDecision1.AlertTime = this.s_Common.LittleToTimeStringBcd(value, 1);

            // 測定値表示
            data.DataRecordDecision1.MeasuredValue = this.s_Common.LittleToInt16(value, 4);

            // 温度表示
            data.DataRecordDecision1.Temperature = this.s_Common.GetTemperature(value[6]);

            //--判定情報
            data.DataRecordDecision1.JudgeInfo = value[7];

            // 対象機器を表す記号
            data.DataRecordDecision2.TargetDeviceNotation = value[8];
            // 防爆機能の有無
            data.DataRecordDecision2.WithPreventionFunction = value[9];
            // 製造年
            data.DataRecordDecision2.ManufacturingDate = value[10];
            // 測定モード
            data.DataRecordDecision2.MeasurementMode = value[11];
            // 継続時間
            data.DataRecordDecision2.MeasurementTime = value[12];

            // exDecision2.目標機器設定値
            data.DataRecordDecision2.DeterminationThresholdAL1 = this.s_Common.LittleToUInt16(value, 13);
            // The two thresholds are unsigned 16-bit values read from offsets 13 and 15.
            data.DataRecordDecision2.DeterminationThresholdAL2 = this.s_Common.LittleToUInt16(value, 15);
            return true;
        }

        /// <summary>
        /// データ方メソッド(終了コード)
        /// </summary>
        /// <param name="value">受信データ</param>
        /// <param name="data">Data333セット</param>
        private Boolean GetData5_333(byte[] value, ref Data333 data)
        {
            // 本レコードのデータをセットする
            data.EndDateTime = this.s_Common.LittleToDateTimeStringBcd(value, 1);
            // The footer only sets EndDateTime, decoded from offset 1.
            return true;
        }
        #endregion
    }
}
