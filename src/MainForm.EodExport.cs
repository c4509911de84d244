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
    public void ImportFile(string defaylPath)
    {
        try
        {
            dynamic application = this.databasePath;
            string currentPath = application.DatabasePath;
            if (currentPath != this.Config.DataFolderPath)
            {
                application.LoadDatabase(this.Config.DataFolderPath);
            }
            application.Import(0, defaylPath, this.importSuffix);
            application.RefreshAll();
            Thread.Sleep(50);
            File.Delete(defaylPath);
        }
        catch (Exception exception)
        {
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
    }

    public void ImportDatabaseFile(string dataFilePath)
    {
        try
        {
            dynamic application = this.databasePath;
            string currentPath = application.DatabasePath;
            if (currentPath != this.Config.DataFolderPath)
            {
                application.LoadDatabase(this.Config.DataFolderPath);
            }
            application.Import(0, dataFilePath, this.importSymbolFilter);
            application.RefreshAll();
            Thread.Sleep(50);
        }
        catch (Exception exception)
        {
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
    }

    private DataTable FetchHistory(string api, string script, DateTime dt_1, DateTime dt_2)
    {
        string url = TextValues.HistoryUrlFormat;
        string obj;
        if (object.Equals(api, TextValues.HistorySymbolPlaceholder))
        {
            obj = TextValues.DefaultSymbol;
        }
        else
        {
            obj = api;
        }
        api = obj;
        string obj2;
        if (object.Equals(api, TextValues.HistoryExchangePlaceholder))
        {
            obj2 = TextValues.HistoryExchangeReplacement;
        }
        else
        {
            obj2 = api;
        }
        api = obj2;
        script = script.Replace("&", TextValues.HistoryAmpersandReplacement);
        try
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format(url, (object)this.Config.PrimaryHost));
            byte[] bytes = new ASCIIEncoding().GetBytes(TextValues.HistorySymbolKey + api + TextValues.HistoryValueKey + script + TextValues.HistoryDateFromKey + dt_1.ToString(TextValues.HistoryDateFromFormat) + TextValues.DateToKey + dt_2.ToString(TextValues.HistoryDateToFormat));
            ServicePointManager.Expect100Continue = false;
            httpWebRequest.Method = TextValues.RequestMethod;
            httpWebRequest.ContentType = TextValues.HistoryRequestContentType;
            httpWebRequest.ContentLength = (long)bytes.Length;
            using (Stream requestStream = httpWebRequest.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
            }
            using (WebResponse response = httpWebRequest.GetResponse())
            return JsonConvert.DeserializeObject<DataTable>(JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new StringReader(new StreamReader(response.GetResponseStream()).ReadToEnd()))).ToString())[TextValues.DataJsonKey].ToString());
        }
        catch (Exception exception)
        {
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
        return new DataTable();
    }

    public void ExportEodFiles(Hashtable ht_EOD, string symbolType)
    {
        this.isExporting = true;
        try
        {
        if (object.Equals(symbolType, "WatchList"))
        {
            base.Invoke(new MethodInvoker(this.AppendEodWatchListStarted));
            for (int i = 0; i < this.symbolGrid.Rows.Count; i++)
            {
                if (this.symbolGrid.Rows[i].Cells[1].Visible)
                {
                    string strText = (string)this.symbolGrid.Rows[i].Cells[0].Value;
                    if (strText != null)
                    {
                        if (object.Equals(strText, "NSE-CM"))
                        {
                            strText = "CASH";
                        }
                        if (object.Equals(strText, "NSE-FO"))
                        {
                            strText = "FNO";
                        }
                        if (object.Equals(strText, "FUTURE"))
                        {
                            strText = "FNO";
                        }
                        if (object.Equals(strText, "SPOTINDEX"))
                        {
                            strText = "FNO";
                        }
                        if (ht_EOD.ContainsKey(strText))
                        {
                            ProfileNameHolder holder = new ProfileNameHolder();
                            TimeWindow dataBase = (TimeWindow)ht_EOD[strText];
                            if (dataBase.Start.Year != 1)
                            {
                                holder.ProfileName = (string)this.symbolGrid.Rows[i].Cells[1].Value;
                                if (this.symbolGrid.Rows[i].Cells[1].Visible)
                                {
                                    MethodInvoker method = null;
                                    BackfillSummaryHelper summary = new BackfillSummaryHelper();
                                    summary.Profile = holder;
                                    summary.Owner = this;
                                    DateTime dt_ = new DateTime(dataBase.Start.Year, dataBase.Start.Month, dataBase.Start.Day, 0, 0, 0);
                                    DateTime dt_2 = new DateTime(dataBase.End.Year, dataBase.End.Month, dataBase.End.Day, 0, 0, 0);
                                    summary.Table = this.FetchHistory(strText, holder.ProfileName, dt_, dt_2);
                                    DataRowCollection rows2 = summary.Table.Rows;
                                    string output = string.Empty;
                                    int index = 0;
                                    while (index < rows2.Count)
                                    {
                                        DateTime time = Convert.ToDateTime(rows2[index]["FeedTime"]);
                                        double closePrice = Convert.ToDouble(rows2[index]["closePrice"]);
                                        double openPrice = Convert.ToDouble(rows2[index]["openPrice"]);
                                        double highPrice = Convert.ToDouble(rows2[index]["highPrice"]);
                                        double lowPrice = Convert.ToDouble(rows2[index]["lowPrice"]);
                                        double volume = Convert.ToDouble(rows2[index]["volumne"]);
                                        double refPrice = 0.0;
                                        if (strText == "FNO")
                                        {
                                            try
                                            {
                                                refPrice = Convert.ToDouble(rows2[index]["OI"]);
                                            }
                                            catch
                                            {
                                                refPrice = 0.0;
                                            }
                                        }
                                        if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                        {
                                            output = string.Concat(new string[] { output, holder.ProfileName, ",", time.ToString("yyyy-MM-dd"), ",", openPrice.ToString(), ",", highPrice.ToString(), ",", lowPrice.ToString(), ",", closePrice.ToString(), ",", volume.ToString(), ",", refPrice.ToString(), "\n" });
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
                                    try
                                    {
                                        if (method == null)
                                        {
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
            DataTable symbols = DataAccess.GetSymbols(this.Config);
            if (symbols.Rows.Count > 0)
            {
                for (int i = 0; i < symbols.Rows.Count; i++)
                {
                    MethodInvoker method2 = null;
                    EodSummaryHelper info2 = new EodSummaryHelper();
                    info2.Owner = this;
                    string strText = symbols.Rows[i]["exch"].ToString().Trim();
                    if (object.Equals(strText, "NSE-CM"))
                    {
                        strText = "CASH";
                    }
                    if (object.Equals(strText, "NSE-FO"))
                    {
                        strText = "FNO";
                    }
                    if (object.Equals(strText, "FUTURE"))
                    {
                        strText = "FNO";
                    }
                    if (object.Equals(strText, "SPOTINDEX"))
                    {
                        strText = "FNO";
                    }
                    if (ht_EOD.ContainsKey(strText))
                    {
                        TimeWindow base8 = (TimeWindow)ht_EOD[strText];
                        if (base8.Start.Year != 1)
                        {
                            info2.ProfileName = symbols.Rows[i]["symbol"].ToString().Trim();
                            DateTime time2 = new DateTime(base8.Start.Year, base8.Start.Month, base8.Start.Day, 0, 0, 0);
                            DateTime time3 = new DateTime(base8.End.Year, base8.End.Month, base8.End.Day, 0, 0, 0);
                            info2.Table = this.FetchHistory(strText, info2.ProfileName, time2, time3);
                            if (info2.Table.Rows.Count > 0)
                            {
                                DataRowCollection rows3 = info2.Table.Rows;
                                string str3 = string.Empty;
                                int index = 0;
                                while (index < rows3.Count)
                                {
                                    DateTime time4 = Convert.ToDateTime(rows3[index]["FeedTime"]);
                                    double num4 = Convert.ToDouble(rows3[index]["closePrice"]);
                                    double num5 = Convert.ToDouble(rows3[index]["openPrice"]);
                                    double num6 = Convert.ToDouble(rows3[index]["highPrice"]);
                                    double num7 = Convert.ToDouble(rows3[index]["lowPrice"]);
                                    double num8 = Convert.ToDouble(rows3[index]["volumne"]);
                                    double num9 = 0.0;
                                    if (strText == "FNO")
                                    {
                                        try
                                        {
                                            num9 = Convert.ToDouble(rows3[index]["OI"]);
                                        }
                                        catch
                                        {
                                            num9 = 0.0;
                                        }
                                    }
                                    if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                    {
                                        str3 = string.Concat(new string[] { str3, info2.ProfileName, ",", time4.ToString("yyyy-MM-dd"), ",", num5.ToString(), ",", num6.ToString(), ",", num7.ToString(), ",", num4.ToString(), ",", num8.ToString(), ",", num9.ToString(), "\n" });
                                    }
                                    index++;
                                }
                                if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                {
                                    str3 = str3.Trim(new char[] { '\n' });
                                    string str5 = this.Config.AmibrokerFolderPath + "EodData.txt";
                                    using (StreamWriter writer2 = new StreamWriter(str5))
                                    {
                                        writer2.Write(str3);
                                    }
                                    Thread.Sleep(100);
                                    this.ImportFile(str5);
                                }
                            }
                            try
                            {
                                if (method2 == null)
                                {
                                    method2 = new MethodInvoker(info2.AppendEodSummary);
                                }
                                base.Invoke(method2);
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
            foreach (DictionaryEntry entry2 in ht_EOD)
            {
                MethodInvoker method4 = null;
                DictionaryJob _base = new DictionaryJob();
                _base.Owner = this;
                string key = (string)entry2.Key;
                TimeWindow obj3 = (TimeWindow)entry2.Value;
                _base.Symbol = key;
                if (object.Equals(key, "FNO"))
                {
                    _base.Symbol = "FUTURE";
                }
                if (this.watchListSymbols.Contains(key))
                {
                    if (method4 == null)
                    {
                        method4 = new MethodInvoker(_base.AppendSegmentStarted);
                    }
                    base.Invoke(method4);
                    ArrayList list = (ArrayList)this.watchListSymbols[key];
                    list.Sort();
                    for (int i = 0; i < list.Count; i++)
                    {
                        MethodInvoker method5 = null;
                        CompletedHelper _base2 = new CompletedHelper();
                        _base2.Started = _base;
                        _base2.ProfileName = (string)list[i];
                        DateTime time5 = new DateTime(obj3.Start.Year, obj3.Start.Month, obj3.Start.Day, 0, 0, 0);
                        DateTime time6 = new DateTime(obj3.End.Year, obj3.End.Month, obj3.End.Day, 0, 0, 0);
                        _base2.Table = this.FetchHistory(key, _base2.ProfileName, time5, time6);
                        if (_base2.Table.Rows.Count > 0)
                        {
                            string text2 = string.Empty;
                            string str8 = string.Empty;
                            for (int j = 0; j < _base2.Table.Rows.Count; j++)
                            {
                                DateTime time7 = Convert.ToDateTime(_base2.Table.Rows[j]["FeedTime"]);
                                double num12 = Convert.ToDouble(_base2.Table.Rows[j]["closePrice"]);
                                double num13 = Convert.ToDouble(_base2.Table.Rows[j]["openPrice"]);
                                double num14 = Convert.ToDouble(_base2.Table.Rows[j]["highPrice"]);
                                double num15 = Convert.ToDouble(_base2.Table.Rows[j]["lowPrice"]);
                                double num16 = Convert.ToDouble(_base2.Table.Rows[j]["volumne"]);
                                double num17 = 0.0;
                                if (key == "FNO")
                                {
                                    try
                                    {
                                        num17 = Convert.ToDouble(_base2.Table.Rows[j]["OI"]);
                                    }
                                    catch
                                    {
                                        num17 = 0.0;
                                    }
                                }
                                if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                                {
                                    str8 = string.Concat(new string[] { str8, _base2.ProfileName, ",", time7.ToString("yyyy-MM-dd"), ",", num13.ToString(), ",", num14.ToString(), ",", num15.ToString(), ",", num12.ToString(), ",", num16.ToString(), ",", num17.ToString(), "\n" });
                                }
                            }
                            if (this.saveCheckBox.Checked || this.appendCheckBox.Checked)
                            {
                                str8 = str8.Trim(new char[] { '\n' });
                                text2 = this.Config.AmibrokerFolderPath + "EodData.txt";
                                using (StreamWriter writer3 = new StreamWriter(text2))
                                {
                                    writer3.Write(str8);
                                }
                                Thread.Sleep(100);
                                this.ImportFile(text2);
                            }
                        }
                        try
                        {
                            if (method5 == null)
                            {
                                method5 = new MethodInvoker(_base2.AppendEodCompleted);
                            }
                            base.Invoke(method5);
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
            this.Config.Logger.Log(exception.Message, LogSeverity.LogSeverityError);
        }
        base.Invoke(new MethodInvoker(this.AppendEodFinished));
        this.isExporting = false;
    }
}
