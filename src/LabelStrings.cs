// Messages of the start (MachineInfo.Main).
static class LabelStrings
{
    public const string FirstLabel = "Your Amifeeder account has expired. Please renew your subscription to continue receiving data.";
    public const string SecondLabel = "The environment check failed. Amifeeder needs the .NET Framework 4.8 (or Mono), its settings file (Amifeeder.exe.config) and a program folder it can write to.";
    public const string ThirdLabel = "Amifeeder is already running.";
    public const string FourthLabel = "Your Amifeeder account is not active. Please contact your vendor.";
    public const string FifthLabel = "This account is already used by another user.";
}
