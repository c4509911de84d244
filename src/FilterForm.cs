/*
 * A dialog that gathers checked segments, a symbol source, and either a date range or a day count.
 * RunExport turns them into a Hashtable keyed by each checkbox's Name. In range mode every checked
 * segment gets the same TimeWindow values; otherwise each gets a CursorPosition with the day
 * count. It then hands the table to MainForm.ExportEodFiles or MainForm.LoadQuotes on a new thread
 * and closes the dialog. OK is usable only when the caller passes outputEnabled as true.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

// End-of-day dialog: segments, symbol source, and a date range or a number of days.
public class FilterForm : Form
{
    /// <summary>
    /// The owner whose export methods the worker thread calls; the dialog keeps no other link to
    /// it.
    /// </summary>
    MainForm mainForm;
    internal CheckBox[] segmentCheckBoxes;
    internal ComboBox sourceComboBox;
    internal RadioButton dateRangeRadioButton;
    internal DateTimePicker fromDatePicker;
    internal DateTimePicker toDatePicker;
    internal RadioButton daysRadioButton;
    internal NumericUpDown daysUpDown;
    internal Button okButton;
    internal Button cancelButton;

    public FilterForm(MainForm owner, bool outputEnabled)
    {
        mainForm = owner;

        Label segmentsLabel = new Label();
        segmentsLabel.AutoSize = true;
        segmentsLabel.Location = new Point(12, 12);
        segmentsLabel.Text = "Segments:";
        Controls.Add(segmentsLabel);

        // Name = the segment key ExportEodFiles and LoadQuotes look up.
        string[] keys = new string[] { "CASH", "FNO", "NSECURR", "MCX", "NCDEX" };
        // Matched to keys by index, so both arrays must keep the same order and length.
        string[] captions = new string[] { "NSE Cash", "NSE Futures", "Currency", "MCX", "NCDEX" };
        segmentCheckBoxes = new CheckBox[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            CheckBox box = new CheckBox();
            box.AutoSize = true;
            // Three boxes per row, 110 pixels apart: i = 4 gives column 1 and row 1, that is (122,
            // 56).
            box.Location = new Point(12 + (i % 3) * 110, 32 + (i / 3) * 24);
            box.Name = keys[i];
            box.Text = captions[i];
            segmentCheckBoxes[i] = box;
            Controls.Add(box);
        }

        Label sourceLabel = new Label();
        sourceLabel.AutoSize = true;
        sourceLabel.Location = new Point(12, 92);
        sourceLabel.Text = "Symbols:";
        Controls.Add(sourceLabel);

        sourceComboBox = new ComboBox();
        sourceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        // DropDownList limits the choice to these strings, and index 0 is preselected, so
        // SelectedItem is never null when RunExport reads it.
        sourceComboBox.Items.AddRange(new object[] { "WatchList", "Default", "All" });
        sourceComboBox.SelectedIndex = 0;
        sourceComboBox.Location = new Point(122, 88);
        sourceComboBox.Size = new Size(120, 21);
        Controls.Add(sourceComboBox);

        dateRangeRadioButton = new RadioButton();
        dateRangeRadioButton.AutoSize = true;
        // Both radio buttons sit directly on the form, so WinForms treats them as one group;
        // date-range mode is the default.
        dateRangeRadioButton.Checked = true;
        dateRangeRadioButton.Location = new Point(12, 124);
        dateRangeRadioButton.Text = "Date range";
        Controls.Add(dateRangeRadioButton);

        fromDatePicker = new DateTimePicker();
        fromDatePicker.Format = DateTimePickerFormat.Short;
        fromDatePicker.Location = new Point(122, 122);
        fromDatePicker.Size = new Size(110, 20);
        // The default range runs from seven days before today through today.
        fromDatePicker.Value = DateTime.Today.AddDays(-7);
        Controls.Add(fromDatePicker);

        toDatePicker = new DateTimePicker();
        toDatePicker.Format = DateTimePickerFormat.Short;
        toDatePicker.Location = new Point(242, 122);
        toDatePicker.Size = new Size(110, 20);
        toDatePicker.Value = DateTime.Today;
        Controls.Add(toDatePicker);

        daysRadioButton = new RadioButton();
        daysRadioButton.AutoSize = true;
        daysRadioButton.Location = new Point(12, 156);
        daysRadioButton.Text = "Last days";
        Controls.Add(daysRadioButton);

        daysUpDown = new NumericUpDown();
        daysUpDown.Minimum = 2; // LoadQuotes fetches quotes for more than one day only
        daysUpDown.Maximum = 365;
        daysUpDown.Value = 5;
        daysUpDown.Location = new Point(122, 154);
        daysUpDown.Size = new Size(60, 20);
        Controls.Add(daysUpDown);

        okButton = new Button();
        // With outputEnabled false the dialog can still be opened, but the export cannot be
        // started from this button.
        okButton.Enabled = outputEnabled;
        okButton.Location = new Point(196, 192);
        okButton.Size = new Size(75, 25);
        okButton.Text = "OK";
        // The Thread that RunExport returns is discarded here.
        okButton.Click += delegate { RunExport(); };
        Controls.Add(okButton);

        cancelButton = new Button();
        cancelButton.Location = new Point(277, 192);
        cancelButton.Size = new Size(75, 25);
        cancelButton.Text = "Cancel";
        cancelButton.Click += delegate { Close(); };
        Controls.Add(cancelButton);

        // Enter triggers OK and Esc triggers Cancel.
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(364, 229);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "End-of-Day Data";
    }

    // Runs the export for the checked segments on its own thread, closes the dialog and returns the thread.
    internal Thread RunExport()
    {
        // A new table on every call. With no box checked it stays empty, and the thread is still
        // started with it.
        Hashtable segments = new Hashtable();
        string source = (string)sourceComboBox.SelectedItem;
        // All control values are read here on the UI thread. The worker receives only the table
        // and the source string, not the controls.
        bool byDate = dateRangeRadioButton.Checked;
        for (int i = 0; i < segmentCheckBoxes.Length; i++)
        {
            if (!segmentCheckBoxes[i].Checked)
                continue;
            if (byDate)
            {
                TimeWindow window = new TimeWindow();
                window.Start = fromDatePicker.Value;
                // Both ends are taken as the pickers show them; a From date after the To date is
                // passed on unchanged.
                window.End = toDatePicker.Value;
                segments[segmentCheckBoxes[i].Name] = window;
            }
            else
            {
                CursorPosition position = new CursorPosition();
                // The decimal value is cast to int; the control limits it to 2 through 365.
                position.Offset = (int)daysUpDown.Value;
                segments[segmentCheckBoxes[i].Name] = position;
            }
        }

        Thread worker;
        // The mode applies to all segments at once: ExportEodFiles receives only TimeWindow
        // values, LoadQuotes only CursorPosition values.
        if (byDate)
            worker = new Thread(delegate () { mainForm.ExportEodFiles(segments, source); });
        else
            worker = new Thread(delegate () { mainForm.LoadQuotes(segments, source); });
        // A new Thread is a foreground thread by default, so the process stays alive until the
        // export finishes.
        worker.Start();
        // The dialog closes without waiting; the worker only touches mainForm and the captured
        // locals.
        Close();
        // Returned so a caller can wait on it, for example with Join.
        return worker;
    }
}
