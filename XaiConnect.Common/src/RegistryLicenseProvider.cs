/*
 * A license provider for the component model. At runtime it grants a license only when a registry
 * value matches the licensed type's GUID. In any other usage mode it grants a design-time license.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace PeltaLio.XaiConnect.Common.Class {
  public class RegistryLicenseProvider : LicenseProvider {

    public RegistryLicenseProvider() {
    }

    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
      if (context.UsageMode == LicenseUsageMode.Runtime) {
        //ライセンス情報の取得
        RegistryKey regKey =
          Registry.LocalMachine.OpenSubKey(@"Software\PeltaLio\XaiConnect\Setup");
        if (regKey != null) {
          string license = (string)regKey.GetValue("License Key");
          if (license != null) {
            // Guid.ToString gives lower-case hex and the comparison is case-sensitive. That is why
            // the registry value is lowercased first, so an upper-case stored key still matches.
            if (string.Compare(type.GUID.ToString(), license.ToLower(), false) == 0) {
              return new RegistryLicenseRuntime(type);
            }
          }
        }
        //適正なライセンスがない場合
        if (allowExceptions) {
          // This happens when the key is missing, the value is missing, or the value does not
          // match. Without allowExceptions, the caller gets null instead.
          throw new LicenseException(type, instance,
            "You must have a license to use this component.");
        }
        return null;
      } else {
        //デザインモードの場合は、常にOKを返す
        return new RegistryLicenseDesigntime(type);
      }
    }
  }
}
