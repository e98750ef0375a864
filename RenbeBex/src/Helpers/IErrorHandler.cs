using System;

namespace RenbeBex.Helpers
{
    //
    // Summary:
    //     Defines a error handler which can handle all exceptions thrown by IAsyncCommand
    //     instances
    public interface IErrorHandler
    {
        //
        // Summary:
        //     Handle the exception
        //
        // Parameters:
        //   ex:
        //     The exception
        void HandleError(Exception ex);
    }
}
