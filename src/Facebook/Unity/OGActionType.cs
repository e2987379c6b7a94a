namespace Facebook.Unity
{
    /// <summary>
    /// The action type of an app request.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// Values are SEND = 0, ASKFOR = 1, TURN = 2.
        /// </summary>
        SEND,
        ASKFOR,
        TURN
    }
}
