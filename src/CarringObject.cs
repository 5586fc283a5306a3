/*
 * Represents a pickable ingredient: it holds its code, display name, sprite and temperature state.
 * It moves by taking the position of an anchor transform, with or without parenting to it. State
 * changes go through ObjectChange, which recolors every child renderer. Freezing and heating
 * cancel each other and return the object to normal. The type is recomputed from the code in
 * Start.
 */
using UnityEngine;

public class CarringObject : InteractableObject
{
    protected Transform TR;

    [SerializeField] private Sprite image;

    [SerializeField] public int ObjectCode;

    [SerializeField] public string objectName;

    private ObjectState state;
    [SerializeField] private ObjectType type;

    private Material material;

    [SerializeField] private Color freezeColor;
    [SerializeField] private Color hotColor;
    [SerializeField] private Color normalColor;

    public void SetObjectType(ObjectType _type)
    {
        type = _type;
    }


    private void Awake()
    {
        state = ObjectState.normal;
        TR = transform;

        // Renderer.material gives this object its own material copy. normalColor is read from it,
        // so the serialized normalColor is replaced at runtime by the model's own color.
        material = GetComponentInChildren<Renderer>().material;

        normalColor =  material.color;
    }

    private void Start()
    {
        // Replaces any type set through SetObjectType before Start ran.
        type = RecipesBook.UpdateObjectType(ObjectCode);
    }

    public override void StartUseObject(Transform point)
    {
        TR.position = point.position;
        TR.rotation = point.rotation;
        // Parented so it follows the point. PutAtPosition and DropObject remove this parenting.
        TR.SetParent(point);
    }

    public void DropObject(Transform dropPoint)
    {
        TR.SetParent(null);
        TR.position = dropPoint.position;
    }

    public Sprite GetObjectImage()
    {
        return image;
    }

    public ObjectState GetObjectState()
    {
        return state;
    }

    /// <summary>
    /// Gives the state label used in Caker's help lines. The default branch covers values outside
    /// the three known states.
    /// </summary>
    public string GetObjectStateName()
    {
        string result;
        switch (state)
        {
            case ObjectState.normal:
                result = "Не подвергавшийся термическому воздействию";
                break;
            case ObjectState.freze:
                result = "Замороженный";
                break;
            case ObjectState.hot:
                result = "Нагретый";
                break;
            default:
                result = "(бага!) Странный";
                break;
        }
        return result;
    }

    public ObjectType GetObjectType()
    {
        return type;
    }

    public void PutAtPosition(Transform positionPoint)
    {
        TR.position = positionPoint.position;
        // The position is copied before unparenting, so the object stays at the point's world
        // position but no longer follows it.
        TR.SetParent(null);

    }

    private void ChangeColor(Color newColor)
    {
        // Recolors every child renderer, not only the one cached in Awake.
        Renderer[] renderers = GetComponentsInChildren<Renderer>();

        foreach (Renderer renderer in renderers)
        {
            renderer.material.color = newColor;
        }
    }

    /// <summary>
    /// A request for normal resets the object from any state. Freezing a normal object makes it
    /// frozen, and freezing a hot one makes it normal. Heating a normal object makes it hot, and
    /// heating a frozen one makes it normal. Asking for the state it already has only logs.
    /// Example: heated then frozen ends up normal.
    /// </summary>
    public void ObjectChange(ObjectState newState)
    {
        switch (newState)
        {
            case ObjectState.normal:
                ChangeColor(normalColor);
                state = ObjectState.normal;
                break;
            case ObjectState.freze:
                if (state == ObjectState.normal)
                {
                    ChangeColor(freezeColor);
                    state = ObjectState.freze;
                }
                else if (state == ObjectState.hot)
                {
                    ChangeColor(normalColor);
                    state = ObjectState.normal;
                }
                else if (state == ObjectState.freze) Debug.Log("already freeze");
                break;
            case ObjectState.hot:
                if (state == ObjectState.normal)
                {
                    ChangeColor(hotColor);
                    state = ObjectState.hot;
                }
                else if (state == ObjectState.hot)
                {
                    Debug.Log("already hot");
                }
                else if (state == ObjectState.freze)
                {
                    ChangeColor(normalColor);
                    state = ObjectState.normal;
                }
                break;
        }
    }
}
