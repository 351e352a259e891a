using Silver.Application;

namespace Silver.Models.Template
{
    /// <summary>
    /// Gives the template configurations of a solution.
    /// </summary>
    public interface ISolutionService
    {
        /// <summary>
        /// Gets the template configurations (cards) of the solution.
        /// </summary>
        /// <param name="solution">The solution.</param>
        /// <returns>The configurations.</returns>
        SolutionConfigurations GetSolutionConfigurations(SilverSolution solution);
    }
}
