/*
 * Declares an empty internal class with only a public parameterless constructor.
 */
namespace PRINENOR.Modules.Shop.Core.Business.CM
{
    internal class DataRows
    {
        public DataRows()
        {
        }
    }
}
