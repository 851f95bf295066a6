// Stand-in for the Unity engine: input, data only: no touch screen, keyboard or mouse here, so there are no touches,
// no keys or buttons down and the pointer rests at (0, 0); the on-screen keyboard keeps the text it was opened with.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		private static readonly Touch[] s_NoTouches = new Touch[0];

		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return s_NoTouches; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get { return false; } }
		public static bool mousePresent { get { return false; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }
		public static string inputString { get { return ""; } }
		public static Vector3 acceleration { get { return new Vector3(0f, -1f, 0f); } }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }
		public static bool imeIsSelected { get { return false; } }
		public static string compositionString { get { return ""; } }
		public static bool simulateMouseWithTouches { get; set; } = true;

		public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }
		public static bool GetKey(KeyCode key) { return false; }
		/// <summary>
		/// Any key name, known or not, gives false here. Unity throws an ArgumentException for a
		/// key name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyUp(string name) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		/// <summary>
		/// Button and axis names that are not set up give false or 0 here. Unity throws an
		/// ArgumentException for an input that is not set up in the project's input settings.
		/// </summary>
		public static bool GetButton(string buttonName) { return false; }
		public static bool GetButtonDown(string buttonName) { return false; }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static void ResetInputAxes() { }

		internal static void ResetState() { TouchScreenKeyboard.s_Visible = false; }
	}

	/// <summary>The on-screen keyboard: it opens with the given text and is never edited or confirmed (no user here).</summary>
	public sealed class TouchScreenKeyboard
	{
		internal static bool s_Visible;

		private TouchScreenKeyboard(string text, TouchScreenKeyboardType type) { this.text = text ?? ""; this.type = type; }

		public string text { get; set; }
		public bool active { get { return m_Active; } set { m_Active = value; s_Visible = value; } }
		private bool m_Active = true;
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public TouchScreenKeyboardType type { get; private set; }
		public static bool hideInput { get; set; }
		public static bool visible { get { return s_Visible; } }
		public static bool isSupported { get { return false; } }
		public static Rect area { get { return new Rect(0f, 0f, 0f, 0f); } }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return Open(text, keyboardType, autocorrection, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text, keyboardType, autocorrection, multiline, secure, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, keyboardType, autocorrection, multiline, secure, alert, ""); }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			s_Visible = true;
			return new TouchScreenKeyboard(text, keyboardType);
		}
	}
}
