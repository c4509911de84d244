// Strings read by MachineInfo (src/MainProcess.cs: machine code, start checks) and by DataAccess.
public partial class TextValues
{
    // Machine code: WMI classes and properties (the same as ActivationForm's, so both give one code)
    public const string BiosClass = "Win32_BIOS";
    /// <summary>
    /// Each class and property here has an equal Fingerprint* counterpart in
    /// TextValues.Security.cs, for example BiosClass and BiosProperty against FingerprintBiosClass
    /// and FingerprintBiosManufacturerProperty. If one side is edited alone, the machine code and
    /// the fingerprint stop agreeing.
    /// </summary>
    public const string BiosProperty = "Manufacturer";
    public const string BiosSecondClass = "Win32_BIOS";
    public const string BiosSecondProperty = "SerialNumber";
    public const string CpuClass = "Win32_Processor";
    public const string CpuProperty = "UniqueId";
    public const string CpuSecondClass = "Win32_Processor";
    public const string CpuSecondProperty = "ProcessorId";
    public const string CpuThirdClass = "Win32_Processor";
    public const string CpuThirdProperty = "Name";
    public const string CpuFourthClass = "Win32_Processor";
    public const string CpuFourthProperty = "Manufacturer";
    public const string CpuExtraClass = "Win32_Processor";
    public const string CpuExtraProperty = "MaxClockSpeed";
    public const string BaseClass = "Win32_BaseBoard";
    public const string BaseProperty = "SerialNumber";
    /// <summary>
    /// This is a WMI object path, not a class. It names the single Win32_LogicalDisk instance whose
    /// key DeviceID is "c:", so only drive C's volume serial is read. The escaped quotes belong to
    /// the path's key syntax.
    /// </summary>
    public const string DiskPath = "win32_logicaldisk.deviceid=\"c:\"";
    public const string DiskSerialProperty = "VolumeSerialNumber";
    public const string MatchValue = "True";

    /// <summary>
    /// Every Alt constant holds exactly the value of its counterpart above, for example
    /// BiosClassAlt equals BiosClass and DiskPathAlt equals DiskPath. Either set therefore yields
    /// the same readings only while the two stay equal.
    /// </summary>
    public const string BiosClassAlt = "Win32_BIOS";
    public const string BiosPropertyAlt = "Manufacturer";
    public const string BiosSecondClassAlt = "Win32_BIOS";
    public const string BiosSecondPropertyAlt = "SerialNumber";
    public const string CpuClassAlt = "Win32_Processor";
    public const string CpuPropertyAlt = "UniqueId";
    public const string CpuSecondClassAlt = "Win32_Processor";
    public const string CpuSecondPropertyAlt = "ProcessorId";
    public const string CpuThirdClassAlt = "Win32_Processor";
    public const string CpuThirdPropertyAlt = "Name";
    public const string CpuFourthClassAlt = "Win32_Processor";
    public const string CpuFourthPropertyAlt = "Manufacturer";
    public const string CpuExtraClassAlt = "Win32_Processor";
    public const string CpuExtraPropertyAlt = "MaxClockSpeed";
    public const string BaseClassAlt = "Win32_BaseBoard";
    public const string BasePropertyAlt = "SerialNumber";
    public const string DiskPathAlt = "win32_logicaldisk.deviceid=\"c:\"";
    public const string DiskSerialPropertyAlt = "VolumeSerialNumber";

    // Machine code: the disk serial kept under HKEY_CURRENT_USER (the key must exist: OpenSubKey(path, true))
    public const string RegistryKeyPath = "Software";
    /// <summary>
    /// RegistryValueName, RegistrySetValueName, RegistryGetValueName, their Alt forms and
    /// FingerprintSerialValueName in TextValues.Security.cs are one string. A value written through
    /// the set name is therefore found again through the get name.
    /// </summary>
    public const string RegistryValueName = "AmifeederSerial";
    public const string RegistrySubKey = "Amifeeder";
    public const string RegistrySetValueName = "AmifeederSerial";
    public const string RegistryGetValueName = "AmifeederSerial";
    public const string RegistryKeyPathAlt = "Software";
    public const string RegistryValueNameAlt = "AmifeederSerial";
    public const string RegistrySubKeyAlt = "Amifeeder";
    public const string RegistrySetValueNameAlt = "AmifeederSerial";
    public const string RegistryGetValueNameAlt = "AmifeederSerial";

    // Start: log file (beside the exe), single instance, message box captions
    public const string LogTarget = "Amifeeder.log";
    /// <summary>
    /// ProcessName joined with ProgramFileSuffix gives Amifeeder.exe.
    /// </summary>
    public const string ProcessName = "Amifeeder";
    public const string ProgramFileSuffix = ".exe";
    /// <summary>
    /// This is the file name of Mono's runtime binary, used for matching a process started through
    /// that runtime rather than by its own executable.
    /// </summary>
    public const string HostProcessName = "mono-sgen";
    public const string ErrorCaption = "Amifeeder - Error";
    public const string RunningCaption = "Amifeeder";
    /// <summary>
    /// SameUserCaption and ExpiredCaption stop at an opening bracket; the text after it comes from
    /// the caller.
    /// </summary>
    public const string SameUserCaption = "Account in use [";
    public const string ExpiredCaption = "Account expired [";
    public const string EnvironmentProbeFile = "Amifeeder.check";

    // Account table [admin10] (rows inserted by ActivationForm) and its values
    public const string StatusColumn = "Status";
    public const string ActiveStatus = "active";
    public const string ExpiryColumn = "ExpiryDate";
    public const string DetailColumn = "Detail";
    public const string TypeColumn = "Type";
    public const string SerialType = "trial";
    public const string ImageColumn = "ShowHomePage";
    public const string LabelColumn = "ShowSupport";
    /// <summary>
    /// This names the ServerDate alias that AccountQuery adds with GETDATE(). The value read under
    /// it is the database server's clock at query time, not a stored column.
    /// </summary>
    public const string LastDateColumn = "ServerDate";

    // DataAccess: SQL Server statements
    public const string CountQueryStart = "SELECT COUNT(*) FROM [";
    /// <summary>
    /// CountQueryStart, a table name, CountQueryFilter and a condition make one statement. With
    /// table admin10 and condition X the text is SELECT COUNT(*) FROM [admin10] WHERE X. The square
    /// brackets let the table name hold spaces or reserved words.
    /// </summary>
    public const string CountQueryFilter = "] WHERE ";
    public const string AccountQuery = "SELECT *, GETDATE() AS ServerDate FROM [admin10] WHERE MachineId = @MachineId";
    public const string AccountCountQuery = "SELECT COUNT(*) FROM [admin10] WHERE MachineId = @MachineId";
    /// <summary>
    /// Both conditions must hold for a row to change. A row whose VendorCode differs is left as it
    /// is, and SQL Server then reports zero rows affected rather than an error.
    /// </summary>
    public const string UpdateAccessCommand = "UPDATE [admin10] SET LastAccess = GETDATE() WHERE MachineId = @MachineId AND VendorCode = @VendorCode";
    public const string MachineIdParameter = "@MachineId";
    public const string VendorCodeParameter = "@VendorCode";
    /// <summary>
    /// Rows come sorted by exch and then by symbol, so all symbols of one exchange arrive together
    /// in name order.
    /// </summary>
    public const string DefaultSymbolsQuery = "SELECT exch, symbol FROM [DefaultSymbols] ORDER BY exch, symbol";
}
