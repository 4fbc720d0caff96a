using UnityEngine;

/// <summary>
/// This object allows you to test "Rate Us" screen
/// </summary>
public class TestRateUsMenu : MonoBehaviour {

    public GameObject rateUsPrefab;

    void Update() {
        // Each Space press spawns another copy at the origin, with no check for one already open.
        if (Input.GetKeyDown(KeyCode.Space)) {
            Object.Instantiate(rateUsPrefab, Vector3.zero, Quaternion.identity);
        }
    }
}
