/*
 * A minimal SMTP client over TcpClient. Send runs one whole session: Connect, EHLO, optional AUTH,
 * MAIL FROM, RCPT TO for each recipient, DATA, then QUIT. Close always runs at the end. Each
 * command goes through SendAndReceiveData, which stores the server's reply text and three-digit
 * code in shared fields. Each step then checks that code and throws SmtpException with the reply
 * when it is not what it expects. When any AuthMethod is set, the connection is wrapped in TLS
 * straight away. The message text is built by hand as plain text or as a base64 multipart body
 * with attachments.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace PeltaLio.XaiConnect.Common.Class.SendMail {

  public class Smtp : IDisposable {
    /// <summary>
    /// Connection and login settings. They are read when Connect and Authenticate run.
    /// </summary>
    private string _smtpServer = "";
    private int _smtpPort = 25;
    private string _authUserName = "";
    private string _authPassword = "";
    /// <summary>
    /// Defaults to this machine's host name.
    /// </summary>
    private string _heloName = Dns.GetHostName();
    private SmtpAuthMethod _authMethod;

    private TcpClient _socket;
    private NetworkStream _stream;
    private SslStream _sslstream;
    private StreamReader _reader;
    private StreamWriter _writer;

    /// <summary>
    /// The last reply's full text and its leading three-digit code. ReceiveData overwrites both
    /// after every command.
    /// </summary>
    private string _receivedMessage;
    private int _receivedCode;

    /// <summary>
    /// Copied from the mail by Send. The reader, writer and all base64 encoding depend on it.
    /// </summary>
    private Encoding _encoding;

    /// <summary>
    /// In milliseconds. It is applied to both socket receive and send.
    /// </summary>
    private const int StmpTimeout = 2000;

    /// <summary>
    /// SMTPサーバのアドレス
    /// </summary>
    public string SmtpServer {
      get { return _smtpServer; }
      set { _smtpServer = value; }
    }

    /// <summary>
    /// SMTPサーバのポート番号
    /// </summary>
    public int SmtpPort {
      get { return _smtpPort; }
      set { _smtpPort = value; }
    }

    /// <summary>
    /// SMTP Authのユーザ名
    /// </summary>
    public string AuthUserName {
      get { return _authUserName; }
      set { _authUserName = value; }
    }

    /// <summary>
    /// SMTP Authのパスワード
    /// </summary>
    public string AuthPassword {
      get { return _authPassword; }
      set { _authPassword = value; }
    }

    /// <summary>
    /// SMTP Authを行うかどうか
    /// </summary>
    public SmtpAuthMethod AuthMethod {
      get { return _authMethod; }
      set { _authMethod = value; }
    }

    /// <summary>
    /// HELOで使用するドメイン名
    /// </summary>
    public string HeloName {
      get { return _heloName; }
      set { _heloName = value; }
    }

    /// <summary>
    /// メール送信を行う。
    /// </summary>
    /// <param name="mail">送信するメール情報</param>
    public void Send(SmtpMailInfo mail) {
      // The encoding is set before Connect because Connect builds the reader and writer with it.
      // Calling Connect directly without Send leaves it unset.
      _encoding = mail.Encoding;
      try {
        // 接続
        Connect();

        // HELOコマンドを送信
        SendHeloCommand(HeloName);

        // 認証を行うか
        if (AuthMethod != SmtpAuthMethod.None) {
          // 認証を行う
          Authenticate();
        }

        // MAIL FROMコマンドを送信
        SendMailFromCommand(mail.From);

        // RCPT TOコマンドを送信
        SendRcptToCommand(mail.To);

        // メール本文を送信
        SendDataCommand(mail);

        // QUITコマンドを送信
        SendQuitCommand();
      } finally {
        Close();
      }
    }

    /// <summary>
    /// SMTPサーバーに接続する。
    /// </summary>
    public void Connect() {
      // Any earlier connection is closed first, so one instance holds only one session at a time.
      if (_socket != null) {
        Close();
      }

      _socket = new TcpClient();

      _socket.Connect(SmtpServer, SmtpPort);

      // タイムアウトを設定
      _socket.ReceiveTimeout = StmpTimeout;
      _socket.SendTimeout = StmpTimeout;

      // Any authentication method also means TLS starts immediately on connect, without STARTTLS.
      // The server certificate is checked against SmtpServer.
      if (AuthMethod != SmtpAuthMethod.None) {
        _sslstream = new SslStream(_socket.GetStream());

        // 転送の暗号化を行う（ここではデフォルトのオプションを使用した暗号化資格情報を使用する）
        _sslstream.AuthenticateAsClient(SmtpServer);

        // 送受信設定
        _reader = new StreamReader(_sslstream, _encoding);
        _writer = new StreamWriter(_sslstream, _encoding);
      } else {
        // ストリームを取得
        _stream = _socket.GetStream();
        // 送受信設定
        _reader = new StreamReader(_stream, _encoding);
        _writer = new StreamWriter(_stream, _encoding);
      }

      // SMTPサーバの応答を受信
      ReceiveData();

      // 220が帰ってこなかったら終了
      if (_receivedCode != 220) {
        // The server's greeting must be 220, or the connection attempt fails.
        throw new SmtpException(_receivedMessage);
      }
    }

    /// <summary>
    /// データ送受信を行う。
    /// （デバッグ用に、public属性をつけておく。）
    /// </summary>
    /// <param name="message">送信データ（行末は"\r\n"で終了してください）</param>
    /// <returns>SMTPサーバの応答</returns>
    public string SendAndReceiveData(string message) {
      // Only Connect sets _socket, and Dispose clears it, so this guard also catches use after
      // Close.
      if (_socket == null) {
        throw new SmtpException("サーバーに接続していません。");
      }
      // データを送信
      SendData(message);

      // 受信
      ReceiveData();

      return _receivedMessage;
    }

    /// <summary>
    /// Close
    /// </summary>
    public void Close() {
      Dispose();
    }

    /// <summary>
    /// リソースを解放する。（IDisposableの実装）
    /// </summary>
    public void Dispose() {
      // Closes the readers, streams and socket in that order. Only _socket is reset to null, and
      // that is what Connect and SendAndReceiveData check.
      if (_reader != null) {
        _reader.Close();
      }
      if (_writer != null) {
        _writer.Close();
      }
      if (_sslstream != null) {
        _sslstream.Close();
      }
      if (_stream != null) {
        _stream.Close();
      }
      if (_socket != null) {
        _socket.Close();
      }
      _socket = null;
    }

    /// <summary>
    /// データを受信し、結果を内部変数に保持する
    /// </summary>
    private void ReceiveData() {
      StringBuilder sb = new StringBuilder();
      string line;
      do {
        // A null line means the server closed the stream. If that happens before any text arrives,
        // the Substring below throws.
        line = _reader.ReadLine();
        if (line == null) {
          break;
        }
        sb.Append(line).Append("\r\n"); ;
      } while (Regex.IsMatch(line, @"^\d+-"));

      _receivedMessage = sb.ToString();
      _receivedCode = int.Parse(_receivedMessage.Substring(0, 3));
    }

    /// <summary>
    /// データを送信する
    /// </summary>
    private void SendData(string str) {
      _writer.Write(str);
      _writer.Flush();
    }

    /// <summary>
    /// EHLOコマンドを送信
    /// </summary>
    /// <param name="domainName">ドメイン名</param>
    private void SendHeloCommand(string domainName) {
      SendAndReceiveData("EHLO " + domainName + "\r\n");
      if (_receivedCode != 250) {
        throw new SmtpException(_receivedMessage);
      }
    }

    /// <summary>
    /// MAIL FROMコマンドを送信
    /// </summary>
    /// <param name="fromAddress">送信元メールアドレス</param>
    private void SendMailFromCommand(string fromAddress) {
      SendAndReceiveData("MAIL FROM:<" + fromAddress + ">\r\n");
      if (_receivedCode != 250) {
        throw new SmtpException(_receivedMessage);
      }
    }

    /// <summary>
    /// RCPT TOコマンドを送信
    /// </summary>
    /// <param name="toAddresses">送信先メールアドレスのリスト</param>
    private void SendRcptToCommand(List<string> toAddresses) {
      // Each recipient is sent separately. Replies 250 and 251 are accepted, and anything else
      // stops the send.
      foreach (string to in toAddresses) {
        SendAndReceiveData("RCPT TO:<" + to + ">\r\n");
        if (_receivedCode < 250 || 251 < _receivedCode) {
          throw new SmtpException(_receivedMessage);
        }
      }
    }

    /// <summary>
    /// DATAコマンドを送信
    /// </summary>
    /// <param name="mail">メール情報</param>
    private void SendDataCommand(SmtpMailInfo mail) {
      // 354 means the server is waiting for message text. Headers and body are then sent in one
      // write, ending with the lone-dot line.
      SendAndReceiveData("DATA\r\n");
      if (_receivedCode != 354) {
        throw new SmtpException(_receivedMessage);
      }

      string sendData = string.Empty;

      //添付ファイルのあるなしで、送信するデータを切り替える
      if (mail.FilePath == null || mail.FilePath.Count == 0) {
        //添付なし
        sendData = CreateSendStringDataFromMessage(mail);
      } else {
        //添付あり
        sendData = CreateSendStringDataWithAttachedFromMessage(mail);
      }

      SendAndReceiveData(sendData);
      if (_receivedCode != 250) {
        throw new SmtpException(_receivedMessage);
      }
    }

    private string CreateSendStringDataFromMessage(SmtpMailInfo mail) {
      /* メール本文の作成 */
      StringBuilder sb = new StringBuilder();
      sb.Append("From: ").Append(mail.From).Append("\r\n");
      string to = string.Join(", ", mail.To.ToArray());
      sb.Append("To: ").Append(to).Append("\r\n");
      sb.Append("Subject: ").Append(GetBase64StringForSend(mail.Subject)).Append("\r\n");
      sb.Append("MIME-Version: 1.0\r\n");
      sb.Append("Content-Transfer-Encoding: 7bit\r\n");
      sb.Append("Content-Type: text/plain; charset=" + _encoding.BodyName + "\r\n");
      // A line holding only "." would end the DATA early, so it is doubled to "..". The closing
      // "\r\n.\r\n" then marks the real end.
      sb.Append("\r\n").Append(mail.Body.Replace("\r\n.\r\n", "\r\n..\r\n"));
      sb.Append("\r\n.\r\n");
      return sb.ToString();

    }
    private string CreateSendStringDataWithAttachedFromMessage(SmtpMailInfo mail) {

      // A timestamp plus TickCount gives a boundary, for example "20240101120000" followed by the
      // tick value. It must not appear in the body or attachment text.
      string boundary = DateTime.Now.ToString("yyyyMMddHHmmss") + System.Environment.TickCount.ToString(); ;

      StringBuilder sb = new StringBuilder();
      sb.Append("From: ").Append(mail.From).Append("\r\n");
      string to = string.Join(", ", mail.To.ToArray());
      sb.Append("To: ").Append(to).Append("\r\n");
      sb.Append("Subject: ").Append(GetBase64StringForSend(mail.Subject)).Append("\r\n");
      sb.Append("MIME-Version: 1.0\r\n");
      sb.Append("Content-Transfer-Encoding: base64\r\n");
      // The blank line after this header ends the top-level headers. Each part below starts with
      // "--" plus the boundary.
      sb.Append("Content-Type: Multipart/Mixed; boundary=").Append(boundary).Append("\r\n\r\n");

      sb.Append("--").Append(boundary).Append("\r\n");
      sb.Append("Content-Transfer-Encoding: base64\r\n");
      sb.Append("Content-Type: text/plain; charset=" + _encoding.BodyName + "\r\n\r\n");
      // The body is wrapped every 76 characters, as the attachments are, to stay within SMTP's line limit.
      sb.Append(Convert.ToBase64String(_encoding.GetBytes(mail.Body.Replace("\r\n.\r\n", "\r\n..\r\n")), Base64FormattingOptions.InsertLineBreaks));
      sb.Append("\r\n");

      //添付ファイル付きの場合
      foreach (var filePath in mail.FilePath) {
        // A missing file gives an empty string, so that attachment is left out without an error.
        string data = GetBase64StringForFile(filePath);
        if (!string.IsNullOrEmpty(data)) {
          sb.Append("--").Append(boundary).Append("\r\n");
          sb.Append("Content-Transfer-Encoding: base64\r\n");
          // The file name is sent as an encoded word in the mail's encoding, the same as the
          // subject.
          sb.Append("Content-Type: application/octet-stream; name=\"" + GetBase64StringForSend(Path.GetFileName(filePath)) + "\"\r\n");
          sb.Append("Content-Disposition: attachment; filename=\"" + GetBase64StringForSend(Path.GetFileName(filePath)) + "\"\r\n");
          sb.Append("\r\n").Append(data).Append("\r\n");
        }
      }

      // The closing boundary carries a trailing "--". The lone dot then ends DATA.
      sb.Append("--").Append(boundary).Append("--\r\n");
      sb.Append("\r\n.\r\n");
      return sb.ToString();
    }

    private void SendQuitCommand() {
      SendAndReceiveData("QUIT\r\n");

      // QUITコマンドを送信後、サーバから'221'か'421'が返ってこない時があるのでここでは例外を出さない。
    }

    /// <summary>
    /// SMTP認証をおこなう
    /// </summary>
    private void Authenticate() {
      // The None value and any value not listed send no AUTH command.
      switch (AuthMethod) {
        case SmtpAuthMethod.Plain:
          AuthenticateWithAuthPlain();
          break;
        case SmtpAuthMethod.Login:
          AuthenticateWithAuthLogin();
          break;
        case SmtpAuthMethod.CramMd5:
          AuthenticateWithCramMd5();
          break;
      }
    }

    private void AuthenticateWithAuthPlain() {
      // AUTH PLAINコマンド送信
      SendAndReceiveData("AUTH PLAIN\r\n");
      // A 502 reply skips authentication and the send continues unauthenticated. Any other code
      // apart from 334 throws.
      if (_receivedCode != 334) {
        //Microsoft Exchange Server 2007でPLAIN認証ができない場合はスルー
        if (_receivedCode == 502) {
          return;
        } else {
          throw new SmtpException(_receivedMessage);
        }
      }
      // The PLAIN payload is the user name, NUL, the user name again, NUL, then the password. All
      // of it is base64-encoded in the mail's encoding.
      var authData = AuthUserName + (char)0 + AuthUserName + (char)0 + AuthPassword;

      SendAndReceiveData(GetBase64String(authData) + "\r\n");
      if (_receivedCode != 235) {
        throw new SmtpException(_receivedMessage);
      }
    }

    private void AuthenticateWithAuthLogin() {
      // AUTH LOGINコマンド送信
      SendAndReceiveData("AUTH LOGIN\r\n");
      // The server answers 334 twice, once for the user name and once for the password. Success is
      // 235.
      if (_receivedCode != 334) {
        //Microsoft Exchange Server 2007でLOGIN認証ができない場合はスルー
        if (_receivedCode == 502) {
          return;
        } else {
          throw new SmtpException(_receivedMessage);
        }
      }

      // ユーザーIDを送信
      SendAndReceiveData(GetBase64String(AuthUserName) + "\r\n");
      if (_receivedCode != 334) {
        throw new SmtpException(_receivedMessage);
      }

      // パスワードを送信
      SendAndReceiveData(GetBase64String(AuthPassword) + "\r\n");
      if (_receivedCode != 235) {
        throw new SmtpException(_receivedMessage);
      }
    }

    private void AuthenticateWithCramMd5() {
      // AUTH CRAM-MD5コマンド送信
      SendAndReceiveData("AUTH CRAM-MD5\r\n");
      // The challenge is the text after "334 ". It keeps its trailing CRLF, which
      // Convert.FromBase64String skips as white space.
      if (_receivedCode != 334) {
        //Microsoft Exchange Server 2007でCRAM-MD5認証ができない場合はスルー
        if (_receivedCode == 502) {
          return;
        } else {
          throw new SmtpException(_receivedMessage);
        }
      }

      //CRAMチャレンジレスポンス生成
      SendAndReceiveData(CreateCramMd5ResponseString(_receivedMessage.Substring(4), AuthUserName, AuthPassword) + "\r\n");
      if (_receivedCode != 235) {
        throw new SmtpException(_receivedMessage);
      }
    }

    /// <summary>
    /// The key is the UTF-8 password and the HMAC-MD5 runs over the decoded challenge. The 16 hash
    /// bytes become 32 lower-case hex digits, for example "AB-CD-…" turns into "abcd…". The
    /// response is base64 of "user hash".
    /// </summary>
    private static string CreateCramMd5ResponseString(string challenge, string username, string password) {

      //チャレンジ文字列をデコード
      var challengeBytes = Convert.FromBase64String(challenge);

      //HMAC-MD5の生成
      HMACMD5 hmacMd5 = new HMACMD5(System.Text.Encoding.UTF8.GetBytes(password));

      //ハッシュ値を計算
      var hashHmacMd5Bytes = hmacMd5.ComputeHash(challengeBytes);
      hmacMd5.Clear();

      //ハッシュ値は、16進数に直してから利用する。
      string hash = BitConverter.ToString(hashHmacMd5Bytes).Replace("-", "").ToLower();

      //ユーザー名とハッシュ値
      string authString = username + " " + hash;

      //文字列をエンコード
      var authBytes = Encoding.UTF8.GetBytes(authString);

      //レスポンス文字列
      return Convert.ToBase64String(authBytes);
    }

    private string GetBase64String(string str) {
      return Convert.ToBase64String(_encoding.GetBytes(str));
    }

    /// <summary>
    /// Wraps text as an RFC 2047 encoded word, such as "=?iso-2022-jp?B?…?=". An empty string stays
    /// empty.
    /// </summary>
    private string GetBase64StringForSend(string str) {
      if (str == "") {
        return "";
      }
      return "=?" + _encoding.BodyName + "?B?" + GetBase64String(str) + "?=";
    }
    /// <summary>
    /// Reads the whole file into memory in one buffer sized to its length.
    /// </summary>
    private string GetBase64StringForFile(string filePath) {
      FileStream fs = null;
      byte[] data = null;

      //ファイルがない場合は空を返却
      if (!File.Exists(filePath)) {
        return string.Empty;
      }

      try {
        fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        data = new byte[fs.Length];
        fs.Read(data, 0, (int)fs.Length);
      } catch {
        throw;
      } finally {
        if (fs != null) {
          fs.Close();
        }
      }

      //データの返却（SMTPの行長制限を超えないよう76文字ごとに改行する）
      return Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks);
    }
  }
}
