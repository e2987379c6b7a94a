namespace Facebook.Unity
{
    /// <summary>
    /// Default delegate used when calling for Init with a game object.
    /// </summary>
    public delegate void InitDelegate();

    /// <summary>
    /// Generic delegate used by the Facebook SDK when calling back with a result.
    /// </summary>
    /// <param name="result">Result returned by the SDK in async calls that return a result.</param>
    public delegate void FacebookDelegate<T>(
        T result) where T : IResult;
}
