namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// Constants the screens of several parts share: message ids, texts and formats.
    /// </summary>
    public class Constants {

    }
}
