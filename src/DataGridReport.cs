using CrystalDecisions.CrystalReports.Engine;

namespace VALNOVEL.Common
{
    /// <summary>
    /// The compared-data report that Print Data Grid shows: parameter 0 is the year-period, the
    /// data source the compared rows.
    /// </summary>
    public class DataGridReport : ReportClass
    {
    }
}
