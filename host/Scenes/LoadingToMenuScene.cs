namespace Host
{
    /// <summary>
    /// LoadingToMenu: the store and the profile load it on their way out. It is empty: nothing in
    /// src/ lives in it or loads the menu from it.
    /// </summary>
    public static class LoadingToMenuScene
    {
        public static void Build()
        {
        }
    }
}
