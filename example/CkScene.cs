namespace Example
{
    static partial class Scenes
    {
        static void CkCards()
        {
        }

        static void CkWork()
        {
        }
    }
}
