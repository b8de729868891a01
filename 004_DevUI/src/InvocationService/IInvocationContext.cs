/*
 * Runs an action on a DRANOVEXDevice as an ICompletable, with a predicate that tells whether a
 * given device needs it.
 */
using System;
using LanmeDex;
using NorleRo.Interfaces;

namespace DevUI.InvocationService
{
    public interface IInvocationContext
    {
        public ICompletable Invoke(DRANOVEXDevice device);
        public Predicate<DRANOVEXDevice> InvocationRequired { get; }

    }
}
