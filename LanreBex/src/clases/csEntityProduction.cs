/*
 * Reads quality names and colors in id order and a repack's date and lots, and runs production SQL
 * that arrives as text, all through csDataBase.
 */
using System.Data;
using LanreBex.clases.Entity;

namespace LanreBex
{
    public class csEntityProduction
    {
        public DataTable getQualityList()
        {
            return csDataBase.getDataTable("SELECT descripcion, color FROM bbapp_qualities ORDER BY id");
        }

        public DataTable getRepackInformacion(string number)
        {
            return csDataBase.getDataTable("SELECT id, DATE_FORMAT(date, '%Y-%m-%d') AS date, lots FROM bbapp_repack WHERE id = @p0", number);
        }

        public void setDataProduction(string sql)
        {
            csDataBase.execute(sql);
        }
    }
}
