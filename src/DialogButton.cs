/*
 * Passes a mouse press on the object's collider to any subscribed handlers, with the button's
 * object as sender; with none subscribed, nothing happens.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour
{
    public delegate void TouchDown_Click_Handler(GameObject sender);
    public event TouchDown_Click_Handler TouchDown_Click_Event;

    void OnMouseDown()
    {
        if (TouchDown_Click_Event != null) TouchDown_Click_Event(gameObject);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
