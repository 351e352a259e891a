/*
 * Backs a Razor editor for a custom style model: Monaco editors for CSS and SCSS, with the text
 * checked as it changes. Each call to ValidateSyntaxDebounced waits one second, reads the editor
 * that matches the model's styling type and skips text it has already checked. CSS text is then
 * validated at once, while SCSS text goes to CompileScssDebounced for a further half-second wait
 * and validation through the injected ICssService. Each debounce replaces its own
 * CancellationTokenSource, so a newer call cancels a pending one. Results land in CompilingError
 * and the model's Content.
 */
using Microsoft.AspNetCore.Components;
using Silver.Core;
using Silver.Models;
using Silver.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Silver.Blazor.Editor.Components.General.UiEditor;

public partial class CustomStylingEditCompnent : SilverSolutionComponentBase, IDisposable
{
    [Parameter]
    public CustomStylingModel CustomStyleEditModel { get; set; }
    [Parameter]
    public EventCallback<CustomStylingModel> OnSave { get; set; }
    [Parameter]
    public EventCallback OnCancel { get; set; }

    [Inject]
    private ICssService cssService { get; set; }

    /// <summary>
    /// Set true when a debounced check starts and cleared on each path that finishes; a cancelled
    /// wait leaves clearing it to the newer call.
    /// </summary>
    private bool isCompiling = false;
    /// <summary>
    /// Null means no errors; the SCSS path stores a single message, while the CSS path may store
    /// several.
    /// </summary>
    private string[] CompilingError;
    /// <summary>
    /// A new GUID per component instance keeps the editor ids distinct.
    /// </summary>
    private string cssEditorId = Guid.NewGuid().ToString();
    private string scssEditorId = Guid.NewGuid().ToString();

    private BlazorMonaco.Editor.StandaloneCodeEditor cssEditor;
    private BlazorMonaco.Editor.StandaloneCodeEditor scssEditor;

    private CancellationTokenSource _syntaxValidationCts;
    private CancellationTokenSource _scssCompileCts;

    private readonly TimeSpan _syntaxDebounceDelay = TimeSpan.FromMilliseconds(1000);
    private readonly TimeSpan _scssCompileDebounceDelay = TimeSpan.FromMilliseconds(500);

    /// <summary>
    /// The text last checked on each path, used to skip repeating work when the text is unchanged.
    /// </summary>
    private string _lastSyntaxValidatedContent;
    private string _lastScssCompiledContent;


    /// <summary>
    /// Clearing both markers ensures that, after new parameters arrive, the next check runs even if
    /// the editor text equals the text checked before.
    /// </summary>
    protected override void OnParametersSet()
    {
        _lastSyntaxValidatedContent = null;
        _lastScssCompiledContent = null;
    }

    /// <summary>
    /// A null or empty Content opens the editor empty; this builder and the SCSS one differ only in
    /// Language.
    /// </summary>
    private BlazorMonaco.Editor.StandaloneEditorConstructionOptions CodeCssViewerConstructionOptions(BlazorMonaco.Editor.StandaloneCodeEditor editor)
    {
        return new BlazorMonaco.Editor.StandaloneEditorConstructionOptions
        {
            Language = "css",
            Value = string.IsNullOrEmpty(CustomStyleEditModel.Content) ? "" : CustomStyleEditModel.Content,
            AutomaticLayout = true,
            Theme = "vs-dark",
            AutoIndent = "true"
        };
    }

    private BlazorMonaco.Editor.StandaloneEditorConstructionOptions CodeScssViewerConstructionOptions(BlazorMonaco.Editor.StandaloneCodeEditor editor)
    {
        return new BlazorMonaco.Editor.StandaloneEditorConstructionOptions
        {
            Language = "scss",
            Value = string.IsNullOrEmpty(CustomStyleEditModel.Content) ? "" : CustomStyleEditModel.Content,
            AutomaticLayout = true,
            Theme = "vs-dark",
            AutoIndent = "true"
        };
    }

    private async Task ValidateSyntaxDebounced()
    {
        // Cancelling the earlier source makes its pending Task.Delay throw TaskCanceledException,
        // which that call swallows. Example: calls at 0 ms and 400 ms leave only the second to
        // read the editor, at about 1400 ms.
        _syntaxValidationCts?.Cancel();
        _syntaxValidationCts?.Dispose();
        _syntaxValidationCts = new CancellationTokenSource();
        var token = _syntaxValidationCts.Token;

        isCompiling = true;
        await InvokeAsync(StateHasChanged);

        try
        {
            await Task.Delay(_syntaxDebounceDelay, token);
            var content = await GetEditorContent();

            if (content == _lastSyntaxValidatedContent)
            {
                isCompiling = false;
                return;
            }

            _lastSyntaxValidatedContent = content;
            CustomStyleEditModel.Content = content;

            // SCSS content waits another 500 ms in CompileScssDebounced, so it is checked about
            // 1.5 s after the last call.
            if (CustomStyleEditModel.StylingType == CustomStylingType.Scss)
            {
                await CompileScssDebounced(content);
            }
            else
            {
                ValidateSyntax(content);
            }
        }
        catch (TaskCanceledException) { }
    }

    private async Task CompileScssDebounced(string content)
    {
        // The same cancel-and-replace pattern as the outer debounce, so only the newest SCSS
        // content is validated.
        _scssCompileCts?.Cancel();
        _scssCompileCts?.Dispose();
        _scssCompileCts = new CancellationTokenSource();
        var token = _scssCompileCts.Token;

        try
        {
            await Task.Delay(_scssCompileDebounceDelay, token);

            if (content == _lastScssCompiledContent)
            {
                isCompiling = false;
                return;
            }

            _lastScssCompiledContent = content;

            var result = cssService.ValidateScss(content);

            if (result.Result == SilverActionResult.SilverActionsResults.Success)
            {
                CompilingError = null;
                CustomStyleEditModel.Content = content;
            }
            else
            {
                // A failed result keeps only its MainMessage as the single error entry.
                CompilingError = [result.MainMessage];
            }

            isCompiling = false;
            await InvokeAsync(StateHasChanged);
        }
        catch (TaskCanceledException) { }
    }

    /// <summary>
    /// Returns an empty string when the matching editor has not been created yet.
    /// </summary>
    private async Task<string> GetEditorContent()
    {
        if (CustomStyleEditModel.StylingType == CustomStylingType.Css)
        {
            return cssEditor != null ? await cssEditor.GetValue() : string.Empty;
        }
        else
        {
            return scssEditor != null ? await scssEditor.GetValue() : string.Empty;
        }
    }

    private void ValidateSyntax(string content)
    {
        // Blank text is not sent to the service; CompilingError keeps its previous value.
        if (string.IsNullOrWhiteSpace(content))
        {
            isCompiling = false;
            return;
        }

        // CSS Validation
        List<string> errors = cssService.ValidateCssSyntax(content);

        if (errors != null && errors.Count > 0)
        {
            CompilingError = errors.ToArray();
        }
        else
        {
            CompilingError = null;
            CustomStyleEditModel.Content = content;
        }
        isCompiling = false;
    }

    /// <summary>
    /// Cancelling makes any pending delay end in TaskCanceledException, so no validation runs after
    /// disposal.
    /// </summary>
    public void Dispose()
    {
        _syntaxValidationCts?.Cancel();
        _syntaxValidationCts?.Dispose();
        _scssCompileCts?.Cancel();
        _scssCompileCts?.Dispose();
    }
}
