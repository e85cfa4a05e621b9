namespace CommonLibrary
{
    /// <summary>
    /// Internal and has no members beyond its constructor.
    /// </summary>
    internal class Enumerator
    {
        public Enumerator()
        {
        }
    }
}
