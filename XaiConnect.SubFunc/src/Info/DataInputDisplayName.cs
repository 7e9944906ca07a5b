/*
 * Pairs each setting item's saved-value key with the label shown on screen. The first region's
 * strings name entries in the previous-input store, and each …Name constant in the second region
 * is the label for the key with the same stem.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 設定画面の入力項目名です。項目の名前は前回入力値(PreviousInfo.Settings)の保存名、
    /// 「～Name」は画面に表示する項目名です。
    /// </summary>
    public class DataInputDisplayName
    {
        #region 前回入力値の保存名
        /// <summary>
        /// Each key string equals the name of its own constant, for example ManagerCode holds
        /// "ManagerCode".
        /// </summary>
        public const string ManagerCode = "ManagerCode";                            // 管理コード
        public const string UserInfo1 = "UserInfo1";                                // 使用者情報１
        public const string UserInfo2 = "UserInfo2";                                // 使用者情報２
        public const string UserInfo3 = "UserInfo3";                                // 使用者情報３
        public const string UserInfo4 = "UserInfo4";                                // 使用者情報４
        public const string UserMailAddress = "UserMailAddress";                    // 使用者登録メールアドレス
        public const string ManagerMailAddress = "ManagerMailAddress";              // 管理者メールアドレス
        /// <summary>
        /// Specific and SpecificGS are prefixes rather than whole keys, and neither has a matching
        /// label in the second region.
        /// </summary>
        public const string Specific = "Specific";                                  // 機種固有設定(接頭語)
        public const string SpecificGS = "SpecificGS";                              // 機種固有設定 XP-333(接頭語)
        #endregion

        #region 表示項目名
        public const string ManagerCodeName = "管理コード";
        public const string UserInfo1Name = "使用者情報１（おもに会社名）";
        public const string UserInfo2Name = "使用者情報２（おもに部署名）";
        public const string UserInfo3Name = "使用者情報３（おもに利用者名）";
        public const string UserInfo4Name = "使用者情報４（おもに社員コード番号）";
        public const string UserMailAddressName = "使用者登録メールアドレス";
        public const string ManagerMailAddressName = "管理者メールアドレス";
        #endregion
    }
}
