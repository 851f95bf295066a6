/*
 * Keeps named commands in a dictionary and runs them by name; Add throws on a duplicate name,
 * while errors in Execute are logged, not thrown.
 */
using System;
using System.Collections.Generic;
public sealed class CommandSystem : ICommandSystem
{
    private Dictionary<string,ICommand> cmds = new Dictionary<string,ICommand>();
	
    public CommandSystem()
    {
    }

    public void Add(string name, ICommand command)
    {
        cmds.Add(name, command);
    }

	public void Execute(string cmd, params object[] iArgs)
	{
		try
		{
			string txt = cmd.Trim();
			// An unknown name makes this indexer throw, landing in the catch below; the name is
			// trimmed here but not in Add or isNotExistCMD.
			ICommand tCMD = cmds[txt];
			if(tCMD == null)
			{
				TeldatiaDebug.Log(cmd + " not found");
			}
			tCMD.Execute(iArgs);
		}
		catch (Exception ex)
		{
			TeldatiaDebug.Log(string.Format("cmd is [{0}]  {1}", cmd, ex.ToString()));
		}
	}

    public string GetLastInvokeCommanHistory()
    {

        string tInforTxt = "-------Command History-------\n";
        tInforTxt += "-----------------------------\n";
        return tInforTxt;
    }

	public void Remove(string name)
	{
        cmds.Remove(name);
	}

    public bool isNotExistCMD(string cmd)
    {
        return !cmds.ContainsKey(cmd);
    }
}
