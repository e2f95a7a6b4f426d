/*
 * Resolves each exception to its Error entry and passes it to every registered handler in
 * registration order when shown, then runs its Action unless ignored.
 */
using System;
using System.Collections.Generic;

namespace License.UI.Error
{
    public class ErrorHandler
    {
        private List<IErrorHandler> Handlers { get; set; } = new List<IErrorHandler>();

        /// <summary>
        /// Returns this instance so that registrations can be chained.
        /// </summary>
        public ErrorHandler Register(IErrorHandler handler)
        {
            this.Handlers.Add(handler);

            return this;
        }

        public void Run(IEnumerable<Exception> exceptions)
        {
            foreach (var ex in exceptions)
            {
                this.Run(ex);
            }
        }

        public void Run(Exception ex)
        {
            var data = Error.Find(ex);

            // Show only gates the handlers; the action below still runs when Show is false.
            if (data.Show)
            {
                foreach (var handler in Handlers)
                {
                    handler.Handle(data, ex);
                }
            }

            if (!data.Ignore && data.Action != null)
            {
                data.Action.Invoke();
            }
        }
    }

    public interface IErrorHandler
    {
        void Handle(Error data, Exception ex);
    }
}
