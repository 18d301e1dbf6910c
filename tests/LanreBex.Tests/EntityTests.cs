/*
 * Integration tests that run each entity class against the database through the Host helpers. Each
 * test inserts its own rows with Sql, whose result for an INSERT is then used as the new row's id,
 * calls the entity methods, and reads stored columns back with Value to check what the write
 * methods did. The expected values come only from the rows a test inserts, except the company
 * test, which edits the shared company row and restores it in a finally block.
 */
using System;
using System.Data;
using Xunit;
using static LanreBex.Tests.Host;

namespace LanreBex.Tests
{
    public class EntityTests
    {
        [Fact]
        public void Inventory_reads_a_pallet_and_writes_its_hold_rack_and_counts()
        {
            csEntityInventory inventory = new csEntityInventory();
            string lot = "L" + Number(7);
            Sql("INSERT INTO bbapp_lots (lot, customer_lot) VALUES (@p0, 'C-77')", lot);
            string size = Sql("INSERT INTO bbapp_sizes (descripcion) VALUES ('Jumbo')");
            string quality = Sql("INSERT INTO bbapp_qualities (descripcion, color) VALUES ('Premium', '#00FF00')");
            string receiving = Sql("INSERT INTO bbapp_receiving (date) VALUES (CURDATE() - INTERVAL 5 DAY)");
            // The single pallet has one product row of 80 boxes; the mixed one has two rows of 40
            // and 20, which getPalletQtyBoxes must add to 60 further down.
            string single = Pallet(lot, ("BB6", "Blueberries 6oz", 80));
            string mixed = Pallet(lot, ("BB6", "Blueberries 6oz", 40), ("BB12", "Blueberries 12oz", 20));
            // Only the single pallet gets a size, quality and receiving row, so the lookups below
            // are checked through its ids.
            Sql("UPDATE bbapp_inventory SET id_size = @p0, id_quality = @p1, id_receiving = @p2 WHERE id_pallet = @p3", size, quality, receiving, single);

            DataTable one = inventory.getPalletDetails(single);
            DataTable two = inventory.getPalletDetails(mixed);

            Assert.Single(one.Rows);
            Assert.Equal("Blueberries 6oz", one.Rows[0]["descripcion"]);
            Assert.Equal(0, Convert.ToInt32(one.Rows[0]["mixto"]));
            // A newly made pallet is expected to hold location 0, the same value
            // setFreeLocationFromInventory writes back further down.
            Assert.Equal(0, Convert.ToInt32(one.Rows[0]["id_location"]));
            Assert.Equal(2, two.Rows.Count);
            Assert.True(Convert.ToInt32(two.Rows[0]["mixto"]) > 0);
            // Misses differ by method: an unknown pallet gives null rather than an empty table, an
            // unknown lot gives an empty string, and an unknown pallet's box count gives 0.
            Assert.Null(inventory.getPalletDetails("NOPALLET"));
            Assert.Equal("Jumbo", inventory.getProductSize(size));
            Assert.Equal("Premium", inventory.getProductQuality(quality));
            // The receiving row is dated five days back with CURDATE, so both checks assume the
            // database and the test machine are on the same calendar day; the date comes back as
            // yyyy-MM-dd and the age as the day count in text.
            Assert.Equal(DateTime.Today.AddDays(-5).ToString("yyyy-MM-dd"), inventory.getReceivingDate(receiving));
            Assert.Equal("5", inventory.getProductAgin(receiving));
            Assert.Equal("C-77", inventory.getCustomerLot(lot));
            Assert.Equal("", inventory.getCustomerLot("NOLOT"));
            // Expects the id_customer stored on the single pallet's row to resolve to the customer
            // named Fresh Foods.
            Assert.Equal("Fresh Foods", inventory.getPalletCostumerName(one.Rows[0]["id_customer"].ToString()));
            Assert.Equal(60, inventory.getPalletQtyBoxes(mixed));
            Assert.Equal(0, inventory.getPalletQtyBoxes("NOPALLET"));

            inventory.setHoldPallet("wet boxes", 1, mixed);
            // MIN folds the mixed pallet's two rows into one value; the expected text puts the
            // status first, so setHoldPallet takes the description, then the status, then the
            // pallet.
            Assert.Equal("1 wet boxes", Value("SELECT CONCAT(MIN(onhold_status), ' ', MIN(onhold_description)) FROM bbapp_inventory WHERE id_pallet = @p0", mixed));

            string rack = Sql("INSERT INTO bbapp_locations (code) VALUES (@p0)", "r:" + Number(7));
            // setLocation is given the inventory row id from getPalletDetails, not the pallet id,
            // and the result is read back by pallet.
            inventory.setLocation(one.Rows[0]["id"].ToString(), rack);
            Assert.Equal(rack, Value("SELECT id_location FROM bbapp_inventory WHERE id_pallet = @p0", single));
            inventory.setFreeLocationFromInventory(rack);
            Assert.Equal("0", Value("SELECT id_location FROM bbapp_inventory WHERE id_pallet = @p0", single));

            // setRealInventory returns the new count's id, which the hand-built INSERT passed to
            // setRealInventoryDetails then links to the single pallet with 80 boxes.
            string count = inventory.setRealInventory("December", "real_inventory", "tok" + lot);
            inventory.setRealInventoryDetails("INSERT INTO bbapp_real_inventory_details (id_pallet, id_real_inventory, quantity_boxes) VALUES ('" + single + "', '" + count + "', '80');");
            Assert.Equal("December tok" + lot + " 80", Value("SELECT CONCAT(r.description, ' ', r.token, ' ', d.quantity_boxes) FROM bbapp_real_inventory r JOIN bbapp_real_inventory_details d ON d.id_real_inventory = r.id WHERE r.id = @p0", count));
        }

        [Fact]
        public void Locations_find_a_rack_by_its_code_and_the_pallet_in_it()
        {
            csEntityLocations locations = new csEntityLocations();
            // The free and taken codes come from separate Number calls, and the test needs them to
            // differ so each code finds its own rack.
            string free = "r:" + Number(7), taken = "r:" + Number(7);
            string freeId = Sql("INSERT INTO bbapp_locations (code) VALUES (@p0)", free);
            string takenId = Sql("INSERT INTO bbapp_locations (code) VALUES (@p0)", taken);
            string pallet = Pallet("L1", ("BB6", "Blueberries 6oz", 10));
            Sql("UPDATE bbapp_inventory SET id_location = @p0 WHERE id_pallet = @p1", takenId, pallet);

            Assert.Equal(freeId, locations.getLocation(free));
            Assert.Null(locations.getLocation("r:unknown"));
            // validateLocation gives null for a rack with no pallet and the pallet id for a rack
            // that holds one.
            Assert.Null(locations.validateLocation(free));
            Assert.Equal(pallet, locations.validateLocation(taken));
        }

        [Fact]
        public void Company_gives_its_name_and_its_rack_pattern_or_null_when_unset()
        {
            csEntityCompany company = new csEntityCompany();
            // The first company row's pattern is kept so the finally block can put it back after
            // the column is cleared on every company row.
            string pattern = Value("SELECT location_pattern FROM bbapp_company ORDER BY id LIMIT 1");

            Assert.Equal(Value("SELECT nombre FROM bbapp_company ORDER BY id LIMIT 1"), company.getCompanyInfo().Rows[0]["nombre"]);
            Assert.Equal(pattern, company.GetLocationPatern());
            try
            {
                Sql("UPDATE bbapp_company SET location_pattern = NULL");
                Assert.Null(company.GetLocationPatern());
            }
            finally
            {
                Sql("UPDATE bbapp_company SET location_pattern = @p0", pattern);
            }
        }

        [Fact]
        public void Production_finds_a_repack_lists_qualities_and_saves_its_rows()
        {
            csEntityProduction production = new csEntityProduction();
            string repack = Sql("INSERT INTO bbapp_repack (date, lots) VALUES ('2026-12-01', 'L100,L101')");
            // The quality's description is built from the new repack id; the colour check below
            // expects this row to come last in getQualityList.
            Sql("INSERT INTO bbapp_qualities (descripcion, color) VALUES (@p0, '#123456')", "Q" + repack);

            DataTable found = production.getRepackInformacion(repack);
            // setDataProduction runs the SQL text it is given, here one production detail row for
            // the new repack.
            production.setDataProduction("INSERT INTO bbapp_production_details (id_pallet,id_repack,id_person,quality) VALUES ('P1','" + repack + "','77','Premium'); ");

            Assert.Equal("2026-12-01 L100,L101", found.Rows[0]["date"] + " " + found.Rows[0]["lots"]);
            // A repack id of 0 finds nothing and is expected to give null, not an empty table.
            Assert.Null(production.getRepackInformacion("0"));
            DataTable qualities = production.getQualityList();
            Assert.Equal("#123456", qualities.Rows[qualities.Rows.Count - 1]["color"]);
            Assert.Equal("P1 77", Value("SELECT CONCAT(id_pallet, ' ', id_person) FROM bbapp_production_details WHERE id_repack = @p0", repack));
        }

        [Fact]
        public void Shipping_finds_a_pick_ticket_lists_its_loaded_pallets_and_marks_it_loaded()
        {
            csEntityShipping shipping = new csEntityShipping();
            string ticket = "PT" + Number(7);
            string customer = Sql("INSERT INTO bbapp_customers (nombre) VALUES ('Fresh Foods')");
            string door = Sql("INSERT INTO bbapp_doors (name) VALUES ('Door 3')");
            string request = Sql("INSERT INTO bbapp_shipping_request (sales_order_num, id_customer, customer_po, customer_request, door_id, date) VALUES (@p0, @p1, 'PO-9', 'REQ-1', @p2, '2026-12-14')", ticket, customer, door);
            Sql("INSERT INTO bbapp_shipping_request_details (id_shipping_request, product_key) VALUES (@p0, 'BB6')", request);
            string pallet = Pallet("L100", ("BB6", "Blueberries 6oz", 40));

            DataTable found = shipping.getPickTickByNumber(ticket);
            Assert.Equal(request + " Fresh Foods PO-9 " + door + " Door 3", string.Join(" ", found.Rows[0]["id"], found.Rows[0]["c_name"], found.Rows[0]["customer_po"], found.Rows[0]["d_id"], found.Rows[0]["d_name"]));
            Assert.Null(shipping.getPickTickByNumber("NOTICKET"));
            // Before any shipping row exists for the request, getPickTickePreviusData gives null;
            // after setShipping it lists the loaded pallet with its lot, description and box
            // count.
            Assert.Null(shipping.getPickTickePreviusData(int.Parse(request)));

            shipping.setShipping("INSERT INTO bbapp_shipping (id_pallet,id_shipping_request, id_location, name_location, device) VALUES ('" + pallet + "','" + request + "','0','1','ss6f65');");
            DataTable loaded = shipping.getPickTickePreviusData(int.Parse(request));
            Assert.Equal(pallet + " L100 Blueberries 6oz 40", string.Join(" ", loaded.Rows[0]["id_pallet"], loaded.Rows[0]["lot"], loaded.Rows[0]["descripcion"], loaded.Rows[0]["quantity_boxes"]));

            DataTable header = shipping.getCustomerPickTicket(request);
            Assert.Equal(customer + " Fresh Foods 2026-12-14 REQ-1", string.Join(" ", header.Rows[0]["id_customer"], header.Rows[0]["nombre"], header.Rows[0]["date"], header.Rows[0]["customer_request"]));
            Assert.Equal("BB6", shipping.getShippingRequestDetailsValidation(request).Rows[0]["product_key"]);
            Assert.Equal("Door 3", shipping.getDoorAssigned(door));

            // UpdateStatusShipping marks the request loaded, which the check below expects to read
            // back as status 1.
            shipping.UpdateStatusShipping(int.Parse(request));
            Assert.Equal("1", Value("SELECT status FROM bbapp_shipping_request WHERE id = @p0", request));
        }
    }
}
