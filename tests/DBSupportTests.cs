/*
 * Checks DBSupport against a live MariaDB server whose connection string comes from DBSUPPORT_DB.
 * The tests that write start from NewKeyDatabase, which creates dbsupport_test and opens DBSupport
 * on it. Stored rows are then read back through a separate MySqlConnection. Failing cases check
 * that DBSupport returns false, clears ConnOK and keeps the server's reason in DBErr.
 */
using System;
using MySql.Data.MySqlClient;
using TalbeRel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Against the tests' own MariaDB server (tests/mariadb.sh), named by DBSUPPORT_DB.
    /// </summary>
    public class DBSupportTests
    {
        /// <summary>
        /// Every test needs this variable set. WrongPasswordIsRefusedWithItsReason also needs the
        /// string to contain "Pwd=".
        /// </summary>
        private static readonly string Server = Environment.GetEnvironmentVariable("DBSUPPORT_DB");
        private const string Database = "dbsupport_test";

        /// <summary>
        /// Logs in without a database, creates dbsupport_test, closes, and logs in again with the
        /// database named. DBErr is passed as the assertion message, so a failure shows the
        /// server's reason.
        /// </summary>
        private static DBSupport NewKeyDatabase()
        {
            DBSupport db = new DBSupport();
            Assert.True(db.OpenDB(Server), db.DBErr);
            Assert.True(db.CreatNewDB(Database), db.DBErr);
            db.CloseDB();
            Assert.True(db.OpenDB(Server + ";Database=" + Database), db.DBErr);
            return db;
        }

        [Fact]
        public void KeysGoInWithTheirOwners()
        {
            byte[] first = { 0x00, 0x01, 0x7F, 0x80, 0x81, 0x9D, 0xC3, 0x28, 0xE2, 0x82, 0xFF, 0xFE, 0x27, 0x5C, 0x0A, 0x20 };
            byte[] second = new byte[16];
            // The fixed seed 7 gives the same second key on every run.
            new Random(7).NextBytes(second);
            DBSupport db = NewKeyDatabase();
            Assert.True(db.AddMAC_Key(0x00124B0000000001, first, "alice"), db.DBErr);
            Assert.True(db.AddMAC_Key(0x00124B0000000002, second, "bob"), db.DBErr);

            using (MySqlConnection conn = new MySqlConnection(Server + ";Database=" + Database))
            {
                conn.Open();
                // ORDER BY Owner puts alice before bob, so the row order is known. HEX() returns
                // uppercase digits without separators, which matches the BitConverter string once
                // its dashes are removed.
                MySqlCommand query = new MySqlCommand("SELECT IPv6Address, HEX(AESKey), Owner FROM MACKey ORDER BY Owner", conn);
                using (MySqlDataReader rows = query.ExecuteReader())
                {
                    Assert.True(rows.Read());
                    // The 64-bit address passed to AddMAC_Key comes back unchanged as an integer
                    // from the IPv6Address column.
                    Assert.Equal(0x00124B0000000001, rows.GetInt64(0));
                    Assert.Equal(BitConverter.ToString(first).Replace("-", ""), rows.GetString(1));
                    Assert.Equal("alice", rows.GetString(2));
                    Assert.True(rows.Read());
                    Assert.Equal(BitConverter.ToString(second).Replace("-", ""), rows.GetString(1));
                    Assert.Equal("bob", rows.GetString(2));
                    // Exactly two rows exist, so each AddMAC_Key call inserted one row.
                    Assert.False(rows.Read());
                }
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedWithItsReason()
        {
            DBSupport db = new DBSupport();
            // Inserting "wrong" after "Pwd=" changes the password while keeping the rest of the
            // string.
            Assert.False(db.OpenDB(Server.Replace("Pwd=", "Pwd=wrong")));
            Assert.False(db.ConnOK);
            Assert.Contains("Access denied", db.DBErr);
        }

        [Fact]
        public void ConnectionThatCannotBeReopenedIsReportedAsAFailure()
        {
            // Without pooling each call logs in again, and the database named in the string is gone.
            string gone = Server + ";Database=" + Database + ";Pooling=false";
            // Both objects log in with the pooling-off string naming the database, so each later
            // call has to open a fresh connection to it.
            DBSupport inserts = NewKeyDatabase();
            inserts.CloseDB();
            Assert.True(inserts.OpenDB(gone), inserts.DBErr);
            // This insert succeeds while the database still exists, which separates the later
            // failure from a bad first connection.
            Assert.True(inserts.AddMAC_Key(1, new byte[16], "dave"), inserts.DBErr);
            DBSupport creates = new DBSupport();
            Assert.True(creates.OpenDB(gone), creates.DBErr);
            // creates is closed before the drop, so its CreatNewDB below has to log in again with
            // the string that names the dropped database.
            creates.CloseDB();
            using (MySqlConnection conn = new MySqlConnection(Server))
            {
                conn.Open();
                new MySqlCommand("DROP DATABASE " + Database, conn).ExecuteNonQuery();
            }
            // Both calls fail with "Unknown database", and both clear ConnOK.
            Assert.False(inserts.AddMAC_Key(2, new byte[16], "erin"));
            Assert.False(inserts.ConnOK);
            Assert.Contains("Unknown database", inserts.DBErr);
            Assert.False(creates.CreatNewDB(Database));
            Assert.False(creates.ConnOK);
            Assert.Contains("Unknown database", creates.DBErr);
        }

        [Fact]
        public void FailedInsertStopsLaterInserts()
        {
            DBSupport db = NewKeyDatabase();
            // An owner of 40 characters makes the insert fail and clears ConnOK.
            Assert.False(db.AddMAC_Key(1, new byte[16], new string('x', 40)));
            Assert.False(db.ConnOK);
            // A normal insert after the failure is refused as well.
            Assert.False(db.AddMAC_Key(2, new byte[16], "carol"));
        }
    }
}
