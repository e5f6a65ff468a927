namespace Example
{
    static partial class Scenes
    {
        static void Study()
        {
        }
    }
}
