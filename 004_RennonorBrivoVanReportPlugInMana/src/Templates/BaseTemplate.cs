/*
 * Declares an empty internal template class with one parameterless constructor.
 */
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Templates
{
    class BaseTemplate
    {
        public BaseTemplate()
        {
        }
    }
}
