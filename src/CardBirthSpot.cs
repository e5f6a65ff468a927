/*
 * At start, moves birthSpot onto upMachineUI and shifts cardComeOutSpot to the same x, keeping its
 * own y and z.
 */
using UnityEngine;

public class CardBirthSpot : MonoBehaviour
{
    public GameObject upMachineUI;
    public GameObject cardComeOutUI;

    public GameObject birthSpot;
    public GameObject cardComeOutSpot;
    // Start is called before the first frame update
    void Start()
    {
        birthSpot.transform.position = upMachineUI.transform.position;
        cardComeOutSpot.transform.position = new Vector3(birthSpot.transform.position.x, cardComeOutSpot.transform.position.y,cardComeOutSpot.transform.position.z) ;
    }
}
