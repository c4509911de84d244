/*
 * Tests the main window's live feed against the local feed server that TestSupport starts. Some
 * tests open the form so its load runs, add symbols through a view, and pump the message loop with
 * WaitFor until a background poll's ticks reach the grid, the export file and the per-symbol
 * database files. Other tests build a MainForm without showing it and call its private tick, grid
 * and encoding methods directly through reflection. Each test gets a fresh temporary folder from
 * NewConfig, so the files it checks are its own.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class FeedTests
{
    /// <summary>
    /// Fetches the grid afresh on each call, so a WaitFor loop sees cell values written after the
    /// poll.
    /// </summary>
    static DataGridViewRow Row(MainForm form, int index)
    {
        return ((DataGridView)TestSupport.Get(form, "symbolGrid")).Rows[index];
    }

    [Fact]
    public void MonitoringShowsTicksExportsThemAndStopsWhenBothBoxesAreOff()
    {
        // The culture is set before the form opens, so that the poll thread the form starts takes
        // it as its default.
        FeedConfig config = TestSupport.NewConfig();
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE"); // the poll's thread writes decimal commas
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            // A cash Add followed by an MCX Add makes rows 0 and 1 hold these two symbols in that
            // order, and the row checks below rely on that.
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            string mcx = TestSupport.AddFirst(form, "mcxViewRadioButton");
            CheckBox append = (CheckBox)TestSupport.Get(form, "appendCheckBox");
            CheckBox save = (CheckBox)TestSupport.Get(form, "saveCheckBox");
            // Checking Append is expected to have connected the feed by the time the Checked
            // change returns, because the flag is read at once without waiting.
            append.Checked = true;
            Assert.True((bool)TestSupport.Get(form, "isConnected"));

            // Cell 2 holds the price and cell 3 the tick's count. Both stay at zero until a polled
            // tick for that row arrives.
            Assert.True(TestSupport.WaitFor(delegate { return Convert.ToDouble(Row(form, 0).Cells[2].Value) > 0 && Convert.ToDouble(Row(form, 1).Cells[2].Value) > 0; }));
            Assert.True(Convert.ToInt32(Row(form, 0).Cells[3].Value) > 0);
            // A file named after the symbol appearing under DataFolderPath shows that the poll's
            // quotes were imported into the database.
            Assert.True(TestSupport.WaitFor(delegate { return File.Exists(Path.Combine(config.DataFolderPath, cash + ".txt")) && File.Exists(Path.Combine(config.DataFolderPath, mcx + ".txt")); }));
            // The export's first line starts with the cash symbol added first and has nine
            // comma-separated fields.
            Assert.StartsWith(cash + ",", File.ReadAllLines(config.DataDirectory + TextValues.ExportFileName)[0]);
            Assert.Equal(9, File.ReadAllLines(config.DataDirectory + TextValues.ExportFileName)[0].Split(',').Length);

            // With both boxes cleared, the form disconnects and writes the two box states as 0 or
            // 1 characters to the settings file.
            save.Checked = false;
            append.Checked = false;
            Assert.False((bool)TestSupport.Get(form, "isConnected"));
            Assert.Equal("00", File.ReadAllText(config.DataDirectory + TextValues.CheckboxSettingsFileName));

            save.Checked = true; // Save alone feeds again
            Assert.True((bool)TestSupport.Get(form, "isConnected"));
        }
        finally
        {
            // Resets the culture that other tests would otherwise inherit. Parallel runs are off
            // for the assembly, so no other test runs while it is German.
            CultureInfo.DefaultThreadCurrentCulture = null;
            form.Close();
        }
    }

    // One poll's export holds every symbol of the watch list: added in two Adds, an option before a cash Add, imported
    [Fact]
    public void RestoredSaveConnectsAndEveryWatchListSymbolIsPolledAndImported()
    {
        FeedConfig config = TestSupport.NewConfig();
        // The save-only settings are written before the form opens, so the load restores Save and
        // connects without any box being touched.
        File.WriteAllText(config.DataDirectory + TextValues.CheckboxSettingsFileName, TextValues.CheckboxSettingsSaveOnly);
        string watchList = config.DataDirectory + "watch.txt";
        // The watch list holds exchange,symbol lines. Loading it adds a symbol that no view Add
        // put in.
        File.WriteAllText(watchList, "NCDEX,DHANIYA25JANFUT");
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            Assert.True((bool)TestSupport.Get(form, "isConnected"));
            string option = TestSupport.AddFirst(form, "optionsViewRadioButton");
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            // A second cash Add of two items repeats the first symbol and brings in the list's
            // second item, which the next line reads.
            TestSupport.AddFirst(form, "cashViewRadioButton", 2);
            string second = (string)((CheckedListBox)TestSupport.Get(form, "symbolListBox")).Items[1];
            TestSupport.Call(form, "LoadWatchList", watchList);

            string[] symbols = { option, cash, second, "DHANIYA25JANFUT" };
            string export = config.DataDirectory + TextValues.ExportFileName;
            // The poll thread may be writing the export, so an IOException only means try again.
            // The leading newline lets every symbol, including the first line's, be matched at a
            // line start.
            Assert.True(TestSupport.WaitFor(delegate
            {
                try
                {
                    string polled = "\n" + File.ReadAllText(export);
                    return Array.TrueForAll(symbols, delegate (string symbol) { return polled.Contains("\n" + symbol + ","); });
                }
                catch (IOException)
                {
                    return false;
                }
            }));
            Assert.True(TestSupport.WaitFor(delegate { return Array.TrueForAll(symbols, delegate (string symbol) { return File.Exists(Path.Combine(config.DataFolderPath, symbol + ".txt")); }); }));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void SymbolListIsSentUrlEncoded()
    {
        // Built without Show, so the load never runs and no poll starts; only the private helper
        // is exercised.
        MainForm form = new MainForm(TestSupport.NewConfig(), DateTime.Now, TestSupport.AllMarkets, "", 1, "M", 2, false, null, true, true);
        string encoded = (string)TestSupport.Call(form, "EncodeSymbolList", "'M&M','TCS'");
        Assert.DoesNotContain("&", encoded);
        Assert.DoesNotContain("'", encoded);
        // Percent-encoding must remove every ampersand and quote yet decode back to exactly the
        // input string.
        Assert.Equal("'M&M','TCS'", Uri.UnescapeDataString(encoded));
        form.Dispose();
    }

    [Fact]
    public void TickFindsItsRowByExchangeAndSymbolAndColoursTheChange()
    {
        MainForm form = new MainForm(TestSupport.NewConfig(), DateTime.Now, TestSupport.AllMarkets, "", 1, "M", 2, false, null, true, true);
        // Two rows share symbol ABC on different exchanges, so the tick must match both fields:
        // row 1 (MCX) changes while row 0 (CASH) keeps its 0.
        TestSupport.Call(form, "AddOrShowGridRow", "CASH", "ABC");
        TestSupport.Call(form, "AddOrShowGridRow", "MCX", "ABC");
        DateTime now = DateTime.Now;
        // Fifth argument is the price shown with two decimals, seventh the count put in cell 3,
        // eighth the tick time; ProcessTick writes back into the last slot.
        object[] args = { 1, "MCX", "ABC", "EQ", 101.5, 1000.0, 5, now, 0.0 };
        TestSupport.Call(form, "ProcessTick", args);
        Assert.Equal("101.50", Row(form, 1).Cells[2].Value);
        Assert.Equal(5, Row(form, 1).Cells[3].Value);
        // Moving from the empty 0 to 101.5 counts as a rise, which colours the cell light blue.
        Assert.Equal(Color.LightBlue, Row(form, 1).Cells[2].Style.BackColor);
        Assert.Equal(0, Row(form, 0).Cells[2].Value);

        // The time moves on by one millisecond so the tick is not taken for a repeat. Falling from
        // 101.5 to 99.0 turns the cell pink.
        args = new object[] { 1, "MCX", "ABC", "EQ", 99.0, 1200.0, 3, now.AddMilliseconds(1), 0.0 };
        TestSupport.Call(form, "ProcessTick", args);
        Assert.Equal("99.00", Row(form, 1).Cells[2].Value);
        Assert.Equal(Color.Pink, Row(form, 1).Cells[2].Style.BackColor);
        form.Dispose();
    }

    [Fact]
    public void TicksOfOneMinuteUpdateOneCandleAndARepeatedTickIsSkipped()
    {
        MainForm form = new MainForm(TestSupport.NewConfig(), DateTime.Now, TestSupport.AllMarkets, "", 1, "M", 2, false, null, true, true);
        // Ticks 10, 20 and 30 seconds past this minute all fall into one candle, keyed by the
        // start of the next minute.
        DateTime minute = new DateTime(2026, 12, 10, 10, 15, 0);
        TestSupport.Call(form, "ProcessTick", new object[] { 1, "CASH", "ABC", "EQ", 100.0, 1000.0, 5, minute.AddSeconds(10), 0.0 });
        TestSupport.Call(form, "ProcessTick", new object[] { 1, "CASH", "ABC", "EQ", 104.0, 1300.0, 5, minute.AddSeconds(20), 0.0 });
        object[] last = { 1, "CASH", "ABC", "EQ", 97.0, 1500.0, 5, minute.AddSeconds(30), 0.0 };
        TestSupport.Call(form, "ProcessTick", last);
        TestSupport.Call(form, "ProcessTick", new object[] { 1, "CASH", "ABC", "EQ", 90.0, 1600.0, 5, minute.AddSeconds(30), 0.0 }); // the last tick's time again

        // Candles are held per exchange_symbol key, then per bar time.
        Hashtable candles = (Hashtable)((Hashtable)TestSupport.Get(form, "minuteCandles"))["CASH_ABC"];
        Assert.Single(candles);
        // Open 100 comes from the first tick, High 104 from the second, Low and Close 97 from the
        // third. The repeated-time tick at 90 never reaches the candle.
        Candle candle = (Candle)candles[minute.AddMinutes(1)];
        Assert.Equal(100.0, candle.Open);
        Assert.Equal(97.0, candle.Close);
        Assert.Equal(104.0, candle.High);
        Assert.Equal(97.0, candle.Low);
        // The third tick's slot receives 1500 minus the first tick's 1000, which is 500.
        Assert.Equal(500.0, (double)last[8]);
        form.Dispose();
    }
}
