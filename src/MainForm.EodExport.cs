/*
 * Pulls daily price history for symbols from a web service and loads it into the charting
 * application behind the late-bound broker object. ExportEodFiles picks symbols from the
 * watch-list grid, from DataAccess.GetSymbols, or from the watchListSymbols table, depending on
 * symbolType, and looks up a date window per segment in dateRanges. For each symbol, FetchHistory
 * posts a form request and turns the JSON reply into a DataTable, whose rows become
 * comma-separated lines written to EodData.txt. ImportFile then loads that file into the broker
 * and deletes it. Progress messages reach the UI through Invoke, which blocks until each one is
 * handled.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class MainForm : Form
{
    // Methods
    public void ImportFile(string filePath)
    {
        // Any failure, including a failed delete, is only logged. A failure before File.Delete
        // leaves the file on disk.
        try
        {
            // The broker is late-bound through dynamic, so DatabasePath, LoadDatabase, Import and
            // RefreshAll are resolved at run time. A missing member throws into the catch below.
            dynamic application = this.broker;
            string currentPath = application.DatabasePath;
            // The database is reloaded only when its path differs from Config.DataFolderPath, so
            // imports always land in the configured database. The string comparison is exact and
            // case-sensitive.
            if (currentPath != this.Config.DataFolderPath)
            {
                application.LoadDatabase(this.Config.DataFolderPath);
            }
            // The format file chosen here is eodFormatFile, used for the comma-separated layout
            // that ExportEodFiles writes.
            application.Import(0, filePath, this.eodFormatFile);
            application.RefreshAll();
            Thread.Sleep(50);
            // Deleting the file here means each EodData.txt is consumed once, and ExportEodFiles
            // can rewrite the same path for the next symbol.
            File.Delete(filePath);
        }
        catch (Exception exception)
        {
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
    }

    /// <summary>
    /// Same load-then-import sequence as ImportFile, but it uses intradayFormatFile and does not
    /// delete the source, so dataFilePath stays on disk after the import.
    /// </summary>
    public void ImportDatabaseFile(string dataFilePath)
    {
        try
        {
            dynamic application = this.broker;
            string currentPath = application.DatabasePath;
            if (currentPath != this.Config.DataFolderPath)
            {
                application.LoadDatabase(this.Config.DataFolderPath);
            }
            application.Import(0, dataFilePath, this.intradayFormatFile);
            application.RefreshAll();
            Thread.Sleep(50);
        }
        catch (Exception exception)
        {
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
    }

    /// <summary>
    /// Returns one symbol's history as a DataTable. On any error it logs and returns an empty
    /// table, never null, which lets ExportEodFiles read Rows.Count without a null check.
    /// </summary>
    private DataTable FetchHistory(string segment, string symbol, DateTime fromDate, DateTime toDate)
    {
        string url = TextValues.HistoryUrlFormat;
        // Segment labels from callers are translated to the codes the service expects. A segment
        // matching neither label is sent unchanged.
        if (object.Equals(segment, TextValues.HistoryCashSegment))
        {
            segment = TextValues.HistoryCashCode;
        }
        if (object.Equals(segment, TextValues.HistoryFnoSegment))
        {
            segment = TextValues.HistoryFnoCode;
        }
        // An ampersand would split the form body into an extra field, so it is replaced before the
        // symbol is concatenated into the request.
        symbol = symbol.Replace("&", TextValues.HistoryAmpersandReplacement);
        try
        {
            // The URL template takes the configured primary host as its placeholder.
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format(url, this.Config.PrimaryHost));
            // The body is built by plain concatenation and ASCII-encoded, so any non-ASCII
            // character in the symbol becomes '?'. The from and to dates each use their own format
            // string.
            byte[] bytes = new ASCIIEncoding().GetBytes(TextValues.HistorySegmentKey + segment + TextValues.HistorySymbolKey + symbol + TextValues.HistoryDateFromKey + fromDate.ToString(TextValues.HistoryDateFromFormat) + TextValues.HistoryDateToKey + toDate.ToString(TextValues.HistoryDateToFormat));
            // This is a process-wide ServicePointManager setting, so it also affects every later
            // HttpWebRequest the program makes.
            ServicePointManager.Expect100Continue = false;
            httpWebRequest.Method = TextValues.PostMethod;
            httpWebRequest.ContentType = TextValues.FormContentType;
            // Setting ContentLength before GetRequestStream sends the body with a fixed length
            // matching the bytes written below.
            httpWebRequest.ContentLength = bytes.Length;
            using (Stream requestStream = httpWebRequest.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
            }
            // The reply is read whole, round-tripped through JsonSerializer into text, and parsed
            // as an object; then the property named by ResponseDataKey is deserialized as a
            // DataTable. If that property is missing, the indexer yields null, ToString throws,
            // and the catch path returns an empty table.
            using (WebResponse response = httpWebRequest.GetResponse())
            return JsonConvert.DeserializeObject<DataTable>(JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new StringReader(new StreamReader(response.GetResponseStream()).ReadToEnd()))).ToString())[TextValues.ResponseDataKey].ToString());
        }
        catch (Exception exception)
        {
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
        // Reached only after an exception, since the success path returns inside the try.
        return new DataTable();
    }

    /// <summary>
    /// Exports history for the symbol group chosen by symbolType ("WatchList", "Default" or "All");
    /// any other value only reports finished. dateRanges maps a segment key such as "CASH" or "FNO"
    /// to the TimeWindow to fetch.
    /// </summary>
    public void ExportEodFiles(Hashtable dateRanges, string symbolType)
    {
        // Stays true until the end of this method, including after a logged exception, since the
        // reset follows the outer catch.
        this.isExporting = true;
        try
        {
        if (object.Equals(symbolType, "WatchList"))
        {
            // Invoke runs the message on the UI thread and waits for it, so progress lines appear
            // in step with the work.
            base.Invoke(new MethodInvoker(this.AppendEodWatchListStarted));
            // Reads the exchange from cell 0 and the symbol name from cell 1, skipping rows whose
            // name cell is hidden or whose exchange is null.
            for (int i = 0; i < this.symbolGrid.Rows.Count; i++)
            {
                if (this.symbolGrid.Rows[i].Cells[1].Visible)
                {
                    string exchange = (string)this.symbolGrid.Rows[i].Cells[0].Value;
                    if (exchange != null)
                    {
                        // Grid labels collapse onto the dateRanges keys: "NSE-CM" becomes "CASH",
                        // while "NSE-FO", "FUTURE" and "SPOTINDEX" all become "FNO". For example,
                        // a "FUTURE" row uses dateRanges["FNO"]. Any other label is looked up as
                        // it stands.
                        if (object.Equals(exchange, "NSE-CM"))
                        {
                            exchange = "CASH";
                        }
                        if (object.Equals(exchange, "NSE-FO"))
                        {
                            exchange = "FNO";
                        }
                        if (object.Equals(exchange, "FUTURE"))
                        {
                            exchange = "FNO";
                        }
                        if (object.Equals(exchange, "SPOTINDEX"))
                        {
                            exchange = "FNO";
                        }
                        if (dateRanges.ContainsKey(exchange))
                        {
                            ProfileNameHolder holder = new ProfileNameHolder();
                            TimeWindow range = (TimeWindow)dateRanges[exchange];
                            // Year 1 is the year of a default DateTime, so a window whose start
                            // was never set is skipped.
                            if (range.Start.Year != 1)
                            {
                                holder.ProfileName = (string)this.symbolGrid.Rows[i].Cells[1].Value;
                                if (this.symbolGrid.Rows[i].Cells[1].Visible)
                                {
                                    MethodInvoker method = null;
                                    BackfillSummaryHelper summary = new BackfillSummaryHelper();
                                    summary.Profile = holder;
                                    summary.Owner = this;
                                    // Times are dropped so the request covers whole days from the
                                    // start date to the end date.
                                    DateTime fromDate = new DateTime(range.Start.Year, range.Start.Month, range.Start.Day, 0, 0, 0);
                                    DateTime toDate = new DateTime(range.End.Year, range.End.Month, range.End.Day, 0, 0, 0);
                                    summary.Table = this.FetchHistory(exchange, holder.ProfileName, fromDate, toDate);
                                    DataRowCollection rows = summary.Table.Rows;
                                    string output = string.Empty;
                                    int index = 0;
                                    while (index < rows.Count)
                                    {
                                        // Column names, including "volumne", must match the
                                        // service's table exactly. A missing column or an
                                        // unconvertible value throws outside the inner try and
                                        // ends the whole export through the outer catch.
                                        DateTime time = Convert.ToDateTime(rows[index]["FeedTime"]);
                                        double closePrice = Convert.ToDouble(rows[index]["closePrice"]);
                                        double openPrice = Convert.ToDouble(rows[index]["openPrice"]);
                                        double highPrice = Convert.ToDouble(rows[index]["highPrice"]);
                                        double lowPrice = Convert.ToDouble(rows[index]["lowPrice"]);
                                        double volume = Convert.ToDouble(rows[index]["volumne"]);
                                        // The last field is open interest for FNO symbols and 0
                                        // otherwise. A missing or unparseable OI column also falls
                                        // back to 0 instead of aborting.
                                        double refPrice = 0.0;
                                        if (exchange == "FNO")
                                        {
                                            try
                                            {
                                                refPrice = Convert.ToDouble(rows[index]["OI"]);
                                            }
                                            catch
                                            {
                                                refPrice = 0.0;
                                            }
                                        }
                                        // Lines are built only when saving or appending is on.
                                        // Each looks like "SYM,yyyy-MM-dd,100,105,98,102,5000,0",
                                        // in open, high, low, close, volume, OI order, with
                                        // numbers formatted by the current culture.
                                        if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                        {
                                            output = string.Concat(new string[] { output, holder.ProfileName, ",", time.ToString("yyyy-MM-dd"), ",", openPrice.ToString(), ",", highPrice.ToString(), ",", lowPrice.ToString(), ",", closePrice.ToString(), ",", volume.ToString(), ",", refPrice.ToString(), "\n" });
                                        }
                                        index++;
                                    }
                                    // This mode does not check for an empty table, so with a
                                    // checkbox ticked an empty EodData.txt is written and
                                    // imported.
                                    if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                    {
                                        // Trimming drops the final newline so the file does not
                                        // end with a blank line.
                                        output = output.Trim(new char[] { '\n' });
                                        // The folder path is concatenated directly, so it needs a
                                        // trailing separator. Every symbol reuses this one file
                                        // name.
                                        string path = this.Config.AmibrokerFolderPath + "EodData.txt";
                                        // A StreamWriter opened on a path overwrites any existing
                                        // file, so the file holds only this symbol's rows.
                                        using (StreamWriter writer = new StreamWriter(path))
                                        {
                                            writer.Write(output);
                                        }
                                        Thread.Sleep(100);
                                        // ImportFile imports and then deletes the file, so the
                                        // next symbol starts from a fresh file.
                                        this.ImportFile(path);
                                    }
                                    try
                                    {
                                        if (method == null)
                                        {
                                            // The helper carries the symbol and its fetched table
                                            // to the UI. Errors while showing it are swallowed so
                                            // the loop carries on with the next row.
                                            method = new MethodInvoker(summary.AppendBackfillSummary);
                                        }
                                        base.Invoke(method);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (object.Equals(symbolType, "Default"))
        {
            base.Invoke(new MethodInvoker(this.AppendEodDefaultStarted));
            // Symbols come from the "exch" and "symbol" columns, trimmed of surrounding spaces.
            DataTable symbols = DataAccess.GetSymbols(this.Config);
            if (symbols.Rows.Count > 0)
            {
                for (int i = 0; i < symbols.Rows.Count; i++)
                {
                    MethodInvoker method = null;
                    EodSummaryHelper summary = new EodSummaryHelper();
                    summary.Owner = this;
                    string exchange = symbols.Rows[i]["exch"].ToString().Trim();
                    if (object.Equals(exchange, "NSE-CM"))
                    {
                        exchange = "CASH";
                    }
                    if (object.Equals(exchange, "NSE-FO"))
                    {
                        exchange = "FNO";
                    }
                    if (object.Equals(exchange, "FUTURE"))
                    {
                        exchange = "FNO";
                    }
                    if (object.Equals(exchange, "SPOTINDEX"))
                    {
                        exchange = "FNO";
                    }
                    // A segment with no window in dateRanges is skipped, with no summary shown.
                    if (dateRanges.ContainsKey(exchange))
                    {
                        TimeWindow range = (TimeWindow)dateRanges[exchange];
                        if (range.Start.Year != 1)
                        {
                            summary.ProfileName = symbols.Rows[i]["symbol"].ToString().Trim();
                            DateTime fromDate = new DateTime(range.Start.Year, range.Start.Month, range.Start.Day, 0, 0, 0);
                            DateTime toDate = new DateTime(range.End.Year, range.End.Month, range.End.Day, 0, 0, 0);
                            summary.Table = this.FetchHistory(exchange, summary.ProfileName, fromDate, toDate);
                            // An empty reply writes no file, but the summary below is still shown
                            // for the symbol.
                            if (summary.Table.Rows.Count > 0)
                            {
                                DataRowCollection rows = summary.Table.Rows;
                                string output = string.Empty;
                                int index = 0;
                                while (index < rows.Count)
                                {
                                    DateTime time = Convert.ToDateTime(rows[index]["FeedTime"]);
                                    double closePrice = Convert.ToDouble(rows[index]["closePrice"]);
                                    double openPrice = Convert.ToDouble(rows[index]["openPrice"]);
                                    double highPrice = Convert.ToDouble(rows[index]["highPrice"]);
                                    double lowPrice = Convert.ToDouble(rows[index]["lowPrice"]);
                                    double volume = Convert.ToDouble(rows[index]["volumne"]);
                                    double refPrice = 0.0;
                                    if (exchange == "FNO")
                                    {
                                        try
                                        {
                                            refPrice = Convert.ToDouble(rows[index]["OI"]);
                                        }
                                        catch
                                        {
                                            refPrice = 0.0;
                                        }
                                    }
                                    if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                    {
                                        output = string.Concat(new string[] { output, summary.ProfileName, ",", time.ToString("yyyy-MM-dd"), ",", openPrice.ToString(), ",", highPrice.ToString(), ",", lowPrice.ToString(), ",", closePrice.ToString(), ",", volume.ToString(), ",", refPrice.ToString(), "\n" });
                                    }
                                    index++;
                                }
                                if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                {
                                    output = output.Trim(new char[] { '\n' });
                                    string path = this.Config.AmibrokerFolderPath + "EodData.txt";
                                    using (StreamWriter writer = new StreamWriter(path))
                                    {
                                        writer.Write(output);
                                    }
                                    Thread.Sleep(100);
                                    this.ImportFile(path);
                                }
                            }
                            // Display errors are swallowed so one symbol cannot stop the rest.
                            try
                            {
                                if (method == null)
                                {
                                    method = new MethodInvoker(summary.AppendEodSummary);
                                }
                                base.Invoke(method);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }
        else if (object.Equals(symbolType, "All"))
        {
            // Walks dateRanges itself and passes each key to FetchHistory unchanged. Unlike the
            // other modes, it does not check the window for year 1.
            foreach (DictionaryEntry entry in dateRanges)
            {
                MethodInvoker startedMethod = null;
                DictionaryJob started = new DictionaryJob();
                started.Owner = this;
                string key = (string)entry.Key;
                TimeWindow range = (TimeWindow)entry.Value;
                started.Symbol = key;
                // "FNO" is shown to the user as "FUTURE". This started job is shared by every
                // completed message for the segment.
                if (object.Equals(key, "FNO"))
                {
                    started.Symbol = "FUTURE";
                }
                // Only segments with an entry in watchListSymbols are exported, and that entry is
                // read as an ArrayList of symbol names.
                if (this.watchListSymbols.Contains(key))
                {
                    if (startedMethod == null)
                    {
                        startedMethod = new MethodInvoker(started.AppendSegmentStarted);
                    }
                    base.Invoke(startedMethod);
                    ArrayList list = (ArrayList)this.watchListSymbols[key];
                    // Sort works in place, so the list stored in watchListSymbols stays sorted
                    // after this call.
                    list.Sort();
                    for (int i = 0; i < list.Count; i++)
                    {
                        MethodInvoker completedMethod = null;
                        CompletedHelper completed = new CompletedHelper();
                        completed.Started = started;
                        completed.ProfileName = (string)list[i];
                        DateTime fromDate = new DateTime(range.Start.Year, range.Start.Month, range.Start.Day, 0, 0, 0);
                        DateTime toDate = new DateTime(range.End.Year, range.End.Month, range.End.Day, 0, 0, 0);
                        completed.Table = this.FetchHistory(key, completed.ProfileName, fromDate, toDate);
                        // An empty table writes no file, but the completed message is still shown.
                        if (completed.Table.Rows.Count > 0)
                        {
                            string path = string.Empty;
                            string output = string.Empty;
                            for (int j = 0; j < completed.Table.Rows.Count; j++)
                            {
                                DateTime time = Convert.ToDateTime(completed.Table.Rows[j]["FeedTime"]);
                                double closePrice = Convert.ToDouble(completed.Table.Rows[j]["closePrice"]);
                                double openPrice = Convert.ToDouble(completed.Table.Rows[j]["openPrice"]);
                                double highPrice = Convert.ToDouble(completed.Table.Rows[j]["highPrice"]);
                                double lowPrice = Convert.ToDouble(completed.Table.Rows[j]["lowPrice"]);
                                double volume = Convert.ToDouble(completed.Table.Rows[j]["volumne"]);
                                double refPrice = 0.0;
                                if (key == "FNO")
                                {
                                    try
                                    {
                                        refPrice = Convert.ToDouble(completed.Table.Rows[j]["OI"]);
                                    }
                                    catch
                                    {
                                        refPrice = 0.0;
                                    }
                                }
                                if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                {
                                    output = string.Concat(new string[] { output, completed.ProfileName, ",", time.ToString("yyyy-MM-dd"), ",", openPrice.ToString(), ",", highPrice.ToString(), ",", lowPrice.ToString(), ",", closePrice.ToString(), ",", volume.ToString(), ",", refPrice.ToString(), "\n" });
                                }
                            }
                            if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                            {
                                output = output.Trim(new char[] { '\n' });
                                path = this.Config.AmibrokerFolderPath + "EodData.txt";
                                using (StreamWriter writer = new StreamWriter(path))
                                {
                                    writer.Write(output);
                                }
                                Thread.Sleep(100);
                                this.ImportFile(path);
                            }
                        }
                        // Display errors are swallowed so the remaining symbols are still
                        // processed.
                        try
                        {
                            if (completedMethod == null)
                            {
                                completedMethod = new MethodInvoker(completed.AppendEodCompleted);
                            }
                            base.Invoke(completedMethod);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        }
        catch (Exception exception)
        {
            // Failures outside the per-symbol try blocks, such as conversion errors in the row
            // loops, end the export here with only the message logged.
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
        // Finished is reported whether the export completed or stopped on an error.
        base.Invoke(new MethodInvoker(this.AppendEodFinished));
        this.isExporting = false;
    }
}
