/*
 * Builds profile and specification save commands and checks the detector's replies to saves and
 * reads. Each send method serializes a ProfileInfo through AnalysisComuData and wraps the bytes in
 * a command. The 702Infrared variants use CreateCommandInfrared with their own command kinds. The
 * result methods follow one pattern: an empty reply gives CommunicationError and a parse failure
 * gives CommonError. Save replies are also compared against what was sent, and a mismatch gives
 * MENTENotAccept. Every outcome is reported through MessageDispInfo.MessageId with a bool return.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    public class ComuSerialPortSetting
    {
        private AppInfo appInfo = null;
        private CommonLibrary comuLog = null;
        private MessageDispInfo msgDispInfo = null;
        private AnalysisComuData analysisData = null;

        /// <summary>
        /// 保守モデルクラスコンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="comuLog">通信・ログ処理クラス</param>
        /// <param name="msgDispInfo">通知情報クラス</param>
        public ComuSerialPortSetting(AppInfo appInfo, CommonLibrary comuLog, MessageDispInfo msgDispInfo)
        {
            this.appInfo = appInfo;
            this.comuLog = comuLog;
            this.analysisData = new AnalysisComuData(this.comuLog);
            this.msgDispInfo = msgDispInfo;
        }

        /// <summary>
        /// プロファイル情報保存送信コマンド作成
        /// </summary>
        /// <param name="profile">プロファイル情報</param>
        /// <returns>送信コマンド配列</returns>
        public byte[] SendCommandProfileSave(ProfileInfo profile)
        {
            byte[] byteData;
            // The profile is serialized first; CreateCommand then wraps those bytes with the
            // ProfileSave command kind.
            this.analysisData.GetByteProfileInfo(profile, out byteData);
            
            byte[] byteCommand;
            this.analysisData.CreateCommand(AnalysisDefine.CommandKinds.ProfileSave, byteData, out byteCommand);
            
            return byteCommand;
        }

        /// <summary>
        /// 仕様情報保存送信コマンド作成
        /// </summary>
        /// <param name="profile">プロファイル情報</param>
        /// <returns>送信コマンド配列</returns>
        public byte[] SendCommandSpecificSave(ProfileInfo profile)
        {
            byte[] byteData;
            this.analysisData.GetByteSpecific(profile, out byteData);

            byte[] byteCommand;
            this.analysisData.CreateCommand(AnalysisDefine.CommandKinds.SpecificSave, byteData, out byteCommand);

            return byteCommand;
        }

        /// <summary>
        /// プロファイル情報保存送信コマンド作成
        /// </summary>
        /// <param name="profile">プロファイル情報</param>
        /// <returns>送信コマンド配列</returns>
        public byte[] SendCommandProfileSave702Infrared(ProfileInfo profile)
        {
            byte[] byteData;
            // Uses the infrared-specific profile serializer and the infrared command builder.
            this.analysisData.GetByteProfileInfo702Infrared(profile, out byteData);

            byte[] byteCommand;
            this.analysisData.CreateCommandInfrared(AnalysisDefine.CommandKinds.ProfileSave702Infrared, byteData, out byteCommand);

            return byteCommand;
        }

        /// <summary>
        /// 仕様情報保存送信コマンド作成
        /// </summary>
        /// <param name="profile">プロファイル情報</param>
        /// <returns>送信コマンド配列</returns>
        public byte[] SendCommandSpecificSave702Infrared(ProfileInfo profile)
        {
            byte[] byteData;
            // Uses the same specification serializer as SendCommandSpecificSave; only the command
            // kind and the CreateCommandInfrared builder differ.
            this.analysisData.GetByteSpecific(profile, out byteData);

            byte[] byteCommand;
            this.analysisData.CreateCommandInfrared(AnalysisDefine.CommandKinds.SpecificSave702Infrared, byteData, out byteCommand);

            return byteCommand;
        }

        /// <summary>
        /// 応答コードからプロファイル情報のDataType取得
        /// </summary>
        public CommonEnum.DataTypes GetProfileInfoDataType(AnalysisDefine.ResponseKinds id, byte[] data)
        {
            // The choice of data type from the response kind and bytes is made entirely by
            // AnalysisComuData.
            return this.analysisData.GetProfileInfoDataType(id, data);
        }

        /// <summary>
        /// プロファイル情報結果取得
        /// </summary>
        /// <param name="data">取得データ</param>
        /// <param name="resProfileInfo">プロファイル情報取得結果</param>
        public bool GetDataProfileInfo(AnalysisDefine.ResponseKinds id, byte[] data, out ProfileInfo resProfileInfo)
        {
            // Stays null on every failure path.
            resProfileInfo = null;

            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            if (!this.analysisData.GetDataProfileInfo(id, data, out resProfileInfo))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// プロファイル情報保存結果取得情報を受信する測定器から取得したデータを扱う為、検出器情報を取得し解析する
        /// </summary>
        /// <param name="data">取得データ</param>
        /// <param name="resProfileInfo">プロファイル情報保存結果</param>
        public bool GetDataProfileInfoSave(byte[] data, ProfileInfo sendProfileInfo, out ProfileInfo resProfileInfo)
        {
            resProfileInfo = null;

            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            if (!this.analysisData.GetDataProfileInfoSave(data, out resProfileInfo))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            // A save is accepted only if the reply has the same manager code, all four user info
            // fields and both mail addresses that were sent. Other profile fields are not
            // compared.
            if (resProfileInfo.ManagerCode != sendProfileInfo.ManagerCode ||
                resProfileInfo.UserInfo1 != sendProfileInfo.UserInfo1 ||
                resProfileInfo.UserInfo2 != sendProfileInfo.UserInfo2 ||
                resProfileInfo.UserInfo3 != sendProfileInfo.UserInfo3 ||
                resProfileInfo.UserInfo4 != sendProfileInfo.UserInfo4 ||
                resProfileInfo.UserMailAddress != sendProfileInfo.UserMailAddress ||
                resProfileInfo.ManagerMailAddress != sendProfileInfo.ManagerMailAddress)
            {
                this.msgDispInfo.MessageId = ResMsgDataSend.MENTENotAccept;
                return false;
            }

            #endregion

            return true;
        }

        public bool GetDataProfileInfoSaveInfrared(byte[] data)
        {
            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            // For an infrared save, only the first reply byte is checked. Zero means success, and
            // any other value is reported as an infrared failure.
            if (data[0] != 0)
            {
                this.msgDispInfo.MessageId = ResMsgInfraredFail.InfraredFailError;
                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// 仕様情報結果取得
        /// </summary>
        /// <param name="data">取得データ</param>
        /// <param name="resProfileInfo">プロファイル情報リスト</param>
        public bool GetDataSpecificInfo(byte[] data, ref ProfileInfo resProfileInfo)
        {
            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            // The caller's profile is passed by ref and filled in place with the parsed
            // specification.
            if (!this.analysisData.GetDataSpecific(data, ref resProfileInfo))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// 仕様情報保存結果取得
        /// </summary>
        /// <param name="data">取得データ</param>
        /// <param name="resProfileInfo">プロファイル情報リスト</param>
        public bool GetDataSpecificInfoSave(byte[] data, ProfileInfo sendProfileInfo, ref ProfileInfo resProfileInfo)
        {
            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            if (!this.analysisData.GetDataSpecific(data, ref resProfileInfo))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            // The sent profile is compared with the re-read one; a difference means the device did
            // not take the new values.
            if (!this.SpecificCompare(sendProfileInfo,resProfileInfo))
            {
                this.msgDispInfo.MessageId = ResMsgDataSend.MENTENotAccept;
                return false;
            }
            #endregion

            return true;
        }

        private bool SpecificCompare(ProfileInfo sendProfile,ProfileInfo resProfile)
        {
            // Only the first 10 Specific entries are compared, so both arrays need at least 10
            // elements.
            for (int i = 0; i < 10; i++) 
            {
                if (sendProfile.Specific[i] != resProfile.Specific[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
