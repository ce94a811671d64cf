namespace Allarel
{
    public static class AuthConfig
    {
        /// <summary>
        /// Registers nothing; calling it has no effect.
        /// </summary>
        public static void RegisterAuth()
        {
        }
    }
}
