using System;
using System.Drawing;
using System.Windows.Forms;

// Shown while the start checks the machine and the account.
public class SplashForm2 : Form
{
    private Label loadingLabel;

    public SplashForm2()
    {
        loadingLabel = new Label();
        loadingLabel.Dock = DockStyle.Fill;
        loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
        loadingLabel.Text = "Amifeeder is loading, please wait...";
        Controls.Add(loadingLabel);
        Text = "Amifeeder";
        ClientSize = new Size(360, 120);
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ShowInTaskbar = false;
    }

    // Shown before any message loop runs (the start goes on working): let it paint now.
    protected override void SetVisibleCore(bool value)
    {
        base.SetVisibleCore(value);
        if (value)
        {
            Application.DoEvents();
        }
    }
}
