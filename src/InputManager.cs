/*
 * Turns mouse input into hover and click actions while no pause, menu or UI pointer blocks it.
 * Each frame a ray from the pointer tracks the hovered InteractableObject, calling OnPointerExit
 * on the old one before OnPointerEnter on the new one. A left click on a NavMeshSurface sends the
 * character walking there with no target, and a click on an InteractableObject calls its OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Unity;


public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Both static flags start true, so nothing reacts until isPause is cleared and a menu close
    /// clears isMenuIsOpen.
    /// </summary>
    public static bool isMenuIsOpen = true;
    public static bool isPause = true;

    public static bool newGame = true;
    /// <summary>
    /// The last hovered hit, where a default RaycastHit means nothing is hovered.
    /// </summary>
    RaycastHit currentHit;

    [SerializeField]
    Character character;
    
   
    public static bool isPointerOverUI;

    private void OnEnable()
    {
        UICloseMenuButton.CloseUIButtonClick += UIMenuClosed;      
    }

    private void OnDisable()
    {
        UICloseMenuButton.CloseUIButtonClick -= UIMenuClosed;
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void UIMenuClosed()
    {
        isMenuIsOpen = false;
        isPointerOverUI = false;
    }


    void Update()
    {
        if (!isPause && !isPointerOverUI && !isMenuIsOpen)
        {
            Ray ray = Camera.main.ScreenPointToRay(Mouse.current.position.ReadValue());

            RaycastHit hit;
            // The hover ray reaches only 100 units, while the click ray below has no limit.
            if(Physics.Raycast(ray, out hit,100))
            {
                if(!currentHit.Equals(default(RaycastHit)) && hit.collider != currentHit.collider)
                {
                        currentHit.collider.GetComponent<InteractableObject>().OnPointerExit();
                        currentHit = new RaycastHit();
                }
                // Enter fires only once any earlier hover has been cleared, so an object is not
                // re-entered while it stays under the pointer.
                if (currentHit.Equals(default(RaycastHit)))

                    if (hit.collider.GetComponent<InteractableObject>() != null)
                    {
                        hit.collider.GetComponent<InteractableObject>().OnPointerEnter();
                        currentHit = hit;
                    }
            }
            else
            {
                // Pointing at nothing leaves the hovered object too.
                if (!currentHit.Equals(default(RaycastHit)))
                    currentHit.collider.GetComponent<InteractableObject>().OnPointerExit();
                currentHit = new RaycastHit();
            }


            if (Mouse.current.leftButton.wasPressedThisFrame)
            {
                Debug.Log("mouse");
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    var obj = hit.collider.gameObject;
                    if (obj.GetComponent<Unity.AI.Navigation.NavMeshSurface>() != null)
                    {
                        character.MoveToPoint(null, hit.point);
                    }
                    else
                    {
                        if(obj.GetComponent<InteractableObject>() != null)
                        {
                            obj.GetComponent<InteractableObject>().OnClick();                            
                        }                 
                    }
                }
            }
        }
    }

    
}
