/*
 * Renders a DataTable as an HTML table with a search box above it. The header always lists every
 * column, while the body shows only the rows that GetFilteredRows keeps for the current search
 * text. The filter is recomputed on each render, so typing in the box re-filters as soon as the
 * text box commits its value. Through IEmbbedableComponent it exposes a display name and
 * description.
 */
using Silver.Application.Components;

#nullable disable

namespace Silver.Blazor.Editor.Components.General
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Silver.Blazor.ExtendedServices;
    using Syncfusion.Blazor.Inputs;
    using System.Linq;
    /// <summary>
    /// Code behind for DataTableViewer component
    /// </summary>
    public class DataTableViewer : SilverSolutionComponentBase, IEmbbedableComponent
    {
        /// <inheritdoc/>
        public string ComponentName { get; } = "DataTable Viewer"; 
        /// <inheritdoc/>
        public string ComponentDescription { get; } = "It shows the datatable value as a html table!"; 

        /// <summary>
        /// Search text bound to the text box and read by GetFilteredRows on every render.
        /// </summary>
        private string searchResult = "";
        /// <summary>
        /// It holds the data to show in html table
        /// </summary>
        [Parameter]
        public DataTable DataTable { get; set; }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With no DataTable nothing is rendered, not even the search box.
            if (this.DataTable == null)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "w-100");
            builder.OpenComponent<SfTextBox>(2);
            builder.AddComponentParameter(3, "Placeholder", "Search");
            builder.AddComponentParameter(4, "Value", this.searchResult);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, search => this.searchResult = search));
            builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<string>>)(() => this.searchResult));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(8, "table");
            builder.AddAttribute(9, "class", "table table-sm");
            builder.OpenElement(10, "thead");
            builder.OpenElement(11, "tr");
            // Header cells come from every column regardless of the filter, so the column count is
            // constant while searching.
            foreach (DataColumn column in this.DataTable.Columns)
            {
                builder.OpenElement(12, "th");
                builder.AddContent(13, column.ColumnName);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(15, "tbody");
            foreach (DataRow row in this.GetFilteredRows())
            {
                builder.OpenElement(16, "tr");
                foreach (DataColumn column in this.DataTable.Columns)
                {
                    builder.OpenElement(17, "td");
                    // Cells are read by column name and shown through ToString, in the same column
                    // order as the header.
                    builder.AddContent(18, row[column.ColumnName].ToString());
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Keeps a row when any of its cell values, trimmed and lower-cased, contains the trimmed,
        /// lower-cased search text. For example, a search of " Ab " becomes "ab", and a cell "CAB"
        /// becomes "cab", so that row is kept. Rows come back in the table's original order.
        /// </summary>
        private List<DataRow> GetFilteredRows()
        {
            List<DataRow> filtered = new List<DataRow>();
            foreach (DataRow row in this.DataTable.Rows)
            {
                // Every cell goes through ToString, so numeric and date cells are matched on their
                // text form.
                if (row.ItemArray.Any(x => x.ToString().Trim().ToLower().Contains(this.searchResult.ToLower().Trim())))
                {
                    filtered.Add(row);
                }
            }
            // A new list is built on each call; the DataTable itself is never modified.
            return filtered;
        }

        /// <summary>
        /// Name of the embbedable color script button
        /// </summary>
        [Required]
        [Parameter] public string Name { get; set; }

        /// <summary>
        /// Name of the embbedable color script button
        /// </summary>
        [Required]
        [Parameter] public string Name1 { get; set; }

        /// <summary>
        /// Name of the embbedable color script button
        /// </summary>
        [Required]
        [Parameter] public string Name2 { get; set; } 

        /// <summary>
        /// Name of the embbedable color script button
        /// </summary>
        [Required]
        [Parameter] public string Name3 { get; set; }

        /// <summary>
        /// Name of the embbedable color script button
        /// </summary>
        [Required]
        [Parameter] public string Name4 { get; set; }
    }
}
