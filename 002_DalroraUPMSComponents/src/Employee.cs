/*
 * Passes a caller-built SQL filter and sort clause straight to DAL.Employee.GetDataList and
 * returns the employee table it produces.
 */
using System.Data;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 店员
    /// </summary>

    public class Employee
    {

      public static DataTable GetEmployeeDataList(string sqlFilter, string orderBy)
        {
            DAL.Employee employeeDAL = new DAL.Employee();
            return employeeDAL.GetDataList(sqlFilter, orderBy);
        }

    }
}
