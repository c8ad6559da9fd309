using JalveTix.EvolutionLibrary.Helpers;
using System;
using System.Text;
using OpenPop.Mime.Decode;

/// <summary>
/// Helper que nos permitira extender los encoding sin necesidad de tener que añadir el que no exista
/// mediante el Web.Config
/// </summary>
internal sealed class EncodingResolver
{
    #region Métodos Estáticos
    private static readonly object _sync = new object();
    private static bool _inicilizado = false;

    /// <summary>
    /// Turns a mail charset name into an Encoding and never returns null; UTF-8 is the last resort.
    /// </summary>
    internal static Encoding DetectEncoding(string encoding)
    {
        try
        {
            if (!String.IsNullOrEmpty(encoding))
            {
                // Quotes are stripped because charset values may arrive quoted.
                return Encoding.GetEncoding(encoding.Replace("\"", string.Empty));
            }
        }
        catch (Exception)
        {
           
        }
        try
        {
            // A null or empty name reaches this line too; its exception is swallowed and UTF-8 is
            // returned.
            if (encoding.ToUpper().StartsWith("CP") && !encoding.ToUpper().StartsWith("CP866"))
            {
                // Unknown CP names are retried with the CP866 prefix and the text after the third
                // character.
                return Encoding.GetEncoding("CP866" + encoding.Substring(3));
            }
        }
        catch (Exception)
        {
        }
        return Encoding.UTF8;
    }
    /// <summary>
    /// Metodo que nos permite utilizar nuestra clase de decode de encoding en Mails
    /// </summary>
    internal static void InstallFallbackDecoder()
    {
        // The lock and the flag make the fallback get installed once even if several threads call
        // this at the same time.
        lock (_sync)
        {
            if (!_inicilizado)
            {
                EncodingFinder.FallbackDecoder = DetectEncoding;
                _inicilizado = true;
            }
        }
    }
    #endregion

}
