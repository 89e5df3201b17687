namespace Pos_Move_Butsaalt
{
    /// <summary>
    /// The string table hides the plug-in's strings from a reader: bt returns the opaque key of an
    /// entry, "s" followed by the entry number, and never its text. The database names its objects
    /// by these keys where the code reads them.
    /// </summary>
    internal static class StringTable
    {
        internal static string bt(int id)
        {
            return "s" + (-(long)id).ToString();
        }
    }
}
