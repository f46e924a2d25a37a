namespace Pridavex.CoreSocial.API.Model
{
    /// <summary>
    /// The user state of a user.
    /// </summary>
    internal enum UserState
    {
        /// <summary>
        /// Unknown User State
        /// </summary>
        Unknown,

        /// <summary>
        /// Fully active user. The user has a backend handle, and a email address.
        /// </summary>
        Active,

        /// <summary>
        /// The user has been marked passive, due to multiple failed verifications, or missing username change within grace period.
        /// </summary>
        Passive,

        /// <summary>
        /// The user exists has no publicly verified identifiers linked with it.
        /// </summary>
        Anonymous,

        /// <summary>
        /// Special case: User has an FB identity but wasn't verified yet. At all other places the state is expected to be "ok"
        /// </summary>
        Pending,

        /// <summary>
        /// User has been suspended by an administrator. No activity is possible for this account anymore.
        /// </summary>
        Suspended,
    }
}
