using Silver.Models;

namespace Silver.Services
{
    /// <summary>
    /// Keeps the session of the user the host signed in.
    /// </summary>
    public class UserService : IUserService
    {
        private SilverUserSession session;

        /// <inheritdoc/>
        public SilverUserSession GetLoggedInUser()
        {
            return session;
        }

        /// <inheritdoc/>
        public void SignIn(SilverUserSession session)
        {
            this.session = session;
        }
    }
}
