/*
 * Destroys the scene object named Blink once this cell's CellInfo reports the required position.
 */
using UnityEngine;

public class DestroyBlink : MonoBehaviour
{
    private GameObject      blink;
    private CellInfo        ci;

    void Start()
    {
        ci = GetComponent<CellInfo>();
        blink = GameObject.Find("Blink");
    }

    void Update()
    {
        if(ci.neededPosition() && blink != null)
            Destroy(blink);
    }
}
