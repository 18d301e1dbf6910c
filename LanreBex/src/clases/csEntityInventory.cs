/*
 * Reads and updates warehouse inventory in MySQL through csDataBase. It covers pallet lines with
 * their size, quality, receiving date and age, customer lot and customer name, hold status, box
 * totals and locations, and it starts physical counts. Each method runs one parameterized
 * statement, except setRealInventoryDetails, which runs whatever text it is given.
 */
using System;
using System.Data;
using LanreBex.clases.Entity;

namespace LanreBex
{
    public class csEntityInventory
    {
        /// <summary>
        /// One row per product on the pallet; mixto is above zero when the pallet holds more than
        /// one product. Null when the pallet is unknown.
        /// </summary>
        public DataTable getPalletDetails(string pallet)
        {
            // The subquery counts the pallet's rows and subtracts one, so a pallet with three
            // product lines gives mixto 2 on every row and a single-line pallet gives 0; rows come
            // back in id order.
            return csDataBase.getDataTable("SELECT i.id, i.id_pallet, i.product_key, i.descripcion, i.quantity_boxes, i.lot, i.id_size, i.id_quality, i.id_receiving, i.id_customer, i.id_location, (SELECT COUNT(*) - 1 FROM bbapp_inventory m WHERE m.id_pallet = i.id_pallet) AS mixto, i.onhold_status, i.onhold_description FROM bbapp_inventory i WHERE i.id_pallet = @p0 ORDER BY i.id", pallet);
        }

        public string getProductSize(string id_size)
        {
            return csDataBase.getValue("SELECT descripcion FROM bbapp_sizes WHERE id = @p0", id_size);
        }

        public string getProductQuality(string id_quality)
        {
            return csDataBase.getValue("SELECT descripcion FROM bbapp_qualities WHERE id = @p0", id_quality);
        }

        public string getReceivingDate(string id_receiving)
        {
            return csDataBase.getValue("SELECT DATE_FORMAT(date, '%Y-%m-%d') FROM bbapp_receiving WHERE id = @p0", id_receiving);
        }

        /// <summary>
        /// Days since the pallet was received.
        /// </summary>
        public string getProductAgin(string id_receiving)
        {
            // Whole days between the server's current date and the receiving date, so a pallet
            // received today gives "0".
            return csDataBase.getValue("SELECT DATEDIFF(CURDATE(), date) FROM bbapp_receiving WHERE id = @p0", id_receiving);
        }

        /// <summary>
        /// The customer's own code for the lot; empty when it has none.
        /// </summary>
        public string getCustomerLot(string lot)
        {
            return csDataBase.getValue("SELECT customer_lot FROM bbapp_lots WHERE lot = @p0", lot) ?? "";
        }

        public string getPalletCostumerName(string id_customer)
        {
            return csDataBase.getValue("SELECT nombre FROM bbapp_customers WHERE id = @p0", id_customer);
        }

        public void setHoldPallet(string description, int status, string pallet)
        {
            // Updates every row of the pallet, so all its products share one hold status and
            // description.
            csDataBase.execute("UPDATE bbapp_inventory SET onhold_description = @p0, onhold_status = @p1 WHERE id_pallet = @p2", description, status, pallet);
        }

        public int getPalletQtyBoxes(string pallet)
        {
            // COALESCE turns an unknown or empty pallet into 0 instead of a null sum.
            return Convert.ToInt32(csDataBase.getValue("SELECT COALESCE(SUM(quantity_boxes), 0) FROM bbapp_inventory WHERE id_pallet = @p0", pallet));
        }

        /// <summary>
        /// Starts a count on the server and returns its id.
        /// </summary>
        public string setRealInventory(string description, string reference, string token)
        {
            return csDataBase.execute("INSERT INTO bbapp_real_inventory (description, reference, token) VALUES (@p0, @p1, @p2)", description, reference, token).ToString();
        }

        public void setRealInventoryDetails(string sql)
        {
            csDataBase.execute(sql);
        }

        public void setFreeLocationFromInventory(string id_location)
        {
            // Every inventory row at that location gets location 0, which unassigns all of them at
            // once.
            csDataBase.execute("UPDATE bbapp_inventory SET id_location = 0 WHERE id_location = @p0", id_location);
        }

        public void setLocation(string id, string id_location)
        {
            // Placeholders follow argument order: @p0 is the inventory row id and @p1 the new
            // location.
            csDataBase.execute("UPDATE bbapp_inventory SET id_location = @p1 WHERE id = @p0", id, id_location);
        }
    }
}
