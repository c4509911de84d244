/*
 * Builds a machine code by reading BIOS, CPU, BASE and disk identifiers through WMI, joining them
 * into one labeled string, hashing it with MD5 and keeping the first 16 hex characters. Main uses
 * the alternate variant of that code to look up an account. Depending on whether a row exists, its
 * status and dates, and the other-user check, it shows the activation form, exits with a message
 * or runs the main form. Both variants cache their result in one shared static field, so whichever
 * runs first fixes the code for the whole process. Disk serials are kept in the current user's
 * registry, so later runs reuse the stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;

static class MachineInfo
{
    /// <summary>
    /// Cache shared by GetMachineCode and GetMachineCodeAlternate; an empty string means it has not
    /// been computed yet.
    /// </summary>
    public static string MachineCode;

    static MachineInfo()
    {
        MachineCode = "";
    }

    /// <summary>
    /// Computes only on the first call and returns the cached field after that. The labels are
    /// joined in a different order than in the alternate variant, so the two variants hash
    /// different input for the same machine.
    /// </summary>
    public static string GetMachineCode()
    {
        if (string.IsNullOrEmpty(MachineCode))
        {
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            string Stringdriveid = disk["VolumeSerialNumber"].ToString();
            // The hashed text has the form "\nBIOS >> <bios>CPU >> <cpu>\nBASE >>
            // <base>\nSerialNumber >><disk>"; the CPU label has no newline before it.
            MachineCode = GetHash(
                "\nBIOS >> " + GetBiosId() +
                "CPU >> " + GetCpuId() +
                "\nBASE >> " + GetBaseId()
                + "\nSerialNumber >>"
                + GetDiskSerial());
        }
        return MachineCode;
    }
    /// <summary>
    /// Puts CPU first and gives every later label a newline. It shares the MachineCode cache, so it
    /// returns the other variant's value if GetMachineCode has already run.
    /// </summary>
    public static string GetMachineCodeAlternate()
    {
        if (string.IsNullOrEmpty(MachineCode))
        {
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            string Stringdriveid = disk["VolumeSerialNumber"].ToString();
            MachineCode = GetHashAlternate(
                "CPU >> " + GetCpuIdAlternate()
                + "\nBIOS >> " + GetBiosIdAlternate()
                + "\nBASE >> " + GetBaseIdAlternate()
                + "\nSerialNumber >>"
                + GetDiskSerialAlternate());
        }
        return MachineCode;
    }
    /// <summary>
    /// ASCIIEncoding turns characters outside ASCII into '?', so identifiers that differ only in
    /// such characters give the same hash.
    /// </summary>
    private static string GetHashAlternate(string input)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        byte[] bytes = encoding.GetBytes(input);
        return ToHexString(md5.ComputeHash(bytes));
    }
    private static string GetBaseIdAlternate()
    {
        return GetIdentifierAlternate(TextValues.BaseClassAlt, TextValues.BasePropertyAlt);
    }
    //Get an ID for BIOS
    private static string GetBiosIdAlternate()
    {
        // Joins two reads; a source that yields nothing adds an empty string.
        return GetIdentifierAlternate(TextValues.BiosClassAlt, TextValues.BiosPropertyAlt)
            + GetIdentifierAlternate(TextValues.BiosSecondClassAlt, TextValues.BiosSecondPropertyAlt);
    }
    // Get a CPU ID
    private static string GetCpuIdAlternate()
    {
        // Fallback chain: the second source is tried only when the first is empty. When both are
        // empty, the third is tried, then the fourth if the third is also empty, and the extra
        // source is appended in that branch whatever the third and fourth returned.
        string retVal = GetIdentifierAlternate(TextValues.CpuClassAlt, TextValues.CpuPropertyAlt);
        if (retVal == "")
        {
            retVal = GetIdentifierAlternate(TextValues.CpuSecondClassAlt, TextValues.CpuSecondPropertyAlt);
            if (retVal == "")
            {
                retVal = GetIdentifierAlternate(TextValues.CpuThirdClassAlt, TextValues.CpuThirdPropertyAlt);
                if (retVal == "")
                {
                    retVal = GetIdentifierAlternate(TextValues.CpuFourthClassAlt, TextValues.CpuFourthPropertyAlt);
                }
                retVal += GetIdentifierAlternate(TextValues.CpuExtraClassAlt, TextValues.CpuExtraPropertyAlt);
            }
        }
        return retVal;
    }
    //Return a hardware identifier
    private static string GetIdentifierAlternate(string wmiClass, string wmiProperty)
    {
        // Returns the property of the first instance whose read succeeds. A null property throws
        // on ToString, the empty catch skips that instance and the loop moves on; the result is ""
        // if no instance yields a value.
        string result = "";
        ManagementClass managementClass = new ManagementClass(wmiClass);
        ManagementObjectCollection instances = managementClass.GetInstances();
        foreach (ManagementObject managementObject in instances)
        {
            if (result == "")
            {
                //Get only the first one
                try
                {
                    result = managementObject[wmiProperty].ToString();
                    break;
                }
                catch
                {
                }
            }
        }
        return result;
    }
    private static string GetDiskSerialAlternate()
    {
        // The WMI disk read comes before the registry check, so a failure here throws even when a
        // value is already stored.
        ManagementObject disk = new ManagementObject(TextValues.DiskPathAlt);
        disk.Get();
        string hddSerialNo = disk[TextValues.DiskSerialPropertyAlt].ToString();
        // Get Serial No from register
        Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(TextValues.RegistryKeyPathAlt, true);
        object storedValue = registryKey.GetValue(TextValues.RegistryValueNameAlt);
        // Once a value is stored it is returned instead of the current disk serial, so the code
        // stays the same if the disk serial later changes.
        if (storedValue != null)
        {
            registryKey.Close();
            return storedValue.ToString();
        }
        else
        {
            //write key & value
            registryKey.CreateSubKey(TextValues.RegistrySubKeyAlt);
            // The value is written on the opened key itself, not on the subkey created just above.
            registryKey.SetValue(TextValues.RegistrySetValueNameAlt, hddSerialNo, RegistryValueKind.String);
            registryKey.GetValue(TextValues.RegistryGetValueNameAlt);
            registryKey.Close();
            return hddSerialNo;
        }
    }
    private static string GetHash(string input)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        byte[] bytes = encoding.GetBytes(input);
        return ToHexString(md5.ComputeHash(bytes));
    }
    /// <summary>
    /// Writes each byte as two uppercase hex digits, high nibble first. Example: 0x3C gives upper
    /// 3, appended as the int "3", and lower 12, which becomes (char)(12 - 10 + 65) = 'C', so the
    /// pair is "3C".
    /// </summary>
    private static string ToHexString(byte[] hash)
    {
        string retval = string.Empty;

        byte value;
        for (int i = 0; i < hash.Length; i++)
        {
            value = hash[i];
            int lower = value & 0xf;
            int upper = value >> 4 & 0xf;
            if (upper > 9)
                retval += ((char)(upper - 10 + 65));
            else
                retval += (upper);
            if (lower > 9)
                retval += ((char)(lower - 10 + 65));
            else
                retval += (lower);
            if (i + 1 != hash.Length && (i + 1) % 2 == 0)
            {
                retval += ("");
            }
        }
        // MD5 gives 16 bytes, which become 32 characters; Remove(16) keeps only the first 16, the
        // hex of the first 8 bytes.
        return retval.Remove(16);
    }
    [STAThread]
    static void Main()
    {
        // Any exception during startup ends here, showing its message and stack trace before Main
        // returns.
        try
        {
            if (!DataAccess.CheckEnvironment())
            {
                MessageBox.Show(LabelStrings.EnvironmentCheckFailedMessage, TextValues.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else
            {
                FileLogger logger = new FileLogger();
                logger.SetLogTarget(TextValues.LogTarget);
                FeedConfig feedConfig = new FeedConfig(logger);

                //إذا كان البرنامج مفتوح - لا تفتحه مرة آخرى
                Process[] runningProcesses = GetRunningInstances(TextValues.ProcessName);

                // GetProcessesByName includes the current process when its name matches, so a
                // count above one means another instance is also running.
                if (runningProcesses.Length > 1)
                {
                    MessageBox.Show(LabelStrings.AlreadyRunningMessage, TextValues.RunningCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // No message loop is running yet, so Main simply reaches its end after this.
                    Application.Exit();
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);


                    // Shown before the lookups. It is closed before the activation form and before
                    // the in-use and expired messages; otherwise it is handed to MainForm.
                    SplashForm2 loadingForm = new SplashForm2();
                    loadingForm.Show();

                    // Stores the result in the shared cache, so any later call to either variant
                    // returns this value.
                    MachineCode = GetMachineCodeAlternate();

                    DataTable table = DataAccess.GetAccount(MachineCode, feedConfig);
                
                    // No matching row means the machine is not activated, so the activation form
                    // runs instead of the main form.
                    if (table.Rows.Count == 0)//account is not activited
                    {
                        loadingForm.Close();
                        Application.Run(new ActivationForm(feedConfig, feedConfig.FallbackPassword));
                    }
                    else
                    {
                        // These defaults remain in effect if the try block below throws: one
                        // measurement, expiry at the current time, empty strings.
                        int measurementcount = 1;
                        DateTime expiryDate = DateTime.Now;

                        string accountDetail = "";
                        string accountNote = "";
                        string accountType = "";

                        // Read outside the inner try, so a bad value here goes to the outer catch
                        // and shows the error message.
                        bool image = System.Convert.ToBoolean(table.Rows[0][TextValues.ImageColumn]);
                        bool label = System.Convert.ToBoolean(table.Rows[0][TextValues.LabelColumn]);

                        // The empty catch keeps the defaults; for example, an expiry value that
                        // cannot be parsed leaves expiryDate at the current time.
                        try
                        {
                            if (string.Equals(table.Rows[0][TextValues.StatusColumn].ToString().ToLower().Trim(), TextValues.ActiveStatus))
                            {
                                DateTime expirydate = Convert.ToDateTime(table.Rows[0][TextValues.ExpiryColumn].ToString());

                                // The extra day makes the expiry day itself count: an expiry at
                                // midnight of day D becomes midnight of day D+1.
                                expiryDate = expirydate.AddDays(1.0);

                                accountDetail = table.Rows[0][TextValues.DetailColumn].ToString();
                                accountType = table.Rows[0][TextValues.TypeColumn].ToString();

                                // The serial type gives one measurement; any other type, including
                                // empty, gives two.
                                if (accountType.Trim().ToLower() == TextValues.SerialType)
                                {
                                    measurementcount = 1;
                                }
                                else
                                {
                                    measurementcount = 2;
                                }
                            }
                            else
                            {
                                MessageBox.Show(LabelStrings.AccountInactiveMessage);
                                Application.Exit();
                                // The return is needed because Application.Exit does not stop
                                // Main; without it, the date calculation below would still run.
                                return;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        int remainingDays = 0;
                        DateTime finalDate1 = Convert.ToDateTime(table.Rows[0][TextValues.LastDateColumn].ToString());
                        // Equal calendar days count as zero remaining days, whatever the times of
                        // day.
                        if (finalDate1.Day == expiryDate.Day && finalDate1.Month == expiryDate.Month && finalDate1.Year == expiryDate.Year)
                        {
                            remainingDays = 0;
                        }
                        else
                        {
                            // TimeSpan.Days truncates toward zero. With expiry at 00:00 of D+1 and
                            // the last date at 18:00 of D, the span is 6 hours, so Days is 0 and
                            // the positive span raises it to 1. A span of minus 6 hours also gives
                            // 0 Days, but because it is negative it stays at 0.
                            TimeSpan span = expiryDate - finalDate1;
                            remainingDays = span.Days;
                            if ((remainingDays == 0) & (span.TotalMilliseconds > 0))
                            {
                                remainingDays = 1;
                            }
                        }
                        bool sameUser = DataAccess.IsUsedByAnotherUser(MachineCode, feedConfig);


                        // A true result from IsUsedByAnotherUser shows a warning with the machine
                        // code in the caption and exits without starting a form.
                        if (sameUser)
                        {
                            loadingForm.Close();
                            MessageBox.Show(LabelStrings.AccountInUseMessage, TextValues.SameUserCaption + MachineCode + "]", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            Application.Exit();

                        }
                        else
                        {
                            // Reverses the added day so MainForm receives the stored date; if the
                            // try block failed, this is the current time minus one day.
                            expiryDate = expiryDate.AddDays(-1.0);
                            // Runs before either MainForm branch, so access is recorded whether or
                            // not the account has expired.
                            DataAccess.UpdateAccess(feedConfig.FallbackPassword, MachineCode, feedConfig);
                            // Positive days run MainForm with the flag false; zero or negative
                            // days show the expired message first and then run MainForm with the
                            // flag true.
                            if (remainingDays > 0)
                            {
                                Application.Run(new MainForm(feedConfig, expiryDate, accountDetail, accountNote,
                                    remainingDays, MachineCode, measurementcount, false, loadingForm, image, label));
                            }
                            else
                            {
                                loadingForm.Close();
                                DialogResult dialogresult = MessageBox.Show(LabelStrings.AccountExpiredMessage, TextValues.ExpiredCaption + MachineCode + "]", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                if (dialogresult == System.Windows.Forms.DialogResult.OK)
                                {
                                    Application.Run(new MainForm(feedConfig, expiryDate, accountDetail, accountNote,
                                    remainingDays, MachineCode, measurementcount, true, loadingForm, image, label));
                                }
                            }

                        }
                    }
                }

            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message + " " + ex.StackTrace);
        }
    }
    private static string GetBaseId()
    {
        return GetIdentifier(TextValues.BaseClass, TextValues.BaseProperty);
    }
    //Get an ID for BIOS
    private static string GetBiosId()
    {
        return GetIdentifier(TextValues.BiosClass, TextValues.BiosProperty)
        + GetIdentifier(TextValues.BiosSecondClass, TextValues.BiosSecondProperty);
    }
    // Get a CPU ID
    private static string GetCpuId()
    {
        // Same fallback chain as GetCpuIdAlternate, but read through the non-alternate class and
        // property names.
        string retVal = GetIdentifier(TextValues.CpuClass, TextValues.CpuProperty);
        if (retVal == "")
        {
            retVal = GetIdentifier(TextValues.CpuSecondClass, TextValues.CpuSecondProperty);
            if (retVal == "")
            {
                retVal = GetIdentifier(TextValues.CpuThirdClass, TextValues.CpuThirdProperty);
                if (retVal == "")
                {
                    retVal = GetIdentifier(TextValues.CpuFourthClass, TextValues.CpuFourthProperty);
                }
                retVal += GetIdentifier(TextValues.CpuExtraClass, TextValues.CpuExtraProperty);
            }
        }
        return retVal;
    }
    private static string GetDiskSerial()
    {
        ManagementObject disk = new ManagementObject(TextValues.DiskPath);
        disk.Get();
        string hddSerialNo = disk[TextValues.DiskSerialProperty].ToString();
        // Get Serial No from register
        Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(TextValues.RegistryKeyPath, true);
        object storedValue = registryKey.GetValue(TextValues.RegistryValueName);
        if (storedValue != null)
        {
            registryKey.Close();
            return storedValue.ToString();
        }
        else
        {
            //write key & value
            registryKey.CreateSubKey(TextValues.RegistrySubKey);
            registryKey.SetValue(TextValues.RegistrySetValueName, hddSerialNo, RegistryValueKind.String);
            registryKey.GetValue(TextValues.RegistryGetValueName);
            registryKey.Close();
            return hddSerialNo;
        }
    }
    /// <summary>
    /// Only instances whose filterProperty text equals TextValues.MatchValue are considered. The
    /// filter read is outside the try, so an instance where that value is null throws to the
    /// caller.
    /// </summary>
    private static string GetIdentifier(string wmiClass, string wmiProperty, string filterProperty)
    {
        string result = "";
        ManagementClass managementClass = new ManagementClass(wmiClass);
        ManagementObjectCollection instances = managementClass.GetInstances();
        foreach (ManagementBaseObject item in instances)
        {
            ManagementObject managementObject = (ManagementObject)item;
            if (managementObject[filterProperty].ToString() == TextValues.MatchValue && result == "")
            {
                //Get only the first one
                try
                {
                    result = managementObject[wmiProperty].ToString();
                    break;
                }
                catch
                {
                }
            }
        }
        return result;
    }
    //Return a hardware identifier
    private static string GetIdentifier(string wmiClass, string wmiProperty)
    {
        string result = "";
        ManagementClass managementClass = new ManagementClass(wmiClass);
        ManagementObjectCollection instances = managementClass.GetInstances();
        foreach (ManagementObject managementObject in instances)
        {
            if (result == "")
            {
                //Get only the first one
                try
                {
                    result = managementObject[wmiProperty].ToString();
                    break;

                }
                catch
                {
                }
            }

        }

        return result;
    }
    // Under Mono another instance is named after the runtime (mono-sgen), not after the program:
    // those whose command line names the program's exe count as well.
    private static Process[] GetRunningInstances(string processName)
    {
        // Starts with processes named after the program; the current process is included here when
        // its name matches.
        List<Process> instances = new List<Process>(Process.GetProcessesByName(processName));
        int currentId = Process.GetCurrentProcess().Id;
        foreach (Process process in Process.GetProcessesByName(TextValues.HostProcessName))
        {
            if (process.Id == currentId)
            {
                continue;
            }
            // The query text ends with the process id; each returned item whose command line
            // matches adds that host process once per item.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(TextValues.CommandLineQuery + process.Id))
            {
                foreach (ManagementBaseObject item in searcher.Get())
                {
                    string commandLine = (string)item[TextValues.CommandLineProperty];
                    // Case-insensitive substring test for the program name followed by the file
                    // suffix; processes with no readable command line are skipped.
                    if (commandLine != null && commandLine.IndexOf(processName + TextValues.ProgramFileSuffix, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        instances.Add(process);
                    }
                }
            }
        }
        return instances.ToArray();
    }
}
