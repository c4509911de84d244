/*
 * Reads the application's appSettings once, in the constructor, into public fields. Two of the
 * path settings are resolved against the program's folder, created on disk and given a trailing
 * separator. DataFolderPath is only resolved. A missing string key leaves its field null. A
 * missing path key reaches Path.Combine as null, which throws, so construction fails.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;

// The settings (appSettings of Amifeeder.exe.config). Public fields, so they can be pointed elsewhere.
public class FeedConfig
{
    public string PrimaryHost;
    public string ServerAddress;
    public string DataServiceUrlFormat;
    public string FeedBaseUrl;
    public string BackfillBaseUrl;
    public string NotificationPrefix;
    public string PrimaryConnectionString;
    public string StatusConnectionString;
    public string RateConnectionString;
    public string TertiaryConnectionString;
    public string AmibrokerFolderPath;
    public string DataDirectory;
    public string DataFolderPath;
    public string FallbackPassword;
    public string BrokerType;
    /// <summary>
    /// The constructor only stores the logger; nothing in this class writes to it.
    /// </summary>
    public FileLogger Logger;

    public FeedConfig(FileLogger logger)
    {
        Logger = logger;
        NameValueCollection settings = ConfigurationManager.AppSettings;
        PrimaryHost = settings["PrimaryHost"];
        ServerAddress = settings["ServerAddress"];
        DataServiceUrlFormat = settings["DataServiceUrlFormat"];
        FeedBaseUrl = settings["FeedBaseUrl"];
        BackfillBaseUrl = settings["BackfillBaseUrl"];
        NotificationPrefix = settings["NotificationPrefix"];
        PrimaryConnectionString = settings["PrimaryConnectionString"];
        StatusConnectionString = settings["StatusConnectionString"];
        RateConnectionString = settings["RateConnectionString"];
        TertiaryConnectionString = settings["TertiaryConnectionString"];
        // Both folders exist once the constructor returns. The trailing separator lets a file name
        // be appended by plain string concatenation.
        AmibrokerFolderPath = CreateFolder(settings["AmibrokerFolderPath"]);
        DataDirectory = CreateFolder(settings["DataDirectory"]);
        // Unlike the two folders above, this path is neither created nor given a trailing
        // separator.
        DataFolderPath = FullPath(settings["DataFolderPath"]);
        FallbackPassword = settings["FallbackPassword"];
        BrokerType = settings["BrokerType"];
    }

    // A relative path is taken beside the exe.
    private static string FullPath(string path)
    {
        // Path.Combine returns the second path unchanged when it is rooted, so absolute settings
        // pass through. GetFullPath folds "..": a base of C:\App\ with "..\Data" gives C:\Data.
        return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));
    }

    // Full path ending with a directory separator; the folder is created.
    private static string CreateFolder(string path)
    {
        string folder = FullPath(path);
        if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            folder += Path.DirectorySeparatorChar;
        }
        // CreateDirectory also creates missing parent folders and does nothing when the folder
        // already exists.
        Directory.CreateDirectory(folder);
        return folder;
    }
}
