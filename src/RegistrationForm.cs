/*
 * Collects a payment record for one machine id and writes it to SQL Server; all SQL text,
 * parameter names and user-facing strings come from TextValues. The register handler checks the
 * fields in a fixed order and inserts the payment row. When that insert succeeds, it either
 * updates the machine's package record (Mode 1) or tells the owning ActivationForm to set exit
 * mode 2 (Mode 2). It then writes an event-log row whether or not the insert succeeded. Each of
 * these database steps opens its own SqlConnection from ConfigConnection's connection string and
 * keeps it in ActiveConnection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Management;
using System.Diagnostics;
using Ionic.Zip;
using SevenZip;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Data.SqlClient;

public class RegistrationForm : Form
{
    /// <summary>
    /// Replaced by a new connection at each database step in the register handler, so it holds
    /// whichever connection was opened last.
    /// </summary>
    public SqlConnection ActiveConnection = null;
    /// <summary>
    /// Only its ConnectionString is read here; this form never opens this connection itself.
    /// </summary>
    public SqlConnection ConfigConnection;
    /// <summary>
    /// Value 2 compacts the layout in the constructor and calls SetExitMode(2) after a save; value
    /// 1 runs the package update; any other value skips both.
    /// </summary>
    public int Mode;
    /// <summary>
    /// Concatenated into the package update command text between PackageUpdateStart and
    /// PackageUpdateRest, not passed as a parameter.
    /// </summary>
    public String DefaultUser = "admin10";
    /// <summary>
    /// If this is empty, the register handler passes its checks and then does nothing, with no
    /// message shown.
    /// </summary>
    public String MachineId = "";
    public String UserId = "";
    String vendorCode = "";
    /// <summary>
    /// Null until SetRegistration is called, and it is dereferenced after a successful save in Mode
    /// 2.
    /// </summary>
    private ActivationForm activationForm;
    private FeedConfig feedConfig;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label codeLabel;
    private System.Windows.Forms.TextBox codeTextBox;
    private System.Windows.Forms.ComboBox typeComboBox;
    private System.Windows.Forms.Label typeLabel;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label cashLabel;
    private System.Windows.Forms.TextBox cashTextBox;
    private System.Windows.Forms.Label daysLabel;
    private System.Windows.Forms.TextBox daysTextBox;
    private System.Windows.Forms.Button registerButton;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.GroupBox packageGroupBox;
    private System.Windows.Forms.CheckedListBox packageCheckedListBox;
    private System.Windows.Forms.ComboBox kindComboBox;
    private System.Windows.Forms.Label kindLabel;
    private System.Windows.Forms.Label machineIdLabel;
    private System.Windows.Forms.Label notificationLabel;
    private System.Windows.Forms.RichTextBox notificationTextBox;
    private System.Windows.Forms.Button websiteButton;
    private System.Windows.Forms.Label titleLabel;

    /// <summary>
    /// InitializeComponent must run first because every control field is null before it. Setting
    /// SelectedIndex to 0 raises SelectedIndexChanged, which gives daysLabel its monthly text.
    /// </summary>
    public RegistrationForm(String userID, SqlConnection conn, String machingI, String defaultName, int iNPUT, String vendorCode)
    {
        InitializeComponent();
        typeComboBox.SelectedIndex = 0;
        UserId = userID;
        ConfigConnection = conn;
        MachineId = machingI;
        machineIdLabel.Text = "Machine id: [ " + machingI + " ]";
        nameTextBox.Text = defaultName;
        Mode = iNPUT;
        this.vendorCode = vendorCode;
        // Mode 2 hides the kind and package controls, then moves the remaining fields and buttons
        // up to fit a 304x350 window.
        if (Mode == 2)
        {
            kindLabel.Visible = false;
            kindComboBox.Visible = false;
            packageGroupBox.Visible = false;
            this.Size = new Size(304, 350);
            cashLabel.Location = new Point(16, 152);
            cashTextBox.Location = new Point(98, 146);
            daysLabel.Location = new Point(16, 185);
            daysTextBox.Location = new Point(98, 180);
            notificationLabel.Location = new Point(16, 220);
            notificationTextBox.Location = new Point(98, 213);
            registerButton.Location = new Point(12, 285);
            closeButton.Location = new Point(97, 285);

        }

    }

    /// <summary>
    /// Must be called before a Mode 2 registration succeeds, because that path calls SetExitMode on
    /// this reference.
    /// </summary>
    public void SetRegistration(ActivationForm regObj)
    {
        activationForm = regObj;
    }

    /// <summary>
    /// Checks run in this order: name, code, amount (non-empty, then whole number), days. The first
    /// check that fails shows its message and stops the handler.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        String pay_name = nameTextBox.Text;
        if (pay_name.Length <= 0)
        {
            MessageBox.Show(TextValues.PaymentNameMissingMessage);
        }
        else
        {
            String pay_code = codeTextBox.Text;
            if (pay_code.Length <= 0)
            {
                MessageBox.Show(TextValues.PaymentCodeMissingMessage);
            }
            else
            {
                String cash = cashTextBox.Text;
                if (cash.Length <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(TextValues.PaymentAmountMissingMessage);
                }
                else
                {
                    try
                    {
                        // The result is discarded; this call only validates. For example, "12.5"
                        // throws FormatException and "99999999999" throws OverflowException, and
                        // both show the not-whole message. The value is parsed again when the
                        // parameters are bound.
                        Convert.ToInt32(cash);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show(TextValues.PaymentAmountNotWholeMessage);
                        return;
                    }

                    // Days is only checked for being non-empty and is sent as the raw text, not a
                    // number.
                    String days = daysTextBox.Text;
                    if (days.Length > 0)
                    {
                        // Each checked item is followed by a comma, then the base package is
                        // appended. For example, items A and B checked gives "A,B," plus the base;
                        // with none checked, pack is the base package alone.
                        String pack = "";

                        int i = 0;
                        while (i < packageCheckedListBox.CheckedItems.Count)
                        {
                            pack = pack + Convert.ToString(packageCheckedListBox.CheckedItems[i]) + ",";
                            i++;
                        }
                        pack += TextValues.PaymentBasePackage;

                        String winNotification = "";
                        winNotification = notificationTextBox.Text;

                        if (MachineId.ToString().Length > 0)
                        {
                            // Built before the save and used as the event-log message, so the log
                            // row carries it even when the save fails.
                            String c2cMsg = TextValues.PaymentEventMessageStart + MachineId + TextValues.PaymentEventAmountText + cash + TextValues.PaymentEventPackagesText + pack;

                            String packageUpdateCommand = TextValues.PackageUpdateStart + DefaultUser + TextValues.PackageUpdateRest;
                            String paymentInsertCommand = TextValues.PaymentInsertCommand;
                            Boolean returnB = false;

                            try
                            {
                                // A fresh connection per step means a failure in one step does not
                                // leave the next step with a broken connection.
                                ActiveConnection = new SqlConnection(ConfigConnection.ConnectionString);
                                ActiveConnection.Open();

                                using (SqlCommand command = new SqlCommand(paymentInsertCommand, ActiveConnection))
                                {
                                    String typee = typeComboBox.Text;
                                    int cash_get = Convert.ToInt32(cash);
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue(TextValues.PaymentMachineIdParameter, MachineId);
                                    command.Parameters.AddWithValue(TextValues.PaymentNameParameter, pay_name);
                                    command.Parameters.AddWithValue(TextValues.PaymentCodeParameter, pay_code);
                                    command.Parameters.AddWithValue(TextValues.PaymentAmountParameter, cash_get);
                                    command.Parameters.AddWithValue(TextValues.PaymentTypeParameter, typee);
                                    command.Parameters.AddWithValue(TextValues.PaymentDaysParameter, days);
                                    command.Parameters.AddWithValue(TextValues.PaymentVendorCodeParameter, vendorCode);
                                    command.Parameters.AddWithValue(TextValues.PaymentCreatedOnParameter, DateTime.Now);
                                    command.ExecuteNonQuery();
                                    // Fields are cleared and returnB set only after
                                    // ExecuteNonQuery returns, so a failed insert leaves the
                                    // user's input in place.
                                    codeTextBox.Text = "";
                                    nameTextBox.Text = "";
                                    cashTextBox.Text = "";
                                    daysTextBox.Text = "";
                                    notificationTextBox.Text = "";
                                    returnB = true;
                                }


                            }
                            catch (Exception)
                            {
                                // returnB stays false here, so the package update and SetExitMode
                                // are skipped, but the event-log insert below still runs.
                                System.Windows.Forms.MessageBox.Show(TextValues.PaymentSaveFailedMessage);
                            }
                            finally
                            {
                                ActiveConnection.Close();
                            }

                            if (returnB)
                            {
                                // The same pack string is bound to both the detail and package
                                // parameters, and the note text goes in as the notification.
                                if (Mode == 1)
                                {
                                    try
                                    {
                                        ActiveConnection = new SqlConnection(ConfigConnection.ConnectionString);
                                        ActiveConnection.Open();

                                        using (SqlCommand command = new SqlCommand(packageUpdateCommand, ActiveConnection))
                                        {
                                            command.Parameters.AddWithValue(TextValues.PackageUpdateDetailParameter, pack);
                                            command.Parameters.AddWithValue(TextValues.PackageUpdatePackageParameter, pack);
                                            command.Parameters.AddWithValue(TextValues.PackageUpdateNotificationParameter, winNotification);
                                            command.Parameters.AddWithValue(TextValues.PackageUpdateMachineIdParameter, MachineId);
                                            // Any exception from the update is discarded and
                                            // control falls through to the confirmation message.
                                            try
                                            {
                                                command.ExecuteNonQuery();
                                            }
                                            catch (Exception)
                                            {

                                            }

                                            System.Windows.Forms.MessageBox.Show(TextValues.PaymentSentMessage, TextValues.PaymentSentCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }


                                    }
                                    catch (Exception)
                                    {
                                    }
                                    finally
                                    {
                                        ActiveConnection.Close();
                                    }
                                }
                                // Runs only after a successful insert, and only when Mode is 2.
                                if (Mode == 2)
                                {
                                    activationForm.SetExitMode(2);
                                }
                            }

                            // Event type is always 0, and eventSource fills both the source and
                            // category parameters.
                            String appName = TextValues.EventLogAppName;
                            String Msg = c2cMsg;
                            int evntType = 0;
                            String eventLogCommand = TextValues.EventLogInsertStart;
                            eventLogCommand = eventLogCommand + TextValues.EventLogInsertValues;
                            String eventSource = TextValues.EventLogSource;
                            // Failures while opening the connection or building the command are
                            // swallowed, so logging never shows an error to the user.
                            try
                            {
                                ActiveConnection = new SqlConnection(ConfigConnection.ConnectionString);
                                ActiveConnection.Open();

                                using (SqlCommand command = new SqlCommand(eventLogCommand, ActiveConnection))
                                {
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue(TextValues.EventLogSourceParameter, eventSource);
                                    command.Parameters.AddWithValue(TextValues.EventLogCategoryParameter, eventSource);
                                    command.Parameters.AddWithValue(TextValues.EventLogAppNameParameter, appName);
                                    command.Parameters.AddWithValue(TextValues.EventLogMessageParameter, Msg);
                                    command.Parameters.AddWithValue(TextValues.EventLogTypeParameter, evntType);
                                    // DateTime.Now is read separately for the time and created-on
                                    // values, so the two can differ slightly.
                                    command.Parameters.AddWithValue(TextValues.EventLogTimeParameter, DateTime.Now);
                                    command.Parameters.AddWithValue(TextValues.EventLogCreatedOnParameter, DateTime.Now);
                                    try
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                // State is checked because Open may have thrown, leaving a
                                // connection that was never opened.
                                if (ActiveConnection.State.Equals(ConnectionState.Open))
                                {
                                    ActiveConnection.Close();
                                }
                            }

                        }
                    }
                    else
                    {
                        // daysLabel's text depends on the selected payment type, so the message
                        // names the period the user picked.
                        System.Windows.Forms.MessageBox.Show(TextValues.PaymentDaysMissingMessage + daysLabel.Text);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Close raises FormClosing, which hides the form first.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Opens the URL through the shell, so the system's default handler for that URL is used.
    /// </summary>
    private void button6_Click(object sender, EventArgs e)
    {
        System.Diagnostics.Process.Start(TextValues.PaymentWebsiteUrl);
    }

    /// <summary>
    /// Indexes 0 to 3 follow the order of typeComboBox.Items (monthly, quarterly, half-yearly,
    /// yearly); any other index leaves the label unchanged.
    /// </summary>
    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (typeComboBox.SelectedIndex == 0)
        {
            daysLabel.Text = TextValues.PaymentMonthlyDaysText;
        }
        if (typeComboBox.SelectedIndex == 1)
        {
            daysLabel.Text = TextValues.PaymentQuarterlyDaysText;
        }
        if (typeComboBox.SelectedIndex == 2)
        {
            daysLabel.Text = TextValues.PaymentHalfYearlyDaysText;
        }
        if (typeComboBox.SelectedIndex == 3)
        {
            daysLabel.Text = TextValues.PaymentYearlyDaysText;
        }
    }

    /// <summary>
    /// e.Cancel is left unset, so the close still goes ahead after the hide.
    /// </summary>
    private void RegistrationForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        this.Hide();
    }

    private void RegistrationForm_Load(object sender, EventArgs e)
    {

    }

    private void label7_Click(object sender, EventArgs e)
    {

    }

    private void textBox3_TextChanged(object sender, EventArgs e)
    {

    }

    private void label1_Click(object sender, EventArgs e)
    {

    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// MessageBox.Show blocks, so the label stays white while the confirmation is open and turns
    /// black once it is dismissed.
    /// </summary>
    private void machineIdLabel_DoubleClick(object sender, EventArgs e)
    {
        machineIdLabel.ForeColor = Color.White;
        Clipboard.SetText(MachineId);
        System.Windows.Forms.MessageBox.Show(TextValues.MachineIdCopiedMessage);
        machineIdLabel.ForeColor = Color.Black;
    }

    /// <summary>
    /// Disposes the designer component container only on an explicit dispose, then lets Form
    /// dispose its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places every control, with names and texts taken from TextValues. The package
    /// group box and its list start disabled and hidden, so users cannot check packages from the
    /// UI. Layout is suspended until all controls are added, then resumed in one pass.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
        this.codeLabel = new System.Windows.Forms.Label();
        this.codeTextBox = new System.Windows.Forms.TextBox();
        this.typeComboBox = new System.Windows.Forms.ComboBox();
        this.typeLabel = new System.Windows.Forms.Label();
        this.nameLabel = new System.Windows.Forms.Label();
        this.nameTextBox = new System.Windows.Forms.TextBox();
        this.cashLabel = new System.Windows.Forms.Label();
        this.cashTextBox = new System.Windows.Forms.TextBox();
        this.daysLabel = new System.Windows.Forms.Label();
        this.daysTextBox = new System.Windows.Forms.TextBox();
        this.registerButton = new System.Windows.Forms.Button();
        this.closeButton = new System.Windows.Forms.Button();
        this.packageGroupBox = new System.Windows.Forms.GroupBox();
        this.packageCheckedListBox = new System.Windows.Forms.CheckedListBox();
        this.kindComboBox = new System.Windows.Forms.ComboBox();
        this.kindLabel = new System.Windows.Forms.Label();
        this.machineIdLabel = new System.Windows.Forms.Label();
        this.notificationLabel = new System.Windows.Forms.Label();
        this.notificationTextBox = new System.Windows.Forms.RichTextBox();
        this.websiteButton = new System.Windows.Forms.Button();
        this.titleLabel = new System.Windows.Forms.Label();
        this.packageGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // codeLabel
        // 
        this.codeLabel.AutoSize = true;
        this.codeLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.codeLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.codeLabel.ForeColor = System.Drawing.Color.Black;
        this.codeLabel.Location = new System.Drawing.Point(21, 159);
        this.codeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.codeLabel.Name = TextValues.PaymentCodeLabelName;
        this.codeLabel.Size = new System.Drawing.Size(92, 20);
        this.codeLabel.TabIndex = 0;
        this.codeLabel.Text = TextValues.PaymentCodeLabelText;
        this.codeLabel.Click += new System.EventHandler(this.label7_Click);
        // 
        // codeTextBox
        // 
        this.codeTextBox.Location = new System.Drawing.Point(141, 154);
        this.codeTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.codeTextBox.Multiline = true;
        this.codeTextBox.Name = TextValues.PaymentCodeTextBoxName;
        this.codeTextBox.Size = new System.Drawing.Size(223, 30);
        this.codeTextBox.TabIndex = 2;
        this.codeTextBox.TextChanged += new System.EventHandler(this.textBox3_TextChanged);
        // 
        // typeComboBox
        // 
        this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.typeComboBox.FormattingEnabled = true;
        this.typeComboBox.Items.AddRange(new object[] {
            TextValues.PaymentTypeMonthly,
            TextValues.PaymentTypeQuarterly,
            TextValues.PaymentTypeHalfYearly,
            TextValues.PaymentTypeYearly});
        this.typeComboBox.Location = new System.Drawing.Point(141, 75);
        this.typeComboBox.Margin = new System.Windows.Forms.Padding(4);
        this.typeComboBox.Name = TextValues.PaymentTypeComboBoxName;
        this.typeComboBox.Size = new System.Drawing.Size(223, 24);
        this.typeComboBox.TabIndex = 0;
        this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
        // 
        // typeLabel
        // 
        this.typeLabel.AutoSize = true;
        this.typeLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.typeLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.typeLabel.ForeColor = System.Drawing.Color.Black;
        this.typeLabel.Location = new System.Drawing.Point(21, 79);
        this.typeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.typeLabel.Name = TextValues.PaymentTypeLabelName;
        this.typeLabel.Size = new System.Drawing.Size(111, 20);
        this.typeLabel.TabIndex = 3;
        this.typeLabel.Text = TextValues.PaymentTypeLabelText;
        // 
        // nameLabel
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.nameLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.nameLabel.ForeColor = System.Drawing.Color.Black;
        this.nameLabel.Location = new System.Drawing.Point(21, 114);
        this.nameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.nameLabel.Name = TextValues.PaymentNameLabelName;
        this.nameLabel.Size = new System.Drawing.Size(56, 20);
        this.nameLabel.TabIndex = 4;
        this.nameLabel.Text = TextValues.PaymentNameLabelText;
        // 
        // nameTextBox
        // 
        this.nameTextBox.Location = new System.Drawing.Point(141, 111);
        this.nameTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.nameTextBox.Multiline = true;
        this.nameTextBox.Name = TextValues.PaymentNameTextBoxName;
        this.nameTextBox.Size = new System.Drawing.Size(223, 30);
        this.nameTextBox.TabIndex = 1;
        this.nameTextBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
        // 
        // cashLabel
        // 
        this.cashLabel.AutoSize = true;
        this.cashLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.cashLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cashLabel.ForeColor = System.Drawing.Color.Black;
        this.cashLabel.Location = new System.Drawing.Point(21, 244);
        this.cashLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.cashLabel.Name = TextValues.PaymentAmountLabelName;
        this.cashLabel.Size = new System.Drawing.Size(99, 20);
        this.cashLabel.TabIndex = 6;
        this.cashLabel.Text = TextValues.PaymentAmountLabelText;
        // 
        // cashTextBox
        // 
        this.cashTextBox.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cashTextBox.Location = new System.Drawing.Point(141, 236);
        this.cashTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.cashTextBox.Multiline = true;
        this.cashTextBox.Name = TextValues.PaymentAmountTextBoxName;
        this.cashTextBox.Size = new System.Drawing.Size(223, 30);
        this.cashTextBox.TabIndex = 6;
        // 
        // daysLabel
        // 
        this.daysLabel.AutoSize = true;
        this.daysLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.daysLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.daysLabel.ForeColor = System.Drawing.Color.Black;
        this.daysLabel.Location = new System.Drawing.Point(21, 284);
        this.daysLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.daysLabel.Name = TextValues.PaymentDaysLabelName;
        this.daysLabel.Size = new System.Drawing.Size(50, 20);
        this.daysLabel.TabIndex = 8;
        this.daysLabel.Text = TextValues.PaymentDaysLabelText;
        // 
        // daysTextBox
        // 
        this.daysTextBox.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.daysTextBox.Location = new System.Drawing.Point(141, 277);
        this.daysTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.daysTextBox.Multiline = true;
        this.daysTextBox.Name = TextValues.PaymentDaysTextBoxName;
        this.daysTextBox.Size = new System.Drawing.Size(223, 30);
        this.daysTextBox.TabIndex = 7;
        // 
        // registerButton
        // 
        this.registerButton.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.registerButton.Location = new System.Drawing.Point(15, 407);
        this.registerButton.Margin = new System.Windows.Forms.Padding(4);
        this.registerButton.Name = TextValues.PaymentRegisterButtonName;
        this.registerButton.Size = new System.Drawing.Size(107, 42);
        this.registerButton.TabIndex = 9;
        this.registerButton.Text = TextValues.PaymentRegisterButtonText;
        this.registerButton.UseVisualStyleBackColor = true;
        this.registerButton.Click += new System.EventHandler(this.button1_Click);
        // 
        // closeButton
        // 
        this.closeButton.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.closeButton.Location = new System.Drawing.Point(128, 407);
        this.closeButton.Margin = new System.Windows.Forms.Padding(4);
        this.closeButton.Name = TextValues.PaymentCloseButtonName;
        this.closeButton.Size = new System.Drawing.Size(107, 42);
        this.closeButton.TabIndex = 10;
        this.closeButton.Text = TextValues.PaymentCloseButtonText;
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.button2_Click);
        // 
        // packageGroupBox
        // 
        this.packageGroupBox.BackColor = System.Drawing.Color.SteelBlue;
        this.packageGroupBox.Controls.Add(this.packageCheckedListBox);
        this.packageGroupBox.Enabled = false;
        this.packageGroupBox.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.packageGroupBox.ForeColor = System.Drawing.Color.Black;
        this.packageGroupBox.Location = new System.Drawing.Point(383, 510);
        this.packageGroupBox.Margin = new System.Windows.Forms.Padding(4);
        this.packageGroupBox.Name = TextValues.PaymentPackageGroupBoxName;
        this.packageGroupBox.Padding = new System.Windows.Forms.Padding(4);
        this.packageGroupBox.Size = new System.Drawing.Size(357, 86);
        this.packageGroupBox.TabIndex = 4;
        this.packageGroupBox.TabStop = false;
        this.packageGroupBox.Text = TextValues.PaymentPackageGroupBoxText;
        this.packageGroupBox.Visible = false;
        // 
        // packageCheckedListBox
        // 
        this.packageCheckedListBox.BackColor = System.Drawing.Color.SteelBlue;
        this.packageCheckedListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.packageCheckedListBox.CheckOnClick = true;
        this.packageCheckedListBox.Enabled = false;
        this.packageCheckedListBox.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.packageCheckedListBox.ForeColor = System.Drawing.Color.Black;
        this.packageCheckedListBox.FormattingEnabled = true;
        this.packageCheckedListBox.HorizontalScrollbar = true;
        this.packageCheckedListBox.Items.AddRange(new object[] {
            TextValues.PaymentPackageMcx,
            TextValues.PaymentPackageNseCash,
            TextValues.PaymentPackageNseFno,
            TextValues.PaymentPackageCurrency});
        this.packageCheckedListBox.Location = new System.Drawing.Point(8, 27);
        this.packageCheckedListBox.Margin = new System.Windows.Forms.Padding(4);
        this.packageCheckedListBox.MultiColumn = true;
        this.packageCheckedListBox.Name = TextValues.PaymentPackageListName;
        this.packageCheckedListBox.Size = new System.Drawing.Size(327, 42);
        this.packageCheckedListBox.TabIndex = 5;
        this.packageCheckedListBox.Visible = false;
        // 
        // kindComboBox
        // 
        this.kindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.kindComboBox.FormattingEnabled = true;
        this.kindComboBox.Items.AddRange(new object[] {
            TextValues.PaymentKindNew,
            TextValues.PaymentKindRenewal,
            TextValues.PaymentKindUpgrade,
            TextValues.PaymentKindExtension});
        this.kindComboBox.Location = new System.Drawing.Point(141, 203);
        this.kindComboBox.Margin = new System.Windows.Forms.Padding(4);
        this.kindComboBox.Name = TextValues.PaymentKindComboBoxName;
        this.kindComboBox.Size = new System.Drawing.Size(223, 24);
        this.kindComboBox.TabIndex = 3;
        // 
        // kindLabel
        // 
        this.kindLabel.AutoSize = true;
        this.kindLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.kindLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.kindLabel.ForeColor = System.Drawing.Color.Black;
        this.kindLabel.Location = new System.Drawing.Point(21, 207);
        this.kindLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.kindLabel.Name = TextValues.PaymentKindLabelName;
        this.kindLabel.Size = new System.Drawing.Size(70, 20);
        this.kindLabel.TabIndex = 98;
        this.kindLabel.Text = TextValues.PaymentKindLabelText;
        this.kindLabel.Click += new System.EventHandler(this.label1_Click);
        // 
        // machineIdLabel
        // 
        this.machineIdLabel.AutoSize = true;
        this.machineIdLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.machineIdLabel.Location = new System.Drawing.Point(27, 42);
        this.machineIdLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.machineIdLabel.Name = TextValues.PaymentMachineIdLabelName;
        this.machineIdLabel.Size = new System.Drawing.Size(0, 23);
        this.machineIdLabel.TabIndex = 99;
        this.machineIdLabel.DoubleClick += new System.EventHandler(this.machineIdLabel_DoubleClick);
        // 
        // notificationLabel
        // 
        this.notificationLabel.AutoSize = true;
        this.notificationLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.notificationLabel.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.notificationLabel.ForeColor = System.Drawing.Color.Black;
        this.notificationLabel.Location = new System.Drawing.Point(21, 327);
        this.notificationLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.notificationLabel.Name = TextValues.PaymentNoteLabelName;
        this.notificationLabel.Size = new System.Drawing.Size(65, 20);
        this.notificationLabel.TabIndex = 101;
        this.notificationLabel.Text = TextValues.PaymentNoteLabelText;
        // 
        // notificationTextBox
        // 
        this.notificationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.notificationTextBox.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.notificationTextBox.Location = new System.Drawing.Point(141, 315);
        this.notificationTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.notificationTextBox.Name = TextValues.PaymentNoteTextBoxName;
        this.notificationTextBox.Size = new System.Drawing.Size(224, 85);
        this.notificationTextBox.TabIndex = 8;
        this.notificationTextBox.Text = "";
        // 
        // websiteButton
        // 
        this.websiteButton.Font = new System.Drawing.Font(TextValues.PaymentFormFontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.websiteButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.websiteButton.Location = new System.Drawing.Point(243, 407);
        this.websiteButton.Margin = new System.Windows.Forms.Padding(4);
        this.websiteButton.Name = TextValues.PaymentWebsiteButtonName;
        this.websiteButton.Size = new System.Drawing.Size(123, 42);
        this.websiteButton.TabIndex = 116;
        this.websiteButton.Text = TextValues.PaymentWebsiteButtonText;
        this.websiteButton.UseVisualStyleBackColor = true;
        this.websiteButton.Click += new System.EventHandler(this.button6_Click);
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.titleLabel.ForeColor = System.Drawing.Color.Black;
        this.titleLabel.Location = new System.Drawing.Point(88, 16);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Name = TextValues.PaymentTitleLabelName;
        this.titleLabel.Size = new System.Drawing.Size(230, 17);
        this.titleLabel.TabIndex = 117;
        this.titleLabel.Text = TextValues.PaymentTitleLabelText;
        // 
        // RegistrationForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(0, 153, 135);
        this.ClientSize = new System.Drawing.Size(385, 459);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.notificationTextBox);
        this.Controls.Add(this.notificationLabel);
        this.Controls.Add(this.machineIdLabel);
        this.Controls.Add(this.kindLabel);
        this.Controls.Add(this.kindComboBox);
        this.Controls.Add(this.packageGroupBox);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.registerButton);
        this.Controls.Add(this.daysTextBox);
        this.Controls.Add(this.daysLabel);
        this.Controls.Add(this.cashTextBox);
        this.Controls.Add(this.cashLabel);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.typeLabel);
        this.Controls.Add(this.typeComboBox);
        this.Controls.Add(this.codeTextBox);
        this.Controls.Add(this.codeLabel);
        this.Controls.Add(this.websiteButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(TextValues.PaymentFormIconResource)));
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = TextValues.PaymentFormName;
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = TextValues.PaymentFormText;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegistrationForm_FormClosing);
        this.Load += new System.EventHandler(this.RegistrationForm_Load);
        this.packageGroupBox.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
