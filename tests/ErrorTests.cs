/*
 * Checks that each exception maps to its shared Error object, that Body puts the exception's data
 * into the text, and how Run on an ErrorHandler and on an Error treats the registered handlers and
 * the Show, Ignore and Action settings.
 */
using License.Library.Exceptions;
using License.UI.Error;
using System;
using System.Collections.Generic;
using Xunit;

namespace License.Tests
{
    // The errors are static and shared: every test that changes one stays in this class and puts it back.
    public class ErrorTests
    {
        private class RecordingHandler : IErrorHandler
        {
            /// <summary>
            /// Calls are kept in arrival order, so tests can check both their count and their
            /// sequence.
            /// </summary>
            public List<(Error, Exception)> Calls { get; } = new List<(Error, Exception)>();

            public void Handle(Error data, Exception ex)
            {
                this.Calls.Add((data, ex));
            }
        }

        [Fact]
        public void FindGivesEachLicenceExceptionItsOwnErrorAndAnyOtherTheGeneralOne()
        {
            // Assert.Same checks reference identity, so Find must return the shared instance
            // itself rather than an equal object.
            Assert.Same(Error.ApiHttpFehler, Error.Find(new ApiHttpException("m", null)));
            Assert.Same(Error.ApiFehler, Error.Find(new ApiException("m", "s")));
            Assert.Same(Error.HashFehler, Error.Find(new InvalidResponseHashException("a", "b")));
            Assert.Same(Error.LizenzModifiziert, Error.Find(new InvalidHashException()));
            Assert.Same(Error.IPBlock, Error.Find(new LicenseIpBlockedException()));
            Assert.Same(Error.UngültigeAntwort, Error.Find(new LicenseResponseInvalidException()));
            // Any exception without its own mapping, here InvalidOperationException, is expected
            // to fall back to Fehler.
            Assert.Same(Error.Fehler, Error.Find(new InvalidOperationException()));
        }

        [Fact]
        public void BodyCarriesTheExceptionsData()
        {
            var api = Error.ApiFehler.Body(new ApiException("Lizenz unbekannt", "404"));
            Assert.Contains("Fehler: Lizenz unbekannt", api);
            Assert.Contains("Status: 404", api);

            var hash = Error.HashFehler.Body(new InvalidResponseHashException("abc", "xyz"));
            Assert.Contains("Erwartet: abc", hash);
            Assert.Contains("Erhalten: xyz", hash);

            var http = Error.ApiHttpFehler.Body(new ApiHttpException("Zeitüberschreitung", new TimeoutException("zu langsam")));
            Assert.Contains("API: Zeitüberschreitung", http);
            // The inner exception's message must appear as well, not only the outer one.
            Assert.Contains("zu langsam", http);

            Assert.Contains("Fehler: kaputt", Error.Fehler.Body(new InvalidOperationException("kaputt")));
        }

        [Fact]
        public void RunHandsTheErrorToEveryHandlerAndRunsItsAction()
        {
            var first = new RecordingHandler();
            var second = new RecordingHandler();
            var runs = 0;
            Error.IPBlock.Action = () => runs++;
            try
            {
                var ex = new LicenseIpBlockedException();
                var handler = new ErrorHandler().Register(first).Register(second);
                // First run with defaults: each handler gets the same error and exception pair
                // exactly once, and the action runs once.
                handler.Run(ex);

                Assert.Equal((Error.IPBlock, (Exception)ex), Assert.Single(first.Calls));
                Assert.Equal(first.Calls, second.Calls);
                Assert.Equal(1, runs);

                // With Show off, the handlers are skipped but the action still runs: the call
                // count stays 1 while runs goes from 1 to 2.
                Error.IPBlock.Show = false;
                handler.Run(ex);
                Assert.Single(first.Calls);
                Assert.Equal(2, runs);

                Error.IPBlock.Show = true;
                // With Ignore on, the handlers still receive the call, so the count reaches 2, but
                // the action is skipped, so runs stays 2.
                Error.IPBlock.Ignore = true;
                handler.Run(ex);
                Assert.Equal(2, first.Calls.Count);
                Assert.Equal(2, runs);
            }
            finally
            {
                // Puts IPBlock back to no action, Show true and Ignore false, however far the
                // asserts got.
                Error.IPBlock.Action = null;
                Error.IPBlock.Show = true;
                Error.IPBlock.Ignore = false;
            }
        }

        [Fact]
        public void RunHandlesEachExceptionInTurn()
        {
            var handler = new RecordingHandler();
            var exceptions = new Exception[] { new InvalidHashException(), new InvalidOperationException() };

            new ErrorHandler().Register(handler).Run(exceptions);

            // One call per exception, matched in the same order as the array.
            Assert.Equal(new[] { (Error.LizenzModifiziert, exceptions[0]), (Error.Fehler, exceptions[1]) }, handler.Calls);
        }

        [Fact]
        public void ErrorRunRunsTheActionUnlessIgnored()
        {
            var runs = 0;
            Error.UngültigeAntwort.Action = () => runs++;
            try
            {
                // Error.Run alone runs the action even though no handler is involved.
                Error.UngültigeAntwort.Run();
                Assert.Equal(1, runs);

                // Once Ignore is set, Run skips the action, so runs stays at 1.
                Error.UngültigeAntwort.Ignore = true;
                Error.UngültigeAntwort.Run();
                Assert.Equal(1, runs);
            }
            finally
            {
                Error.UngültigeAntwort.Action = null;
                Error.UngültigeAntwort.Ignore = false;
            }
        }
    }
}
