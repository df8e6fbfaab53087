namespace RS
{
    /// <summary>
    /// How a pop label leaves: Auto fades at once, Manual waits for PopHide, ItemFly drops and flies.
    /// </summary>
    public enum PopStyle
    {
        Auto,
        Manual,
        ItemFly,
    }
}
