/*
 * Declares an empty internal class with no members, so nothing here runs or holds state.
 */
namespace Rennonor.BrivoVan.ReportPlugInManagement.CollectorRun
{
    class Class1
    {
    }
}
