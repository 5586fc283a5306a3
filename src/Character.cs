/*
 * Moves a character with a NavMeshAgent. Clicks arrive as MoveToPoint, which records the target
 * and whether it can be carried. Once within workingDistance, Update picks the object up, swaps it
 * for the held one, or asks the object to be used by this character. Each frame it also runs the
 * time-of-day step: at nightIsComing it drops what it carries, walks home, hands control to
 * anotherOne and raises continueTiming with night.
 */
using UnityEngine;
using UnityEngine.AI;

public class Character : MonoBehaviour
{
    NavMeshAgent agent;

    /// <summary>
    /// currentObject is the clicked target not yet reached. carringObject is set when that target
    /// can be carried, while currentCarringObject is the one actually held.
    /// </summary>
    protected InteractableObject currentObject;
    protected Transform currentObjectTransform;
    protected Transform TR;
    [SerializeField]
    protected Transform homePoint;

    [SerializeField]
    protected CarringObject carringObject;
    public CarringObject currentCarringObject;
    protected bool isCarring;

    [SerializeField]
    private float workingDistance;
    [SerializeField]
    private Transform carringObjectPoint;

    [SerializeField]
    protected bool isControllable = true;
    [SerializeField]
    protected Character anotherOne;
    /// <summary>
    /// True while a ControlledMoveToPoint walk is under way. Callers check it after each call to
    /// learn whether the walk has arrived.
    /// </summary>
    protected bool controlledMove;

    public bool isActive;

    public delegate void ContinueTimingDelegate(TimeOfDay newTimeOfDay);
    public static event ContinueTimingDelegate continueTiming;

    protected void childrenContinueTiming(TimeOfDay timeOfDay)
    {
        if (continueTiming != null)
            continueTiming(timeOfDay);
    }

    private void OnEnable()
    {
        InteractableObject.InteractionObjectClicked += MoveToPoint;
        UICloseMenuButton.CloseUIButtonClick += ClearCurrentObject;
        
    }

    private void OnDisable()
    {
        InteractableObject.InteractionObjectClicked -= MoveToPoint;
        UICloseMenuButton.CloseUIButtonClick -= ClearCurrentObject;
    }

    protected virtual void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        TR = transform;
        isCarring = false;
    }

    protected virtual void TimeOfDayBehaviourCahnge()
    {
        switch (GlobalTimer.timeOfDay)
        {

            case TimeOfDay.day:
                if (!isControllable)
                    isControllable = true;
                if (CameraBehaviour.cameraType != CameraType.follow)
                    CameraBehaviour.cameraType = CameraType.follow;
                break;
            case TimeOfDay.nightIsComing:
                if (isControllable)
                {
                    isControllable = false;
                    UIManager.CloseOpenMenu();
                }
                if (isCarring)
                {
                    carringObject = null;
                    currentCarringObject.DropObject(TR);
                    currentCarringObject = null;
                    isCarring = false;
                }
                // This runs every frame of nightIsComing, and controlledMove turns false only
                // within workingDistance of home, which is when the handover below happens.
                ControlledMoveToPoint(homePoint.position);
                if (!controlledMove)
                {
                    if(!anotherOne.isActive)
                    {
                        // The other character takes this one's place and pose. Deactivating this
                        // object stops its Update and, through OnDisable, drops its click
                        // subscriptions.
                        anotherOne.transform.position = TR.position;
                        anotherOne.transform.rotation = TR.rotation;
                        anotherOne.isActive = true;
                        anotherOne.gameObject.SetActive(true);
                        isActive = false;
                        gameObject.SetActive(false);
                    }

                    if (CameraBehaviour.cameraType != CameraType.observ)
                        CameraBehaviour.cameraType = CameraType.observ;
                    if (continueTiming != null)
                        continueTiming(TimeOfDay.night);
                }
                break;
            case TimeOfDay.night:
                break;
            case TimeOfDay.dayIsComing:
                break;
        }
    }


    protected void ControlledMoveToPoint(Vector3 point)
    {
        
        // A new destination cancels the walk in progress, while the same destination is not
        // re-sent every frame.
        if (controlledMove && agent.destination != point)
        {
            controlledMove = false;
            
        }
        if (!controlledMove)
        {
            
            agent.SetDestination(point);
            controlledMove = true;
        }
            
        // Arrival is judged by straight-line distance. A call made after arrival sets the
        // destination again and ends the walk at once while still in range.
        if (Vector3.Distance(TR.position, point) < workingDistance)
            controlledMove = false;
    }

    public void MoveToPoint(InteractableObject sender, Vector3 point)
    {

        // Clicks are ignored while isControllable is false, from nightIsComing until day restores
        // it.
        if (isControllable)
        {
            agent.SetDestination(point);
            if (sender != null)
            {
                currentObject = sender;
                currentObjectTransform = sender.workingPoint.GetComponent<Transform>();
                if (currentObject.gameObject.GetComponent<CarringObject>() != null)
                    carringObject = currentObject.gameObject.GetComponent<CarringObject>();
                else carringObject = null;

            }
            else
            {
                currentObject = null;
                carringObject = null;
            }
        }
        
    }
    

    void ClearCurrentObject()
    {
        currentObject = null;
    }
    
    public void ClearCarringObject()
    {
        carringObject = null;
        currentCarringObject = null;
        isCarring = false;
    }

    /// <summary>
    /// Hands an object straight to the character without walking, and refuses when something is
    /// already held.
    /// </summary>
    public bool TakeObject(CarringObject obj)
    {
        
        if (!isCarring)
        {
            obj.StartUseObject(carringObjectPoint);
            currentCarringObject = obj;
            carringObject = null;
            currentObject = null;
            isCarring = true;
            return true;
        }
        return false;
    }


    void Update()
    {
        if (InputManager.isPause)
            return;
        TimeOfDayBehaviourCahnge();
        if (currentObject != null && Vector3.Distance(TR.position, currentObjectTransform.position) < workingDistance)
        {
            if (carringObject != null)
            {
                if (!isCarring)
                {
                    currentObject.StartUseObject(carringObjectPoint);
                    currentCarringObject = carringObject;
                    carringObject = null;
                    currentObject = null;
                    isCarring = true;
                }
                else
                {
                    // When something is already held, it is dropped at the character's position
                    // before the new one is attached, and isCarring stays true.
                    currentCarringObject.DropObject(TR);
                    currentObject.StartUseObject(carringObjectPoint);
                    currentCarringObject = carringObject;
                    carringObject = null;
                    currentObject = null;
                }             
                
            }
            else
            {
                // An object that cannot be carried receives the character itself. currentObject is
                // cleared so the use does not repeat next frame.
                currentObject.StartUseObject(this);
                currentObject = null;
            }

        }
    }
}
