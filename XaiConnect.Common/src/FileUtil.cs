/*
 * File and folder helpers: setting a dialog's start folder, deleting, moving and creating files
 * and folders, and XML serialization to plain files or password-protected ZIP archives. It also
 * generates random passwords and writes password and ZIP files next to a given file. SaveXml pairs
 * with LoadXml, and SaveXmlAndZip pairs with LoadXmlInZip. Each pair uses the same XmlSerializer
 * type and, for ZIPs, the same entry name and password. The ZIP helpers use DotNetZip with
 * shift_jis entry names.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Ionic.Zip;
using Ionic.Zlib;

namespace PeltaLio.XaiConnect.Common.Class {
  public class FileUtil {

    /// <summary>
    /// The pool of characters that GeneratePassword picks from. It has 52 characters.
    /// </summary>
    private static readonly string _abc = "ABCDFGHKLMNPQRSTWXYZabcdefghijkmnopqrstuvwxyz2345679";

    /// <summary>
    /// ファイル選択画面の初期ディレクトリのセット
    /// </summary>
    public static void SetInitialDirectory(Microsoft.Win32.OpenFileDialog dlg, string path) {
      // A folder that does not exist leaves the dialog's initial directory unchanged. The two
      // overloads below follow the same rule.
      if (!Directory.Exists(path)) {
        return;
      }
      dlg.InitialDirectory = path;
    }
    /// <summary>
    /// 保存ファイル選択画面の初期ディレクトリのセット
    /// </summary>
    public static void SetInitialDirectory(Microsoft.Win32.SaveFileDialog sfd, string path) {
      if (!Directory.Exists(path)) {
        return;
      }
      sfd.InitialDirectory = path;
    }

    /// <summary>
    /// 保存ファイル選択画面の初期ディレクトリのセット
    /// </summary>
    public static void SetInitialDirectory(System.Windows.Forms.SaveFileDialog sfd, string path) {
      if (!Directory.Exists(path)) {
        return;
      }
      sfd.InitialDirectory = path;
    }

    public static void DeleteFile(string path) {
      if (!File.Exists(path)) {
        return;
      }
      // Resets the attributes first so that a read-only file can still be deleted. A file that
      // does not exist is ignored silently.
      File.SetAttributes(path, FileAttributes.Normal);
      File.Delete(path);
    }

    /// <summary>
    /// Deletes recursively. It throws if the folder does not exist.
    /// </summary>
    public static void DeleteFolder(string path) {
      //ディレクトリを根こそぎ削除します
      Directory.Delete(path, true);
    }

    public static void MoveFolder(string path, string movePath) {
      Directory.Move(path, movePath);
    }

    /// <summary>
    /// 指定されたファイルが読み取り専用に指定されているか調べる
    /// </summary>
    /// <param name="path">調べるファイルへのパス</param>
    /// <returns>Trueなら読み取り専用、Falseなら通常</returns>
    public static bool CheckFileIsReadOnly(string path) {
      // A missing file reports false, not read-only.
      if (!File.Exists(path)) {
        return false;
      }
      return ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
    }

    public static void CreateFolder(string path) {
      // The check is File.Exists, so nothing is created when a file already has this path.
      // CreateDirectory itself does nothing for an existing folder.
      if (!File.Exists(path)) {
        Directory.CreateDirectory(path);
      }
    }


    #region XML保存関連

    public static void SaveXml(string path, System.Type t, object obj) {
      FileStream fs = null;
      StreamWriter sw = null;
      try {
        // FileMode.Create overwrites any existing file.
        fs = new FileStream(path, FileMode.Create);
        sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        // An empty prefix and namespace stop the serializer from writing the xsi and xsd namespace
        // declarations.
        ns.Add("", "");
        XmlSerializer serializer = new XmlSerializer(t);
        serializer.Serialize(sw, obj, ns);
      } catch {
        throw;
      } finally {
        // The writer is flushed and closed before the stream, so buffered text reaches the file
        // even when serialization threw.
        if (sw != null) {
          sw.Flush();
          sw.Close();
          sw = null;
        }
        if (fs != null) {
          fs.Close();
        }
      }
    }

    /// <summary>
    /// XMLファイルから設定を読み込みます
    /// </summary>
    public static object LoadXml(string path, System.Type t) {
      FileStream fs = null;
      object ret = null;
      try {
        XmlReaderSettings settings = new XmlReaderSettings();
        // Turning off character checking lets the file load even if it holds characters outside
        // XML's allowed range. The caller casts the returned object to t.
        settings.CheckCharacters = false;
        using (XmlReader reader = XmlReader.Create(path, settings)) {
          XmlSerializer serializer = new XmlSerializer(t);
          ret = serializer.Deserialize(reader);
        }
      } catch {
        throw;
      } finally {
        if (fs != null) {
          fs.Close();
        }
      }
      return ret;
    }

    /// <summary>
    /// XML保存して、ZIPにする
    /// </summary>
    public static void SaveXmlAndZip(string zipPath, string xmlPath, string pwd, System.Type t, object obj) {
      using (var ms = new MemoryStream()) {
        using (var zip = new ZipFile(System.Text.Encoding.GetEncoding("shift_jis"))) {
          XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
          ns.Add("", "");
          XmlSerializer serializer = new XmlSerializer(t);
          // Serialization leaves the memory stream positioned at its end.
          serializer.Serialize(ms, obj, ns);

          zip.CompressionLevel = CompressionLevel.BestCompression;
          zip.Password = pwd;
          zip.AddEntry(xmlPath, ms);
          ms.Flush();
          // The entry takes its data from the stream when Save runs, so the stream is rewound
          // first. Otherwise the entry would be read from the end and stay empty.
          ms.Seek(0, SeekOrigin.Begin);
          zip.Save(zipPath);
        }
      }
    }

    /// <summary>
    /// ZIPを解凍して、XMLファイルのデータを読み込む
    /// </summary>
    public static object LoadXmlInZip(string zipPath, string xmlPath, string pwd, System.Type t) {
      object ret = null;
      using (var zip = ZipFile.Read(zipPath)) {
        using (MemoryStream ms = new MemoryStream()) {
          // The entry is looked up by the exact name it was saved under. The password must match
          // the one given to SaveXmlAndZip.
          zip[xmlPath].ExtractWithPassword(ms, pwd);
          // Extraction leaves the stream at its end, so it is rewound before the XML reader
          // starts.
          ms.Position = 0;
          XmlReaderSettings settings = new XmlReaderSettings();
          settings.CheckCharacters = false;
          using (XmlReader reader = XmlReader.Create(ms, settings)) {
            XmlSerializer serializer = new XmlSerializer(t);
            ret = serializer.Deserialize(reader);
          }
        }
      }
      return ret;
    }

    #endregion

    #region ZIP保存関連

    /// <summary>
    /// ランダムなパスワードを生成する
    /// </summary>
    public static string GeneratePassword(int length = 8) {
      System.Text.StringBuilder pwd = new System.Text.StringBuilder(length);
      using (var random = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
        byte[] buff = new byte[4];
        for (int i = 0; i < length; i++) {
          random.GetBytes(buff);
          // Each character takes 4 random bytes as a uint, modulo the pool size of 52. For
          // example, 100 % 52 = 48 picks '5'. A length of 0 returns an empty string.
          int idx = (int)(BitConverter.ToUInt32(buff, 0) % (uint)_abc.Length);
          char c = _abc[idx];
          pwd.Append(c);
        }
      }
      return pwd.ToString();
    }

    public static string GetFileFullName(string fileFullName, string fileName) {
      // Joins the first path's folder with the second path's file name. For example,
      // ("C:\a\b.xml", "x\y.zip") gives "C:\a\y.zip".
      return Path.GetDirectoryName(fileFullName) + @"\" + Path.GetFileName(fileName);
    }

    public static string CreatePasswordFile(string fileFullName, string pwd) {
      // Written next to the source file with its extension replaced. For example,
      // "C:\out\data.zip" gives "C:\out\data.passwd", and an existing file is overwritten.
      string newFileFullName = Path.GetDirectoryName(fileFullName) + @"\" + Path.GetFileNameWithoutExtension(fileFullName) + ".passwd";
      using (StreamWriter sw = new StreamWriter(newFileFullName, false, System.Text.Encoding.GetEncoding("utf-8"))) {
        sw.Write(pwd);
        sw.Close();
      }
      return newFileFullName;
    }

    public static string Zip(string fileFullName, string pwd) {
      // For example, "C:\out\data.csv" gives "C:\out\data.zip" in the same folder.
      string newFileFullName = Path.GetDirectoryName(fileFullName) + @"\" + Path.GetFileNameWithoutExtension(fileFullName) + ".zip";

      using (ZipFile zip = new ZipFile(System.Text.Encoding.GetEncoding("shift_jis"))) {
        zip.CompressionLevel = CompressionLevel.BestCompression;
        zip.Password = pwd;
        // The entry is renamed to the bare file name, so the archive holds no folder path.
        zip.AddFile(fileFullName).FileName = Path.GetFileName(fileFullName);
        zip.Save(newFileFullName);
        return newFileFullName;
      }

    }

    #endregion

  }
}
