using Silver.Core;

namespace Silver.Services
{
    /// <summary>
    /// Checks the CSS and SCSS of custom styles.
    /// </summary>
    public interface ICssService
    {
        /// <summary>
        /// Compiles SCSS.
        /// </summary>
        /// <param name="scss">The SCSS.</param>
        /// <returns>Success, or Failure with the compiler's message as MainMessage.</returns>
        SilverActionResult ValidateScss(string scss);

        /// <summary>
        /// Checks the syntax of CSS: a stylesheet or the declarations of one style.
        /// </summary>
        /// <param name="css">The CSS.</param>
        /// <returns>One message per syntax error; empty when the CSS is valid.</returns>
        List<string> ValidateCssSyntax(string css);
    }
}
