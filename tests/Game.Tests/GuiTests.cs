/*
 * Tests the GUI framework against the Global layout. The first test checks the view tree parsed
 * from the XML and the slot objects built from it. The second swaps one slot's view with
 * ChangeView and counts the frames until the old view is gone. The third opens a dialog through
 * BeforeGameManager and presses its confirm button. Each test starts from a fresh engine with a
 * tagged main camera; the last two also start TeldatiaThread before the layout opens.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The GUI framework on the layouts that ship in Resources/TeldatiaGUI.</summary>
	public class GuiTests
	{
		/// <summary>
		/// Twelve tag names, one for each child slot of V_Global_TGlobal; the first test checks
		/// both the parsed view array and the instantiated children against them.
		/// </summary>
		static readonly string[] Slots = { "TMain", "TInfo1", "TInfo2", "TInfo3", "TInfo4", "TAll", "TGUI", "TCollider", "TMarquees", "TMessage", "TUnsteady", "TLoading" };

		/// <summary>
		/// A command that only counts its runs, so the dialog test can tell whether a button press
		/// reached the command system, and how many times.
		/// </summary>
		class Recorder : ICommand
		{
			public int runs;
			public void Execute(params object[] iArgs) { runs++; }
		}

		/// <summary>A clean engine with the main camera the views measure themselves by.</summary>
		static void FreshWithCamera()
		{
			Engine.Fresh();
			var camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
		}

		static GameObject OpenGlobal()
		{
			// LoadingXml must succeed before InstantiateGUI, which builds the named root from the
			// loaded layout.
			Assert.True(TeldatiaViewTool.Instance.LoadingXml("Global"));
			return TeldatiaViewTool.Instance.InstantiateGUI("Global", "V_Global_TGlobal");
		}

		static TeldatiaViewBase[] InSlot(string tag)
		{
			// Searches the whole scene, so old and new views that exist at the same moment would
			// both be returned; callers use Single to require exactly one.
			return Object.FindObjectsOfType<TeldatiaViewBase>().Where(v => v.tagName == tag).ToArray();
		}

		[Fact]
		public void GlobalLayoutBuildsTheViewTreeWithSizesAndPositions()
		{
			FreshWithCamera();
			GameObject global = OpenGlobal();

			ViewBase root = TeldatiaViewTool.Instance.GetView("Global", "V_Global_TGlobal");
			// The children come in the order of the parser's hashtable, not the file's.
			Assert.Equal(Slots.OrderBy(t => t), root.viewArray.Select(v => v.tagName).OrderBy(t => t));
			Assert.All(root.viewArray, v => Assert.Equal("V_Global_TGlobal", v.fatherView));
			Assert.Empty(TeldatiaViewTool.Instance.GetView("Global", "V_Global_Mono_TMessage").fatherView);

			Assert.Equal("V_Global_TGlobal", global.name);
			Assert.Equal("TGlobal", global.GetComponent<TeldatiaViewBase>().tagName);
			Assert.Equal(Slots.Length, global.transform.childCount);
			foreach (ViewBase view in root.viewArray)
			{
				TeldatiaViewBase slot = InSlot(view.tagName).Single();
				Assert.Same(global.transform, slot.transform.parent);
				Assert.Equal("Global", slot.xmlName);
				Assert.Equal("V_Global__" + view.tagName, slot.name);
				Assert.Equal(new Vector2(480, 800), new Vector2(slot.width, slot.height));
				Assert.Equal(view.viewPosition, slot.transform.position);
			}
			Assert.Equal(-90f, InSlot("TMessage")[0].transform.position.z);
		}

		[Fact]
		public void ChangeViewSwapsASlotOverFramesAndSkipsAViewTheLayoutLacks()
		{
			FreshWithCamera();
			TeldatiaThread.InitTeldatiaThread();
			GameObject global = OpenGlobal();
			TeldatiaViewBase old = InSlot("TInfo2")[0];

			// Neither call swaps at once: right after both, the old view is still the slot's only
			// view, and the name the layout lacks leaves no trace.
			TeldatiaGUIManager.Instance.ChangeView("TInfo2", "", "", "Global", "NoSuchView");
			TeldatiaGUIManager.Instance.ChangeView("TInfo2", "", "", "Global", "V_Global__TLoginInfo2");
			Assert.Same(old, InSlot("TInfo2").Single());
			int frames = 0;
			// Polls one frame at a time, up to 30, until the old view is gone; the swap must take
			// between 2 and 10 frames.
			while (InSlot("TInfo2").Any(v => v == old) && frames < 30) { Engine.Frames(1); frames++; }
			Assert.InRange(frames, 2, 10);

			TeldatiaViewBase now = InSlot("TInfo2").Single();
			Assert.Equal("V_Global__TLoginInfo2", now.name);
			Assert.Same(global.transform, now.transform.parent);
			// Unity's overloaded == makes a destroyed object equal null, so this checks that the
			// old view was destroyed and not just detached.
			Assert.True(old == null);
			Assert.Equal(Slots.Length, global.transform.childCount);
		}

		[Fact]
		public void DialogButtonPressRunsItsCommandAndActionAndClosesTheDialog()
		{
			FreshWithCamera();
			TeldatiaThread.InitTeldatiaThread();
			OpenGlobal();
			var commands = new CommandSystem();
			var probe = new Recorder();
			commands.Add("Probe", probe);
			TeldatiaGUIManager.Instance.SetCommandSys(commands);
			int confirmed = 0;

			// The '#' splits the text into two lines, which the line count checked below expects.
			BeforeGameManager.instance.SetDialogUI("Title", "Line one#Line two", "OK", () => confirmed++);
			Engine.Until(() => InSlot("TMessage").Single().name == "V_Global_Mono_TMessage", 30);
			Engine.Frames(3);
			Transform dialog = InSlot("TMessage").Single().transform;
			GameObject confirm = dialog.Find("V_Global_Mono_MessageAll/L_Global_MsgBtn/confirmBtn").gameObject;
			Assert.True(confirm.activeInHierarchy);
			Assert.False(dialog.Find("V_Global_Mono_MessageAll/L_Global_MsgBtn/yesBtn").gameObject.activeSelf);
			Assert.Contains("OK", confirm.transform.Find("confirmBtnText").GetComponent<TextMesh>().text);
			Assert.Equal(2, dialog.Find("V_Global_Mono_MessageAll/L_Global_MsgInfo/content").GetComponent<TeldatiaUIText>().GetLineCount());

			confirm.GetComponent<ButtonExternBase>().SetCommand("Probe");
			Assert.Same(confirm.GetComponent<ButtonExternBase>(), TeldatiaGUIManager.Instance.GetCommandForRobot("Probe"));
			// The second ButtonUp is deliberate: the counts of 1 below show that a repeated press
			// runs neither the command nor the action again.
			confirm.SendMessage("ButtonUp");
			confirm.SendMessage("ButtonUp");
			Assert.Equal(1, probe.runs);
			Assert.Equal(1, confirmed);
			Engine.Until(() => InSlot("TMessage").Single().name == "V_Global__TMessage", 30);
			// Once the slot has its plain view back, the robot lookup no longer finds Probe, so
			// the button's command registration leaves with the dialog.
			Assert.Null(TeldatiaGUIManager.Instance.GetCommandForRobot("Probe"));
		}
	}
}
