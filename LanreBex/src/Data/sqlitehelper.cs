/*
 * Wraps one async SQLite connection that stores inventory sessions, pallets, pallet detail lines
 * and rack placements, one table per model class. The constructor blocks until all four tables
 * exist, so every query method can be called right after construction. The Clear methods drop a
 * table outright, and the matching Create method must run before that table is used again. Rows of
 * one session share a token, and the list queries filter on the Status flag that separates active
 * rows from rows set aside.
 */
using System.Collections.Generic;
using System.Linq;
using LanreBex.Model;
using System.Threading.Tasks;
using SQLite;

namespace LanreBex.Data
{
    public class sqlitehelper
    {
        /// <summary>
        /// Every method returns the library's task without awaiting it, so callers decide when to
        /// wait.
        /// </summary>
        SQLiteAsyncConnection db;

        public sqlitehelper(string dbpath)
        {
            this.db = new SQLiteAsyncConnection(dbpath, true);

            // Wait blocks the constructor until each table exists; creating a table that already
            // exists leaves its rows in place.
            db.CreateTableAsync<Inventory>().Wait();
            db.CreateTableAsync<Pallets>().Wait();
            db.CreateTableAsync<Pallets_details>().Wait();
            db.CreateTableAsync<Rackpallet>().Wait();
        }

        #region Create New Inventory

        /// <summary>
        /// Recreates the three inventory tables after the Clear methods have dropped them;
        /// Rackpallet has its own CreateTableRackpallets.
        /// </summary>
        public void CreateTableInventory()
        {
            db.CreateTableAsync<Inventory>().Wait();
            db.CreateTableAsync<Pallets>().Wait();
            db.CreateTableAsync<Pallets_details>().Wait();
        }
        public Task<int> CreateNewInventory(Inventory inventory)
        {
            // Only an unsaved row is inserted, meaning id is 0 because AutoIncrement has not
            // assigned one yet; for any other id the method returns null instead of a task, so a
            // caller must check for null before awaiting.
            if(inventory.id == 0)
            {
                return db.InsertAsync(inventory);
            }
            else
                return null;
        }
        #endregion

        public void SetDataInventory(string query)
        {
            db.QueryAsync<Inventory>(query);
        }

        /// <summary>
        /// Save inventory to session
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Task<int> SaveInventoryAsync(Inventory model)
        {
            // The insert writes the new AutoIncrement id back into model, and the task yields the
            // number of rows inserted.
            return db.InsertAsync(model);
        }

        /// <summary>
        /// Get inventory session with id
        /// </summary>
        /// <param name="inventory"></param>
        /// <returns></returns>
        public Task<Inventory> getInventoryById(int inventory)
        {
            // FirstOrDefaultAsync yields null when no row has that id.
            return db.Table<Inventory>().Where(inv => inv.id == inventory).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Save new inventory
        /// </summary>
        /// <param name="inventory"></param>
        public Task<int> SaveNewInventory(Inventory inventory)
        {
            return db.InsertAsync(inventory);
        }

        #region Get inventory

        /// <summary>
        /// Get inventory by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Task<Inventory> GetInventorySavedAsync(int id)
        {
            return db.Table<Inventory>().Where(a => a.id == id).FirstOrDefaultAsync();
        }
        #endregion

        /// <summary>
        /// Delete one inventory
        /// </summary>
        /// <param name="inventoryModel"></param>
        /// <returns></returns>
        public Task<int> DeleteInventoryAsync(Inventory inventoryModel)
        {
            // The delete matches on the primary key, so only the id of inventoryModel decides
            // which row goes.
            return db.DeleteAsync(inventoryModel);
        }

        /// <summary>
        /// Get full list inventory
        /// </summary>
        /// <returns></returns>
        public Task<List<Inventory>> GetInventoryListAsync()
        {
            return db.Table<Inventory>().ToListAsync();
        }

        #region Inventory

        /// <summary>
        /// Writes every column back to the row with the same primary key; the caller sets Status to
        /// false on the object first, because this method changes nothing itself.
        /// </summary>
        public Task<int> SetInventoryToStatusFalse(Inventory inventory)
        {
            return db.UpdateAsync(inventory);
        }

        public Task<int> ClearAllDataInventory()
        {
            // Drops the table with all its rows; CreateTableInventory must run before the next
            // inventory insert or query.
            return db.DropTableAsync<Inventory>();
        }

        public Task<int> SavePalletsDetailToInventory(Pallets_details details)
        {
            return db.InsertAsync(details);
        }

        public Task<List<Pallets_details>> GetListPalletsDetailsOnInventoryAsync(string t)
        {
            // Returns only the rows of session t that are still active; rows set aside with Status
            // false are left out.
            return db.Table<Pallets_details>().Where(a => a.token == t && a.Status == true).ToListAsync();
        }

        public Task<int> SetPalletToStatusFalse(Pallets pallet)
        {
            return db.UpdateAsync(pallet);
        }

        public Task<List<Pallets_details>> GetListPalletsOnInventoryByPalletDetailsIDAsync(string p, bool s)
        {
            // Unlike the token query, s chooses whether the active lines or the set-aside lines of
            // pallet p are returned.
            return db.Table<Pallets_details>().Where(a => a.pallet_id == p && a.Status == s).ToListAsync();
        }

        public Task<int> ClearAllDataInventoryPalletsDetails()
        {
            return db.DropTableAsync<Pallets_details>();
        } 
        #endregion

        #region Pallets

        public Task<int> SavePalletAsync(Pallets pallet)
        {
            return db.InsertAsync(pallet);
        }

        public Task<List<Pallets>> GetListPalletsOnInventoryAsync(string t)
        {
            return db.Table<Pallets>().Where(a => a.Token == t && a.Status == true).ToListAsync();
        }

        public Task<int> SetPallet_detailsToStatusFalse(Pallets_details pallet)
        {
            return db.UpdateAsync(pallet);
        }

        public Task<List<Pallets>> GetListPalletsOnInventoryByPalletIDAsync(string p, bool s)
        {
            return db.Table<Pallets>().Where(a => a.Palletid == p && a.Status == s).ToListAsync();
        }

        public Task<int> UpdatePalletAsync(Pallets pallet)
        {
            return db.UpdateAsync(pallet);
        }

        public Task<int> ClearAllDataInventoryPallets()
        {
            return db.DropTableAsync<Pallets>();
        } 
        #endregion

        #region Pallets Rack

        public Task<int> ClearAllDataRackpallets()
        {
            // Rack rows can be stored again only after CreateTableRackpallets has run.
            return db.DropTableAsync<Rackpallet>();
        }

        public void CreateTableRackpallets()
        {
            db.CreateTableAsync<Rackpallet>().Wait();
        }

        public Task<List<Rackpallet>> GetRackpallets()
        {
            return db.Table<Rackpallet>().ToListAsync();
        }

        public Task<int> SaveRackPalletAsync(Rackpallet pallet)
        {
            return db.InsertAsync(pallet);
        }
        #endregion
    }
}
