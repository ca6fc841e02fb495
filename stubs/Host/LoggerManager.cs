// Stand-in for the host's logging library Elvetia.Log.LoggerManager, on log4net.
using System.IO;
using System.Linq;
using log4net;
using log4net.Config;

namespace Elvetia.Log
{
  public static class LoggerManager
  {
    /// <summary>Creates the log4net repository when it does not exist yet and configures it from configFile.</summary>
    public static void AddToLogger(string repositoryName, FileInfo configFile)
    {
      var repository = LogManager.GetAllRepositories().FirstOrDefault(r => r.Name == repositoryName) ?? LogManager.CreateRepository(repositoryName);
      XmlConfigurator.Configure(repository, configFile);
    }
  }
}
