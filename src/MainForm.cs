/*
 * Fetches per-symbol data from a feed URL for a chosen scope, turns live ticks into one-minute
 * candles and colours the price and quantity cells, and handles the form's actions: watch-list
 * import and export, symbol subscription, child windows, application update and the monitoring
 * toggle. Most methods share form fields keyed by the string exchange + "_" + symbol. rowIndexes
 * maps that key to a symbolGrid row, rowFlags holds 1 for rows GetCheckedSymbols should report
 * (ImportWatchList resets it to 0), and lastTickTimes and minuteCandles hold per-key tick and
 * candle state. LoadQuotes keeps isExporting set while it runs, and OpenOrderWindow refuses to
 * open until it is cleared. LoadQuotes sends its UI updates through Invoke, while ProcessTick
 * writes grid cells directly and so has to run on the UI thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using Newtonsoft.Json;
using Microsoft.CSharp.RuntimeBinder;
using Ionic.Zip;
using System.Management;

public partial class MainForm : Form
{





    /// <summary>
    /// Builds one URL per symbol in the chosen scope and calls FetchOptionList on it, passing the
    /// Offset of that exchange's CursorPosition. The scope is visible grid rows for "WatchList",
    /// the rows from DataAccess.GetDefaultSymbols for "Default", and watchListSymbols for each
    /// exchangeDays key for "All". After each fetch a status line is posted through Invoke. Any
    /// other symbolType only posts the start-less finish notice. Every exchangeDays value has to be
    /// a CursorPosition; any other value makes the cast throw, and the outer catch logs it.
    /// </summary>
    public void LoadQuotes(Hashtable exchangeDays, string symbolType)
    {

        // Raised for the whole run so OpenOrderWindow refuses to start while quotes are being
        // fetched. The outer catch swallows failures from the switch, so execution still reaches
        // the reset at the end.
        isExporting = true;
        try
        {
        string baseUrl = Config.FeedBaseUrl;

        switch (symbolType)
        {
            // Only rows whose symbol cell (column 1) is visible are fetched, so rows hidden by
            // ImportWatchList are skipped.
            case "WatchList":

                this.Invoke(new MethodInvoker(AppendQuotesWatchListStarted));

                for (int i = 0; i < symbolGrid.Rows.Count; i++)
                {
                    if (symbolGrid.Rows[i].Cells[1].Visible)
                    {
                        string exchange = (string)symbolGrid.Rows[i].Cells[0].Value;
                        string segment = exchange;
                        // Maps the grid's exchange label to an exchangeDays key: "NSE-CM" becomes
                        // "CASH", and both "NSE-FO" and "FUTURE" become "FNO". Any other label is
                        // used unchanged. segment keeps the original label in case the second
                        // mapping below does not match.
                        switch (exchange)
                        {
                            case "NSE-CM":
                                exchange = "CASH";
                                break;
                            case "NSE-FO":
                                exchange = "FNO";
                                break;
                            case "FUTURE":
                                exchange = "FNO";
                                break;
                        }
                        // An empty exchange cell casts to null, and Hashtable.ContainsKey throws
                        // ArgumentNullException on a null key, so the null test has to come first.
                        if (exchange != null && exchangeDays.ContainsKey(exchange))
                        {
                            var profile = new
                            {
                                symbol = (string)symbolGrid.Rows[i].Cells[1].Value
                            };
                            // Maps the key to the URL path segment: CASH gives CM, FNO gives FO
                            // and NSECURR gives CURR. For any other key the segment stays the grid
                            // label. For example, a row "NSE-FO" with symbol X gives key "FNO",
                            // segment "FO" and URL baseUrl + "/FO/X/".
                            switch (exchange)
                            {
                                case "CASH":
                                    segment = "CM";
                                    break;
                                case "FNO":
                                    segment = "FO";
                                    break;
                                case "NSECURR":
                                    segment = "CURR";
                                    break;
                            }
                            CursorPosition position = (CursorPosition)exchangeDays[exchange];
                            if(symbolGrid.Rows[i].Cells[1].Visible)
                            {
                                MethodInvoker appendCompleted = null;
                                string url =  baseUrl  + "/" + segment + "/" + profile.symbol + "/";
                                var count = FetchOptionList(url, position.Offset);
                                try
                                {
                                    // The delegate captures this row's symbol and count and runs
                                    // synchronously on the UI thread. Exceptions from Invoke, for
                                    // example after the form is disposed, are swallowed so the
                                    // loop moves on to the next symbol.
                                    if (appendCompleted == null)
                                        appendCompleted = delegate { AppendStatusLine(profile.symbol, count); };
                                    this.Invoke(appendCompleted);
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }
                break;
              
            // Reads the "exch" and "symbol" columns, trimmed, from the default symbol table. Only
            // "NSE-CM" and "FUTURE" are remapped here before the exchangeDays lookup.
            case "Default":


                this.Invoke(new MethodInvoker(AppendQuotesDefaultStarted));




                DataTable table = DataAccess.GetDefaultSymbols(Config);
                if(table.Rows.Count>0)
                {
                    for(int i=0; i<table.Rows.Count; i++)
                    {
                        string exchange = table.Rows[i]["exch"].ToString().Trim();
                        string segment = exchange;
                        switch (exchange)
                        {
                            case "NSE-CM":
                                exchange = "CASH";
                                break;
                            case "FUTURE":
                                exchange = "FNO";
                                break;
                        }
                        // Rows whose exchange is not a key of exchangeDays are skipped without a
                        // fetch or a status line.
                        if (exchangeDays.ContainsKey(exchange))
                        {
                            MethodInvoker appendCount = null;
                            var entry = new
                            {
                                symbol = table.Rows[i]["symbol"].ToString().Trim()
                            };
                            switch (exchange)
                            {
                                case "CASH":
                                    segment = "CM";
                                    break;
                                case "FNO":
                                    segment = "FO";
                                    break;
                                case "NSECURR":
                                    segment = "CURR";
                                    break;
                            }
                            CursorPosition position = (CursorPosition)exchangeDays[exchange];

                            
                            // The URL has the same shape as in the watch-list case: base, segment
                            // and symbol, each followed by a slash.
                            string url = baseUrl + "/" + segment + "/" + entry.symbol + "/";
                            var count = FetchOptionList(url, position.Offset);
                            try
                            {
                                if (appendCount == null)
                                    appendCount = delegate { AppendStatusLine(entry.symbol, count); };
                                this.Invoke(appendCount);
                            }
                            catch (Exception)
                            { }
                        }    

                    }
                }
                break;

            // Walks every exchangeDays entry. Hashtable enumeration order is unspecified, so the
            // order of exchanges is not fixed, but symbols within one exchange are fetched in
            // sorted order.
            case "All":


                this.Invoke(new MethodInvoker(AppendQuotesAllStarted));
                foreach(DictionaryEntry item in exchangeDays)
                {
                    string exchange = (string)item.Key;
                    CursorPosition position = (CursorPosition)item.Value;

                    


                    string segment = exchange;
                    switch (exchange)
                    {
                        case "NSE-CM":
                            exchange = "CASH";
                            break;
                        case "NSE-FO":
                            exchange = "FNO";
                            break;
                        case "FUTURE":
                            exchange = "FNO";
                            break;
                    }
                    // Unlike the other cases, the mapped key is looked up in watchListSymbols, and
                    // the CursorPosition read from the entry above supplies the offset.
                    if (watchListSymbols.ContainsKey(exchange))
                    {
                        switch (exchange)
                        {
                            case "CASH":
                                segment = "CM";
                                break;
                            case "FNO":
                                segment = "FO";
                                break;
                            case "NSECURR":
                                segment = "CURR";
                                break;

                        }


                        ArrayList symbols = (ArrayList)watchListSymbols[exchange];
                        // Sorts the stored ArrayList in place, so any later reader of
                        // watchListSymbols[exchange] sees the sorted order.
                        symbols.Sort();
                        for(int i=0; i<symbols.Count; i++)
                        {
                            MethodInvoker appendTotal = null;

                           
                                var entry = new
                                {
                                    symbol = (string)symbols[i]
                                };
                                string url = baseUrl + "/" + segment + "/" + entry.symbol + "/";
                                var count = FetchOptionList(url, position.Offset);
                                try
                                {
                                    if (appendTotal == null)
                                        appendTotal = delegate { AppendStatusLine(entry.symbol, count); };
                                    this.Invoke(appendTotal);
                                }
                                catch (Exception)
                                { }
                                
                           
                            

                        }
                    }
                }

                

                break;
  

        }


        }
        catch (Exception exception)
        {
            // Only the exception message is logged. The stack trace and the symbol being processed
            // are not recorded.
            Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
        // Runs after both success and a logged failure, so the UI always gets the finish notice
        // when the switch ends.
        this.Invoke(new MethodInvoker(AppendQuotesFinished));
        isExporting = false;

    
    }










    /// <summary>
    /// Saves the broker database only while the save checkbox is ticked. Any exception is logged
    /// with a prefix and not rethrown, so callers carry on.
    /// </summary>
    public void SaveDatabaseIfEnabled()
    {
        try
        {

            if (saveCheckBox.Checked)
            {
                broker.SaveDatabase();
            }
        }
        catch (Exception ex)
        {

            Config.Logger.Log("error in saving ami database " + ex.Message, LogSeverity.LogSeverityError);
        }

    }












    public void PollForever(int timeIntervalInMiliSeconds)
    {
        while(true)
        {
          
        }
    }









    /// <summary>
    /// Processes only ticks whose last-trade time differs from the stored one for exchange_symbol.
    /// Each such tick is merged into the candle for its minute, and the grid's price and quantity
    /// cells are updated. The out parameter volume is 0 for a repeated tick or a candle's first
    /// tick. Otherwise it is vol minus the cumulative volume stored when the candle was created.
    /// </summary>
    public void ProcessTick(int tokenId, string exchange, string symbol,  string metaExch, double ltp, double vol, int ltq, DateTime ltt, out double volume)
    {
        string key = exchange + "_" + symbol;
  
        DateTime tickTime = ltt;



        volume = 0;

        // Deduplication compares times only: a second tick with the same ltt is ignored even if
        // its price or volume differs.
        bool isNewTick;
        if (!lastTickTimes.Contains(key))
        {
            isNewTick = true;
            lastTickTimes.Add(key, tickTime);
        }
        else
        {
            DateTime lastTime = (DateTime)lastTickTimes[key];
            if (lastTime == tickTime)
            {
                isNewTick = false;
            }
            else
            {
                isNewTick = true;
                lastTickTimes[key] = tickTime;
            }
        }
        
        if (isNewTick)
        {
            // Rounds up to the next whole minute, so the candle is labelled by its end. For
            // example, 09:15:42 adds 18 seconds to give 09:16:00, and 09:15:00 adds 60 seconds to
            // give 09:16:00 as well. AddSeconds keeps any sub-second part, so two ticks share a
            // candle only when their candleTime values are identical, milliseconds included.
            int secondsToMinute = 60 - tickTime.Second;

            DateTime candleTime = tickTime.AddSeconds(secondsToMinute);
                         
            double close = ltp;
            double open = ltp;
            double high = ltp;
            double low = ltp;
            double volumeDelta = 0;

            // minuteCandles maps each key to a Hashtable from candleTime to Candle.
            if (minuteCandles.Contains(key))
            {
                Hashtable candles = (Hashtable)minuteCandles[key];
                if (candles.Contains(candleTime))
                {
                    // Volume is read but never rewritten, so the delta is measured from the
                    // cumulative volume at the candle's first tick. For example, ticks with vol
                    // 1000, 1250 and 1400 give out volumes 0, 250 and 400.
                    Candle candle = (Candle)candles[candleTime];
                    volumeDelta = vol - candle.Volume;
                    volume = volumeDelta;
                    high = candle.High;
                    if (ltp > candle.High)
                    {
                        high = ltp;
                    }
                    candle.High = high;
                    low = candle.Low;
                    if (ltp < candle.Low)
                    {
                        low = ltp;
                    }
                    candle.Low = low;
                    candle.Close = ltp;
                    // Writing the candle back keeps the High, Low and Close changes whether Candle
                    // is a value type or a reference type.
                    candles[candleTime] = candle;
                    minuteCandles[key] = candles;
                }
                else
                {
                    // A tick in a new minute replaces the key's whole table with a fresh one, so
                    // only the current minute's candle is kept per symbol.
                    Candle newCandle = new Candle { Timestamp = candleTime, High = high, Low = low, Open = open, Close = close, Volume = vol };
                    Hashtable newCandles = new Hashtable();
                    newCandles.Add(candleTime, newCandle);
                    minuteCandles[key] = newCandles;
                }
            }
            else
            {
                Candle firstCandle = new Candle { Timestamp = candleTime, High = high, Low = low, Open = open, Close = close, Volume = vol };
                Hashtable firstCandles = new Hashtable();
                firstCandles.Add(candleTime, firstCandle);
                minuteCandles.Add(key, firstCandles);
            }
            // Restates the out value. It stays 0 for a new candle and is the delta for an existing
            // one.
            volume = volumeDelta;







            // The grid is updated only when rowIndexes knows this key. Ticks for symbols without a
            // row still build candles.
            string rowKey = exchange + "_" + symbol;

            if (rowIndexes.Contains(rowKey))
            {

                int rowIndex = (int)rowIndexes[rowKey];
                double lastPrice = Convert.ToDouble(symbolGrid.Rows[rowIndex].Cells[2].Value);
                if (ltp > lastPrice)
                {
                    // A rise writes the new price and colours the cell light blue. NSECURR prices
                    // show four decimals and all others show two.
                    symbolGrid.Rows[rowIndex].Cells[2].Value = ltp.ToString(exchange == "NSECURR" ? "0.0000" : "0.00");
                    symbolGrid.Rows[rowIndex].Cells[2].Style.BackColor = Color.LightBlue;
                }
                else if (ltp < lastPrice)
                {
                    // A fall writes the price and colours the cell pink. An equal price leaves the
                    // text as it is and resets the colour to white.
                    symbolGrid.Rows[rowIndex].Cells[2].Value = ltp.ToString(exchange == "NSECURR" ? "0.0000" : "0.00");                       
                    symbolGrid.Rows[rowIndex].Cells[2].Style.BackColor = Color.Pink;
                }
                else
                    symbolGrid.Rows[rowIndex].Cells[2].Style.BackColor = Color.White;


                // The last traded quantity follows the same rule in column 3: higher is light
                // blue, lower is pink, equal is white.
                if (ltq > Convert.ToInt32(symbolGrid.Rows[rowIndex].Cells[3].Value))
                {
                    symbolGrid.Rows[rowIndex].Cells[3].Value = ltq;
                    symbolGrid.Rows[rowIndex].Cells[3].Style.BackColor = Color.LightBlue;
                }
                else if (ltq < Convert.ToInt32(symbolGrid.Rows[rowIndex].Cells[3].Value))
                {
                    symbolGrid.Rows[rowIndex].Cells[3].Value = ltq;
                    symbolGrid.Rows[rowIndex].Cells[3].Style.BackColor = Color.Pink;
                }
                else
                    symbolGrid.Rows[rowIndex].Cells[3].Style.BackColor = Color.White;
            }



        }


    }














    #region Helpers





    /// <summary>
    /// Turns the main timer on and sets its Interval to 1000 (milliseconds for the standard .NET
    /// timers).
    /// </summary>
    void StartRefreshTimer()
    {
        mainTimer.Enabled = true;
        mainTimer.Interval = 1000;
    }




    /// <summary>
    /// Returns the sorted symbols from subscriptions[exchange] whose rowFlags entry is 1, each
    /// followed by a comma. For example, the list [B, A] with X_A=1 and X_B=0 gives "A,". An
    /// unknown exchange gives an empty result.
    /// </summary>
    string GetCheckedSymbols(string exchange)
    {
        string result = "";
        ArrayList symbols = new ArrayList();
        if (subscriptions.Contains(exchange))
        {
            symbols = (ArrayList)subscriptions[exchange];
        }
        int symbolCount = symbols.Count;
        if (symbolCount > 0)
        {
            // Sorts the stored list in place. lastCheckedSymbolIndex is set from the list's size,
            // not from the number of symbols that match.
            symbols.Sort();
            lastCheckedSymbolIndex = symbolCount - 1;
            for (int i = 0; i < symbols.Count; i++)
            {
                try
                {
                    string symbol = (string)symbols[i];
                    // Maps the two segment aliases to their canonical names so the rowFlags key
                    // matches the one used for grid rows. Repeating this on later iterations
                    // changes nothing.
                    exchange = exchange == TextValues.SegmentAliasCash ? TextValues.SegmentCash : exchange;
                    exchange = exchange == TextValues.SegmentAliasFno ? TextValues.SegmentFno : exchange;
                    if ((rowFlags.Contains(exchange + "_" + symbol)) && (Convert.ToInt32(rowFlags[exchange + "_" + symbol]) == 1))
                    {
                        result = result + symbol + ",";
                    }
                }
                catch (Exception) { }
            }
        }
        return result;
    }





    #endregion













    /// <summary>
    /// Runs only when the append checkbox is ticked and a connection exists. It blocks the calling
    /// thread for five seconds first.
    /// </summary>
    void RunStartupSequence()
    {
        if (appendCheckBox.Checked && isConnected)
        {
            Thread.Sleep(5000);

            
            // Each of the seven exchange constants is given 5 days. Hashtable.Add throws
            // ArgumentException on a duplicate key, so these TextValues constants must all be
            // distinct.
            Hashtable exchanges = new Hashtable();
            int days = 5;
            exchanges.Add(TextValues.ExchangeCash, days);
            exchanges.Add(TextValues.ExchangeFno, days);
            exchanges.Add(TextValues.ExchangeCurrency, days);
            exchanges.Add(TextValues.ExchangeMcx, days);
            exchanges.Add(TextValues.ExchangeNcdex, days);
            exchanges.Add(TextValues.ExchangeOptions, days);
            exchanges.Add(TextValues.ExchangeSpotIndex, days);

            RefreshSymbols(exchanges, true, true, 1, 1);
            
        }
    }





    /// <summary>
    /// After confirmation, launches the updater next to the running assembly. If that launch
    /// throws, extracts the zip of the same name and starts the extracted updater. Whatever
    /// happens, the finally block disconnects, closes the database connection and exits the
    /// application.
    /// </summary>
    void UpdateApplication(object sender, EventArgs e)
    {


        DialogResult answer = MessageBox.Show(TextValues.UpdateConfirmMessage, TextValues.UpdateConfirmTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
        if (answer == DialogResult.OK)
        {

            // Declared outside the try so the catch can derive the zip and folder paths from it.
            string updaterPath = String.Empty;
            try
            {

                updaterPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + TextValues.UpdaterExePath;

                Process updater = new Process();
                updater.EnableRaisingEvents = false;
                // Path.Combine returns its second argument when that argument is rooted, and this
                // path is absolute because it starts from the assembly directory, so the result is
                // updaterPath itself.
                updater.StartInfo.FileName = Path.Combine(updaterPath, updaterPath);
                updater.Start();

            }
            catch (Exception)
            {
                // Removing the updater file name leaves its folder, which is where the archive is
                // extracted.
                string extractFolder = updaterPath.Replace(TextValues.UpdaterExeName, "");

                // The zip is expected beside the updater, with the same name and the zip
                // extension. If reading or extracting it throws, the exception passes out of this
                // handler after the finally block runs.
                using (ZipFile archive = ZipFile.Read(updaterPath.Replace(TextValues.ExeExtension, TextValues.ZipExtension)))
                {
                    archive.ExtractAll(extractFolder);
                }

                try
                {
                    updaterPath = extractFolder + TextValues.ExtractedUpdaterPath;
                    Process extractedUpdater = new Process();
                    extractedUpdater.EnableRaisingEvents = false;
                    extractedUpdater.StartInfo.FileName = Path.Combine(updaterPath, updaterPath);
                    extractedUpdater.Start();





                }
                catch (Exception ex)
                {
                    // A failure of the second launch is only shown to the user; the finally block
                    // still closes the application.
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {


                // These steps run whenever OK was chosen, even if no updater started, so the
                // application always shuts down in that case.
                Disconnect();


                DataAccess.CloseConnection();



                Application.Exit();
            }


        }

    }




    /// <summary>
    /// Asks for an existing file, resets rowFlags to 0 and hides every grid row except the last,
    /// and then loads the chosen watch list and refreshes the row count.
    /// </summary>
    void ImportWatchList(object sender, EventArgs e)
    {
        OpenFileDialog openDialog = new OpenFileDialog();

        openDialog.CheckFileExists = true;
        openDialog.CheckPathExists = true;
        openDialog.Title = TextValues.ImportDialogTitle;
        openDialog.ValidateNames = true;

        if (openDialog.ShowDialog() == DialogResult.OK)
        {
            string fileName = openDialog.FileName;

            // Stops before the final row. In a grid that lets users add rows, that row is the
            // uncommitted new row, which cannot be made invisible.
            for (int i = 0; i < symbolGrid.Rows.Count - 1; i++)
            {
                int rowIndex = i;
                string exchange = Convert.ToString(symbolGrid.Rows[rowIndex].Cells[TextValues.ExchangeColumn].Value);
                string symbol = Convert.ToString(symbolGrid.Rows[rowIndex].Cells[TextValues.SymbolColumn].Value);
                string key = exchange + "_" + symbol;
                // Only keys already in rowFlags are reset; a row without an entry is just hidden.
                if (rowFlags.Contains(key))
                {
                    rowFlags[key] = 0;
                }
                symbolGrid.Rows[rowIndex].Visible = false;
            }

            LoadWatchList(fileName);
            UpdateRowCount();
        }
    }



    /// <summary>
    /// Opens FilterForm only when no quote fetch is running, the login mode is not 1, and at least
    /// one of the append and save outputs is ticked. Otherwise it shows the matching warning.
    /// </summary>
    void OpenOrderWindow(object sender, EventArgs e)
    {
        if (isExporting)
        {
            MessageBox.Show(TextValues.ExportBusyMessage, TextValues.ExportBusyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        if (loginMode == 1)
        {
            MessageBox.Show(TextValues.ModeRestrictedMessage, TextValues.ModeRestrictedTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        if (appendCheckBox.Checked || saveCheckBox.Checked)
        {
            // Inside this branch the second argument is always true.
            FilterForm filterForm = new FilterForm(this, (appendCheckBox.Checked || saveCheckBox.Checked));
            filterForm.Show();
        }
        else
            MessageBox.Show(TextValues.NoOutputSelectedMessage);
    }








    /// <summary>
    /// Shows a save dialog that starts in the user's Documents folder with the first filter
    /// selected (FilterIndex is 1-based) and writes the watch list to the chosen file.
    /// </summary>
    void ExportWatchList(object sender, EventArgs e)
    {

        SaveFileDialog saveDialog = new SaveFileDialog();
        saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        saveDialog.Filter = TextValues.WatchListFileFilter;
        saveDialog.FilterIndex = 1;


        if (saveDialog.ShowDialog() == DialogResult.OK)
        {
            string fileName = saveDialog.FileName;
            SaveWatchList(fileName);
        }


    }



    /// <summary>
    /// Rebuilds subscriptions from the check state of every list-box item for the tab named by the
    /// first page of hiddenTabControl. A checked item with a known token sets its view flag to 1,
    /// appends the quoted symbol to that tab's list string and subscribes. An unchecked item sets
    /// the flag to 0 and unsubscribes. If the limit was not reached, grid rows are then added or
    /// shown for the checked items and the list strings are trimmed.
    /// </summary>
    void OnSymbolCheckChanged(object sender, EventArgs e)
    {
        // Only the option-chain list is cleared at the start. The other symbol-list strings keep
        // what earlier calls appended.
        if (hiddenTabControl.TabPages[0].Text.ToUpper() == TextValues.TabOptions) optionChainSymbolList = "";
        ArrayList checkedEntries = new ArrayList();
        int selectedCount = 0;
        for (int i = 0; i < symbolListBox.Items.Count; i++)
        {
            bool isChecked = symbolListBox.GetItemChecked(i);
            string symbol = (string)symbolListBox.Items[i];
            string tabName = hiddenTabControl.TabPages[0].Text;
            // The tab alias is mapped first so the comparisons below and the grid entries use the
            // target name.
            tabName = tabName == TextValues.TabAlias ? TextValues.TabAliasTarget : tabName;

            if (tabName.ToUpper() == TextValues.TabCash)
            {
                if (cashViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        cashViewSelections[symbol] = 1;
                        if (cashTokens.Contains(symbol))
                        {
                            // The count rises before the limit test, so the item that reaches
                            // symbolLimit is not subscribed. For example, with a limit of 3 only
                            // the first two checked items are processed before the loop stops.
                            selectedCount = selectedCount + 1;
                            if (selectedCount >= symbolLimit)
                            {
                                break;
                            }
                            int token = (int)cashTokens[symbol];
                            cashSymbolList = cashSymbolList + "'" + symbol + TextValues.QuotedListSuffix;
                            CashEnabled = true;
                            UpdateSubscription(ref cashSubscriptions, token, symbol, 1, TextValues.CashSubscribeTag);
                        }
                    }
                    else
                    {
                        cashViewSelections[symbol] = 0;
                        if (cashTokens.Contains(symbol))
                        {
                            int token = (int)cashTokens[symbol];
                            UpdateSubscription(ref cashSubscriptions, token, symbol, 0, TextValues.CashSubscribeTag);
                        }
                    }
                }
            }
            else if (tabName.ToUpper() == TextValues.TabFno)
            {
                if (futuresViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        futuresViewSelections[symbol] = 1;
                        if (fnoTokens.Contains(symbol))
                        {
                            selectedCount = selectedCount + 1;
                            if (selectedCount >= symbolLimit)
                            {
                                break;
                            }
                            int token = (int)fnoTokens[symbol];
                            fnoSymbolList = fnoSymbolList + "'" + symbol + TextValues.QuotedListSuffix;
                            UpdateSubscription(ref fnoSubscriptions, token, symbol, 1, TextValues.FnoSubscribeTag);
                        }
                    }
                    else
                    {
                        futuresViewSelections[symbol] = 0;
                        if (fnoTokens.Contains(symbol))
                        {
                            int token = (int)fnoTokens[symbol];
                            UpdateSubscription(ref fnoSubscriptions, token, symbol, 0, TextValues.FnoSubscribeTag);
                        }
                    }
                }
            }
            else if (tabName.ToUpper() == TextValues.TabNcdex)
            {
                if (ncdexViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        ncdexViewSelections[symbol] = 1;
                        if (ncdexTokens.Contains(symbol))
                        {
                            selectedCount = selectedCount + 1;
                            if (selectedCount >= symbolLimit)
                            {
                                break;
                            }
                            int token = (int)ncdexTokens[symbol];
                            ncdexSymbolList = ncdexSymbolList + "'" + symbol + TextValues.QuotedListSuffix;
                            NcdexEnabled = true;
                            UpdateSubscription(ref ncdexSubscriptions, token, symbol, 1, TextValues.NcdexSubscribeTag);
                        }
                    }
                    else
                    {
                        ncdexViewSelections[symbol] = 0;
                        if (ncdexTokens.Contains(symbol))
                        {
                            int token = (int)ncdexTokens[symbol];
                            UpdateSubscription(ref ncdexSubscriptions, token, symbol, 0, TextValues.NcdexSubscribeTag);
                        }
                    }
                }
            }
            else if (tabName.ToUpper() == TextValues.TabMcx)
            {
                if (mcxViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        mcxViewSelections[symbol] = 1;
                        if (mcxTokens.Contains(symbol))
                        {
                            selectedCount = selectedCount + 1;
                            if (selectedCount >= symbolLimit)
                            {
                                break;
                            }
                            mcxSymbolList = mcxSymbolList + "'" + symbol.ToString() + TextValues.QuotedListSuffix;
                            McxEnabled = true;
                            // MCX subscriptions are sent with token 0. mcxTokens is used only to
                            // test membership.
                            UpdateSubscription(ref mcxSubscriptions, 0, symbol, 1, TextValues.McxSubscribeTag);
                        }
                    }
                    else
                    {
                        mcxViewSelections[symbol] = 0;
                        if (mcxTokens.Contains(symbol))
                        {
                            UpdateSubscription(ref mcxSubscriptions, 0, symbol, 0, TextValues.McxSubscribeTag);
                        }
                    }
                }
            }
            else if (tabName.ToUpper() == TextValues.TabOptions)
            {
                if (optionsViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        optionsViewSelections[symbol] = 1;
                        if (optionTokens.Contains(symbol))
                        {
                            selectedCount = selectedCount + 1;
                            if (selectedCount >= symbolLimit)
                            {
                                break;
                            }

                            int token = (int)optionTokens[symbol];
                            OptionsEnabled = true;
                            // Symbols containing the call or put marker go into the separate
                            // option-chain list, which is joined with QuotedListSeparator. Other
                            // option symbols are added to optionSymbolList.
                            if ((symbol.IndexOf(TextValues.OptionMarkerCall) > -1) || (symbol.IndexOf(TextValues.OptionMarkerPut) > -1))
                            {
                                if (optionChainSymbolList.Length > 0)
                                {
                                    optionChainSymbolList = optionChainSymbolList + TextValues.QuotedListSeparator + symbol + "'";
                                }
                                else
                                {
                                    optionChainSymbolList = "'" + symbol + "'";
                                }
                            }
                            else
                            {
                                optionSymbolList = optionSymbolList + "'" + symbol + TextValues.QuotedListSuffix;
                            }
                            UpdateSubscription(ref optionSubscriptions, token, symbol, 1, TextValues.OptionsSubscribeTag);
                        }
                    }
                    else
                    {
                        optionsViewSelections[symbol] = 0;
                        if (optionTokens.Contains(symbol))
                        {
                            int token = (int)optionTokens[symbol];
                            UpdateSubscription(ref optionSubscriptions, token, symbol, 0, TextValues.OptionsSubscribeTag);
                        }
                    }
                }
            }
            else if (tabName.ToUpper() == TextValues.TabCurrency)
            {
                if (currencyViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        // The currency tab does not increase selectedCount, so symbolLimit never
                        // stops currency selections.
                        currencyViewSelections[symbol] = 1;
                        if (currencyTokens.Contains(symbol))
                        {
                            int token = (int)currencyTokens[symbol];
                            currencySymbolList = currencySymbolList + "'" + symbol + TextValues.QuotedListSuffix;
                            CurrencyEnabled = true;
                            UpdateSubscription(ref currencySubscriptions, token, symbol, 1, TextValues.CurrencySubscribeTag);
                        }
                    }
                    else
                    {
                        currencyViewSelections[symbol] = 0;
                        if (currencyTokens.Contains(symbol))
                        {
                            int token = (int)currencyTokens[symbol];
                            UpdateSubscription(ref currencySubscriptions, token, symbol, 0, TextValues.CurrencySubscribeTag);
                        }
                    }
                }
            }
            else if (tabName.ToUpper() == TextValues.TabSpotIndex)
            {
                if (spotIndexViewSelections.Contains(symbol))
                {
                    if (isChecked)
                    {
                        // For spot indexes the count rises before the token check, so a checked
                        // symbol without a token still uses up part of the limit.
                        selectedCount = selectedCount + 1;
                        if (selectedCount >= symbolLimit)
                        {
                            break;
                        }
                        spotIndexViewSelections[symbol] = 1;
                        if (spotIndexTokens.Contains(symbol))
                        {
                            SpotIndexEnabled = true;
                            spotIndexSymbolList = spotIndexSymbolList + "'" + symbol + TextValues.QuotedListSuffix;
                            UpdateSubscription(ref currencySubscriptions, 0, symbol, 1, TextValues.SpotIndexSubscribeTag);
                        }
                    }
                    else
                    {
                        spotIndexViewSelections[symbol] = 0;
                        if (spotIndexTokens.Contains(symbol))
                        {
                            UpdateSubscription(ref currencySubscriptions, 0, symbol, 0, TextValues.SpotIndexSubscribeTag);
                        }
                    }
                }
            }
            // Collects each distinct "tab;symbol" pair of a checked item. The pairs are applied to
            // the grid only if the limit check below passes.
            if (isChecked)
            {
                string entry = tabName + ";" + symbol;
                if (!checkedEntries.Contains(entry))
                {
                    checkedEntries.Add(entry);
                }
            }
        }
        // Outside login mode 1 a break always leaves selectedCount equal to symbolLimit, so this
        // warning appears and no grid rows are added. In mode 1 the warning depends on more than
        // 50 selections.
        if ((selectedCount >= symbolLimit && loginMode != 1) || (selectedCount > 50 && loginMode == 1))
        {
            if (loginMode == 1)
            {
                MessageBox.Show(TextValues.ModeLimitMessage, TextValues.ModeLimitTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show(TextValues.SymbolLimitMessage, TextValues.SymbolLimitTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }



        }
        else
        {
            for (int j = 0; j < checkedEntries.Count; j++)
            {
                string entry = (string)checkedEntries[j];
                string[] parts = entry.Split(new char[] { ';' });
                // The entry is split on ';' into the tab name and the symbol, which are passed to
                // AddOrShowGridRow.
                AddOrShowGridRow(parts[0], parts[1]);
            }

            // Trim strips the leading and trailing commas left by the per-symbol appends; commas
            // inside each list stay.
            cashSymbolList = cashSymbolList.Trim(new char[] { ',' });
            ncdexSymbolList = ncdexSymbolList.Trim(new char[] { ',' });
            optionSymbolList = optionSymbolList.Trim(new char[] { ',' });
            mcxSymbolList = mcxSymbolList.Trim(new char[] { ',' });
            currencySymbolList = currencySymbolList.Trim(new char[] { ',' });
            spotIndexSymbolList = spotIndexSymbolList.Trim(new char[] { ',' });
            ncdexSymbolList = ncdexSymbolList.Trim(new char[] { ',' });
            fnoSymbolList = fnoSymbolList.Trim(new char[] { ',' });
        }

        // Runs on both paths, so the row count is refreshed even when the limit warning was shown.
        UpdateRowCount();
    }





    /// <summary>
    /// Passes the help URL to Process.Start, which opens it with the shell's default handler when
    /// shell execution is used.
    /// </summary>
    void OpenExternalLink(object sender, EventArgs e)
    {
        Process.Start(TextValues.HelpUrl);
    }





    /// <summary>
    /// Opens a non-modal BackfillForm when there is more than one visible grid row and no update is
    /// running. The day count comes from the feed combo box's selected text. Convert.ToInt32 throws
    /// if that text is not an integer, and a missing selection fails on the ToString call.
    /// </summary>
    void OpenDetailsWindow(object sender, EventArgs e)
    {
        // Subtracting one leaves the final row out, so at least two visible rows are needed.
        if (symbolGrid.Rows.GetRowCount(DataGridViewElementStates.Visible) - 1 > 0)
        {
            if (isUpdating == false)
            {
                int days = Convert.ToInt32(feedComboBox.SelectedItem.ToString());
                BackfillForm backfillForm = new BackfillForm(this, clientCode, days, 1, loginMode, feedComboBox, (extendedHistory == true) ? 365 : 365);

                backfillForm.Show();
            }
            else
            {
                MessageBox.Show(TextValues.UpdateInProgressMessage);
            }


        }
        else
        {
            MessageBox.Show(TextValues.NoSymbolsMessage);
        }
    }




    /// <summary>
    /// Opens the secondary URL the same way as OpenExternalLink.
    /// </summary>
    void OpenSecondaryLink(object sender, EventArgs e)
    {
        Process.Start(TextValues.SecondaryUrl);
    }



    /// <summary>
    /// Unchecks every item one at a time. Each call raises the list box's ItemCheck event for that
    /// item.
    /// </summary>
    private void UncheckAllItems(object sender, EventArgs e)
    {
        for (int i = 0; i < symbolListBox.Items.Count; i++)
        {
            symbolListBox.SetItemCheckState(i, CheckState.Unchecked);
        }
    }



    /// <summary>
    /// Disconnects when both outputs are unticked. Otherwise it opens an HTTP session if none is
    /// connected. Finally it sets the append box to the opposite of the save box. For example, with
    /// both unticked it disconnects and then ticks append, and with save ticked it clears append.
    /// </summary>
    private void ToggleMonitoring(object sender, EventArgs e)
    {
        if (!appendCheckBox.Checked && !saveCheckBox.Checked)
        {
            Disconnect();
        }
        else if (!isConnected)
        {
            getHttpSession(null);
        }
        appendCheckBox.Checked = !saveCheckBox.Checked;
    }

}
