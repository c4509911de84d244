/*
 * Drives the main window through its controls and private handlers: loading the masters, switching
 * market views, adding and removing grid rows, saving and reloading a watch list, and closing with
 * or without Save. Tests open the form with TestSupport.OpenMainForm so its load runs, then set
 * radio buttons or checkboxes, pump the message loop and read private fields by reflection.
 * Message boxes are caught by TestSupport.Dialogs or Answering, whose returned texts let a test
 * assert exactly which prompts appeared. Remove hides rows rather than deleting them, so
 * VisibleRows gives what a user would see.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class MainWindowTests
{
    static CheckedListBox SymbolList(MainForm form)
    {
        return (CheckedListBox)TestSupport.Get(form, "symbolListBox");
    }

    /// <summary>
    /// Lists the visible rows as exchange,symbol. The loop stops before the last grid row, and
    /// hidden rows are left out.
    /// </summary>
    static List<string> VisibleRows(MainForm form)
    {
        DataGridView grid = (DataGridView)TestSupport.Get(form, "symbolGrid");
        List<string> rows = new List<string>();
        for (int i = 0; i < grid.Rows.Count - 1; i++)
        {
            if (grid.Rows[i].Visible)
            {
                rows.Add(grid.Rows[i].Cells[0].Value + "," + grid.Rows[i].Cells[1].Value);
            }
        }
        return rows;
    }

    /// <summary>
    /// Checking the radio raises its change handler, and DoEvents lets queued UI work finish before
    /// the list is read.
    /// </summary>
    static void ShowView(MainForm form, string radio)
    {
        ((RadioButton)TestSupport.Get(form, radio)).Checked = true;
        Application.DoEvents();
    }

    [Fact]
    public void LoadFillsMastersEnablesMarketsAndRunsTheClock()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            // All seven master lists must be non-empty once the load has run.
            foreach (string list in new string[] { "mcxMasterSymbols", "cashMasterSymbols", "fnoMasterSymbols", "optionMasterSymbols", "currencyMasterSymbols", "ncdexMasterSymbols", "spotIndexMasterSymbols" })
            {
                Assert.NotEmpty((ArrayList)TestSupport.Get(form, list));
            }
            Assert.True(((RadioButton)TestSupport.Get(form, "spotIndexViewRadioButton")).Enabled);
            Assert.True(((CheckBox)TestSupport.Get(form, "appendCheckBox")).Enabled);
            TextBox clock = (TextBox)TestSupport.Get(form, "timeTextBox");
            // The clock is filled by a timer, so messages are pumped for up to 5 seconds until its
            // first text appears.
            Assert.True(TestSupport.WaitFor(delegate { return clock.Text.Length > 0; }, 5));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void ExpiredAccountLocksMonitoringAndTrialGetsItsLimit()
    {
        // With one measurement and expired set, both monitoring boxes must be disabled, and the
        // symbol limit must read 51.
        MainForm expired = TestSupport.OpenMainForm(TestSupport.NewConfig(), 1, true);
        try
        {
            Assert.False(((CheckBox)TestSupport.Get(expired, "appendCheckBox")).Enabled);
            Assert.False(((CheckBox)TestSupport.Get(expired, "saveCheckBox")).Enabled);
            Assert.Equal(51, TestSupport.Get(expired, "symbolLimit"));
        }
        finally
        {
            expired.Close();
        }
    }

    [Fact]
    public void EachViewShowsItsMasterAndKeepsItsChecks()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            // The two arrays pair up by index, each view radio with the master list it must show,
            // so their orders must match.
            string[] radios = { "cashViewRadioButton", "futuresViewRadioButton", "optionsViewRadioButton", "currencyViewRadioButton", "mcxViewRadioButton", "ncdexViewRadioButton", "spotIndexViewRadioButton" };
            string[] masters = { "cashMasterSymbols", "fnoMasterSymbols", "optionMasterSymbols", "currencyMasterSymbols", "mcxMasterSymbols", "ncdexMasterSymbols", "spotIndexMasterSymbols" };
            for (int i = 0; i < radios.Length; i++)
            {
                ShowView(form, radios[i]);
                ArrayList master = (ArrayList)TestSupport.Get(form, masters[i]);
                Assert.Equal(master.Count, SymbolList(form).Items.Count);
                // Cast is the ItemsExtensions helper at the end of this file; it turns the untyped
                // item collection into a list for Assert.Contains.
                Assert.Contains(master[0], SymbolList(form).Items.Cast());
            }

            ShowView(form, "cashViewRadioButton");
            // OnSymbolCheckChanged is called after SetItemChecked, as AddFirst does. Switching to
            // MCX and back then shows that checks are kept per view.
            SymbolList(form).SetItemChecked(1, true);
            TestSupport.Call(form, "OnSymbolCheckChanged", null, EventArgs.Empty);
            ShowView(form, "mcxViewRadioButton");
            Assert.Empty(SymbolList(form).CheckedItems);
            ShowView(form, "cashViewRadioButton");
            Assert.True(SymbolList(form).GetItemChecked(1));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void AddPutsCheckedSymbolsInTheGridWithTheirSubscriptions()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            // Two cash symbols then one MCX give 3 visible rows with MCX last, two entries in the
            // CASH subscriptions, and the first cash symbol followed by a comma in
            // GetCheckedSymbols' string.
            string first = TestSupport.AddFirst(form, "cashViewRadioButton", 2);
            TestSupport.AddFirst(form, "mcxViewRadioButton", 1);

            List<string> rows = VisibleRows(form);
            Assert.Equal(3, rows.Count);
            Assert.Contains("CASH," + first, rows);
            Assert.StartsWith("MCX,", rows[2]);
            Assert.Equal("Symbols: 3", ((Label)TestSupport.Get(form, "countLabel")).Text);
            Assert.Equal(2, ((ArrayList)((Hashtable)TestSupport.Get(form, "subscriptions"))["CASH"]).Count);
            Assert.Contains(first + ",", (string)TestSupport.Call(form, "GetCheckedSymbols", "CASH"));

            // UncheckAllItems is an event handler, hence the null sender and empty args.
            TestSupport.Call(form, "UncheckAllItems", null, EventArgs.Empty);
            Assert.Empty(SymbolList(form).CheckedItems);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void OverTheLimitWarnsAndAddsNothing()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            // A limit of 2 makes an Add of 3 too many. The only result is the limit message, and
            // no rows are added, not even the first two.
            TestSupport.Set(form, "symbolLimit", 2);
            List<string> shown = TestSupport.Dialogs(delegate { TestSupport.AddFirst(form, "cashViewRadioButton", 3); });
            Assert.Equal(new[] { TextValues.SymbolLimitMessage }, shown);
            Assert.Empty(VisibleRows(form));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void RemoveHidesTheSelectedRowsAfterConfirmingAndExportImportGivesTheRowsBack()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            // With an empty grid, Remove shows only the empty-symbol message.
            Assert.Equal(new[] { TextValues.EmptySymbolMessage }, TestSupport.Dialogs(delegate { TestSupport.Call(form, "RemoveSelectedRows", null, EventArgs.Empty); }));
            TestSupport.AddFirst(form, "cashViewRadioButton", 2);
            TestSupport.AddFirst(form, "ncdexViewRadioButton", 1);
            List<string> before = VisibleRows(form);
            string file = Path.GetTempFileName();
            // The list is saved before any removal, so it can bring the three rows back later.
            TestSupport.Call(form, "SaveWatchList", file);

            // Answering Cancel on the confirmation keeps all three rows.
            TestSupport.Answering("Cancel", delegate { TestSupport.Call(form, "RemoveSelectedRows", null, EventArgs.Empty); });
            Assert.Equal(3, VisibleRows(form).Count);
            DataGridView grid = (DataGridView)TestSupport.Get(form, "symbolGrid");
            grid.ClearSelection();
            // One selected cell is enough to mark row 1. Confirming hides it and leaves rows 0 and
            // 2.
            grid.Rows[1].Cells[1].Selected = true;
            Assert.Equal(new[] { TextValues.RemoveSymbolPrompt }, TestSupport.Dialogs(delegate { TestSupport.Call(form, "RemoveSelectedRows", null, EventArgs.Empty); }));
            Assert.Equal(new[] { before[0], before[2] }, VisibleRows(form));
            grid.SelectAll();
            TestSupport.Dialogs(delegate { TestSupport.Call(form, "RemoveSelectedRows", null, EventArgs.Empty); });
            Assert.Empty(VisibleRows(form));
            // Once every row is removed, the CASH subscriptions are gone too and GetCheckedSymbols
            // gives an empty string.
            Assert.Equal("", (string)TestSupport.Call(form, "GetCheckedSymbols", "CASH"));

            // Reloading restores the same rows in the same order. RemoveEmptyEntries keeps a
            // trailing comma from counting as a third CASH symbol.
            TestSupport.Call(form, "LoadWatchList", file);
            Assert.Equal(before, VisibleRows(form));
            Assert.Equal(2, ((string)TestSupport.Call(form, "GetCheckedSymbols", "CASH")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length);
        }
        finally
        {
            form.Close();
        }
    }

    /// <summary>
    /// Imports one nine-field quote line for symbol TEST, so the database folder has content for
    /// Close to save.
    /// </summary>
    static void ImportOneQuote(MainForm form, FeedConfig config)
    {
        string file = config.DataDirectory + "one.txt";
        File.WriteAllText(file, "TEST,20261210,10:00:00,1,2,0.5,1.5,100,0");
        TestSupport.Call(form, "ImportDatabaseFile", file);
    }

    [Fact]
    public void ClosingSavesTheBoxesAndTheDatabaseWhenSaveIsOn()
    {
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        ((CheckBox)TestSupport.Get(form, "saveCheckBox")).Checked = true;
        ((CheckBox)TestSupport.Get(form, "appendCheckBox")).Checked = true;
        ImportOneQuote(form, config);
        form.Close();
        // With both boxes on, Close writes 11, disconnects and leaves saved.txt in the database
        // folder.
        Assert.Equal("11", File.ReadAllText(config.DataDirectory + TextValues.CheckboxSettingsFileName));
        Assert.False((bool)TestSupport.Get(form, "isConnected"));
        Assert.True(File.Exists(Path.Combine(config.DataFolderPath, "saved.txt")));

        // A separate config with Save off: the import still writes TEST.txt, but Close writes no
        // saved.txt.
        FeedConfig other = TestSupport.NewConfig();
        MainForm unsaved = TestSupport.OpenMainForm(other);
        ((CheckBox)TestSupport.Get(unsaved, "saveCheckBox")).Checked = false;
        ImportOneQuote(unsaved, other);
        unsaved.Close();
        Assert.True(File.Exists(Path.Combine(other.DataFolderPath, "TEST.txt")));
        Assert.False(File.Exists(Path.Combine(other.DataFolderPath, "saved.txt")));
    }

    [Fact]
    public void DetailFormShowsTheSelectedGridSymbol()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            string symbol = TestSupport.AddFirst(form, "cashViewRadioButton");
            // Clicking column 1 of row 0 selects the symbol that OpenDetailForm then shows.
            TestSupport.Call(form, "OnSymbolGridCellClick", null, new DataGridViewCellEventArgs(1, 0));
            TestSupport.Call(form, "OpenDetailForm", null, EventArgs.Empty);
            Form detail = null;
            // The detail window is found among the open forms by its type, and its title must
            // contain the symbol.
            foreach (Form open in Application.OpenForms)
            {
                if (open is PathFileEditorForm)
                {
                    detail = open;
                }
            }
            Assert.NotNull(detail);
            Assert.Contains(symbol, detail.Text);
            detail.Close();
        }
        finally
        {
            form.Close();
        }
    }
}

/// <summary>
/// Copies a CheckedListBox's untyped item collection into a List&lt;object&gt;, for use with
/// xUnit's collection asserts.
/// </summary>
static class ItemsExtensions
{
    public static List<object> Cast(this CheckedListBox.ObjectCollection items)
    {
        List<object> list = new List<object>();
        foreach (object item in items)
        {
            list.Add(item);
        }
        return list;
    }
}
