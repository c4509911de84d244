// Messages of ActivationForm's registration checks and results.
public static class ConfigStrings
{
    /// <summary>
    /// Each text is only shown to the user and sets no rule itself. Const values are copied into
    /// the code that uses them when it is compiled, so callers must be rebuilt to pick up a change.
    /// </summary>
    public const string NameMissingMessage = "Please enter your name.";
    public const string InvalidEmailMessage = "Please enter a valid e-mail address.";
    /// <summary>
    /// The digit count in this text is not checked here. Whatever check shows this message decides
    /// what counts as a valid mobile number.
    /// </summary>
    public const string InvalidMobileMessage = "Please enter a valid 10-digit mobile number.";
    public const string AlreadyRegisteredMessage = "This device is already registered.";
    /// <summary>
    /// This message and the next both tell the user that the program will close, so their wording
    /// must match the caller's behaviour.
    /// </summary>
    public const string RegistrationAlreadySentMessage = "A registration for this device has already been sent. The program will now close.";
    public const string RegistrationSentMessage = "Your registration has been sent. The program will now close; start it again to use the 2-day trial.";
    public const string OtpSendFailedMessage = "The OTP could not be sent. Please check your details and try again.";
    public const string OtpVerifyFailedMessage = "The OTP could not be verified. The program will now close.";
}
