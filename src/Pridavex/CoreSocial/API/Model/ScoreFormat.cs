namespace Pridavex.CoreSocial.API.Model
{
    using System;

    /// <summary>
    /// Specifies the format used when rendering a score to <see cref="System.String"/>.
    /// </summary>
    internal enum ScoreFormat
    {
        /// <summary>
        /// The default string representation, <see cref="ScoreOnly"/>.
        /// </summary>
        Default,

        /// <summary>
        /// Renders the score's <value>Result</value> only.
        /// </summary>
        ScoreOnly,

        /// <summary>
        /// Renders the <value>Result</value>, and the score's level and mode within brackets.
        /// </summary>
        LevelAndMode,

        /// <summary>
        /// Renders the <value>Result</value>, and the score's level within brackets.
        /// </summary>
        LevelOnly,

        /// <summary>
        /// Renders the <value>Result</value>, and the score's mode within brackets.
        /// </summary>
        ModeOnly,

        /// <summary>
        /// Renders the <value>Result</value>, and the score's level followed by the score's mode,
        /// both within a single bracket.
        /// </summary>
        ScoreAndLevel
    }
}
