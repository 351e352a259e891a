/*
 * Edits a query's where clause as a list of appended conditions and hands the same Where instance
 * to the parent through OnChange after each add or remove. The search operators are loaded once on
 * initialization. The property combo source is rebuilt from the cascaded business entity each time
 * parameters are set. When a property is picked, its data type is looked up among the solution's
 * base entities and copied onto that condition, then the view re-renders.
 */
using Microsoft.AspNetCore.Components;
using Silver.Blazor.Editor.Components.Solution.BusinessEntityComp;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.ViewModels;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using Silver.Models.EditModel;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using Silver.Services;

namespace Silver.Blazor.Editor.Components.General;

public partial class QueryWhereComponent : SilverSolutionComponentBase
{
   [Inject] private ILookupEditService lookupService { get; set; }

   [Inject] private IBaseEntityEditService baseEntityService { get; set; }

   [Inject] private IEditorService ES { get; set; }

   private List<SilverComboBoxModel> searchOperators;

   [CascadingParameter(Name = nameof(BusinessEntity))]
   public BusinessEntityEditModel BusinessEntity { get; set; }

   [Parameter] public Where Where { get; set; }

   [Parameter] public EventCallback<Where> OnChange { get; set; }

   [Parameter] public string Uri { get; set; }

   [Parameter] public bool LinkedListsView { get; set; } = false;
   private bool enableLookup = false;
   private List<SilverComboBoxModel> appendSource;
   protected override void OnInitialized()
   {
       searchOperators ??= ES.GetSearchOperators();
   }

   protected override void OnParametersSet()
   {
       base.OnParametersSet();

       // Builds one entry per property of every base entity; for example, entity Order with
       // property Id gives the text "Order: Id" together with "Id" and "Order".
       appendSource = BusinessEntity.BaseEntity.SelectMany(b => b.Property.Select(p => new SilverComboBoxModel(b.Name + ": " + p.BaseEntityPropertyName, p.BaseEntityPropertyName, b.Name))).ToList();
   }

   private void AddNew()
   {
       Where.Appends.Add(new Append());
       OnChange.InvokeAsync(Where);
   }

   private void Remove(Append whereItem)
   {
       Where.Appends.Remove(whereItem);
       OnChange.InvokeAsync(Where);
   }

   async Task PropertyUpdated(Append whereAppend, SilverComboBoxModel combobox)
   {
       await Task.Run(() =>
       {
           string property = combobox.Value.ToString(), baseEntity = null;

           // A value such as "Order.Id" is split into entity "Order" and property "Id", and only
           // the first two segments are used.
           if (property.Contains("."))
           {
               baseEntity = property.Split('.')[0];
               property = property.Split('.')[1];
           }

           var entities = baseEntityService.GetBaseEntityList(Solution);
           var properties = entities.SelectMany(b => b.Properties.Property.Select(p => p)).ToList();

           // With an entity prefix, the search is limited to that entity's properties; a bare name
           // searches all entities and takes the first property with that name.
           if (baseEntity != null)
           {
               properties = entities.Where(x => x.Name == baseEntity).SelectMany(b => b.Properties.Property.Select(p => p)).ToList();
           }

           whereAppend.DataType = properties.FirstOrDefault(x => x.BaseEntityPropertyName == property).DataType;
           // The lookup runs inside Task.Run, off the renderer's context, so the re-render is
           // scheduled through InvokeAsync.
           InvokeAsync(StateHasChanged);
       });
   }
}
