namespace Pridavex.CoreSocial.API.Model
{
    /// <summary>
    /// Describes the state of a payment.
    /// </summary>
    internal enum PaymentState
    {
        /// <summary>
        /// A payment was OPENed but is not yet processed.
        /// </summary>
        Unknown,

        /// <summary>
        /// Confirmation that the underlying item was successfully transfered in exchange what the balance.
        /// </summary>
        Booked,

        /// <summary>
        /// Confirmation that an OPENed payment was cancelled, e.g. because of
        /// <value>InsufficientBalance</value> or because the SecretCode was expired.
        /// </summary>
        Cancelled,

        /// <summary>
        /// Confirmation that a payment was created, either via SecretCode or transfer.
        /// </summary>
        Created,

        /// <summary>
        /// Execution of the order failed due to an internal error.
        /// </summary>
        Failed,

        /// <summary>
        /// Execution has not yet completed.
        /// </summary>
        Pending
    }
}
