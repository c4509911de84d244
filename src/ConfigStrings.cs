// Messages of ActivationForm's registration checks and results.
public static class ConfigStrings
{
    public const string TitleKey = "Please enter your name.";
    public const string SubtitleKey = "Please enter a valid e-mail address.";
    public const string ColorKey = "Please enter a valid 10-digit mobile number.";
    public const string FooterKey = "This device is already registered.";
    public const string WidthKey = "A registration for this device has already been sent. The program will now close.";
    public const string HeightKey = "Your registration has been sent. The program will now close; start it again to use the 2-day trial.";
    public const string FontKey = "The OTP could not be sent. Please check your details and try again.";
    public const string IconKey = "The OTP could not be verified. The program will now close.";
}
