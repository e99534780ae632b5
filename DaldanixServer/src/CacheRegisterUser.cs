/*
 * Keeps a pool of free numeric user IDs in a local STSdb4 table: ranges are written in, and IDs
 * are removed one at a time.
 */
using STSdb4.Database;

namespace Daldanix.Server
{
    public sealed class CacheRegisterUser
    {
        static string DBName = "UnusedUsers.stsdb4";

        public static void WriteNumber(uint StartID, uint EndID)
        {
            using (var engine = STSdb.FromFile(DBName))
            {
                ITable<uint, uint> Users = engine.OpenXTable<uint, uint>("UnusedUsers");

                // The range is inclusive, so StartID 1000 and EndID 1002 store three IDs.
                for (uint i = StartID; i <= EndID; i++)
                    Users[i] = i;

                engine.Commit();
            }
        }

        public static uint GetUnusedID()
        {
            // Returns the first row the table yields and deletes it; uid stays 0 when the table is
            // empty.
            uint uid = 0;
            using (var engine = STSdb.FromFile(DBName))
            {
                ITable<uint, uint> Users = engine.OpenXTable<uint, uint>("UnusedUsers");
                foreach (var row in Users)
                {
                    uid = row.Value;
                    break;
                }
                Users.Delete(uid);
                engine.Commit();
            }

            return uid;
        }
    }
}
