/*
 * A dig tile that adds nothing of its own and runs BaseDigTile's start-up unchanged.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dig {
    public class OreTile : BaseDigTile {
        // Use this for initialization
        void Start () {
            base.Start ();
        }
    }

}
