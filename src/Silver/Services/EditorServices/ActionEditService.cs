using Silver.Models.Actions;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Editing help for actions.
    /// </summary>
    public class ActionEditService : IActionEditService
    {
        private readonly IUserService userService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionEditService"/> class.
        /// </summary>
        /// <param name="userService">Gives the logged-in user.</param>
        public ActionEditService(IUserService userService)
        {
            this.userService = userService;
        }

        /// <inheritdoc/>
        public List<MonacoSuggestionModel> GetSecuritySuggestions()
        {
            var user = userService.GetLoggedInUser();
            if (user == null)
            {
                return new List<MonacoSuggestionModel>();
            }

            return user.GetSecurityProperties()
                .Select(p => new MonacoSuggestionModel { Name = p.Name, InsertText = "SilverSession." + p.MappingPropertyName })
                .ToList();
        }
    }
}
