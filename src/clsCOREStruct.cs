namespace MIP_Core_Tool
{
    /// <summary>
    /// One fixed-width field of a CORE feed record: the record type it belongs to, its column
    /// name, its 1-based start and end positions, its value and its justification (L or R).
    /// A constant field keeps its value between records.
    /// </summary>
    class clsCOREStruct
    {
        public string s_TableName;
        public string s_ColumnName;
        public bool b_Constant;
        public int i_Start_Field_Position;
        public int i_End_Field_Position;
        public string s_Value;
        public string s_Format;

        public void Init(string s_Table, string s_Column, bool b_Const, int i_Start, int i_End,
            string s_Val, string s_Fmt)
        {
            s_TableName = s_Table;
            s_ColumnName = s_Column;
            b_Constant = b_Const;
            i_Start_Field_Position = i_Start;
            i_End_Field_Position = i_End;
            s_Value = s_Val;
            s_Format = s_Fmt;
        }
    }
}
