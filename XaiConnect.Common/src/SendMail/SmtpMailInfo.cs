/*
 * The data for one outgoing mail, which Smtp.Send reads. Strings default to empty and the
 * recipient and attachment lists start empty, so a new instance can be filled in step by step.
 */
using System.Collections.Generic;
using System.Text;

namespace PeltaLio.XaiConnect.Common.Class.SendMail {
  /// <summary>
  /// 送信するメール情報を格納するクラス
  /// </summary>
  public class SmtpMailInfo {
    private string _from = "";
    /// <summary>
    /// Each address gets its own RCPT TO and is joined with ", " into the To header.
    /// </summary>
    private List<string> _to = new List<string>();
    private string _subject = "";
    private string _body = "";
    /// <summary>
    /// An empty list sends a plain text mail. Any entry switches Smtp to a multipart body with
    /// base64 parts.
    /// </summary>
    private List<string> _filePath = new List<string>();
    /// <summary>
    /// Code page 50220 is the default. Smtp uses this encoding for the connection's reader and
    /// writer, the base64 of the subject and body, and the charset headers.
    /// </summary>
    private Encoding _encoding = Encoding.GetEncoding(50220);

    /// <summary>
    /// 送信元メールアドレス
    /// </summary>
    public string From {
      get { return _from; }
      set { _from = value; }
    }

    /// <summary>
    /// 送信先メールアドレス
    /// </summary>
    public List<string> To {
      get { return _to; }
      set { _to = value; }
    }

    /// <summary>
    /// 題名
    /// </summary>
    public string Subject {
      get { return _subject; }
      set { _subject = value; }
    }

    /// <summary>
    /// 本文
    /// </summary>
    public string Body {
      get { return _body; }
      set { _body = value; }
    }

    /// <summary>
    /// 添付ファイルのファイルパス（絶対パスで指定してください）
    /// </summary>
    public List<string> FilePath {
      get { return _filePath; }
      set { _filePath = value; }
    }

    /// <summary>
    /// 文字エンコード（デフォルトはiso-2022-jp（JISコード））
    /// </summary>
    public Encoding Encoding {
      get { return _encoding; }
      set { _encoding = value; }
    }
  }
}
