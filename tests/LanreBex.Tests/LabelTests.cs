/*
 * Calls csFunctions directly, without the app, to parse a pallet label into a DataTable, fit a
 * rack code into a location pattern, and make session tokens.
 */
using System;
using System.Data;
using Xunit;

namespace LanreBex.Tests
{
    public class LabelTests
    {
        [Fact]
        public void A_label_gives_the_pallet_its_count_and_a_row_per_product_under_the_names_inventory_reads()
        {
            csFunctions label = new csFunctions();

            // The second product has no s, p, q or b keys, so those columns stay DBNull; all
            // values come back as strings, such as "12" and "40".
            DataTable products = label.data_processing("ip:P2000001|qp:2{p}l:L100,d:Blueberries,s:Jumbo,p:6oz,q:Premium,qb:40,w:12,b:Acme|l:L101,d:Raspberries,qb:20,w:6");

            Assert.Equal("P2000001", label.getPalletID());
            Assert.Equal(2, label.getQtyProductsOnPallet());
            Assert.Equal(2, products.Rows.Count);
            DataRow first = products.Rows[0];
            Assert.Equal(new object[] { "P2000001", "Blueberries", "L100", "12", "Jumbo", "6oz", "Acme", "Premium", "40" },
                new[] { first["pallet_id"], first["product"], first["lot"], first["weight"], first["size"], first["packing"], first["brand"], first["quality"], first["qty_boxes"] });
            Assert.Equal("Raspberries", products.Rows[1]["product"]);
            Assert.Equal("20", products.Rows[1]["qty_boxes"]);
            Assert.Equal(DBNull.Value, products.Rows[1]["size"]);
        }

        [Fact]
        public void A_zero_or_empty_count_is_kept_and_a_label_without_products_is_refused()
        {
            csFunctions label = new csFunctions();

            // qp:0 and an empty qp both yield a count of 0, and the pallet id is still read.
            label.data_processing("ip:P2000001|qp:0{p}l:L100,qb:1");

            Assert.Equal(0, label.getQtyProductsOnPallet());
            label.data_processing("ip:P2000002|qp:{p}l:L100,qb:1");
            Assert.Equal("P2000002", label.getPalletID());
            Assert.Equal(0, label.getQtyProductsOnPallet());
            // A label with no {p} part throws instead of returning an empty table.
            Assert.Throws<IndexOutOfRangeException>(() => label.data_processing("ip:P2000001|qp:1"));
        }

        [Fact]
        public void A_rack_code_is_written_through_the_company_pattern()
        {
            csFunctions functions = new csFunctions();

            // Each # takes the next character after r:, and characters left over are appended, so
            // A01B7 becomes A-01 followed by B7.
            Assert.Equal("01:02:03:3", functions.GetPatronDeUbicacion("##:##:##:#", "r:0102033"));
            Assert.Equal("A-01B7", functions.GetPatronDeUbicacion("#-##", "r:A01B7"));
            // With two characters for three #, output stops at the third #, keeping the colon
            // before it.
            Assert.Equal("0:1:", functions.GetPatronDeUbicacion("#:#:#", "r:01"));
        }

        [Fact]
        public void Each_session_gets_a_new_token_that_fits_the_local_tables()
        {
            csFunctions functions = new csFunctions();

            string token = functions.getTokenString();

            Assert.InRange(token.Length, 1, 25);
            Assert.NotEqual(token, functions.getTokenString());
        }
    }
}
