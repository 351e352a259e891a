using Silver.BusinessEntities;

namespace Silver.Models
{
    /// <summary>
    /// The session of the logged-in user.
    /// </summary>
    public class SilverUserSession
    {
        /// <summary>
        /// Gets or sets the id of the logged-in user.
        /// </summary>
        public Guid LoggedInUserID { get; set; }

        /// <summary>
        /// Gets or sets the security properties of the user.
        /// </summary>
        public BusinessEntityProperties SecurityProperties { get; set; } = new BusinessEntityProperties();

        /// <summary>
        /// Gets the security properties of the user.
        /// </summary>
        /// <returns>The <see cref="BusinessEntityProperties"/> of the session.</returns>
        public BusinessEntityProperties GetSecurityProperties()
        {
            return SecurityProperties;
        }
    }
}
