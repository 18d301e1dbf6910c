using System;
using System.Data;

namespace LanreBex
{
    public class csFunctions
    {
        public String pallet_id_;
        public int qty_productos_;

        /// <summary>
        /// Splits one scanned label into a table with one row per product. The text is a header and
        /// a body joined by "{p}", so a string without "{p}" or with an empty body throws on
        /// indexing.
        /// </summary>
        public DataTable data_processing(string str)
        {
            string[] body_separator = { "{p}" };
            // Header form is "ip:<pallet>|qp:<count>"; removing these markers leaves the pallet id
            // at index 0 and the product count at index 1, which is missing when the count is empty.
            string[] header_markers = { "ip:", "|qp:", "{p}" };
            string[] product_separator = { "|" };
            string[] data_split = str.Split(body_separator, StringSplitOptions.RemoveEmptyEntries);
            string header = data_split[0];
            string body = data_split[1];
            string[] header_split = header.Split(header_markers, StringSplitOptions.RemoveEmptyEntries);
            pallet_id_ = header_split[0];
            string qty_products = header_split.Length > 1 ? header_split[1] : "";

            DataTable dtout = new DataTable();
            dtout.Columns.Add("pallet_id", typeof(string));
            dtout.Columns.Add("product", typeof(string));
            dtout.Columns.Add("lot", typeof(string));
            dtout.Columns.Add("info", typeof(string));
            dtout.Columns.Add("weight", typeof(string));
            dtout.Columns.Add("size", typeof(string));
            dtout.Columns.Add("packing", typeof(string));
            dtout.Columns.Add("brand", typeof(string));
            dtout.Columns.Add("quality", typeof(string));
            dtout.Columns.Add("qty_boxes", typeof(string));

            // An empty count maps to zero here; any other text that is not a number makes
            // Convert.ToInt32 throw.
            if (qty_products == "0" || qty_products == "")
            {
                qty_productos_ = 0;
            }
            else
            {
                qty_productos_ = Convert.ToInt32(qty_products);
            }

            // Each "|"-separated item becomes one row, and its ","-separated pairs hold key:value
            // fields.
            string[] products = body.Split(product_separator, StringSplitOptions.RemoveEmptyEntries);
            string[] field_separator = { "," };

            foreach(string product in products)
            {
                DataRow dr = dtout.NewRow();
                dr["pallet_id"] = pallet_id_;
                string[] fields = product.Split(field_separator, StringSplitOptions.RemoveEmptyEntries);

                foreach(string field in fields)
                {
                    // Only the first piece of the pair is matched as a key, so a value that happens
                    // to equal a key is not read as one.
                    String[] pair = field.Split(':');
                    int p = 0;

                    foreach(string piece in pair)
                    {
                        switch (p == 0 ? piece : null)
                        {
                            case "l":
                                dr["lot"] = pair[p + 1];
                                break;
                            case "d":
                                dr["product"] = pair[p + 1];
                                break;
                            case "s":
                                dr["size"] = pair[p + 1];
                                break;
                            case "p":
                                dr["packing"] = pair[p + 1];
                                break;
                            case "q":
                                dr["quality"] = pair[p + 1];
                                break;
                            // Only "qb" fills qty_boxes; "q" alone is quality.
                            case "qb":
                                dr["qty_boxes"] = pair[p + 1];
                                break;
                            case "w":
                                dr["weight"] = pair[p + 1];
                                break;
                            case "b":
                                dr["brand"] = pair[p + 1];
                                break;
                            // Unknown keys are ignored, so their columns stay DBNull in the row.
                            default:
                                break;
                        }
                        
                        // p tracks the index of piece so the value read is always the piece right
                        // after the key.
                        p = p + 1;
                    }
                }

                dtout.Rows.Add(dr);
            }

            // Every value is kept as a string, including weight and qty; callers convert them.
            return dtout;
        }

        public string getPalletID()
        {
            return pallet_id_;
        }

        public int getQtyProductsOnPallet()
        {
            return qty_productos_;
        }

        /// <summary>
        /// A new token that ties a session's rows together; 25 characters, the models' MaxLength.
        /// </summary>
        public string getTokenString()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 25);
        }

        /// <summary>
        /// Writes a scanned rack code through the company's pattern: each '#' takes the next
        /// character of the code (the text after "r:"), any other character is copied, and what is
        /// left of the code goes at the end. "##:##:##:#" and "r:0102033" give "01:02:03:3".
        /// </summary>
        public string GetPatronDeUbicacion(string pattern, string location)
        {
            string code = location.StartsWith("r:") ? location.Substring(2) : location;
            string result = "";
            int i = 0;

            foreach (char c in pattern)
            {
                if (c != '#')
                {
                    result += c;
                }
                else if (i < code.Length)
                {
                    result += code[i];
                    i++;
                }
            }

            return result + code.Substring(i);
        }
    }
}
