using System.Diagnostics;
using System.Text;
using ExCSS;
using Silver.Core;

namespace Silver.Services
{
    /// <summary>
    /// Checks CSS with ExCSS and compiles SCSS with the npm package sass run by Node.
    /// </summary>
    public class CssService : ICssService
    {
        // Reads the SCSS from stdin; writes the CSS to stdout, or the error to stderr with exit code 1.
        private const string SassScript = @"
let input = '';
process.stdin.setEncoding('utf8');
process.stdin.on('data', d => input += d);
process.stdin.on('end', () => {
  try { process.stdout.write(require('sass').compileString(input).css); }
  catch (e) {
    const at = e.span ? ` (line ${e.span.start.line + 1}, column ${e.span.start.column + 1})` : '';
    process.stderr.write((e.sassMessage || e.message) + at);
    process.exitCode = 1;
  }
});";

        /// <inheritdoc/>
        public SilverActionResult ValidateScss(string scss)
        {
            string folder = FindNodeModulesFolder();
            if (folder == null)
            {
                return Failure("The npm package sass is not installed: run npm install in the repository root.");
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

            using var node = Process.Start(start);
            var output = node.StandardOutput.ReadToEndAsync();
            var error = node.StandardError.ReadToEndAsync();
            node.StandardInput.Write(scss ?? "");
            node.StandardInput.Close();
            node.WaitForExit();

            return node.ExitCode == 0
                ? new SilverActionResult { Result = SilverActionResult.SilverActionsResults.Success, MainMessage = output.Result }
                : Failure(error.Result);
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
            string source = wrapped ? "*{" + css + "\n}" : css;

            Stylesheet sheet = Parse(source, errors);
            if (sheet != null)
            {
                CheckNodes(sheet, errors);
            }

            if (source.Count(c => c == '{') > source.Count(c => c == '}'))
            {
                errors.Add("Syntax error: a block is not closed (missing '}')");
            }

            return errors;
        }

        /// <summary>
        /// Parses CSS with ExCSS, keeping every rule and declaration so that the faulty ones can be reported.
        /// </summary>
        /// <param name="source">The CSS.</param>
        /// <param name="errors">Receives the errors.</param>
        private static Stylesheet Parse(string source, List<string> errors)
        {
            var parser = new StylesheetParser(includeUnknownRules: true, includeUnknownDeclarations: true,
                tolerateInvalidSelectors: true, tolerateInvalidValues: true, tolerateInvalidConstraints: true);
            try
            {
                return parser.Parse(source);
            }
            catch (ParseException e)
            {
                errors.Add("Syntax error: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Reports the rules whose selector could not be read and the declarations without a value.
        /// </summary>
        private static void CheckNodes(IStylesheetNode node, List<string> errors)
        {
            foreach (var child in node.Children)
            {
                if (child is StyleRule rule && rule.Selector is UnknownSelector)
                {
                    errors.Add($"Syntax error: invalid selector \"{rule.SelectorText.Trim()}\"");
                }
                else if (child is Property property && string.IsNullOrWhiteSpace(property.Value))
                {
                    errors.Add($"Syntax error: missing value for \"{property.Name}\"");
                }

                CheckNodes(child, errors);
            }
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
