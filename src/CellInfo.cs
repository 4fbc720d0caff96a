/*
 * Holds a cell's target line indices and rotation alongside its current ones, and reports when all
 * three match.
 */
using UnityEngine;

public class CellInfo : MonoBehaviour
{
    public int  hLineNum;
    public int  vLineNum;
    private int rotNum;
         
    public int  curHLineNum;
    public int  curVLineNum;
    public int  curRotNum;

    public bool neededPosition()
    {
        if(hLineNum == curHLineNum && vLineNum == curVLineNum && rotNum == curRotNum)
            return true;
        else
            return false;
    }

    public void changeRotNum()
    {
        // Rotation cycles through 0 to 3, wrapping from 3 back to 0.
        curRotNum++;
        if(curRotNum > 3)
            curRotNum = 0;
    }
}
