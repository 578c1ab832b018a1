/*
 * Empty placeholder class with only a parameterless constructor.
 */
namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	class EntityPlaceholder
	{
		public EntityPlaceholder()
		{
		}
	}
}
