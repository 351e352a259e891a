using Silver.Models;

namespace Silver.Services
{
    /// <summary>
    /// Knows the user signed in to the editor.
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// Gets the session of the signed-in user.
        /// </summary>
        /// <returns>The session, or null when nobody is signed in.</returns>
        SilverUserSession GetLoggedInUser();

        /// <summary>
        /// Signs a user in (the host does this); null signs out.
        /// </summary>
        /// <param name="session">The session of the user.</param>
        void SignIn(SilverUserSession session);
    }
}
