/*
 * Edits one line of text that may contain variable references, using a Syncfusion text box, a
 * mention popup attached to that box by element id, and a dialog for editing the same text at
 * length. The popup offers suggestions after the trigger character. The box's change event and the
 * dialog's save both go through one handler that raises TextChanged. The component never assigns
 * Text itself, so the shown text changes only when the parent passes a new Text back.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Silver.Models.Actions;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace Silver.Blazor.Editor.Components.General.SilverVariable;

public class SilverDynamicVariableTextbox:SilverSolutionComponentBase
{
    [Parameter]   
    public string Text { get; set; }

    [Parameter]
    public string Width { get; set; }

    [Parameter]
    public EventCallback<string> TextChanged { get; set; }

    [Parameter]
    public string PlaceHolder { get; set;}

    [Parameter] public char TriggerCharacter { get; set; } = '$';

    [Inject]
    private IActionEditService actionEditService { get; set; }

    [CascadingParameter(Name = "SuggestionVariables")]
    public List<MonacoSuggestionModel> SuggestionVariables { get; set; } =
        new List<MonacoSuggestionModel>();

    private string id;
    private string targetId;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex");
        // With no Width the style becomes "width:;", which the browser ignores, leaving the width
        // to the stylesheet; a Width of "200px" gives "width:200px;".
        builder.AddAttribute(2, "style", $"width:{(string.IsNullOrEmpty(Width) ? "" : Width)};");

        builder.OpenComponent<SfTextBox>(3);
        builder.AddAttribute(4, "Value", Text);
        builder.AddAttribute(5, "ID", id);
        builder.AddAttribute(6, "OnChange", EventCallback.Factory.Create<ChangeEventArgs>(this, args => TaskTextChanged(args.Value.ToString())));
        builder.AddAttribute(7, "Placeholder", PlaceHolder);
        builder.CloseComponent();

        builder.OpenComponent<SfMention<MonacoSuggestionModel>>(8);
        // The mention popup finds its input through a CSS id selector, so this must match the ID
        // given to the text box above; both read the id set in OnInitialized.
        builder.AddAttribute(9, "Target", "#" + id);
        builder.AddAttribute(10, "Highlight", true);
        builder.AddAttribute(11, "AllowSpaces", false);
        builder.AddAttribute(12, "ShowMentionChar", false);
        builder.AddAttribute(13, "MentionChar", TriggerCharacter);
        builder.AddAttribute(14, "DataSource", GetSuggestions());
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(fieldBuilder =>
        {
            // Maps each suggestion's Name to the mention value field and its InsertText to the
            // mention text field.
            fieldBuilder.OpenComponent<MentionFieldSettings>(16);
            fieldBuilder.AddAttribute(17, "Value", "Name");
            fieldBuilder.AddAttribute(18, "Text", "InsertText");
            fieldBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "popup-btn-container");
        builder.OpenComponent<SilverDynamicVariableDialog>(21);
        builder.AddAttribute(22, "Value", Text);
        builder.AddAttribute(23, "OnSave", EventCallback.Factory.Create<string>(this, TaskTextChanged));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        // Set once per instance so each textbox on a page gets its own mention target. The letter
        // prefix keeps the selector valid, since a GUID may start with a digit and "#1..." is not
        // a valid CSS id selector.
        id = "mentionInput"+ Guid.NewGuid().ToString();
        targetId = "#" + id;
    }

    /// <summary>
    /// Raises TextChanged only when the new text differs from the current Text. Saving the dialog
    /// unchanged, or a change event carrying the same text, notifies no one.
    /// </summary>
    private async Task TaskTextChanged(string newText)
    {
        if (newText != Text)
        {
            await TextChanged.InvokeAsync(newText);
        }
    }


    /// <summary>
    /// Builds a fresh list on every render, with the cascaded variables first and the security
    /// suggestions from the edit service after them.
    /// </summary>
    private List<MonacoSuggestionModel> GetSuggestions()
    {
        var marcos = actionEditService.GetSecuritySuggestions();

        var suggestions = new List<MonacoSuggestionModel>();
        suggestions.AddRange(SuggestionVariables);
        suggestions.AddRange(marcos);
        return suggestions;
    }
}
