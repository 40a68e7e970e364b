/*
 * Defines an exception type whose constructors pass an optional message and inner exception
 * straight to Exception.
 */
using System;


namespace AlreRia.Core.Services
{
    public class AlreRiaError : Exception
    {
        public AlreRiaError()
        { }

        public AlreRiaError(string message)
        : base(message)
        { }

        /// <summary>
        /// Keeps the causing exception available as InnerException.
        /// </summary>
        public AlreRiaError(string message, Exception inner)
        : base(message, inner)
        { }
    }
}
