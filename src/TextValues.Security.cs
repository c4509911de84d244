// Strings read by ActivationForm (device registration) and RegistrationForm (payment registration).
public partial class TextValues
{
    // ActivationForm: WMI classes and properties of the machine fingerprint
    public const string FingerprintBiosClass = "Win32_BIOS";
    /// <summary>
    /// These WMI names mirror the machine-code set in TextValues.MachineInfo.cs value for value.
    /// The fingerprint and that code agree only while both sides stay equal.
    /// </summary>
    public const string FingerprintBiosManufacturerProperty = "Manufacturer";
    public const string FingerprintBiosSerialProperty = "SerialNumber";
    public const string FingerprintCpuClass = "Win32_Processor";
    public const string FingerprintCpuUniqueIdProperty = "UniqueId";
    public const string FingerprintCpuProcessorIdProperty = "ProcessorId";
    public const string FingerprintCpuNameProperty = "Name";
    public const string FingerprintCpuManufacturerProperty = "Manufacturer";
    public const string FingerprintCpuClockSpeedProperty = "MaxClockSpeed";
    public const string FingerprintBaseBoardClass = "Win32_BaseBoard";
    public const string FingerprintBaseBoardSerialProperty = "SerialNumber";
    /// <summary>
    /// This object path selects the Win32_LogicalDisk instance with DeviceID "c:", so only drive
    /// C's volume serial enters the fingerprint.
    /// </summary>
    public const string FingerprintDiskPath = "win32_logicaldisk.deviceid=\"c:\"";
    public const string FingerprintDiskSerialProperty = "VolumeSerialNumber";

    // ActivationForm: registry key (HKCU) and value names keeping the disk serial
    public const string FingerprintRegistryKeyPath = "Software";
    /// <summary>
    /// The value name and FingerprintRegistrySubKey form the same pair as RegistryValueName and
    /// RegistrySubKey in TextValues.MachineInfo.cs, so both readers meet one stored serial.
    /// </summary>
    public const string FingerprintSerialValueName = "AmifeederSerial";
    public const string FingerprintRegistrySubKey = "Amifeeder";

    // ActivationForm.SaveButton_Click: captions, device check, trial values
    public const string ActivationNameCaption = "Name";
    public const string ActivationEmailCaption = "E-mail";
    public const string ActivationMobileCaption = "Mobile Number";
    /// <summary>
    /// This opens a quoted SQL literal, so whatever follows must supply the closing single quote.
    /// With id ABC the condition reads MachineId = 'ABC'.
    /// </summary>
    public const string ActivationMachineIdFilter = "MachineId = '";
    public const string DeviceRegistrationCaption = "Device Registration";
    public const string ActivationTrialType = "Trial";
    /// <summary>
    /// The list holds seven markets, each followed by a comma, the last included. Splitting it on
    /// commas gives the seven names plus one empty item at the end.
    /// </summary>
    public const string ActivationTrialMarkets = "mcx,currency,nsecash,nsefuture,ncdex,spotindex,options,";
    public const string ActivationNoMarketMessage = "No market is available for this registration.";
    public const string ActivationActiveStatus = "Active";

    // ActivationForm.SaveButton_Click: INSERT INTO [admin10] and its parameters
    public const string ActivationInsertStart = "INSERT INTO [";
    /// <summary>
    /// This text follows ActivationInsertStart and a table name, for example [admin10]. The eleven
    /// columns pair with the eleven placeholders by position. Each placeholder must equal one of
    /// the Activation...Parameter names below, or SQL Server rejects the command for an undeclared
    /// variable.
    /// </summary>
    public const string ActivationInsertRest = "] (Name, Email, Mobile, Detail, Status, Type, StartDate, ExpiryDate, MachineId, CreatedOn, VendorCode) VALUES (@Name, @Email, @Mobile, @Detail, @Status, @Type, @StartDate, @ExpiryDate, @MachineId, @CreatedOn, @VendorCode)";
    public const string ActivationNameParameter = "@Name";
    public const string ActivationEmailParameter = "@Email";
    public const string ActivationMobileParameter = "@Mobile";
    public const string ActivationDetailParameter = "@Detail";
    public const string ActivationStatusParameter = "@Status";
    public const string ActivationTypeParameter = "@Type";
    public const string ActivationStartDateParameter = "@StartDate";
    public const string ActivationExpiryDateParameter = "@ExpiryDate";
    public const string ActivationMachineIdParameter = "@MachineId";
    public const string ActivationCreatedOnParameter = "@CreatedOn";
    public const string ActivationVendorCodeParameter = "@VendorCode";
    /// <summary>
    /// The message ends in a colon and a space, so a reason can follow it in one line.
    /// </summary>
    public const string ActivationFailedMessage = "Registration could not be completed: ";

    // ActivationForm.RegisterWithOtp_Click: captions, device check, trial values
    public const string OtpSuccessColumn = "Success";
    public const string OtpSendFailedCaption = "OTP";
    public const string OtpVerifyFailedCaption = "OTP Verification";

    // ActivationForm: server date and the registration already on file
    public const string ServerDateQuery = "SELECT GETDATE() AS ServerDate";
    /// <summary>
    /// This must equal the alias in ServerDateQuery, because the result column is looked up by this
    /// name. The value is the database server's time, not the local clock.
    /// </summary>
    public const string ServerDateResultColumn = "ServerDate";
    /// <summary>
    /// RegisteredDeviceQueryStart and RegisteredDeviceQueryEnd wrap a machine id in single quotes.
    /// With id ABC the full text is SELECT Name, Email, Mobile FROM [admin10] WHERE MachineId =
    /// 'ABC'. The three columns read back are the Registered...Column names below.
    /// </summary>
    public const string RegisteredDeviceQueryStart = "SELECT Name, Email, Mobile FROM [admin10] WHERE MachineId = '";
    public const string RegisteredDeviceQueryEnd = "'";
    public const string RegisteredNameColumn = "Name";
    public const string RegisteredEmailColumn = "Email";
    public const string RegisteredMobileColumn = "Mobile";

    // ActivationForm: alternate fingerprint (same classes and properties)
    public const string WmiFilterMatchValue = "True";

    // ActivationForm: OTP request (form post to the primary host) and check
    public const string OtpUrlScheme = "http://";
    public const string OtpRequestPath = "/otp/request";
    /// <summary>
    /// The first field has no leading ampersand and the rest do. Joined in this order with values
    /// A, B, C and D, the body is name=A&amp;email=B&amp;mobile=C&amp;machinecode=D.
    /// </summary>
    public const string OtpNameField = "name=";
    public const string OtpEmailField = "&email=";
    public const string OtpMobileField = "&mobile=";
    public const string OtpMachineCodeField = "&machinecode=";
    /// <summary>
    /// The prompt ends in a space so the recipient can be appended directly.
    /// </summary>
    public const string OtpPrompt = "Enter the OTP sent to ";
    /// <summary>
    /// OtpWrongPrompt, a count and OtpAttemptsLeftPrompt make one prompt. With a count of 2 the
    /// text is Wrong OTP. 2 attempt(s) left. Enter the OTP again:
    /// </summary>
    public const string OtpWrongPrompt = "Wrong OTP. ";
    public const string OtpAttemptsLeftPrompt = " attempt(s) left. Enter the OTP again:";
    public const string OtpPromptTitle = "OTP Verification";
    public const string OtpColumn = "OTP";

    // RegistrationForm.button1_Click: checks
    public const string PaymentNameMissingMessage = "Please enter the name.";
    public const string PaymentCodeMissingMessage = "Please enter the payment code.";
    public const string PaymentAmountMissingMessage = "Please enter the amount.";
    public const string PaymentAmountNotWholeMessage = "The amount must be a whole number.";
    /// <summary>
    /// The message ends in a colon and a space; the name of the missing field goes after it.
    /// </summary>
    public const string PaymentDaysMissingMessage = "Please enter the value for: ";
    public const string PaymentBasePackage = "AMIBROKER";

    // RegistrationForm.button1_Click: event message, statements and parameters
    public const string PaymentEventMessageStart = "Payment registration for machine ";
    /// <summary>
    /// The event message is built from PaymentEventMessageStart, the machine id,
    /// PaymentEventAmountText, the amount, PaymentEventPackagesText and the packages, in that
    /// order. With M1, 500 and MCX it reads Payment registration for machine M1, amount 500,
    /// packages MCX.
    /// </summary>
    public const string PaymentEventAmountText = ", amount ";
    public const string PaymentEventPackagesText = ", packages ";
    public const string PackageUpdateStart = "UPDATE [";
    /// <summary>
    /// This text follows PackageUpdateStart and a table name. It rewrites Detail, Package and
    /// Notification on every row carrying the machine id; matching no row changes nothing and
    /// raises no error.
    /// </summary>
    public const string PackageUpdateRest = "] SET Detail = @Detail, Package = @Package, Notification = @Notification WHERE MachineId = @MachineId";
    /// <summary>
    /// The eight columns pair with the eight placeholders by position. The Payment...Parameter
    /// constants below must match these placeholder names exactly.
    /// </summary>
    public const string PaymentInsertCommand = "INSERT INTO [payments] (MachineId, Name, PaymentCode, Amount, PaymentType, Days, VendorCode, CreatedOn) VALUES (@MachineId, @Name, @PaymentCode, @Amount, @PaymentType, @Days, @VendorCode, @CreatedOn)";
    public const string PaymentMachineIdParameter = "@MachineId";
    public const string PaymentNameParameter = "@Name";
    public const string PaymentCodeParameter = "@PaymentCode";
    public const string PaymentAmountParameter = "@Amount";
    public const string PaymentTypeParameter = "@PaymentType";
    public const string PaymentDaysParameter = "@Days";
    public const string PaymentVendorCodeParameter = "@VendorCode";
    public const string PaymentCreatedOnParameter = "@CreatedOn";
    public const string PaymentSaveFailedMessage = "The payment registration could not be saved. Please check the connection and try again.";
    public const string PackageUpdateDetailParameter = "@Detail";
    public const string PackageUpdatePackageParameter = "@Package";
    public const string PackageUpdateNotificationParameter = "@Notification";
    public const string PackageUpdateMachineIdParameter = "@MachineId";
    public const string PaymentSentMessage = "The payment details have been sent for verification.";
    public const string PaymentSentCaption = "Payment Registration";
    public const string EventLogAppName = "Amifeeder";
    /// <summary>
    /// The start ends with a space, so appending EventLogInsertValues directly yields valid SQL.
    /// Its seven columns are matched by seven placeholders in the same order.
    /// </summary>
    public const string EventLogInsertStart = "INSERT INTO [eventlog] (Source, Category, AppName, Message, EventType, EventTime, CreatedOn) ";
    public const string EventLogInsertValues = "VALUES (@Source, @Category, @AppName, @Message, @EventType, @EventTime, @CreatedOn)";
    public const string EventLogSource = "PaymentRegistration";
    public const string EventLogSourceParameter = "@Source";
    public const string EventLogCategoryParameter = "@Category";
    public const string EventLogAppNameParameter = "@AppName";
    public const string EventLogMessageParameter = "@Message";
    public const string EventLogTypeParameter = "@EventType";
    public const string EventLogTimeParameter = "@EventTime";
    public const string EventLogCreatedOnParameter = "@CreatedOn";

    // RegistrationForm: website, days label per type, clipboard message
    public const string PaymentWebsiteUrl = "https://www.amifeeder.com/";
    /// <summary>
    /// The four labels follow the same order as PaymentTypeMonthly through PaymentTypeYearly. The
    /// number in brackets is the day count each label shows: 30, 90, 180 and 365.
    /// </summary>
    public const string PaymentMonthlyDaysText = "Days (30)";
    public const string PaymentQuarterlyDaysText = "Days (90)";
    public const string PaymentHalfYearlyDaysText = "Days (180)";
    public const string PaymentYearlyDaysText = "Days (365)";
    public const string MachineIdCopiedMessage = "Machine id copied to the clipboard.";

    // RegistrationForm.InitializeComponent: fonts, control names and texts
    public const string PaymentFormFontName = "Microsoft Sans Serif";
    /// <summary>
    /// The ...Name constants become the controls' Name properties, which are identifiers not shown
    /// to the user. The ...Text constants hold what appears on screen.
    /// </summary>
    public const string PaymentCodeLabelName = "label7";
    public const string PaymentCodeLabelText = "Payment Code";
    public const string PaymentCodeTextBoxName = "textBox3";
    public const string PaymentTypeMonthly = "Monthly";
    public const string PaymentTypeQuarterly = "Quarterly";
    public const string PaymentTypeHalfYearly = "Half Yearly";
    public const string PaymentTypeYearly = "Yearly";
    public const string PaymentTypeComboBoxName = "comboBox1";
    public const string PaymentTypeLabelName = "label2";
    public const string PaymentTypeLabelText = "Payment Type";
    public const string PaymentNameLabelName = "label3";
    public const string PaymentNameLabelText = "Name";
    public const string PaymentNameTextBoxName = "textBox1";
    public const string PaymentAmountLabelName = "label4";
    public const string PaymentAmountLabelText = "Amount (Rs.)";
    public const string PaymentAmountTextBoxName = "textBox4";
    public const string PaymentDaysLabelName = "label5";
    public const string PaymentDaysLabelText = "Days";
    public const string PaymentDaysTextBoxName = "textBox5";
    public const string PaymentRegisterButtonName = "button1";
    public const string PaymentRegisterButtonText = "Register";
    public const string PaymentCloseButtonName = "button2";
    public const string PaymentCloseButtonText = "Close";
    public const string PaymentPackageGroupBoxName = "groupBox1";
    public const string PaymentPackageGroupBoxText = "Packages";
    public const string PaymentPackageMcx = "MCX";
    public const string PaymentPackageNseCash = "NSE Cash";
    public const string PaymentPackageNseFno = "NSE F&O";
    public const string PaymentPackageCurrency = "Currency";
    public const string PaymentPackageListName = "checkedListBox1";
    public const string PaymentKindNew = "New";
    public const string PaymentKindRenewal = "Renewal";
    public const string PaymentKindUpgrade = "Upgrade";
    public const string PaymentKindExtension = "Extension";
    public const string PaymentKindComboBoxName = "comboBox2";
    public const string PaymentKindLabelName = "label1";
    public const string PaymentKindLabelText = "Request";
    public const string PaymentMachineIdLabelName = "machineIdLabel";
    public const string PaymentNoteLabelName = "label6";
    public const string PaymentNoteLabelText = "Note";
    public const string PaymentNoteTextBoxName = "richTextBox1";
    public const string PaymentWebsiteButtonName = "button6";
    public const string PaymentWebsiteButtonText = "Website";
    public const string PaymentTitleLabelName = "label8";
    public const string PaymentTitleLabelText = "Amifeeder Payment Registration";
    /// <summary>
    /// This is the resource key under which the WinForms designer stores the form's icon.
    /// ComponentResourceManager.GetObject with this key returns the icon.
    /// </summary>
    public const string PaymentFormIconResource = "$this.Icon";
    public const string PaymentFormName = "RegistrationForm";
    public const string PaymentFormText = "Payment Registration";
}
