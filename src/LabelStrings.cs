// Messages of the start (MachineInfo.Main).
static class LabelStrings
{
    public const string AccountExpiredMessage = "Your Amifeeder account has expired. Please renew your subscription to continue receiving data.";
    /// <summary>
    /// DataAccess.CheckEnvironment checks three things: the runtime's major version is at least 4,
    /// the configuration file exists, and a probe file can be written and deleted in the program
    /// folder.
    /// </summary>
    public const string EnvironmentCheckFailedMessage = "The environment check failed. Amifeeder needs the .NET Framework 4.8 (or Mono), its settings file (Amifeeder.exe.config) and a program folder it can write to.";
    public const string AlreadyRunningMessage = "Amifeeder is already running.";
    public const string AccountInactiveMessage = "Your Amifeeder account is not active. Please contact your vendor.";
    /// <summary>
    /// IsUsedByAnotherUser leads to this state when more than one account row carries the machine
    /// code.
    /// </summary>
    public const string AccountInUseMessage = "This account is already used by another user.";
}
