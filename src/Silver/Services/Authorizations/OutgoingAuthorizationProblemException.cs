namespace Silver.Services.Authorizations
{
    /// <summary>
    /// Raised when an outgoing request cannot be authorized.
    /// </summary>
    public class OutgoingAuthorizationProblemException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutgoingAuthorizationProblemException"/> class.
        /// </summary>
        /// <param name="message">The problem.</param>
        /// <param name="canSignIn">Whether signing in would solve it.</param>
        public OutgoingAuthorizationProblemException(string message, bool canSignIn) : base(message)
        {
            CanSignIn = canSignIn;
        }

        /// <summary>
        /// Gets a value indicating whether signing in would solve the problem.
        /// </summary>
        public bool CanSignIn { get; }
    }
}
