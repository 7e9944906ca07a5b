/*
 * The license handed out when the registry key matches at runtime. Its key is the GUID string of
 * the licensed type, and it holds nothing to release.
 */
using System;
using System.ComponentModel;

namespace PeltaLio.XaiConnect.Common.Class {
  public class RegistryLicenseRuntime : License {

    private Type _type;

    public RegistryLicenseRuntime(Type type) {
      if (type == null) {
        throw new NullReferenceException("'type' cannot be a null reference.");
      }
      _type = type;
    }

    public override string LicenseKey {
      get {
        return _type.GUID.ToString();
      }
    }

    public override void Dispose() {
      //解放するリソースがないので特になし
    }
  }
}
