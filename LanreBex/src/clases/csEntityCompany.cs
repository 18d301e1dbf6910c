using System.Data;
using LanreBex.clases.Entity;

namespace LanreBex
{
    public class csEntityCompany
    {
        public DataTable getCompanyInfo()
        {
            return csDataBase.getDataTable("SELECT nombre FROM bbapp_company ORDER BY id");
        }

        /// <summary>
        /// The company's rack code pattern, e.g. "##:##:##:#"; null when it is not set.
        /// </summary>
        public string GetLocationPatern()
        {
            return csDataBase.getValue("SELECT location_pattern FROM bbapp_company ORDER BY id LIMIT 1");
        }
    }
}
