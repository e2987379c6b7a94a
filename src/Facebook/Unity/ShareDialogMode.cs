namespace Facebook.Unity
{
    /// <summary>
    /// The dialog mode that the share dialog will be opened in.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// Automatic dialog that lets the underlying SDK decide.
        /// </summary>
        AUTOMATIC,

        /// <summary>
        /// Native dialog, if available.
        /// </summary>
        NATIVE,

        /// <summary>
        /// Web dialog, forces open in the browser.
        /// </summary>
        WEB,

        /// <summary>
        /// Feed dialog, follows a dialog with a web dialog share.
        /// </summary>
        FEED
    }
}
