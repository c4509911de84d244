using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

// The vendor's SQL Server: licence accounts, registrations, status, rates and default symbols.
// A refused server gives an empty table / false, and the error is logged.
static class DataAccess
{
    private static readonly FileLogger logger = CreateLogger();
    private static SqlConnection keptConnection;

    private static FileLogger CreateLogger()
    {
        FileLogger fileLogger = new FileLogger();
        fileLogger.SetLogTarget(TextValues.LogTarget);
        return fileLogger;
    }

    // Opens a connection for the caller's command; it is kept until CloseConnection or the next call.
    public static SqlConnection OpenConnection(string connectionString)
    {
        SqlConnection connection = new SqlConnection(connectionString);
        connection.Open();
        // Opening first means a failed Open leaves the previous kept connection untouched. Only
        // one connection is kept, and the previous one is closed here.
        CloseConnection();
        keptConnection = connection;
        return connection;
    }

    public static void CloseConnection()
    {
        if (keptConnection != null)
        {
            keptConnection.Close();
            keptConnection = null;
        }
    }

    // True when a row of the table meets the condition.
    public static bool RowExists(string table, string condition, string connectionString)
    {
        try
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(TextValues.CountQueryStart + table + TextValues.CountQueryFilter + condition, connection))
            {
                connection.Open();
                // Any error, an unreachable server included, reads as false (no row).
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }
        catch (Exception ex)
        {
            logger.Log(ex.Message, LogSeverity.LogSeverityError);
            return false;
        }
    }

    public static DataTable GetTable(string sql, string connectionString)
    {
        try
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                // Fill opens and closes the connection itself.
                return Fill(command);
            }
        }
        catch (Exception ex)
        {
            logger.Log(ex.Message, LogSeverity.LogSeverityError);
            return new DataTable();
        }
    }

    // The account row of the machine code (with the server's date); empty when not activated.
    public static DataTable GetAccount(string machineCode, FeedConfig config)
    {
        try
        {
            using (SqlConnection connection = new SqlConnection(config.TertiaryConnectionString))
            using (SqlCommand command = new SqlCommand(TextValues.AccountQuery, connection))
            {
                command.Parameters.AddWithValue(TextValues.MachineIdParameter, machineCode);
                return Fill(command);
            }
        }
        catch (Exception ex)
        {
            config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
            return new DataTable();
        }
    }

    // True when the machine code is registered by more than one user.
    public static bool IsUsedByAnotherUser(string machineCode, FeedConfig config)
    {
        try
        {
            using (SqlConnection connection = new SqlConnection(config.TertiaryConnectionString))
            using (SqlCommand command = new SqlCommand(TextValues.AccountCountQuery, connection))
            {
                command.Parameters.AddWithValue(TextValues.MachineIdParameter, machineCode);
                connection.Open();
                // The limit is more than 1 because the machine's own account counts once. Errors
                // give false.
                return Convert.ToInt32(command.ExecuteScalar()) > 1;
            }
        }
        catch (Exception ex)
        {
            config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
            return false;
        }
    }

    // Records the account's last access.
    public static bool UpdateAccess(string vendorCode, string machineCode, FeedConfig config)
    {
        try
        {
            using (SqlConnection connection = new SqlConnection(config.TertiaryConnectionString))
            using (SqlCommand command = new SqlCommand(TextValues.UpdateAccessCommand, connection))
            {
                command.Parameters.AddWithValue(TextValues.MachineIdParameter, machineCode);
                command.Parameters.AddWithValue(TextValues.VendorCodeParameter, vendorCode);
                connection.Open();
                // True only when at least one row was updated; errors give false.
                return command.ExecuteNonQuery() > 0;
            }
        }
        catch (Exception ex)
        {
            config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
            return false;
        }
    }

    // The "Default" symbol list (columns exch, symbol) of the end-of-day and quotes exports.
    public static DataTable GetDefaultSymbols(FeedConfig config)
    {
        return GetTable(TextValues.DefaultSymbolsQuery, config.PrimaryConnectionString);
    }

    /// <summary>
    /// Runs the same query as GetDefaultSymbols.
    /// </summary>
    public static DataTable GetSymbols(FeedConfig config)
    {
        return GetTable(TextValues.DefaultSymbolsQuery, config.PrimaryConnectionString);
    }

    // The runtime is .NET Framework 4 (or Mono), the settings file is there and the program folder is writable.
    public static bool CheckEnvironment()
    {
        try
        {
            if (Environment.Version.Major < 4 || !File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
            {
                return false;
            }
            // Writing and deleting an empty probe file tests that the program folder is writable.
            // Any failure returns false.
            string probeFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TextValues.EnvironmentProbeFile);
            File.WriteAllText(probeFile, "");
            File.Delete(probeFile);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static DataTable Fill(SqlCommand command)
    {
        DataTable table = new DataTable();
        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
        {
            adapter.Fill(table);
        }
        return table;
    }
}
