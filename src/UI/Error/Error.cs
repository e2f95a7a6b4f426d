/*
 * Maps an exception to a shared, preset error description: a header, a body builder that formats
 * text from the exception, display and ignore flags, and an optional follow-up action. Find
 * compares the exception's exact runtime type with each entry of Errors in list order and returns
 * the first match, or Fehler when none matches. Each entry is a single static instance, so setting
 * Show, Ignore or Action on one changes it for every later lookup.
 */
using License.Library;
using License.Library.Exceptions;
using System;
using System.Collections.Generic;

namespace License.UI.Error
{
    public class Error
    {
        /// <summary>
        /// When true, Run and ErrorHandler.Run skip Action; it does not affect whether the error is
        /// shown.
        /// </summary>
        public bool Ignore { get; set; }

        /// <summary>
        /// Checked by ErrorHandler.Run before it passes the error to the registered handlers.
        /// </summary>
        public bool Show { get; set; } = true;

        public ErrorType Type { get; set; }

        public string Header { get; set; } = string.Empty;

        /// <summary>
        /// Receives the exception that Find matched; the default ignores it and yields an empty
        /// body.
        /// </summary>
        public Func<Exception, string> Body { get; set; } = delegate (Exception ex)
        { return string.Empty; };

        public Action Action { get; set; } = null;

        /// <summary>
        /// Find tests exact type equality, so exceptions derived from this type do not select the
        /// entry.
        /// </summary>
        public Type ExceptionType { get; set; } = typeof(Exception);

        /// <summary>
        /// Invokes Action only when it is set and Ignore is false.
        /// </summary>
        public void Run()
        {
            if (!Ignore && Action != null)
            {
                Action.Invoke();
            }
        }

        public static Error ApiHttpFehler = new Error()
        {
            Header = "Lizenz abgelaufen",
            Body = delegate (Exception ex)
            {
                return $"Es gab ein Fehler in der Http Abfrage der API: {ex.Message}\r\nFehler: {ex.InnerException}";
            },
            ExceptionType = typeof(ApiHttpException),
        };

        public static Error ApiFehler = new Error()
        {
            Header = "Fehler bei der Lizenzprüfung",
            Body = delegate (Exception ex)
            {
                // The cast holds when this entry is reached through Find, because only an exact
                // ApiException selects it.
                var exception = (ApiException)ex;

                return $"Es ist ein Fehler bei der Prüfung der Lizenz aufgetreten.\r\nFehler: {exception.Message}\r\nStatus: {exception.Status}";
            },
            ExceptionType = typeof(ApiException)
        };

        public static Error HashFehler = new Error()
        {
            Header = "Fehler bei der Lizenzprüfung",
            Body = delegate (Exception ex)
            {
                var exception = (InvalidResponseHashException)ex;

                return $"Es ist ein Fehler bei der Abfrage der Lizenz am Server aufgetreten\r\nErwartet: {exception.ExpectedHash}\r\nErhalten: {exception.ReceivedHash}";
            },
            ExceptionType = typeof(InvalidResponseHashException)
        };

        public static Error LizenzModifiziert = new Error()
        {
            Header = "Fehler bei der Lizenzprüfung",
            Body = delegate (Exception ex)
            {
                return "Die Daten der Lizenz wurden lokal bearbeitet";
            },
            ExceptionType = typeof(InvalidHashException)
        };

        public static Error IPBlock = new Error()
        {
            Header = "Am Server gesperrt",
            Body = delegate (Exception ex)
            {
                return "Sie wurden vorrübergehend am Server gesperrt. Melden Sie sich ggf. bei der Musterfirma.";
            },
            ExceptionType = typeof(LicenseIpBlockedException)
        };

        public static Error UngültigeAntwort = new Error()
        {
            Header = "Ungültige Antwort",
            Body = delegate (Exception ex)
            {
                return "Der Server hat Ihnen eine ungültige Antwort zurückgegeben.";
            },
            ExceptionType = typeof(LicenseResponseInvalidException)
        };

        /// <summary>
        /// Fallback returned by Find; it is left out of Errors, so it is reached only when no
        /// listed entry matches.
        /// </summary>
        public static Error Fehler = new Error()
        {
            Header = "Fehler bei der Lizenzprüfung",
            Body = delegate (Exception ex)
            {
                return $"Es ist ein Fehler bei der Lizenzprüfung aufgetreten.\r\nFehler: {ex.Message}";
            }
        };

        /// <summary>
        /// Find searches these in order, and each has a distinct ExceptionType, so at most one can
        /// match.
        /// </summary>
        public static List<Error> Errors = new List<Error>()
        {
            ApiHttpFehler,
            ApiFehler,
            HashFehler,
            IPBlock,
            UngültigeAntwort,
            LizenzModifiziert
        };

        /// <summary>
        /// Example: an ApiException yields ApiFehler, while an InvalidOperationException or a
        /// subclass of ApiException yields Fehler.
        /// </summary>
        public static Error Find(Exception ex)
        {
            foreach(var fehler in Errors)
            {
                if(ex.GetType() == fehler.ExceptionType)
                {
                    return fehler;
                }
            }

            return Fehler;
        }
    }

    public enum ErrorType
    {
        Error,
        Information
    }
}
