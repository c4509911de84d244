/*
 * Tests the backfill dialog by calling private handlers through TestSupport reflection helpers:
 * OpenDetailsWindow on MainForm opens a BackfillForm, and btnok_Click on it either starts a
 * backfill or shows a message box. Each test fills the watch list with AddFirst, sets fields on
 * the dialog, and checks the message boxes shown, the form's activity list and the bar files
 * written. The row-button test skips the dialog and runs one grid row's backfill through
 * OnSymbolGridCellClick. Every test closes the main form in a finally block, so a failed assert
 * does not leave a window open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class BackfillTests
{
    /// <summary>
    /// Calls the handler, then returns the first BackfillForm among Application.OpenForms. It
    /// returns null if the handler opened none, so the caller's next use of the dialog fails.
    /// </summary>
    static BackfillForm OpenBackfill(MainForm form)
    {
        TestSupport.Call(form, "OpenDetailsWindow", null, EventArgs.Empty);
        foreach (Form open in Application.OpenForms)
        {
            if (open is BackfillForm)
            {
                return (BackfillForm)open;
            }
        }
        return null;
    }

    [Fact]
    public void BackfillWritesEachWatchListSymbolsBarsAndListsThem()
    {
        // Each test builds its own config, so files written by one test are not seen by another.
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            string mcx = TestSupport.AddFirst(form, "mcxViewRadioButton");
            ComboBox days = (ComboBox)TestSupport.Get(form, "feedComboBox");
            // Three days of bars; the combo box is expected to drop back to its first entry once
            // the backfill ends.
            days.SelectedItem = "3";

            BackfillForm backfill = OpenBackfill(form);
            TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty);
            // The backfill finishes after the click returns, so the test polls the activity list
            // for the finished line instead of checking it at once.
            Assert.True(TestSupport.WaitFor(delegate { return TestSupport.Activity(form).Contains(TextValues.BackfillFinished); }));

            // The start line has to come first, ahead of any per-symbol lines.
            Assert.Equal(TextValues.BackfillStarted, TestSupport.Activity(form)[0]);
            TestSupport.AssertImportedAndListed(form, config, cash);
            TestSupport.AssertImportedAndListed(form, config, mcx);
            // Polled as well, because the reset comes after the finished line is added.
            Assert.True(TestSupport.WaitFor(delegate { return days.SelectedIndex == 0; }));
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void BackfillFormChecksIntervalsAndSegments()
    {
        // The extra argument 1 gives the trial limits asserted below: 400 days breaks the segment
        // limit of 365, and 20 days passes that limit but breaks the trial limit of 15.
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig(), 1);
        try
        {
            TestSupport.AddFirst(form, "cashViewRadioButton");
            BackfillForm backfill = OpenBackfill(form);
            ((TextBox)TestSupport.Get(backfill, "txtNseCashInterval")).Text = "400";
            List<string> shown = TestSupport.Dialogs(delegate { TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty); });
            Assert.StartsWith("Maximum allowed Time interval for this segment is 365", shown[0]);

            ((TextBox)TestSupport.Get(backfill, "txtNseCashInterval")).Text = "20";
            shown = TestSupport.Dialogs(delegate { TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty); });
            Assert.StartsWith("Maximum allowed Time interval for Trial License is 15", shown[0]);

            ((TextBox)TestSupport.Get(backfill, "txtNseCashInterval")).Text = "abc"; // not a number: the days box's interval
            ((TextBox)TestSupport.Get(backfill, "txtNseFutureInterval")).Text = "400";
            // The cash box now holds no number, so this message can only come from the futures
            // box's 400. This shows that the check reads the futures box too.
            shown = TestSupport.Dialogs(delegate { TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty); });
            Assert.StartsWith("Maximum allowed Time interval for this segment is 365", shown[0]);

            // Unchecks all seven segment boxes, so no segment is left to backfill.
            foreach (string box in new[] { "chkMcx", "chkCurrency", "chkNseCash", "chkNseFuture", "chkSpotIndex", "chkNcdex", "chkOptions" })
            {
                ((CheckBox)TestSupport.Get(backfill, box)).Checked = false;
            }
            shown = TestSupport.Dialogs(delegate { TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty); });
            Assert.StartsWith("Please select at least one exchange segment", shown[0]);
            Assert.False(backfill.IsDisposed); // left open to choose one
            backfill.Close();
        }
        finally
        {
            form.Close();
        }
    }

    // The account's other segments stay checked in the form, but disabled: they are not backfilled
    [Fact]
    public void SegmentsTheAccountLacksAreLeftOut()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig(), markets: "NSECASH");
        try
        {
            TestSupport.AddFirst(form, "cashViewRadioButton");
            BackfillForm backfill = OpenBackfill(form);
            // MCX is checked by default even though the account only has NSECASH.
            Assert.True(((CheckBox)TestSupport.Get(backfill, "chkMcx")).Checked);
            ((CheckBox)TestSupport.Get(backfill, "chkNseCash")).Checked = false;
            // With NSE cash unchecked, only segments the account lacks are still checked. They
            // count as none, so exactly one "select a segment" message is shown.
            List<string> shown = TestSupport.Dialogs(delegate { TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty); });
            Assert.StartsWith("Please select at least one exchange segment", Assert.Single(shown));
            backfill.Close();
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void NcdexIntervalIsReadFromItsOwnBox()
    {
        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            TestSupport.AddFirst(form, "cashViewRadioButton");
            BackfillForm backfill = OpenBackfill(form);
            ((CheckBox)TestSupport.Get(backfill, "chkNcdex")).Checked = true;
            ((TextBox)TestSupport.Get(backfill, "txtSpotIndexInterval")).Text = "1";
            ((TextBox)TestSupport.Get(backfill, "txtNcdexInterval")).Text = "400";
            // The spot index box holds a legal 1, so the 365-day message can only come from the
            // NCDEX box's 400.
            List<string> shown = TestSupport.Dialogs(delegate { TestSupport.Call(backfill, "btnok_Click", null, EventArgs.Empty); });
            Assert.StartsWith("Maximum allowed Time interval for this segment", shown[0]);
        }
        finally
        {
            form.Close();
        }
    }

    [Fact]
    public void RowButtonBackfillsThatRowAlone()
    {
        FeedConfig config = TestSupport.NewConfig();
        MainForm form = TestSupport.OpenMainForm(config);
        try
        {
            string cash = TestSupport.AddFirst(form, "cashViewRadioButton");
            string mcx = TestSupport.AddFirst(form, "mcxViewRadioButton");
            ((ComboBox)TestSupport.Get(form, "feedComboBox")).SelectedItem = "1";
            // The column index of the row's action button, used to simulate a click on that
            // button.
            int button = ((DataGridViewColumn)TestSupport.Get(form, "actionColumn")).Index;

            // Row 1 is the MCX symbol, because AddFirst added it second, after the cash symbol.
            TestSupport.Call(form, "OnSymbolGridCellClick", null, new DataGridViewCellEventArgs(button, 1));
            // Two activity lines are expected: the start line for that one symbol and one more
            // line.
            Assert.True(TestSupport.WaitFor(delegate { return TestSupport.Activity(form).Count == 2; }));

            Assert.Equal(string.Format(TextValues.SymbolStarted, mcx), TestSupport.Activity(form)[0]);
            TestSupport.AssertImportedAndListed(form, config, mcx);
            // No file for the cash symbol, so the button backfilled only its own row.
            Assert.False(File.Exists(Path.Combine(config.DataFolderPath, cash + ".txt")));
        }
        finally
        {
            form.Close();
        }
    }
}
