using System.Web.UI;
using System.Web.UI.WebControls;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Helpers for the back-office GridViews.
    /// </summary>
    public static class AdminGridView
    {
        /// <summary>
        /// On the header row, marks the column sorted by sortKey with the sort direction.
        /// </summary>
        public static void SetSortingRowCreated(GridViewRowEventArgs e, string sortKey, bool orderType, GridView grid)
        {
            if (e.Row.RowType != DataControlRowType.Header)
            {
                return;
            }
            for (int i = 0; i < grid.Columns.Count && i < e.Row.Cells.Count; i++)
            {
                if (grid.Columns[i].SortExpression != "" && grid.Columns[i].SortExpression == sortKey)
                {
                    e.Row.Cells[i].Controls.Add(new LiteralControl(orderType ? " ▲" : " ▼"));
                }
            }
        }

        /// <summary>
        /// On a data row, puts the row index into the CommandArgument of the named buttons.
        /// </summary>
        public static void SetDataRow(GridViewRowEventArgs e, string[] controlIds)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            foreach (string id in controlIds)
            {
                IButtonControl button = e.Row.FindControl(id) as IButtonControl;
                if (button != null)
                {
                    button.CommandArgument = e.Row.RowIndex.ToString();
                }
            }
        }

        /// <summary>
        /// Appends a bound column.
        /// </summary>
        public static void AddGridColumn(GridView grid, string dataField, string headerText, string headerCssClass, string itemCssClass)
        {
            BoundField field = new BoundField();
            field.DataField = dataField;
            field.HeaderText = headerText;
            field.HeaderStyle.CssClass = headerCssClass;
            field.ItemStyle.CssClass = itemCssClass;
            grid.Columns.Add(field);
        }
    }
}
