namespace GoogleMobileAds.Api
{
    /// <summary> Enumerates the native ad types. </summary>
    public enum NativeAdType
    {
        /// <summary> Enumerator indicating a native template. </summary>
        CustomTemplate,
    }
}
