/*
 * Gathers the helpers every test class uses. A feed server is started once on a free loopback
 * port, and each FeedConfig points its hosts at that server and its folders at a fresh temporary
 * folder. Reflection reads, writes and calls private members, and a timer answers message boxes.
 * The first FeedPort read, which NewConfig makes, creates the server, and every later config
 * reuses it. Parallel runs are off for the whole assembly, because the tests share this server,
 * the thread culture and one WinForms message loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Shared by the tests: the feed stand-in on a free port, a FeedConfig pointed at it, private access, dialogs answered
static class TestSupport
{
    /// <summary>
    /// Passing all seven markets to MainForm is what lets every view radio be used in the tests.
    /// </summary>
    public const string AllMarkets = "MCX,CURRENCY,NSECASH,NSEFUTURE,NCDEX,SPOTINDEX,OPTIONS";
    /// <summary>
    /// Set on the first FeedPort read and kept for the rest of the run.
    /// </summary>
    static FeedServer.Server server;
    static int port;

    public static int FeedPort
    {
        get
        {
            if (server == null)
            {
                port = FreePort();
                server = new FeedServer.Server(port);
                server.Start();
            }
            return port;
        }
    }

    /// <summary>
    /// Binding to port 0 lets the OS choose an unused loopback port. The listener is stopped at
    /// once, and only the number is kept.
    /// </summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return free;
    }

    public static FeedConfig NewConfig()
    {
        FileLogger logger = new FileLogger();
        // A GUID folder under the temp path gives each config its own files, named by 32 hex
        // digits.
        string folder = Path.Combine(Path.GetTempPath(), "amifeeder-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        logger.SetLogTarget(Path.Combine(folder, "test.log"));
        FeedConfig config = new FeedConfig(logger);
        // Every host and URL setting below names this one local server's address and port.
        string host = "127.0.0.1:" + FeedPort;
        config.PrimaryHost = host;
        config.ServerAddress = host;
        config.FeedBaseUrl = "http://" + host + "/eod";
        config.BackfillBaseUrl = "http://" + host + "/backfill/";
        config.NotificationPrefix = "http://" + host + "/backfill/";
        // These paths end with a separator because callers join them by string concatenation, for
        // example DataDirectory + file name.
        config.AmibrokerFolderPath = folder + Path.DirectorySeparatorChar;
        config.DataDirectory = folder + Path.DirectorySeparatorChar;
        // The database folder is only named here, not created.
        config.DataFolderPath = Path.Combine(folder, "database");
        return config;
    }

    // MainForm as MachineInfo.Main builds it, shown so that its load runs
    public static MainForm OpenMainForm(FeedConfig config, int measurementCount = 2, bool expired = false, string markets = AllMarkets)
    {
        // Tests vary only measurementCount, expired and markets. Show followed by DoEvents
        // processes the queued messages before the form is returned.
        MainForm form = new MainForm(config, DateTime.Now.AddDays(30), markets, "", 30, "TESTMACHINE",
            measurementCount, expired, new SplashForm2(), true, true);
        form.Show();
        Application.DoEvents();
        return form;
    }

    // Shows the view, checks its first `count` symbols and presses Add; returns the first symbol
    public static string AddFirst(MainForm form, string radio, int count = 1)
    {
        ((RadioButton)Get(form, radio)).Checked = true;
        // The view switch must be processed first, so that the list holds that view's master
        // before items are checked.
        Application.DoEvents();
        CheckedListBox list = (CheckedListBox)Get(form, "symbolListBox");
        for (int i = 0; i < count; i++)
        {
            // Items are checked from index 0; a count above the number of items makes
            // SetItemChecked throw.
            list.SetItemChecked(i, true);
        }
        Call(form, "OnSymbolCheckChanged", null, EventArgs.Empty);
        return (string)list.Items[0];
    }

    /// <summary>
    /// Copies the activity list box's lines as strings.
    /// </summary>
    public static List<string> Activity(MainForm form)
    {
        List<string> lines = new List<string>();
        foreach (object item in ((ListBox)Get(form, "ActivityListBox")).Items)
        {
            lines.Add((string)item);
        }
        return lines;
    }

    // The symbol's quotes are in the broker's database, and the activity list counts them
    public static void AssertImportedAndListed(MainForm form, FeedConfig config, string symbol)
    {
        string file = Path.Combine(config.DataFolderPath, symbol + ".txt");
        Assert.True(File.Exists(file), symbol);
        // Every line of the symbol's file must begin with the symbol and a comma.
        Assert.All(File.ReadAllLines(file), delegate (string bar) { Assert.StartsWith(symbol + ",", bar); });
        List<string> bars = JobBars(config, symbol);
        Assert.NotEmpty(bars);
        // The activity list must contain SymbolCountLine filled with the symbol and the count of
        // job-written bars only.
        Assert.Contains(string.Format(TextValues.SymbolCountLine, symbol, bars.Count), Activity(form));
    }

    // The symbol's imported lines that a job wrote: daily bars (no time) and the data file's minute bars,
    // not the lines of the live feed's polls, which are stamped with the poll's own time
    public static List<string> JobBars(FeedConfig config, string symbol)
    {
        List<string> minutes = new List<string>();
        // Minute bars are the lines beginning B, with their time in the fourth field. Appending
        // :00 matches the database's seconds, so 10:15 becomes 10:15:00.
        foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(FeedServer.Server).Assembly.Location), "feeddata.csv")))
        {
            if (line.StartsWith("B,"))
            {
                minutes.Add(line.Split(',')[3] + ":00");
            }
        }
        List<string> bars = new List<string>();
        foreach (string bar in File.ReadAllLines(Path.Combine(config.DataFolderPath, symbol + ".txt")))
        {
            // The third field is the time. A value with no colon is a daily bar and is kept, as is
            // any minute the data file lists.
            string time = bar.Split(',')[2];
            if (time.IndexOf(':') < 0 || minutes.Contains(time))
            {
                bars.Add(bar);
            }
        }
        return bars;
    }

    /// <summary>
    /// Tries an instance field, public or not, first. If none is found, it falls back to a property
    /// of that name, and a name matching neither throws NullReferenceException.
    /// </summary>
    public static object Get(object target, string name)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (field != null)
        {
            return field.GetValue(target);
        }
        return type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target, null);
    }

    public static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// Looks the method up by name alone, so an overloaded name throws AmbiguousMatchException.
    /// </summary>
    public static object Call(object target, string name, params object[] args)
    {
        MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        try
        {
            return method.Invoke(target, args);
        }
        catch (TargetInvocationException ex)
        {
            // Unwraps the reflection wrapper, so a test sees the method's own exception type.
            throw ex.InnerException;
        }
    }

    // Runs the action; every message box it shows is answered with the button named `answer`; returns their texts
    public static List<string> Answering(string answer, Action action)
    {
        List<string> texts = new List<string>();
        // A WinForms timer ticks on the UI thread, so it keeps firing while the action blocks
        // inside a modal message box's loop.
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                // A form counts as a message box only if it has a private msgbox_text field. Its
                // text is recorded before the button whose caption equals answer is clicked.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text == null)
                {
                    continue;
                }
                texts.Add((string)text.GetValue(form));
                foreach (Control control in form.Controls)
                {
                    if (control is Button && control.Text == answer)
                    {
                        ((Button)control).PerformClick();
                    }
                }
                // Closed whether or not a button matched, so the action can continue.
                form.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        return texts;
    }

    public static List<string> Dialogs(Action action)
    {
        return Answering("OK", action);
    }

    // Pumps the window until the condition holds or the time is up
    public static bool WaitFor(Func<bool> condition, int seconds = 20)
    {
        // The condition is tested before any wait, so one that already holds returns true at once.
        // Otherwise each round pumps messages and sleeps 50 ms until the deadline, which is 20
        // seconds by default.
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(50);
        }
        return true;
    }
}
