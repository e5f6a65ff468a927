namespace Example
{
    static partial class Scenes
    {
        static void Bicycle()
        {
        }

        static void Back()
        {
        }
    }
}
