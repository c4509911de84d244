/*
 * Tests the main form's tools. One test compiles a tiny updater program, zips it next to the
 * application assembly, triggers the form's update handler and waits for the updater to write a
 * marker file. The other test checks token decoding against a fixed expected string.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void UpdateExtractsTheUpdaterZipRunsItAndExits()
    {
        string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
        // A fresh GUID in the path means a marker left by an earlier run cannot satisfy the wait.
        string marker = Path.Combine(Path.GetTempPath(), "amifeeder-updated-" + Guid.NewGuid().ToString("N"));
        string source = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(source);
        CompilerParameters options = new CompilerParameters();
        options.GenerateExecutable = true;
        options.OutputAssembly = Path.Combine(source, TextValues.UpdaterExeName);
        // The compiled program does nothing but write the marker, so the marker appearing proves
        // the extracted executable actually ran.
        CompilerResults built = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options,
            "class Updater { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"updated\"); } }");
        Assert.Empty(built.Errors);
        string zip = Path.Combine(folder, Path.ChangeExtension(TextValues.UpdaterExeName, TextValues.ZipExtension));
        using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile())
        {
            archive.AddFile(options.OutputAssembly, "");
            archive.Save(zip);
        }

        MainForm form = TestSupport.OpenMainForm(TestSupport.NewConfig());
        try
        {
            TestSupport.Dialogs(delegate { TestSupport.Call(form, "UpdateApplication", null, EventArgs.Empty); });
            Assert.True(TestSupport.WaitFor(delegate { return File.Exists(marker); }));
            Assert.False((bool)TestSupport.Get(form, "isConnected"));
            Assert.True(form.IsDisposed || !form.Visible);
            // Opening with FileShare.None throws if any handle still holds the archive.
            using (new FileStream(zip, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { } // the archive is closed
        }
        finally
        {
            form.Dispose();
            File.Delete(zip);
            // The updater extracted from the archive is also removed from the assembly folder.
            File.Delete(Path.Combine(folder, TextValues.UpdaterExeName));
        }
    }

    [Fact]
    public void DecodeTokensReadsValueParityAndOffsetTriples()
    {
        // The expected text includes a character above 255, so wide values must survive decoding.
        Assert.Equal("Hi" + char.ConvertFromUtf32(300), TextValues.DecodeTokens("36 2 0 105 1 0 45 1 99"));
    }
}
