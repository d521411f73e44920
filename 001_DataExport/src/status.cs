/*
 * Holds a process-wide flag that the settings form sets after saving.
 */
namespace DataExport
{
    public class status
    {
        public status()
        {
        }

        public static bool ExportViewReload=false;
    }
}
