// Strings read by ActivationForm (device registration) and RegistrationForm (payment registration).
public partial class TextValues
{
    // ActivationForm: WMI classes and properties of the machine fingerprint
    public const string ᢥᙄ = "Win32_BIOS";
    public const string ᢧᙄ = "Manufacturer";
    public const string wh = "Win32_BIOS";
    public const string wj = "SerialNumber";
    public const string wl = "Win32_Processor";
    public const string wm = "UniqueId";
    public const string ᢱᙄ = "Win32_Processor";
    public const string ᣵᙄ = "ProcessorId";
    public const string ᣃᙄ = "Win32_Processor";
    public const string ᣅᙄ = "Name";
    public const string ᣇᙄ = "Win32_Processor";
    public const string ᣉᙄ = "Manufacturer";
    public const string ᣋᙄ = "Win32_Processor";
    public const string ᣍᙄ = "MaxClockSpeed";
    public const string ᣏᙄ = "Win32_BaseBoard";
    public const string ᣑᙄ = "SerialNumber";
    public const string ᣓᙄ = "win32_logicaldisk.deviceid=\"c:\"";
    public const string ᣕᙄ = "VolumeSerialNumber";

    // ActivationForm: registry key (HKCU) and value names keeping the disk serial
    public const string ᣗᙄ = "Software";
    public const string ᣳᙄ = "AmifeederSerial";
    public const string ᣛᙄ = "Amifeeder";
    public const string ᣝᙄ = "AmifeederSerial";
    public const string ᣟᙄ = "AmifeederSerial";

    // ActivationForm.SaveButton_Click: captions, device check, trial values
    public const string ᣡᙄ = "Name";
    public const string ᣣᙄ = "E-mail";
    public const string ᣥᙄ = "Mobile Number";
    public const string ᣧᙄ = "Mobile Number";
    public const string ᣩᙄ = "MachineId = '";
    public const string ᣫᙄ = "Device Registration";
    public const string ᣭᙄ = "Trial";
    public const string ᣯᙄ = "mcx,currency,nsecash,nsefuture,ncdex,spotindex,options,";
    public const string wu = "No market is available for this registration.";
    public const string ᣱᙄ = "Active";

    // ActivationForm.SaveButton_Click: INSERT INTO [admin10] and its parameters
    public const string ᤃᙄ = "INSERT INTO [";
    public const string ᤅᙄ = "] (Name, Email, Mobile, Detail, Status, Type, StartDate, ExpiryDate, MachineId, CreatedOn, VendorCode) VALUES (@Name, @Email, @Mobile, @Detail, @Status, @Type, @StartDate, @ExpiryDate, @MachineId, @CreatedOn, @VendorCode)";
    public const string ᤇᙄ = "@Name";
    public const string ᤉᙄ = "@Email";
    public const string ᤋᙄ = "@Mobile";
    public const string ᤍᙄ = "@Detail";
    public const string ᤏᙄ = "@Status";
    public const string ᤑᙄ = "@Type";
    public const string ᤓᙄ = "@StartDate";
    public const string ᤕᙄ = "@ExpiryDate";
    public const string ᤗᙄ = "@MachineId";
    public const string wq = "@CreatedOn";
    public const string ᤛᙄ = "@VendorCode";
    public const string ᤝᙄ = "Device Registration";
    public const string ws = "Registration could not be completed: ";

    // ActivationForm.RegisterWithOtp_Click: captions, device check, trial values
    public const string ww = "Name";
    public const string wy = "E-mail";
    public const string xa = "Mobile Number";
    public const string xc = "Mobile Number";
    public const string xe = "MachineId = '";
    public const string xg = "Device Registration";
    public const string xi = "Success";
    public const string ᥧᙄ = "OTP";
    public const string xk = "Trial";
    public const string xm = "mcx,currency,nsecash,nsefuture,ncdex,spotindex,options,";
    public const string ᥥᙄ = "No market is available for this registration.";
    public const string xo = "Active";
    public const string xq = "OTP Verification";

    // ActivationForm.RegisterWithOtp_Click: INSERT INTO [admin10] and its parameters
    public const string xs = "INSERT INTO [";
    public const string xu = "] (Name, Email, Mobile, Detail, Status, Type, StartDate, ExpiryDate, MachineId, CreatedOn, VendorCode) VALUES (@Name, @Email, @Mobile, @Detail, @Status, @Type, @StartDate, @ExpiryDate, @MachineId, @CreatedOn, @VendorCode)";
    public const string xv = "@Name";
    public const string xx = "@Email";
    public const string xz = "@Mobile";
    public const string ᥑᙄ = "@Detail";
    public const string ᥓᙄ = "@Status";
    public const string ᥕᙄ = "@Type";
    public const string ᥗᙄ = "@StartDate";
    public const string ᥳᙄ = "@ExpiryDate";
    public const string ᥛᙄ = "@MachineId";
    public const string ᥝᙄ = "@CreatedOn";
    public const string ᥟᙄ = "@VendorCode";
    public const string ᥡᙄ = "Device Registration";
    public const string ᥣᙄ = "Registration could not be completed: ";

    // ActivationForm: server date and the registration already on file
    public const string ᥩᙄ = "SELECT GETDATE() AS ServerDate";
    public const string ᥫᙄ = "ServerDate";
    public const string ᥭᙄ = "SELECT Name, Email, Mobile FROM [admin10] WHERE MachineId = '";
    public const string yc = "'";
    public const string ᥱᙄ = "Name";
    public const string ᙵᙅ = "Email";
    public const string ᙃᙅ = "Mobile";

    // ActivationForm: alternate fingerprint (same classes and properties)
    public const string ᙅᙅ = "Win32_BaseBoard";
    public const string ᙇᙅ = "SerialNumber";
    public const string ᙉᙅ = "Win32_BIOS";
    public const string ᙋᙅ = "Manufacturer";
    public const string ᙍᙅ = "Win32_BIOS";
    public const string ᙏᙅ = "SerialNumber";
    public const string ᙑᙅ = "Win32_Processor";
    public const string ᙓᙅ = "UniqueId";
    public const string ᙕᙅ = "Win32_Processor";
    public const string ᙗᙅ = "ProcessorId";
    public const string ᙳᙅ = "Win32_Processor";
    public const string ᙛᙅ = "Name";
    public const string ᙝᙅ = "Win32_Processor";
    public const string ᙟᙅ = "Manufacturer";
    public const string ᙡᙅ = "Win32_Processor";
    public const string ᙣᙅ = "MaxClockSpeed";
    public const string ᙥᙅ = "win32_logicaldisk.deviceid=\"c:\"";
    public const string ᙧᙅ = "VolumeSerialNumber";
    public const string ᙩᙅ = "Software";
    public const string ᙫᙅ = "AmifeederSerial";
    public const string ye = "Amifeeder";
    public const string ᙯᙅ = "AmifeederSerial";
    public const string ᙱᙅ = "AmifeederSerial";
    public const string yf = "True";

    // ActivationForm: OTP request (form post to the primary host) and check
    public const string ᝃᙅ = "http://";
    public const string ᝅᙅ = "/otp/request";
    public const string ᝇᙅ = "name=";
    public const string ᝉᙅ = "&email=";
    public const string ᝋᙅ = "&mobile=";
    public const string ᝍᙅ = "&machinecode=";
    public const string ᝏᙅ = "POST";
    public const string ᝑᙅ = "application/x-www-form-urlencoded";
    public const string yk = "data";
    public const string yp = "Enter the OTP sent to ";
    public const string ym = "Wrong OTP. ";
    public const string yn = " attempt(s) left. Enter the OTP again:";
    public const string yr = "OTP Verification";
    public const string yt = "OTP";

    // RegistrationForm.button1_Click: checks
    public const string ᡝᙃ = "Please enter the name.";
    public const string ᡟᙃ = "Please enter the payment code.";
    public const string ᡡᙃ = "Please enter the amount.";
    public const string ᡣᙃ = "The amount must be a whole number.";
    public const string ᡥᙃ = "Please enter the value for: ";
    public const string ᡧᙃ = "AMIBROKER";

    // RegistrationForm.button1_Click: event message, statements and parameters
    public const string ᡩᙃ = "Payment registration for machine ";
    public const string ᡫᙃ = ", amount ";
    public const string ᡭᙃ = ", packages ";
    public const string ᡯᙃ = "UPDATE [";
    public const string ᡱᙃ = "] SET Detail = @Detail, Package = @Package, Notification = @Notification WHERE MachineId = @MachineId";
    public const string ᢵᙃ = "INSERT INTO [payments] (MachineId, Name, PaymentCode, Amount, PaymentType, Days, VendorCode, CreatedOn) VALUES (@MachineId, @Name, @PaymentCode, @Amount, @PaymentType, @Days, @VendorCode, @CreatedOn)";
    public const string ᢃᙃ = "@MachineId";
    public const string ql = "@Name";
    public const string ᢇᙃ = "@PaymentCode";
    public const string ᢉᙃ = "@Amount";
    public const string ᢋᙃ = "@PaymentType";
    public const string ᢍᙃ = "@Days";
    public const string ᢏᙃ = "@VendorCode";
    public const string ᢑᙃ = "@CreatedOn";
    public const string ᢓᙃ = "The payment registration could not be saved. Please check the connection and try again.";
    public const string ᢕᙃ = "@Detail";
    public const string ᢗᙃ = "@Package";
    public const string ᢳᙃ = "@Notification";
    public const string ᢛᙃ = "@MachineId";
    public const string ᢝᙃ = "The payment details have been sent for verification.";
    public const string ᢟᙃ = "Payment Registration";
    public const string ᢡᙃ = "Amifeeder";
    public const string ᢣᙃ = "INSERT INTO [eventlog] (Source, Category, AppName, Message, EventType, EventTime, CreatedOn) ";
    public const string ᢥᙃ = "VALUES (@Source, @Category, @AppName, @Message, @EventType, @EventTime, @CreatedOn)";
    public const string ᢧᙃ = "PaymentRegistration";
    public const string qm = "@Source";
    public const string qo = "@Category";
    public const string qq = "@AppName";
    public const string qr = "@Message";
    public const string ᢱᙃ = "@EventType";
    public const string ᣵᙃ = "@EventTime";
    public const string ᣃᙃ = "@CreatedOn";

    // RegistrationForm: website, days label per type, clipboard message
    public const string ᣅᙃ = "https://www.amifeeder.com/";
    public const string ᣇᙃ = "Days (30)";
    public const string ᣉᙃ = "Days (90)";
    public const string ᣋᙃ = "Days (180)";
    public const string ᣍᙃ = "Days (365)";
    public const string ᣏᙃ = "Machine id copied to the clipboard.";

    // RegistrationForm.InitializeComponent: fonts, control names and texts
    public const string ᣑᙃ = "Microsoft Sans Serif";
    public const string ᣓᙃ = "label7";
    public const string ᣕᙃ = "Payment Code";
    public const string ᣗᙃ = "textBox3";
    public const string ᣳᙃ = "Monthly";
    public const string ᣛᙃ = "Quarterly";
    public const string ᣝᙃ = "Half Yearly";
    public const string ᣟᙃ = "Yearly";
    public const string ᣡᙃ = "comboBox1";
    public const string ᣣᙃ = "Microsoft Sans Serif";
    public const string ᣥᙃ = "label2";
    public const string ᣧᙃ = "Payment Type";
    public const string ᣩᙃ = "Microsoft Sans Serif";
    public const string ᣫᙃ = "label3";
    public const string ᣭᙃ = "Name";
    public const string ᣯᙃ = "textBox1";
    public const string ᣱᙃ = "Microsoft Sans Serif";
    public const string qt = "label4";
    public const string ᤃᙃ = "Amount (Rs.)";
    public const string ᤅᙃ = "Microsoft Sans Serif";
    public const string ᤇᙃ = "textBox4";
    public const string ᤉᙃ = "Microsoft Sans Serif";
    public const string ᤋᙃ = "label5";
    public const string ᤍᙃ = "Days";
    public const string ᤏᙃ = "Microsoft Sans Serif";
    public const string ᤑᙃ = "textBox5";
    public const string ᤓᙃ = "Microsoft Sans Serif";
    public const string ᤕᙃ = "button1";
    public const string ᤗᙃ = "Register";
    public const string qv = "Microsoft Sans Serif";
    public const string ᤛᙃ = "button2";
    public const string ᤝᙃ = "Close";
    public const string qx = "Microsoft Sans Serif";
    public const string qz = "groupBox1";
    public const string rb = "Packages";
    public const string rd = "Microsoft Sans Serif";
    public const string rf = "MCX";
    public const string rh = "NSE Cash";
    public const string rj = "NSE F&O";
    public const string rl = "Currency";
    public const string rn = "checkedListBox1";
    public const string rp = "New";
    public const string rr = "Renewal";
    public const string rt = "Upgrade";
    public const string rv = "Extension";
    public const string rx = "comboBox2";
    public const string rz = "Microsoft Sans Serif";
    public const string sa = "label1";
    public const string sc = "Request";
    public const string se = "Microsoft Sans Serif";
    public const string ᥑᙃ = "machineIdLabel";
    public const string ᥓᙃ = "Microsoft Sans Serif";
    public const string ᥕᙃ = "label6";
    public const string ᥗᙃ = "Note";
    public const string ᥳᙃ = "Microsoft Sans Serif";
    public const string ᥛᙃ = "richTextBox1";
    public const string ᥝᙃ = "Microsoft Sans Serif";
    public const string ᥟᙃ = "button6";
    public const string ᥡᙃ = "Website";
    public const string ᥣᙃ = "label8";
    public const string ᥥᙃ = "Amifeeder Payment Registration";
    public const string ᥧᙃ = "$this.Icon";
    public const string ᥩᙃ = "RegistrationForm";
    public const string ᥫᙃ = "Payment Registration";
}
