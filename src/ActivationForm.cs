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
	public FeedConfig Options;

	private int exitMode;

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

	public string AdminAccount = "admin10";

	internal DataTable tbOTPData = new DataTable();

	public static string HardwareId = "";

	public ActivationForm(FeedConfig options, string vendorCode)
	{
		InitializeComponent();
		Options = options;
		HardwareId = GetMachineFingerprint();
		deviceIdTextBox.Text = HardwareId;
		this.vendorCode = vendorCode;
		LoadRegistration(HardwareId);
	}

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

	private static string HashFingerprint(string value)
	{
		MD5 mD = new MD5CryptoServiceProvider();
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		byte[] bytes = aSCIIEncoding.GetBytes(value);
		return ToHexString(mD.ComputeHash(bytes));
	}

	private static string GetBiosId()
	{
		return GetWmiValue(TextValues.ᢥᙄ, TextValues.ᢧᙄ) + GetWmiValue(TextValues.wh, TextValues.wj);
	}

	private static string GetCpuId()
	{
		string text = GetWmiValue(TextValues.wl, TextValues.wm);
		if (text == "")
		{
			text = GetWmiValue(TextValues.ᢱᙄ, TextValues.ᣵᙄ);
			if (text == "")
			{
				text = GetWmiValue(TextValues.ᣃᙄ, TextValues.ᣅᙄ);
				if (text == "")
				{
					text = GetWmiValue(TextValues.ᣇᙄ, TextValues.ᣉᙄ);
				}
				text += GetWmiValue(TextValues.ᣋᙄ, TextValues.ᣍᙄ);
			}
		}
		return text;
	}

	private static string GetBaseBoardId()
	{
		return GetWmiValue(TextValues.ᣏᙄ, TextValues.ᣑᙄ);
	}

	private static string GetDiskSerial()
	{
		ManagementObject managementObject = new ManagementObject(TextValues.ᣓᙄ);
		managementObject.Get();
		string text = managementObject[TextValues.ᣕᙄ].ToString();
		RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(TextValues.ᣗᙄ, RegistryKeyPermissionCheck.ReadWriteSubTree);
		object value = registryKey.GetValue(TextValues.ᣳᙄ);
		if (value != null)
		{
			registryKey.Close();
			return value.ToString();
		}
		registryKey.CreateSubKey(TextValues.ᣛᙄ);
		registryKey.SetValue(TextValues.ᣝᙄ, text, RegistryValueKind.String);
		registryKey.GetValue(TextValues.ᣟᙄ);
		registryKey.Close();
		return text;
	}

	public void SetExitMode(int flag1)
	{
		exitMode = flag1;
	}

	private static string HashFingerprintAlt(string value)
	{
		MD5 mD = new MD5CryptoServiceProvider();
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		byte[] bytes = aSCIIEncoding.GetBytes(value);
		return ToHexString(mD.ComputeHash(bytes));
	}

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
			if (i + 1 != bytes.Length && (i + 1) % 2 == 0)
			{
				text = ((text != null) ? (text + "") : "");
			}
		}
		return text.Remove(16);
	}

	private void SaveButton_Click(object sender, EventArgs e)
	{
		string text = nameTextBox.Text;
		if (text.Length <= 0)
		{
			MessageBox.Show(ConfigStrings.TitleKey, TextValues.ᣡᙄ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text2 = emailTextBox.Text;
		if (text2.IndexOf('@') == -1)
		{
			MessageBox.Show(ConfigStrings.SubtitleKey, TextValues.ᣣᙄ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text3 = phoneTextBox.Text;
		if (text3.Length <= 0 || text3.Length < 10 || text3.Length > 10 || text3[0] < '6')
		{
			MessageBox.Show(ConfigStrings.ColorKey, TextValues.ᣥᙄ, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		foreach (char c in text3)
		{
			int num = Convert.ToInt32(c);
			if (num < 48 || num > 57)
			{
				MessageBox.Show(ConfigStrings.ColorKey, TextValues.ᣧᙄ, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}
		bool flag = DataAccess.RowExists(AdminAccount, TextValues.ᣩᙄ + HardwareId + "'", Options.TertiaryConnectionString);
		if (flag)
		{
			MessageBox.Show(ConfigStrings.FooterKey, TextValues.ᣫᙄ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string ld = TextValues.ᣭᙄ;
		DateTime dateTime = GetServerDate();
		DateTime dateTime3 = dateTime;
		int days = Convert.ToInt32(2);
		dateTime = dateTime.AddDays(days);
		string text4 = "";
		string b = text4 + TextValues.ᣯᙄ;
		if (b.Length <= 0)
		{
			MessageBox.Show(TextValues.wu);
			return;
		}
		if (exitMode == 1)
		{
			MessageBox.Show(ConfigStrings.WidthKey);
			Application.Exit();
			return;
		}
		b = b.Substring(0, b.Length - 1);
		string text5 = TextValues.ᣱᙄ;
		try
		{
			string commandText = TextValues.ᤃᙄ + AdminAccount + TextValues.ᤅᙄ;
			using (SqlCommand sqlCommand = new SqlCommand(commandText, DataAccess.OpenConnection(Options.TertiaryConnectionString)))
			{
				sqlCommand.Parameters.AddWithValue(TextValues.ᤇᙄ, text);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤉᙄ, text2);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤋᙄ, text3);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤍᙄ, b);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤏᙄ, text5);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤑᙄ, ld);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤓᙄ, dateTime3);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤕᙄ, dateTime);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤗᙄ, HardwareId);
				sqlCommand.Parameters.AddWithValue(TextValues.wq, DateTime.Now);
				sqlCommand.Parameters.AddWithValue(TextValues.ᤛᙄ, vendorCode);
				sqlCommand.ExecuteNonQuery();
				ClearFields();
				DialogResult dialogResult = MessageBox.Show(ConfigStrings.HeightKey, TextValues.ᤝᙄ, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if (dialogResult == DialogResult.OK)
				{
					Application.Exit();
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(TextValues.ws + ex.Message);
		}
	}

	private void RegisterWithOtp_Click(object sender, EventArgs e)
	{
		string text = nameTextBox.Text;
		if (text.Length <= 0)
		{
			MessageBox.Show(ConfigStrings.TitleKey, TextValues.ww, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text2 = emailTextBox.Text;
		if (text2.IndexOf('@') == -1)
		{
			MessageBox.Show(ConfigStrings.SubtitleKey, TextValues.wy, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		string text3 = phoneTextBox.Text;
		if (text3.Length <= 0 || text3.Length < 10 || text3[0] < '6')
		{
			MessageBox.Show(ConfigStrings.ColorKey, TextValues.xa, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		foreach (char c in text3)
		{
			int num = Convert.ToInt32(c);
			if (num < 48 || num > 57)
			{
				MessageBox.Show(ConfigStrings.ColorKey, TextValues.xc, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}
		bool flag = DataAccess.RowExists(AdminAccount, TextValues.xe + HardwareId + "'", Options.TertiaryConnectionString);
		if (flag)
		{
			MessageBox.Show(ConfigStrings.FooterKey, TextValues.xg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		RequestOtp();
		if (tbOTPData.Rows.Count <= 0 || !Convert.ToBoolean(tbOTPData.Rows[0][TextValues.xi]))
		{
			MessageBox.Show(ConfigStrings.FontKey, TextValues.ᥧᙄ, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}
		string ld = TextValues.xk;
		DateTime dateTime = GetServerDate();
		DateTime dateTime3 = dateTime;
		int days = Convert.ToInt32(2);
		dateTime = dateTime.AddDays(days);
		string text4 = "";
		string b = text4 + TextValues.xm;
		if (b.Length <= 0)
		{
			MessageBox.Show(TextValues.ᥥᙄ);
			return;
		}
		if (exitMode == 1)
		{
			MessageBox.Show(ConfigStrings.WidthKey);
			Application.Exit();
			return;
		}
		b = b.Substring(0, b.Length - 1);
		string text5 = TextValues.xo;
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
		if (!flag2 && num2 == 5 && MessageBox.Show(ConfigStrings.IconKey, TextValues.xq, MessageBoxButtons.OK, MessageBoxIcon.Hand) == DialogResult.OK)
		{
			Application.Exit();
			return;
		}
		try
		{
			string commandText = TextValues.xs + AdminAccount + TextValues.xu;
			using (SqlCommand sqlCommand = new SqlCommand(commandText, DataAccess.OpenConnection(Options.TertiaryConnectionString)))
			{
				sqlCommand.Parameters.AddWithValue(TextValues.xv, text);
				sqlCommand.Parameters.AddWithValue(TextValues.xx, text2);
				sqlCommand.Parameters.AddWithValue(TextValues.xz, text3);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥑᙄ, b);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥓᙄ, text5);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥕᙄ, ld);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥗᙄ, dateTime3);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥳᙄ, dateTime);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥛᙄ, HardwareId);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥝᙄ, DateTime.Now);
				sqlCommand.Parameters.AddWithValue(TextValues.ᥟᙄ, vendorCode);
				sqlCommand.ExecuteNonQuery();
				ClearFields();
				DialogResult dialogResult = MessageBox.Show(ConfigStrings.HeightKey, TextValues.ᥡᙄ, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if (dialogResult == DialogResult.OK)
				{
					Application.Exit();
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(TextValues.ᥣᙄ + ex.Message);
		}
	}

	private DateTime GetServerDate()
	{
		DateTime result = DateTime.Now;
		string sQL = TextValues.ᥩᙄ;
		DataTable dataTable = DataAccess.GetTable(sQL, Options.TertiaryConnectionString);
		foreach (DataRow item in dataTable.Rows)
		{
			result = Convert.ToDateTime(item[TextValues.ᥫᙄ]);
		}
		return result;
	}

	private void LoadRegistration(string hardwareId)
	{
		string sQL = TextValues.ᥭᙄ + hardwareId + TextValues.yc;
		DataTable dataTable = DataAccess.GetTable(sQL, Options.TertiaryConnectionString);
		foreach (DataRow item in dataTable.Rows)
		{
			nameTextBox.Text = item[TextValues.ᥱᙄ].ToString();
			emailTextBox.Text = item[TextValues.ᙵᙅ].ToString();
			phoneTextBox.Text = item[TextValues.ᙃᙅ].ToString();
		}
	}

	private void ClearFields()
	{
		nameTextBox.Text = "";
		emailTextBox.Text = "";
		phoneTextBox.Text = "";
	}

	private static string GetBaseBoardIdAlt()
	{
		return GetWmiValue(TextValues.ᙅᙅ, TextValues.ᙇᙅ);
	}

	private static string GetBiosIdAlt()
	{
		return GetWmiValue(TextValues.ᙉᙅ, TextValues.ᙋᙅ) + GetWmiValue(TextValues.ᙍᙅ, TextValues.ᙏᙅ);
	}

	private static string GetCpuIdAlt()
	{
		string text = GetWmiValue(TextValues.ᙑᙅ, TextValues.ᙓᙅ);
		if (text == "")
		{
			text = GetWmiValue(TextValues.ᙕᙅ, TextValues.ᙗᙅ);
			if (text == "")
			{
				text = GetWmiValue(TextValues.ᙳᙅ, TextValues.ᙛᙅ);
				if (text == "")
				{
					text = GetWmiValue(TextValues.ᙝᙅ, TextValues.ᙟᙅ);
				}
				text += GetWmiValue(TextValues.ᙡᙅ, TextValues.ᙣᙅ);
			}
		}
		return text;
	}

	private static string GetDiskSerialAlt()
	{
		ManagementObject managementObject = new ManagementObject(TextValues.ᙥᙅ);
		managementObject.Get();
		string text = managementObject[TextValues.ᙧᙅ].ToString();
		RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(TextValues.ᙩᙅ, RegistryKeyPermissionCheck.ReadWriteSubTree);
		object value = registryKey.GetValue(TextValues.ᙫᙅ);
		if (value != null)
		{
			registryKey.Close();
			return value.ToString();
		}
		registryKey.CreateSubKey(TextValues.ye);
		registryKey.SetValue(TextValues.ᙯᙅ, text, RegistryValueKind.String);
		registryKey.GetValue(TextValues.ᙱᙅ);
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
				if (!(managementObject[filterProperty].ToString() == TextValues.yf) || !(text == ""))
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

	private void RequestOtp()
	{
		string text = nameTextBox.Text.Trim();
		string text2 = emailTextBox.Text.Trim();
		string text3 = phoneTextBox.Text.Trim();
		string requestUriString = TextValues.ᝃᙅ + Options.PrimaryHost + TextValues.ᝅᙅ;
		HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(requestUriString);
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		string s = TextValues.ᝇᙅ + text;
		s = s + TextValues.ᝉᙅ + text2;
		s = s + TextValues.ᝋᙅ + text3;
		s = s + TextValues.ᝍᙅ + HardwareId;
		byte[] bytes = aSCIIEncoding.GetBytes(s);
		ServicePointManager.Expect100Continue = false;
		httpWebRequest.Method = TextValues.ᝏᙅ;
		httpWebRequest.ContentType = TextValues.ᝑᙅ;
		httpWebRequest.ContentLength = bytes.Length;
		using (Stream stream = httpWebRequest.GetRequestStream())
		{
			stream.Write(bytes, 0, bytes.Length);
		}
		string s2 = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()).ReadToEnd();
		JObject jObject = JObject.Parse(new JsonSerializer().Deserialize(new JsonTextReader(new StringReader(s2))).ToString());
		tbOTPData = JsonConvert.DeserializeObject<DataTable>(jObject[TextValues.yk].ToString());
	}

	private bool VerifyOtp(bool isNeedAddOtp, int attempt)
	{
		string prompt;
		if (isNeedAddOtp)
		{
			prompt = TextValues.yp + emailTextBox.Text.Trim();
		}
		else
		{
			prompt = string.Concat(TextValues.ym, 5 - attempt, TextValues.yn);
		}
		string text = Interaction.InputBox(prompt, TextValues.yr, "", -1, -1).Trim();
		if (text == tbOTPData.Rows[0][TextValues.yt].ToString())
		{
			return true;
		}
		return false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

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
