/*
 * Base menu for interactable objects: opening stores the object and character, registers with
 * UIManager, then runs overridable setup; closing only deactivates the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIObjectMenu : MonoBehaviour
{
    protected InteractableObject IO;
    protected Character user;

    public virtual void OpenMenu(InteractableObject obj, Character character)
    {
        IO = obj;
        user = character;
        UIManager.SetOpenMenu(this);
        // Runs after IO and user are assigned, so overrides can read them.
        SetupMenu();
    }
    public virtual void SetupMenu()
    {
    }
    protected virtual void UpdateMenu()
    {

    }
    public virtual void ButtonProcessing(UIButton button)
    {

    }
    public virtual void CloseMenu()
    {
        gameObject.SetActive(false);
    }
}
