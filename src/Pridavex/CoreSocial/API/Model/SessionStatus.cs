namespace Pridavex.CoreSocial.API.Model
{
    /// <summary>
    /// Describes the status of an existing session.
    /// </summary>
    internal enum SessionStatus
    {
        /// <summary>
        /// The session is currently unusable because it has expired. The next request will fail with an
        /// authentication error since a new session has to be acquired first.
        /// </summary>
        Expired,

        /// <summary>
        /// The session is currently being authenticated. The next request will be scheduled until an authentication attempt succeeds or fails.
        /// </summary>
        Authenticating,

        /// <summary>
        /// The session is currently authenticated. The next request will be treated as such.
        /// </summary>
        Authenticated
    }
}
