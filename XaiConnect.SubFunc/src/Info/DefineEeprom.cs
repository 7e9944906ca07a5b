namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 赤外線でEEPROMから読み書きするプロファイル項目のサイズ（バイト）とアドレス組数
    /// </summary>
    public class DefineEeprom
    {
        #region サイズ

        /// <summary>
        /// 検知器製造番号
        /// </summary>
        public const int SIZE_DETECTOR_SN = 10;

        /// <summary>
        /// 検知器型番
        /// </summary>
        public const int SIZE_DETECTOR_MODEL = 8;

        /// <summary>
        /// 使用者情報1（全角30文字）
        /// </summary>
        public const int SIZE_USER_INFO1_USEAREA = 60;

        /// <summary>
        /// 使用者情報2（全角60文字）
        /// </summary>
        public const int SIZE_USER_INFO2_USEAREA = 120;

        /// <summary>
        /// 使用者情報3（全角25文字）
        /// </summary>
        public const int SIZE_USER_INFO3_USEAREA = 50;

        /// <summary>
        /// 使用者情報4（全角5文字）
        /// </summary>
        public const int SIZE_USER_INFO4_USEAREA = 10;

        /// <summary>
        /// 使用者メールアドレス
        /// </summary>
        public const int SIZE_USER_MAIL_ADDRESS_USEAREA = 255;

        /// <summary>
        /// 管理者メールアドレス
        /// </summary>
        public const int SIZE_MANAGER_MAIL_ADDRESS_USEAREA = 255;

        /// <summary>
        /// メールアドレス
        /// </summary>
        public const int SIZE_DATA_USEAREA = 255;

        /// <summary>
        /// 管理者コード
        /// </summary>
        public const int SIZE_MANAGER_CODE_USEAREA = 3;

        /// <summary>
        /// 管理者コード
        /// </summary>
        public const int SIZE_MANAGER_CODE = 3;

        /// <summary>
        /// 機種固有設定
        /// </summary>
        public const int SIZE_SPECIFIC_FLAG_USEAREA = 1;

        /// <summary>
        /// 機種固有設定
        /// </summary>
        public const int SIZE_SPECIFIC_FLAG = 1;

        #endregion

        #region アドレス組数

        /// <summary>
        /// プロファイル項目を書き込むアドレスの組数
        /// </summary>
        public const int ADDRESS_INIT_NUMBER = 1;

        /// <summary>
        /// 機種固有設定を書き込むアドレスの組数
        /// </summary>
        public const int ADDRESS_SPECIFIC_FLAG_NEXT_NUMBER = 1;

        #endregion
    }
}
