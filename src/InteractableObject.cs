/*
 * Serves as the base for clickable stations. A click is broadcast through a static event with the
 * station's working point. StartUseObject(Character) opens the attached menu and sets
 * InputManager.isMenuIsOpen. The other virtual hooks do nothing here. Subclasses report one held
 * object and a position key through ChekIngerdientsInObject, and that key is passed back to
 * TakeObjectFrom to free the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InteractableObject : MonoBehaviour
{
    public GameObject objectMenu;
    public Transform workingPoint;

    // события
    public delegate void InteractionClickDelegate(InteractableObject sender, Vector3 point);
    /// <summary>
    /// Static, so one handler hears clicks from every station.
    /// </summary>
    public static event InteractionClickDelegate InteractionObjectClicked;

    #region Методы обработки событий клика
    public virtual void OnPointerEnter()
    {
        Debug.Log("Enter at " + gameObject.name);
    }

    public virtual void OnPointerExit() // уход с объекта
    {
        Debug.Log("Exit from " + gameObject.name);
    }
    public virtual void OnClick()  // обертка для клика
    {
        // Sends workingPoint's position rather than the click point. With no subscriber, the
        // null-conditional call does nothing.
        InteractionObjectClicked?.Invoke(this, workingPoint.position);
    }
    #endregion

    public virtual void StartUseObject(Character user)
    {
        objectMenu.SetActive(true);
        objectMenu.GetComponent<UIObjectMenu>().OpenMenu(this, user);

        InputManager.isMenuIsOpen = true;
    }

    public virtual void StartUseObject(Transform point)
    {

    }

    public virtual void PutObjectOn(CarringObject obj)
    {

    }

    public virtual void TakeObjectFrom(string takingObjectPosition)
    {

    }

    public virtual bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {
        obj = null;
        objPosition = null;
        return false;
    }


    public void Update()
    {
    }
}
