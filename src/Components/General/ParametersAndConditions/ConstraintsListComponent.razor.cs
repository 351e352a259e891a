/*
 * Code-behind for a Blazor component that edits a list of constraints. The parent supplies the
 * constraint model and the source and target business entities. Markup handlers add and remove
 * constraints and set each constraint's DataType, either from the matching source entity property
 * or from the DataSourceTypes lookup. The extended search operators are fetched once and kept in a
 * static field shared by every instance.
 */
using Microsoft.AspNetCore.Components;
using Silver.Models.EditModel;
using Silver.Models.EditModel.BusinessEntity;
using Silver.Models.EditModel.CopyAction;
using Silver.Models.ViewModels;
using Silver.Services.EditorServices;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using System.Linq.Expressions;


namespace Silver.Blazor.Editor.Components.General.ParametersAndConditions
{

    public partial class ConstraintsListComponent : SilverSolutionComponentBase
    {
        [Parameter]
        public string Title { get; set; }

        [Parameter]
        public ConstraintsEditModel Constratins { get; set; }

        [Parameter]
        public BusinessEntityEditModel SourceBSE { get; set; }

        [Parameter]
        public BusinessEntityEditModel TargetBse { get; set; }

        [Parameter]
        public List<string> DataSource { get; set; }

        [Parameter]
        public IReadOnlyDictionary<string, string> DataSourceTypes { get; set; }

        [Parameter]
        public List<SilverComboBoxModel> DataTypeList { get; set; }

        /// <summary>
        /// When true, the source and target fields can be compared.  
        /// When false, the solution-level constraints will be compared to an action property.
        /// </summary>
        [Parameter]
        public bool DoubleSideCompare { get; set; } = false;

        [Parameter]
        public bool IsDeletable { get; set; } = false;

        [Parameter]
        public bool HasProperty { get; set; } = true;

        /// <summary>
        /// Invoked when the delete button of the constraint list is clicked
        /// </summary>
        [Parameter]
        public EventCallback OnConstraintDelete { get; set; }

        [Inject]
        IBaseEntityEditService baseService { get; set; }

        [Inject] 
        IEditorService ES { get; set; }
        [Inject]
        private IBusinessEntityEditService beService { get; set; }

        /// <summary>
        /// Static, so it is filled by the first instance to initialize and then reused by later
        /// instances for the life of the process.
        /// </summary>
        private static List<SilverComboBoxModel> searchOperators;

        protected override void OnInitialized()
        {
            // The null check means the editor service is asked for the operators only while the
            // shared list is still empty.
            if (searchOperators == null)
                searchOperators = ES.GetExtendedSearchOperators();
        }

        private void Remove(ConstraintEditModel cons)
        {
            Constratins.Constraint.Remove(cons);
        }

        private void UpdateDataType(ConstraintEditModel cons)
        {
            // The property is looked up by the constraint's PropertyName; if no property matches,
            // DataType keeps its previous value.
            var prop = SourceBSE.GetBaseProperty(cons.PropertyName);
            if (prop != null)
            {
                cons.DataType = GetDataType(prop);
            }
            StateHasChanged();
        }

        private void DataSourceValueChanged(ChangeEventArgs<string, string> args, ConstraintEditModel constraint)
        {
            // DataType changes only when a non-null value is a key in DataSourceTypes; in every
            // other case it is left as it was and the component only re-renders.
            if (args != null
                && args.Value != null
                && DataSourceTypes != null
                && DataSourceTypes.TryGetValue(args.Value, out var dataType))
            {
                constraint.DataType = dataType;
            }

            StateHasChanged();
        }

        private string GetDataType(Property prop)
        {
            // Maps "bool" to "boolean" and passes the other listed types through unchanged; any
            // other type, such as "decimal", gives an empty string.
            return prop.DataType switch
            {
                "bool" => "boolean",
                "date" => "date",
                "time" => "time",
                "oledbimage" => "oledbimage",
                "guid" => "guid",
                "string" => "string",
                "datetime" => "datetime",
                "int" => "int",
                "float" => "float",
                _ => ""
            };
        }

        /// <summary>
        /// The new value is not used here; the method only triggers a re-render.
        /// </summary>
        private void DataTypeChanged(string dataType)
        {
            StateHasChanged();
        }

        private void AddNewConstraint()
        {
            // With HasProperty the new constraint's parameter is typed as Property; otherwise it
            // gets a parameter with default settings.
            if (HasProperty)
            {
                Constratins.Constraint.Add(new ConstraintEditModel() { PropertyParameter = new Silver.Models.SilverModels.SilverParameter { ParameterType = Silver.Models.SilverModels.SilverParameterType.Property } });
                return;
            }
            Constratins.Constraint.Add(new ConstraintEditModel() { PropertyParameter = new Silver.Models.SilverModels.SilverParameter() });
           
        }

        /// <summary>
        /// Returns true only when the constraint list is null or empty; any existing constraint
        /// makes it return false.
        /// </summary>
        private bool IsDeleteEnable()
        {
            if (this.Constratins.Constraint != null && this.Constratins.Constraint.Count > 0)
            {
                return false;
            }

            return true;
        }
    }
}
