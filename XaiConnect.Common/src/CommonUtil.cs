/*
 * Static helpers for three unrelated jobs: parsing date strings, finding the Sunday and Saturday
 * of a date's week, and listing serial ports with their device details. GetDeviceNames pairs each
 * COM port name with a USB controller found through WMI. It then calls GetBluetoothPorts to attach
 * a Bluetooth display name to the port. GetBluetoothPorts scans every Plug and Play entity. For
 * each Bluetooth address it finds, it calls getBluetoothFriendlyName, which reads the device name
 * from the registry. Date values keep their time of day.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace PeltaLio.XaiConnect.Common.Class {
  public class CommonUtil {

    /// <summary>
    /// Passing null as the format provider means the current culture is used. Spaces before or
    /// after the text are allowed. Any parse failure returns null rather than throwing.
    /// </summary>
    public static DateTime? ConvertFromStringDateTime(string strDateTime, string fomat) {
      DateTime dtResult = DateTime.MinValue;
      if (DateTime.TryParseExact(strDateTime, fomat, null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowTrailingWhite, out dtResult)) {
        return dtResult;
      } else {
        return null;
      }
    }

    /// <summary>
    /// DayOfWeek counts from Sunday as 0, so the result is always the Sunday of that week. For a
    /// Wednesday (3), it steps back 3 days.
    /// </summary>
    public static DateTime StartDayOfThisWeek(DateTime d) {
      return d.AddDays(-(int)d.DayOfWeek);
    }

    /// <summary>
    /// For a Wednesday (3), it adds 6 - 3 = 3 days and lands on Saturday. A Saturday (6) returns
    /// itself.
    /// </summary>
    public static DateTime EndDayOfThisWeek(DateTime d) {
      return d.AddDays(6 - (int)d.DayOfWeek);
    }

    /// <summary>
    /// 接続デバイスの情報を取得します
    /// </summary>
    /// <returns>ポート名、デバイス名、表示名のリスト</returns>
    public static List<string[]> GetDeviceNames() {
      // Each entry is {port name, device name, Bluetooth display name}. When no USB controller
      // matches a port, the device name stays as the port name and the display name stays empty.
      List<string[]> result = new List<string[]>();

      List<string[]> btPorts = GetBluetoothPorts();

      string[] ports = System.IO.Ports.SerialPort.GetPortNames();
      ManagementClass win32UsbController = new ManagementClass("Win32_USBController");
      ManagementObjectCollection usbInstances = win32UsbController.GetInstances();      
      foreach (string port in ports) {
        string deviceName = port;
        string typeName = "";
        // A controller matches when its PNPDeviceID contains this text. For example, "COM3" is
        // searched for as "&&COM3".
        string usbDeviceId = "&&" + port;     // 接続ポートの条件
        string[] ary;
        foreach (ManagementObject usbController in usbInstances) {
          object status = usbController.GetPropertyValue("Status");
          if ((status != null) && (status.ToString().ToUpper().CompareTo("OK") == 0)) {
            // The WMI value is cast straight to uint, so a null ConfigManagerErrorCode would throw here.
            if ((uint)usbController.GetPropertyValue("ConfigManagerErrorCode") == 0) {
              object obj = usbController.GetPropertyValue("PNPDeviceID");
              if (obj != null) {
                string tmpDeviceId = obj.ToString();
                if (tmpDeviceId.Contains(usbDeviceId)) {
                  deviceName = tmpDeviceId;

                  // The display name is only looked up for a port that matched a USB controller.
                  // The first Bluetooth entry with the same port name wins.
                  if (btPorts == null) break;
                  foreach (string[] btData in btPorts) {
                    string portName = btData[0];
                    if (port.Equals(portName)) {
                      typeName = btData[2];
                      break;
                    }
                  }
                  break;
                }
              }
            }
          }
        }
        ary = new string[] { port, deviceName, typeName };
        result.Add(ary);
      }

      return result;
    }

    /// <summary>
    /// Bluetoothで繋がっているポート情報一覧を取得します。
    /// </summary>
    /// <returns>ポート情報のリスト</returns>
    public static List<string[]> GetBluetoothPorts() {
      // Captures the first "COM" followed by 1 to 8 digits in the device description, for example
      // "COM7".
      Regex reg = new Regex("(COM[0-9]{1,8})");
      List<string[]> bluetoothList = new List<string[]>();

      // Bluetoothのポート情報を取得
      ManagementObjectSearcher mbjs = new ManagementObjectSearcher("select * from Win32_PnPEntity");
      foreach (ManagementObject obj in mbjs.Get()) {
        // デバイスの名前を取得
        string devName = obj["Description"] as string;
        // デバイスのステータスを取得
        string status = obj["Status"] as string;
        // PNPデバイスIDを取得
        string pnpId = obj["PNPDeviceID"] as string;
        // ポート名
        string portName = string.Empty;
        string btAddress = string.Empty;

        // OKの時のみ処理
        if (status != null
          && pnpId != null
          && string.Equals(status, "OK", StringComparison.InvariantCulture)) {
          // Only entities whose Status is exactly "OK" get here. For example,
          // "BTHENUM\{...}_LOCALMFG&0002\7&1A2B3C4D&0&001122334455_C00000000" splits so that index
          // 4 is "001122334455_C00000000".
          string[] pnpIdList = pnpId.Split(new char[] { '&' });
          if (pnpIdList.Length > 4) {
            // The text before the first underscore is taken as the hex Bluetooth address, for
            // example "001122334455".
            string btData = pnpIdList[4].Split(new char[] { '_' })[0];
            Match m = reg.Match(devName);
            // Portが取得できていれば確定
            if (m.Success && m.Groups.Count > 1) {
              // ポート名を取得
              portName = m.Groups[1].ToString();
              // A segment that parses to zero is skipped. A segment that is not valid hex makes
              // Convert.ToUInt64 throw.
              if (Convert.ToUInt64(btData, 16) > 0) {
                btAddress = getBluetoothFriendlyName(btData);
                string[] retString = new string[] { portName, devName, btAddress };
                bluetoothList.Add(retString);
              }
            }
          }
        }
      }
      return bluetoothList;
    }

    /// <summary>
    /// Bluetoothのデバイスアドレスから表示名を取得する。
    /// 取得に失敗した場合は string.Emptyを返却する
    /// </summary>
    /// <param name="btAddress">Bluetoothのデバイスアドレス</param>
    /// <returns>指定アドレスが見つかった場合は、Bluetoothの表示名。見つからない場合はstring.Empty</returns>
    private static string getBluetoothFriendlyName(string btAddress) {
      // Returns string.Empty when the device's subkey or its binary "Name" value is missing.
      string result = string.Empty;
      string key = @"SYSTEM\CurrentControlSet\Services\BTHPORT\" +
                             "Parameters\\Devices\\{0}";
      string keyName = string.Format(key, btAddress);
      using (RegistryKey rDeviceKey = Registry.LocalMachine.OpenSubKey(keyName)) {
        if (rDeviceKey != null) {
          byte[] nameByte = rDeviceKey.GetValue("Name") as byte[];
          if (nameByte != null) {
            // The stored name is decoded as ASCII bytes. Trailing NUL padding is then trimmed.
            result = System.Text.Encoding.GetEncoding("ASCII").GetString(nameByte);
            result = result.Trim('\0');
          }
        }
      }
      return result;
    }

  }
}
