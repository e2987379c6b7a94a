namespace Facebook.Unity
{
    /// <summary>
    /// HTTP methods to be used for Graph API calls
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// GET = 0, POST = 1, DELETE = 2; no other verbs exist here.
        /// </summary>
        GET,
        POST,
        DELETE
    }
}
