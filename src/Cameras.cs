/*
 * Every frame, in the editor as well as in play mode, fits the cells camera's viewport into a
 * centred vertical band and gives all three cameras the same orthographic size.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Cameras : MonoBehaviour
{
    [Tooltip("Высота игровой зоны в пикселях")]
    public float        playZoneHeightInPixels = 500;

    [Tooltip("Число пикселей на один Unit")]
    public float        pixelsPerUnit = 100;

    [Range(0f, 0.5f)]
    [Tooltip("Отступ сверху и снизу в 0 - нет отступа, 0.5 - отступ в пол экрана. Этот отступ сразу для верха и низа")]
    public float        margin = 0.05f;

    public Camera       cellsCamera;
    public Camera       mainCamera;
    public Camera       guiCamera;

    void LateUpdate()
    {
        if(!mainCamera || !guiCamera || !cellsCamera)
            return;

        float   height = 1 - margin * 2;
        float   y = margin;
        // Dividing by the aspect ratio makes the viewport square in pixels. With a margin of 0.05
        // and a 16:9 aspect, the height is 0.9, the width 0.50625 and x is 0.246875.
        float   width = height / mainCamera.aspect;
        float   x = (1 - width) / 2;

        cellsCamera.rect = new Rect(x, y, width, height);
        // This is half the play zone height in units, so 500 / (2 * 100) gives 2.5.
        cellsCamera.orthographicSize = playZoneHeightInPixels / (2 * pixelsPerUnit);

        mainCamera.orthographicSize = cellsCamera.orthographicSize;
        guiCamera.orthographicSize = cellsCamera.orthographicSize;
    }
}
