// Stand-in for the host program's manager API (DAO.Millewin.ManagerProxy): its settings, debug switch,
// debug log files, XSL store and XML resolver. Settings are `key=value` lines in host.settings, XSL files
// sit in xsl/ and log files go to log/, all under the application base directory.
using System;
using System.IO;

namespace DAO.Millewin
{
  public class ManagerProxy
  {
    private static readonly ManagerProxy instance = new ManagerProxy();

    public static ManagerProxy getInstance() { return instance; }

    public PropertiesManager PropertiesManager { get; } = new PropertiesManager();
    public DebugMessageManager DebugMessageManager { get; } = new DebugMessageManager();
    public DebugLogManager DebugLogManager { get; } = new DebugLogManager();
    public XsltManager XsltManager { get; } = new XsltManager();
    public System.Xml.XmlResolver XmlResolver { get; } = new System.Xml.XmlUrlResolver();
  }

  public class PropertiesManager
  {
    /// <summary>The value of key in host.settings (read on every call), or null when it is not set. The host keeps one settings file, so nation does not select anything here.</summary>
    public object getResourceForNation(string nation, string key)
    {
      string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host.settings");
      if (!File.Exists(file))
        return null;
      foreach (string line in File.ReadAllLines(file))
      {
        int eq = line.IndexOf('=');
        if (eq > 0 && line.Substring(0, eq).Trim() == key)
          return line.Substring(eq + 1).Trim();
      }
      return null;
    }
  }

  public class DebugMessageManager
  {
    public bool IsGateDebugging()
    {
      return "true".Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "IsGateDebugging"), StringComparison.OrdinalIgnoreCase);
    }
  }

  public class DebugLogManager
  {
    /// <summary>Writes log/folder/name_Request.ext; append adds to an existing file instead of replacing it.</summary>
    public void LogRequest(string xml, string folder, string name, string ext, bool append)
    {
      Write(Path.Combine(folder, name + "_Request" + ext), xml, append);
    }

    public void LogResponse(string xml, string folder, string name, string ext, bool append)
    {
      Write(Path.Combine(folder, name + "_Response" + ext), xml, append);
    }

    public void LogFile(string text, string fileName, bool append)
    {
      Write(fileName, text, append);
    }

    private static void Write(string relativePath, string text, bool append)
    {
      string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", relativePath);
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      if (append)
        File.AppendAllText(path, text);
      else
        File.WriteAllText(path, text);
    }
  }

  public class XsltManager
  {
    /// <summary>The text of the XSL file with that name in xsl/.</summary>
    public string getResource(string name)
    {
      return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xsl", name));
    }
  }
}
