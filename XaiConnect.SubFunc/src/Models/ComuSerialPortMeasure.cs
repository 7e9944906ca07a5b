/*
 * Turns a raw measurement reply into a list of MeasureInfo entries for one detector, and checks
 * the reply to a measurement-data delete request. GetDataMeasure picks one parser from the
 * profile's DetectorType, so only one of four typed record lists is filled. The other three stay
 * null and their SetMeasureInfo helpers add nothing. Failures are reported through the shared
 * MessageDispInfo: its MessageId is set and the method returns false, so callers read the id after
 * a false result.
 */
using System.Collections.Generic;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    public class ComuSerialPortMeasure
    {
        private AppInfo appInfo = null;
        private CommonLibrary comuLog = null;
        /// <summary>
        /// Supplied by the caller and shared with it; every failure path writes its message id here
        /// rather than throwing.
        /// </summary>
        private MessageDispInfo msgDispInfo = null;
        /// <summary>
        /// Created per instance over the same comuLog; it does the byte-level parsing of each
        /// detector type's reply.
        /// </summary>
        private AnalysisComuData analysisData = null;

        public ComuSerialPortMeasure(AppInfo appInfo, CommonLibrary comuLog, MessageDispInfo msgDispInfo)
        {
            this.appInfo = appInfo;
            this.comuLog = comuLog;
            this.analysisData = new AnalysisComuData(this.comuLog);
            this.msgDispInfo = msgDispInfo;
        }

        /// <summary>
        /// 測定データ取得
        /// </summary>
        /// <param name="data">取得データ</param>
        /// <param name="resMeasureInfos">呼出結果</param>
        public bool GetDataMeasure(byte[] data, ProfileInfo resProfileInfo, out List<MeasureInfo> resMeasureInfos)
        {
            List<Data702> d702s = null;
            List<Data707> d707s = null;
            List<Data333> d333s = null;
            List<Data304> d304s = null;

            // Assigned before any check, so callers get an empty, non-null list even when the
            // method returns false.
            resMeasureInfos = new List<MeasureInfo>();

            // An empty reply counts as a communication failure, kept apart from CommonError, which
            // means the bytes arrived but could not be parsed.
            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            // The cast takes DetectorType as a DataTypes value; any value outside the four handled
            // types falls to default and reports a command error without parsing.
            switch ((CommonEnum.DataTypes)resProfileInfo.DetectorType)
            {
                case CommonEnum.DataTypes.Type702:
                    if (!this.analysisData.GetDataMeasure702(data, out d702s))
                    {
                        this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                        return false;
                    }
                    break;
                case CommonEnum.DataTypes.Type707:
                    if (!this.analysisData.GetDataMeasure707(data, out d707s))
                    {
                        this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                        return false;
                    }
                    break;
                case CommonEnum.DataTypes.Type333:
                    if (!this.analysisData.GetDataMeasure333(data, out d333s))
                    {
                        this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                        return false;
                    }
                    break;
                case CommonEnum.DataTypes.Type304:
                    if (!this.analysisData.GetDataMeasure304(data, out d304s))
                    {
                        this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                        return false;
                    }
                    break;
                default:
                    this.msgDispInfo.MessageId = ResMsgDefine.MANSetDefine.PMessage_Command_Error2;
                    return false;
            }

            #region リスト格納

            // All four helpers are called on every success; the three lists the switch did not set
            // are still null, and each helper skips a null list, so only the matching type adds
            // entries.
            this.SetMeasureInfo702(d702s, resProfileInfo, ref resMeasureInfos);
            this.SetMeasureInfo707(d707s, resProfileInfo, ref resMeasureInfos);
            this.SetMeasureInfo333(d333s, resProfileInfo, ref resMeasureInfos);
            this.SetMeasureInfo304(d304s, resProfileInfo, ref resMeasureInfos);

            #endregion

            return true;
        }

        #region リスト格納

        /// <summary>
        /// リスト格納(測定結果702)
        /// </summary>
        /// <param name="d702s">測定結果702</param>
        /// <param name="profileInfo">検出器情報</param>
        /// <param name="measureInfos">測定結果情報</param>
        private void SetMeasureInfo702(List<Data702> d702s, ProfileInfo profileInfo, ref List<MeasureInfo> measureInfos)
        {
            MeasureInfo measureInfo = null;

            if (d702s != null)
            {
                for (int i = 0; i < d702s.Count; i++)
                {
                    measureInfo = new MeasureInfo();
                    // The key joins LowerMeasure, the detector serial, UpperC and the record's own
                    // Key. For serial "A1" and record key 5 it is LowerMeasure + "A1" + UpperC +
                    // "5", so entries from different detectors get different keys.
                    measureInfo.MeasureKey = CommonConst.LowerMeasure
                        + profileInfo.DetectorSN + CommonConst.UpperC + d702s[i].Key;
                    // Every 702 record gets kind 1, a value that 304 records other than LogKind 2
                    // also use.
                    measureInfo.DataKind = 1;
                    
                    measureInfo.Profile = profileInfo;
                    measureInfo.MData702 = d702s[i];
                    
                    measureInfos.Add(measureInfo);
                }
            }
        }
        
        /// <summary>
        /// リスト格納(測定結果707)
        /// </summary>
        /// <param name="d707s">測定結果707</param>
        /// <param name="profileInfo">検出器情報</param>
        /// <param name="measureInfos">測定結果情報</param>
        private void SetMeasureInfo707(List<Data707> d707s, ProfileInfo profileInfo, ref List<MeasureInfo> measureInfos)
        {
            MeasureInfo measureInfo = null;

            if (d707s != null)
            {
                for (int i = 0; i < d707s.Count; i++)
                {
                    measureInfo = new MeasureInfo();
                    measureInfo.MeasureKey = CommonConst.LowerMeasure
                        + profileInfo.DetectorSN + CommonConst.UpperC + d707s[i].Key;
                    // Every 707 record gets kind 2.
                    measureInfo.DataKind = 2;

                    measureInfo.Profile = profileInfo;
                    measureInfo.MData707 = d707s[i];
                    
                    measureInfos.Add(measureInfo);
                }
            }
        }

        /// <summary>
        /// リスト格納(測定結果333)
        /// </summary>
        /// <param name="d333s">測定結果333</param>
        /// <param name="profileInfo">検出器情報</param>
        /// <param name="measureInfos">測定結果情報</param>
        private void SetMeasureInfo333(List<Data333> d333s, ProfileInfo profileInfo, ref List<MeasureInfo> measureInfos)
        {
            MeasureInfo measureInfo = null;

            if (d333s != null)
            {
                for (int i = 0; i < d333s.Count; i++)
                {
                    measureInfo = new MeasureInfo();
                    measureInfo.MeasureKey = CommonConst.LowerMeasure
                        + profileInfo.DetectorSN + CommonConst.UpperC + d333s[i].Key;
                    // The kind is derived from the record's mode plus 30. For example, DataMode 2
                    // gives kind 32.
                    measureInfo.DataKind = (int)d333s[i].DataMode + 30;

                    measureInfo.Profile = profileInfo;
                    measureInfo.MData333 = d333s[i];
                    
                    measureInfos.Add(measureInfo);
                }
            }
        }

        /// <summary>
        /// リスト格納(測定結果304)
        /// </summary>
        /// <param name="d304s">測定結果304</param>
        /// <param name="profileInfo">検出器情報</param>
        /// <param name="measureInfos">測定結果情報</param>
        private void SetMeasureInfo304(List<Data304> d304s, ProfileInfo profileInfo, ref List<MeasureInfo> measureInfos)
        {
            MeasureInfo measureInfo = null;

            if (d304s != null)
            {
                for (int i = 0; i < d304s.Count; i++)
                {
                    measureInfo = new MeasureInfo();
                    measureInfo.MeasureKey = CommonConst.LowerMeasure
                        + profileInfo.DetectorSN + CommonConst.UpperC + d304s[i].Key;
                    // A 304 record with LogKind 2 gets kind 3; any other LogKind gets kind 1, the
                    // same kind as 702 records.
                    if (d304s[i].LogKind == 2)
                    {
                        measureInfo.DataKind = 3;
                    }
                    else
                    {
                        measureInfo.DataKind = 1;
                    }

                    measureInfo.Profile = profileInfo;
                    measureInfo.MData304 = d304s[i];
                    
                    measureInfos.Add(measureInfo);
                }
            }
        }

        #endregion

        /// <summary>
        /// 測定データ消去確認取得
        /// </summary>
        /// <param name="data">取得データ</param>
        public bool GetDataMeasureDel(byte[] data)
        {
            int txtStateCode;

            // Three levels of failure are checked in turn: an empty reply, a reply the parser
            // rejects, and a parsed reply whose state code reports a refusal.
            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            if (!this.analysisData.GetDataMeasureDel(data, out txtStateCode))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            // Only state code 0 means the delete was done; any other code is reported as a delete
            // error.
            if (txtStateCode != 0)
            {
                this.msgDispInfo.MessageId = ResMsgMeasureDataDel.DataDelError;
                return false;
            }

            return true;
        }
    }
}
