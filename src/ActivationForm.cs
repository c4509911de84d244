/*
 * Registers this machine for a two-day trial in a SQL Server database, keyed by a hardware
 * fingerprint. The fingerprint joins WMI values for the CPU, BIOS, base board and a disk serial
 * kept in the current user's registry, hashes them with MD5 and keeps 16 hex characters. The
 * result is cached in the static HardwareId. The constructor computes and shows it, then fills
 * name, email and phone from any existing row for that id. Saving checks the inputs, stops on a
 * duplicate row for the id, takes start and expiry from the server clock, inserts the request and
 * exits; an OTP variant first requests a code and prompts for it before the same insert.
 */
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

public class ActivationForm : Form
{
	/// <summary>
	/// Supplies TertiaryConnectionString for every database call here and PrimaryHost for the OTP
	/// request.
	/// </summary>
	public FeedConfig Options;

	/// <summary>
	/// When set to 1 through SetExitMode, both registration handlers show a message and exit the
	/// application after validation, before any insert.
	/// </summary>
	private int exitMode;

	/// <summary>
	/// Taken from the constructor and sent with the insert; it is not read from vendorCodeTextBox.
	/// </summary>
	private readonly string vendorCode;

	private IContainer components;

	private Label deviceIdLabel;

	private TextBox deviceIdTextBox;

	private Label phoneRequiredLabel;

	private Label emailRequiredLabel;

	private Label nameRequiredLabel;

	private Button saveButton;

	private Label nameLabel;

	private TextBox phoneTextBox;

	private TextBox emailTextBox;

	private TextBox nameTextBox;

	private Label phoneLabel;

	private Label emailLabel;

	private Label versionLabel;

	private TextBox vendorCodeTextBox;

	/// <summary>
	/// Passed to DataAccess.RowExists for the duplicate check and spliced between the two halves of
	/// the insert command text.
	/// </summary>
	public string AdminAccount = "admin10";

	/// <summary>
	/// Replaced by RequestOtp; its first row supplies the success flag and the expected code, so it
	/// must hold at least one row before VerifyOtp runs.
	/// </summary>
	internal DataTable tbOTPData = new DataTable();

	/// <summary>
	/// Static cache shared by both fingerprint methods and all instances; empty means not yet
	/// computed, so whichever method runs first fixes the value for the process.
	/// </summary>
	public static string HardwareId = "";

	/// <summary>
	/// InitializeComponent must run first because the next steps write into its text boxes, and the
	/// fingerprint must exist before LoadRegistration queries by it.
	/// </summary>
	public ActivationForm(FeedConfig options, string vendorCode)
	{
		InitializeComponent();
		Options = options;
		HardwareId = GetMachineFingerprint();
		deviceIdTextBox.Text = HardwareId;
		this.vendorCode = vendorCode;
		LoadRegistration(HardwareId);
	}

	/// <summary>
	/// Same caching rule as GetMachineFingerprint but joins the parts in BIOS, CPU, base board,
	/// serial order, with no newline before the CPU label, so it hashes a different string; if
	/// HardwareId is already set, it returns that instead.
	/// </summary>
	public static string GetFingerprintBiosFirst()
	{
		if (string.IsNullOrEmpty(HardwareId))
		{
			ManagementObject managementObject = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
			managementObject.Get();
			managementObject["VolumeSerialNumber"].ToString();
			HardwareId = HashFingerprintAlt("\nBIOS >> " + GetBiosIdAlt() + "CPU >> " + GetCpuIdAlt() + "\nBASE >> " + GetBaseBoardIdAlt() + "\nSerialNumber >>" + GetDiskSerialAlt());
		}
		return HardwareId;
	}

	/// <summary>
	/// Computes only when HardwareId is empty, so after the constructor every call returns the
	/// cached value without querying WMI again.
	/// </summary>
	public static string GetMachineFingerprint()
	{
		if (string.IsNullOrEmpty(HardwareId))
		{
			ManagementObject managementObject = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
			managementObject.Get();
			managementObject["VolumeSerialNumber"].ToString();
			HardwareId = HashFingerprint("CPU >> " + GetCpuId() + "\nBIOS >> " + GetBiosId() + "\nBASE >> " + GetBaseBoardId() + "\nSerialNumber >>" + GetDiskSerial());
		}
		return HardwareId;
	}

	/// <summary>
	/// Hashes the ASCII bytes of the joined text; ToHexString then keeps the first 8 of the 16 hash
	/// bytes as 16 uppercase hex characters.
	/// </summary>
	private static string HashFingerprint(string value)
	{
		MD5 mD = new MD5CryptoServiceProvider();
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		byte[] bytes = aSCIIEncoding.GetBytes(value);
		return ToHexString(mD.ComputeHash(bytes));
	}

	private static string GetBiosId()
	{
		// Manufacturer and serial are joined with no separator; a missing property contributes an
		// empty string.
		return GetWmiValue(TextValues.FingerprintBiosClass, TextValues.FingerprintBiosManufacturerProperty) + GetWmiValue(TextValues.FingerprintBiosClass, TextValues.FingerprintBiosSerialProperty);
	}

	/// <summary>
	/// Falls back in order: unique id, then processor id, then name (or manufacturer if name is
	/// empty) with the clock speed appended; the clock speed is added only on that third path.
	/// </summary>
	private static string GetCpuId()
	{
		string text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuUniqueIdProperty);
		if (text == "")
		{
			text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuProcessorIdProperty);
			if (text == "")
			{
				text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuNameProperty);
				if (text == "")
				{
					text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuManufacturerProperty);
				}
				text += GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuClockSpeedProperty);
			}
		}
		return text;
	}

	private static string GetBaseBoardId()
	{
		return GetWmiValue(TextValues.FingerprintBaseBoardClass, TextValues.FingerprintBaseBoardSerialProperty);
	}

	/// <summary>
	/// Returns the serial stored in the registry when present, so the first serial seen keeps being
	/// used even if the live volume serial changes later; when absent, it stores the live serial
	/// and returns it.
	/// </summary>
	private static string GetDiskSerial()
	{
		ManagementObject managementObject = new ManagementObject(TextValues.FingerprintDiskPath);
		managementObject.Get();
		string text = managementObject[TextValues.FingerprintDiskSerialProperty].ToString();
		// The key must already exist: OpenSubKey returns null for a missing key, and the next call
		// would then throw.
		RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(TextValues.FingerprintRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
		object value = registryKey.GetValue(TextValues.FingerprintSerialValueName);
		if (value != null)
		{
			registryKey.Close();
			return value.ToString();
		}
		registryKey.CreateSubKey(TextValues.FingerprintRegistrySubKey);
		registryKey.SetValue(TextValues.FingerprintSerialValueName, text, RegistryValueKind.String);
		registryKey.GetValue(TextValues.FingerprintSerialValueName);
		registryKey.Close();
		return text;
	}

	/// <summary>
	/// Sets the mode checked by both registration handlers; see exitMode.
	/// </summary>
	public void SetExitMode(int flag1)
	{
		exitMode = flag1;
	}

	/// <summary>
	/// Same hashing as HashFingerprint, used by the BIOS-first fingerprint.
	/// </summary>
	private static string HashFingerprintAlt(string value)
	{
		MD5 mD = new MD5CryptoServiceProvider();
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		byte[] bytes = aSCIIEncoding.GetBytes(value);
		return ToHexString(mD.ComputeHash(bytes));
	}

	/// <summary>
	/// Writes each byte as two uppercase hex digits, high nibble first. Example: 0xAF gives 10,
	/// shown as 'A' (10 - 10 + 65), then 15 as 'F'; 0x07 gives "07".
	/// </summary>
	private static string ToHexString(byte[] bytes)
	{
		string text = string.Empty;
		for (int i = 0; i < bytes.Length; i++)
		{
			byte value = bytes[i];
			int num = value;
			int num2 = num & 0xF;
			int num3 = (num >> 4) & 0xF;
			if (num3 > 9)
			{
				string text2 = text;
				char c = (char)(num3 - 10 + 65);
				text = text2 + c;
			}
			else
			{
				text += num3;
			}
			if (num2 > 9)
			{
				string text3 = text;
				char c = (char)(num2 - 10 + 65);
				text = text3 + c;
			}
			else
			{
				text += num2;
			}
			// Appends nothing, so the hex digits run together with no separators.
			if (i + 1 != bytes.Length && (i + 1) % 2 == 0)
			{
				text = ((text != null) ? (text + "") : "");
			}
		}
		// A 16-byte MD5 hash gives 32 characters; Remove(16) keeps the first 16, and would throw
		// for input shorter than 8 bytes.
		return text.Remove(16);
	}

	/// <summary>
	/// Validates name, email and phone in turn, stopping at the first failure, then checks for an
	/// existing row, dates the trial and inserts it.
	/// </summary>
	private void SaveButton_Click(object sender, EventArgs e)
	{
		string text = nameTextBox.Text;
		if (text.Length <= 0)
		{
			MessageBox.Show(ConfigStrings.NameMissingMessage, TextValues.ActivationNameCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text2 = emailTextBox.Text;
		// The email check only requires an '@' somewhere in the text.
		if (text2.IndexOf('@') == -1)
		{
			MessageBox.Show(ConfigStrings.InvalidEmailMessage, TextValues.ActivationEmailCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text3 = phoneTextBox.Text;
		// Requires exactly 10 characters with a first character of '6' or higher; together with
		// the digit loop below, "9876543210" passes and "5123456789" fails on its first digit.
		if (text3.Length <= 0 || text3.Length < 10 || text3.Length > 10 || text3[0] < '6')
		{
			MessageBox.Show(ConfigStrings.InvalidMobileMessage, TextValues.ActivationMobileCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		foreach (char c in text3)
		{
			int num = Convert.ToInt32(c);
			// 48 to 57 are the character codes of '0' to '9', so any non-digit rejects the number.
			if (num < 48 || num > 57)
			{
				MessageBox.Show(ConfigStrings.InvalidMobileMessage, TextValues.ActivationMobileCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}
		// Stops when a row already exists for this machine id, so one device registers at most
		// once through this path.
		bool flag = DataAccess.RowExists(AdminAccount, TextValues.ActivationMachineIdFilter + HardwareId + "'", Options.TertiaryConnectionString);
		if (flag)
		{
			MessageBox.Show(ConfigStrings.AlreadyRegisteredMessage, TextValues.DeviceRegistrationCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string accountType = TextValues.ActivationTrialType;
		DateTime dateTime = GetServerDate();
		DateTime dateTime3 = dateTime;
		// Trial length in days; a start at 10:00 on one day expires at 10:00 two days later, both
		// taken from the server clock.
		int days = Convert.ToInt32(2);
		dateTime = dateTime.AddDays(days);
		string text4 = "";
		string markets = text4 + TextValues.ActivationTrialMarkets;
		if (markets.Length <= 0)
		{
			MessageBox.Show(TextValues.ActivationNoMarketMessage);
			return;
		}
		if (exitMode == 1)
		{
			MessageBox.Show(ConfigStrings.RegistrationAlreadySentMessage);
			Application.Exit();
			return;
		}
		// Drops the last character of the market list before it is stored.
		markets = markets.Substring(0, markets.Length - 1);
		string text5 = TextValues.ActivationActiveStatus;
		try
		{
			// Values go in as named parameters; only the AdminAccount part is joined into the
			// command text.
			string commandText = TextValues.ActivationInsertStart + AdminAccount + TextValues.ActivationInsertRest;
			using (SqlCommand sqlCommand = new SqlCommand(commandText, DataAccess.OpenConnection(Options.TertiaryConnectionString)))
			{
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationNameParameter, text);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationEmailParameter, text2);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationMobileParameter, text3);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationDetailParameter, markets);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationStatusParameter, text5);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationTypeParameter, accountType);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationStartDateParameter, dateTime3);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationExpiryDateParameter, dateTime);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationMachineIdParameter, HardwareId);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationCreatedOnParameter, DateTime.Now);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationVendorCodeParameter, vendorCode);
				sqlCommand.ExecuteNonQuery();
				// Fields are cleared only after ExecuteNonQuery succeeds; a failure leaves the
				// input in place and shows the error text below.
				ClearFields();
				DialogResult dialogResult = MessageBox.Show(ConfigStrings.RegistrationSentMessage, TextValues.DeviceRegistrationCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if (dialogResult == DialogResult.OK)
				{
					Application.Exit();
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(TextValues.ActivationFailedMessage + ex.Message);
		}
	}

	/// <summary>
	/// Same validation and insert as SaveButton_Click, with OTP steps in between; its phone check
	/// sets a minimum length of 10 but no maximum.
	/// </summary>
	private void RegisterWithOtp_Click(object sender, EventArgs e)
	{
		string text = nameTextBox.Text;
		if (text.Length <= 0)
		{
			MessageBox.Show(ConfigStrings.NameMissingMessage, TextValues.ActivationNameCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text2 = emailTextBox.Text;
		if (text2.IndexOf('@') == -1)
		{
			MessageBox.Show(ConfigStrings.InvalidEmailMessage, TextValues.ActivationEmailCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text3 = phoneTextBox.Text;
		if (text3.Length <= 0 || text3.Length < 10 || text3[0] < '6')
		{
			MessageBox.Show(ConfigStrings.InvalidMobileMessage, TextValues.ActivationMobileCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		foreach (char c in text3)
		{
			int num = Convert.ToInt32(c);
			if (num < 48 || num > 57)
			{
				MessageBox.Show(ConfigStrings.InvalidMobileMessage, TextValues.ActivationMobileCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}
		bool flag = DataAccess.RowExists(AdminAccount, TextValues.ActivationMachineIdFilter + HardwareId + "'", Options.TertiaryConnectionString);
		if (flag)
		{
			MessageBox.Show(ConfigStrings.AlreadyRegisteredMessage, TextValues.DeviceRegistrationCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		// RequestOtp replaces tbOTPData; the flow goes on only if the first row's success column
		// converts to true.
		RequestOtp();
		if (tbOTPData.Rows.Count <= 0 || !Convert.ToBoolean(tbOTPData.Rows[0][TextValues.OtpSuccessColumn]))
		{
			MessageBox.Show(ConfigStrings.OtpSendFailedMessage, TextValues.OtpSendFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		string accountType = TextValues.ActivationTrialType;
		DateTime dateTime = GetServerDate();
		DateTime dateTime3 = dateTime;
		int days = Convert.ToInt32(2);
		dateTime = dateTime.AddDays(days);
		string text4 = "";
		string markets = text4 + TextValues.ActivationTrialMarkets;
		if (markets.Length <= 0)
		{
			MessageBox.Show(TextValues.ActivationNoMarketMessage);
			return;
		}
		if (exitMode == 1)
		{
			MessageBox.Show(ConfigStrings.RegistrationAlreadySentMessage);
			Application.Exit();
			return;
		}
		markets = markets.Substring(0, markets.Length - 1);
		string text5 = TextValues.ActivationActiveStatus;
		// The first prompt asks for the code; later prompts pass attempts 1 to 4, so the user gets
		// at most five tries. After the fourth retry num2 reaches 5 and the loop ends.
		bool flag2 = VerifyOtp(true, 0);
		int num2 = 1;
		while (!flag2)
		{
			flag2 = VerifyOtp(false, num2);
			num2++;
			if (num2 == 5)
			{
				break;
			}
		}
		// Exits only when the last try also failed; a correct code on any try, the fifth included,
		// leaves flag2 true and continues to the insert.
		if (!flag2 && num2 == 5 && MessageBox.Show(ConfigStrings.OtpVerifyFailedMessage, TextValues.OtpVerifyFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
		{
			Application.Exit();
			return;
		}
		try
		{
			string commandText = TextValues.ActivationInsertStart + AdminAccount + TextValues.ActivationInsertRest;
			using (SqlCommand sqlCommand = new SqlCommand(commandText, DataAccess.OpenConnection(Options.TertiaryConnectionString)))
			{
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationNameParameter, text);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationEmailParameter, text2);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationMobileParameter, text3);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationDetailParameter, markets);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationStatusParameter, text5);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationTypeParameter, accountType);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationStartDateParameter, dateTime3);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationExpiryDateParameter, dateTime);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationMachineIdParameter, HardwareId);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationCreatedOnParameter, DateTime.Now);
				sqlCommand.Parameters.AddWithValue(TextValues.ActivationVendorCodeParameter, vendorCode);
				sqlCommand.ExecuteNonQuery();
				ClearFields();
				DialogResult dialogResult = MessageBox.Show(ConfigStrings.RegistrationSentMessage, TextValues.DeviceRegistrationCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if (dialogResult == DialogResult.OK)
				{
					Application.Exit();
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(TextValues.ActivationFailedMessage + ex.Message);
		}
	}

	/// <summary>
	/// Falls back to local time when the query returns no rows; with several rows, the last one
	/// read wins.
	/// </summary>
	private DateTime GetServerDate()
	{
		DateTime result = DateTime.Now;
		string sQL = TextValues.ServerDateQuery;
		DataTable dataTable = DataAccess.GetTable(sQL, Options.TertiaryConnectionString);
		foreach (DataRow item in dataTable.Rows)
		{
			result = Convert.ToDateTime(item[TextValues.ServerDateResultColumn]);
		}
		return result;
	}

	/// <summary>
	/// Fills the fields from rows matching the machine id; with several rows, the last one wins,
	/// and with none the fields stay empty.
	/// </summary>
	private void LoadRegistration(string hardwareId)
	{
		string sQL = TextValues.RegisteredDeviceQueryStart + hardwareId + TextValues.RegisteredDeviceQueryEnd;
		DataTable dataTable = DataAccess.GetTable(sQL, Options.TertiaryConnectionString);
		foreach (DataRow item in dataTable.Rows)
		{
			nameTextBox.Text = item[TextValues.RegisteredNameColumn].ToString();
			emailTextBox.Text = item[TextValues.RegisteredEmailColumn].ToString();
			phoneTextBox.Text = item[TextValues.RegisteredMobileColumn].ToString();
		}
	}

	/// <summary>
	/// Empties only the three input fields; the device id box keeps the fingerprint.
	/// </summary>
	private void ClearFields()
	{
		nameTextBox.Text = "";
		emailTextBox.Text = "";
		phoneTextBox.Text = "";
	}

	private static string GetBaseBoardIdAlt()
	{
		return GetWmiValue(TextValues.FingerprintBaseBoardClass, TextValues.FingerprintBaseBoardSerialProperty);
	}

	private static string GetBiosIdAlt()
	{
		return GetWmiValue(TextValues.FingerprintBiosClass, TextValues.FingerprintBiosManufacturerProperty) + GetWmiValue(TextValues.FingerprintBiosClass, TextValues.FingerprintBiosSerialProperty);
	}

	private static string GetCpuIdAlt()
	{
		string text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuUniqueIdProperty);
		if (text == "")
		{
			text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuProcessorIdProperty);
			if (text == "")
			{
				text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuNameProperty);
				if (text == "")
				{
					text = GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuManufacturerProperty);
				}
				text += GetWmiValue(TextValues.FingerprintCpuClass, TextValues.FingerprintCpuClockSpeedProperty);
			}
		}
		return text;
	}

	private static string GetDiskSerialAlt()
	{
		ManagementObject managementObject = new ManagementObject(TextValues.FingerprintDiskPath);
		managementObject.Get();
		string text = managementObject[TextValues.FingerprintDiskSerialProperty].ToString();
		RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(TextValues.FingerprintRegistryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
		object value = registryKey.GetValue(TextValues.FingerprintSerialValueName);
		if (value != null)
		{
			registryKey.Close();
			return value.ToString();
		}
		registryKey.CreateSubKey(TextValues.FingerprintRegistrySubKey);
		registryKey.SetValue(TextValues.FingerprintSerialValueName, text, RegistryValueKind.String);
		registryKey.GetValue(TextValues.FingerprintSerialValueName);
		registryKey.Close();
		return text;
	}

	private static string GetWmiValue(string className, string propertyName, string filterProperty)
	{
		string text = "";
		using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = new ManagementClass(className).GetInstances().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ManagementObject managementObject = (ManagementObject)enumerator.Current;
				if (!(managementObject[filterProperty].ToString() == TextValues.WmiFilterMatchValue) || !(text == ""))
				{
					continue;
				}
				try
				{
					text = managementObject[propertyName].ToString();
					break;
				}
				catch
				{
				}
			}
		}
		return text;
	}

	/// <summary>
	/// Returns the property from the first instance where reading it succeeds; a null value throws
	/// inside ToString, is caught, and the next instance is tried. Returns an empty string when no
	/// instance yields one.
	/// </summary>
	private static string GetWmiValue(string className, string propertyName)
	{
		string text = "";
		using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = new ManagementClass(className).GetInstances().GetEnumerator())
		{
			while (enumerator.MoveNext() && !(text != ""))
			{
				ManagementObject managementObject = (ManagementObject)enumerator.Current;
				try
				{
					text = managementObject[propertyName].ToString();
					break;
				}
				catch
				{
				}
			}
		}
		return text;
	}

	private void ActivationForm_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Posts the trimmed name, email and phone plus HardwareId as a form-encoded body to the
	/// primary host, then stores the data array of the JSON reply as tbOTPData.
	/// </summary>
	private void RequestOtp()
	{
		string text = nameTextBox.Text.Trim();
		string text2 = emailTextBox.Text.Trim();
		string text3 = phoneTextBox.Text.Trim();
		string requestUriString = TextValues.OtpUrlScheme + Options.PrimaryHost + TextValues.OtpRequestPath;
		HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUriString);
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		string s = TextValues.OtpNameField + text;
		s = s + TextValues.OtpEmailField + text2;
		s = s + TextValues.OtpMobileField + text3;
		s = s + TextValues.OtpMachineCodeField + HardwareId;
		byte[] bytes = aSCIIEncoding.GetBytes(s);
		// This is a process-wide setting; it makes the client send the body at once rather than
		// wait for a 100-Continue reply.
		ServicePointManager.Expect100Continue = false;
		httpWebRequest.Method = TextValues.PostMethod;
		httpWebRequest.ContentType = TextValues.FormContentType;
		httpWebRequest.ContentLength = bytes.Length;
		using (Stream stream = httpWebRequest.GetRequestStream())
		{
			stream.Write(bytes, 0, bytes.Length);
		}
		string s2;
		using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
		using (StreamReader reader = new StreamReader(response.GetResponseStream()))
		{
			s2 = reader.ReadToEnd();
		}
		// The reply is deserialized, turned back into text and parsed again as a JObject, so it
		// must be a JSON object that contains the data key.
		JObject jObject = JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new StringReader(s2))).ToString());
		tbOTPData = JsonConvert.DeserializeObject<DataTable>(jObject[TextValues.ResponseDataKey].ToString());
	}

	/// <summary>
	/// The first call shows the code prompt with the email address; later calls show the remaining
	/// count as 5 - attempt, so attempt 1 shows 4 and attempt 4 shows 1.
	/// </summary>
	private bool VerifyOtp(bool isNeedAddOtp, int attempt)
	{
		string prompt;
		if (isNeedAddOtp)
		{
			prompt = TextValues.OtpPrompt + emailTextBox.Text.Trim();
		}
		else
		{
			prompt = string.Concat(TextValues.OtpWrongPrompt, 5 - attempt, TextValues.OtpAttemptsLeftPrompt);
		}
		string text = Interaction.InputBox(prompt, TextValues.OtpPromptTitle, "", -1, -1).Trim();
		// Compares the trimmed input with the first row's code as text, so the match is exact and
		// case-sensitive.
		if (text == tbOTPData.Rows[0][TextValues.OtpColumn].ToString())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Disposes the designer container only when called from Dispose, not from the finalizer.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Only the save button's click is wired to a registration handler; the device id box is
	/// read-only and shows the fingerprint set by the constructor.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ActivationForm));
		deviceIdLabel = new Label();
		deviceIdTextBox = new TextBox();
		phoneRequiredLabel = new Label();
		emailRequiredLabel = new Label();
		nameRequiredLabel = new Label();
		saveButton = new Button();
		nameLabel = new Label();
		phoneTextBox = new TextBox();
		emailTextBox = new TextBox();
		nameTextBox = new TextBox();
		phoneLabel = new Label();
		emailLabel = new Label();
		versionLabel = new Label();
		vendorCodeTextBox = new TextBox();
		SuspendLayout();
		deviceIdLabel.AutoSize = true;
		deviceIdLabel.Font = new Font("Bangla Sangam MN", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		deviceIdLabel.ForeColor = Color.Black;
		deviceIdLabel.Location = new Point(9, 134);
		deviceIdLabel.Margin = new Padding(4, 0, 4, 0);
		deviceIdLabel.Name = "label4";
		deviceIdLabel.Size = new Size(79, 19);
		deviceIdLabel.TabIndex = 111;
		deviceIdLabel.Text = "Device ID";
		deviceIdTextBox.Font = new Font("Roboto", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		deviceIdTextBox.Location = new Point(101, 129);
		deviceIdTextBox.Margin = new Padding(4);
		deviceIdTextBox.Multiline = true;
		deviceIdTextBox.Name = "tbDeviceID";
		deviceIdTextBox.ReadOnly = true;
		deviceIdTextBox.Size = new Size(241, 24);
		deviceIdTextBox.TabIndex = 112;
		phoneRequiredLabel.AutoSize = true;
		phoneRequiredLabel.ForeColor = Color.Red;
		phoneRequiredLabel.Location = new Point(77, 96);
		phoneRequiredLabel.Margin = new Padding(4, 0, 4, 0);
		phoneRequiredLabel.Name = "label25";
		phoneRequiredLabel.Size = new Size(13, 17);
		phoneRequiredLabel.TabIndex = 104;
		phoneRequiredLabel.Text = "*";
		emailRequiredLabel.AutoSize = true;
		emailRequiredLabel.ForeColor = Color.Red;
		emailRequiredLabel.Location = new Point(77, 54);
		emailRequiredLabel.Margin = new Padding(4, 0, 4, 0);
		emailRequiredLabel.Name = "label26";
		emailRequiredLabel.Size = new Size(13, 17);
		emailRequiredLabel.TabIndex = 102;
		emailRequiredLabel.Text = "*";
		nameRequiredLabel.AutoSize = true;
		nameRequiredLabel.ForeColor = Color.Red;
		nameRequiredLabel.Location = new Point(77, 25);
		nameRequiredLabel.Margin = new Padding(4, 0, 4, 0);
		nameRequiredLabel.Name = "label23";
		nameRequiredLabel.Size = new Size(13, 17);
		nameRequiredLabel.TabIndex = 100;
		nameRequiredLabel.Text = "*";
		saveButton.Font = new Font("Roboto", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
		saveButton.ForeColor = SystemColors.ControlText;
		saveButton.Location = new Point(101, 245);
		saveButton.Margin = new Padding(4);
		saveButton.Name = "btSave";
		saveButton.Size = new Size(244, 63);
		saveButton.TabIndex = 98;
		saveButton.Text = "ลงทะเบียน";
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += SaveButton_Click;
		nameLabel.AutoSize = true;
		nameLabel.Font = new Font("MS Reference Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		nameLabel.ForeColor = Color.Black;
		nameLabel.Location = new Point(9, 23);
		nameLabel.Margin = new Padding(4, 0, 4, 0);
		nameLabel.Name = "label1";
		nameLabel.Size = new Size(45, 19);
		nameLabel.TabIndex = 76;
		nameLabel.Text = "ชื่อ";
		phoneTextBox.Location = new Point(101, 92);
		phoneTextBox.Margin = new Padding(4);
		phoneTextBox.Name = "tbPhone";
		phoneTextBox.Size = new Size(241, 22);
		phoneTextBox.TabIndex = 90;
		emailTextBox.Location = new Point(101, 55);
		emailTextBox.Margin = new Padding(4);
		emailTextBox.Name = "tbEmail";
		emailTextBox.Size = new Size(241, 22);
		emailTextBox.TabIndex = 87;
		nameTextBox.Location = new Point(101, 18);
		nameTextBox.Margin = new Padding(4);
		nameTextBox.Name = "tbName";
		nameTextBox.Size = new Size(241, 22);
		nameTextBox.TabIndex = 85;
		phoneLabel.AutoSize = true;
		phoneLabel.Font = new Font("Ecofont Offc", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		phoneLabel.ForeColor = Color.Black;
		phoneLabel.Location = new Point(9, 97);
		phoneLabel.Margin = new Padding(4, 0, 4, 0);
		phoneLabel.Name = "label2";
		phoneLabel.Size = new Size(51, 19);
		phoneLabel.TabIndex = 81;
		phoneLabel.Text = "เบอร์";
		emailLabel.AutoSize = true;
		emailLabel.Font = new Font("Copperplate Gothic Light", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		emailLabel.ForeColor = Color.Black;
		emailLabel.Location = new Point(9, 60);
		emailLabel.Margin = new Padding(4, 0, 4, 0);
		emailLabel.Name = "label11";
		emailLabel.Size = new Size(57, 19);
		emailLabel.TabIndex = 78;
		emailLabel.Text = "อีเมล์";
		versionLabel.AutoSize = true;
		versionLabel.Font = new Font("Roboto", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		versionLabel.ForeColor = Color.Black;
		versionLabel.Location = new Point(168, 318);
		versionLabel.Margin = new Padding(4, 0, 4, 0);
		versionLabel.Name = "label5";
		versionLabel.Size = new Size(88, 20);
		versionLabel.TabIndex = 115;
		versionLabel.Text = "V 1.2.0 2023-1";
		vendorCodeTextBox.BackColor = Color.FromArgb(0, 153, 135);
		vendorCodeTextBox.Font = new Font("Roboto", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		vendorCodeTextBox.Location = new Point(101, 161);
		vendorCodeTextBox.Margin = new Padding(4);
		vendorCodeTextBox.Multiline = true;
		vendorCodeTextBox.Name = "tsVendorCode";
		vendorCodeTextBox.Size = new Size(243, 75);
		vendorCodeTextBox.TabIndex = 116;
		vendorCodeTextBox.Text = "Vendor Code";
		vendorCodeTextBox.TextAlign = HorizontalAlignment.Center;
		base.AutoScaleDimensions = new SizeF(8f, 16f);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.FromArgb(0, 153, 135);
		base.ClientSize = new Size(360, 351);
		Controls.Add(vendorCodeTextBox);
		Controls.Add(versionLabel);
		Controls.Add(deviceIdLabel);
		Controls.Add(deviceIdTextBox);
		Controls.Add(phoneRequiredLabel);
		Controls.Add(emailRequiredLabel);
		Controls.Add(nameRequiredLabel);
		Controls.Add(saveButton);
		Controls.Add(nameLabel);
		Controls.Add(phoneTextBox);
		Controls.Add(emailTextBox);
		Controls.Add(nameTextBox);
		Controls.Add(phoneLabel);
		Controls.Add(emailLabel);
		base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		base.Margin = new Padding(4);
		base.MaximizeBox = false;
		base.Name = "PluginRegisteration";
		base.ShowIcon = false;
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "ลงทะเบียนใช้งาน";
		Load += ActivationForm_Load;
		ResumeLayout(false);
		PerformLayout();
	}
}
