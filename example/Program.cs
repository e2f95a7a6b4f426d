/*
 * Runs one example exception of each licence kind, plus a general one, through an ErrorHandler
 * with a console handler registered, after giving LizenzModifiziert an action that prints what
 * would happen next.
 */
using License.Library.Exceptions;
using License.UI.Error;
using System;
using System.Net.Http;

// The calling program's part: its own handler, registered with the library's ErrorHandler.
var errorHandler = new ErrorHandler().Register(new ConsoleErrorHandler());

Error.LizenzModifiziert.Action = () => Console.WriteLine("Aktion: Das Programm würde die lokale Lizenz jetzt verwerfen und neu anfordern.");

// The tests expect the exceptions to be handled one at a time, in array order.
errorHandler.Run(new Exception[]
{
    new ApiHttpException("Zeitüberschreitung", new HttpRequestException("Keine Antwort vom Server")),
    new ApiException("Lizenz unbekannt", "404"),
    new InvalidResponseHashException("3f2a9c", "b71e04"),
    new InvalidHashException(),
    new LicenseIpBlockedException(),
    new LicenseResponseInvalidException(),
    new InvalidOperationException("Die Lizenzdatei fehlt."),
});

/// <summary>
/// Prints the error's type and header, then the text Body builds from the exception, then a blank
/// line.
/// </summary>
public class ConsoleErrorHandler : IErrorHandler
{
    public void Handle(Error data, Exception ex)
    {
        Console.WriteLine($"[{data.Type}] {data.Header}");
        Console.WriteLine(data.Body(ex));
        Console.WriteLine();
    }
}
