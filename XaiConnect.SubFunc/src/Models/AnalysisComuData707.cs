/*
 * Parses a downloaded 707 byte stream of mobile measurement sessions into a list. The input is cut
 * into 23-byte records; the last byte of each is passed as the expected sum and the first byte
 * picks the record kind. GetDataMeasure runs a state machine: Header1 opens a session, an optional
 * Header2 follows, each Data record adds one sample with GPS fields, and a Footer closes the
 * session. Closed sessions go through PacketAdjustAndData, which fills a missing start or end time
 * or drops the session, and SetDispDataAdd then sets display data on each kept session. Bad sums
 * and unknown kinds are logged and skipped, misplaced footers are skipped silently, and a
 * misplaced Header2 or Data record aborts with false.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using System;
using System.Collections.Generic;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    /// <summary>
    /// 機能: 遡及モバイル
    /// </summary>
    public class AnalysisComuData707
    {
        /// <summary>
        /// 共通インスタンス
        /// </summary>
        private AnalysisComuCommon Common;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="common"></param>
        public AnalysisComuData707(AnalysisComuCommon common)
        {
            // Every parse step below goes through this shared helper, so it must be set before
            // GetDataMeasure is called.
            this.Common = common;
        }

        /// <summary>
        /// ダウンロード系電文(707系)を解析する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="moveList"></param>
        /// <returns></returns>
        public bool GetDataMeasure(byte[] data, out List<CommonXaiConnect.Class.DataInfo.Data707> moveList)
        {
            // ret ends as the sum result of the last record, because every assignment after a good
            // sum is true; a bad sum on the final record returns false even when sessions were
            // collected, and empty input also returns false.
            bool ret = false;
            // Starting at First, a Data or Header2 record before any Header1 aborts the parse, and
            // a Footer there is skipped.
            AnalysisDefine.StatusFlag sFlag = AnalysisDefine.StatusFlag.First;
            CommonXaiConnect.Class.DataInfo.Data707 data707 = null;
            // Created up front so early returns hand back an empty or partly filled list rather
            // than null.
            moveList = new List<CommonXaiConnect.Class.DataInfo.Data707>();

            // 総数チェック
            if (data.Length % 23 != 0)
            {
                // Example: 46 bytes make two records, while 50 bytes (50 % 23 = 4) are rejected
                // and the whole buffer is logged.
                this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisErrorLength, ReceiveMessage.D_analysisErrorLength, ReceiveMessage.LogLevel_E_Analysis707, data);
                return false;
            }

            int count = data.Length / 23;
            // One 23-byte buffer is reused for each record, so the parsers copy values out.
            byte[] record = new byte[23];
            sFlag = AnalysisDefine.StatusFlag.First;

            for (int i = 0; i <= count - 1; i++)
            {
                // Record i covers bytes i * 23 to i * 23 + 22, e.g. i = 1 copies bytes 23 to 45.
                Array.Copy(data, i * 23, record, 0, 23);

                // サム値チェック
                ret = this.Common.CheckSum(record, 0, 22, record[22]);
                if (ret == false)
                {
                    this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisCheckSumError, ReceiveMessage.D_analysisCheckSumError, ReceiveMessage.LogLevel_E_Analysis707, record);
                    // A bad record is logged and skipped, and the state and current session carry
                    // on as if it were absent.
                    continue;
                }

                switch ((AnalysisDefine.DataClass707)record[0])
                {
                    case AnalysisDefine.DataClass707.Header1:
                        {
                            // A Header1 from the Data state stores the previous, footerless
                            // session; after Header1 or Header2 with no samples, the previous
                            // object is replaced and never stored.
                            if (sFlag == AnalysisDefine.StatusFlag.Data)
                            {
                                this.PacketAdjustAndData(ref moveList, data707);    // 継続分の格納
                            }

                            // Each session starts with empty sample and display lists.
                            data707 = new CommonXaiConnect.Class.DataInfo.Data707
                            {
                                DataRecords = new List<CommonXaiConnect.Class.DataInfo.Data707Detail>(),
                                DataDisp = new List<Data707Disp>()
                            };

                            // 読み込んだ電文を解析する
                            this.Analysis707Header1(record, ref data707);

                            sFlag = AnalysisDefine.StatusFlag.Header1;
                        }
                        break;
                    case AnalysisDefine.DataClass707.Header2:
                        {
                            // Header2 is accepted only directly after Header1; anything else ends
                            // the parse with false.
                            if (sFlag != AnalysisDefine.StatusFlag.Header1)
                            {
                                this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisStepError, ReceiveMessage.D_analysisH2StepError, ReceiveMessage.LogLevel_E_Analysis707, record);
                                return false;
                            }
                            // 読み込んだ電文を解析する
                            ret = this.Analysis707Header2(record, ref data707);
                            sFlag = AnalysisDefine.StatusFlag.Header2;
                            break;
                        }
                    case AnalysisDefine.DataClass707.Data:
                        {
                            // Data may follow Header1 directly, because Header2 is optional, or
                            // follow Header2 or another Data record.
                            if (sFlag != AnalysisDefine.StatusFlag.Header1 && sFlag != (AnalysisDefine.StatusFlag.Header2) && sFlag != AnalysisDefine.StatusFlag.Data)
                            {
                                this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisStepError, ReceiveMessage.D_analysisDataStepError, ReceiveMessage.LogLevel_E_Analysis707, record);
                                return false;
                            }
                            // 読み込んだ電文を解析する
                            ret = this.Analysis707Data(record, ref data707);
                            sFlag = AnalysisDefine.StatusFlag.Data;
                            break;
                        }
                    case AnalysisDefine.DataClass707.Footer:
                        {
                            // A footer outside these states, e.g. a second footer in a row, is
                            // ignored without logging.
                            if (sFlag != AnalysisDefine.StatusFlag.Header1 && sFlag != (AnalysisDefine.StatusFlag.Header2) && sFlag != AnalysisDefine.StatusFlag.Data) { continue; }
                            // 読み込んだ電文を解析する
                            ret = this.Analysis707Footer(record, ref data707);
                            // The session is stored after the footer has set its end time and
                            // mileage, so PacketAdjustAndData derives an end time only when the
                            // footer left it empty.
                            this.PacketAdjustAndData(ref moveList, data707);    // ダウンロード分の確定
                            sFlag = AnalysisDefine.StatusFlag.Footer;
                            break;
                        }
                    default:
                        // 不正な状態であればエラーログを吐いてループ継続
                        this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisErrorLengthNo, ReceiveMessage.D_analysisErrorLengthNo, ReceiveMessage.LogLevel_E_Analysis707, record);
                        // break only leaves the switch; the loop goes on with the next record.
                        break;
                }
            }

            // Input ending in samples still yields its session, with the missing end time derived
            // in PacketAdjustAndData.
            if (sFlag == AnalysisDefine.StatusFlag.Data)
            {
                this.PacketAdjustAndData(ref moveList, data707); // 継続分の格納
            }

            // ガイド表示列を求める
            this.SetDispDataAdd(ref moveList);

            return ret;
        }

        /// <summary>
        /// 707電文ヘッダ１解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">解析データ格納部</param>
        /// <returns>解析結果</returns>
        private bool Analysis707Header1(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data707 getDat)
        {
            // キー
            getDat.Key = this.Common.LittleToDateBcd(recvData, 1);
            
            // 開始日時
            getDat.StartDateTime = this.Common.LittleToDateTimeStringBcd(recvData, 1);

            // モニタ間隔
            getDat.LoggingIntervalMonitoring = recvData[7];

            // アラーム間隔
            getDat.LoggingIntervalAlarm = recvData[8];

            // No error-key substitution happens here; an empty start time is handled later in
            // PacketAdjustAndData.
            return true;
        }
        
        /// <summary>
        /// 707電文ヘッダ２解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">解析データ格納部</param>
        /// <returns>解析結果</returns>
        private bool Analysis707Header2(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data707 getDat)
        {
            // 防爆確認結果
            
            getDat.FinalBumpTestResult = recvData[1];
            // 防爆確認日時
            getDat.FinalBumpTestDate = Common.LittleToDateTimeStringBcd(recvData, 2);
            // An undone bump test, marked by the DateKeyErrorYear date, has its result overridden
            // with -1.
            if (getDat.FinalBumpTestDate.Equals(Info.Message.DateKeyErrorYear))
            {
                // 0の場合未実施
                getDat.FinalBumpTestResult = -1;
            }


            // 最終較正結果
            getDat.FinalProofreadingResult = recvData[8];
            // 最終較正日時
            getDat.FinalProofreadingDate = Common.LittleToDateTimeStringBcd(recvData, 9);

            return true;
        }

        /// <summary>
        /// 707電文データ解析
        /// </summary>
        /// <param name="recvData">受信データ</param>
        /// <param name="getDat">データ格納部</param>
        /// <returns>解析結果</returns>
        private bool Analysis707Data(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data707 getDat)
        {
            // Each Data record yields exactly one sample whose id continues from the session's
            // count, e.g. 3 stored samples give id 4; byte 4 packs concentration (parts 0 to 4),
            // range (5 to 6) and alarm flag (7).
            CommonXaiConnect.Class.DataInfo.Data707Detail dataDetail = new Data707Detail();

            // データ1件に対するID
            dataDetail.Id = getDat.DataRecords.Count + 1;

            // 時刻
            dataDetail.AlertTime = Common.LittleToTimeStringBcd(recvData, 1);

            // 濃度 0.1%/LEL、/1000、/0.1V、DEC、%pH
            dataDetail.ConcentrationLevel = Common.GetBytePartReverse(recvData[4], 0, 4);

            // レンジ
            dataDetail.Range = Common.GetBytePartReverse(recvData[4], 5, 6);

            // 警報フラグ
            dataDetail.AlarmFlag = Common.GetBytePartReverse(recvData[4], 7, 7);

            // 温度
            dataDetail.Temperature = Common.GetTemperature(recvData[5]);

            // 濃度Ａ／Ｄ１
            dataDetail.ConcentrationAD1 = recvData[6];

            // 濃度Ａ／Ｄ２
            dataDetail.ConcentrationAD2 = recvData[7];

            // 警報回数
            dataDetail.WarningCount = recvData[8];

            // 始点GPS位置（緯度）
            dataDetail.Latitude = Common.GetLatLon(recvData, 9);

            // 始点GPS位置（経度）
            dataDetail.Longitude = Common.GetLatLon(recvData, 13);

            // 始点ＧＰＳ速度
            dataDetail.SpeedGps = Common.GetSpeed(recvData, 17);

            // 始点ＧＰＳ水平精度
            dataDetail.AccuracyHorizon = recvData[18];

            // 始点ＧＰＳ方向
            dataDetail.DirectionGps = Common.GetDirection(recvData, 19);

            // 速度
            dataDetail.SpeedWheel = Common.GetSpeed(recvData, 21);

            // List格納
            getDat.DataRecords.Add(dataDetail);

            // Fields sit at fixed offsets: time from 1, the packed byte 4, temperature 5, A/D
            // values 6 and 7, warning count 8, latitude 9, longitude 13, GPS speed 17, accuracy
            // 18, direction 19 and wheel speed 21, with byte 22 as the sum.
            return true;
        }

        /// <summary>
        /// 707電文フッタ解析
        /// </summary>
        /// <param name="recvData">解析電文</param>
        /// <param name="getDat">解析データ格納部</param>
        /// <returns>解析結果</returns>
        private bool Analysis707Footer(byte[] recvData, ref CommonXaiConnect.Class.DataInfo.Data707 getDat)
        {
            // 終了日時
            getDat.EndDateTime = Common.LittleToDateTimeStringBcd(recvData, 1);

            // 積算走行距離
            getDat.CumulativeMileage = (int)Common.GetCumulativeMileage(recvData, 7);

            // Mileage is decoded from offset 7 and narrowed to int.
            return true;
        }

        /// <summary>
        /// public返却用 データリスト作成
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="data707"></param>
        private void PacketAdjustAndData(ref List<CommonXaiConnect.Class.DataInfo.Data707> dataList, CommonXaiConnect.Class.DataInfo.Data707 data707)
        {
            byte[] noRecord = new byte[1];

            // A missing start time is rebuilt from the samples, but only when an end time exists
            // and at least one sample was read; otherwise the session is logged and dropped.
            if (string.IsNullOrEmpty(data707.StartDateTime))
            {
                if (string.IsNullOrEmpty(data707.EndDateTime))
                {
                    this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisPackets, ReceiveMessage.Data707_PacketDateGetErr, ReceiveMessage.LogLevel_E_Analysis707, noRecord);
                    return;
                }

                if (data707.DataRecords.Count == 0)
                {
                    this.Common.OutputErrorLogBytes(ReceiveMessage.E_analysisPackets, ReceiveMessage.Data707_PacketEmpty, ReceiveMessage.LogLevel_E_Analysis707, noRecord);
                    return;
                }

                // The key is rebuilt from the derived start time in DateKeyFormat; DateTime.Parse
                // throws if that string is not a parseable date.
                data707.StartDateTime = CommonXaiConnectUtil.GetStartTime(data707);
                data707.Key = DateTime.Parse(data707.StartDateTime).ToString(Consts.DateKeyFormat);
            }

            // A missing end time, e.g. when the input ended before a footer, is derived from the
            // session data.
            if (string.IsNullOrEmpty(data707.EndDateTime))
            {
                data707.EndDateTime = CommonXaiConnectUtil.GetEndDateTime(data707);
            }

            // Only sessions that pass these checks reach the returned list.
            dataList.Add(data707);
        }

        /// <summary>
        /// 各データのガイド表示データを設定する
        /// </summary>
        /// <param name="dataList"></param>
        private void SetDispDataAdd(ref List<CommonXaiConnect.Class.DataInfo.Data707> dataList)
        {
            // Each element is copied into a local because a list indexer cannot be passed by ref;
            // Data707 is a reference type (it is set to null above), so member changes made by
            // SetShowData reach the stored session.
            for (int i = 0; i < dataList.Count; i++)
            {
                PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo.Data707 item = dataList[i];
                CommonXaiConnectUtil.SetShowData(ref item);
            }
        }
    }
}
