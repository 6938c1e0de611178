/*
 * Error codes returned through WriteOutput's error code when the CORE feed cannot be written.
 */
namespace MIP_Core_Tool
{
    public enum CoreStructErrorCode : uint
    {
        RecordLengthZero = 36097,
        ColumnNotFound = 36098
    }
}
