/*
 * Keeps one MySQL connection and uses it to create a key database and to insert MAC and key rows
 * into its MACKey table. OpenDB must succeed first, because it sets ConnOK, and both AddMAC_Key
 * and CreatNewDB return false while ConnOK is false. Each of those two methods reopens the
 * connection if needed and closes it in finally, so the connection is closed after every call.
 * When a call fails, the exception text is stored for DBErr and ConnOK is cleared.
 */
using System;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace TalbeRel
{
    public class DBSupport
    {
        /// <summary>
        /// Connection string, connection, status flag and last error text, held in one field that
        /// every method reads and writes.
        /// </summary>
        struct RunParms
        {
            public string ConnStr;
            public MySqlConnection DBConn;
            public bool ConnOK;
            public string DBException;
        }
        RunParms mRunParmas;

        public DBSupport()
        {
        }

        public bool ConnOK
        {
            get { return mRunParmas.ConnOK; }
        }

        public string DBErr
        {
            get { return mRunParmas.DBException; }
        }

        /// <summary>
        /// Builds a new connection on every call; on failure DBErr holds the whole exception text,
        /// stack trace included.
        /// </summary>
        public bool OpenDB(string ConnStr)
        {
            mRunParmas.ConnStr = ConnStr;
            try
            {
                mRunParmas.DBConn = new MySqlConnection(mRunParmas.ConnStr);
                mRunParmas.DBConn.Open();
                mRunParmas.ConnOK = true;
                return true;
            }
            catch (Exception e)
            {
                mRunParmas.DBException = e.ToString();
                mRunParmas.ConnOK = false;
                return false;
            }
            finally
            {
                
            }
          
        }

        public void CloseDB()
        {
            if (mRunParmas.DBConn.State == ConnectionState.Open)
                mRunParmas.DBConn.Close();
        }

        /// <summary>
        /// The MAC value goes into the IPv6Address column, and DateCreated is not given by this
        /// insert.
        /// </summary>
        public bool AddMAC_Key(ulong MACAdr, byte[] AESKey, string Owner)
        {
            if (!mRunParmas.ConnOK)
                return false;
            try
            {
                if (!(mRunParmas.DBConn.State == ConnectionState.Open))
                    mRunParmas.DBConn.Open();
                MySqlCommand DBCmd = mRunParmas.DBConn.CreateCommand();
                DBCmd.CommandText = "INSERT INTO MACKey(IPv6Address, AESKey, Owner)"
                    + "VALUES(@MAC, @AES, @OWN)";

                DBCmd.Parameters.AddWithValue("@MAC", MACAdr );
                DBCmd.Parameters.AddWithValue("@AES", AESKey  );
                DBCmd.Parameters.AddWithValue("@OWN", Owner  );
                DBCmd.ExecuteNonQuery(); 
                return true;
            }
            catch (Exception e)
            {
                mRunParmas.DBException = e.ToString();
                // Any failed reopen or insert clears ConnOK, so later AddMAC_Key and CreatNewDB calls
                // return false until OpenDB succeeds again.
                mRunParmas.ConnOK = false;
                return false;
            }
            finally
            {
                // Closing here, after success or failure, is why the next call checks the state
                // and reopens.
                if (mRunParmas.DBConn != null)
                    mRunParmas.DBConn.Close();
            }
        }

        /// <summary>
        /// Wraps a name in backticks and doubles any backtick inside it, so a`b becomes `a``b`;
        /// null becomes an empty identifier.
        /// </summary>
        private static string QuoteIdent(string Name)
        {
            return "`" + (Name ?? "").Replace("`", "``") + "`";
        }

        /// <summary>
        /// The quoted name is used in both the database and table statements, and the create text
        /// holds two statements sent as one command.
        /// </summary>
        public bool CreatNewDB(string DBName)
        {
            if (!mRunParmas.ConnOK)
                return false;
            string QuotedName = QuoteIdent(DBName);
            string CreatCmd = "Create Database " + QuotedName + "; CREATE TABLE "
                 + QuotedName + ".MACKey(IPv6Address BIGINT, " 
                 + "AESKey VARBINARY(16), DateCreated TIMESTAMP, Owner VARCHAR(32));";
            
            try
            {
                if (!(mRunParmas.DBConn.State == ConnectionState.Open))
                    mRunParmas.DBConn.Open();
                MySqlCommand DBCmd = mRunParmas.DBConn.CreateCommand();
                // Dropping first deletes any existing database of that name and its data, so the
                // create that follows does not fail on a name already in use.
                DBCmd.CommandText = "DROP DATABASE IF EXISTS " + QuotedName;
                DBCmd.ExecuteNonQuery();

                DBCmd.CommandText = CreatCmd;
                DBCmd.ExecuteNonQuery(); 
                return true;
            }
            catch (Exception e)
            {
                mRunParmas.DBException = e.ToString();
                mRunParmas.ConnOK = false;
                return false;
            }
            finally
            {
                if (mRunParmas.DBConn != null)
                    mRunParmas.DBConn.Close();
            }
        }
    }
}
