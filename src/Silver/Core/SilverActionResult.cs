namespace Silver.Core
{
    /// <summary>
    /// The outcome of an action with its main message.
    /// </summary>
    public class SilverActionResult
    {
        /// <summary>
        /// The possible outcomes.
        /// </summary>
        public enum SilverActionsResults
        {
            /// <summary>The action succeeded.</summary>
            Success,
            /// <summary>The action failed.</summary>
            Failure
        }

        /// <summary>
        /// Gets or sets the outcome.
        /// </summary>
        public SilverActionsResults Result { get; set; }

        /// <summary>
        /// Gets or sets the main message (the error when the action failed).
        /// </summary>
        public string MainMessage { get; set; }
    }
}
