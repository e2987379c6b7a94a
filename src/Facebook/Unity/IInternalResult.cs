namespace Facebook.Unity
{
    /// <summary>
    /// Internal interface for results that carry the callback id of their async call.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Gets the callback id for the async action sent to the native sdk.
        /// </summary>
        /// <value>Callback id.</value>
        string CallbackId { get; }
    }
}
