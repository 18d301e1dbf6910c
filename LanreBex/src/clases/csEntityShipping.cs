/*
 * Looks up shipping requests by sales order number or id, together with customer and door names.
 * It lists pallets already loaded, returns requested product keys, sets a request's status to 1
 * and runs shipping SQL that arrives as text, all through csDataBase.
 */
using System.Data;
using LanreBex.clases.Entity;

namespace LanreBex
{
    public class csEntityShipping
    {
        public DataTable getPickTickByNumber(string pick_ticket)
        {
            // Inner joins are used, so a request whose customer or door row is missing returns no
            // rows, as does an unknown number.
            return csDataBase.getDataTable("SELECT r.id, r.sales_order_num, c.nombre AS c_name, r.customer_po, d.id AS d_id, d.name AS d_name FROM bbapp_shipping_request r JOIN bbapp_customers c ON c.id = r.id_customer JOIN bbapp_doors d ON d.id = r.door_id WHERE r.sales_order_num = @p0", pick_ticket);
        }

        /// <summary>
        /// The pallets already loaded on the request, in the order they were loaded.
        /// </summary>
        public DataTable getPickTickePreviusData(int id_shipping_request)
        {
            // The inventory join gives one row per product line, so a pallet with three products
            // appears three times; a loaded pallet with no inventory rows is left out.
            return csDataBase.getDataTable("SELECT s.id_pallet, i.lot, i.descripcion, i.quantity_boxes FROM bbapp_shipping s JOIN bbapp_inventory i ON i.id_pallet = s.id_pallet WHERE s.id_shipping_request = @p0 ORDER BY s.id, i.id", id_shipping_request);
        }

        public void setShipping(string sql)
        {
            csDataBase.execute(sql);
        }

        public void UpdateStatusShipping(int id_shipping_request)
        {
            csDataBase.execute("UPDATE bbapp_shipping_request SET status = 1 WHERE id = @p0", id_shipping_request);
        }

        public DataTable getCustomerPickTicket(string id_request)
        {
            return csDataBase.getDataTable("SELECT r.id_customer, c.nombre, DATE_FORMAT(r.date, '%Y-%m-%d') AS date, r.door_id, r.id, r.customer_request, r.customer_po FROM bbapp_shipping_request r JOIN bbapp_customers c ON c.id = r.id_customer WHERE r.id = @p0", id_request);
        }

        public DataTable getShippingRequestDetailsValidation(string id_request)
        {
            // One row per requested product key, for comparing against what is being loaded.
            return csDataBase.getDataTable("SELECT product_key FROM bbapp_shipping_request_details WHERE id_shipping_request = @p0", id_request);
        }

        public string getDoorAssigned(string door_id)
        {
            return csDataBase.getValue("SELECT name FROM bbapp_doors WHERE id = @p0", door_id);
        }
    }
}
