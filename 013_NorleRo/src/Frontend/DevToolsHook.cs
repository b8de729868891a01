/*
 * Holds two assignable callbacks, OpenDevToolWindow and OpenTaskManager, that default to no-ops.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace NorleRo.Frontend;


public class DevToolsHook : Completable
{
    public Action OpenDevToolWindow = () => {};
    public Action OpenTaskManager = () => {};
}
