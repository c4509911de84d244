/*
 * Fetches the latest market records from a data service, passes each one to ProcessTick, and can
 * write them to a CSV export that is then imported. Market views refill symbolListBox from
 * symbolsByView, or from the MCX master list, and each view keeps its own table of symbol check
 * states. activeMarkets gates which markets are fetched and which rows may be backfilled. The grid
 * tracks symbols through the rowIndexes and rowFlags tables. Two polling loops run until stopped:
 * one watches a status table, and one keeps latestPrices current as the fallback rate for exported
 * rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class MainForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Builds one symbol string per market from the requested names, then sends at most two POSTs
    /// to the same service URL. The first covers futures, options, cash and currency; the second
    /// covers MCX, NCDEX, spot index and option chain. A name not matched below is ignored. A name
    /// that repeats in the list appends its symbol list again.
    /// </summary>
    private void LoadAndExportRecords(System.Collections.ArrayList markets)
    {
        // An empty string means the market was not asked for, or its permission is missing from
        // activeMarkets. These checks decide which request is sent and which parameters its body
        // carries.
        string futuresSymbols = "";
        string mcxSymbols = "";
        string cashSymbols = "";
        string chainSymbols = "";
        string optionsSymbols = "";
        string currencySymbols = "";
        string ncdexSymbols = "";
        string spotIndexSymbols = "";

        int index = 0;
        string market;
        while (index < markets.Count)
        {
            market = (string)markets[index];
            if (market == TextValues.CashMarket)
            {
                cashSymbols += (activeMarkets.IndexOf(TextValues.CashMarketPermission) != -1) ? cashSymbolList : "";
            }
            else if (market == TextValues.McxMarket)
            {
                mcxSymbols += (activeMarkets.IndexOf(TextValues.McxMarketPermission) != -1) ? mcxSymbolList : "";
            }
            else if (market == TextValues.ChainMarket)
            {
                chainSymbols += (activeMarkets.IndexOf(TextValues.ChainMarketPermission) != -1) ? optionChainSymbolList : "";
            }
            else if (market == TextValues.FuturesMarket)
            {
                futuresSymbols += (activeMarkets.IndexOf(TextValues.FuturesMarketPermission) != -1) ? fnoSymbolList : "";
            }
            else if (market == TextValues.OptionsMarket)
            {
                optionsSymbols += (activeMarkets.IndexOf(TextValues.OptionsMarketPermission) != -1) ? optionSymbolList : "";
            }
            else if (market == TextValues.CurrencyMarket || market == TextValues.CurrencyMarketAlias)
            {
                // Currency is accepted under either market name, and either of two permissions
                // unlocks it.
                currencySymbols += (activeMarkets.IndexOf(TextValues.CurrencyMarketPermission) > -1 || activeMarkets.IndexOf(TextValues.CurrencyMarketAliasPermission) > -1) ? currencySymbolList : "";
            }
            else if (market == TextValues.NcdexMarket)
            {
                ncdexSymbols += (activeMarkets.IndexOf(TextValues.NcdexMarketPermission) != -1) ? ncdexSymbolList : "";
            }
            else if (market == TextValues.SpotIndexMarket)
            {
                spotIndexSymbols += (activeMarkets.IndexOf(TextValues.SpotIndexMarketPermission) != -1) ? spotIndexSymbolList : "";
            }

            index = index + 1;
        }

        // Starts as an empty table. If only the second request runs, Merge fills this empty table.
        // If neither runs, Rows.Count stays 0 and nothing below is processed or exported.
        System.Data.DataTable records = new System.Data.DataTable();
        if (futuresSymbols != "" || optionsSymbols != "" || cashSymbols != "" || currencySymbols != "")
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(string.Format(Config.DataServiceUrlFormat, Config.ServerAddress));
            // ASCIIEncoding turns any character above 0x7F into '?', so the body is sent as 7-bit
            // text.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            // Each non-empty market adds its parameter constant followed by its encoded list, and
            // the token parameter always comes last. For example, with only cash and currency set,
            // the body is cash parameter + cash list + currency parameter + currency list + token
            // parameter + requestToken.
            string body = (futuresSymbols != "") ? TextValues.FuturesMarketParameter + EncodeSymbolList(futuresSymbols) : "";
            body += (optionsSymbols != "") ? TextValues.OptionsMarketParameter + EncodeSymbolList(optionsSymbols) : "";
            body += (cashSymbols != "") ? TextValues.CashMarketParameter + EncodeSymbolList(cashSymbols) : "";
            body += (currencySymbols != "") ? TextValues.CurrencyMarketParameter + EncodeSymbolList(currencySymbols) : "";
            body += TextValues.RequestTokenParameter + requestToken;
            byte[] payload = encoding.GetBytes(body);

            // Turns off the 100-Continue handshake so the body goes out with the headers. This is
            // a process-wide ServicePointManager setting, not one per request.
            System.Net.ServicePointManager.Expect100Continue = false;

            request.Method = TextValues.PostMethod;
            request.ContentType = TextValues.FormContentType;
            // ContentLength must equal the number of bytes written below, or HttpWebRequest
            // rejects the request.
            request.ContentLength = (long)payload.Length;
            using (System.IO.Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(payload, 0, payload.Length);
            }

            // An error status code makes GetResponse throw a WebException. Nothing here catches
            // it, so it ends this method and reaches the caller.
            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            string responseText = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
            response.Close();

            // The response is deserialized to an object, turned back into JSON text, and parsed as
            // a JObject. The top level must be an object. If ResponseDataKey is absent, json[key]
            // is null and the ToString call throws.
            JObject json = JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new System.IO.StringReader(responseText))).ToString());
            // Replaces the empty table with the rows from the response's data array.
            records = JsonConvert.DeserializeObject<DataTable>(json[TextValues.ResponseDataKey].ToString());
        }

        if (chainSymbols != "" || mcxSymbols != "" || ncdexSymbols != "" || spotIndexSymbols != "")
        {
            // Same endpoint and request sequence as the first group, but with the MCX, NCDEX, spot
            // index and chain parameters.
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(string.Format(Config.DataServiceUrlFormat, Config.ServerAddress));
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            string body = (mcxSymbols != "") ? TextValues.McxMarketParameter + EncodeSymbolList(mcxSymbols) : "";
            body += (ncdexSymbols != "") ? TextValues.NcdexMarketParameter + EncodeSymbolList(ncdexSymbols) : "";
            body += (spotIndexSymbols != "") ? TextValues.SpotIndexMarketParameter + EncodeSymbolList(spotIndexSymbols) : "";
            body += (chainSymbols != "") ? TextValues.ChainMarketParameter + EncodeSymbolList(chainSymbols) : "";
            body += TextValues.RequestTokenParameter + requestToken;
            byte[] payload = encoding.GetBytes(body);

            System.Net.ServicePointManager.Expect100Continue = false;

            request.Method = TextValues.PostMethod;
            request.ContentType = TextValues.FormContentType;
            request.ContentLength = (long)payload.Length;
            using (System.IO.Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(payload, 0, payload.Length);
            }

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
            string responseText = new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd();
            response.Close();

            JObject json = JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new System.IO.StringReader(responseText))).ToString());
            // Merge appends these rows and adds any columns the first table lacks. With no primary
            // key set on either table, matching rows are not combined.
            records.Merge(JsonConvert.DeserializeObject<DataTable>(json[TextValues.ResponseDataKey].ToString()));
        }

        if (records.Rows.Count > 0)
        {
            // Collects one CSV line per row while a checkbox is ticked. The text is written as a
            // single file only after every row has been processed.
            string exportText = string.Empty;

            foreach (DataRow row in records.Rows)
            {
                // InvariantCulture keeps '.' as the decimal separator in the formatted numbers, so
                // commas appear only as field separators.
                CultureInfo culture = CultureInfo.InvariantCulture;
                DateTime timestamp = Convert.ToDateTime(row[TextValues.TimestampColumn], culture);
                double tickResult = 0;
                // The rate defaults to 0. An entry in overrideRates takes priority over
                // latestPrices, and the two tables are looked up through different key columns.
                float rate = 0;
                if (overrideRates.Contains(row[TextValues.OverrideRateKeyColumn].ToString()))
                {
                    rate = Convert.ToSingle(overrideRates[row[TextValues.OverrideRateKeyColumn].ToString()]);
                }
                else if (latestPrices.Contains(row[TextValues.LatestPriceKeyColumn].ToString()))
                {
                    rate = Convert.ToSingle(latestPrices[row[TextValues.LatestPriceKeyColumn].ToString()]);
                }

                // The segment decides which column set is read and the rounding: 4 decimals for
                // the precise segment, 2 otherwise. Math.Round rounds halves to even, so 0.125 at
                // 2 decimals gives 0.12, and 123.456789 gives 123.4568 or 123.46.
                if (row[TextValues.SegmentColumn].ToString() == TextValues.PreciseSegment)
                {
                    // A value that fails to convert throws here, which stops every remaining row
                    // and skips the export.
                    ProcessTick(Convert.ToInt32(row[TextValues.PreciseTokenColumn].ToString()), Convert.ToString(row[TextValues.PreciseExchangeColumn].ToString()), row[TextValues.PreciseSymbolColumn].ToString(), row[TextValues.PreciseSeriesColumn].ToString(), Math.Round(Convert.ToDouble(row[TextValues.PrecisePriceColumn].ToString()), 4), Convert.ToInt32(row[TextValues.PreciseQuantityColumn].ToString()), Convert.ToInt32(row[TextValues.PreciseInterestColumn].ToString()), timestamp, out tickResult);
                    if (saveCheckBox.Checked || appendCheckBox.Checked)
                    {
                        // Field order is symbol, date, time, open, high, low, close, volume and
                        // rate, followed by the segment's own line ending.
                        exportText = exportText + row[TextValues.PreciseExportSymbolColumn].ToString() + ","
                            + timestamp.ToString(TextValues.PreciseDateFormat) + ","
                            + timestamp.ToString(TextValues.PreciseTimeFormat) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseOpenColumn].ToString()), 4).ToString(culture) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseHighColumn].ToString()), 4).ToString(culture) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseLowColumn].ToString()), 4).ToString(culture) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.PreciseCloseColumn].ToString()), 4).ToString(culture) + ","
                            + Convert.ToInt32(row[TextValues.PreciseVolumeColumn].ToString()) + ","
                            + rate.ToString(culture) + TextValues.PreciseLineEnd;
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
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardOpenColumn].ToString()), 2).ToString(culture) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardHighColumn].ToString()), 2).ToString(culture) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardLowColumn].ToString()), 2).ToString(culture) + ","
                            + Math.Round(Convert.ToDouble(row[TextValues.StandardCloseColumn].ToString()), 2).ToString(culture) + ","
                            + Convert.ToInt32(row[TextValues.StandardVolumeColumn].ToString()) + ","
                            + rate.ToString(culture) + TextValues.StandardLineEnd;
                    }
                }

                // Pauses 10 ms per row, so 500 rows add at least 5 seconds to one call.
                System.Threading.Thread.Sleep(10);
            }

            if (saveCheckBox.Checked || appendCheckBox.Checked)
            {
                if (exportText != "")
                {
                    // Removes only '\n' characters at both ends, so the file has no trailing
                    // newline after its last line.
                    exportText = exportText.Trim('\n');
                    string exportPath = Config.DataDirectory;
                    exportPath = exportPath + TextValues.ExportFileName;
                    // WriteAllText replaces any earlier file, whichever checkbox is ticked. The
                    // file holds only this batch when it is imported.
                    System.IO.File.WriteAllText(exportPath, exportText);
                    System.Threading.Thread.Sleep(100);

                    ImportDatabaseFile(exportPath);
                }
            }
        }
    }
    /// <summary>
    /// Returns the folder that holds the running assembly file.
    /// </summary>
    private string GetApplicationDirectory()
    {
        return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
    }
    /// <summary>
    /// Keys grid rows by exchange + "_" + symbol. A new key adds a grid row with zeroed values and
    /// records its index. A known key reuses the stored index. In rowFlags, 0 marks a hidden row,
    /// which is made visible and set to 1. Any other stored flag value is left alone.
    /// </summary>
    private void AddOrShowGridRow(string exchange, string symbol)
    {
        string key = exchange + "_" + symbol;

        int rowIndex = 0;
        if (rowIndexes.Contains(key) == false)
        {
            symbolGrid.Rows.Add();
            rowIndex = symbolGrid.Rows.Count;
            // The new row is taken to be the second-to-last row, which holds while the grid keeps
            // its blank new-record row last. For example, a Count of 5 after Add gives index 3.
            rowIndex = rowIndex - 2;
            symbolGrid.Rows[rowIndex].Cells[0].Value = exchange;
            symbolGrid.Rows[rowIndex].Cells[1].Value = symbol;
            symbolGrid.Rows[rowIndex].Cells[2].Value = 0;
            symbolGrid.Rows[rowIndex].Cells[3].Value = 0;
            symbolGrid.Rows[rowIndex].Cells[4].Value = 0;
            symbolGrid.Rows[rowIndex].Cells[5].Value = TextValues.InitialRowStatus;
            // Stored indexes are reused on later calls. They point at the right row only while no
            // earlier row is removed or re-sorted.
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
            // A key that is new to rowFlags gets 1 without touching Visible, because a freshly
            // added grid row is already shown.
            rowFlags.Add(key, 1);
        }
    }
    /// <summary>
    /// When settingsLocked is set, both checkboxes are unchecked and disabled, and the file is not
    /// read. Otherwise the whole file is compared exactly with four constants, and any other
    /// content leaves the checkboxes as they were.
    /// </summary>
    private void LoadCheckboxSettings()
    {
        if (settingsLocked == false)
        {
            string path = Config.DataDirectory;
            path = path + TextValues.CheckboxSettingsFileName;
            string settings = TextValues.DefaultCheckboxSettings;
            // Cleared before any checkbox is changed below.
            settingsChanged = false;
            try
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(path))
                {
                    settings = reader.ReadToEnd();
                }

                if (settings != null)
                {
                    // The match is exact, so extra whitespace or a trailing newline in the file
                    // matches none of the four constants.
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
                // If the file cannot be opened or read, save is turned off and append is turned
                // on.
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
    /// <summary>
    /// Fills the list with cash symbols, unchecked at first. A symbol whose stored state is 1 is
    /// checked again, and an unseen symbol is stored with state 0. This handler does not check any
    /// radio button. If the cash key is missing, the list is left empty.
    /// </summary>
    private void OnCashViewChanged(object sender, System.EventArgs e)
    {
        viewGroupBox.Text = TextValues.CashViewTitle;
        hiddenTabControl.TabPages[0].Text = TextValues.CashViewTabTitle;
        symbolListBox.Items.Clear();
        // Tracks the list box position. It advances with i here because every symbol is added.
        int itemIndex = 0;

        if (symbolsByView.Contains(TextValues.CashViewKey))
        {
            System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.CashViewKey];

            int i = 0;
            while (i < symbols.Count)
            {
                string symbol = (string)symbols[i];
                symbolListBox.Items.Add(symbol, false);

                // Hashtable.Add throws on an existing key, which is why Contains is checked first.
                // A symbol listed twice appears twice, and both copies share one state.
                if (cashViewSelections.Contains(symbol) == false)
                {
                    cashViewSelections.Add(symbol, 0);
                }
                else
                {
                    int state = (int)cashViewSelections[symbol];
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
    /// <summary>
    /// Does anything only while futuresViewRadioButton is checked, so a call made as the button
    /// turns off leaves the list unchanged.
    /// </summary>
    private void OnFuturesViewChanged(object sender, System.EventArgs e)
    {
        if (futuresViewRadioButton.Checked)
        {
            viewGroupBox.Text = TextValues.FuturesViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.FuturesViewTabTitle;
            symbolListBox.Items.Clear();
            int itemIndex = 0;

            if (symbolsByView.Contains(TextValues.FuturesViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.FuturesViewKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    // The same state table is read on every return to this view, so checks made
                    // earlier are restored here.
                    if (futuresViewSelections.Contains(symbol) == false)
                    {
                        futuresViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)futuresViewSelections[symbol];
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
    /// <summary>
    /// Same refill as the futures view, but using optionsViewSelections and the options key, and
    /// only while its radio button is checked.
    /// </summary>
    private void OnOptionsViewChanged(object sender, System.EventArgs e)
    {
        if (optionsViewRadioButton.Checked)
        {
            viewGroupBox.Text = TextValues.OptionsViewTitle;
            int itemIndex = 0;
            hiddenTabControl.TabPages[0].Text = TextValues.OptionsViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.OptionsViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.OptionsViewKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (optionsViewSelections.Contains(symbol) == false)
                    {
                        optionsViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)optionsViewSelections[symbol];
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
    /// <summary>
    /// Currency symbols come from symbolsByView under CurrencyViewKey, and their check states from
    /// currencyViewSelections.
    /// </summary>
    private void OnCurrencyViewChanged(object sender, System.EventArgs e)
    {
        if (currencyViewRadioButton.Checked)
        {
            int itemIndex = 0;
            viewGroupBox.Text = TextValues.CurrencyViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.CurrencyViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.CurrencyViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.CurrencyViewKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (currencyViewSelections.Contains(symbol) == false)
                    {
                        currencyViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)currencyViewSelections[symbol];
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
    /// <summary>
    /// Lists MCX master symbols in master order, but only those that also appear in mcxTokens.
    /// itemIndex advances only for added symbols: with master [A, B, C] and B missing from
    /// mcxTokens, A goes to 0 and C to 1.
    /// </summary>
    private void OnMcxViewChanged(object sender, System.EventArgs e)
    {
        if (mcxViewRadioButton.Checked)
        {
            viewGroupBox.Text = TextValues.McxViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.McxViewTabTitle;
            symbolListBox.Items.Clear();
            int itemIndex = 0;

            int i = 0;
            while (i < mcxMasterSymbols.Count)
            {
                string listedSymbol = (string)mcxMasterSymbols[i];
                if (mcxTokens.Contains(listedSymbol))
                {
                    int mappedValue = (int)mcxTokens[listedSymbol];

                    string symbol = listedSymbol;
                    symbolListBox.Items.Add(symbol, false);

                    if (mcxViewSelections.Contains(symbol) == false)
                    {
                        mcxViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)mcxViewSelections[symbol];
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
    /// <summary>
    /// Refills the list for the NCDEX view while its radio button is checked. Symbols that are new
    /// here start unchecked with state 0.
    /// </summary>
    private void OnNcdexViewChanged(object sender, System.EventArgs e)
    {
        if (ncdexViewRadioButton.Checked)
        {
            int itemIndex = 0;
            viewGroupBox.Text = TextValues.NcdexViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.NcdexViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.NcdexViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.NcdexViewKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (ncdexViewSelections.Contains(symbol) == false)
                    {
                        ncdexViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)ncdexViewSelections[symbol];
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
    /// <summary>
    /// Spot index view: titles, list and check states come from the spot index key and
    /// spotIndexViewSelections.
    /// </summary>
    private void OnSpotIndexViewChanged(object sender, System.EventArgs e)
    {
        if (spotIndexViewRadioButton.Checked)
        {
            int itemIndex = 0;
            viewGroupBox.Text = TextValues.SpotIndexViewTitle;
            hiddenTabControl.TabPages[0].Text = TextValues.SpotIndexViewTabTitle;
            symbolListBox.Items.Clear();

            if (symbolsByView.Contains(TextValues.SpotIndexViewKey))
            {
                System.Collections.ArrayList symbols = (System.Collections.ArrayList)symbolsByView[TextValues.SpotIndexViewKey];

                int i = 0;
                while (i < symbols.Count)
                {
                    string symbol = (string)symbols[i];
                    symbolListBox.Items.Add(symbol, false);

                    if (spotIndexViewSelections.Contains(symbol) == false)
                    {
                        spotIndexViewSelections.Add(symbol, 0);
                    }
                    else
                    {
                        int state = (int)spotIndexViewSelections[symbol];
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
    /// <summary>
    /// Loads each symbol master only while its by-token table is empty, so later calls skip loaded
    /// masters. LoadSymbolMaster returns that table and fills the token table and master symbol
    /// list through ref. Every call starts the refresh timer and a new worker thread.
    /// </summary>
    private void InitializeCachesAndStartWorker()
    {
        if (mcxSymbolsByToken.Count <= 0)
        {
            mcxSymbolsByToken = LoadSymbolMaster(TextValues.McxMasterName, ref mcxTokens, ref mcxMasterSymbols);
        }

        if (cashSymbolsByToken.Count <= 0)
        {
            cashSymbolsByToken = LoadSymbolMaster(TextValues.CashMasterName, ref cashTokens, ref cashMasterSymbols);
        }

        if (fnoSymbolsByToken.Count <= 0)
        {
            fnoSymbolsByToken = LoadSymbolMaster(TextValues.FnoMasterName, ref fnoTokens, ref fnoMasterSymbols);
        }

        if (optionSymbolsByToken.Count <= 0)
        {
            optionSymbolsByToken = LoadSymbolMaster(TextValues.OptionsMasterName, ref optionTokens, ref optionMasterSymbols);
        }

        if (currencySymbolsByToken.Count <= 0)
        {
            currencySymbolsByToken = LoadSymbolMaster(TextValues.CurrencyMasterName, ref currencyTokens, ref currencyMasterSymbols);
        }

        if (ncdexSymbolsByToken.Count <= 0)
        {
            ncdexSymbolsByToken = LoadSymbolMaster(TextValues.NcdexMasterName, ref ncdexTokens, ref ncdexMasterSymbols);
        }

        if (spotIndexSymbolsByToken.Count <= 0)
        {
            spotIndexSymbolsByToken = LoadSymbolMaster(TextValues.SpotIndexMasterName, ref spotIndexTokens, ref spotIndexMasterSymbols);
        }

        StartRefreshTimer();
        System.Threading.ThreadStart worker = new System.Threading.ThreadStart(DispatchPendingActivity);
        // A new Thread defaults to a foreground thread, so while DispatchPendingActivity runs it
        // keeps the process from exiting.
        System.Threading.Thread workerThread = new System.Threading.Thread(worker.Invoke);
        workerThread.Start();
    }
    /// <summary>
    /// Writes two characters, save state then append state, with '1' meaning checked. For example,
    /// save on and append off gives "10". The StreamWriter replaces the file's contents, and
    /// settingsLocked is not consulted here.
    /// </summary>
    private void SaveCheckboxSettings()
    {
        string path = Config.DataDirectory;
        path = path + TextValues.CheckboxSettingsFileName;
        string settings = string.Empty;
        settings = settings + ((saveCheckBox.Checked == false) ? "0" : "1");
        settings = settings + ((appendCheckBox.Checked == false) ? "0" : "1");
        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path))
        {
            writer.Write(settings);
        }
    }
    /// <summary>
    /// Returns silently when the symbol is null or the row's market permission is missing from
    /// activeMarkets. Cash, futures, currency and options replace exchange with their label. MCX,
    /// NCDEX, spot index and unmatched types keep it. The started line is posted to the UI thread,
    /// then FetchSymbolList runs on this thread and blocks it. Its count is stored in helper before
    /// the completed line is posted.
    /// </summary>
    private void BackfillRow(string symbol, string exchange, int days)
    {
        string prefix;
        string request;
        System.Windows.Forms.MethodInvoker completedInvoker = null;
        MainForm.StartedCompletedHelper helper = new MainForm.StartedCompletedHelper();
        helper.ProfileName = symbol;
        helper.Owner = this;
        // ProfileName was just set from symbol, so this returns exactly when symbol is null.
        if (helper.ProfileName == null)
        {
            return;
        }

        if (exchange == TextValues.CashRowBackfillType)
        {
            if (activeMarkets.IndexOf(TextValues.CashRowBackfillPermission) == -1)
            {
                return;
            }

            exchange = TextValues.CashRowBackfillLabel;
        }
        else if (exchange == TextValues.FuturesRowBackfillType)
        {
            if (activeMarkets.IndexOf(TextValues.FuturesRowBackfillPermission) == -1)
            {
                return;
            }

            exchange = TextValues.FuturesRowBackfillLabel;
        }
        else if (exchange == TextValues.McxRowBackfillType)
        {
            if (activeMarkets.IndexOf(TextValues.McxRowBackfillPermission) == -1)
            {
                return;
            }
        }
        else if (exchange == TextValues.NcdexRowBackfillType)
        {
            if (activeMarkets.IndexOf(TextValues.NcdexRowBackfillPermission) == -1)
            {
                return;
            }
        }
        else if (exchange == TextValues.CurrencyRowBackfillType)
        {
            // Currency passes with either of two permissions. Without both, the method returns
            // before any request is made.
            if (activeMarkets.IndexOf(TextValues.CurrencyRowBackfillPermission) > -1
                || activeMarkets.IndexOf(TextValues.CurrencyRowBackfillAltPermission) > -1)
            {
                exchange = TextValues.CurrencyRowBackfillLabel;
            }
            else
            {
                return;
            }
        }
        else if (exchange == TextValues.OptionsRowBackfillType)
        {
            if (activeMarkets.IndexOf(TextValues.OptionsRowBackfillPermission) == -1)
            {
                return;
            }

            exchange = TextValues.OptionsRowBackfillLabel;
        }
        else if (exchange == TextValues.SpotIndexRowBackfillType)
        {
            if (activeMarkets.IndexOf(TextValues.SpotIndexRowBackfillPermission) == -1)
            {
                return;
            }
        }
        else if (exchange == TextValues.CurrencyAliasRowBackfillType
            && activeMarkets.IndexOf(TextValues.CurrencyAliasRowBackfillPermission) == -1)
        {
            return;
        }

        // Only RenamedRowBackfillType is swapped for another label. This test sees exchange after
        // any relabeling above.
        string typeLabel = (exchange == TextValues.RenamedRowBackfillType) ? TextValues.RenamedRowBackfillLabel : exchange;

        prefix = Config.NotificationPrefix + typeLabel + TextValues.RowBackfillSeparator;
        request = prefix + helper.ProfileName;
        // Invoke waits until the UI thread has run AppendStartedLine. An exception raised there,
        // or by FetchSymbolList, is not caught by this method.
        this.Invoke(new System.Windows.Forms.MethodInvoker(helper.AppendStartedLine));

        helper.Count = FetchSymbolList(request, days);
        try
        {
            if (completedInvoker == null)
            {
                completedInvoker = new System.Windows.Forms.MethodInvoker(helper.AppendCompletedRange);
            }

            // Only an exception from this completion call is logged instead of being thrown.
            this.Invoke(completedInvoker);
        }
        catch (System.Exception ex)
        {
            Config.Logger.Log(ex.Message, LogSeverity.LogSeverityError);
        }
    }
    /// <summary>
    /// The query is built once. A null machine code becomes empty, and each single quote is
    /// doubled, so ab'c goes in as ab''c. Only the first result row is read. The loop ends after
    /// statusWatchActive is cleared, checked once per pass.
    /// </summary>
    private void WatchStatusForMessage(string machineCode)
    {
        string query = TextValues.StatusQueryStart + statusTable
                    + TextValues.StatusQueryFilter
                    + (machineCode ?? string.Empty).Replace("'", "''")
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
                        // The message box blocks this loop until it is dismissed. The flag is
                        // cleared afterwards, so the alert appears once per watch.
                        System.Windows.Forms.MessageBox.Show(TextValues.StatusAlertMessage, TextValues.StatusAlertCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        statusWatchActive = false;
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // 60000 ms gives one poll per minute. Clearing the flag from elsewhere takes effect
            // within that wait plus one query.
            int delay = 60000;
            System.Threading.Thread.Sleep(delay);
        }
    }
    /// <summary>
    /// Never returns, so it needs a thread of its own. Every 5 seconds it copies symbol/value pairs
    /// into latestPrices, which LoadAndExportRecords uses when no override rate exists. Symbols the
    /// query no longer returns keep their last value.
    /// </summary>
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
                    // A value that cannot be converted throws and ends this pass. Rows already
                    // copied stay updated, and later rows wait for the next pass.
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

            // Sleeps 5 s between passes, including after a failed query.
            System.Threading.Thread.Sleep(5000);
        }
    }
}
