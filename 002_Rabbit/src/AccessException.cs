/// <summary>
/// 結果エラーのときに使われる
/// </summary>
public class AccessException : System.Exception {

    /// <summary>
    /// Initializes a new instance of the <see cref = "AccessException"/> class.
    /// </summary>
    /// <param name="access">.</param>
    public AccessException(Access access) {
        this.Access = access;
    }

    /// <summary>
    /// Gets the access.
    /// </summary>
    /// <value>The access.</value>
    public Access Access { get; private set; }
}
