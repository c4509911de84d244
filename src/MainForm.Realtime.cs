using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class MainForm : System.Windows.Forms.Form
{
    private void LoadAndExportRecords(System.Collections.ArrayList markets)
    {
        string fourthSymbols = "";
        string secondSymbols = "";
        string firstSymbols = "";
        string thirdSymbols = "";
        string fifthSymbols = "";
        string sixthSymbols = "";
        string seventhSymbols = "";
        string eighthSymbols = "";

        int index = 0;
        string market;
        while (index < markets.Count)
        {
            market = (string)markets[index];
            if (market == TextValues.FirstMarket)
            {
                firstSymbols += (activeMarkets.IndexOf(TextValues.FirstMarketPermission) != -1) ? firstMarketSymbols : "";
            }
            else if (market == TextValues.SecondMarket)
            {
                secondSymbols += (activeMarkets.IndexOf(TextValues.SecondMarketPermission) != -1) ? secondMarketSymbols : "";
            }
            else if (market == TextValues.ThirdMarket)
            {
                thirdSymbols += (activeMarkets.IndexOf(TextValues.ThirdMarketPermission) != -1) ? ReportUrlFormat : "";
            }
            else if (market == TextValues.FourthMarket)
            {
                fourthSymbols += (activeMarkets.IndexOf(TextValues.FourthMarketPermission) != -1) ? fourthMarketSymbols : "";
            }
            else if (market == TextValues.FifthMarket)
            {
                fifthSymbols += (activeMarkets.IndexOf(TextValues.FifthMarketPermission) != -1) ? fifthMarketSymbols : "";
            }
            else if (market == TextValues.SixthMarket || market == TextValues.SixthMarketAlias)
            {
                sixthSymbols += (activeMarkets.IndexOf(TextValues.SixthMarketPermission) > -1 || activeMarkets.IndexOf(TextValues.SixthMarketAliasPermission) > -1) ? sixthMarketSymbols : "";
            }
            else if (market == TextValues.SeventhMarket)
            {
                seventhSymbols += (activeMarkets.IndexOf(TextValues.SeventhMarketPermission) != -1) ? seventhMarketSymbols : "";
            }
            else if (market == TextValues.EighthMarket)
            {
                eighthSymbols += (activeMarkets.IndexOf(TextValues.EighthMarketPermission) != -1) ? eighthMarketSymbols : "";
            }

            index = index + 1;
        }

        System.Data.DataTable records = new System.Data.DataTable();
        if (fourthSymbols != "" || fifthSymbols != "" || firstSymbols != "" || sixthSymbols != "")
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(string.Format(Config.DataServiceUrlFormat, Config.ServerAddress));
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            string body = (fourthSymbols != "") ? TextValues.FourthMarketParameter + EncodeSymbolList(fourthSymbols) : "";
            body += (fifthSymbols != "") ? TextValues.FifthMarketParameter + EncodeSymbolList(fifthSymbols) : "";
            body += (firstSymbols != "") ? TextValues.FirstMarketParameter + EncodeSymbolList(firstSymbols) : "";
            body += (sixthSymbols != "") ? TextValues.SixthMarketParameter + EncodeSymbolList(sixthSymbols) : "";
            body += TextValues.FirstRequestTokenParameter + requestToken;
            byte[] payload = encoding.GetBytes(body);

            System.Net.ServicePointManager.Expect100Continue = false;

            request.Method = TextValues.FirstRequestMethod;
            request.ContentType = TextValues.FirstRequestContentType;
            request.ContentLength = (long)payload.Length;
            using (System.IO.Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(payload, 0, payload.Length);
            }

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            string responseText = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
            response.Close();

            JObject json = JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new System.IO.StringReader(responseText))).ToString());
            records = JsonConvert.DeserializeObject<DataTable>(json[TextValues.FirstResponseDataKey].ToString());
        }

        if (thirdSymbols != "" || secondSymbols != "" || seventhSymbols != "" || eighthSymbols != "")
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(string.Format(Config.DataServiceUrlFormat, Config.ServerAddress));
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            string body = (secondSymbols != "") ? TextValues.SecondMarketParameter + EncodeSymbolList(secondSymbols) : "";
            body += (seventhSymbols != "") ? TextValues.SeventhMarketParameter + EncodeSymbolList(seventhSymbols) : "";
            body += (eighthSymbols != "") ? TextValues.EighthMarketParameter + EncodeSymbolList(eighthSymbols) : "";
            body += (thirdSymbols != "") ? TextValues.ThirdMarketParameter + EncodeSymbolList(thirdSymbols) : "";
            body += TextValues.SecondRequestTokenParameter + requestToken;
            byte[] payload = encoding.GetBytes(body);

            System.Net.ServicePointManager.Expect100Continue = false;

            request.Method = TextValues.SecondRequestMethod;
            request.ContentType = TextValues.SecondRequestContentType;
            request.ContentLength = (long)payload.Length;
            using (System.IO.Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(payload, 0, payload.Length);
            }

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            string responseText = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
            response.Close();

            JObject json = JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new System.IO.StringReader(responseText))).ToString());
            records.Merge(JsonConvert.DeserializeObject<DataTable>(json[TextValues.SecondResponseDataKey].ToString()));
        }

        if (records.Rows.Count > 0)
        {
            string exportText = string.Empty;

            foreach (DataRow row in records.Rows)
            {
                CultureInfo culture = CultureInfo.InvariantCulture;
                DateTime timestamp = Convert.ToDateTime(row[TextValues.TimestampColumn], culture);
                double tickResult = 0;
                float rate = 0;
                if (overrideRates.Contains(row[TextValues.OverrideRateKeyColumn].ToString()))
                {
                    rate = Convert.ToSingle(overrideRates[row[TextValues.OverrideRateLookupColumn].ToString()]);
                }
                else if (latestPrices.Contains(row[TextValues.LatestPriceKeyColumn].ToString()))
                {
                    rate = Convert.ToSingle(latestPrices[row[TextValues.LatestPriceLookupColumn].ToString()]);
                }

                if (row[TextValues.SegmentColumn].ToString() == TextValues.PreciseSegment)
                {
                    ProcessTick(Convert.ToInt32(row[TextValues.PreciseTokenColumn].ToString()), Convert.ToString(row[TextValues.PreciseExchangeColumn].ToString()), row[TextValues.PreciseSymbolColumn].ToString(), row[TextValues.PreciseSeriesColumn].ToString(), Math.Round(Convert.ToDouble(row[TextValues.PrecisePriceColumn].ToString()), 4), Convert.ToInt32(row[TextValues.PreciseQuantityColumn].ToString()), Convert.ToInt32(row[TextValues.PreciseInterestColumn].ToString()), timestamp, out tickResult);
                    if (saveCheckBox.Checked || appendCheckBox.Checked)
                    {
                        exportText = exportText + row[TextValues.PreciseExportSymbolColumn].ToString() + ","
                            + timestamp.ToString(TextValues.PreciseDateFormat) + ","
                            + timestamp.ToString(TextValues.PreciseTimeFormat) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseOpenColumn].ToString()), 4).ToString() + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseHighColumn].ToString()), 4).ToString() + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseLowColumn].ToString()), 4).ToString() + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseCloseColumn].ToString()), 4).ToString() + ","
                            + Convert.ToInt32(row[TextValues.PreciseVolumeColumn].ToString()) + ","
                            + rate + TextValues.PreciseLineEnd;
                    }
                }
                else
                {
                    ProcessTick(Convert.ToInt32(row[TextValues.StandardTokenColumn].ToString()), Convert.ToString(row[TextValues.StandardExchangeColumn].ToString()), row[TextValues.StandardSymbolColumn].ToString(), row[TextValues.StandardSeriesColumn].ToString(), Math.Round(Convert.ToDouble(row[TextValues.StandardPriceColumn].ToString()), 2), Convert.ToInt32(row[TextValues.StandardQuantityColumn].ToString()), Convert.ToInt32(row[TextValues.StandardInterestColumn].ToString()), timestamp, out tickResult);
                    if (saveCheckBox.Checked || appendCheckBox.Checked)
                    {
                        exportText = exportText + row[TextValues.StandardExportSymbolColumn].ToString() + ","
                            + timestamp.ToString(TextValues.StandardDateFormat) + ","
                            + timestamp.ToString(TextValues.StandardTimeFormat) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardOpenColumn].ToString()), 2).ToString() + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardHighColumn].ToString()), 2).ToString() + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardLowColumn].ToString()), 2).ToString() + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardCloseColumn].ToString()), 2).ToString() + ","
                            + Convert.ToInt32(row[TextValues.StandardVolumeColumn].ToString()) + ","
                            + rate + TextValues.StandardLineEnd;
                    }
                }

                System.Threading.Thread.Sleep(10);
            }

            if (saveCheckBox.Checked || appendCheckBox.Checked)
            {
                if (exportText != "")
                {
                    exportText = exportText.Trim('\n');
                    string exportPath = Config.DataDirectory;
                    exportPath = exportPath + TextValues.ExportFileName;
                    System.IO.File.WriteAllText(exportPath, exportText);
                    System.Threading.Thread.Sleep(100);

                    ImportDatabaseFile(exportPath);
                }
            }
        }
    }
    private string GetApplicationDirectory()
    {
        return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
    }
    private void AddOrShowGridRow(string symbol, string exchange)
    {
        string key = symbol + "_" + exchange;

        int rowIndex = 0;
        if (rowIndexes.Contains(key) == false)
        {
            symbolGrid.Rows.Add();
            rowIndex = symbolGrid.Rows.Count;
            rowIndex = rowIndex - 2;
            symbolGrid.Rows[rowIndex].Cells[0].Value = symbol;
            symbolGrid.Rows[rowIndex].Cells[1].Value = exchange;
            symbolGrid.Rows[rowIndex].Cells[2].Value = 0;
            symbolGrid.Rows[rowIndex].Cells[3].Value = 0;
            symbolGrid.Rows[rowIndex].Cells[4].Value = 0;
            symbolGrid.Rows[rowIndex].Cells[5].Value = TextValues.InitialRowStatus;
            rowIndexes.Add(key, rowIndex);
        }
        else
        {
            rowIndex = (int)rowIndexes[key];
        }

        if (rowFlags.Contains(key))
        {
            int flag = (int)rowFlags[key];
            if (flag == 0)
            {
                rowFlags[key] = 1;
                symbolGrid.Rows[rowIndex].Visible = true;
            }
        }
        else
        {
            rowFlags.Add(key, 1);
        }
    }
    private void LoadCheckboxSettings()
    {
        if (settingsLocked == false)
        {
            string path = Config.DataDirectory;
            path = path + TextValues.CheckboxSettingsFileName;
            string settings = TextValues.DefaultCheckboxSettings;
            settingsChanged = false;
            try
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(path))
                {
                    settings = reader.ReadToEnd();
                }

                if (settings != null)
                {
                    if (settings == TextValues.CheckboxSettingsNone)
                    {
                        saveCheckBox.Checked = false;
                        appendCheckBox.Checked = false;
                    }
                    else if (settings == TextValues.CheckboxSettingsAppendOnly)
                    {
                        saveCheckBox.Checked = false;
                        appendCheckBox.Checked = true;
                    }
                    else if (settings == TextValues.CheckboxSettingsSaveOnly)
                    {
                        saveCheckBox.Checked = true;
                        appendCheckBox.Checked = false;
                    }
                    else if (settings == TextValues.CheckboxSettingsBoth)
                    {
                        saveCheckBox.Checked = true;
                        appendCheckBox.Checked = true;
                    }
                }
            }
            catch
            {
                saveCheckBox.Checked = false;
                appendCheckBox.Checked = true;
            }
        }
        else
        {
            saveCheckBox.Checked = false;
            saveCheckBox.Enabled = false;
            appendCheckBox.Checked = false;
            appendCheckBox.Enabled = false;
        }
    }
    private void OnDefaultViewChanged(object sender, System.EventArgs e)
    {
        viewGroupBox.Text = TextValues.DefaultViewTitle;
        hiddenTabControl.TabPages[0].Text = TextValues.DefaultViewTabTitle;
        symbolListBox.Items.Clear();
        int itemIndex = 0;

        if (symbolsByView.Contains(TextValues.DefaultViewKey))
        {
            System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.DefaultViewLookupKey];

            int i = 0;
            while (i < symbols.Count)
            {
                string symbol = (string)symbols[i];
                symbolListBox.Items.Add(symbol, false);

                if (defaultViewSelections.Contains(symbol) == false)
                {
                    defaultViewSelections.Add(symbol, 0);
                }
                else
                {
                    int state = (int)defaultViewSelections[symbol];
                    if (state == 1)
                    {
                        symbolListBox.SetItemChecked(itemIndex, true);
                    }
                }

                itemIndex = itemIndex + 1;

                i = i + 1;
            }
        }
    }
    private void OnSecondViewChanged(object sender, System.EventArgs e)
    {
        if (secondViewRadioButton.Checked)
        {
            viewGroupBox.Text = TextValues.SecondViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.SecondViewTabTitle;
            symbolListBox.Items.Clear();
            int itemIndex = 0;

            if (symbolsByView.Contains(TextValues.SecondViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.SecondViewLookupKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (secondViewSelections.Contains(symbol) == false)
                    {
                        secondViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)secondViewSelections[symbol];
                        if (state == 1)
                        {
                            symbolListBox.SetItemChecked(itemIndex, true);
                        }
                    }

                    itemIndex = itemIndex + 1;

                    i = i + 1;
                }
            }
        }
    }
    private void OnThirdViewChanged(object sender, System.EventArgs e)
    {
        if (thirdViewRadioButton.Checked)
        {
            viewGroupBox.Text = TextValues.ThirdViewTitle;
            int itemIndex = 0;
            hiddenTabControl.TabPages[0].Text = TextValues.ThirdViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.ThirdViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.ThirdViewLookupKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (thirdViewSelections.Contains(symbol) == false)
                    {
                        thirdViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)thirdViewSelections[symbol];
                        if (state == 1)
                        {
                            symbolListBox.SetItemChecked(itemIndex, true);
                        }
                    }

                    itemIndex = itemIndex + 1;

                    i = i + 1;
                }
            }
        }
    }
    private void OnFourthViewChanged(object sender, System.EventArgs e)
    {
        if (fourthViewRadioButton.Checked)
        {
            int itemIndex = 0;
            viewGroupBox.Text = TextValues.FourthViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.FourthViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.FourthViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.FourthViewLookupKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (fourthViewSelections.Contains(symbol) == false)
                    {
                        fourthViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)fourthViewSelections[symbol];
                        if (state == 1)
                        {
                            symbolListBox.SetItemChecked(itemIndex, true);
                        }
                    }

                    itemIndex = itemIndex + 1;

                    i = i + 1;
                }
            }
        }
    }
    private void OnFifthViewChanged(object sender, System.EventArgs e)
    {
        if (fifthViewRadioButton.Checked)
        {
            viewGroupBox.Text = TextValues.FifthViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.FifthViewTabTitle;
            symbolListBox.Items.Clear();
            int itemIndex = 0;

            int i = 0;
            while (i < firstSymbolList.Count)
            {
                string listedSymbol = (string)firstSymbolList[i];
                if (firstSymbolMap.Contains(listedSymbol))
                {
                    int mappedValue = (int)firstSymbolMap[listedSymbol];

                    string symbol = listedSymbol;
                    symbolListBox.Items.Add(symbol, false);

                    if (fifthViewSelections.Contains(symbol) == false)
                    {
                        fifthViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)fifthViewSelections[symbol];
                        if (state == 1)
                        {
                            symbolListBox.SetItemChecked(itemIndex, true);
                        }
                    }

                    itemIndex = itemIndex + 1;
                }

                i = i + 1;
            }
        }
    }
    private void OnSixthViewChanged(object sender, System.EventArgs e)
    {
        if (sixthViewRadioButton.Checked)
        {
            int itemIndex = 0;
            viewGroupBox.Text = TextValues.SixthViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.SixthViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.SixthViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.SixthViewLookupKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (sixthViewSelections.Contains(symbol) == false)
                    {
                        sixthViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)sixthViewSelections[symbol];
                        if (state == 1)
                        {
                            symbolListBox.SetItemChecked(itemIndex, true);
                        }
                    }

                    itemIndex = itemIndex + 1;

                    i = i + 1;
                }
            }
        }
    }
    private void OnSeventhViewChanged(object sender, System.EventArgs e)
    {
        if (seventhViewRadioButton.Checked)
        {
            int itemIndex = 0;
            viewGroupBox.Text = TextValues.SeventhViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.SeventhViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.SeventhViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.SeventhViewLookupKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (seventhViewSelections.Contains(symbol) == false)
                    {
                        seventhViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)seventhViewSelections[symbol];
                        if (state == 1)
                        {
                            symbolListBox.SetItemChecked(itemIndex, true);
                        }
                    }

                    itemIndex = itemIndex + 1;

                    i = i + 1;
                }
            }
        }
    }
    private void InitializeCachesAndStartWorker()
    {
        if (firstMaster.Count <= 0)
        {
            firstMaster = LoadSymbolMaster(TextValues.FirstMasterName, ref firstSymbolMap, ref firstSymbolList);
        }

        if (secondMaster.Count <= 0)
        {
            secondMaster = LoadSymbolMaster(TextValues.SecondMasterName, ref secondSymbolMap, ref secondSymbolList);
        }

        if (thirdMaster.Count <= 0)
        {
            thirdMaster = LoadSymbolMaster(TextValues.ThirdMasterName, ref thirdSymbolMap, ref thirdSymbolList);
        }

        if (fourthMaster.Count <= 0)
        {
            fourthMaster = LoadSymbolMaster(TextValues.FourthMasterName, ref fourthSymbolMap, ref fourthSymbolList);
        }

        if (fifthMaster.Count <= 0)
        {
            fifthMaster = LoadSymbolMaster(TextValues.FifthMasterName, ref fifthSymbolMap, ref fifthSymbolList);
        }

        if (sixthMaster.Count <= 0)
        {
            sixthMaster = LoadSymbolMaster(TextValues.SixthMasterName, ref sixthSymbolMap, ref sixthSymbolList);
        }

        if (seventhMaster.Count <= 0)
        {
            seventhMaster = LoadSymbolMaster(TextValues.SeventhMasterName, ref seventhSymbolMap, ref seventhSymbolList);
        }

        StartRefreshTimer();
        System.Threading.ThreadStart worker = new System.Threading.ThreadStart(DispatchPendingActivity);
        System.Threading.Thread workerThread = new System.Threading.Thread(worker.Invoke);
        workerThread.Start();
    }
    private void SaveCheckboxSettings()
    {
        string path = Config.DataDirectory;
        path = path + TextValues.CheckboxSettingsSaveFileName;
        string settings = string.Empty;
        settings = settings + ((saveCheckBox.Checked == false) ? "0" : "1");
        settings = settings + ((appendCheckBox.Checked == false) ? "0" : "1");
        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path))
        {
            writer.Write(settings);
        }
    }
    private void SendNotificationToUi(string profileName, string notificationType, int fetchOption)
    {
        string prefix;
        string request;
        System.Windows.Forms.MethodInvoker completedInvoker = null;
        MainForm.StartedCompletedHelper helper = new MainForm.StartedCompletedHelper();
        helper.ProfileName = profileName;
        helper.Owner = this;
        if (helper.ProfileName == null)
        {
            return;
        }

        if (notificationType == TextValues.FirstNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.FirstNotificationPermission) == -1)
            {
                return;
            }

            notificationType = TextValues.FirstNotificationLabel;
        }
        else if (notificationType == TextValues.SecondNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.SecondNotificationPermission) == -1)
            {
                return;
            }

            notificationType = TextValues.SecondNotificationLabel;
        }
        else if (notificationType == TextValues.ThirdNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.ThirdNotificationPermission) == -1)
            {
                return;
            }
        }
        else if (notificationType == TextValues.FourthNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.FourthNotificationPermission) == -1)
            {
                return;
            }
        }
        else if (notificationType == TextValues.FifthNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.FifthNotificationPermission) > -1
                || activeMarkets.IndexOf(TextValues.FifthNotificationAltPermission) > -1)
            {
                notificationType = TextValues.FifthNotificationLabel;
            }
            else
            {
                return;
            }
        }
        else if (notificationType == TextValues.SixthNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.SixthNotificationPermission) == -1)
            {
                return;
            }

            notificationType = TextValues.SixthNotificationLabel;
        }
        else if (notificationType == TextValues.SeventhNotificationType)
        {
            if (activeMarkets.IndexOf(TextValues.SeventhNotificationPermission) == -1)
            {
                return;
            }
        }
        else if (notificationType == TextValues.EighthNotificationType
            && activeMarkets.IndexOf(TextValues.EighthNotificationPermission) == -1)
        {
            return;
        }

        string typeLabel = (notificationType == TextValues.RenamedNotificationType) ? TextValues.RenamedNotificationLabel : notificationType;

        prefix = Config.NotificationPrefix + typeLabel + TextValues.NotificationSeparator;
        request = prefix + helper.ProfileName;
        this.Invoke(new System.Windows.Forms.MethodInvoker(helper.AppendStartedLine));

        helper.Count = FetchSymbolList(request, fetchOption);
        try
        {
            if (completedInvoker == null)
            {
                completedInvoker = new System.Windows.Forms.MethodInvoker(helper.AppendCompletedRange);
            }

            this.Invoke(completedInvoker);
        }
        catch (System.Exception ex)
        {
            Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
        }
    }
    private void WatchStatusForMessage(string profileName)
    {
        string query = TextValues.StatusQueryStart + statusTable
                    + TextValues.StatusQueryFilter
                    + (profileName ?? string.Empty).Replace("'", "''")
                    + "'";

        while (statusWatchActive)
        {
            try
            {
                System.Data.DataTable result = DataAccess.GetTable(query, Config.StatusConnectionString);
                if (result.Rows.Count > 0)
                {
                    string status = result.Rows[0][TextValues.StatusColumn].ToString();
                    if (status == TextValues.StatusAlertValue)
                    {
                        System.Windows.Forms.MessageBox.Show(TextValues.StatusAlertMessage, TextValues.StatusAlertCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        statusWatchActive = false;
                    }
                }
            }
            catch (System.Exception)
            {
            }

            int delay = 60000;
            System.Threading.Thread.Sleep(delay);
        }
    }
    private void RefreshRateCacheLoop()
    {
        string query = TextValues.RateQuery;

        while (true)
        {
            try
            {
                System.Data.DataTable result = DataAccess.GetTable(query, Config.RateConnectionString);
                foreach (DataRow row in result.Rows)
                {
                    string symbol = row[TextValues.RateSymbolColumn].ToString();
                    double value = Convert.ToDouble(row[TextValues.RateValueColumn].ToString());
                    if (latestPrices.Contains(symbol))
                    {
                        latestPrices[symbol] = value;
                    }
                    else
                    {
                        latestPrices.Add(symbol, value);
                    }
                }
            }
            catch (System.Exception)
            {
            }

            System.Threading.Thread.Sleep(5000);
        }
    }
}
