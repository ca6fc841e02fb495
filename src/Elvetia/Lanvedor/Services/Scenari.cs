using System.Text;
using log4net;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace Elvetia.Lanvedor.Services
{
    public class Scenari
    {
        /// <summary>
        /// Registra la prescrizione
        /// </summary>
        /// <param name="xmlPath">Path del file xml</param>
        /// <param name="curMedico">Medico</param>
        /// <param name="lanvedorMain"></param>
        /// <returns>identificativo prescrizione</returns>
        public static string RegistraPrescrizione(string xmlPath, string curMedico, Main lanvedorMain)
        {
            var documentRepository = new DocumentRepository(lanvedorMain);
            return documentRepository.provideDocument(System.Text.Encoding.Unicode.GetBytes(File.ReadAllText(xmlPath)));
        }
    }
}
