public partial class TextValues
{
	// Real-time feed: the eight market lists of LoadAndExportRecords and their request parameters
	public const string CashMarket = "CASH";
	/// <summary>
	/// Each permission is matched with IndexOf against the upper-cased account detail. Market keys
	/// and permissions can differ: cash uses CASH as its key and NSECASH as its permission, and
	/// futures uses FUTURE and NSEFUTURE.
	/// </summary>
	public const string CashMarketPermission = "NSECASH";
	/// <summary>
	/// Every market parameter starts with "&amp;", so it can only follow an earlier query part.
	/// </summary>
	public const string CashMarketParameter = "&cash=";
	public const string McxMarket = "MCX";
	public const string McxMarketPermission = "MCX";
	public const string McxMarketParameter = "&mcx=";
	public const string ChainMarket = "CHAIN";
	/// <summary>
	/// The chain market and the options market share the OPTIONS permission, so one account entry
	/// enables both.
	/// </summary>
	public const string ChainMarketPermission = "OPTIONS";
	public const string ChainMarketParameter = "&chain=";
	public const string FuturesMarket = "FUTURE";
	public const string FuturesMarketPermission = "NSEFUTURE";
	public const string FuturesMarketParameter = "&fut=";
	public const string OptionsMarket = "OPTIONS";
	public const string OptionsMarketPermission = "OPTIONS";
	public const string OptionsMarketParameter = "&opt=";
	/// <summary>
	/// For currency, the market key NSECURR is the alias permission, and the alias CURRENCY is the
	/// main permission. MainFormLoad accepts either one.
	/// </summary>
	public const string CurrencyMarket = "NSECURR";
	public const string CurrencyMarketAlias = "CURRENCY";
	public const string CurrencyMarketPermission = "CURRENCY";
	public const string CurrencyMarketAliasPermission = "NSECURR";
	public const string CurrencyMarketParameter = "&curr=";
	public const string NcdexMarket = "NCDEX";
	public const string NcdexMarketPermission = "NCDEX";
	public const string NcdexMarketParameter = "&ncdex=";
	public const string SpotIndexMarket = "SPOTINDEX";
	public const string SpotIndexMarketPermission = "SPOTINDEX";
	public const string SpotIndexMarketParameter = "&spot=";
	/// <summary>
	/// Carries requestToken, the trimmed text that getHttpSession downloads.
	/// </summary>
	public const string RequestTokenParameter = "&token=";
	public const string PostMethod = "POST";
	public const string FormContentType = "application/x-www-form-urlencoded";
	public const string ResponseDataKey = "data";
	/// <summary>
	/// {0} is Config.ServerAddress. The whole response body, trimmed, is the session token.
	/// </summary>
	public const string SessionUrlFormat = "http://{0}/feed/session";
	/// <summary>
	/// {0} is the server and {1} the master name. The response must be a JSON table with the two
	/// columns below, and its token values must convert to int.
	/// </summary>
	public const string MasterUrlFormat = "http://{0}/feed/master/{1}";
	public const string MasterSymbolColumn = "symbol";
	public const string MasterTokenColumn = "token";

	// Columns of the feed's records
	public const string TimestampColumn = "time";
	public const string OverrideRateKeyColumn = "symbol";
	public const string LatestPriceKeyColumn = "token";
	public const string SegmentColumn = "segment";
	/// <summary>
	/// A segment value of NSECURR is the same text as the currency market key.
	/// </summary>
	public const string PreciseSegment = "NSECURR";
	/// <summary>
	/// The Precise and Standard sets hold identical values, so editing one changes only the code
	/// that reads that set.
	/// </summary>
	public const string PreciseTokenColumn = "token";
	public const string PreciseSymbolColumn = "symbol";
	public const string PreciseExchangeColumn = "exchange";
	public const string PreciseSeriesColumn = "series";
	public const string PrecisePriceColumn = "ltp";
	public const string PreciseQuantityColumn = "volume";
	public const string PreciseInterestColumn = "ltq";
	public const string PreciseExportSymbolColumn = "symbol";
	/// <summary>
	/// yyyyMMdd gives eight digits with no separators. HH:mm:ss uses the 24-hour clock.
	/// </summary>
	public const string PreciseDateFormat = "yyyyMMdd";
	public const string PreciseTimeFormat = "HH:mm:ss";
	public const string PreciseOpenColumn = "open";
	public const string PreciseHighColumn = "high";
	public const string PreciseLowColumn = "low";
	public const string PreciseCloseColumn = "close";
	public const string PreciseVolumeColumn = "volume";
	/// <summary>
	/// Lines end with a bare line feed and no carriage return.
	/// </summary>
	public const string PreciseLineEnd = "\n";
	public const string StandardTokenColumn = "token";
	public const string StandardSymbolColumn = "symbol";
	public const string StandardExchangeColumn = "exchange";
	public const string StandardSeriesColumn = "series";
	public const string StandardPriceColumn = "ltp";
	public const string StandardQuantityColumn = "volume";
	public const string StandardInterestColumn = "ltq";
	public const string StandardExportSymbolColumn = "symbol";
	public const string StandardDateFormat = "yyyyMMdd";
	public const string StandardTimeFormat = "HH:mm:ss";
	public const string StandardOpenColumn = "open";
	public const string StandardHighColumn = "high";
	public const string StandardLowColumn = "low";
	public const string StandardCloseColumn = "close";
	public const string StandardVolumeColumn = "volume";
	public const string StandardLineEnd = "\n";
	public const string ExportFileName = "RealtimeData.txt";
	public const string InitialRowStatus = "Backfill";

	// Monitoring check boxes: save and append, one digit each
	public const string CheckboxSettingsFileName = "Settings.txt";
	/// <summary>
	/// The default equals CheckboxSettingsAppendOnly, so a missing setting starts with only Append
	/// checked.
	/// </summary>
	public const string DefaultCheckboxSettings = "01";
	public const string CheckboxSettingsNone = "00";
	public const string CheckboxSettingsAppendOnly = "01";
	public const string CheckboxSettingsSaveOnly = "10";
	public const string CheckboxSettingsBoth = "11";

	// The seven exchange views and the symbol masters behind them
	public const string CashViewTitle = "NSE Cash";
	public const string CashViewTabTitle = "CASH";
	public const string CashViewKey = "CASH";
	public const string FuturesViewTitle = "NSE Futures";
	public const string FuturesViewTabTitle = "FUTURE";
	public const string FuturesViewKey = "FUTURE";
	public const string OptionsViewTitle = "NSE Options";
	public const string OptionsViewTabTitle = "OPTIONS";
	public const string OptionsViewKey = "OPTIONS";
	public const string CurrencyViewTitle = "Currency";
	public const string CurrencyViewTabTitle = "NSECURR";
	public const string CurrencyViewKey = "NSECURR";
	public const string McxViewTitle = "MCX";
	public const string McxViewTabTitle = "MCX";
	public const string NcdexViewTitle = "NCDEX";
	public const string NcdexViewTabTitle = "NCDEX";
	public const string NcdexViewKey = "NCDEX";
	public const string SpotIndexViewTitle = "Spot Index";
	public const string SpotIndexViewTabTitle = "SPOTINDEX";
	public const string SpotIndexViewKey = "SPOTINDEX";
	/// <summary>
	/// Master names go into the master URL's {1}. LoadSymbolMaster stores the FUTURE master under
	/// FNO.
	/// </summary>
	public const string McxMasterName = "MCX";
	public const string CashMasterName = "CASH";
	public const string FnoMasterName = "FUTURE";
	public const string OptionsMasterName = "OPTIONS";
	public const string CurrencyMasterName = "NSECURR";
	public const string NcdexMasterName = "NCDEX";
	public const string SpotIndexMasterName = "SPOTINDEX";

	// A row's own backfill: the grid's exchange, the account's market and the feed's folder
	public const string CashRowBackfillType = "CASH";
	public const string CashRowBackfillPermission = "NSECASH";
	public const string CashRowBackfillLabel = "CM";
	public const string FuturesRowBackfillType = "FUTURE";
	public const string FuturesRowBackfillPermission = "NSEFUTURE";
	/// <summary>
	/// Futures and options share the FO folder, and both currency types use CURR. MCX, NCDEX and
	/// spot index have no label.
	/// </summary>
	public const string FuturesRowBackfillLabel = "FO";
	public const string McxRowBackfillType = "MCX";
	public const string McxRowBackfillPermission = "MCX";
	public const string NcdexRowBackfillType = "NCDEX";
	public const string NcdexRowBackfillPermission = "NCDEX";
	public const string CurrencyRowBackfillType = "NSECURR";
	public const string CurrencyRowBackfillPermission = "CURRENCY";
	/// <summary>
	/// Currency rows are allowed by either CURRENCY or NSECURR, matching the currency check in
	/// MainFormLoad.
	/// </summary>
	public const string CurrencyRowBackfillAltPermission = "NSECURR";
	public const string CurrencyRowBackfillLabel = "CURR";
	public const string OptionsRowBackfillType = "OPTIONS";
	public const string OptionsRowBackfillPermission = "OPTIONS";
	public const string OptionsRowBackfillLabel = "FO";
	public const string SpotIndexRowBackfillType = "SPOTINDEX";
	public const string SpotIndexRowBackfillPermission = "SPOTINDEX";
	public const string CurrencyAliasRowBackfillType = "CURRENCY";
	public const string CurrencyAliasRowBackfillPermission = "CURRENCY";
	public const string RenamedRowBackfillType = "CURRENCY";
	public const string RenamedRowBackfillLabel = "CURR";
	public const string RowBackfillSeparator = "/";

	// Vendor database: status alert, rates and prices
	public const string StatusTableName = "FeedStatus";
	public const string StatusQueryStart = "SELECT Status FROM ";
	/// <summary>
	/// The filter ends with an opening quote, so the text appended after it must supply the machine
	/// code and the closing quote.
	/// </summary>
	public const string StatusQueryFilter = " WHERE MachineId = '";
	/// <summary>
	/// Only a status equal to ALERT leads to the message and caption below.
	/// </summary>
	public const string StatusAlertValue = "ALERT";
	public const string StatusAlertMessage = "There is a new message from Amifeeder. Please visit the website.";
	public const string StatusAlertCaption = "Amifeeder";
	public const string RateQuery = "SELECT Symbol, Rate FROM FeedRates";
	/// <summary>
	/// These column names must match the select lists of RateQuery and PriceQuery.
	/// </summary>
	public const string RateSymbolColumn = "Symbol";
	public const string RateValueColumn = "Rate";
	public const string PriceQuery = "SELECT Token, LastPrice FROM McxPrices";
	public const string TokenColumn = "Token";
	public const string LastPriceColumn = "LastPrice";

	// Exchange names: grid, subscriptions, backfill segments
	public const string SegmentAliasCash = "NSE-CM";
	public const string SegmentCash = "CASH";
	public const string SegmentAliasFno = "FNO";
	public const string SegmentFno = "FUTURE";
	/// <summary>
	/// These are consts built from Instrument's consts, so they are fixed when compiled and change
	/// only with a rebuild.
	/// </summary>
	public const string ExchangeCash = Instrument.NSECASH;
	public const string ExchangeFno = Instrument.NSEFUTURE;
	public const string ExchangeCurrency = Instrument.CURRENCY;
	public const string ExchangeMcx = Instrument.MCX;
	public const string ExchangeNcdex = Instrument.NCDEXCASH;
	public const string ExchangeOptions = Instrument.OPTIONS;
	public const string ExchangeSpotIndex = Instrument.SPOTINDEX;
	/// <summary>
	/// A tab named CURRENCY stands for the NSECURR tab.
	/// </summary>
	public const string TabAlias = "CURRENCY";
	public const string TabAliasTarget = "NSECURR";
	/// <summary>
	/// These are the case labels of AddToRealtimeList's switch. They must stay distinct, because
	/// duplicate case labels do not compile.
	/// </summary>
	public const string TabCash = "CASH";
	public const string TabFno = "FUTURE";
	public const string TabNcdex = "NCDEX";
	public const string TabMcx = "MCX";
	public const string TabOptions = "OPTIONS";
	public const string TabCurrency = "NSECURR";
	public const string TabSpotIndex = "SPOTINDEX";
	/// <summary>
	/// The suffix closes a quoted item and adds a comma. For example, "'" + "TCS" + "'," gives
	/// "'TCS',".
	/// </summary>
	public const string QuotedListSuffix = "',";
	/// <summary>
	/// CE and PE are matched as substrings, so any symbol containing either goes to the chain list.
	/// </summary>
	public const string OptionMarkerCall = "CE";
	public const string OptionMarkerPut = "PE";
	public const string QuotedListSeparator = ",'";
	public const string CashSubscribeTag = "CASH";
	public const string FnoSubscribeTag = "FUTURE";
	public const string NcdexSubscribeTag = "NCDEX";
	public const string McxSubscribeTag = "MCX";
	public const string OptionsSubscribeTag = "OPTIONS";
	public const string CurrencySubscribeTag = "NSECURR";
	public const string SpotIndexSubscribeTag = "SPOTINDEX";

	// Grid columns (the Designer's column names)
	public const string ExchangeColumn = "hiddenColumn";
	public const string SymbolColumn = "symbolColumn";

	// Messages and captions
	public const string UpdateConfirmMessage = "Amifeeder will close and the updater will start. Continue?";
	public const string UpdateConfirmTitle = "Update";
	public const string ImportDialogTitle = "Import watch list";
	public const string WatchListFileFilter = "Watch list (*.txt)|*.txt|All files (*.*)|*.*";
	public const string ExportBusyMessage = "An export is already running. Please wait until it finishes.";
	public const string ExportBusyTitle = "Export running";
	public const string ModeRestrictedMessage = "End-of-day export is not available with a trial account.";
	public const string ModeRestrictedTitle = "Trial account";
	public const string NoOutputSelectedMessage = "Select Save or Append first.";
	public const string ModeLimitMessage = "A trial account can watch at most 50 symbols.";
	public const string ModeLimitTitle = "Trial limit";
	public const string SymbolLimitMessage = "Too many symbols are checked. Nothing was added to the watch list.";
	public const string SymbolLimitTitle = "Symbol limit";
	public const string UpdateInProgressMessage = "A backfill is already running. Please wait until it finishes.";
	public const string NoSymbolsMessage = "The watch list is empty. Add symbols first.";
	public const string EmptySymbolMessage = "The watch list is empty.";
	public const string RemoveSymbolPrompt = "Remove the selected symbols from the watch list?";
	public const string CautionCaption = "Caution";
	public const string RowCountPrefix = "Symbols: ";
	public const string TrialModeText = "Trial";
	public const string LicensedModeText = "Licensed";
	/// <summary>
	/// {0} takes the expiry date in dd-MMM-yyyy form and {1} the remaining days.
	/// </summary>
	public const string ExpiryText = "{0:dd-MMM-yyyy} ({1} days)";
	/// <summary>
	/// OnMainTimerTick writes the clock with this 24-hour format.
	/// </summary>
	public const string ClockFormat = "HH:mm:ss";

	// Activity list lines
	public const string EodWatchListStarted = "EOD export of the watch list started";
	public const string EodDefaultStarted = "EOD export of the default symbols started";
	public const string EodFinished = "EOD export finished";
	public const string QuotesWatchListStarted = "Quotes export of the watch list started";
	public const string QuotesDefaultStarted = "Quotes export of the default symbols started";
	public const string QuotesAllStarted = "Quotes export of all symbols started";
	public const string QuotesFinished = "Quotes export finished";
	public const string BackfillStarted = "Backfill started";
	public const string BackfillFinished = "Backfill finished";
	public const string SymbolStarted = "Backfill started: {0}";
	/// <summary>
	/// {0} is the symbol or profile and {1} the row count. For example, "GOLD: 120 records".
	/// </summary>
	public const string SymbolCountLine = "{0}: {1} records";
	public const string SegmentStarted = "EOD export started: {0}";

	// Update, links, AmiBroker, usage post
	public const string UpdaterExePath = "/AmifeederUpdater.exe";
	public const string UpdaterExeName = "AmifeederUpdater.exe";
	public const string ExeExtension = ".exe";
	public const string ZipExtension = ".zip";
	public const string ExtractedUpdaterPath = "AmifeederUpdater.exe";
	public const string HomePageUrl = "https://www.amifeeder.com/";
	public const string HelpUrl = "https://www.amifeeder.com/help";
	public const string SupportUrl = "https://www.amifeeder.com/support";
	public const string DocsUrl = "https://www.amifeeder.com/docs";
	public const string ForumUrl = "https://www.amifeeder.com/forum";
	public const string SecondaryUrl = "https://www.amifeeder.com/plans";
	/// <summary>
	/// This ProgID is used when Config.BrokerType is empty.
	/// </summary>
	public const string TerminalProgId = "Broker.Application";
	/// <summary>
	/// The prefix ends with "{" and the suffix starts with "}". This fits a GUID formatted without
	/// braces, giving CLSID\{guid}\LocalServer32, the registry key where a COM local server's
	/// command line is stored.
	/// </summary>
	public const string ClsidKeyPrefix = "CLSID\\{";
	public const string LocalServerKeySuffix = "}\\LocalServer32";
	public const string TerminalProcessName = "Broker";
	public const string DefaultCommandLine = "/Automation";
	/// <summary>
	/// The process id is appended as a number with no quotes. The CommandLine property is read from
	/// the result.
	/// </summary>
	public const string CommandLineQuery = "SELECT CommandLine FROM Win32_Process WHERE ProcessId = ";
	public const string CommandLineProperty = "CommandLine";
	public const string QuoteText = "\"";
	public const string PostUrlFormat = "http://{0}/feed/usage";
	/// <summary>
	/// The usage post body starts with this form field and is sent with FormContentType.
	/// </summary>
	public const string MachineCodePrefix = "machinecode=";
	public const string IntradayFormatFile = "Intraday.format";
	public const string EodFormatFile = "Eod.format";

	// Backfill and quotes files
	public const string SymbolListPath = "/hist";
	public const string SymbolListExtension = ".txt";
	public const string DailyListPath = "/";
	public const string DailyListExtension = ".txt";
	public const string ListSeparator = "\n";
	/// <summary>
	/// Listing "\r\n" before "\n" and "\r" lets a split over them in that order treat a Windows
	/// line break as one break, not two.
	/// </summary>
	public const string FirstSymbolDelimiter = "\r\n";
	public const string SecondSymbolDelimiter = "\n";
	public const string ThirdSymbolDelimiter = "\r";
	public const string SymbolListFileName = "Backfill.txt";
	public const string OptionListPath = "quotes";
	public const string OptionListExtension = ".txt";
	/// <summary>
	/// The quotes list uses the same three line breaks in the same order.
	/// </summary>
	public const string FirstOptionDelimiter = "\r\n";
	public const string SecondOptionDelimiter = "\n";
	public const string ThirdOptionDelimiter = "\r";
	public const string OptionListFileName = "Quotes.txt";

	// End-of-day history request (FetchHistory)
	public const string HistoryUrlFormat = "http://{0}/eod/history";
	/// <summary>
	/// The request's segment codes map CASH to CM and FNO to FO.
	/// </summary>
	public const string HistoryCashSegment = "CASH";
	public const string HistoryCashCode = "CM";
	public const string HistoryFnoSegment = "FNO";
	public const string HistoryFnoCode = "FO";
	/// <summary>
	/// An "&amp;" in a symbol is replaced so that it is not read as a parameter separator. For
	/// example, "M&amp;M" becomes "M%26M".
	/// </summary>
	public const string HistoryAmpersandReplacement = "%26";
	/// <summary>
	/// The keys join as segment=CM&amp;symbol=…&amp;from=…&amp;to=…, where both dates use
	/// yyyy-MM-dd.
	/// </summary>
	public const string HistorySegmentKey = "segment=";
	public const string HistorySymbolKey = "&symbol=";
	public const string HistoryDateFromKey = "&from=";
	public const string HistoryDateFromFormat = "yyyy-MM-dd";
	public const string HistoryDateToKey = "&to=";
	public const string HistoryDateToFormat = "yyyy-MM-dd";
}
