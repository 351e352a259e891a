using Silver.Application;

namespace Silver.Models.Template
{
    /// <summary>
    /// Gives the template configurations of a solution.
    /// </summary>
    public class SolutionService : ISolutionService
    {
        /// <inheritdoc/>
        public SolutionConfigurations GetSolutionConfigurations(SilverSolution solution)
        {
            return solution.SolutionConfigurations;
        }
    }
}
