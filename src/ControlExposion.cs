/*
 * Spawns a copy of exploGo at a random spot each time the timer reaches timeInterval. A coroutine
 * removes each copy 1.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlExposion : MonoBehaviour
{
    public GameObject exploGo;
    public float timer;
    public float timeInterval;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        timer = timer + Time.deltaTime;
        if (timer >= timeInterval)
        {
            // Resetting to 0 drops any overshoot, so the gaps run slightly longer than
            // timeInterval.
            timer = 0;
            Bomb();
        }
    }

    void Bomb()
    {
        StartCoroutine(BuildAndDestroy());
    }
    IEnumerator BuildAndDestroy()
    {
        GameObject explosion = Instantiate(exploGo);
        explosion.GetComponent<Animator>().enabled = true;
        explosion.GetComponent<SpriteRenderer>().enabled = true;
        // Places it with x between -3 and 3 and y between -5 and 5, on the z = 0 plane.
        explosion.transform.position = new Vector3(Random.Range(-3f, 3f), Random.Range(-5f, 5f), 0);
        yield return new WaitForSeconds(1.3f);
        Destroy(explosion);
    }
}
