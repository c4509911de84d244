/*
 * A small fixed-size dialog that shows one symbol in a read-only box and in the title bar. It
 * closes from its button or from Esc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// Detail window for the symbol selected in the watch-list grid.
public class PathFileEditorForm : Form
{
    internal TextBox symbolTextBox;
    internal Button closeButton;

    public PathFileEditorForm(string symbol)
    {
        Label symbolLabel = new Label();
        symbolLabel.AutoSize = true;
        symbolLabel.Location = new Point(12, 15);
        symbolLabel.Text = "Symbol:";

        symbolTextBox = new TextBox();
        symbolTextBox.Location = new Point(70, 12);
        symbolTextBox.Size = new Size(200, 20);
        // Read-only, so the symbol can be selected and copied but not edited.
        symbolTextBox.ReadOnly = true;
        symbolTextBox.Text = symbol;

        closeButton = new Button();
        closeButton.Location = new Point(195, 45);
        closeButton.Size = new Size(75, 25);
        closeButton.Text = "Close";
        closeButton.Click += delegate { Close(); };

        Controls.Add(symbolLabel);
        Controls.Add(symbolTextBox);
        Controls.Add(closeButton);
        // Esc presses the Close button, and that button's handler closes the dialog.
        CancelButton = closeButton;
        ClientSize = new Size(285, 82);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = symbol;
    }
}
