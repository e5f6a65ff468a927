namespace Example
{
    static partial class Scenes
    {
        static void Dxc()
        {
        }
    }
}
