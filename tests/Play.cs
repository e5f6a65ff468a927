using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Runs a scene of the example with typed commands, and reads the scene afterwards.</summary>
    static class Play
    {
        public static string Run(string scene, string commands = "")
        {
            return Example.Commands.Run(scene, commands);
        }

        public static GameObject Find(string name)
        {
            return Host.SceneObjects().First(o => o.name == name);
        }

        public static string Text(string name)
        {
            return Find(name).GetComponent<Text>().text;
        }
    }
}
