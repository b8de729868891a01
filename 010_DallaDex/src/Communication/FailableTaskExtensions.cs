/*
 * Adds a continuation that passes a task's result to a callback. A null result arrives as an empty
 * Optional. The same result is returned to the next continuation.
 */
using System;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Generics;

namespace DallaDex.Communication;

public static class FailableTaskExtensions
{
    public static Task<TFailable> InspectResult<TFailable>(this Task<TFailable> self, Action<Optional<TFailable>> onResult) where TFailable :Failable =>
        self.ContinueWith((handler) =>
        {
            if(handler == null || handler.Result==null )
                onResult(new());
            else
                onResult(handler.Result);

            return handler.Result;
        });
}
