namespace Facebook.Unity
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Extends IResult to include properties specific to app request results.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request id.
        /// </summary>
        /// <value>The request id.</value>
        string RequestID { get; }

        /// <summary>
        /// Gets the invitee ids.
        /// </summary>
        /// <value>The invitee ids.</value>
        IEnumerable<string> To { get; }
    }

    /// <summary>
    /// Extends IResult to include properties specific to group create results. 
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the group id.
        /// </summary>
        /// <value>The group id.</value>
        string GroupId { get; }
    }

    /// <summary>
    /// Extends IResult to include properties specific to graph results.
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the graph results when available.
        /// </summary>
        /// <value>The dictionary.</value>
        IList<object> ResultList { get; }

        /// <summary>
        /// Gets the image from the result.
        /// </summary>
        /// <value>The texture.</value>
        Texture2D Texture { get; }
    }

    /// <summary>
    /// Extends IResult to include properties specific to login results.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the access token of the user from the login call.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }

    /// <summary>
    /// Extends IResult to include properties specific to share results.
    /// 
    /// Shared across app request, feed, group create and share calls.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post id.
        /// </summary>
        /// <value>The post id.</value>
        string PostId { get; }
    }
}
