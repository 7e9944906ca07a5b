namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 地図画面のファイル名
    /// </summary>
    public class FileConst {

        /// <summary>地図ページ（MappingDef.INDEXHTML）</summary>
        public const string InitFileName = "index.html";
    }
}
