using System.Diagnostics;
using System.Text;
using Silver.Core;

namespace Silver.Services
{
    /// <summary>
    /// Checks CSS and compiles SCSS with the npm package sass run by Node.
    /// </summary>
    public class CssService : ICssService
    {
        // Reads the source from stdin and compiles it with the syntax named by the first argument (scss or css);
        // writes the CSS to stdout, or the error to stderr with exit code 1.
        private const string SassScript = @"
let input = '';
process.stdin.setEncoding('utf8');
process.stdin.on('data', d => input += d);
process.stdin.on('end', () => {
  try { process.stdout.write(require('sass').compileString(input, { syntax: process.argv[1] }).css); }
  catch (e) {
    const at = e.span ? ` (line ${e.span.start.line + 1}, column ${e.span.start.column + 1})` : '';
    process.stderr.write((e.sassMessage || e.message) + at);
    process.exitCode = 1;
  }
});";

        /// <inheritdoc/>
        public SilverActionResult ValidateScss(string scss)
        {
            return Compile(scss, "scss");
        }

        /// <inheritdoc/>
        public List<string> ValidateCssSyntax(string css)
        {
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(css))
            {
                return errors;
            }

            // The content of one style may be a bare list of declarations: give it a rule to live in.
            bool wrapped = !css.Contains('{') && !css.Contains('}') && !css.TrimStart().StartsWith('@');
            var result = Compile(wrapped ? "*{" + css + "\n}" : css, "css");
            if (result.Result != SilverActionResult.SilverActionsResults.Success)
            {
                errors.Add("Syntax error: " + result.MainMessage);
            }

            return errors;
        }

        /// <summary>
        /// Compiles the source with sass, which reports every syntax error of plain CSS too.
        /// </summary>
        /// <param name="source">The SCSS or CSS.</param>
        /// <param name="syntax">scss or css.</param>
        /// <returns>Success with the CSS as MainMessage, or Failure with the compiler's message.</returns>
        private static SilverActionResult Compile(string source, string syntax)
        {
            string folder = FindNodeModulesFolder();
            if (folder == null)
            {
                return Failure("The npm package sass is not installed: run npm ci in the repository root.");
            }

            var start = new ProcessStartInfo("node")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardInputEncoding = new UTF8Encoding(false),
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
            start.ArgumentList.Add("-e");
            start.ArgumentList.Add(SassScript);
            start.ArgumentList.Add(syntax);

            using var node = Process.Start(start);
            var output = node.StandardOutput.ReadToEndAsync();
            var error = node.StandardError.ReadToEndAsync();
            node.StandardInput.Write(source ?? "");
            node.StandardInput.Close();
            node.WaitForExit();

            return node.ExitCode == 0
                ? new SilverActionResult { Result = SilverActionResult.SilverActionsResults.Success, MainMessage = output.Result }
                : Failure(error.Result);
        }

        /// <summary>
        /// Finds the folder holding node_modules/sass, walking up from the application folder and from the current folder.
        /// </summary>
        private static string FindNodeModulesFolder()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (Directory.Exists(Path.Combine(dir.FullName, "node_modules", "sass")))
                    {
                        return dir.FullName;
                    }
                }
            }

            return null;
        }

        private static SilverActionResult Failure(string message)
        {
            return new SilverActionResult { Result = SilverActionResult.SilverActionsResults.Failure, MainMessage = message };
        }
    }
}
