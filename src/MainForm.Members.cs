/*
 * Holds the main window's account state, its start-up and shutdown, and its watch-list handling.
 * The constructor turns account data into the market permissions, trial or licensed mode and the
 * expiry line. MainFormLoad then enables only the permitted views, creates the terminal and broker
 * object, restores the save/append boxes, opens a feed session when either box is checked, and
 * starts the background threads. The session token and isConnected gate DispatchPendingActivity,
 * which runs once a second until MainFormClosing sets isClosing. Downloaded symbol masters fill
 * per-exchange token maps and symbol lists, and imported watch lists feed the grid, the
 * subscriptions and the quoted real-time lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

public partial class MainForm : Form
{
    public FeedConfig Config;
    private SplashForm2 splashForm;
    private string machineCode;
    /// <summary>
    /// Upper-cased account detail. MainFormLoad searches it with IndexOf for each permission, so a
    /// permission matches anywhere in the text. For example, "NSECASH,MCX" enables the cash and MCX
    /// views.
    /// </summary>
    string activeMarkets = "";
    string clientCode = "";
    /// <summary>
    /// The value 1 means trial mode (symbolLimit 51 and the trial label). Any other value,
    /// including the default 2, is treated as licensed.
    /// </summary>
    int loginMode = 2;
    int symbolLimit = 500;
    bool extendedHistory;
    /// <summary>
    /// Comes from the expired flag. It disables the append box and stops MainFormClosing from
    /// saving the check-box settings.
    /// </summary>
    bool settingsLocked;
    bool settingsChanged;
    bool isConnected;
    bool isUpdating;
    bool isExporting;
    bool isClosing;
    bool statusWatchActive = true;
    /// <summary>
    /// Holds the session text that getHttpSession downloads. Disconnect empties it.
    /// </summary>
    string requestToken = "";
    string selectedSymbol = "";
    string statusTable = TextValues.StatusTableName;
    Process terminalProcess;
    dynamic broker;
    string eodFormatFile = TextValues.EodFormatFile;
    string intradayFormatFile = TextValues.IntradayFormatFile;

    bool McxEnabled;
    bool CashEnabled;
    bool OptionsEnabled;
    bool CurrencyEnabled;
    bool NcdexEnabled;
    bool SpotIndexEnabled;

    Hashtable rowFlags = new Hashtable();
    Hashtable rowIndexes = new Hashtable();
    Hashtable subscriptions = new Hashtable();
    Hashtable latestPrices = new Hashtable();
    Hashtable overrideRates = new Hashtable();
    Hashtable lastTickTimes = new Hashtable();
    Hashtable minuteCandles = new Hashtable();
    /// <summary>
    /// Keyed by master name, except that the FUTURE master is stored under the FNO alias (see
    /// LoadSymbolMaster).
    /// </summary>
    Hashtable watchListSymbols = new Hashtable();
    Hashtable symbolsByView = new Hashtable();

    // Subscription tables handed to UpdateSubscription, which keeps every subscription in `subscriptions`
    Hashtable cashSubscriptions = new Hashtable();
    Hashtable fnoSubscriptions = new Hashtable();
    Hashtable ncdexSubscriptions = new Hashtable();
    Hashtable mcxSubscriptions = new Hashtable();
    Hashtable optionSubscriptions = new Hashtable();
    Hashtable currencySubscriptions = new Hashtable();

    // The quoted symbol lists that the Add button builds and the real-time feed asks for
    string cashSymbolList = "";
    string fnoSymbolList = "";
    string ncdexSymbolList = "";
    string mcxSymbolList = "";
    string optionSymbolList = "";
    string currencySymbolList = "";
    string spotIndexSymbolList = "";
    string optionChainSymbolList = "";
    int lastCheckedSymbolIndex;

    // Check states of the seven views
    Hashtable cashViewSelections = new Hashtable();
    Hashtable futuresViewSelections = new Hashtable();
    Hashtable optionsViewSelections = new Hashtable();
    Hashtable currencyViewSelections = new Hashtable();
    Hashtable mcxViewSelections = new Hashtable();
    Hashtable ncdexViewSelections = new Hashtable();
    Hashtable spotIndexViewSelections = new Hashtable();

    // Symbol masters: token by symbol, the symbols in order, symbol by token
    Hashtable mcxTokens = new Hashtable();
    Hashtable cashTokens = new Hashtable();
    Hashtable fnoTokens = new Hashtable();
    Hashtable optionTokens = new Hashtable();
    Hashtable currencyTokens = new Hashtable();
    Hashtable ncdexTokens = new Hashtable();
    Hashtable spotIndexTokens = new Hashtable();
    ArrayList mcxMasterSymbols = new ArrayList();
    ArrayList cashMasterSymbols = new ArrayList();
    ArrayList fnoMasterSymbols = new ArrayList();
    ArrayList optionMasterSymbols = new ArrayList();
    ArrayList currencyMasterSymbols = new ArrayList();
    ArrayList ncdexMasterSymbols = new ArrayList();
    ArrayList spotIndexMasterSymbols = new ArrayList();
    Hashtable mcxSymbolsByToken = new Hashtable();
    Hashtable cashSymbolsByToken = new Hashtable();
    Hashtable fnoSymbolsByToken = new Hashtable();
    Hashtable optionSymbolsByToken = new Hashtable();
    Hashtable currencySymbolsByToken = new Hashtable();
    Hashtable ncdexSymbolsByToken = new Hashtable();
    Hashtable spotIndexSymbolsByToken = new Hashtable();

    /// <summary>
    /// The native function maps a COM ProgID to its CLSID and returns an HRESULT, where 0 means
    /// success.
    /// </summary>
    [DllImport("ole32.dll")]
    static extern int CLSIDFromProgID([MarshalAs(UnmanagedType.LPWStr)] string progId, out Guid clsid);

    /// <summary>
    /// accountDetail is used twice: upper-cased for the permission checks and lower-cased as
    /// clientCode. measurementCount becomes loginMode.
    /// </summary>
    public MainForm(FeedConfig config, DateTime expiryDate, string accountDetail, string accountNote, int remainingDays,
        string machineCode, int measurementCount, bool expired, SplashForm2 splash, bool image, bool label)
    {
        InitializeComponent();
        Config = config;
        this.machineCode = machineCode;
        splashForm = splash;
        activeMarkets = accountDetail.ToUpper();
        clientCode = accountDetail.ToLower();
        loginMode = measurementCount;
        if (loginMode == 1)
        {
            symbolLimit = 51;
        }
        settingsLocked = expired;
        homePageButton.Visible = image;
        supportLabel.Visible = label;
        // For example, loginMode 1 with an accountNote of " (demo)" gives "Trial (demo)". An empty
        // note leaves just the mode word.
        modeLabel.Text = ((loginMode == 1) ? TextValues.TrialModeText : TextValues.LicensedModeText) + accountNote;
        // remainingDays fills the bracket. For example, 2 gives "... (2 days)" after the date,
        // which is formatted as dd-MMM-yyyy.
        statusValueLabel.Text = string.Format(TextValues.ExpiryText, expiryDate, remainingDays);
        mainTimer.Tick += new EventHandler(OnMainTimerTick);
    }

    void MainFormLoad(object sender, EventArgs e)
    {
        cashViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.CashMarketPermission) > -1;
        futuresViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.FuturesMarketPermission) > -1;
        optionsViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.OptionsMarketPermission) > -1;
        // Currency is the only view with two accepted permissions. Either CURRENCY or NSECURR in
        // the account text enables it.
        currencyViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.CurrencyMarketPermission) > -1 || activeMarkets.IndexOf(TextValues.CurrencyMarketAliasPermission) > -1;
        mcxViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.McxMarketPermission) > -1;
        ncdexViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.NcdexMarketPermission) > -1;
        spotIndexViewRadioButton.Enabled = activeMarkets.IndexOf(TextValues.SpotIndexMarketPermission) > -1;
        appendCheckBox.Enabled = !settingsLocked;
        updateButton.Enabled = true;
        // OnSymbolGridCellClick later converts this box's selected item to a day count with
        // Convert.ToInt32, so its items must be numeric.
        feedComboBox.SelectedIndex = 0;

        try
        {
            // A terminal that fails to start is only logged, and the load carries on without it.
            StartTerminal();
        }
        catch (Exception ex)
        {
            Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
        }
        try
        {
            // If BrokerType is empty, the COM ProgID is looked up; otherwise the type is found by
            // name. If either lookup returns null, Activator.CreateInstance throws. The catch
            // below logs it, and broker stays null.
            Type brokerType = string.IsNullOrEmpty(Config.BrokerType) ? Type.GetTypeFromProgID(TextValues.TerminalProgId) : Type.GetType(Config.BrokerType);
            broker = Activator.CreateInstance(brokerType);
        }
        catch (Exception ex)
        {
            Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
        }

        // The saved box states must be loaded before the session check below, because that check
        // reads the boxes.
        LoadCheckboxSettings();
        if (!isConnected && (appendCheckBox.Checked || saveCheckBox.Checked))
        {
            getHttpSession(null);
        }
        InitializeCachesAndStartWorker();
        // The lambda reads the machineCode field when the thread runs.
        StartBackground(delegate { WatchStatusForMessage(machineCode); });
        StartBackground(RefreshRateCacheLoop);
        StartBackground(PollPricesLoop);
        StartBackground(PostDataRequest);
        StartBackground(RunStartupSequence);
        // The splash closes only after every background thread has started, so it stays up during
        // the whole load.
        if (splashForm != null)
        {
            splashForm.Close();
        }
    }

    void StartBackground(ThreadStart work)
    {
        Thread thread = new Thread(work);
        // Background threads do not keep the process alive. They are stopped once the last
        // foreground thread ends.
        thread.IsBackground = true;
        thread.Start();
    }

    void OnMainTimerTick(object sender, EventArgs e)
    {
        timeTextBox.Text = DateTime.Now.ToString(TextValues.ClockFormat);
    }

    void MainFormClosing(object sender, FormClosingEventArgs e)
    {
        // Set first so that the worker loop ends at its next check. That can take up to one more
        // pass plus its one-second sleep.
        isClosing = true;
        mainTimer.Enabled = false;
        // An expired account keeps its stored box states unchanged.
        if (!settingsLocked)
        {
            SaveCheckboxSettings();
        }
        SaveDatabaseIfEnabled();
        Disconnect();
    }

    void OnAppendCheckChanged(object sender, EventArgs e)
    {
        // Either box being checked is enough to open a session. Clearing both boxes drops the
        // token. The new state is saved in both cases.
        if (appendCheckBox.Checked || saveCheckBox.Checked)
        {
            getHttpSession(null);
        }
        else
        {
            Disconnect();
        }
        SaveCheckboxSettings();
    }

    /// <summary>
    /// The response from the session URL, trimmed, becomes the token. On any exception, isConnected
    /// becomes false and the error is logged. requestToken then keeps its previous value, because
    /// the assignment never runs. The segments argument is not read.
    /// </summary>
    void getHttpSession(Hashtable segments)
    {
        try
        {
            using (WebClient client = new WebClient())
            {
                requestToken = client.DownloadString(string.Format(TextValues.SessionUrlFormat, Config.ServerAddress)).Trim();
            }
            isConnected = true;
        }
        catch (Exception ex)
        {
            isConnected = false;
            Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
        }
    }

    void Disconnect()
    {
        // Only the local state is reset; nothing is sent to the server.
        isConnected = false;
        requestToken = "";
    }

    // The worker: polls the feed for the watch list while monitoring is on
    void DispatchPendingActivity()
    {
        // The same eight-market list is passed on every pass of the loop.
        ArrayList markets = new ArrayList(new string[] { TextValues.CashMarket, TextValues.McxMarket, TextValues.ChainMarket, TextValues.FuturesMarket,
            TextValues.OptionsMarket, TextValues.CurrencyMarket, TextValues.NcdexMarket, TextValues.SpotIndexMarket });
        while (!isClosing)
        {
            if (isConnected && (appendCheckBox.Checked || saveCheckBox.Checked))
            {
                try
                {
                    // A failing pass is logged and the loop continues, so one bad response does
                    // not stop polling.
                    LoadAndExportRecords(markets);
                }
                catch (Exception ex)
                {
                    Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
                }
            }
            Thread.Sleep(1000);
        }
    }

    /// <summary>
    /// Percent-encodes the whole list for use in a request. For example, "M&amp;M,TCS" becomes
    /// "M%26M%2CTCS".
    /// </summary>
    string EncodeSymbolList(string symbols)
    {
        return Uri.EscapeDataString(symbols);
    }

    /// <summary>
    /// Each JSON row adds three entries: symbol to token in symbolMap, the symbol to symbolList if
    /// it is new, and token to symbol in the returned table. If a symbol repeats, its last token
    /// wins, but it stays listed once. If a bad row or a failed download throws, the rows read so
    /// far remain, and the lists are not registered under the view.
    /// </summary>
    Hashtable LoadSymbolMaster(string name, ref Hashtable symbolMap, ref ArrayList symbolList)
    {
        Hashtable master = new Hashtable();
        try
        {
            string text;
            using (WebClient client = new WebClient())
            {
                text = client.DownloadString(string.Format(TextValues.MasterUrlFormat, Config.ServerAddress, name));
            }
            DataTable table = JsonConvert.DeserializeObject<DataTable>(text);
            foreach (DataRow row in table.Rows)
            {
                string symbol = row[TextValues.MasterSymbolColumn].ToString();
                int token = Convert.ToInt32(row[TextValues.MasterTokenColumn]);
                symbolMap[symbol] = token;
                if (!symbolList.Contains(symbol))
                {
                    symbolList.Add(symbol);
                }
                master[token] = symbol;
            }
            symbolsByView[name] = symbolList;
            // The FUTURE master is stored under FNO here, while symbolsByView keeps it under
            // FUTURE.
            watchListSymbols[(name == TextValues.SegmentFno) ? TextValues.SegmentAliasFno : name] = symbolList;
        }
        catch (Exception ex)
        {
            Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
        }
        return master;
    }

    void OnSymbolGridCellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Header clicks (row -1) and the grid's last row are ignored. SaveWatchList excludes that
        // last row in the same way.
        if (e.RowIndex < 0 || e.RowIndex >= symbolGrid.Rows.Count - 1)
        {
            return;
        }
        // Column 0 holds the exchange and column 1 the symbol, as in the watch-list file.
        selectedSymbol = Convert.ToString(symbolGrid.Rows[e.RowIndex].Cells[1].Value);
        if (e.ColumnIndex == actionColumn.Index)
        {
            // The values are copied before the thread starts, so BackfillRow never reads the grid.
            // The thread is a foreground one, so it keeps the process alive until the backfill
            // returns.
            string symbol = selectedSymbol;
            string exchange = Convert.ToString(symbolGrid.Rows[e.RowIndex].Cells[0].Value);
            int days = Convert.ToInt32(feedComboBox.SelectedItem);
            new Thread(delegate () { BackfillRow(symbol, exchange, days); }).Start();
        }
    }

    void OnSymbolGridKeyUp(object sender, KeyEventArgs e)
    {
        if (symbolGrid.CurrentRow != null)
        {
            // Keeps selectedSymbol in step when the user moves through the rows with the keyboard
            // instead of clicking.
            selectedSymbol = Convert.ToString(symbolGrid.CurrentRow.Cells[1].Value);
        }
    }

    // Watch list file: one row a line, "EXCHANGE,SYMBOL"
    void SaveWatchList(string fileName)
    {
        using (StreamWriter writer = new StreamWriter(fileName))
        {
            for (int i = 0; i < symbolGrid.Rows.Count - 1; i++)
            {
                // Hidden rows are left out, so the file holds only the visible watch list. An
                // example line is "MCX,GOLD".
                if (symbolGrid.Rows[i].Visible)
                {
                    writer.WriteLine(symbolGrid.Rows[i].Cells[0].Value + "," + symbolGrid.Rows[i].Cells[1].Value);
                }
            }
        }
    }

    void LoadWatchList(string fileName)
    {
        foreach (string line in File.ReadAllLines(fileName))
        {
            string[] parts = line.Split(',');
            // Only lines that split into exactly two parts are used. A line with no comma or with
            // an extra comma is skipped, and no whitespace is trimmed.
            if (parts.Length == 2)
            {
                AddOrShowGridRow(parts[0], parts[1]);
                // Every imported row is passed through cashSubscriptions, whatever its exchange,
                // with the exchange given as the last argument.
                UpdateSubscription(ref cashSubscriptions, 0, parts[1], 1, parts[0]);
                AddToRealtimeList(parts[0], parts[1]);
            }
        }
    }

    // An imported row joins its exchange's real-time list as the Add button puts it there
    void AddToRealtimeList(string exchange, string symbol)
    {
        switch (exchange)
        {
            case TextValues.TabCash:
                // For example, an empty list plus TCS gives "'TCS',", and the trim leaves "'TCS'".
                cashSymbolList = (cashSymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                CashEnabled = true;
                break;
            case TextValues.TabFno:
                fnoSymbolList = (fnoSymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                break;
            case TextValues.TabNcdex:
                ncdexSymbolList = (ncdexSymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                NcdexEnabled = true;
                break;
            case TextValues.TabMcx:
                mcxSymbolList = (mcxSymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                McxEnabled = true;
                break;
            case TextValues.TabOptions:
                OptionsEnabled = true;
                // A symbol goes to the chain list if CE or PE appears anywhere in it, since this
                // is a substring test. The chain list is joined with ",'", so adding A and then B
                // gives "'A','B'".
                if ((symbol.IndexOf(TextValues.OptionMarkerCall) > -1) || (symbol.IndexOf(TextValues.OptionMarkerPut) > -1))
                {
                    optionChainSymbolList = (optionChainSymbolList.Length > 0) ? optionChainSymbolList + TextValues.QuotedListSeparator + symbol + "'" : "'" + symbol + "'";
                }
                else
                {
                    optionSymbolList = (optionSymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                }
                break;
            case TextValues.TabCurrency:
                currencySymbolList = (currencySymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                CurrencyEnabled = true;
                break;
            case TextValues.TabSpotIndex:
                spotIndexSymbolList = (spotIndexSymbolList + "'" + symbol + TextValues.QuotedListSuffix).Trim(',');
                SpotIndexEnabled = true;
                break;
        }
    }

    void AppendActivity(string line)
    {
        ActivityListBox.Items.Add(line);
        // Scrolls the list so that the newest line stays in view.
        ActivityListBox.TopIndex = ActivityListBox.Items.Count - 1;
    }

    void AppendEodWatchListStarted() { AppendActivity(TextValues.EodWatchListStarted); }
    void AppendEodDefaultStarted() { AppendActivity(TextValues.EodDefaultStarted); }
    void AppendEodFinished() { AppendActivity(TextValues.EodFinished); }
    void AppendQuotesWatchListStarted() { AppendActivity(TextValues.QuotesWatchListStarted); }
    void AppendQuotesDefaultStarted() { AppendActivity(TextValues.QuotesDefaultStarted); }
    void AppendQuotesAllStarted() { AppendActivity(TextValues.QuotesAllStarted); }
    void AppendQuotesFinished() { AppendActivity(TextValues.QuotesFinished); }
    void AppendBackfillStarted() { AppendActivity(TextValues.BackfillStarted); }
    void AppendBackfillFinished() { AppendActivity(TextValues.BackfillFinished); }

    void AppendStatusLine(string symbol, int count)
    {
        // For example, ("GOLD", 120) gives "GOLD: 120 records".
        AppendActivity(string.Format(TextValues.SymbolCountLine, symbol, count));
    }

    // The activity lines of the background jobs, each handed to the window through Invoke
    class StartedCompletedHelper
    {
        public MainForm Owner;
        public string ProfileName;
        public int Count;
        /// <summary>
        /// Formats SymbolStarted with the profile name, for example "Backfill started: NIFTY".
        /// </summary>
        public void AppendStartedLine() { Owner.AppendActivity(string.Format(TextValues.SymbolStarted, ProfileName)); }
        public void AppendCompletedRange() { Owner.AppendStatusLine(ProfileName, Count); }
    }

    class ConditionalCompletedHelper
    {
        public MainForm Owner;
        public IndexHolder Index;
        public SymbolEntry Values;
        public int Count;
        /// <summary>
        /// The name is read from the shared holders when the method runs, not when the helper is
        /// built. It therefore shows whichever index the holder has at that time.
        /// </summary>
        public void AppendConditionalCompleted() { Owner.AppendStatusLine(Values.Values[Index.Index], Count); }
    }

    class ProfileNameHolder
    {
        public string ProfileName;
    }

    class BackfillSummaryHelper
    {
        public MainForm Owner;
        /// <summary>
        /// Holding the name by reference means that a later change to ProfileName shows in the
        /// line.
        /// </summary>
        public ProfileNameHolder Profile;
        public DataTable Table;
        /// <summary>
        /// Rows.Count is read at call time, so rows added after the helper was built are included.
        /// </summary>
        public void AppendBackfillSummary() { Owner.AppendStatusLine(Profile.ProfileName, Table.Rows.Count); }
    }

    class EodSummaryHelper
    {
        public MainForm Owner;
        public string ProfileName;
        public DataTable Table;
        public void AppendEodSummary() { Owner.AppendStatusLine(ProfileName, Table.Rows.Count); }
    }

    class DictionaryJob
    {
        public MainForm Owner;
        public string Symbol;
        public void AppendSegmentStarted() { Owner.AppendActivity(string.Format(TextValues.SegmentStarted, Symbol)); }
    }

    class CompletedHelper
    {
        public DictionaryJob Started;
        public string ProfileName;
        public DataTable Table;
        /// <summary>
        /// Reaches the window through the DictionaryJob that wrote the matching started line.
        /// </summary>
        public void AppendEodCompleted() { Started.Owner.AppendStatusLine(ProfileName, Table.Rows.Count); }
    }
}
