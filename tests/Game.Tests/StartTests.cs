using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The start behind the licence check: GameManager.AfterStart and what it opens.</summary>
	public class StartTests
	{
		/// <summary>The objects the player builds for scene GameManager; the GameManager behaviour is disabled so its
		/// Start (the licence check) never runs, and the start begins at AfterStart.</summary>
		internal static GameManager BehindTheLicenceCheck()
		{
			Engine.Fresh();
			var camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraShake>();
			GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
			manager.enabled = false;
			typeof(GameManager).GetMethod("AfterStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
			return manager;
		}

		static TeldatiaViewBase Slot(string tag)
		{
			return Object.FindObjectsOfType<TeldatiaViewBase>().Single(v => v.tagName == tag);
		}

		[Fact]
		public void AfterStartOpensTheLoginScreen()
		{
			BehindTheLicenceCheck();
			Engine.Until(() => Slot("TMain").name == "V_Login_TMain", 30);
			Engine.Frames(2);

			TeldatiaViewBase login = Slot("TMain");
			Assert.Equal("Login", login.xmlName);
			Assert.Equal("V_Global_TGlobal", login.transform.parent.name);
			Assert.NotNull(login.GetComponentInChildren<MonoLoginAll>());
			Assert.NotNull(login.GetComponentInChildren<MonoWaitToTitle>());
			Assert.Contains("v" + GameManager.NowVersion, login.transform.Find("Login/versionText").GetComponent<TextMesh>().text);
			Assert.Empty(UnityEngine.StandIn.Player.LoggedExceptions);

			// The screen's Start registered the handlers the start-up calls: official-page notice shows the update panel.
			BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.NeedCheckOfficialUrl);
			Assert.True(login.transform.Find("Login/L_Login_Update").gameObject.activeSelf);
			Assert.False(login.transform.Find("Login/L_Login_Bar").gameObject.activeSelf);
		}

		[Fact]
		public void TheTitleClipsStartTheGameAndThenTheModules()
		{
			BehindTheLicenceCheck();
			int started = 0, modules = 0;
			Handle(eBerforeGameHandleType.StartGame, () => started++);
			Handle(eBerforeGameHandleType.StartModuleForGUIAndLOGIC, () => modules++);
			Engine.Until(() => Slot("TMain").name == "V_Login_TMain", 30);
			Assert.Equal(0, started);
			Engine.Until(() => started > 0, 60);
			Engine.Frames(40);
			Assert.Equal(1, started);

			// Into the book (data loaded): the panels close and the second clip's end starts the game's modules.
			Transform login = Slot("TMain").transform;
			login.Find("Login/L_Login_FBLogin").gameObject.SetActive(true);
			BeforeGameManager.instance.CallGameHandler(eBerforeGameHandleType.PlayGoingInToBook);
			Assert.False(login.Find("Login/L_Login_FBLogin").gameObject.activeSelf);
			Assert.Equal(0, modules);
			Engine.Until(() => modules > 0, 60);
			Engine.Frames(40);
			Assert.Equal(1, modules);
		}

		static void Handle(eBerforeGameHandleType type, System.Action action)
		{
			BeforeGameManager.instance.RemoveGameHandler(type);
			BeforeGameManager.instance.AddGameHandler(type, action);
		}
	}
}
