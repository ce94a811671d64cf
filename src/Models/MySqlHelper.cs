/*
 * Wraps one MySQL connection, built from the "allarelEntities" connection string, and runs either
 * raw SQL text or stored procedures on it. Every query method follows the same sequence: call
 * OpenConnection, build a command on _sqlConn, execute or fill, close inside the try, and close
 * again in finally if the connection is still open. Errors are not thrown to callers. They are
 * logged through CommonMethods.ErrorLogEntryPanel, and the method returns an empty result or a
 * status code. The stored-procedure methods pass their parameters through AssignParameterValues
 * and then AttachParameters before executing.
 */
using System;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Web;
using System.Data;
namespace Allarel.Models
{
    public class MySqlHelper
    {
        /// <summary>
        /// This is the single connection every method opens and closes. Commands, adapters, readers
        /// and result containers are also instance fields, so each call replaces the objects left
        /// by the previous call.
        /// </summary>
        public MySqlConnection _sqlConn;
        private MySqlDataAdapter _sqlAdp;
        private MySqlCommand _sqlCmd;
        private MySqlDataReader _sqlReader;
        private DataSet _ds;
        /// <summary>
        /// Initialize reads the same key again. If the key is absent, the ConnectionStrings indexer
        /// yields null and construction fails with a NullReferenceException.
        /// </summary>
        public string _ConStr = ConfigurationManager.ConnectionStrings["allarelEntities"].ConnectionString;
        private DataTable dt;

        public MySqlHelper()
        {
            Initialize();
        }
        private void Initialize()
        {
            _ConStr = ReadConnectionString();
            _sqlConn = new MySqlConnection(_ConStr);
        }
        public string ReadConnectionString()
        {
            return _ConStr = ConfigurationManager.ConnectionStrings["allarelEntities"].ConnectionString;
        }
        /// <summary>
        /// Only a MySqlException is turned into false. Any other exception from Open, such as
        /// opening a connection that is already open, reaches the calling method's own catch.
        /// </summary>
        public bool OpenConnection()
        {
            try
            {
                _sqlConn.Open();
                return true;
            }
            catch (MySqlException ex)
            {
                System.Diagnostics.Trace.TraceError("MySQLHelper OpenConnection: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Close failures are swallowed without any log entry.
        /// </summary>
        public bool CloseConnection()
        {
            try
            {
                _sqlConn.Close();
                return true;
            }
            catch (MySqlException)
            {
                return false;
            }
        }
     

        /// <summary>
        /// Returns the driver's affected-row count. It returns 0 when the connection could not open
        /// and 2 when the command throws. The text is executed exactly as passed in.
        /// </summary>
        public int ExecuteNonQuery_IUD(String Querys)                                //For insert Delete and Update Operation
        {
            int recordsAffected = 0;
            try
            {
                if (OpenConnection() == true)
                {
                    _sqlCmd = new MySqlCommand(Querys, _sqlConn);
                    recordsAffected = _sqlCmd.ExecuteNonQuery();
                    // The try closes the connection itself. The finally block closes only when the
                    // state is still Open, so the connection is not closed twice.
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                recordsAffected = 2;
                CommonMethods.ErrorLogEntryPanel("ExecuteNonQuery_IUD ", "ExecuteNonQuery_IUD", ex.Message, "0", "", "MySQLHelper");
            }
            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                    CloseConnection();
            }
            return recordsAffected;
        }

        /// <summary>
        /// A null query throws at the Length check, which sits outside the try, so that failure is
        /// neither caught nor logged.
        /// </summary>
        public DataSet DataSet_return(String Querys )
        {
            string substring = string.Empty;
            // Only the log message is truncated. For example, a 1500-character query logs
            // characters 0 through 998, while the full text is still executed.
            if (Querys.Length >= 1000)
            {
                substring = Querys.Substring(0, 999);
            }
            else
            { substring = Querys; }
            _ds = new DataSet();
            try
            {
                if (OpenConnection() == true)
                {
                    MySqlCommand cmd = new MySqlCommand(Querys, _sqlConn);
                    MySqlDataAdapter _sqlAdp = new MySqlDataAdapter(cmd);
                    _sqlAdp.Fill(_ds);
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("DataSet_return ", "DataSet_return", substring + " " + ex.Message, "0", "", "MySQLHelper");
            }
            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                    CloseConnection();
               
            }
            // Returns the field itself. The next call assigns a new DataSet to the field, so an
            // earlier returned object is not cleared. On failure the DataSet is empty.
            return _ds; 
        }

        /// <summary>
        /// Returns an empty DataTable when opening or filling fails. The log entry carries only the
        /// truncated query, not the exception message.
        /// </summary>
        public DataTable DataTable_return(String Querys)
        {
            string substring = string.Empty;
            if (Querys.Length >= 1000)
            {
                substring = Querys.Substring(0, 999);
            }
            else
            { substring = Querys; }
            dt = new DataTable();
                try
                {
                    if (OpenConnection() == true)
                    {
                        _sqlCmd = new MySqlCommand(Querys, _sqlConn);
                        _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                        _sqlAdp.Fill(dt);
                        CloseConnection();

                    }
                }
                catch (Exception)
                {
                    CommonMethods.ErrorLogEntryPanel("DataTable_return ", "DataTable_return", substring, "0", "", "MySQLHelper");
                }
            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                    CloseConnection();
            }

            return dt;
        }
       
        /// <summary>
        /// Fills one table per result set the procedure returns. There is no close inside the try,
        /// so the finally block is what releases the connection here.
        /// </summary>
        public DataSet SP_DataSet_return(string ProcName, params MySqlParameter[] commandParameters)
        {
             _ds = new DataSet();
            try
            {
                    if (OpenConnection() == true)
                    {
                        _sqlCmd = new MySqlCommand(ProcName, _sqlConn);
                        _sqlCmd.CommandType = CommandType.StoredProcedure;
                        // Both arguments are the same array, so the count check always matches.
                        // Each parameter keeps its own Value, except that a null Value becomes
                        // DBNull.
                        AssignParameterValues(commandParameters, commandParameters);
                        AttachParameters(_sqlCmd, commandParameters);
                        _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                        _sqlAdp.Fill(_ds);
                    }
                }
                catch (Exception ex)
                {
                    CommonMethods.ErrorLogEntryPanel("SP_DataSet_return ", ProcName, ex.Message, "0", "", "MySQLHelper");
                }

            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                {
                    CloseConnection();
                }
              
            }

                return _ds; 
         }
         
        /// <summary>
        /// Returns the ExecuteNonQuery count, 0 when the connection could not open, and 2 when
        /// anything in the try throws.
        /// </summary>
        public int SP_Responce_return(string ProcName, params MySqlParameter[] commandParameters) //for IUD
        {
             int r = 0;
             try
             {
                 if (OpenConnection() == true)
                 {
                     _sqlCmd = new MySqlCommand(ProcName, _sqlConn);
                     _sqlCmd.CommandType = CommandType.StoredProcedure;
                     AssignParameterValues(commandParameters, commandParameters);
                     AttachParameters(_sqlCmd, commandParameters);
                     r = _sqlCmd.ExecuteNonQuery();
                     CloseConnection();
                 }
             }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SP_Responce_return ", ProcName, ex.Message, "0", "", "MySQLHelper");
                r = 2;

            }
             finally
            {
                    if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                        CloseConnection();
               
            }
            return r; 
        }
        /// <summary>
        /// Runs a parameterless stored procedure. Its log entry uses the label SP_Responce_return.
        /// </summary>
        public DataSet GetDataSetWithouParameter(string ProcName)
        {
            _ds = new DataSet();
            try
            {
                if (OpenConnection() == true)
                {
                    _sqlCmd = new MySqlCommand(ProcName, _sqlConn);
                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                    _sqlAdp = new MySqlDataAdapter(_sqlCmd);
                        _sqlAdp.Fill(_ds);
                        CloseConnection();
                }
            }
           catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SP_Responce_return ", ProcName, ex.Message, "0", "", "MySQLHelper");
            }
            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                {
                    CloseConnection();
                }

            }

            return _ds; 
        }
        /// <summary>
        /// Returns 1 when the procedure's reader has at least one row, 0 when it has none or the
        /// connection did not open, and 2 on an exception. The rows themselves are never read.
        /// </summary>
        public int ExcuteReaderSpParameters(string ProcName, params MySqlParameter[] commandParameters) //IUD
        {
            int r = 0;
            try
            {
                if (OpenConnection() == true)
                {
                    _sqlCmd = new MySqlCommand(ProcName, _sqlConn);
                    _sqlCmd.CommandType = CommandType.StoredProcedure;
                    AssignParameterValues(commandParameters, commandParameters);
                    AttachParameters(_sqlCmd, commandParameters);
                    _sqlReader = _sqlCmd.ExecuteReader();
                    if (_sqlReader.HasRows)
                    {
                        r = 1;
                    }
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                CommonMethods.ErrorLogEntryPanel("SP_Responce_return ", ProcName, ex.Message, "0", "", "MySQLHelper");
                r = 2;
            }
            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                    CloseConnection();
            }
            return r;
        }
      

        /// <summary>
        /// Returns the same 1, 0 or 2 codes as ExcuteReaderSpParameters, but for raw SQL text. Its
        /// log entry is labelled DataTable_return and holds the truncated query.
        /// </summary>
        public int ExcuteReaderwithQuery(string Querys)                                  //For select Operation
        {
            string substring = string.Empty;
            if (Querys.Length >= 1000)
            {
                substring = Querys.Substring(0, 999);
            }
            else
            { substring = Querys; }
            int r = 0;
            try
            {
                if (OpenConnection() == true)
                {
                    _sqlCmd = new MySqlCommand(Querys, _sqlConn);
                    _sqlReader = _sqlCmd.ExecuteReader();
                    if (_sqlReader.HasRows)
                    { r = 1; }
                    CloseConnection();
                }

            }
            catch (Exception)
            {
                CommonMethods.ErrorLogEntryPanel("DataTable_return ", "DataTable_return", substring, "0", "", "MySQLHelper");
                r = 2;
            }
            finally
            {
                if (this._sqlConn != null && _sqlConn.State == ConnectionState.Open)
                    CloseConnection();
               
            }

            return r;
        }
       
        /// <summary>
        /// Skips null entries. It replaces a null Value with DBNull only for Input and InputOutput
        /// parameters, leaving Output and ReturnValue parameters untouched, then adds each
        /// parameter to the command in array order.
        /// </summary>
        private static void AttachParameters(MySqlCommand _sqlCmd, MySqlParameter[] commandParameters)
        {
            // The exception names "command" rather than the actual parameter name.
            if (_sqlCmd == null) throw new ArgumentNullException("command");
            if (commandParameters != null)
            {
                foreach (MySqlParameter p in commandParameters)
                {
                    if (p != null)
                    {
                        if ((p.Direction == ParameterDirection.InputOutput
                            || p.Direction == ParameterDirection.Input) && (p.Value == null))
                        {
                            p.Value = System.DBNull.Value;
                        }
                        _sqlCmd.Parameters.Add(p);
                    }
                }
            }
        }
        /// <summary>
        /// Returns without doing anything when either array is null. Throws ArgumentException when
        /// the lengths differ. Otherwise it pairs entries by index.
        /// </summary>
        private static void AssignParameterValues(MySqlParameter[] commandParameters, object[] parameterValues)
        {
            if ((commandParameters == null) || (parameterValues == null))
            {
                return;
            }
            if (commandParameters.Length != parameterValues.Length)
            {
                throw new ArgumentException("Parameter count does not match Parameter Value count.");
            }
            for (int i = 0, j = commandParameters.Length; i < j; i++)
            {
                // For an IDbDataParameter value, its Value is copied across, and null is converted
                // to DBNull. For example, a parameter holding null ends up holding DBNull.Value.
                if (parameterValues[i] is IDbDataParameter)
                {
                    IDbDataParameter paramInstance = (IDbDataParameter)parameterValues[i];
                    if (paramInstance.Value == null)
                    {
                        commandParameters[i].Value = System.DBNull.Value;
                    }
                    else
                    {
                        commandParameters[i].Value = paramInstance.Value;
                    }
                }
                else if (parameterValues[i] == null)
                {
                    commandParameters[i].Value = System.DBNull.Value;
                }
                else
                {
                    commandParameters[i].Value = parameterValues[i];
                }
            }
        }
    }
}
