namespace TeldatiaRuntime
{
    /// <summary>
    /// Keys of GUI objects looked up at runtime through TeldatiaGUIManager.GetGUIObject (the object's
    /// name in the scene), grouped by view.
    /// </summary>
    public static class Vkey
    {
        /// <summary>The global activity view.</summary>
        public static class GD_GlobalActivity
        {
            /// <summary>Its close button (the view binds it as "Global_ExitBtn").</summary>
            public const string ExitBtn = "Global_ExitBtn";
        }
    }
}
