namespace System
{
    /// <summary>
    /// Gives the text of a message by its name.
    /// </summary>
    public static class L
    {
        /// <summary>
        /// Gets the message text for the specified name; the project holds no other translations,
        /// so this is the default text given.
        /// </summary>
        /// <param name="name">The message name.</param>
        /// <param name="defaultText">The text used when no translation exists.</param>
        /// <returns>The message text.</returns>
        public static string Get(string name, string defaultText) => defaultText;
    }
}
