// Stand-in for the host program's prescription contract (Elvetia.Millewin.Contract.IMillewin) and its beans
// (Beans.*), with MillewinStandIn, an IMillewin that reads prescriptions from a data folder:
// <folder>/<assistito>_<impegnativa>.xml is the Publ_Impegnativa XML and <folder>/<assistito>_<impegnativa>.ext
// holds its extended fields as key=value lines. The user and the options come from the host settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DAO.Millewin;

namespace Beans
{
  public interface IPdsUser
  {
    string CodiceFiscale { get; }
    string Nome { get; }
    string Cognome { get; }
    string CodiceAsl { get; }
    string CodiceRegione { get; }
    string CodiceRegionale { get; }
  }

  public enum TipoOpzione { GLOBALE }
}

namespace Beans.Commons
{
  public class QueueParameter
  {
    public string Name;
    public string Value;
  }

  /// <summary>Parameters travel as `Name=value;Name=value`.</summary>
  public static class QueueParameterExtensionMethods
  {
    public static Dictionary<string, QueueParameter> DecodeParameters(this string parameters)
    {
      var dict = new Dictionary<string, QueueParameter>();
      foreach (string pair in parameters.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
      {
        int eq = pair.IndexOf('=');
        var p = new QueueParameter { Name = eq < 0 ? pair : pair.Substring(0, eq), Value = eq < 0 ? "" : pair.Substring(eq + 1) };
        dict[p.Name] = p;
      }
      return dict;
    }

    /// <summary>The value of the named parameter, or null when it is missing.</summary>
    public static string GetParameter(this Dictionary<string, QueueParameter> parameters, string name)
    {
      QueueParameter p;
      return parameters.TryGetValue(name, out p) ? p.Value : null;
    }
  }
}

namespace Elvetia.Millewin.Contract
{
  public interface IMillewin
  {
    object User { get; }
    string GeneraXmlImpegnativaString(string idAssistito, string idImpegnativa);
    string GetExtendedImpegnativa(string idAssistito, string idImpegnativa, string key);
    void SetExtendedImpegnativa(string idAssistito, string idImpegnativa, string key, string value);
    string GetOpzione(Beans.TipoOpzione tipo, string nome);
  }

  public class MillewinStandIn : IMillewin
  {
    private readonly string folder;

    public MillewinStandIn(string folder) { this.folder = folder; }

    /// <summary>The doctor from the host settings MEDICO_CF, MEDICO_NOME, MEDICO_COGNOME, MEDICO_ASL, MEDICO_REGIONE, MEDICO_CODICE_REGIONALE.</summary>
    public object User
    {
      get
      {
        return new PdsUser
        {
          CodiceFiscale = Setting("MEDICO_CF"), Nome = Setting("MEDICO_NOME"), Cognome = Setting("MEDICO_COGNOME"),
          CodiceAsl = Setting("MEDICO_ASL"), CodiceRegione = Setting("MEDICO_REGIONE"), CodiceRegionale = Setting("MEDICO_CODICE_REGIONALE")
        };
      }
    }

    public string GeneraXmlImpegnativaString(string idAssistito, string idImpegnativa)
    {
      return File.ReadAllText(PathOf(idAssistito, idImpegnativa, ".xml"));
    }

    /// <summary>The extended field, or an empty string when the prescription does not have it.</summary>
    public string GetExtendedImpegnativa(string idAssistito, string idImpegnativa, string key)
    {
      string value;
      return ReadExtended(idAssistito, idImpegnativa).TryGetValue(key, out value) ? value : "";
    }

    public void SetExtendedImpegnativa(string idAssistito, string idImpegnativa, string key, string value)
    {
      var fields = ReadExtended(idAssistito, idImpegnativa);
      fields[key] = value;
      File.WriteAllLines(PathOf(idAssistito, idImpegnativa, ".ext"), fields.Select(f => f.Key + "=" + f.Value));
    }

    public string GetOpzione(Beans.TipoOpzione tipo, string nome)
    {
      return Setting(nome);
    }

    private string PathOf(string idAssistito, string idImpegnativa, string ext)
    {
      return Path.Combine(folder, idAssistito + "_" + idImpegnativa + ext);
    }

    private Dictionary<string, string> ReadExtended(string idAssistito, string idImpegnativa)
    {
      string file = PathOf(idAssistito, idImpegnativa, ".ext");
      var fields = new Dictionary<string, string>();
      if (File.Exists(file))
        foreach (string line in File.ReadAllLines(file).Where(l => l.Contains("=")))
          fields[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
      return fields;
    }

    private static string Setting(string key)
    {
      return (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", key);
    }

    private class PdsUser : Beans.IPdsUser
    {
      public string CodiceFiscale { get; set; }
      public string Nome { get; set; }
      public string Cognome { get; set; }
      public string CodiceAsl { get; set; }
      public string CodiceRegione { get; set; }
      public string CodiceRegionale { get; set; }
    }
  }
}
