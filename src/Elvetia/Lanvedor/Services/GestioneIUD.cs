/*
 * Builds and checks identifiers made of an operator code and the current time, each written in
 * base 61 over a fixed alphabet and followed by one check character. GeneraIUD and checkValidity
 * compute that character the same way, so any change to the alphabet must be made in both.
 */
using log4net;
using Elvetia.Security;
using System;
using System.IdentityModel.Selectors;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Security.Tokens;
using System.Xml.Serialization;

namespace Elvetia.Lanvedor.Services
{
    public class GestioneIUD
    {
        /// <summary>
        /// The operator code and the milliseconds since the Unix epoch are written in base 61 and
        /// padded with '1' (digit zero) to 7 and 8 characters. The check character is the sum of
        /// all digit values modulo 61. For example, code "61" gives "21", padded to "1111121".
        /// PadLeft never truncates, so larger values give longer codes.
        /// </summary>
        public static string GeneraIUD(string codiceOperatore)
        {
            string caratteriAmmessi = "123456789abcdefghijklmnopqrstuvwyxzABCDEFGHIJKLMNOPQRSTUVWYXZ";
            char[] ammessi = caratteriAmmessi.ToCharArray();

            long base_n = ammessi.Length;
            int dimPart1 = 7;
            int dimPart2 = 8;

            // A non-numeric code makes long.Parse throw FormatException, and a negative one makes
            // the indexer below throw.
            long operatore = long.Parse(codiceOperatore);
            DateTime dt1 = DateTime.UtcNow;
            DateTime dt2 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan time = dt1.Subtract(dt2);
            long timestamp = (long)time.TotalMilliseconds;

            string result = "";

            while (operatore >= base_n)
            {
                result = ammessi[(int)(operatore % base_n)] + result;

                operatore /= base_n;
            }

            result = ammessi[(int)operatore] + result;

            string part1 = result.PadLeft(dimPart1, '1');
            result = "";

            while (timestamp >= base_n)
            {
                result = ammessi[(int)(timestamp % base_n)] + result;

                timestamp /= base_n;
            }

            result = ammessi[(int)timestamp] + result;
            string part2 = result.PadLeft(dimPart2, '1');

            string IUD = part1 + part2;

            int lunghezza = IUD.Length;
            int i = 0;
            long sommaCC = 0;

            while (i < lunghezza)
            {
                sommaCC += caratteriAmmessi.IndexOf(IUD.Substring(i++, 1));
            }

            // Because '1' has value zero, padding never changes the sum.
            var controlCode = caratteriAmmessi.Substring((int)(sommaCC % caratteriAmmessi.Length), 1);


            return IUD + controlCode;
        }

        /// <summary>
        /// Recomputes the check character over every character except the last one and compares it
        /// with the last one. A code shorter than 16 characters, or with a character outside the
        /// alphabet, is not valid.
        /// </summary>
        public static bool checkValidity(string iud)
        {

            string caratteriAmmessi = "123456789abcdefghijklmnopqrstuvwyxzABCDEFGHIJKLMNOPQRSTUVWYXZ";

            // An empty string gives -1 here. The loop is then skipped, and the length test in the
            // return short-circuits before Substring(-1, 1) is reached.
            var lunghezza = iud.Length - 1;
            int i = 0;
            long sommaCC = 0;

            while (i < lunghezza)
            {
                var indice = caratteriAmmessi.IndexOf(iud.Substring(i++, 1));
                if (indice < 0)
                    return false;
                sommaCC += indice;
            }

            var controlCode = caratteriAmmessi.Substring((int)(sommaCC % caratteriAmmessi.Length), 1);


            return iud.Length >= 16 && controlCode == iud.Substring(lunghezza, 1);

        }

    }
}
