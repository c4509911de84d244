/*
 * Keeps the main form's market data current. A background loop refreshes last-traded prices from
 * the database into a shared hashtable. Another path downloads compressed symbol and option lists
 * from per-segment backfill folders, writes them to the configured folder and imports them, while
 * reporting progress through UI-thread invokes. The rest launches or reuses the terminal process
 * found through its COM registration, edits the symbol grid and per-exchange subscription lists,
 * and opens help pages. RefreshSymbols ties the backfill together: it builds one request string
 * from the checked symbols, then walks it symbol by symbol.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Net;


public partial class MainForm : Form
{
     /// <summary>
     /// Runs forever and never returns, so it must be started on its own thread; calling it on the
     /// UI thread would freeze the form.
     /// </summary>
     void PollPricesLoop()
     {
         string priceQuery = TextValues.PriceQuery;
         while (true)
         {
             try
             {

                 // Each pass re-reads the whole price table; a failure anywhere in the pass
                 // (query, conversion) drops the rest of that pass, and the next attempt comes
                 // after the sleep.
                 DataTable dt = DataAccess.GetTable(priceQuery, Config.PrimaryConnectionString);
                 foreach (DataRow dr in dt.Rows)
                 {
                     string token = dr[TextValues.TokenColumn].ToString();
                     double ltp = Convert.ToDouble(dr[TextValues.LastPriceColumn].ToString());
                     // Upserts by token, so a token seen twice in one pass keeps the later row's
                     // price; tokens that vanish from the table keep their last value.
                     if (latestPrices.Contains(token))
                     {
                         latestPrices[token] = ltp;
                     }
                     else
                     {
                         latestPrices.Add(token, ltp);
                     }
                 }
             }
             catch (Exception )
             {
                 
             }
             // The 5000 ms pause sets the refresh rate, whether or not the pass succeeded.
             System.Threading.Thread.Sleep(5000);
         }
     }

     /// <summary>
     /// Sends one form POST to the primary host and reads the reply to the end; any network or HTTP
     /// error is only logged at info severity.
     /// </summary>
     void  PostDataRequest(){
         try
         {
             string url = string.Format(TextValues.PostUrlFormat, Config.PrimaryHost);
             HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
             ASCIIEncoding encoding = new ASCIIEncoding();
             // The body is empty when the machine code is empty, otherwise the prefix followed by
             // the code, encoded as ASCII so ContentLength equals the character count.
             string postData = (MachineInfo.MachineCode == "") ? "" : TextValues.MachineCodePrefix + MachineInfo.MachineCode;
             byte[] data = encoding.GetBytes(postData);
             // This is a process-wide ServicePointManager setting, so it also changes every later
             // HttpWebRequest in the application.
             System.Net.ServicePointManager.Expect100Continue = false;
             request.Method = TextValues.PostMethod;
             request.ContentType = TextValues.FormContentType;
             request.ContentLength = data.Length;
             using (Stream stream = request.GetRequestStream())
             {
                 stream.Write(data, 0, data.Length);
             }
             HttpWebResponse response = (HttpWebResponse)request.GetResponse();
             string responseString = new StreamReader(response.GetResponseStream()).ReadToEnd();
             response.Close();
         }
         catch (Exception e)
         {
             Config.Logger.Log(e.Message ?? "", LogSeverity.LogSeverityInfo);
         } 


     }
     /// <summary>
     /// Edits the shared subscriptions table, which maps an exchange to an ArrayList of symbols;
     /// subscribeFlag 0 removes, 1 adds, and any other value changes nothing.
     /// </summary>
     void UpdateSubscription(ref Hashtable subscriptionTable, int Flag, string symbol, int subscribeFlag, string exchange)
     {
         if (subscribeFlag == 0)
         {
             // Removal only happens when both the exchange and the symbol are present; the
             // exchange's list stays in the table even if it becomes empty.
             if ((subscriptions.Contains(exchange)) && ((ArrayList)subscriptions[exchange]).Contains(symbol))
             {
                 ArrayList symbols = (ArrayList)subscriptions[exchange];
                 symbols.Remove(symbol);
                 subscriptions[exchange] = symbols;
             }
         
         }
         else if (subscribeFlag == 1)
         {
             // Adding keeps each symbol at most once per exchange, e.g. adding the same symbol
             // twice leaves one entry.
             ArrayList symbols;
             if (subscriptions.Contains(exchange) == true)
             {
                 symbols = (ArrayList)subscriptions[exchange];
                 
                 if ((symbols.Contains(symbol)) == false)
                     symbols.Add(symbol);

                 subscriptions[exchange] = symbols;

               
             }
             else
             {
                 // First symbol for an unknown exchange creates its list.
                 ArrayList newSymbols = new ArrayList();
                 newSymbols.Add(symbol);
                 subscriptions.Add(exchange, newSymbols);
             }
         }
     }

    /// <summary>
    /// Shows the number of visible grid rows minus one, e.g. 5 visible rows display as 4;
    /// RemoveSelectedRows uses the same offset when it treats one visible row as empty.
    /// </summary>
    void UpdateRowCount()
    {
        countLabel.Text = TextValues.RowCountPrefix + ( this.symbolGrid.Rows.GetRowCount(DataGridViewElementStates.Visible)-1);
    }
   
     /// <summary>
     /// Opens a modeless editor for the currently selected symbol; the caller returns at once.
     /// </summary>
     void OpenDetailForm(object sender, EventArgs e)
    {
        PathFileEditorForm detailForm = new PathFileEditorForm(selectedSymbol);
        detailForm.Show();
    }

    /// <summary>
    /// Finds the terminal executable through its ProgID, reuses a running copy that was started
    /// with a non-default command line, and otherwise starts a new minimized one; the result is
    /// left in terminalProcess.
    /// </summary>
    void StartTerminal()
    {
        string exePath = null;
        Guid clsId = Guid.Empty;

        // Get the path to the excutable from the CLSID
        CLSIDFromProgID(TextValues.TerminalProgId, out clsId);

        // An empty GUID means the ProgID did not resolve, so the registry is not read and nothing
        // is started.
        if (clsId != Guid.Empty)
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TextValues.ClsidKeyPrefix + clsId.ToString() + TextValues.LocalServerKeySuffix))
            {
                // The executable path is the default (unnamed) value of the class's local server
                // key.
                if (key != null)
                    exePath = (string)key.GetValue(string.Empty);
            }
        }

        if (!string.IsNullOrEmpty(exePath) && File.Exists(exePath))
        {
            exePath = Path.GetFullPath(exePath);

            bool isRunning = false;
            // Candidates are matched first by process name, then by full executable path ignoring
            // case, so same-named programs elsewhere are ignored.
            Process[] processes = Process.GetProcessesByName(TextValues.TerminalProcessName);
            if ((processes != null) && processes.Length > 0)
            {
                foreach (Process proc in processes)
                {
                    if ((Path.GetFullPath(proc.MainModule.FileName).Equals(exePath, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // A copy running with the default command line is killed rather than
                        // reused; any other matching copy counts as running, and if several match,
                        // the last one seen is kept.
                        if (GetProcessCommandLine(proc) == TextValues.DefaultCommandLine)
                        {
                            proc.Kill();
                        }
                        else
                        {
                            isRunning = true;
                            terminalProcess = proc;
                        }
                    }
                }
            }
            if (!isRunning)
            {
                ProcessStartInfo info = new ProcessStartInfo(exePath);
                info.WindowStyle = ProcessWindowStyle.Minimized;
                terminalProcess = System.Diagnostics.Process.Start(info);
                // Waits at most 1000 ms for the new process to become idle; execution continues
                // even if it has not.
                terminalProcess.WaitForInputIdle(1000);
            }
        }
    }

    /// <summary>
    /// Reads a process's command line through a WMI query built by appending the process id, and
    /// returns it without the executable path or the quote text. It returns an empty string when no
    /// result comes back and null when WMI returns no command line.
    /// </summary>
    string GetProcessCommandLine(Process process)
    {
        string commandLine = string.Empty;
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(TextValues.CommandLineQuery + process.Id))
        {
            ManagementObjectCollection results = searcher.Get();
            if (results != null)
            {
                foreach (ManagementBaseObject item in results)
                {
                    // Only the first result is used; both branches leave the loop.
                    commandLine = (string)item[TextValues.CommandLineProperty];
                    if (string.IsNullOrEmpty(commandLine))
                        break;
                    // Every occurrence of the module path and of the quote text is removed before
                    // trimming, so only the arguments remain for the comparison in StartTerminal.
                    commandLine = commandLine.Replace(process.MainModule.FileName, string.Empty).Replace(TextValues.QuoteText, string.Empty).Trim();
                    break;
                }
                results.Dispose();
            }
        }
        return commandLine;
    }

    /// <summary>
    /// Process.Start with a URL hands it to the shell, which opens the default handler.
    /// </summary>
    void OpenHomePage(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start(TextValues.HomePageUrl);
    }

     /// <summary>
     /// Decodes Base64, LZMA-decompresses, and reads the result as a stream holding exactly one
     /// serialized string, without a formatter. Any other record layout throws
     /// SerializationException, and the returned object is always that string.
     /// </summary>
     object DeserializeCompressed(string encoded)
     {
         byte[] compressed = Convert.FromBase64String(encoded);
         byte[] decompressed = SevenZip.Compression.LZMA.SevenZipHelper.Decompress(compressed);
         using (MemoryStream stream = new MemoryStream(decompressed))
         using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
         {
             // Serialized stream header: record type, root id, header id, major and minor version
             if (reader.ReadByte() != 0)
                 throw new System.Runtime.Serialization.SerializationException();
             // These four reads skip the header fields named above; only the record type bytes are
             // checked.
             reader.ReadInt32();
             reader.ReadInt32();
             reader.ReadInt32();
             reader.ReadInt32();
             // Object string record: record type, object id, length-prefixed value
             if (reader.ReadByte() != 6)
                 throw new System.Runtime.Serialization.SerializationException();
             // Object id is skipped; ReadString then reads the length-prefixed UTF-8 value.
             reader.ReadInt32();
             string value = reader.ReadString();
             // Message end record
             if (reader.ReadByte() != 11)
                 throw new System.Runtime.Serialization.SerializationException();
             return value;
         }
     }

     /// <summary>
     /// A serialization binder that maps only System.String to a type; any other requested type
     /// name throws, with the name as the message.
     /// </summary>
     private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
     {
         public override Type BindToType(string assemblyName, string typeName)
         {
             if (typeName == typeof(string).FullName)
                 return typeof(string);
             throw new System.Runtime.Serialization.SerializationException(typeName);
         }
     }
   
     /// <summary>
     /// Builds one symbol list from an optional history file plus today's daily file, writes it to
     /// the configured folder and imports it when save or append is checked. It returns the number
     /// of pieces after splitting, or 0 when nothing usable came back.
     /// </summary>
     int FetchSymbolList(string baseUrl, int days)
     {
         int countNumber = 0;
         string res = "";
         string url = string.Concat(baseUrl, TextValues.SymbolListPath, days, TextValues.SymbolListExtension);
         // The history file is only fetched for more than one day; with days = 1, only today's
         // daily file is tried.
         if (days > 1)
         {
             try
             {
                 using (WebClient client = new WebClient())
                 {
                     res = client.DownloadString(url);
                 }
                 // A failed download or decode leaves res as it was (empty) and is ignored.
                 res = DeserializeCompressed(res).ToString();

             }
             catch (Exception)
             {

             }
         }
         // Today's date uses local time, padded to two digits, e.g. month 3 becomes "03".
         DateTime now = DateTime.Now;
         string year = now.Year.ToString();
         string month = now.Month.ToString();
         if (month.Length == 1)
             month = "0" + month;
         string day = now.Day.ToString();
         if (day.Length == 1)
             day = "0" + day;
         // The daily file name follows the year-month-day form; url is then reused to hold the
         // downloaded text.
         url = string.Concat(baseUrl, TextValues.DailyListPath,year, "-", month, "-", day, TextValues.DailyListExtension);
         try
         {
             using (WebClient client = new WebClient())
             {
                 url = client.DownloadString(url);
             }
             // The separator is added even when res is still empty, so a missing history file
             // leaves the text starting with the separator.
             res = res + TextValues.ListSeparator + url;
         }
         catch (Exception)
         {
         }
         if (res != "")
         {
             try
             {
                 string[] values;
                 // Anything shorter than five characters counts as no data and returns 0 without
                 // writing a file.
                 if (res.Length < 5)
                     return 0;
                 // Splitting keeps empty pieces, so adjacent delimiters or a leading separator
                 // each add one to the count.
                 values = res.Trim('\n').Split(new string[] { TextValues.FirstSymbolDelimiter, TextValues.SecondSymbolDelimiter, TextValues.ThirdSymbolDelimiter }, StringSplitOptions.None);
                 countNumber = values.Length;
                 if (saveCheckBox.Checked || appendCheckBox.Checked)
                 {
                     res = res.Trim('\n');
                     string filePath = Config.AmibrokerFolderPath + TextValues.SymbolListFileName;
                     // The file is overwritten each time, and the import reads that same path, so
                     // the write has to finish first.
                     File.WriteAllText(filePath, res);
                     ImportDatabaseFile(filePath);
                 
                 }

             }
             catch (Exception er)
             {
                 Config.Logger.Log(er.Message, LogSeverity.LogSeverityError);
             }

         }
         return countNumber;
     }

     /// <summary>
     /// Same flow as FetchSymbolList but for the option list only, with no daily file; days of 1 or
     /// less leave res empty and return 0.
     /// </summary>
     int FetchOptionList(string baseUrl, int days)
     {
         int countNumber = 0;
         string url = string.Concat(baseUrl, TextValues.OptionListPath, days, TextValues.OptionListExtension);
         string res = "";
         if (days > 1)
         {
             try
             {
                 using (WebClient client = new WebClient())
                 {
                     res = client.DownloadString(url);
                 }
                 res = DeserializeCompressed(res).ToString();

             }
             catch (Exception)
             {
             }
         }
         if (res != "")
         {
             try
             {
                 string[] values;
                 if (res.Length < 5)
                     return 0;
                 else
                 {
                     // Unlike the symbol list, the count is taken before trailing newlines are
                     // trimmed, so they can add empty pieces.
                     values = res.Split(new string[] { TextValues.FirstOptionDelimiter, TextValues.SecondOptionDelimiter, TextValues.ThirdOptionDelimiter }, StringSplitOptions.None);
                     countNumber = values.Length;
                     if (saveCheckBox.Checked || appendCheckBox.Checked)
                     {
                         res = res.Trim('\n');
                         string filePath = Config.AmibrokerFolderPath + TextValues.OptionListFileName;
                         File.WriteAllText(filePath, res);
                         // Option files go through ImportFile, not ImportDatabaseFile.
                         ImportFile(filePath);
                     }      
                 }

             }
             catch (Exception er)
             {
                 Config.Logger.Log(er.Message, LogSeverity.LogSeverityError);
             }
         }
         return countNumber;
     }
  
     /// <summary>
     /// Hides selected rows instead of deleting them, after an OK/Cancel confirmation; one visible
     /// row is treated as an empty grid.
     /// </summary>
     void RemoveSelectedRows(object sender, EventArgs e)
     {
         if (symbolGrid.Rows.GetRowCount(DataGridViewElementStates.Visible) == 1)
         {
             MessageBox.Show(TextValues.EmptySymbolMessage);
         }
         else
         {
             DialogResult messageBoxResult = MessageBox.Show(TextValues.RemoveSymbolPrompt, TextValues.CautionCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
             
             if (messageBoxResult == DialogResult.OK)
             {
                 try
                 {
                     for (int i = 0; i < symbolGrid.Rows.Count; i++)
                     {
                         // A row counts as selected when any one of its cells is selected.
                         if (!symbolGrid.Rows[i].Cells.Cast<DataGridViewCell>().Any(cell => cell.Selected))
                             continue;
                         string symbol = Convert.ToString(symbolGrid.Rows[i].Cells[TextValues.SymbolColumn].Value);
                         string exchange = Convert.ToString(symbolGrid.Rows[i].Cells[TextValues.ExchangeColumn].Value);
                         // rowFlags keys join exchange and symbol with an underscore, e.g.
                         // exchange "X" and symbol "ABC" give "X_ABC"; keys that are absent are
                         // not added.
                         string rowKey = exchange + "_" + symbol;
                         if (rowFlags.Contains(rowKey))
                         {
                             rowFlags[rowKey] = 0;
                         }
                         // Hiding instead of removing keeps row indexes stable while the loop
                         // runs.
                         this.symbolGrid.Rows[i].Visible = false;
                     }
                 }
                 catch (Exception)
                 {
                 }
                 // Runs even if the loop threw partway, so the label reflects whatever rows were
                 // hidden.
                 this.UpdateRowCount();
             }

         }

     }

     void OnPlaceholderClick(object sender, EventArgs e)
    {

    }

     void OpenHelpPage(object sender, EventArgs e)
     {
         System.Diagnostics.Process.Start(TextValues.HelpUrl);
     }

     void OpenSupportPage(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start(TextValues.SupportUrl);
    }

     void OpenDocsPage(object sender, EventArgs e)
     {
         System.Diagnostics.Process.Start(TextValues.DocsUrl);
     }

     void OpenForumPage(object sender, EventArgs e)
     {
         System.Diagnostics.Process.Start(TextValues.ForumUrl);
     }

     /// <summary>
     /// Optionally opens the HTTP session, then, if runBackfill is set, builds a request string of
     /// "SEGMENT:days:symbols@" entries from the checked symbols of each enabled and active market.
     /// It then fetches a symbol list per symbol, posting progress to the UI thread. Form updates
     /// go through Invoke, which runs them on the thread that owns the form.
     /// </summary>
     public void RefreshSymbols(Hashtable exchangeDays, bool connect, bool runBackfill, int backfillMode, int selectedFeed)
    {
       if (connect)
            getHttpSession(exchangeDays);
        if (runBackfill)
        {
            if (exchangeDays.Count > 0)
            {
                // isUpdating and the start message are only set when there are exchanges to
                // process.
                isUpdating = true;
                MethodInvoker invoker = new MethodInvoker(AppendBackfillStarted);
                this.Invoke(invoker);
            }

            string requestText = "";
            int maxDays = 1;
            
            // Keys are matched by lower-case substring, so one key can feed more than one branch
            // if it contains several market names.
            foreach (DictionaryEntry kvp in exchangeDays)
            {
                string exchange = (string)kvp.Key;
                int days = (int)kvp.Value;

                if (maxDays < days)
                    maxDays = days;

                if (this.McxEnabled && exchange.ToLower().IndexOf("mcx") > -1 && activeMarkets.IndexOf("MCX") > -1)
                {
                    string strMCX = GetCheckedSymbols("MCX");
                    if (strMCX.Length > 0)
                    {
                        string resMCX = "MCX:" + days.ToString() + ":" + strMCX;
                        requestText = requestText + resMCX + "@";
                    }

                }
                if (exchange.ToLower().IndexOf("fo") > -1 && activeMarkets.IndexOf("NSEFUTURE") > -1)
                {
                    string strNSEFUTURE = GetCheckedSymbols("FUTURE");
                    if (strNSEFUTURE.Length > 0)
                    {
                        string resNSEFUTURE = "FO:" + days.ToString() + ":" + strNSEFUTURE;
                        requestText = requestText + resNSEFUTURE + "@";
                    }

                }
                if (this.CashEnabled && exchange.ToLower().IndexOf("cm") > -1 && activeMarkets.IndexOf("NSECASH") > -1)
                {
                    String strNSECASH = GetCheckedSymbols("CASH");
                    if (strNSECASH.Length > 0)
                    {
                        String resNSECASH = "CM:" + days.ToString() + ":" + strNSECASH;
                        requestText = requestText + resNSECASH + "@";
                    }

                }
                if (NcdexEnabled && exchange.ToLower().IndexOf("ncdex") > -1 && activeMarkets.IndexOf("NCDEX") > -1)
                {
                    String strNCDEX = GetCheckedSymbols("NCDEX");
                    if (strNCDEX.Length > 0)
                    {
                        String resNCDEX = "NCDEX:" + days.ToString() + ":" + strNCDEX;
                        requestText = requestText + resNCDEX + "@";
                    }

                }
                if (this.OptionsEnabled && exchange.ToLower().IndexOf("options") > -1 && activeMarkets.IndexOf("OPTIONS") > -1)
                {
                    String strOPTIONS = GetCheckedSymbols("OPTIONS");
                    if (strOPTIONS.Length > 0)
                    {
                        String resOPTIONS = "OPTIONS:" + days.ToString() + ":" + strOPTIONS;
                        requestText = requestText + resOPTIONS + "@";
                    }

                }
                // This branch accepts either of two exchange spellings and either of two market
                // names, and always emits the CURR tag.
                if (CurrencyEnabled)
                {
                    if ((exchange.ToLower().IndexOf("nsecurr") > -1) || (exchange.ToLower().IndexOf("currency") > -1))
                    {
                        if ((activeMarkets.IndexOf("CURRENCY") > -1) || (activeMarkets.IndexOf("NSECURR") > -1))
                        {
                            String strNSECURR = GetCheckedSymbols("NSECURR");
                            if (strNSECURR.Length > 0)
                            {
                                String resNSECURR = "CURR:" + days.ToString() + ":" + strNSECURR;
                                requestText = requestText + resNSECURR + "@";
                            }
                        }

                    }

                }
                if (SpotIndexEnabled && exchange.ToLower().IndexOf("spotindex") > -1 && activeMarkets.IndexOf("SPOTINDEX") > -1)
                {
                    String strSPOTINDEX = GetCheckedSymbols("SPOTINDEX");
                    if (strSPOTINDEX.Length > 0)
                    {
                        String resSPOTINDEX = "SPOTINDEX:" + days.ToString() + ":" + strSPOTINDEX;
                        requestText = requestText + resSPOTINDEX + "@";
                    }


                }

            }

            try
            {
                // Mode 2 skips every download, but the finished message and reset below still run.
                if ((exchangeDays.Count > 0) && (backfillMode != 2))
                {
                    // The trailing '@' leaves an empty last piece, which the length check skips;
                    // e.g. "CM:5:A,B@" yields "CM:5:A,B" and "".
                    string[] requests = requestText.Split('@');
                    string baseUrl = Config.BackfillBaseUrl;


                    ArrayList folders = new ArrayList();
                    for (int cnt = 0; cnt < requests.Length; cnt++)
                    {
                        SymbolEntry entry = new SymbolEntry();
                        string request = requests[cnt];
                        if (request.Length >= 5)
                        {
                            string[] parts = request.Split(':');
                            string folderUrl;
                            string segment = parts[0];
                            // An entry with fewer than three colon-separated parts throws here and
                            // ends the loop; the catch below logs it.
                            int requestDays = Convert.ToInt32(parts[1]);
                            string symbolNames = parts[2];
                            entry.Values = symbolNames.Split(',');
                            // Option requests use the FO folder; every other segment uses its own
                            // tag as the folder name.
                            if (segment == "OPTIONS")
                            {

                                folderUrl = baseUrl + "FO" + "//";
                                
                            }
                            else
                            {

                                folderUrl = baseUrl + segment + "//";
                            }

                            if (!folders.Contains(folderUrl))
                                folders.Add(folderUrl);
                            IndexHolder holder = new IndexHolder();
                            for (holder.Index = 0; holder.Index < entry.Values.Length; holder.Index++)
                            {
                                ConditionalCompletedHelper completed = new ConditionalCompletedHelper();
                                completed.Index = holder;
                                completed.Values = entry;
                                completed.Owner = this;
                                // One download per symbol, e.g. segment CM, days 5, symbol A
                                // fetches from baseUrl + "CM//" + "//" + "A" with 5 days.
                                completed.Count = FetchSymbolList(folderUrl + "//" + entry.Values[holder.Index], requestDays);
                                // Progress is only reported for symbols whose list returned at
                                // least one piece.
                                if (completed.Count > 0)
                                {
                                    MethodInvoker mi = new MethodInvoker(completed.AppendConditionalCompleted);
                                    this.Invoke(mi);
                                }
                            }
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
            }
            // Runs on every backfill call, even when nothing was started, and clears isUpdating
            // before resetting the feed box to its first entry.
            try
            {
                MethodInvoker invoker = new MethodInvoker(AppendBackfillFinished);
                this.Invoke(invoker);
                isUpdating = false;
                this.Invoke(new MethodInvoker(delegate { feedComboBox.SelectedIndex = 0; }));
            }
            catch (Exception ex)
            {
                Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
            }
        }
    }

    /// <summary>
    /// Frees the designer's components only on an explicit Dispose, then lets the base form release
    /// the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
