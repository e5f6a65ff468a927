using UnityEngine;
using UnityEngine.UI;


namespace Dig
{
    /// <summary>
    /// Adds no behaviour beyond the BaseDigTile setup.
    /// </summary>
    public class GrassTile : BaseDigTile
    {

        // Start is called before the first frame update
        void Start()
        {
            base.Start();
        }

        // Update is called once per frame
        void Update()
        {

        }

    }
}
