namespace Example
{
    static partial class Scenes
    {
        static void DigMap()
        {
        }

        static void DigFloorEnd()
        {
        }
    }
}
