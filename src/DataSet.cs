/*
 * Builds a typed data set holding one table, named DataTable, of seven columns: status, category,
 * fund and object strings, then CORE, MIP and difference decimals. The constructor creates that
 * table and registers it. The table's row overrides make each NewRow call yield a DataTableRow,
 * and NewDataTableRow relies on that for its cast.
 */
using System;
using System.Data;

namespace MIP_Core_Tool
{
    /// <summary>
    /// Typed data set of the compared reconciliation rows, handed to the report that Print shows.
    /// </summary>
    public class DataSet : System.Data.DataSet
    {
        public DataTableDataTable DataTable;

        public DataSet()
        {
            DataTable = new DataTableDataTable();
            Tables.Add(DataTable);
        }

        public class DataTableDataTable : System.Data.DataTable
        {
            public DataTableDataTable() : base("DataTable")
            {
                Columns.Add("s_Status", typeof(string));
                Columns.Add("s_Category", typeof(string));
                Columns.Add("s_Fund", typeof(string));
                Columns.Add("s_Object", typeof(string));
                Columns.Add("m_COREValue", typeof(decimal));
                Columns.Add("m_MIPValue", typeof(decimal));
                Columns.Add("m_Difference", typeof(decimal));
            }

            public DataTableRow NewDataTableRow()
            {
                // The cast holds only because NewRowFromBuilder below returns a DataTableRow;
                // without that override this throws InvalidCastException.
                return (DataTableRow)NewRow();
            }

            public void AddDataTableRow(DataTableRow row)
            {
                Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DataTableRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(DataTableRow);
            }
        }

        public class DataTableRow : DataRow
        {
            internal DataTableRow(DataRowBuilder rb) : base(rb)
            {
            }
        }
    }
}
