namespace Rennonor.BrivoVan.ReportPlugIn.Template
{
    using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

    /// <summary>
    /// The CPUUtilization template for the memory commands (EnumReportModuleType.MemoryUtilization).
    /// </summary>
    public class MemoryUtilization : CPUUtilization
    {
        public MemoryUtilization()
        {
            this.reportModuleType = EnumReportModuleType.MemoryUtilization;
            base.Name = "MemoryUtilization";
            this.Text = "MemoryUtilization";
        }
    }
}
