using UnityEngine;

public class Explosion_Destroyer : MonoBehaviour
{
    /// <summary>
    /// Destroys the parent, so this must sit on a child object.
    /// </summary>
    public void Destroyer() // This will be called by an animation event
    {
        Destroy(transform.parent.gameObject);
    }
}
