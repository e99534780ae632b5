/*
 * Keeps a pool of free room IDs in a separate STSdb4 file that each call opens and closes.
 * WriteNumber fills the pool and GetUnusedID takes one ID out.
 */
using STSdb4.Database;

namespace Daldanix.Server
{
    public sealed class CacheCreateRoom
    {
        private static string DBName = "UnusedRooms.stsdb4";

        public static void WriteNumber(uint startID, uint endID)
        {
            using (IStorageEngine db = STSdb.FromFile(DBName))
            {
                var unusedRoomTable = db.OpenXTable<uint, uint>("UnusedRooms");

                // The range is inclusive, and IDs already present are simply rewritten.
                for (uint i = startID; i <= endID; i++) unusedRoomTable[i] = i;
                
                db.Commit();
            }
        }

        public static uint GetUnusedID()
        {
            uint roomID = 0;

            using (IStorageEngine db = STSdb.FromFile(DBName))
            {
                var unusedRoomTable = db.OpenXTable<uint, uint>("UnusedRooms");

                // Takes the first ID the table enumerates, then deletes it. An empty pool leaves
                // roomID at 0, which is then returned.
                foreach (var roomKV in unusedRoomTable)
                {
                    roomID = roomKV.Value;
                    break;
                }

                unusedRoomTable.Delete(roomID);
                db.Commit();
            }

            return roomID;
        }
    }
}
