namespace Pridavex.CoreSocial.API.Model
{
    /// <summary>
    /// Represents the kind of activity target of an activity.
    /// </summary>
    internal enum ActivityTargetType
    {
        /// <summary>
        /// Not an ActivityTarget
        /// </summary>
        None,

        /// <summary>
        /// Refers to a challenge.
        /// </summary>
        Challenge,

        /// <summary>
        /// Refers to a score.
        /// </summary>
        Score,

        /// <summary>
        /// Refers to an achievement.
        /// </summary>
        Achievement,

        /// <summary>
        /// Refers to friends.
        /// </summary>
        Friends,

        /// <summary>
        /// Refers to a promotion payment.
        /// </summary>
        PromotionPayment,

        /// <summary>
        /// Refers to Facebook.
        /// </summary>
        Facebook,

        /// <summary>
        /// Refers to Twitter.
        /// </summary>
        Twitter
    }
}
