/*
 * Shows the player's bone count and animates changes to it. AddBones sets a new target, then
 * Update moves the shown number toward it each frame while enlarging the text and playing a sound.
 * Once the target is reached it shrinks the text back and saves the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bones : MonoBehaviour
{
    private Text        bonesTxt;
    private int         fontSize = 90;
    private int         currentBones;
    private float       displayBones;
    private float       growthRate = 20;
    private bool        isRun;

    void Start() {
        bonesTxt = GetComponentInChildren<Text>();
        fontSize = bonesTxt.fontSize;

        displayBones = currentBones = GetBones();
        bonesTxt.text = currentBones.ToString();
        isRun = false;
    }

    public int GetBones() {
        return Achievements.GetBones();
    }

    public bool IsRun() {
        return isRun;
    }

    void Update() {
        // The float is truncated before comparing, so a shown value of 12.7 counts as 12, and
        // counting stops once the truncated value equals the target.
        if((int)displayBones != currentBones) {
            if(bonesTxt.fontSize != fontSize + 10)
                bonesTxt.fontSize++;   

            if(displayBones < currentBones)
                displayBones += growthRate * Time.deltaTime;
            else
                displayBones -= growthRate * Time.deltaTime; 

            if(SoundsControll.Instance)
                SoundsControll.Instance.PlayBones();  
        } else if(bonesTxt.fontSize != fontSize) {
            bonesTxt.fontSize--;  
        } else if(isRun) {
            // The total is saved only after the text is back to its normal size, so the stored
            // value lags behind the animation.
            Achievements.SetBones(currentBones);
            isRun = false;
        }

        bonesTxt.text = ((int)displayBones).ToString();
    }

    public void AddBones(int value) {
        isRun = true;
        currentBones = GetBones() + value;
    }
}
