/*
 * Loads icon metadata from an icons.json file under the application's base directory into a flat
 * list of view models, then filters that list by family style and free text and reports the chosen
 * icon's class string to the parent through the IconPicked callback. OnParametersSetAsync resets
 * the color list on every parameter update but parses the JSON only while IconList is still null.
 * Selection state (selectedIcon, iconSelected) is set by SelectIcon, cleared by DeselectIcon, and
 * cleared again by IconConfirmed after the dialog is hidden. The filter and categoryFilter fields
 * are read by SearchIconList each time it runs.
 */
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Newtonsoft.Json;
using Silver.Blazor.Editor.Models;
using Silver.Blazor.ExtendedServices;
using Silver.BusinessEntities;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Text.Json;

namespace Silver.Blazor.Editor.Components.General.IconPicker;



public partial class IconPicker : SilverSolutionComponentBase
{
    [Inject] private IWebHostEnvironment host { get; set; }
    [Inject] private ISilverJsHandler jsHandler { get; set; }
    [Parameter] public EventCallback<string> IconPicked { get; set; }
    [Parameter] public bool OverFlow { get; set; } = true;

    /// <summary>
    /// Matched case-insensitively against search terms, label and class string; an empty filter
    /// matches every icon because Contains("") is true.
    /// </summary>
    private string filter = "";
    /// <summary>
    /// Set from the dropdown by FilterIconList and compared as a substring of FamilyStyle.
    /// </summary>
    private string categoryFilter = "";
    private string iconSize = "";
    public class FaViewModel
    {
        public string IconName { get; set; }
        public string Icon { get; set; }
        public string FamilyStyle { get; set; }
        public List<string> SearchTerms { get; set; }
    }
    public Expression<Func<string>> exp { get; set; }
    private SfDialog dialog;
    private bool isLoading = true;

    /// <summary>
    /// Stays null until ParseJsonObject succeeds, so a missing or empty JSON file means parsing is
    /// attempted again on the next parameter update.
    /// </summary>
    private List<FaViewModel> IconList;
    private FaViewModel selectedIcon;
    /// <summary>
    /// Holds the distinct capitalized family names taken from IconList, such as "Solid" or
    /// "Brands".
    /// </summary>
    private List<string> familyType;
    private List<string> bootStrapColorList;
    private bool isVisible = false;
    private bool iconSelected = false;
    private bool showDialogCopyMessage = false;

    protected override async Task OnParametersSetAsync()
    {
        if (familyType == null)
            familyType = new List<string>();

        // The leading empty string stands for no color class.
        bootStrapColorList = new List<string>()
        {
          "", "text-primary", "text-secondary", "text-success", "text-danger", "text-warning", "text-info", "text-dark", "text-muted"
        };
        // Renders once before the file read, while isLoading is still true.
        await InvokeAsync(StateHasChanged);

        if (IconList == null)
        {
            await ParseJsonObject();
        }
    }


    private void SelectIcon(FaViewModel icon)
    {
        selectedIcon = icon;
        iconSelected = true;
    }

    private void DeselectIcon()
    {
        // Leaves selectedIcon as an empty model rather than null after deselection.
        selectedIcon = new FaViewModel();
        iconSelected = false;
    }

    private async Task IconConfirmed(string value)
    {
        // The dialog is hidden before the selection is reset and the parent is notified with the
        // confirmed value.
        await dialog.HideAsync();

        await Task.Run(() =>
        {
            DeselectIcon();
        });
        await IconPicked.InvokeAsync(value);

    }

    private void FilterIconList(ChangeEventArgs<string, string> args)
    {
        categoryFilter = args.Value;
    }

    /// <summary>
    /// With a non-empty value, icons are first narrowed by family, e.g. "sol" keeps "Solid"
    /// entries; both branches then keep an icon if any search term, its label or its class string
    /// contains filter, e.g. filter "house" matches "fas fa-house".
    /// </summary>
    private List<FaViewModel> SearchIconList(string value)
    {
        if (!string.IsNullOrEmpty(value))
        {
            var familyIcons = IconList.Where(x => x.FamilyStyle.ToLower().Contains(value.ToLower())).ToList();
            return familyIcons.Where(x =>
            {
                if (x.SearchTerms.Any(se => se.ToLower().Contains(filter.ToLower())) || x.IconName.ToLower().Contains(filter.ToLower()))
                    return true;

                return x.Icon.ToLower().Contains(filter.ToLower());
            }).ToList();
        }

        return IconList.Where(x =>
        {
            if (x.SearchTerms.Any(se => se.ToLower().Contains(filter.ToLower())) || x.IconName.ToLower().Contains(filter.ToLower()))
                return true;

            return x.Icon.ToLower().Contains(filter.ToLower());
        }).ToList();
    }

    //v5
    private async Task ParseJsonObject()
    {
        // Built from the app's base directory rather than the injected web root path.
        var jsonPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot", "fontawesome", "css", "icons.json");

        // If the file is absent, isLoading stays true and IconList stays null.
        if (System.IO.File.Exists(jsonPath))
        {
            string json = File.ReadAllText(jsonPath);
            // Keyed by icon name; each value supplies Free styles, Label and Search.Terms.
            var allIcons = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, FaMetaDataV5>>(json);
            if (allIcons != null)
            {
                UpdateFaViewModelV5(allIcons);
                familyType = IconList.Select(x => x.FamilyStyle).Distinct().ToList();
            }

            isLoading = false;
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Appends to IconList, creating it if needed; an empty dictionary adds nothing.
    /// </summary>
    private void UpdateFaViewModelV5(Dictionary<string, FaMetaDataV5> v5Dictionary)
    {
        if (v5Dictionary.Count > 0)
        {
            if (IconList == null)
                IconList = new List<FaViewModel>();

            foreach (var item in v5Dictionary)
            {
                // An entry with zero free styles falls through both branches and adds no icon.
                if (item.Value.Free.Count == 1)
                {
                    var val = item.Value.Free.FirstOrDefault();
                    if (val != null)
                    {
                        var family = CheckFamilyStyle(val);
                        IconList.Add(new FaViewModel()
                        {
                            IconName = item.Value.Label,
                            Icon = $"{family} fa-{item.Key.Replace(" ", "0").ToLower()}",
                            FamilyStyle = val.Substring(0, 1).ToUpper() + val.Substring(1, val.Length - 1),
                            SearchTerms = item.Value.Search.Terms.ToList()
                        });
                    }
                }

                // Each free style gets its own entry, so "star" with ["solid", "regular"] yields
                // both "fas fa-star" and "far fa-star".
                if (item.Value.Free.Count > 1)
                {
                    foreach (var c in item.Value.Free)
                    {
                        var family = CheckFamilyStyle(c);

                        IconList.Add(new FaViewModel()
                        {
                            IconName = item.Value.Label,
                            Icon = $"{family} fa-{item.Key.Replace(" ", "0").ToLower()}",
                            FamilyStyle = c.Substring(0, 1).ToUpper() + c.Substring(1, c.Length - 1),
                            SearchTerms = item.Value.Search.Terms.ToList()
                        });
                    }
                }
            }
        }
    }

    private void ParseCssFile()
    {
        // Path to the CSS file
        string cssFilePath = Path.Combine(host.WebRootPath, "css", "fontawesome", "css", "all.css");

        // Read the file content  
        string cssContent = File.ReadAllText(cssFilePath);
        // Parse the CSS code  
        var parser = new ExCSS.StylesheetParser();
        var stylesheet = parser.Parse(cssContent);
        if (stylesheet != null)
        {
            if (stylesheet.StyleRules != null)
            {
                var styles = stylesheet.StyleRules.ToList();
                foreach (var cssRuleItem in styles)
                {
                    var styleSelector = cssRuleItem.Selector;
                    var styleChildren = cssRuleItem.Children;

                    if (styleChildren.Count() > 0)
                    {
                        foreach (var child in styleChildren)
                        {
                            if (child is ExCSS.CompoundSelector)
                            {
                                var compoundSelector = (ExCSS.CompoundSelector)child;
                                foreach (var selector in compoundSelector)
                                {
                                    if (selector is ExCSS.ClassSelector)
                                    {
                                        var castedSelector = (ExCSS.ClassSelector)selector;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Maps a style name to its class prefix; any unrecognized style falls back to "fas".
    /// </summary>
    private string CheckFamilyStyle(string value)
    {
        return value switch
        {
            "solid" => "fas",
            "regular" => "far",
            "brands" => "fab",
            _ => "fas",
        };
    }

    /// <summary>
    /// An empty or null code does nothing; otherwise the copy message flag is raised, the text is
    /// copied, and the flag is cleared two seconds later.
    /// </summary>
    private async Task CopyToClipBoard(string code)
    {
        if (!string.IsNullOrEmpty(code))
        {
            showDialogCopyMessage = true;
            await jsHandler.CopyToClipboard(code);
            await Task.Delay(2000);
            showDialogCopyMessage = false;
        }
    }
}
