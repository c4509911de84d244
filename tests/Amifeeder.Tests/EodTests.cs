/*
 * Tests the end-of-day and quote export started from MainForm's order button. RunFilter opens
 * FilterForm through OpenOrderWindow, picks the segments, the source, and a date range or day
 * count, runs RunExport on its worker thread and waits for that thread to end. One local
 * HttpListener, started on first use, serves historyReply to every request. This lets a test make
 * history requests fail with 500 or return chosen rows. The tests check the activity lines, the
 * log file, the bar files, the isExporting flag, and the message boxes the order button shows
 * instead of opening the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class EodTests
{
    // Opens FilterForm through the order button, chooses segments, source and range or days, and runs it to the end
    static void RunFilter(MainForm form, string source, int days, params string[] segments)
    {
        TestSupport.Call(form, "OpenOrderWindow", null, EventArgs.Empty);
        FilterForm filter = null;
        // No break, so if several FilterForms are open, the last one in the list is used.
        foreach (Form open in Application.OpenForms)
        {
            if (open is FilterForm)
            {
                filter = (FilterForm)open;
            }
        }
        // A box is checked only if its Name is among the given segments, such as "CASH", "FNO" or
        // "MCX". Every other box is unchecked.
        foreach (CheckBox box in (CheckBox[])TestSupport.Get(filter, "segmentCheckBoxes"))
        {
            box.Checked = Array.IndexOf(segments, box.Name) > -1;
        }
        ((ComboBox)TestSupport.Get(filter, "sourceComboBox")).SelectedItem = source;
        ((RadioButton)TestSupport.Get(filter, days == 0 ? "dateRangeRadioButton" : "daysRadioButton")).Checked = true;
        ((DateTimePicker)TestSupport.Get(filter, "fromDatePicker")).Value = DateTime.Today.AddDays(-10);
        ((DateTimePicker)TestSupport.Get(filter, "toDatePicker")).Value = DateTime.Today;
        NumericUpDown daysUpDown = (NumericUpDown)TestSupport.Get(filter, "daysUpDown");
        // NumericUpDown throws when a value is below its Minimum, so 0 is raised to the minimum.
        // The value is unused in date-range mode anyway.
        daysUpDown.Value = Math.Max(days, daysUpDown.Minimum);
        // RunExport returns the worker thread. The export counts as finished only when that thread
        // has stopped, with a limit of 30 passed to WaitFor.
        Thread worker = (Thread)TestSupport.Call(filter, "RunExport");
        Assert.True(TestSupport.WaitFor(delegate { return !worker.IsAlive; }, 30));
        // Runs pending UI messages, so updates queued for the form's thread are applied before the
        // caller's asserts.
        Application.DoEvents();
    }

    static string historyReply; // null answers 500
    /// <summary>
    /// Set on first use and kept for the rest of the run, so every test in the class shares one
    /// listener and one port.
    /// </summary>
    static string historyHost;

    // A history server that answers every request with historyReply
    static string HistoryHost()
    {
        if (historyHost == null)
        {
            historyHost = "127.0.0.1:" + TestSupport.FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + historyHost + "/");
            listener.Start();
            // The loop never ends. It handles one request at a time and reads historyReply for
            // each, so a change a test makes applies to the next request.
            Thread server = new Thread(delegate ()
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    if (historyReply == null)
                    {
                        context.Response.StatusCode = 500;
                    }
                    else
                    {
                        byte[] body = Encoding.UTF8.GetBytes(historyReply);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    // Closing the response sends it, either the 500 status or the written body.
                    context.Response.Close();
                }
            });
            // As a background thread, the endless server loop does not keep the test process
            // alive.
            server.IsBackground = true;
            server.Start();
        }
        return historyHost;
    }

    [Fact]
    public void FailedHistoryIsLoggedAndABadRowStillEndsTheExport()
    {
        FeedConfig config = TestSupport.NewConfig();
        // Sends this form's history requests to the local listener instead of a real server.
        config.PrimaryHost = HistoryHost();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            historyReply = null;
            RunFilter(form, "WatchList", 0, "CASH");
            // A failed request still gives the symbol its count line, with 0 bars.
            Assert.Contains(string.Format(TextValues.SymbolCountLine, cash, 0), TestSupport.Activity(form));
            // The 500 has to show up in the log as an ERROR line.
            Assert.Contains(File.ReadAllLines(config.DataDirectory + "test.log"), delegate (string line) { return line.Contains(" ERROR ") && line.Contains("(500)"); });

            // One row has a null openPrice. The export must still end with the finished line and
            // clear isExporting.
            historyReply = "{\"data\":[{\"FeedTime\":\"2026-12-10\",\"openPrice\":null,\"highPrice\":1,\"lowPrice\":1,\"closePrice\":1,\"volumne\":1}]}";
            RunFilter(form, "WatchList", 0, "CASH");
            Assert.Equal(TextValues.EodFinished, TestSupport.Activity(form)[TestSupport.Activity(form).Count - 1]);
            Assert.False((bool)TestSupport.Get(form, "isExporting"));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void WatchListEndOfDayExportWritesEachSymbolsDailyBars()
    {
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            string future = TestSupport.AddFirst(form, "futuresViewRadioButton");
            RunFilter(form, "WatchList", 0, "CASH", "FNO");

            Assert.Equal(TextValues.EodWatchListStarted, TestSupport.Activity(form)[0]);
            Assert.Equal(TextValues.EodFinished, TestSupport.Activity(form)[TestSupport.Activity(form).Count - 1]);
            TestSupport.AssertImportedAndListed(form, config, cash);
            TestSupport.AssertImportedAndListed(form, config, future);
            Assert.False((bool)TestSupport.Get(form, "isExporting"));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void AllExportsEverySymbolOfTheSegmentsMaster()
    {
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            // The "All" source ignores the watch list, so each symbol in the MCX master list needs
            // its own file and list entry.
            RunFilter(form, "All", 0, "MCX");
            Assert.Equal(string.Format(TextValues.SegmentStarted, "MCX"), TestSupport.Activity(form)[0]);
            foreach (string symbol in (ArrayList)TestSupport.Get(form, "mcxMasterSymbols"))
            {
                TestSupport.AssertImportedAndListed(form, config, symbol);
            }
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void QuotesForADayCountWriteEachWatchListSymbol()
    {
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            RunFilter(form, "WatchList", 1, "CASH"); // the fewest days the dialog offers
            Assert.Equal(TextValues.QuotesWatchListStarted, TestSupport.Activity(form)[0]);
            // Index 2 means one line comes between the start line and the finished line, for the
            // single watch-list symbol.
            Assert.Equal(TextValues.QuotesFinished, TestSupport.Activity(form)[2]);
            TestSupport.AssertImportedAndListed(form, config, cash);
            // The one-day quote export is expected to write two bars for the symbol.
            Assert.Equal(2, TestSupport.JobBars(config, cash).Count);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void DefaultSymbolsComeFromTheRefusingDatabaseSoNothingIsExported()
    {
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            RunFilter(form, "Default", 0, "CASH");
            // Only the start and finished lines appear, because the default source gives no
            // symbols.
            Assert.Equal(new[] { TextValues.EodDefaultStarted, TextValues.EodFinished }, TestSupport.Activity(form));
            // Passes whether the data folder was never made or holds no .txt files.
            Assert.False(Directory.Exists(config.DataFolderPath) && Directory.GetFiles(config.DataFolderPath, "*.txt").Length > 0);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void OrderButtonRefusesWhileBusyForTrialsAndWithoutOutput()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            // Each refusal is checked in turn: first the busy flag, then login mode 1, then mode 2
            // with both output boxes unchecked. Each click shows exactly one message box and
            // nothing else.
            TestSupport.Set(form, "isExporting", true);
            Assert.Equal(new[] { TextValues.ExportBusyMessage }, TestSupport.Dialogs(delegate { TestSupport.Call(form, "OpenOrderWindow", null, EventArgs.Empty); }));
            TestSupport.Set(form, "isExporting", false);
            TestSupport.Set(form, "loginMode", 1);
            Assert.Equal(new[] { TextValues.ModeRestrictedMessage }, TestSupport.Dialogs(delegate { TestSupport.Call(form, "OpenOrderWindow", null, EventArgs.Empty); }));
            // Mode 2 clears the mode refusal, so only the missing output can cause the third
            // message.
            TestSupport.Set(form, "loginMode", 2);
            ((CheckBox)TestSupport.Get(form, "saveCheckBox")).Checked = false;
            ((CheckBox)TestSupport.Get(form, "appendCheckBox")).Checked = false;
            Assert.Equal(new[] { TextValues.NoOutputSelectedMessage }, TestSupport.Dialogs(delegate { TestSupport.Call(form, "OpenOrderWindow", null, EventArgs.Empty); }));
        }
        finally
        {
            form.Close();
        }
    }
}
