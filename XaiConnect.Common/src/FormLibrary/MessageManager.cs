namespace PeltaLio.XaiConnect.Common.Class.FormLibrary {
  /// <summary>
  /// 画面のメッセージ管理
  /// </summary>
  public class MessageManager {
    /// <summary>
    /// 画面定義のメッセージ番号から、表示・例外に渡すメッセージIDを取得する
    /// </summary>
    /// <param name="messageNo">メッセージ番号（メッセージID形式）</param>
    /// <returns>メッセージID（未指定時は空文字）</returns>
    public static string g(string messageNo) {
      if (string.IsNullOrEmpty(messageNo)) {
        return string.Empty;
      }
      return messageNo.Trim();
    }
  }
}
