/*
 * Checks the GetDescription and Shuffle extension methods on a local enum and on integer lists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class ExtensionTests
    {
        enum Mood
        {
            [Description("开心")] Happy,
            Sad
        }

        [Fact]
        public void GetDescriptionGivesTheDescriptionElseTheName()
        {
            Assert.Equal("开心", Mood.Happy.GetDescription());
            Assert.Equal("Sad", Mood.Sad.GetDescription());
            // An undefined value falls back to its number as text.
            Assert.Equal("7", ((Mood)7).GetDescription());
        }

        [Fact]
        public void ShuffleKeepsTheElementsAndReachesEveryOrder()
        {
            var list = Enumerable.Range(1, 10).ToList();
            list.Shuffle();
            Assert.Equal(Enumerable.Range(1, 10), list.OrderBy(x => x));

            var orders = new HashSet<string>();
            // With 200 shuffles of three elements, all 3! = 6 orders should appear. A uniform
            // shuffle misses one with a chance of under 6 × (5/6)^200, about 1e-15.
            for (int i = 0; i < 200; i++)
            {
                var three = new List<int> { 1, 2, 3 };
                three.Shuffle();
                orders.Add(string.Join(",", three));
            }
            Assert.Equal(6, orders.Count);
        }
    }
}
