namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Extends IResult to include properties specific to app link results.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the URL from the given app link.
        /// </summary>
        /// <value>The URL from the given app link.</value>
        string Url { get; }

        /// <summary>
        /// Gets the target URL that was sent via the app link.
        /// </summary>
        /// <value>The target URL, or <c>null</c> if none was set.</value>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the ref used for the app link, e.g. an affiliate code.
        /// </summary>
        /// <value>The ref name, or <c>null</c> if not present.</value>
        string Ref { get; }

        /// <summary>
        /// Gets the extras that were sent with the app link, if any.
        /// </summary>
        /// <value>The extras dictionary.</value>
        IDictionary<string, object> Extras { get; }
    }
}
