/*
 * Checks that CommandSystem passes the extra arguments of Execute to a registered command, and
 * that an unregistered name is reported missing and written to the log.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CommandSystemTests
	{
		class Recorder : ICommand
		{
			public object[] args;
			public void Execute(params object[] iArgs) { args = iArgs; }
		}

		[Fact]
		public void RunsARegisteredCommandAndLogsAnUnknownName()
		{
			Engine.Fresh();
			TeldatiaThread.InitTeldatiaThread();
			TeldatiaDebug.SetPrivilege(1);
			var logs = new List<string>();
			Application.RegisterLogCallback((condition, stack, type) => logs.Add(condition));

			ICommandSystem system = new CommandSystem();
			var open = new Recorder();
			system.Add("Open", open);
			// The padded name still reaches Open, so the lookup ignores surrounding spaces.
			system.Execute(" Open ", 7, "a");
			Assert.Equal(new object[] { 7, "a" }, open.args);

			system.Execute("NoSuchCommand");
			Assert.True(system.isNotExistCMD("NoSuchCommand"));
			Assert.Contains(logs, l => l.Contains("NoSuchCommand"));
		}
	}
}
