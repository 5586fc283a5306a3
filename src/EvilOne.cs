/*
 * Extends Character as the night-time opponent, driven by TimeOfDayBehaviourCahnge every frame. At
 * night it first walks to the computer and deletes help entries, then looks for an object to
 * remove: the cake lab list first, otherwise a random unchecked Laboratory. A found object is
 * walked to, taken, carried to the trash bin and thrown away, and then the search resumes. At
 * dayIsComing it drops what it carries, resets its night state, walks home, hands over to
 * anotherOne and raises continueTiming with day.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvilOne : Character
{
    [SerializeField]
    private List<InteractableObject> cakeLabObjects = new List<InteractableObject>();                     
    [SerializeField]
    private List<InteractableObject> mixLabObjects = new List<InteractableObject>();                      
    [SerializeField]
    private List<InteractableObject> separationLabObjects = new List<InteractableObject>();               
    [SerializeField]
    private List<InteractableObject> changeLabObjects = new List<InteractableObject>();

    /// <summary>
    /// Only the mix, separation and change groups are here. Cake lab objects are searched
    /// separately each time and are never marked as checked.
    /// </summary>
    private Laboratory[] labsArray = new Laboratory[3];

    [SerializeField]
    private Transform separationLab;
    [SerializeField]
    private Transform mixLab;
    [SerializeField]
    private Transform cackeLab;
    [SerializeField]
    private Transform changeLab;
    [SerializeField]
    private Trahbin trashbin;
    [SerializeField]
    private Computer computer;

    private bool hasObjectForDestroy;
    private bool allObjectsDestroyed;
    private bool makeCompDiversion;

    [SerializeField]
    private CarringObject objectForDestroy;
    /// <summary>
    /// Slot key returned by the container, later passed back to TakeObjectFrom so the container
    /// releases the right place.
    /// </summary>
    private string objectForDestroyPosition;
    private InteractableObject objectWhisTargetIngredient;

    /// <summary>
    /// Number of labs found empty this night. Reaching labsArray.Length ends the search.
    /// </summary>
    private int checkedLabs;

    //Characteristics
    [SerializeField]
    private int nomberOfStringForDelete;  

    public void SetSettings(int _nomberOfStringsForDelite)
    {
        nomberOfStringForDelete = _nomberOfStringsForDelite;

    }



    protected override void Awake()
    {
        base.Awake();

        
        labsArray[0] = new Laboratory();
        labsArray[1] = new Laboratory();
        labsArray[2] = new Laboratory();

        labsArray[0].AddObjectsInLab(mixLabObjects);
        labsArray[1].AddObjectsInLab(separationLabObjects);
        labsArray[2].AddObjectsInLab(changeLabObjects);
    }


    /// <summary>
    /// Stops at the first non-null object that reports a carried object, keeping it, its position
    /// and its container. If none reports one, hasObjectForDestroy stays false.
    /// </summary>
    void CheckLabForIngeredients(List<InteractableObject> objects)
    {
        foreach (var obj in objects)
        {
            if(obj != null)
            {
                if (obj.ChekIngerdientsInObject(out objectForDestroy, out objectForDestroyPosition))
                {
                    hasObjectForDestroy = true;
                    objectWhisTargetIngredient = obj;
                    break;
                }
            }
            
        }
    }
    protected override void TimeOfDayBehaviourCahnge()
    {
        switch (GlobalTimer.timeOfDay)
        {
            case TimeOfDay.night:
                if (CameraBehaviour.cameraType != CameraType.observ)
                    CameraBehaviour.cameraType = CameraType.observ;
                if(!makeCompDiversion)
                {
                    Debug.Log("Порчу комп");
                    ControlledMoveToPoint(computer.workingPoint.position);
                    // controlledMove false here means the computer's working point is within
                    // workingDistance.
                    if(!controlledMove)
                    {
                        Debug.Log("Дошел до компа");
                        // For example, a value of 3 calls DeleteRandomHelp three times in one
                        // frame. Zero deletes nothing but still marks the diversion done.
                        for (int i = 0; i < nomberOfStringForDelete; i++)
                        {
                            computer.DeleteRandomHelp();
                        }
                        makeCompDiversion = true;
                        Debug.Log("Сделал диверсию");
                    }
                   
                }
                if(makeCompDiversion && !hasObjectForDestroy && !allObjectsDestroyed)
                {
                    Debug.Log("Проверяю тортиковую");
                    // Cake Lab
                    CheckLabForIngeredients(cakeLabObjects);
                    if(!hasObjectForDestroy)
                    {
                        Debug.Log("В тортиковой пусто");
                        // Integer Random.Range excludes the upper bound, so this picks 0, 1 or 2.
                        // Drawing a lab that is already checked uses up the frame, and a new one
                        // is drawn next frame.
                        int randNumber = Random.Range(0, labsArray.Length);
                        if (!labsArray[randNumber].IsCheked())
                        {
                            Debug.Log("Выбрал случайную");
                            CheckLabForIngeredients(labsArray[randNumber].GetLabObjects());
                            Debug.Log("Проверяю случайную");
                            if (!hasObjectForDestroy)
                            {
                                Debug.Log("В случайно пусто");
                                labsArray[randNumber].LaboratoryChecked();
                                checkedLabs++;
                            }                                                     
                        }
                        else if(checkedLabs == labsArray.Length)
                        {
                            Debug.Log("Пусто везде");
                            allObjectsDestroyed = true;
                        }

                    }
                }
                if(hasObjectForDestroy)
                {
                    Debug.Log("Есть что уничтожить");
                    ControlledMoveToPoint(objectWhisTargetIngredient.workingPoint.position);

                    if (!controlledMove )
                    {
                        Debug.Log("Пришел к объекту");
                        if (!isCarring)
                        {
                            Debug.Log("Хватаю предмет");
                            TakeObject(objectForDestroy);
                            // The container is told to release the object, so later searches do
                            // not find it again.
                            objectWhisTargetIngredient.TakeObjectFrom(objectForDestroyPosition);
                        }
                    }
                }
                // This carry step runs in the same frame as the pickup. hasObjectForDestroy stays
                // true until the object is thrown away, which holds off a new search.
                if(currentCarringObject != null)
                {
                    Debug.Log("Тащу предмет");
                    ControlledMoveToPoint(trashbin.workingPoint.position);
                    if (!controlledMove)
                    {
                        Debug.Log("Дошел до мусорки");
                        trashbin.PutObjectAtTrash(currentCarringObject);
                        ClearCarringObject();
                        hasObjectForDestroy = false;
                        Debug.Log("Выбросил предмет");
                    }
                }
                // With nothing left, it keeps walking home for the rest of the night, and the
                // handover waits for dayIsComing.
                if (allObjectsDestroyed)
                {
                    Debug.Log("Делать больше нечего");
                    ControlledMoveToPoint(homePoint.position);
                }
                break;
            case TimeOfDay.dayIsComing:
                if (isCarring)
                {
                    carringObject = null;
                    currentCarringObject.DropObject(TR);
                    currentCarringObject = null;
                    isCarring = false;
                }
                // Per-night flags are reset here so the next night starts with the computer again
                // and searches every lab afresh.
                makeCompDiversion = false;
                allObjectsDestroyed = false;
                hasObjectForDestroy = false;
                checkedLabs = 0;
                foreach (Laboratory lab in labsArray)
                    lab.LaboratoryUnchecked();
                ControlledMoveToPoint(homePoint.position);
                if (!controlledMove)
                {                  
                    if (!anotherOne.isActive)
                    {
                        anotherOne.transform.position = TR.position;
                        anotherOne.transform.rotation = TR.rotation;
                        anotherOne.isActive = true;
                        anotherOne.gameObject.SetActive(true);
                        isActive = false;
                        gameObject.SetActive(false);
                    }
                    if (CameraBehaviour.cameraType != CameraType.follow)
                        CameraBehaviour.cameraType = CameraType.follow;
                    // The derived class goes through childrenContinueTiming because a C# event can
                    // only be raised inside the class that declares it.
                    childrenContinueTiming(TimeOfDay.day);
                }
                break;
            case TimeOfDay.day:
                break;
            case TimeOfDay.nightIsComing:
                break;
            default:
                break;
        }
    }
}
