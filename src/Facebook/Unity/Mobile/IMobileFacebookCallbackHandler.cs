namespace Facebook.Unity.Mobile
{
    /// <summary>
    /// Mobile-specific callback methods that all mobile platforms must implement.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        /// <summary>
        /// Helper method called by the platform specific SDK when an App Invite's methods complete.
        /// </summary>
        /// <param name="message">Contains the result of the app invite methods. Can indicate success or failure.</param>
        void OnAppInviteComplete(string message);

        /// <summary>
        /// Helper method called by the platform-specific SDK when a
        /// FetchDeferredAppLink call completes.
        /// </summary>
        /// <param name="message">Message containing the result of a FetchDeferredAppLink call.
        /// Can indicate success or failure.</param>
        void OnFetchDeferredAppLinkComplete(string message);
    }
}
