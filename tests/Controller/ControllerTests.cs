/*
 * Runs the built Controller.exe under Mono in a throwaway folder that holds a minimal program
 * config, then inspects the files it leaves behind. A fresh folder comes from the field
 * initializer. The constructor copies the executable into it and writes the config and the library
 * folder, and Dispose deletes everything. Run starts the process with that folder as its working
 * directory, so the controller finds the config and library folder beside itself.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace PelteNor.Tests.Controller
{
  /// <summary>
  /// Runs Controller.exe as the installer does: beside the program's config, in a folder of its own.
  /// </summary>
  public class ControllerTests : IDisposable
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so each test works in its own GUID-named folder
    /// and nothing carries over between tests.
    /// </summary>
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ctl" + Guid.NewGuid().ToString("N"))).FullName;

    public ControllerTests()
    {
      File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Controller.exe"), Path.Combine(this.folder, "Controller.exe"));
      File.WriteAllText(Path.Combine(this.folder, "PelteNor.exe.config"),
        "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>\n" +
        "    <add key=\"Product\" value=\"PFC to PST Wizard\" />\n    <add key=\"Company\" value=\"PelteNor\" />\n" +
        "    <add key=\"InstallerVersion\" value=\"3.0\" />\n    <add key=\"KICKSTARTRESULT\" value=\"\" />\n" +
        "    <add key=\"LotusNotesPath\" value=\"" + Path.Combine(this.folder, "notes") + "\" />\n  </appSettings>\n</configuration>\n");
      // Mono's system folder is empty, so the library folder is <Company>/<InstallerVersion> under the working folder.
      Directory.CreateDirectory(this.LibraryFolder);
    }

    private string LibraryFolder
    {
      get { return Path.Combine(this.folder, "PelteNor", "3.0"); }
    }

    public void Dispose()
    {
      Directory.Delete(this.folder, true);
    }

    /// <summary>
    /// Standard output is read to the end before WaitForExit, because waiting first could block for
    /// good if the child fills the pipe. Only stdout is redirected, so error output is not
    /// captured.
    /// </summary>
    private string Run(string arguments)
    {
      ProcessStartInfo start = new ProcessStartInfo("mono", "Controller.exe " + arguments)
      {
        WorkingDirectory = this.folder,
        UseShellExecute = false,
        RedirectStandardOutput = true
      };
      using (Process process = Process.Start(start))
      {
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
      }
    }

    private string AppSetting(XDocument config, string key)
    {
      // Single throws when the key is missing or appears twice, which fails the test; a key with
      // no value attribute gives null.
      return config.Descendants("add").Single(e => (string)e.Attribute("key") == key).Attribute("value")?.Value;
    }

    [Fact]
    public void NoArgumentMergesRuntimeRulesIntoConfig()
    {
      // The program's config as the build makes it, before its first start: Company CyvaVex, InstallerVersion 3.0.12.
      string configFile = Path.Combine(this.folder, "PelteNor.exe.config");
      // This overwrites the config the constructor wrote, so here the library folder comes from
      // the built config's Company and InstallerVersion, not from the 3.0 folder the constructor
      // made.
      File.Copy(PelteNor.Tests.Gui.PelteNorApp.BuiltConfig, configFile, true);
      string runtime = Path.Combine(Directory.CreateDirectory(Path.Combine(this.folder, "CyvaVex", "3.0.12")).FullName, "Runtime.dat");
      File.WriteAllText(runtime, "<runtime>\r\n  <assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\">\r\n    <dependentAssembly>\r\n" +
        "      <assemblyIdentity name=\"Aspose.Email\" culture=\"neutral\" />\r\n      <codeBase version=\"1.0.0.0\" href=\"Aspose.Email.dll\"/>\r\n" +
        "    </dependentAssembly>\r\n  </assemblyBinding>\r\n</runtime>\r\n");

      this.Run("");

      XDocument config = XDocument.Load(configFile);
      XNamespace asm = "urn:schemas-microsoft-com:asm.v1";
      // The merge turns the bare href Aspose.Email.dll into a path through the
      // <Company>/<InstallerVersion> folder, and the consumed Runtime.dat is deleted.
      Assert.Equal(Path.Combine("CyvaVex", "3.0.12", "Aspose.Email.dll"), (string)config.Root.Element("runtime").Descendants(asm + "codeBase").Single().Attribute("href"));
      Assert.False(File.Exists(runtime));
      // The program still reads the merged config.
      Configuration merged = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
      Assert.Equal("http://127.0.0.1:8765/update.xml", merged.AppSettings.Settings["UpdateVersionLink"].Value);
    }

    [Fact]
    public void OneCopiesHelperDllsAndRecordsRegistrationResult()
    {
      // The notes folder must exist because LotusNotesPath in the constructor's config names it as
      // the copy target; lcppn.dll is seeded in the library folder as the source.
      Directory.CreateDirectory(Path.Combine(this.folder, "notes"));
      File.WriteAllText(Path.Combine(this.LibraryFolder, "lcppn.dll"), "helper");

      string output = this.Run("1");

      Assert.Equal("helper", File.ReadAllText(Path.Combine(this.folder, "notes", "lcppn.dll")));
      // regsvr32 is a Windows program: under Mono it cannot be started, so the registration fails.
      Assert.Equal("FAIL", output.Trim());
      // The result printed to stdout is also written into the KICKSTARTRESULT setting, which the
      // constructor left empty.
      Assert.Equal("FAIL", this.AppSetting(XDocument.Load(Path.Combine(this.folder, "PelteNor.exe.config")), "KICKSTARTRESULT"));
    }
  }
}
