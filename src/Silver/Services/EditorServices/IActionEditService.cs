using Silver.Models.Actions;

namespace Silver.Services.EditorServices
{
    /// <summary>
    /// Editing help for actions.
    /// </summary>
    public interface IActionEditService
    {
        /// <summary>
        /// Gets one suggestion per security property of the logged-in user; none when nobody is signed in.
        /// </summary>
        /// <returns>The suggestions.</returns>
        List<MonacoSuggestionModel> GetSecuritySuggestions();
    }
}
