/*
 * Holds one process-wide SettingsContainer, whose CurrentMode starts at AppMode.Default and can be
 * reset by other code.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;

public class SettingsContainer
{
    public AppMode CurrentMode = AppMode.Default;
}

[Microsoft.VisualBasic.CompilerServices.StandardModule()]
sealed class AppGlobals
{
    public static SettingsContainer Shared = new SettingsContainer
    { CurrentMode = AppMode.Default };
}
