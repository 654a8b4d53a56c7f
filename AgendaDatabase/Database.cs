/*
 * Holds one OLE DB connection that the record and grid classes share. Open builds the connection
 * string from a database file path and opens it only when it is closed, so repeated calls do
 * nothing; Close ignores errors raised while closing.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;

namespace AgendaDatabase
{
    public class Database
    {
        #region private
        private OleDbConnection _connection = new OleDbConnection();
        #endregion

        #region fields
        public OleDbConnection Connection { get { return _connection; } }
        #endregion

        #region proprieta
        #endregion

        #region metodi
        public void Close()
        {
            try
            {
                _connection.Close();
            }
            catch
            {

            }
        }

        public void Open(string pathDatabase)
        {
            // An open connection is left as it is, so a different path passed later has no effect
            // until Close.
            if (_connection.State == ConnectionState.Closed)
            {
                string stringatrattodat= "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=<DATABASE_PASSWORD>;Data Source=" + pathDatabase;
                if (stringatrattodat.Trim().Length > 0)
                    _connection.ConnectionString = stringatrattodat;
                _connection.Open();
            }
        }
        #endregion
    }
}
