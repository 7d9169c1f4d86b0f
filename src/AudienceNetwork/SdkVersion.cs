namespace AudienceNetwork
{
    /// <summary>
    /// The version of this SDK.
    /// </summary>
    public class SdkVersion
    {
        /// <summary>
        /// Fixed string matching the 4.9.0 folder; keep them in step.
        /// </summary>
        public static string Build { get { return "4.9.0"; } }
    }

}
