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
     void PollPricesLoop()
     {
         string mcxquery = TextValues.PriceQueryUrl;
         while (true)
         {
             try
             {

                 DataTable dt = DataAccess.GetTable(mcxquery, Config.PrimaryConnectionString);
                 foreach (DataRow dr in dt.Rows)
                 {
                     string tkn = dr[TextValues.TokenColumn].ToString();
                     double ltp = Convert.ToDouble(dr[TextValues.LastPriceColumn].ToString());
                     if (latestPrices.Contains(tkn))
                     {
                         latestPrices[tkn] = ltp;
                     }
                     else
                     {
                         latestPrices.Add(tkn, ltp);
                     }
                 }
             }
             catch (Exception )
             {
                 
             }
             System.Threading.Thread.Sleep(5000);
         }
     }

     void  PostDataRequest(){
         try
         {
             string url = string.Format(TextValues.PostUrlFormat, Config.PrimaryHost);
             HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
             ASCIIEncoding encoding = new ASCIIEncoding();
             string postData = (MachineInfo.MachineCode == "") ? "" : TextValues.MachineCodePrefix + MachineInfo.MachineCode;
             byte[] data = encoding.GetBytes(postData);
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
     void UpdateSubscription(ref Hashtable inder, int Flag, string exp, int ExpFlag, string symName)
     {
         if (ExpFlag == 0)
         {
             if ((subscriptions.Contains(symName)) && ((ArrayList)subscriptions[symName]).Contains(exp))
             {
                 ArrayList arr = (ArrayList)subscriptions[symName];
                 arr.Remove(exp);
                 subscriptions[symName] = arr;
             }
         
         }
         else if (ExpFlag == 1)
         {
             ArrayList arr;
             if (subscriptions.Contains(symName) == true)
             {
                 arr = (ArrayList)subscriptions[symName];
                 
                 if ((arr.Contains(exp)) == false)
                     arr.Add(exp);

                 subscriptions[symName] = arr;

               
             }
             else
             {
                 ArrayList arrNew = new ArrayList();
                 arrNew.Add(exp);
                 subscriptions.Add(symName, arrNew);
             }
         }
     }

    void UpdateRowCount()
    {
        countLabel.Text = TextValues.RowCountPrefix + ( this.symbolGrid.Rows.GetRowCount(DataGridViewElementStates.Visible)-1);
    }
   
     void OpenDetailForm(object sender, EventArgs e)
    {
        PathFileEditorForm ws = new PathFileEditorForm(selectedSymbol);
        ws.Show();
    }

    void StartTerminal()
    {
        string exePath = null;
        Guid clsId = Guid.Empty;

        // Get the path to the excutable from the CLSID
        CLSIDFromProgID(TextValues.TerminalProgId, out clsId);

        if (clsId != Guid.Empty)
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TextValues.ClsidKeyPrefix + clsId.ToString() + TextValues.LocalServerKeySuffix))
            {
                if (key != null)
                    exePath = (string)key.GetValue(string.Empty);
            }
        }

        if (!string.IsNullOrEmpty(exePath) && File.Exists(exePath))
        {
            exePath = Path.GetFullPath(exePath);

            bool isRunning = false;
            Process[] processes = Process.GetProcessesByName(TextValues.TerminalProcessName);
            if ((processes != null) && processes.Length > 0)
            {
                foreach (Process proc in processes)
                {
                    if ((Path.GetFullPath(proc.MainModule.FileName).Equals(exePath, StringComparison.InvariantCultureIgnoreCase)))
                    {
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
                terminalProcess.WaitForInputIdle(1000);
            }
        }
    }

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
                    commandLine = (string)item[TextValues.CommandLineProperty];
                    if (string.IsNullOrEmpty(commandLine))
                        break;
                    commandLine = commandLine.Replace(process.MainModule.FileName, string.Empty).Replace(TextValues.QuoteText, string.Empty).Trim();
                    break;
                }
                results.Dispose();
            }
        }
        return commandLine;
    }

    void OpenHomePage(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start(TextValues.HomePageUrl);
    }

     object DeserializeCompressed(string Url)
     {
         byte[] Storagebyte = Convert.FromBase64String(Url);
         byte[] bytdecompress = SevenZip.Compression.LZMA.SevenZipHelper.Decompress(Storagebyte);
         using (MemoryStream mstresm = new MemoryStream(bytdecompress))
         using (BinaryReader reader = new BinaryReader(mstresm, Encoding.UTF8))
         {
             // Serialized stream header: record type, root id, header id, major and minor version
             if (reader.ReadByte() != 0)
                 throw new System.Runtime.Serialization.SerializationException();
             reader.ReadInt32();
             reader.ReadInt32();
             reader.ReadInt32();
             reader.ReadInt32();
             // Object string record: record type, object id, length-prefixed value
             if (reader.ReadByte() != 6)
                 throw new System.Runtime.Serialization.SerializationException();
             reader.ReadInt32();
             string value = reader.ReadString();
             // Message end record
             if (reader.ReadByte() != 11)
                 throw new System.Runtime.Serialization.SerializationException();
             return value;
         }
     }

     private sealed class StringOnlyBinder : System.Runtime.Serialization.SerializationBinder
     {
         public override Type BindToType(string assemblyName, string typeName)
         {
             if (typeName == typeof(string).FullName)
                 return typeof(string);
             throw new System.Runtime.Serialization.SerializationException(typeName);
         }
     }
   
     int FetchSymbolList(string Url, int id)
     {
         int countNumber = 0;
         string res = "";
         string url = string.Concat(Url, TextValues.SymbolListPath, id, TextValues.SymbolListExtension);
         if (id > 1)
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
         DateTime now = new DateTime();
         now = System.DateTime.Now;
         string year = now.Year.ToString();
         string month = now.Month.ToString();
         if (month.Length == 1)
             month = "0" + month;
         string day = now.Day.ToString();
         if (day.Length == 1)
             day = "0" + day;
         url = string.Concat(Url, TextValues.DailyListPath,year, "-", month, "-", day, TextValues.DailyListExtension);
         try
         {
             using (WebClient client = new WebClient())
             {
                 url = client.DownloadString(url);
             }
             res = res + TextValues.ListSeparator + url;
         }
         catch (Exception)
         {
         }
         if (res != "")
         {
             try
             {
                 string results = res;
                 string[] values;
                 if (res.Length < 5)
                     return 0;
                 values = res.Trim('\n').Split(new string[] { TextValues.FirstSymbolDelimiter, TextValues.SecondSymbolDelimiter, TextValues.ThirdSymbolDelimiter }, StringSplitOptions.None);
                 countNumber = values.Length;
                 if (saveCheckBox.Checked || appendCheckBox.Checked)
                 {
                     res = results.Trim('\n');
                     string ful_path = Config.AmibrokerFolderPath + TextValues.SymbolListFileName;
                     File.WriteAllText(ful_path, res);
                     ImportDatabaseFile(ful_path);
                 
                 }

             }
             catch (Exception er)
             {
                 Config.Logger.Log(er.Message, LogSeverity.LogSeverityError);
             }

         }
         return countNumber;
     }

     int FetchOptionList(string Url, int id)
     {
         int countNumber = 0;
         string url = string.Concat(Url, TextValues.OptionListPath, id, TextValues.OptionListExtension);
         string res = "";
         if (id > 1)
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
                 string results = res;
                 string[] values;
                 if (res.Length < 5)
                     return 0;
                 else
                 {
                     values = res.Split(new string[] { TextValues.FirstOptionDelimiter, TextValues.SecondOptionDelimiter, TextValues.ThirdOptionDelimiter }, StringSplitOptions.None);
                     countNumber = values.Length;
                     if (saveCheckBox.Checked || appendCheckBox.Checked)
                     {
                         res = results.Trim('\n');
                         string ful_path = Config.AmibrokerFolderPath + TextValues.OptionListFileName;
                         File.WriteAllText(ful_path, res);
                         ImportFile(ful_path);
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
  
     void RemoveSelectedRows(object sender, EventArgs e)
     {
         symbolGrid.Rows.GetRowCount(DataGridViewElementStates.Visible);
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
                         if (!symbolGrid.Rows[i].Cells.Cast<DataGridViewCell>().Any(cell => cell.Selected))
                             continue;
                         string symbol = Convert.ToString(symbolGrid.Rows[i].Cells[TextValues.SymbolColumn].Value);
                         string exppnn = Convert.ToString(symbolGrid.Rows[i].Cells[TextValues.ExchangeColumn].Value);
                         string exper = exppnn + "_" + symbol;
                         if (rowFlags.Contains(exper))
                         {
                             rowFlags[exper] = 0;
                         }
                         this.symbolGrid.Rows[i].Visible = false;
                     }
                 }
                 catch (Exception)
                 {
                 }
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

     public void RefreshSymbols(Hashtable ht_Symbol_Index, bool isTick, bool isIntry, int Flag, int selectedFeed)
    {
       if (isTick)
            getHttpSession(ht_Symbol_Index);
        if (isIntry)
        {
            if (ht_Symbol_Index.Count > 0)
            {
                isUpdating = true;
                MethodInvoker mi_dropdown = new MethodInvoker(AppendBackfillStarted);
                this.Invoke(mi_dropdown);
            }

            string textset = "";
            int ExpCnt = 1;
            
            foreach (DictionaryEntry kvp in ht_Symbol_Index)
            {
                string Symbol_Name = (string)kvp.Key;
                int Exp_Cnt = (int)kvp.Value;

                if (ExpCnt < Exp_Cnt)
                    ExpCnt = Exp_Cnt;

                if (this.McxEnabled && Symbol_Name.ToLower().IndexOf("mcx") > -1 && activeMarkets.IndexOf("MCX") > -1)
                {
                    string strMCX = GetCheckedSymbols("MCX");
                    if (strMCX.Length > 0)
                    {
                        string resMCX = "MCX:" + Exp_Cnt.ToString() + ":" + strMCX;
                        textset = textset + resMCX + "@";
                    }

                }
                if (Symbol_Name.ToLower().IndexOf("fo") > -1 && activeMarkets.IndexOf("NSEFUTURE") > -1)
                {
                    string strNSEFUTURE = GetCheckedSymbols("FUTURE");
                    if (strNSEFUTURE.Length > 0)
                    {
                        string resNSEFUTURE = "FO:" + Exp_Cnt.ToString() + ":" + strNSEFUTURE;
                        textset = textset + resNSEFUTURE + "@";
                    }

                }
                if (this.CashEnabled && Symbol_Name.ToLower().IndexOf("cm") > -1 && activeMarkets.IndexOf("NSECASH") > -1)
                {
                    String strNSECASH = GetCheckedSymbols("CASH");
                    if (strNSECASH.Length > 0)
                    {
                        String resNSECASH = "CM:" + Exp_Cnt.ToString() + ":" + strNSECASH;
                        textset = textset + resNSECASH + "@";
                    }

                }
                if (NcdexEnabled && Symbol_Name.ToLower().IndexOf("ncdex") > -1 && activeMarkets.IndexOf("NCDEX") > -1)
                {
                    String strNCDEX = GetCheckedSymbols("NCDEX");
                    if (strNCDEX.Length > 0)
                    {
                        String resNCDEX = "NCDEX:" + Exp_Cnt.ToString() + ":" + strNCDEX;
                        textset = textset + resNCDEX + "@";
                    }

                }
                if (this.OptionsEnabled && Symbol_Name.ToLower().IndexOf("options") > -1 && activeMarkets.IndexOf("OPTIONS") > -1)
                {
                    String strOPTIONS = GetCheckedSymbols("OPTIONS");
                    if (strOPTIONS.Length > 0)
                    {
                        String resOPTIONS = "OPTIONS:" + Exp_Cnt.ToString() + ":" + strOPTIONS;
                        textset = textset + resOPTIONS + "@";
                    }

                }
                if (CurrencyEnabled)
                {
                    if ((Symbol_Name.ToLower().IndexOf("nsecurr") > -1) || (Symbol_Name.ToLower().IndexOf("currency") > -1))
                    {
                        if ((activeMarkets.IndexOf("CURRENCY") > -1) || (activeMarkets.IndexOf("NSECURR") > -1))
                        {
                            String strNSECURR = GetCheckedSymbols("NSECURR");
                            if (strNSECURR.Length > 0)
                            {
                                String resNSECURR = "CURR:" + Exp_Cnt.ToString() + ":" + strNSECURR;
                                textset = textset + resNSECURR + "@";
                            }
                        }

                    }

                }
                if (SpotIndexEnabled && Symbol_Name.ToLower().IndexOf("spotindex") > -1 && activeMarkets.IndexOf("SPOTINDEX") > -1)
                {
                    String strSPOTINDEX = GetCheckedSymbols("SPOTINDEX");
                    if (strSPOTINDEX.Length > 0)
                    {
                        String resSPOTINDEX = "SPOTINDEX:" + Exp_Cnt.ToString() + ":" + strSPOTINDEX;
                        textset = textset + resSPOTINDEX + "@";
                    }


                }

            }

            try
            {
                if ((ht_Symbol_Index.Count > 0) && (Flag != 2))
                {
                    string all_symbols = textset;
                    string[] symbols = all_symbols.Split('@');
                    string Directory_path = Config.BackfillBaseUrl;


                    ArrayList arrF = new ArrayList();
                    for (int cnt = 0; cnt < symbols.Length; cnt++)
                    {
                        SymbolEntry entry = new SymbolEntry();
                        string field_val = symbols[cnt];
                        if (field_val.Length >= 5)
                        {
                            string[] val_symb = field_val.Split(':');
                            string exists_webfile;
                            string Exp = val_symb[0];
                            int expcnt = Convert.ToInt32(val_symb[1]);
                            string ele = val_symb[2];
                            entry.Values = ele.Split(',');
                            if (Exp == "OPTIONS")
                            {

                                exists_webfile = Directory_path + "FO" + "//";
                                
                            }
                            else
                            {

                                exists_webfile = Directory_path + Exp + "//";
                            }

                            if (!arrF.Contains(exists_webfile))
                                arrF.Add(exists_webfile);
                            IndexHolder holder = new IndexHolder();
                            for (holder.Index = 0; holder.Index < entry.Values.Length; holder.Index++)
                            {
                                ConditionalCompletedHelper fdinfcng_call = new ConditionalCompletedHelper();
                                fdinfcng_call.Index = holder;
                                fdinfcng_call.Values = entry;
                                fdinfcng_call.Owner = this;
                                fdinfcng_call.Count = FetchSymbolList(exists_webfile + "//" + entry.Values[holder.Index], expcnt);
                                if (fdinfcng_call.Count > 0)
                                {
                                    MethodInvoker mi = new MethodInvoker(fdinfcng_call.AppendConditionalCompleted);
                                    this.Invoke(mi);
                                }
                            }
                        }
                    }
                   
                }
            }
            catch (Exception f)
            {
                Config.Logger.Log(f.Message, LogSeverity.LogSeverityError);
            }
            try
            {
                MethodInvoker mi_dropdown = new MethodInvoker(AppendBackfillFinished);
                this.Invoke(mi_dropdown);
                isUpdating = false;
                feedComboBox.SelectedIndex = 0;
            }
            catch (Exception n)
            {
                Config.Logger.Log(n.Message, LogSeverity.LogSeverityError);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
