using System.IO;
using System.Net;

namespace PeltaLio.XaiConnect.Common.Class {
  public class FtpUtil {
    private string _ftpUserName;
    private string _ftpPassword;

    /// <summary>
    /// The credentials are kept in fields because CreateFpRequest reads them, so they must be set
    /// before that call.
    /// </summary>
    public void BinaryUploadOnly(string ftpUri, string uploadFilePath, string ftpUserId, string ftpPassword) {
      _ftpUserName = ftpUserId;
      _ftpPassword = ftpPassword;

      // FtpWebRequest作成
      FtpWebRequest ftpRequest = (FtpWebRequest)CreateFpRequest(new System.Uri(ftpUri));
      ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;   // FTPメソッドにアップロードセット
      // Without KeepAlive the control connection closes after this single upload.
      ftpRequest.KeepAlive = false;     // 要求完了後、制御接続を閉じる。
      ftpRequest.UseBinary = true;      // データ転送タイプをバイナリにセット
      ftpRequest.UsePassive = true;     // PassiveモードをON
      // A null proxy makes the request connect directly, ignoring any system proxy.
      ftpRequest.Proxy = null;          // Proxy使わない

      // The local file is opened before the request stream, so a file that cannot be read
      // throws before the upload starts and leaves the server's file as it was.
      using (FileStream fs = new FileStream(uploadFilePath, FileMode.Open, FileAccess.Read)) {
        using (Stream reqStream = ftpRequest.GetRequestStream()) {
          int len = 0;
          byte[] buff = new byte[1024];
          while ((len = fs.Read(buff, 0, buff.Length)) != 0) {
            reqStream.Write(buff, 0, len);
          }
          fs.Close();
          reqStream.Close();
        }
      }
    }

    private FtpWebRequest CreateFpRequest(System.Uri uri) {
      FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uri);
      ftpRequest.Credentials = new NetworkCredential(_ftpUserName, _ftpPassword);
      return ftpRequest;
    }

  }
}
