namespace Facebook.Unity.Mobile
{
    using System;

    /// <summary>
    /// Mobile-specific methods that all mobile platforms must implement.
    /// </summary>
    internal interface IMobileFacebook : IFacebook
    {
        /// <summary>
        /// Gets or sets the dialog mode that will be used for sharing and app requests.
        /// </summary>
        /// <value>The dialog mode to set than can be (Default - iOS6up: Native, Android: Auto).
        /// Options: Native - Native Dialogs, WebView -  View Dialogs, Auto - Dialog picks best method</value>
        ShareDialogMode ShareDialogMode
        {
            // The summary's option names differ from the enum: WebView is ShareDialogMode.WEB,
            // Auto is AUTOMATIC, and FEED is not listed.
            get;
            set;
        }

        /// <summary>
        /// Opens an app invite dialog.
        /// </summary>
        /// <param name="appLinkUrl">The App Link URL that the invite will open.</param>
        /// <param name="previewImageUrl">The URI of the preview image that will represent the invite.</param>
        /// <param name="callback">The response callback.</param>
        void AppInvite(
            Uri appLinkUrl,
            Uri previewImageUrl,
            FacebookDelegate<IAppInviteResult> callback);

        /// <summary>
        /// Fetches any deferred app link data that relates to this app's usage.
        /// </summary>
        /// <param name="callback">The callback that will get the data.</param>
        void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);
    }
}
