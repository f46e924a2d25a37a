namespace Pridavex.CoreSocial.API.Model
{
    /// <summary>
    /// Describes the state of the device based on the most recent Device Verification process.
    /// </summary>
    internal enum DeviceState
    {
        /// <summary>
        /// A new device was created (via an anonymous signup) and Verification is still in progress.
        /// </summary>
        Unknown,

        /// <summary>
        /// The device is already verified according to its (IP-address based) fingerprint.
        /// </summary>
        Freed,

        /// <summary>
        /// The device is not verified due to an internal error.
        /// </summary>
        Failed,

        /// <summary>
        /// The device is verified via a SecredCode, typically obtained via Library, since the Platform was not able to obtain a fingerprint.
        /// </summary>
        Verified = 200,

        /// <summary>
        /// The device was created (via an anonymous signup) but verification has not yet been started.
        /// </summary>
        Created = 201,
    }
}
