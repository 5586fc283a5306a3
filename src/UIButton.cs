/*
 * A base UI button that tests the mouse against its own rect every frame, runs enter and leave
 * hooks, and keeps InputManager.isPointerOverUI in step. A press inside the rect goes to the
 * connected menu through OnUIButtonClick. EnabledButton can also show an item's sprite, its state
 * icon and its type icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class UIButton : MonoBehaviour
{
    protected RectTransform rectTransform;

    protected bool isPointerInside = false;

    [SerializeField] protected Image statusImage;
    [SerializeField] protected Image typeImage;
    [SerializeField] protected Sprite freezeStatusImage;
    [SerializeField] protected Sprite hotStatusImage;
    [SerializeField] protected Sprite startTypeImage;
    [SerializeField] protected Sprite mixTypeImage;
    [SerializeField] protected Sprite separateTypeImage;
    [SerializeField] protected Sprite changeTypeImage;
    [SerializeField] protected Image image;
    [SerializeField] protected UIObjectMenu connectedUI;

    private void Awake()
    {
        // This overwrites any Image set in the inspector with the button's own Image component.
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
    }

    protected virtual void OnUIButtonClick()
    {
        // The menu tells buttons apart by reference.
        connectedUI.ButtonProcessing(this);
    }

    public virtual void EnabledButton(CarringObject obj)
    {
        gameObject.SetActive(true);
        // obj must be non-null; menus check for that before they call this.
        image.sprite = obj.GetObjectImage();
        FillStateImage(obj.GetObjectState());
        FillObjectType(obj.GetObjectType());
    }

    public virtual void EnabledButton()
    {
        gameObject.SetActive(true);
    }

    public virtual void DisabledButton()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty hooks that subclasses may override for hover effects.
    /// </summary>
    protected virtual void PointerInside()
    {
        
    }
    
    protected virtual void PointerLeave()
    {
        
    }

    private void FillStateImage(ObjectState state)
    {
        switch (state)
        {
            case ObjectState.normal:
                // The normal state hides the icon, so only frozen and hot items show one.
                statusImage.enabled = false;
                statusImage.sprite = null;
                break;
            case ObjectState.freze:
                statusImage.enabled = true;
                statusImage.sprite = freezeStatusImage;
                break;
            case ObjectState.hot:
                statusImage.enabled = true;
                statusImage.sprite = hotStatusImage;
                break;
        }
    }

    private void FillObjectType(ObjectType type)
    {
        switch (type)
        {
            case ObjectType.start:
                typeImage.sprite = startTypeImage;
                break;
            case ObjectType.mixed:
                typeImage.sprite = mixTypeImage;
                break;
            case ObjectType.separated:
                typeImage.sprite = separateTypeImage;
                break;
            case ObjectType.changed:
                typeImage.sprite = changeTypeImage;
                break;
        }
    }

    /// <summary>
    /// A button hidden under the pointer stops updating, so the pointer leaves it here.
    /// </summary>
    private void OnDisable()
    {
        if (isPointerInside)
        {
            PointerLeave();
            isPointerInside = false;
            InputManager.isPointerOverUI = false;
        }
    }

    void Update()
    {
        // The two-argument overload uses no camera, which suits a screen-space overlay canvas.
        bool isInside = RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Mouse.current.position.ReadValue());
        // Leave is checked before enter, so only one transition is handled per frame.
        if (!isInside && isPointerInside)
        {
            PointerLeave();
            isPointerInside = false;
            InputManager.isPointerOverUI = false;
        }

        if (isInside && !isPointerInside)
        {
            PointerInside();
            isPointerInside = true;
            InputManager.isPointerOverUI = true;
        }

        // A press counts only when the pointer was already inside, so a press on the frame of
        // entering still counts because the enter block has just run.
        if (Mouse.current.leftButton.wasPressedThisFrame && isPointerInside)
        {
            InputManager.isPointerOverUI = true;
            OnUIButtonClick();
        }


    }
}
