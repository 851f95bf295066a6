/*
 * Gives GUI code the data center, typed GUIBaseModule registration and named command execution.
 */
using System;


public interface IGUICommandRegisterModule
{
    IDataForGUI GetDataCenter();

    T AddModule<T>() where T : GUIBaseModule;

    void Execute(String commandName, params object[] eParams);
}
