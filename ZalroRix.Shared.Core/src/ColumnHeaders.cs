/*
 * Returns a ColumnHeader's Name property, not its displayed Text, and throws on a null header.
 */
using System;
using System.Windows.Forms;

namespace ZalroRix.Shared.Core
{
    public static class ColumnHeaders
    {
        public static String ToText(ColumnHeader columnHeader)
        {
            return columnHeader.Name;
        }
    }//endclass
}
