using LanreBex.clases.Entity;

namespace LanreBex
{
    public class csEntityLocations
    {
        /// <summary>
        /// The id of the rack with the scanned code (e.g. "r:0102033"); null when unknown.
        /// </summary>
        public string getLocation(string code)
        {
            return csDataBase.getValue("SELECT id FROM bbapp_locations WHERE code = @p0", code);
        }

        /// <summary>
        /// The pallet that occupies the rack; null when the rack is free.
        /// </summary>
        public string validateLocation(string code)
        {
            return csDataBase.getValue("SELECT i.id_pallet FROM bbapp_inventory i JOIN bbapp_locations l ON l.id = i.id_location WHERE l.code = @p0 LIMIT 1", code);
        }
    }
}
