namespace AppResources {

    /// <summary>
    /// Keys of the screens' resources: message ids, texts and style names, each returned by a method.
    /// </summary>
    public static class ResourceKeys {

    }
}
