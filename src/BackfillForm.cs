/*
 * Shows a dialog where the user picks exchange segments to backfill and an interval in minutes for
 * each, then starts the backfill on a worker thread. The constructor enables only the segments
 * named in a comma-separated list and fills every interval box with one default. On Proceed,
 * btnok_Click checks each enabled, ticked segment against MaxInterval and, for a trial licence, a
 * fixed trial cap. It collects the results in a Hashtable keyed by Instrument and hands them to
 * MainForm.RefreshSymbols. Cancel instead resets the combo box the caller passed in.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public class BackfillForm : Form
{
    /// <summary>
    /// Hides the inherited Form.Owner property; inside this class it is the MainForm whose
    /// RefreshSymbols receives the chosen intervals, not the WinForms owner window.
    /// </summary>
    public MainForm Owner;
    /// <summary>
    /// Default interval in minutes: the constructor writes it into every interval box, and it
    /// replaces any box text that does not parse as an integer.
    /// </summary>
    int interval = 1;
    /// <summary>
    /// 1 titles the dialog RT Data Backfill, 2 titles it Current Day Backfill and disables the
    /// interval boxes, and any other value keeps the designer title; it is passed unchanged to
    /// RefreshSymbols.
    /// </summary>
    int backfillMode = -1;
    /// <summary>
    /// When 1, btnok_Click also rejects intervals above Interval_TrialLicense; any other value
    /// skips that check.
    /// </summary>
    int TrialLicense;
    /// <summary>
    /// Upper limit for every segment's interval; the constructor argument always replaces the 180
    /// initializer.
    /// </summary>
    int MaxInterval = 180;
    int Interval_TrialLicense = 15;
    /// <summary>
    /// Matching lower-cases each comma-separated piece but does not trim it, so "mcx, nsecash"
    /// enables MCX only, because " nsecash" matches no name.
    /// </summary>
    public string Exchanges = "";

    public BackfillForm(MainForm form, string exch, int interval, int backfillMode, int trial_license, ComboBox feedComboBox,int MaxInterval)
    {
        // Must run first, because the control fields are null until the designer code creates
        // them.
        InitializeComponent();
        this.interval = interval;
        TrialLicense = trial_license;
        this.MaxInterval = MaxInterval;
        this.backfillMode = backfillMode;
        if (backfillMode == 1)
            this.Text = "RT Data Backfill ";
        if (backfillMode == 2)
            this.Text = "Current Day Backfill ";
        this.feedComboBox = feedComboBox;
        Owner = form;
        this.Location = new Point(453, 594);
        Exchanges = exch;
        // Every segment checkbox starts ticked but disabled, and btnok_Click ignores disabled
        // ones, so only names found here can be backfilled. Unknown names are skipped, and an
        // empty list enables nothing, which makes Proceed show the select-at-least-one message.
        foreach (string exchangeName in Exchanges.Split(','))
        {
            string exchange = exchangeName.ToLower();
            if (exchange == "mcx")
            {
                chkMcx.Enabled = true;
                // In mode 2 the box stays disabled but still holds the default written below, so
                // btnok_Click reads that default.
                if (backfillMode == 2)
                    txtMcxInterval.Enabled = false;
                else
                    txtMcxInterval.Enabled = true;
                txtMcxInterval.Text = interval.ToString();
            }
            else if (exchange == "currency")
            {
                chkCurrency.Enabled = true;
                if (backfillMode == 2)
                    txtCurrencyInterval.Enabled = false;
                else
                    txtCurrencyInterval.Enabled = true;
                txtCurrencyInterval.Text = interval.ToString();
            }
            else if (exchange == "nsecash")
            {
                chkNseCash.Enabled = true;
                if (backfillMode == 2)
                    txtNseCashInterval.Enabled = false;
                else
                    txtNseCashInterval.Enabled = true;
                txtNseCashInterval.Text = interval.ToString();
            }
            else if (exchange == "nsefuture")
            {
                chkNseFuture.Enabled = true;
                if (backfillMode == 2)
                    txtNseFutureInterval.Enabled = false;
                else
                    txtNseFutureInterval.Enabled = true;
                txtNseFutureInterval.Text = interval.ToString();
            }
            // Starts a separate if-chain; because a name equals at most one literal, no name
            // enables two segments.
            if (exchange == "ncdex")
            {
                chkNcdex.Enabled = true;
                if (backfillMode == 2)
                    txtNcdexInterval.Enabled = false;
                else
                    txtNcdexInterval.Enabled = true;
                txtNcdexInterval.Text = interval.ToString();
            }
            else if (exchange == "spotindex")
            {
                chkSpotIndex.Enabled = true;
                if (backfillMode == 2)
                    txtSpotIndexInterval.Enabled = false;
                else
                    txtSpotIndexInterval.Enabled = true;
                txtSpotIndexInterval.Text = interval.ToString();
            }
            else if (exchange == "options")
            {
                chkOptions.Enabled = true;
                if (backfillMode == 2)
                    txtOptionsInterval.Enabled = false;
                else
                    txtOptionsInterval.Enabled = true;
                txtOptionsInterval.Text = interval.ToString();
            }
        }
    }

    private void BackfillForm_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Checks segments in a fixed order: MCX, currency, NSE cash, NSE futures, spot index, NCDEX,
    /// options. It stops at the first failure, showing a message and leaving the dialog open with
    /// nothing started.
    /// </summary>
    private void btnok_Click(object sender, EventArgs e)
    {
        // Maps Instrument to interval in minutes; each key is added at most once, so Add never
        // meets a duplicate.
        Hashtable instrumentIntervals = new Hashtable();
        // A ticked but disabled box is skipped; that is the designer default for segments not
        // listed in Exchanges.
        if (chkMcx.Checked == true && chkMcx.Enabled)
        {
            int MCXInterval = interval;
            // Text that does not parse, such as "abc" or an empty box, falls back to the default
            // interval; no lower bound is checked, so 0 or a negative number passes.
            if (!int.TryParse(txtMcxInterval.Text, out MCXInterval))
                MCXInterval = interval;
            // Example: with MaxInterval 180, 200 is rejected here and 120 goes on to the trial
            // check.
            if (MCXInterval>MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                // Example: on a trial licence, 20 passes the 180 limit above but fails here, since
                // it exceeds the cap of 15.
                if (MCXInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.MCX, MCXInterval);
        }
        // Same parse, limit and trial checks as the MCX block, repeated for each remaining
        // segment.
        if (chkCurrency.Checked == true && chkCurrency.Enabled)
        {
            int CurrencyInterval = interval;
            if (!int.TryParse(txtCurrencyInterval.Text, out CurrencyInterval))
                CurrencyInterval = interval;
            if (CurrencyInterval > MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                if (CurrencyInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.CURRENCY, CurrencyInterval);
        }
        if (chkNseCash.Checked == true && chkNseCash.Enabled)
        {
            int CashInterval = interval;
            if (!int.TryParse(txtNseCashInterval.Text, out CashInterval))
                CashInterval = interval;
            if (CashInterval > MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                if (CashInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.NSECASH, CashInterval);
        }
        if (chkNseFuture.Checked == true && chkNseFuture.Enabled)
        {
            int FuturesInterval = interval;
            if (!int.TryParse(txtNseFutureInterval.Text, out FuturesInterval))
                FuturesInterval = interval;
            if (FuturesInterval > MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                if (FuturesInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.NSEFUTURE, FuturesInterval);
        }
        if (chkSpotIndex.Checked == true && chkSpotIndex.Enabled)
        {
            int SpotIndexInterval = interval;
            if (!int.TryParse(txtSpotIndexInterval.Text, out SpotIndexInterval))
                SpotIndexInterval = interval;
            if (SpotIndexInterval > MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                if (SpotIndexInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.SPOTINDEX, SpotIndexInterval);
        }
        // chkNcdex is hidden and starts unticked, and nothing in this class ticks it, so this
        // block adds nothing unless that state changes.
        if (chkNcdex.Checked == true && chkNcdex.Enabled)
        {
            int NCDEXCASHInterval = interval;
            if (!int.TryParse(txtNcdexInterval.Text, out NCDEXCASHInterval))
                NCDEXCASHInterval = interval;
            if (NCDEXCASHInterval > MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                if (NCDEXCASHInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.NCDEXCASH, NCDEXCASHInterval);
        }
        if (chkOptions.Checked == true && chkOptions.Enabled)
        {
            int OptionsInterval = interval;
            if (!int.TryParse(txtOptionsInterval.Text, out OptionsInterval))
                OptionsInterval = interval;
            if (OptionsInterval > MaxInterval)
            {
                MessageBox.Show("Maximum allowed Time interval for this segment is " + MaxInterval.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TrialLicense == 1)
            {
                if (OptionsInterval > Interval_TrialLicense)
                {
                    MessageBox.Show("Maximum allowed Time interval for Trial License is " + Interval_TrialLicense.ToString() + ". Please adjust the interval.", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            instrumentIntervals.Add(Instrument.OPTIONS, OptionsInterval);
        }
        // An empty map means no enabled segment was ticked; the message keeps the dialog open.
        if (instrumentIntervals.Count > 0)
        {
            ThreadStart ts = null;
            // 1 for the RT feed, 2 for the chain feed, -1 if neither box is ticked.
            int feedType = -1;
            if (rbRTFeed.Checked == true)
                feedType = 1;
            if (rbChainFeed.Checked == true)
                feedType = 2;
            // Only the RT feed builds and starts a job. If rbChainFeed is ticked instead, ts stays
            // null, no thread starts, and the dialog still closes.
            if (rbRTFeed.Checked == true)
                ts = delegate
                {
                    // Runs on the worker thread: it resets the shared mode before RefreshSymbols
                    // starts, and the closure carries the collected map, backfillMode and
                    // feedType.
                    AppGlobals.Shared.CurrentMode = AppMode.Default;
                    Owner.RefreshSymbols(instrumentIntervals, cbSkipError.Checked, true, backfillMode, feedType);
                };
            if (rbRTFeed.Checked == true)
            {
                // The thread is a foreground thread by default, so the process keeps running until
                // RefreshSymbols returns; this handler does not wait and closes the form next.
                new Thread(new ThreadStart(ts.Invoke)).Start();
            }
        }
        else
        {
            MessageBox.Show("Please select at least one exchange segment to Backfill the data.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        Close();
    }

    private void btncancel_Click(object sender, EventArgs e)
    {
        // Puts the caller's combo box back on its first entry; Proceed leaves it unchanged.
        feedComboBox.SelectedIndex = 0;
        this.Close();
    }

    private void groupBox1_Enter(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// rbRTFeed and rbChainFeed act as a pair: ticking one clears the other, but unticking one does
    /// not tick the other, so both can end up clear.
    /// </summary>
    private void rbRTFeed_CheckedChanged(object sender, EventArgs e)
    {
        if (rbRTFeed.Checked == true)
            rbChainFeed.Checked = false;
    }

    private void rbChainFeed_CheckedChanged(object sender, EventArgs e)
    {
        if (rbChainFeed.Checked == true)
            rbRTFeed.Checked = false;
    }
    #region "Dispose + VS designer stuff"
    /// <summary>
    /// InitializeComponent never assigns components, so the null test keeps this call from
    /// throwing.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void txtNseCashInterval_TextChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// The combo box passed to the constructor; only btncancel_Click uses it.
    /// </summary>
    ComboBox feedComboBox;
    #region Windows Form Designer generated code
    /// <summary>
    /// Designer layout: chkSpotIndex's caption reads OPTIONS and chkOptions's reads SPOTFUT, while
    /// btnok_Click maps them to Instrument.SPOTINDEX and Instrument.OPTIONS. The NCDEX controls,
    /// both feed boxes and cbSkipError lie outside the 243 by 276 client area.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackfillForm));
        this.chkMcx = new System.Windows.Forms.CheckBox();
        this.grpSegments = new System.Windows.Forms.GroupBox();
        this.chkSpotIndex = new System.Windows.Forms.CheckBox();
        this.chkOptions = new System.Windows.Forms.CheckBox();
        this.chkNseFuture = new System.Windows.Forms.CheckBox();
        this.chkNseCash = new System.Windows.Forms.CheckBox();
        this.chkCurrency = new System.Windows.Forms.CheckBox();
        this.chkNcdex = new System.Windows.Forms.CheckBox();
        this.grpIntervals = new System.Windows.Forms.GroupBox();
        this.txtOptionsInterval = new System.Windows.Forms.TextBox();
        this.txtSpotIndexInterval = new System.Windows.Forms.TextBox();
        this.txtNseFutureInterval = new System.Windows.Forms.TextBox();
        this.txtNseCashInterval = new System.Windows.Forms.TextBox();
        this.txtCurrencyInterval = new System.Windows.Forms.TextBox();
        this.txtMcxInterval = new System.Windows.Forms.TextBox();
        this.txtNcdexInterval = new System.Windows.Forms.TextBox();
        this.btnOk = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.rbChainFeed = new System.Windows.Forms.CheckBox();
        this.rbRTFeed = new System.Windows.Forms.CheckBox();
        this.cbSkipError = new System.Windows.Forms.CheckBox();
        this.grpSegments.SuspendLayout();
        this.grpIntervals.SuspendLayout();
        this.SuspendLayout();
        // 
        // chkMcx
        // 
        this.chkMcx.AutoSize = true;
        this.chkMcx.Checked = true;
        this.chkMcx.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkMcx.Enabled = false;
        this.chkMcx.ForeColor = System.Drawing.Color.Black;
        this.chkMcx.Location = new System.Drawing.Point(15, 29);
        this.chkMcx.Name = "chkMcx";
        this.chkMcx.Size = new System.Drawing.Size(77, 23);
        this.chkMcx.TabIndex = 0;
        this.chkMcx.Text = "MCX FUT";
        this.chkMcx.UseVisualStyleBackColor = true;
        // 
        // grpSegments
        // 
        this.grpSegments.Controls.Add(this.chkSpotIndex);
        this.grpSegments.Controls.Add(this.chkOptions);
        this.grpSegments.Controls.Add(this.chkNseFuture);
        this.grpSegments.Controls.Add(this.chkNseCash);
        this.grpSegments.Controls.Add(this.chkMcx);
        this.grpSegments.Controls.Add(this.chkCurrency);
        this.grpSegments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.grpSegments.ForeColor = System.Drawing.Color.Black;
        this.grpSegments.Location = new System.Drawing.Point(8, 12);
        this.grpSegments.Name = "grpSegments";
        this.grpSegments.Size = new System.Drawing.Size(112, 210);
        this.grpSegments.TabIndex = 1;
        this.grpSegments.TabStop = false;
        this.grpSegments.Text = "Available ";
        // 
        // chkSpotIndex
        // 
        this.chkSpotIndex.AutoSize = true;
        this.chkSpotIndex.Checked = true;
        this.chkSpotIndex.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkSpotIndex.Enabled = false;
        this.chkSpotIndex.ForeColor = System.Drawing.Color.Black;
        this.chkSpotIndex.Location = new System.Drawing.Point(14, 141);
        this.chkSpotIndex.Name = "chkSpotIndex";
        this.chkSpotIndex.Size = new System.Drawing.Size(82, 23);
        this.chkSpotIndex.TabIndex = 6;
        this.chkSpotIndex.Text = "OPTIONS";
        this.chkSpotIndex.UseVisualStyleBackColor = true;
        // 
        // chkOptions
        // 
        this.chkOptions.AutoSize = true;
        this.chkOptions.Checked = true;
        this.chkOptions.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkOptions.Enabled = false;
        this.chkOptions.ForeColor = System.Drawing.Color.Black;
        this.chkOptions.Location = new System.Drawing.Point(15, 113);
        this.chkOptions.Name = "chkOptions";
        this.chkOptions.Size = new System.Drawing.Size(89, 23);
        this.chkOptions.TabIndex = 8;
        this.chkOptions.Text = "SPOTFUT";
        this.chkOptions.UseVisualStyleBackColor = true;
        // 
        // chkNseFuture
        // 
        this.chkNseFuture.AutoSize = true;
        this.chkNseFuture.Checked = true;
        this.chkNseFuture.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkNseFuture.Enabled = false;
        this.chkNseFuture.ForeColor = System.Drawing.Color.Black;
        this.chkNseFuture.Location = new System.Drawing.Point(14, 84);
        this.chkNseFuture.Name = "chkNseFuture";
        this.chkNseFuture.Size = new System.Drawing.Size(80, 23);
        this.chkNseFuture.TabIndex = 4;
        this.chkNseFuture.Text = "NSE FUT";
        this.chkNseFuture.UseVisualStyleBackColor = true;
        // 
        // chkNseCash
        // 
        this.chkNseCash.AutoSize = true;
        this.chkNseCash.Checked = true;
        this.chkNseCash.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkNseCash.Enabled = false;
        this.chkNseCash.ForeColor = System.Drawing.Color.Black;
        this.chkNseCash.Location = new System.Drawing.Point(14, 55);
        this.chkNseCash.Name = "chkNseCash";
        this.chkNseCash.Size = new System.Drawing.Size(78, 23);
        this.chkNseCash.TabIndex = 3;
        this.chkNseCash.Text = "NSE CM";
        this.chkNseCash.UseVisualStyleBackColor = true;
        // 
        // chkCurrency
        // 
        this.chkCurrency.AutoSize = true;
        this.chkCurrency.Checked = true;
        this.chkCurrency.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkCurrency.Enabled = false;
        this.chkCurrency.Location = new System.Drawing.Point(14, 172);
        this.chkCurrency.Name = "chkCurrency";
        this.chkCurrency.Size = new System.Drawing.Size(100, 23);
        this.chkCurrency.TabIndex = 1;
        this.chkCurrency.Text = "CURRENCY";
        this.chkCurrency.UseVisualStyleBackColor = true;
        // 
        // chkNcdex
        // 
        this.chkNcdex.AutoSize = true;
        this.chkNcdex.Enabled = false;
        this.chkNcdex.ForeColor = System.Drawing.Color.Black;
        this.chkNcdex.Location = new System.Drawing.Point(191, 326);
        this.chkNcdex.Name = "chkNcdex";
        this.chkNcdex.Size = new System.Drawing.Size(114, 23);
        this.chkNcdex.TabIndex = 5;
        this.chkNcdex.Text = "NCDEX CASH";
        this.chkNcdex.UseVisualStyleBackColor = true;
        this.chkNcdex.Visible = false;
        // 
        // grpIntervals
        // 
        this.grpIntervals.Controls.Add(this.txtOptionsInterval);
        this.grpIntervals.Controls.Add(this.txtSpotIndexInterval);
        this.grpIntervals.Controls.Add(this.txtNseFutureInterval);
        this.grpIntervals.Controls.Add(this.txtNseCashInterval);
        this.grpIntervals.Controls.Add(this.txtCurrencyInterval);
        this.grpIntervals.Controls.Add(this.txtMcxInterval);
        this.grpIntervals.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.grpIntervals.ForeColor = System.Drawing.Color.Black;
        this.grpIntervals.Location = new System.Drawing.Point(127, 13);
        this.grpIntervals.Name = "grpIntervals";
        this.grpIntervals.Size = new System.Drawing.Size(100, 209);
        this.grpIntervals.TabIndex = 2;
        this.grpIntervals.TabStop = false;
        this.grpIntervals.Text = "Interval(min)";
        // 
        // txtOptionsInterval
        // 
        this.txtOptionsInterval.Location = new System.Drawing.Point(21, 109);
        this.txtOptionsInterval.Name = "txtOptionsInterval";
        this.txtOptionsInterval.Size = new System.Drawing.Size(43, 26);
        this.txtOptionsInterval.TabIndex = 6;
        this.txtOptionsInterval.Text = "1";
        // 
        // txtSpotIndexInterval
        // 
        this.txtSpotIndexInterval.Location = new System.Drawing.Point(21, 138);
        this.txtSpotIndexInterval.Name = "txtSpotIndexInterval";
        this.txtSpotIndexInterval.Size = new System.Drawing.Size(43, 26);
        this.txtSpotIndexInterval.TabIndex = 5;
        this.txtSpotIndexInterval.Text = "1";
        // 
        // txtNseFutureInterval
        // 
        this.txtNseFutureInterval.Location = new System.Drawing.Point(21, 80);
        this.txtNseFutureInterval.Name = "txtNseFutureInterval";
        this.txtNseFutureInterval.Size = new System.Drawing.Size(43, 26);
        this.txtNseFutureInterval.TabIndex = 3;
        this.txtNseFutureInterval.Text = "1";
        // 
        // txtNseCashInterval
        // 
        this.txtNseCashInterval.Location = new System.Drawing.Point(21, 51);
        this.txtNseCashInterval.Name = "txtNseCashInterval";
        this.txtNseCashInterval.Size = new System.Drawing.Size(43, 26);
        this.txtNseCashInterval.TabIndex = 2;
        this.txtNseCashInterval.Text = "1";
        this.txtNseCashInterval.TextChanged += new System.EventHandler(this.txtNseCashInterval_TextChanged);
        // 
        // txtCurrencyInterval
        // 
        this.txtCurrencyInterval.Location = new System.Drawing.Point(21, 168);
        this.txtCurrencyInterval.Name = "txtCurrencyInterval";
        this.txtCurrencyInterval.Size = new System.Drawing.Size(43, 26);
        this.txtCurrencyInterval.TabIndex = 1;
        this.txtCurrencyInterval.Text = "1";
        // 
        // txtMcxInterval
        // 
        this.txtMcxInterval.Location = new System.Drawing.Point(21, 24);
        this.txtMcxInterval.Name = "txtMcxInterval";
        this.txtMcxInterval.Size = new System.Drawing.Size(43, 26);
        this.txtMcxInterval.TabIndex = 0;
        this.txtMcxInterval.Text = "1";
        // 
        // txtNcdexInterval
        // 
        this.txtNcdexInterval.Location = new System.Drawing.Point(262, 274);
        this.txtNcdexInterval.Name = "txtNcdexInterval";
        this.txtNcdexInterval.Size = new System.Drawing.Size(43, 26);
        this.txtNcdexInterval.TabIndex = 4;
        this.txtNcdexInterval.Text = "1";
        // 
        // btnOk
        // 
        this.btnOk.Location = new System.Drawing.Point(68, 232);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(53, 31);
        this.btnOk.TabIndex = 3;
        this.btnOk.Text = "Proceed";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.btnok_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(125, 232);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(55, 31);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btncancel_Click);
        // 
        // rbChainFeed
        // 
        this.rbChainFeed.AutoSize = true;
        this.rbChainFeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rbChainFeed.ForeColor = System.Drawing.Color.Black;
        this.rbChainFeed.Location = new System.Drawing.Point(60, 326);
        this.rbChainFeed.Name = "rbChainFeed";
        this.rbChainFeed.Size = new System.Drawing.Size(59, 23);
        this.rbChainFeed.TabIndex = 5;
        this.rbChainFeed.Text = "Chain";
        this.rbChainFeed.UseVisualStyleBackColor = true;
        this.rbChainFeed.Visible = false;
        this.rbChainFeed.CheckedChanged += new System.EventHandler(this.rbChainFeed_CheckedChanged);
        // 
        // rbRTFeed
        // 
        this.rbRTFeed.AutoSize = true;
        this.rbRTFeed.Checked = true;
        this.rbRTFeed.CheckState = System.Windows.Forms.CheckState.Checked;
        this.rbRTFeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rbRTFeed.ForeColor = System.Drawing.Color.Black;
        this.rbRTFeed.Location = new System.Drawing.Point(12, 326);
        this.rbRTFeed.Name = "rbRTFeed";
        this.rbRTFeed.Size = new System.Drawing.Size(63, 23);
        this.rbRTFeed.TabIndex = 6;
        this.rbRTFeed.Text = "RT Data";
        this.rbRTFeed.UseVisualStyleBackColor = true;
        this.rbRTFeed.Visible = false;
        this.rbRTFeed.CheckedChanged += new System.EventHandler(this.rbRTFeed_CheckedChanged);
        // 
        // cbSkipError
        // 
        this.cbSkipError.AutoSize = true;
        this.cbSkipError.Enabled = false;
        this.cbSkipError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbSkipError.Location = new System.Drawing.Point(112, 326);
        this.cbSkipError.Name = "cbSkipError";
        this.cbSkipError.Size = new System.Drawing.Size(48, 23);
        this.cbSkipError.TabIndex = 7;
        this.cbSkipError.Text = "Skip";
        this.cbSkipError.UseVisualStyleBackColor = true;
        this.cbSkipError.Visible = false;
        // 
        // Form8
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.ClientSize = new System.Drawing.Size(243, 276);
        this.Controls.Add(this.cbSkipError);
        this.Controls.Add(this.txtNcdexInterval);
        this.Controls.Add(this.chkNcdex);
        this.Controls.Add(this.rbRTFeed);
        this.Controls.Add(this.rbChainFeed);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.grpIntervals);
        this.Controls.Add(this.grpSegments);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Form8";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Full Day Backfill";
        this.TopMost = true;
        this.Load += new System.EventHandler(this.BackfillForm_Load);
        this.grpSegments.ResumeLayout(false);
        this.grpSegments.PerformLayout();
        this.grpIntervals.ResumeLayout(false);
        this.grpIntervals.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #endregion
    #region "Controls"
    private GroupBox grpSegments;
    private CheckBox chkMcx;
    private CheckBox chkNseCash;
    private CheckBox chkCurrency;
    private CheckBox chkNseFuture;
    private GroupBox grpIntervals;
    private Button btnOk;
    private Button btnCancel;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Hidden, disabled and unticked by default; its Checked value goes to RefreshSymbols as is.
    /// </summary>
    private CheckBox cbSkipError;
    private CheckBox rbChainFeed;
    /// <summary>
    /// Hidden but ticked by default, and the user cannot reach it, so Proceed takes the RT feed
    /// path.
    /// </summary>
    private CheckBox rbRTFeed;
    private CheckBox chkNcdex;
    private CheckBox chkSpotIndex;
    private CheckBox chkOptions;
    private TextBox txtOptionsInterval;
    private TextBox txtSpotIndexInterval;
    private TextBox txtNseFutureInterval;
    private TextBox txtNseCashInterval;
    private TextBox txtCurrencyInterval;
    private TextBox txtMcxInterval;
    /// <summary>
    /// Lies outside both group boxes; the constructor still fills it, and btnok_Click reads it only
    /// for NCDEX.
    /// </summary>
    private TextBox txtNcdexInterval;
    #endregion
}
