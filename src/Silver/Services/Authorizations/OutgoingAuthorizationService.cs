// Stand-in: the sign-in with a profile's credentials (and the tokens it gives) is not rebuilt here.
// Every request sent through a profile ends in an OutgoingAuthorizationProblemException that asks for a sign-in.
using Silver.Configuration;

namespace Silver.Services.Authorizations
{
    /// <summary>
    /// Sends requests on behalf of a user with the credentials of an authorization profile.
    /// </summary>
    public class OutgoingAuthorizationService
    {
        /// <summary>
        /// Sends a request authorized by a profile of the solution.
        /// </summary>
        /// <param name="solutionId">The solution id.</param>
        /// <param name="profile">The authorization profile.</param>
        /// <param name="loggedInUserId">The id of the signed-in user.</param>
        /// <param name="request">The request.</param>
        /// <returns>Never returns: the sign-in is not available.</returns>
        /// <exception cref="OutgoingAuthorizationProblemException">Always, with CanSignIn true.</exception>
        public Task<HttpResponseMessage> SendAsync(string solutionId, AuthorizationProfile profile, string loggedInUserId, HttpRequestMessage request)
        {
            throw new OutgoingAuthorizationProblemException($"Sign in with the authorization profile \"{profile?.Name}\" first.", true);
        }
    }
}
