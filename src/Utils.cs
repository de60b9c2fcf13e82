/*
 * Scales lengths laid out for an 800 by 480 screen to the current one, and widens an object's x
 * scale by the ratio of the screen's aspect to 5:3.
 */
using UnityEngine;

public static class Utils
{
    // The screen that the game's sizes are laid out for.
    public const float referenceWidth = 800, referenceHeight = 480;

    public static float getX(float x)
    {
        return x * Screen.width / referenceWidth;
    }

    public static float getY(float y)
    {
        return y * Screen.height / referenceHeight;
    }

    public static void makeMultiresObject(Transform textObject)
    {
        // On 1280 by 720 this gives 1.778 / 1.667 ≈ 1.067; on 800 by 480 it is 1 and the scale
        // stays the same.
        float aspect = (float)Screen.width / Screen.height / (referenceWidth / referenceHeight);
        textObject.localScale = new Vector3(textObject.localScale.x * aspect, textObject.localScale.y, textObject.localScale.z);
    }
}
