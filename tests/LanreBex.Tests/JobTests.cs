/*
 * Drives the app end to end through Host's Run, which replays a script of commands (tap, type,
 * erase, pick, leave, show, wake, and Yes or No answers to alerts) against a phone folder made by
 * NewPhone, and returns a transcript. In that transcript, screens appear as "== name ==", commands
 * are echoed after "> ", alerts read "ALERT title: message [buttons]", and show lists controls as
 * "name [Kind, state]: value". Each test seeds the shared server database with Sql, runs its
 * script, then checks both the transcript and the rows or files left behind. A second Run on the
 * same folder sees what the first one saved there.
 */
using System.IO;
using System.Linq;
using LanreBex.Model;
using SQLite;
using Xunit;
using static LanreBex.Tests.Host;

namespace LanreBex.Tests
{
    /// <summary>
    /// One test a job of the app, each started from App on the stand-in host as a person would
    /// use it, with one harmless mistake that its screen checks for.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void First_start_registers_the_device_UUID_and_refuses_a_short_code()
        {
            // registered: false gives a phone with no saved UUID, so the app opens on the
            // validation form rather than the main page.
            string phone = NewPhone(registered: false);

            // Save is tapped first on an empty field, then on a three-letter code, which is
            // refused; the later edits show how the field rewrites its own text as it grows.
            string output = Run(phone, "tap btnSaveUUID", "type txtUUID abc", "tap btnSaveUUID", "type txtUUID abcdefg", "erase txtUUID 3", "show",
                "type txtUUID abcdefghijklmno", "show", "tap btnSaveUUID");

            Assert.StartsWith("== formValidateInstance ==", output);
            Assert.Contains("> tap btnSaveUUID\n> type txtUUID abc\n> tap btnSaveUUID\nALERT Alert: Your UUID code is not correct, please try again. [OK]", output);
            // After typing seven letters and erasing three, the field holds five lowercase
            // letters, while the full fifteen-letter code below comes back grouped by dashes with
            // its first ten letters upper-cased.
            Assert.Contains("txtUUID [Entry, focused]: abcde\n", output);
            Assert.Contains("txtUUID [Entry, focused]: ABCDE-FGHIJ-KLmno", output);
            Assert.Contains("ALERT Info!: Your account is ready Please close your app and open it again. [OK]", output);
            // The accepted code is written as shown, dashes included, to a file in the phone's
            // Documents folder.
            Assert.Equal("ABCDE-FGHIJ-KLmno", File.ReadAllText(Path.Combine(phone, "Documents", "BlueBerryConfigFile")));
            // A fresh Run on the same folder lands on the main page, so registration survives a
            // restart.
            Assert.StartsWith("== MainPage ==", Run(phone));
        }

        [Fact]
        public void Main_menu_shows_the_company_and_each_screen_returns_to_a_new_menu_when_confirmed()
        {
            string company = "Company " + Number(6);
            // The old name is read first so the finally block can put it back, because every test
            // shares this database.
            string old = Value("SELECT nombre FROM bbapp_company ORDER BY id LIMIT 1");
            string output;
            try
            {
                Sql("UPDATE bbapp_company SET nombre = @p0 ORDER BY id LIMIT 1", company);
                // Answering No to the back prompt keeps the pallet form open; Yes leads to a new
                // main page, which the next show still reports.
                output = Run(NewPhone(), "show", "tap btnPalletInformation", "tap btnBack", "No", "show", "tap btnBack", "Yes", "show");
            }
            finally
            {
                Sql("UPDATE bbapp_company SET nombre = @p0 ORDER BY id LIMIT 1", old);
            }

            Assert.Contains("lblAppName [Label]: Authorized to: " + company, output);
            Assert.Contains("btnShipping [ImageButton]: btn_camion.png", output);
            Assert.Contains("> No\n> show\n== formPalletInformation ==", output);
            Assert.Contains("> Yes\n== MainPage ==\n> show\n== MainPage ==", output);
        }

        [Fact]
        public void Pallet_summary_shows_a_pallet_a_mixed_pallet_line_by_line_and_warns_of_an_unknown_one()
        {
            string lot = "L" + Number(7);
            // The customer lot is shown after a dash on the lot label.
            Sql("INSERT INTO bbapp_lots (lot, customer_lot) VALUES (@p0, 'C-77')", lot);
            string single = Pallet(lot, ("BB6", "Blueberries 6oz", 80));
            // Pallet gives the id of a new pallet with one row per (code, description, boxes)
            // tuple, so this one carries two products under one id.
            string mixed = Pallet(lot, ("BB6", "Blueberries 6oz", 40), ("BB12", "Blueberries 12oz", 20));
            string size = Sql("INSERT INTO bbapp_sizes (descripcion) VALUES ('Jumbo')");
            // A receiving dated three days back is what yields the aging of 3 Days.
            string receiving = Sql("INSERT INTO bbapp_receiving (date) VALUES (CURDATE() - INTERVAL 3 DAY)");
            // Both pallets share this size and receiving, so every product row reads Jumbo and 3
            // Days.
            Sql("UPDATE bbapp_inventory SET id_size = @p0, id_receiving = @p1 WHERE id_pallet IN (@p2, @p3)", size, receiving, single, mixed);

            string output = Run(NewPhone(), "tap btnPalletInformation", "type txtpalletid " + single, "leave", "show", "type txtpalletid " + mixed, "leave", "show", "type txtpalletid NOPALLET", "leave");

            Assert.Contains("lblStock [Label]: 80\nlblPalletID [Label]: " + single + "\nlblProduct [Label]: Blueberries 6oz Jumbo \nlblInboundDate [Label]: ", output);
            Assert.Contains("lblAgin [Label]: 3 Days\nlblLot [Label]: " + lot + " - C-77\nlblCostumer [Label]: Fresh Foods", output);
            // A pallet that is not on hold gets a save button offering On Hold.
            Assert.Contains("btnSave [Button]: On Hold " + single, output);
            // The transcript escapes newlines inside a value, so the mixed pallet's stocks 40 and
            // 20 read 40\n20, with one line per product in the product, aging and lot labels too.
            Assert.Contains("lblStock [Label]: 40\\n20\nlblPalletID [Label]: " + mixed + "\nlblProduct [Label]: Blueberries 6oz Jumbo \\nBlueberries 12oz Jumbo \n", output);
            Assert.Contains("lblAgin [Label]: 3 Days\\n3 Days\nlblLot [Label]: " + lot + " - C-77\\n" + lot + " - C-77\n", output);
            Assert.Contains("> leave\nALERT Warning: Pallet ID not found [OK]", output);
        }

        [Fact]
        public void Hold_puts_a_pallet_on_hold_with_its_description_and_release_frees_it()
        {
            string pallet = Pallet("L1", ("BB6", "Blueberries 6oz", 80));

            // Yes confirms the hold; the lookup of an unknown pallet that follows leaves the
            // button offering release, and answering No keeps the hold in place.
            string output = Run(NewPhone(), "tap btnPalletInformation", "type txtpalletid " + pallet, "leave", "type txtOnHoldDescription wet boxes", "tap btnSave", "Yes",
                "type txtpalletid NOPALLET", "leave", "tap btnSave", "No");
            // Read between the two runs, so it records what the first run left.
            string held = Value("SELECT CONCAT(onhold_status, ' ', onhold_description) FROM bbapp_inventory WHERE id_pallet = @p0", pallet);
            // Another phone loading the same pallet sees the server's hold: the stored description
            // and a Release button.
            string again = Run(NewPhone(), "tap btnPalletInformation", "type txtpalletid " + pallet, "leave", "show", "tap btnSave", "Yes");

            Assert.Contains("ALERT Pallet On Hold: Pallet ID " + pallet + " On Hold status. [Ok]", output);
            Assert.Equal("1 wet boxes", held);
            Assert.Contains("ALERT Warning: Pallet ID not found [OK]\n> tap btnSave\nALERT Confirm: Do you want to RELEASE this pallet? [Yes/No]", output);
            Assert.Contains("txtOnHoldDescription [Entry]: wet boxes\nbtnSave [Button]: Release " + pallet, again);
            Assert.Contains("ALERT Pallet released: Pallet ID " + pallet + " [Ok]", again);
            // In MySQL a NULL description would make CONCAT return NULL, so "0 " means release
            // sets the status to 0 and the description to an empty string.
            Assert.Equal("0 ", Value("SELECT CONCAT(onhold_status, ' ', onhold_description) FROM bbapp_inventory WHERE id_pallet = @p0", pallet));
        }

        [Fact]
        public void Inventory_count_scans_edits_keeps_an_unfinished_count_deletes_and_uploads()
        {
            string phone = NewPhone();
            string name = "Count " + Number(7);
            string first = "T" + Number(7), second = "T" + Number(7);
            // After ip: comes the pallet id, after qp: the product count, then after {p} one
            // |-separated group per product with lot, description, size, packing, quality, boxes
            // (qb), per-box weight (w) and brand.
            string label1 = "ip:" + first + "|qp:2{p}l:L100,d:Blueberries,s:Jumbo,p:6oz,q:Premium,qb:40,w:12,b:Acme|l:L101,d:Raspberries,s:Med,p:12oz,q:Std,qb:20,w:6,b:Acme";
            string label2 = "ip:" + second + "|qp:1{p}l:L102,d:Blackberries,s:Small,p:6oz,q:Premium,qb:30,w:10,b:Acme";

            // The count is named and created, the first label scanned, row #0 set to 25 and
            // confirmed, and the label rescanned to draw the duplicate warning. The second label
            // is then added, and the first pallet is reopened with row #0 set to 10.
            string counted = Run(phone, "tap btnCountInventory", "type txtInventoryDescription " + name, "tap btnSaveInventoryDescription",
                "type txtInputData " + label1, "leave", "show", "type cvwDataProduct#0 25", "tap btnConfirmPallet",
                "type txtInputData " + label1, "leave", "type txtInputData " + label2, "leave", "tap btnConfirmPallet", "show",
                "tap btnActionInputData", "type txtInputData " + label1, "leave", "type cvwDataProduct#0 10", "tap btnConfirmPallet", "show");
            string stored;
            using (SQLiteConnection db = new SQLiteConnection(Path.Combine(phone, "Documents", "LanreBex.db3")))
            {
                // The unfinished count lives in the local SQLite file in Documents; rows with
                // Status set hold each pallet's box total.
                stored = string.Join(" ", db.Table<Pallets>().Where(p => p.Status).ToList().Select(p => p.Palletid + ":" + p.Qty_boxes));
            }
            // Restarting on the same phone offers to resume. After two taps of btnActionInputData,
            // a scan of the first label asks to remove it; the remaining pallet is then rescanned
            // as a duplicate and the count saved to the server.
            string resumed = Run(phone, "tap btnCountInventory", "Yes", "show",
                "tap btnActionInputData", "tap btnActionInputData", "type txtInputData " + label1, "leave", "tap btnConfirmPallet", "Yes", "show",
                "wake", "Yes", "type txtInputData " + label2, "leave", "tap btnSaveInventory", "Yes");

            Assert.Contains("ALERT Information: New inventory created [Ok]", counted);
            // Rows are listed in reverse label order, so row #0 is L101 with 20 boxes.
            Assert.Contains("cvwDataProduct [CollectionView, disabled]: 2 rows\n  #0: L101 | Raspberries|Med|12oz|Acme|Std | 20\n  #1: L100 | Blueberries|Jumbo|6oz|Acme|Premium | 40", counted);
            Assert.Contains("ALERT Warning!: Current Pallet ID Was added, please check your Labels [Ok]", counted);
            // First pass: 25 + 40 + 30 = 95 boxes, and 25×6 + 40×12 + 30×10 = 150 + 480 + 300 =
            // 930 lbs.
            Assert.Contains("lblQtyPalletsCount [Label]: P(2)\nlblQtyBoxesCount [Label]: B(95)\nlblWeightTotal [Label]: 930lbs", counted);
            // The most recently confirmed pallet is listed first.
            Assert.Contains("lblPallet1 [Label]: " + second + "\nlblPallet2 [Label]: " + first, counted);
            // On reopening, row #0 is L100, so setting it to 10 gives the first pallet 25 + 10 =
            // 35 boxes, and 150 + 120 + 300 = 570 lbs overall.
            Assert.Contains("lblQtyPalletsCount [Label]: P(2)\nlblQtyBoxesCount [Label]: B(65)\nlblWeightTotal [Label]: 570lbs", counted);
            Assert.Equal(first + ":35 " + second + ":30", stored);
            Assert.Contains("ALERT Warning!: You have a previously data inventory saved, do you want to continue?", resumed);
            Assert.Contains("txtInventoryDescription [Entry, disabled]: " + name + "\nbtnSaveInventoryDescription [Button, disabled]: \\uE804\nlblQtyPalletsCount [Label]: P(2)\nlblQtyBoxesCount [Label]: B(65)\nlblWeightTotal [Label]: 570lbs", resumed);
            Assert.Contains("ALERT Warning!: Confirm if do you want to remove the pallet:" + first, resumed);
            // Once the first pallet is removed, only the second is left: 30 boxes × 10 lbs = 300.
            Assert.Contains("lblQtyPalletsCount [Label]: P(1)\nlblQtyBoxesCount [Label]: B(30)\nlblWeightTotal [Label]: 300lbs", resumed);
            Assert.Contains("> leave\nALERT Warning!: Current Pallet ID Was added, please check your Labels [Ok]", resumed);
            Assert.Contains("ALERT Success: Data loaded correctly. [Ok]", resumed);
            // The uploaded header and its single detail row both carry the one remaining pallet of
            // 30 boxes.
            Assert.Equal("1 30 300", Value("SELECT CONCAT(total_pallets, ' ', total_boxes, ' ', total_weight) FROM bbapp_real_inventory WHERE description = @p0", name));
            Assert.Equal("30", Value("SELECT GROUP_CONCAT(d.quantity_boxes ORDER BY d.id SEPARATOR ' ') FROM bbapp_real_inventory_details d JOIN bbapp_real_inventory r ON r.token = d.token WHERE r.description = @p0", name));
        }

        [Fact]
        public void Repack_finds_the_repack_shows_the_quality_colour_and_saves_pallet_and_person()
        {
            // The insert returns the repack's id, which is both the number typed into the form and
            // the source of a unique quality name.
            string repack = Sql("INSERT INTO bbapp_repack (date, lots) VALUES ('2026-12-01', 'L100,L101')");
            string quality = "Q" + repack;
            Sql("INSERT INTO bbapp_qualities (descripcion, color) VALUES (@p0, '#123456')", quality);
            // Picker index of the new quality, which the test expects to be listed last, in table
            // order.
            string index = Value("SELECT COUNT(*) - 1 FROM bbapp_qualities");
            string pallet = "T" + Number(7);

            // Looking up repack 0 gives No records found; the real repack is then confirmed and
            // the quality picked. Two reads follow: the pallet id, then the person id 123.
            string output = Run(NewPhone(), "tap btnProduction", "type txtRepackNumber 0", "tap btnFindRepack", "show",
                "type txtRepackNumber " + repack, "tap btnFindRepack", "tap btnConfirm", "pick pickerQuality " + index,
                "type txtReadData " + pallet, "leave", "type txtReadData 123", "leave", "show", "tap btnSave");

            Assert.Contains("lblRepackInformation [Label]: No records found.", output);
            Assert.Contains("pickerQuality [Picker]: " + quality + " items:", output);
            // The stored #123456 comes back with an FF alpha prefix.
            Assert.Contains("lblQualitycolor [Label]: (#FF123456)", output);
            Assert.Contains("lblQtyPallets [Label]: 1\nlblQtyBoxes [Label]: 1", output);
            Assert.Contains("lblRepackInformation [Label]: Repack#: " + repack + "\\nDate: 2026-12-01\\nReference: L100,L101", output);
            Assert.Equal(pallet + " 123 " + quality, Value("SELECT CONCAT(id_pallet, ' ', id_person, ' ', quality) FROM bbapp_production_details WHERE id_repack = @p0", repack));
        }

        [Fact]
        public void Store_pallets_locates_a_pallet_in_a_free_rack_refuses_a_taken_one_and_keeps_the_list()
        {
            string phone = NewPhone();
            // Rack codes are scanned with an r: prefix.
            string free = "r:" + Number(7), taken = "r:" + Number(7);
            string rack = Sql("INSERT INTO bbapp_locations (code) VALUES (@p0)", free);
            string takenRack = Sql("INSERT INTO bbapp_locations (code) VALUES (@p0)", taken);
            string pallet = Pallet("L100", ("BB6", "Blueberries 6oz", 80));
            string other = Pallet("L100", ("BB6", "Blueberries 6oz", 10));
            // Placing the second pallet in one rack makes that rack occupied.
            Sql("UPDATE bbapp_inventory SET id_location = @p0 WHERE id_pallet = @p1", takenRack, other);
            // The list shows the rack code run through the company's location pattern, so the
            // expected text is built the same way.
            string shown = new csFunctions().GetPatronDeUbicacion(Value("SELECT location_pattern FROM bbapp_company ORDER BY id LIMIT 1"), free);

            // The taken rack is refused, so the pallet scanned next is placed in the free rack
            // read before it.
            string output = Run(phone, "tap btnRackPallet", "type txtpallet " + free, "leave", "type txtpallet " + taken, "leave", "type txtpallet " + pallet, "leave",
                "wake", "Yes", "show");
            // A new start on the same phone finds the saved list and offers to continue.
            string again = Run(phone, "tap btnRackPallet", "Yes");

            Assert.Contains("cvwDataProduct [CollectionView, disabled]: 1 rows\n  #0: " + pallet + " | L100 | " + shown + " | 80", output);
            Assert.Contains("lblQtyPallets [Label]: Pallets: 1\nlblQtyBoxes [Label]: Boxes: 80", output);
            Assert.Contains("btnActionInputData [Button]: Scan", output);
            // The inventory row keeps the rack's id, not its code.
            Assert.Equal(rack, Value("SELECT id_location FROM bbapp_inventory WHERE id_pallet = @p0", pallet));
            Assert.Contains("ALERT Warning: Location " + taken + " is occuped by " + other + " [Ok]", output);
            Assert.Contains("ALERT Warning!: You have a previously data saved, do you want to continue? [Yes/No]", again);
        }

        [Fact]
        public void Shipping_confirms_a_pick_ticket_loads_pallet_rack_door_and_finishes_the_load()
        {
            string ticket = "PT" + Number(7);
            string customer = Sql("INSERT INTO bbapp_customers (nombre) VALUES ('Fresh Foods')");
            string door = Sql("INSERT INTO bbapp_doors (name) VALUES ('Door 3')");
            // Two pick tickets for one customer and door: the first is loaded, and the second is
            // only opened and declined.
            string request = Sql("INSERT INTO bbapp_shipping_request (sales_order_num, id_customer, customer_po, door_id) VALUES (@p0, @p1, 'PO-9', @p2)", ticket, customer, door);
            string next = "PT" + Number(7);
            Sql("INSERT INTO bbapp_shipping_request (sales_order_num, id_customer, customer_po, door_id) VALUES (@p0, @p1, 'PO-10', @p2)", next, customer, door);
            string pallet = Pallet("L100", ("BB6", "Blueberries 6oz", 40));
            string rack = "r:" + Number(7);
            string rackId = Sql("INSERT INTO bbapp_locations (code) VALUES (@p0)", rack);

            // An unknown ticket is refused and the real one confirmed. After a bad scan x comes
            // the pallet, then the rack, then d: with the door id, before saving with Yes and
            // opening the next ticket.
            string output = Run(NewPhone(), "tap btnShipping", "type txtPickTicket NOTICKET", "leave", "type txtPickTicket " + ticket, "leave", "Yes", "type txtInputData x", "leave", "wake",
                "type txtInputData " + pallet, "leave", "type txtInputData " + rack, "leave", "type txtInputData d:" + door, "leave", "show", "tap btnSaveShipping", "Yes",
                "type txtPickTicket " + next, "leave", "No");

            Assert.Contains("ALERT Warning: Pickticket not exists, please verify. [Ok]", output);
            Assert.Contains("ALERT Confirmation: Do you want load for:\\nPick ticket: " + ticket + "\\nCustomer: Fresh Foods\\nPO: PO-9\\nDoor: Door 3 [Yes/No]", output);
            Assert.Contains("lblPickticketInfo [Label]: PT: " + ticket + "|PO: PO-9|Door: Door 3|Fresh Foods", output);
            Assert.Contains("cvwDataProduct [CollectionView, disabled]: 1 rows\n  #0: " + pallet + " | L100 | Blueberries 6oz | 40", output);
            // name_location holds the rack's id rather than its code.
            Assert.Equal(pallet + " " + rackId, Value("SELECT CONCAT(id_pallet, ' ', name_location) FROM bbapp_shipping WHERE id_shipping_request = @p0", request));
            // Saving the load marks the request with status 1.
            Assert.Equal("1", Value("SELECT status FROM bbapp_shipping_request WHERE id = @p0", request));
            Assert.Contains("ALERT Confirmation: Do you want load for:\\nPick ticket: " + next + "\\nCustomer: Fresh Foods\\nPO: PO-10", output);
        }
    }
}
