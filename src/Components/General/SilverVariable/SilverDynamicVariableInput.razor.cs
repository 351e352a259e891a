using BlazorMonaco.Editor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Silver.Services.EditorServices;
using Silver.Models;
using Silver.Models.Actions;
using Silver.Models.Enums;

namespace Silver.Blazor.Editor.Components.General.SilverVariable;
/// <summary>
/// Wraps a Monaco editor whose language and options follow DynamicVariableType. Typed text goes out
/// through ValueChanged and OnValueChange.
/// </summary>
public class SilverDynamicVariableInput : SilverSolutionComponentBase, IDisposable
{
    /// <summary>
    /// Gets or sets the CSS class for the component.
    /// </summary>
    [Parameter]
    public string CssClass { get; set; }

    /// <summary>
    /// Gets or sets the event callback for when the value of the component changes.
    /// </summary>
    [Parameter]
    public EventCallback OnValueChange { get; set; }

    /// <summary>
    /// Gets or sets the event callback for when the value of the component changes.
    /// </summary>
    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    [Inject]
    private IActionEditService actionEditService { get; set; }

    /// <summary>
    /// Gets or sets the list of suggestion variables for the component.
    /// </summary>
    [CascadingParameter(Name = "SuggestionVariables")]
    public List<MonacoSuggestionModel> SuggestionVariables { get; set; } = new List<MonacoSuggestionModel>();


    /// <summary>
    /// Gets or sets the dynamic variable type
    /// </summary>
    [CascadingParameter(Name = "DynamicVariableType")]
    public DynamicVariableTypes DynamicVariableType { get; set; } = DynamicVariableTypes.STRING;

    private string value;
    private string parentValue;
    /// <summary>
    /// Gets or sets the value of the component.
    /// </summary>
    [Parameter]
    public string Value
    {
        get => value;
        set
        {
            if (value != this.value)
            {
                // The editor is built once from the construction options: show a value the parent changed.
                if (value != parentValue)
                    editor?.SetValue(value ?? "");
                this.value = value;
            }
            // Recorded even when nothing changed. A parent re-render that passes back its same old
            // value then leaves the user's newer text in the editor. An echo of the editor's own
            // text matches this.value and is skipped as well.
            parentValue = value;
        }
    }

    private string editorId;

    private CancellationTokenSource _cts;

    private System.Timers.Timer timer;

    /// <summary>
    /// Renders the code editor.
    /// </summary>
    /// <param name="builder">The render tree builder.</param>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<StandaloneCodeEditor>(0);
        builder.AddAttribute(1, "Id", editorId);
        builder.AddAttribute(2, "CssClass", getClass());
        // The editor reads these options only when it is built, so later changes to value or
        // DynamicVariableType do not reach it this way. Parent changes to value go through
        // SetValue in the Value setter.
        builder.AddAttribute(3, "ConstructionOptions", new Func<StandaloneCodeEditor, StandaloneEditorConstructionOptions>(CodeViewerConstructionOptions));
        builder.AddAttribute(4, "OnDidChangeModelContent", EventCallback.Factory.Create<ModelContentChangedEvent>(this, OnDidChangeModelContent));
        // editor stays null until the first render assigns it. This is why the Value setter uses
        // editor?.
        builder.AddComponentReferenceCapture(5, reference => editor = (StandaloneCodeEditor)reference);
        builder.CloseComponent();
    }

    /// <summary>
    /// Called when the component is initialized.
    /// </summary>
    protected override void OnInitialized()
    {
        // A fresh GUID for each instance keeps the editor ids distinct when several inputs share a
        // page.
        editorId = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Called when the parameters for the component are set.
    /// </summary>
    protected override void OnParametersSet()
    {

    }

    [Inject]
    private IJSRuntime jsRunTime { get; set; }

    /// <summary>
    /// Called after the component has been rendered.
    /// </summary>
    /// <param name="firstRender">Whether this is the first render of the component.</param>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            // Runs on the first render only. The security suggestions go first, then the cascaded
            // variables, and the list is sent to the JS function fillSuggestion with the type
            // name.
            var marcos = actionEditService.GetSecuritySuggestions();

            var suggestions = new List<MonacoSuggestionModel>();
            suggestions.AddRange(marcos);
            suggestions.AddRange(SuggestionVariables);
            jsRunTime.InvokeVoidAsync("fillSuggestion", suggestions, DynamicVariableType.ToString());
        }
    }

    /// <summary>
    /// Gets the CSS class for the component.
    /// </summary>
    /// <returns>The CSS class for the component.</returns>
    private string getClass()
    {
        // The class always starts with silverDynamic. A null CssClass yields "silverDynamic ".
        return $"silverDynamic {CssClass}";
    }

    private StandaloneCodeEditor? editor { get; set; }


    #region functions
    /// <summary>
    /// Called when the content of the model is changed.
    /// </summary>
    /// <param name="modelChangedEvent">The event data for the model changed event.</param>
    private async Task OnDidChangeModelContent(ModelContentChangedEvent modelChangedEvent)
    {
        try
        {
            // This writes the field rather than the Value setter, so the editor's own text is not
            // pushed back into it with SetValue.
            value = await editor?.GetValue();
            await ValueChanged.InvokeAsync(Value);
            await OnValueChange.InvokeAsync();
        }
        catch (Exception e)
        {
            // ignored
        }
    }

    #endregion

    #region helpers

    /// <summary>
    /// Gets the options for the code viewer component.
    /// </summary>
    /// <param name="editor">The code editor.</param>
    /// <returns>The options for the code viewer component.</returns>
    private StandaloneEditorConstructionOptions CodeViewerConstructionOptions(StandaloneCodeEditor editor)
    {
        // STRING is the only type with folding off and its own language and theme ids. JSON and
        // HTML also format on paste and type.
        switch (this.DynamicVariableType)
        {
            case DynamicVariableTypes.STRING:
                var inputEditor = new StandaloneEditorConstructionOptions
                {
                    Language = "silverDynamicInput",
                    Value = value != null ? value : "",
                    Folding = false,
                    Theme = "silverDynamicInputTheme"


                };
                return inputEditor;

            case DynamicVariableTypes.JSON:
                var jsonEditor = new StandaloneEditorConstructionOptions
                {
                    Language = "json",
                    Value = value ?? "",
                    Theme = "vs",
                    Folding = true,
                    FormatOnPaste = true,
                    FormatOnType = true,
                    AutoClosingBrackets = "always",
                    AutoClosingQuotes = "always",
                    AutoSurround = "languageDefined",
                    SnippetSuggestions = "Inline",
                    // JSON counts '$' as a word character, so it opens the suggestions only where quick suggestions are on.
                    QuickSuggestions = new QuickSuggestionsOptions { Other = "on", Comments = "off", Strings = "on" }
                };
                // Return the JSON editor configuration
                return jsonEditor;

            case DynamicVariableTypes.XML:
                var xmlEditor = new StandaloneEditorConstructionOptions
                {
                    Language = "xml",
                    Value = value ?? "",
                    Theme = "vs",
                    Folding = true,
                    AutoClosingBrackets = "always",
                    AutoClosingQuotes = "always",
                    AutoSurround = "languageDefined",
                    SnippetSuggestions = "Inline"
                };
                // Return the XML editor configuration
                return xmlEditor;

            case DynamicVariableTypes.HTML:
                var htmlEditor = new StandaloneEditorConstructionOptions
                {
                    Language = "html",
                    Value = value ?? "",
                    Theme = "vs",
                    Folding = true,
                    FormatOnPaste = true,
                    FormatOnType = true,
                    AutoClosingBrackets = "always",
                    AutoClosingQuotes = "always",
                    AutoSurround = "languageDefined",
                    SnippetSuggestions = "Inline"
                };
                return htmlEditor;

            case DynamicVariableTypes.SCSS:
                var scssEditor = new StandaloneEditorConstructionOptions
                {
                    Language = "scss",
                    Value = value ?? "",
                    Theme = "vs",
                    Folding = true,
                    AutoClosingBrackets = "always",
                    AutoClosingQuotes = "always",
                    AutoSurround = "languageDefined",
                    SnippetSuggestions = "Inline"
                };
                return scssEditor;

            case DynamicVariableTypes.CSS:
                var cssEditor = new StandaloneEditorConstructionOptions
                {
                    Language = "css",
                    Value = value ?? "",
                    Theme = "vs",
                    Folding = true,
                    AutoClosingBrackets = "always",
                    AutoClosingQuotes = "always",
                    AutoSurround = "languageDefined",
                    SnippetSuggestions = "Inline"
                };
                return cssEditor;
            // Any other type uses its enum name verbatim as the Monaco language id.
            default:
                var defaultEditor = new StandaloneEditorConstructionOptions
                {
                    Language = DynamicVariableType.ToString(),
                    Value = value ?? "",
                    Theme = "vs",
                    Folding = true,
                    AutoClosingBrackets = "always",
                    AutoClosingQuotes = "always",
                    AutoSurround = "languageDefined",
                    SnippetSuggestions = "Inline"
                };
                return defaultEditor;
        }

    }
    #endregion
    /// <summary>
    /// Reads the live editor text, not the cached value. Call it only after the first render, since
    /// editor is assigned by the reference capture.
    /// </summary>
    public async Task<string> GetValueAsync()
    {
        return await editor.GetValue();
    }

    void IDisposable.Dispose()
    {
        editor.Dispose();
    }
}
