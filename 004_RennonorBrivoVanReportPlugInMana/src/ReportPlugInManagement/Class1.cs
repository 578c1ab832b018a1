/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace ReportPlugInManagement
{
    public class Class1
    {
        public Class1()
        {
        }
    }
}
