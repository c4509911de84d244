/*
 * Tests the program's start path, its running-instance lookup, and the activation and payment
 * registration forms. MachineInfo is reached by name through MainForm's assembly, including its
 * non-public Main and GetRunningInstances. While Main runs its own message loop, a 200 ms WinForms
 * timer watches the open forms, reads the activation form's device id and closes that form so the
 * call can finish. The registration tests fill text boxes, invoke the click handlers and assert on
 * the message texts that Dialogs collects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Assembly.GetType returns null for an unknown name, and each use below would then throw.
    /// </summary>
    static Type MachineInfoType
    {
        get { return typeof(MainForm).Assembly.GetType("MachineInfo"); }
    }

    [Fact]
    public void StartIsRefusedByTheLicenceServerAndOpensActivationWithTheDeviceId()
    {
        string deviceId = null;
        bool mainWindow = false;
        Timer timer = new Timer();
        timer.Interval = 200;
        // Runs inside Main's message loop, recording whether a MainForm ever appeared and copying
        // the device id before closing the activation form.
        timer.Tick += delegate
        {
            // A copy of OpenForms is iterated, because closing a form changes the live collection.
            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
            {
                mainWindow |= form is MainForm;
                if (form is ActivationForm)
                {
                    deviceId = ((TextBox)TestSupport.Get(form, "deviceIdTextBox")).Text;
                    form.Close();
                }
            }
        };
        timer.Start();
        // Any message box Main shows is collected. None is expected, because the refusal must lead
        // to the activation form instead.
        List<string> shown = TestSupport.Dialogs(delegate { MachineInfoType.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null); });
        timer.Stop();

        Assert.Empty(shown);
        Assert.False(mainWindow);
        // The device id must be 16 characters long and equal MachineInfo's static MachineCode
        // field.
        Assert.Equal(16, deviceId.Length);
        Assert.Equal(MachineInfoType.GetField("MachineCode").GetValue(null), deviceId);
    }

    [Fact]
    public void AnInstanceRunningUnderMonoIsFound()
    {
        string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
        MethodInfo running = MachineInfoType.GetMethod("GetRunningInstances", BindingFlags.Static | BindingFlags.NonPublic);
        // The current count is the baseline, because other copies may already be running.
        int before = ((Process[])running.Invoke(null, new object[] { TextValues.ProcessName })).Length;
        // Starts another copy of the program from the test assembly's folder. The lookup must
        // report exactly one more instance within 10 seconds.
        ProcessStartInfo start = new ProcessStartInfo("mono", "Amifeeder.exe");
        start.WorkingDirectory = folder;
        start.UseShellExecute = false;
        Process other = Process.Start(start);
        try
        {
            Assert.True(TestSupport.WaitFor(delegate { return ((Process[])running.Invoke(null, new object[] { TextValues.ProcessName })).Length == before + 1; }, 10));
        }
        finally
        {
            // Killed in finally, so a failed wait still ends the extra process.
            other.Kill();
        }
    }
}

public class RegistrationTests
{
    static ActivationForm NewActivation()
    {
        return new ActivationForm(TestSupport.NewConfig(), "AMIFEEDER");
    }

    /// <summary>
    /// Fills the three fields, invokes the Save handler and returns every message box text shown.
    /// </summary>
    static List<string> Register(ActivationForm form, string name, string email, string phone)
    {
        ((TextBox)TestSupport.Get(form, "nameTextBox")).Text = name;
        ((TextBox)TestSupport.Get(form, "emailTextBox")).Text = email;
        ((TextBox)TestSupport.Get(form, "phoneTextBox")).Text = phone;
        return TestSupport.Dialogs(delegate { TestSupport.Call(form, "SaveButton_Click", null, EventArgs.Empty); });
    }

    [Fact]
    public void DeviceRegistrationIsRefusedWithTheProgramsOwnMessage()
    {
        ActivationForm form = NewActivation();
        // Well-formed details are refused with one message that starts with
        // ActivationFailedMessage and has more text after it. The name field keeps what was typed.
        List<string> shown = Register(form, "Ravi Kumar", "ravi@example.com", "9876543210");
        Assert.Single(shown);
        Assert.StartsWith(TextValues.ActivationFailedMessage, shown[0]);
        Assert.True(shown[0].Length > TextValues.ActivationFailedMessage.Length);
        Assert.Equal("Ravi Kumar", ((TextBox)TestSupport.Get(form, "nameTextBox")).Text);
        form.Dispose();
    }

    [Fact]
    public void DeviceRegistrationChecksNameEmailAndPhone()
    {
        ActivationForm form = NewActivation();
        // Each bad field gives only its own message: an empty name, an email without @, five
        // digits, a ten-digit number starting with 5, and letters inside the number.
        Assert.Equal(new[] { ConfigStrings.NameMissingMessage }, Register(form, "", "ravi@example.com", "9876543210"));
        Assert.Equal(new[] { ConfigStrings.InvalidEmailMessage }, Register(form, "Ravi", "ravi.example.com", "9876543210"));
        Assert.Equal(new[] { ConfigStrings.InvalidMobileMessage }, Register(form, "Ravi", "ravi@example.com", "98765"));
        Assert.Equal(new[] { ConfigStrings.InvalidMobileMessage }, Register(form, "Ravi", "ravi@example.com", "5876543210"));
        Assert.Equal(new[] { ConfigStrings.InvalidMobileMessage }, Register(form, "Ravi", "ravi@example.com", "98765abc10"));
        form.Dispose();
    }

    static RegistrationForm NewRegistration()
    {
        FeedConfig config = TestSupport.NewConfig();
        // The form receives a SqlConnection built from the config's tertiary connection string.
        return new RegistrationForm("admin10", new System.Data.SqlClient.SqlConnection(config.TertiaryConnectionString), "47A54CCD2A81EFC9", "Ravi", 1, "AMIFEEDER");
    }

    /// <summary>
    /// Fills name, code, amount and days, invokes the button handler and returns the messages
    /// shown.
    /// </summary>
    static List<string> Pay(RegistrationForm form, string name, string code, string cash, string days)
    {
        ((TextBox)TestSupport.Get(form, "nameTextBox")).Text = name;
        ((TextBox)TestSupport.Get(form, "codeTextBox")).Text = code;
        ((TextBox)TestSupport.Get(form, "cashTextBox")).Text = cash;
        ((TextBox)TestSupport.Get(form, "daysTextBox")).Text = days;
        return TestSupport.Dialogs(delegate { TestSupport.Call(form, "button1_Click", null, EventArgs.Empty); });
    }

    [Fact]
    public void PaymentRegistrationIsRefusedByTheBillingServer()
    {
        RegistrationForm form = NewRegistration();
        Assert.Equal(new[] { TextValues.PaymentSaveFailedMessage }, Pay(form, "Ravi", "PAY123", "1500", "30"));
        // After the refusal, the entered code is still in its box.
        Assert.Equal("PAY123", ((TextBox)TestSupport.Get(form, "codeTextBox")).Text);
        // the finalizer's call leaves the controls to their own finalizers
        typeof(RegistrationForm).GetMethod("Dispose", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null).Invoke(form, new object[] { false });
        // Dispose(false) must leave the register button undisposed. The normal Dispose that
        // follows still cleans up the form.
        Assert.False(((Button)TestSupport.Get(form, "registerButton")).IsDisposed);
        form.Dispose();
    }

    [Fact]
    public void PaymentRegistrationChecksItsFieldsAndTheTypeSetsTheDays()
    {
        RegistrationForm form = NewRegistration();
        Assert.Equal(new[] { TextValues.PaymentNameMissingMessage }, Pay(form, "", "PAY123", "1500", "30"));
        Assert.Equal(new[] { TextValues.PaymentCodeMissingMessage }, Pay(form, "Ravi", "", "1500", "30"));
        Assert.Equal(new[] { TextValues.PaymentAmountMissingMessage }, Pay(form, "Ravi", "PAY123", "", "30"));
        // 15.5 is rejected as not a whole amount.
        Assert.Equal(new[] { TextValues.PaymentAmountNotWholeMessage }, Pay(form, "Ravi", "PAY123", "15.5", "30"));
        ((ComboBox)TestSupport.Get(form, "typeComboBox")).SelectedIndex = 2;
        // Choosing type index 2 sets the days label to the half-yearly text. An empty days field
        // then gives the days-missing message with that text appended.
        Assert.Equal(TextValues.PaymentHalfYearlyDaysText, ((Label)TestSupport.Get(form, "daysLabel")).Text);
        Assert.Equal(new[] { TextValues.PaymentDaysMissingMessage + TextValues.PaymentHalfYearlyDaysText }, Pay(form, "Ravi", "PAY123", "1500", ""));
        form.Dispose();
    }
}
