/*
 * Each test renders the save dialog for a basement call against the sample solution, opens it
 * through its button and submits the form. It then checks the basement call list, the OnSave
 * callback, the solution's pending flag and whether the dialog is still open. A valid call is
 * stored once under its trimmed name. An empty call, or a name that matches an existing call in
 * any letter case, is refused and leaves the solution unchanged.
 */
using Microsoft.Extensions.DependencyInjection;
using Silver.Blazor.Editor.Components.Solution.BasementCalls;
using Silver.Blazor.Editor.Data;
using Silver.Models.EditModel.BasementCalls;

namespace Silver.Blazor.Editor.Tests;

/// <summary>The dialog that saves a basement call into the solution.</summary>
public class SaveBasementCallTests : EditorTest
{
    /// <summary>
    /// Each test starts with the form visible: OnSave is wired to the optional callback through ?.
    /// so a null callback is ignored, and the button with class ml-1 is clicked to show the dialog.
    /// </summary>
    private IRenderedComponent<SaveBasementCallComponent> OpenDialog(BasementCallEditModel call, Action<BasementCallEditModel> saved = null)
    {
        var cut = RenderWithSolution<SaveBasementCallComponent>(p => p.Add(x => x.BasementCallEditModal, call)
            .Add(x => x.OnSave, v => saved?.Invoke(v)));
        cut.Find("button.ml-1").Click();
        return cut;
    }

    /// <summary>
    /// Validation messages are returned in markup order, and the tests compare them in that exact
    /// order.
    /// </summary>
    private static List<string> Messages(IRenderedComponent<SaveBasementCallComponent> cut)
        => cut.FindAll(".validation-message").Select(x => x.TextContent).ToList();

    [Fact]
    public void Save_ValidCall_IsAddedToTheSolutionAndMarksItPending()
    {
        // The spaces around the name are removed both in the breadcrumb and in the stored call.
        // The @CustomerId parameter of the function is shown highlighted in a text-danger span
        // inside the h4 heading.
        var call = new BasementCallEditModel { Name = " GetInvoices ", Function = "Basement:GetInvoices(@CustomerId:Id)", BasementDomain = "ShopDb", BasementDomainIdentifier = "sales" };
        BasementCallEditModel saved = null;
        var cut = OpenDialog(call, v => saved = v);

        Assert.Equal("GetInvoices", cut.Find(".breadcrumb-item.active").TextContent.Trim());
        Assert.Equal("Basement:GetInvoices(@CustomerId:Id)", cut.Find("h4").TextContent);
        Assert.Equal("@CustomerId", cut.Find("h4 .text-danger").TextContent);
        cut.Find("form").Submit();

        // The callback receives the very instance handed to the dialog, and saving copies Function
        // into its BasementCallValue.
        Assert.Same(call, saved);
        Assert.Equal(call.Function, Solution.BasementCalls.Single(x => x.Name == "GetInvoices").BasementCallValue);
        Assert.Equal(call.Function, call.BasementCallValue);
        // "sample-shop" is the sample solution's identifier, which is now pending, and the dialog
        // has closed after a successful save.
        Assert.True(Services.GetRequiredService<IEditorAppState>().IsSolutionPending("sample-shop"));
        Assert.Empty(cut.FindAll(".e-dialog"));
    }

    [Fact] // the solution keeps the call as it was saved
    public void Save_LaterEditsInTheDialog_DoNotReachTheSolution()
    {
        var cut = OpenDialog(new BasementCallEditModel { Name = "ProbeCall1", Function = "Basement:Probe()", BasementDomain = "ShopDb", BasementDomainIdentifier = "dbo" });
        cut.Find("form").Submit();
        // The dialog is reopened after the save, edited, and closed with its close icon rather
        // than submitted.
        cut.Find("button.ml-1").Click();
        cut.FindAll(".e-dialog input.e-textbox")[1].Change("ProbeCall2");
        cut.Find(".e-dlg-closeicon-btn").Click();

        // GetCustomers and GetOrders come with the sample solution, and the saved call is appended
        // after them.
        Assert.Equal(new[] { "GetCustomers", "GetOrders", "ProbeCall1" }, Solution.BasementCalls.Select(x => x.Name));
    }

    [Fact] // every required field is asked for, nothing saved
    public void Save_EmptyCall_ListsTheRequiredFields()
    {
        var cut = OpenDialog(new BasementCallEditModel());
        cut.Find("form").Submit();

        Assert.Equal(new[] { "Function is required", "Name is required", "BasementDomain is required", "BasementDomainIdentifier is required" }, Messages(cut));
        // The count of 2 is the sample solution's own calls, so nothing was added and the dialog
        // stays open.
        Assert.Equal(2, Solution.BasementCalls.Count);
        Assert.NotEmpty(cut.FindAll(".e-dialog"));
        Assert.False(Services.GetRequiredService<IEditorAppState>().IsSolutionPending("sample-shop"));
    }

    [Fact] // another call of the same name (in any case) is refused
    public void Save_NameOfAnotherCall_IsRefused()
    {
        // A lowercase name with a trailing space still clashes with the existing GetCustomers.
        var cut = OpenDialog(new BasementCallEditModel { Name = "getcustomers ", Function = "Basement:GetClients()", BasementDomain = "ShopDb", BasementDomainIdentifier = "dbo" });
        cut.Find("form").Submit();

        Assert.Equal(new[] { "There is another record exists with this name" }, Messages(cut));
        // The existing call keeps its function, so the refused save did not overwrite it.
        Assert.Equal("Basement:GetCustomers(@CompanyId)", Solution.BasementCalls.Single(x => x.Name == "GetCustomers").Function);
    }
}
