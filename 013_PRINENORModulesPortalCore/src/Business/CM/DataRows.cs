/*
 * Declares DataRows, an internal class with only an empty constructor.
 */
namespace PRINENOR.Modules.Portal.Core.Business.CM
{
    internal class DataRows
    {
        public DataRows()
        {
        }
    }
}
