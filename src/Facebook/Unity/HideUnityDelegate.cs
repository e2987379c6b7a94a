namespace Facebook.Unity
{
    /// <summary>
    /// Delegate used when communicating that the game should be hidden or shown, generally when pausing
    /// or showing a native dialog.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
