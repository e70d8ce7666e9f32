namespace CardGame.Start
{
    /// <summary>
    /// The program's start; the scenes and the console player join here as they come into the build.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
