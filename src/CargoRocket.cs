/*
 * Restocks the storage shelves at night. When night starts, the rocket appears at appearPoint and
 * flies toward unloadPoint. On arrival it counts each base ingredient over all shelves and spawns
 * enough to top each type up to a maximum, within a per-type cap and a per-trip cap. It places the
 * new items on the first shelves with room, then heads back. Day resets the delivery and active
 * flags so the cycle runs again the next night.
 */
using System.Collections.Generic;
using UnityEngine;

public class CargoRocket : MonoBehaviour
{
    [SerializeField] private Shelvs[] storageShelvs;

    /// <summary>
    /// Target count for each base ingredient type, summed over all storage shelves.
    /// </summary>
    [SerializeField] private int maxCvantytyOfBaseIngredients;
    /// <summary>
    /// Most of one type that a single trip brings. Set at runtime through SetSettings.
    /// </summary>
    [SerializeField] private int nomberOfOneTypeIngredientAtRocket;
    /// <summary>
    /// Most items a single trip brings over all types together.
    /// </summary>
    [SerializeField] private int maxNomberOfIngredientsAtRocket;

    /// <summary>
    /// Parallel to book.baseObjects: entry i holds the shelf total for base type i. CheckStorage
    /// fills it and AddIngredientsToShelvs clears it, so each delivery starts from an empty list.
    /// </summary>
    [SerializeField] private List<int> cvantytyOfEachType = new List<int>();

    [SerializeField] private RecipesBook book;

    [SerializeField] private bool isDeliveryDone;

    [SerializeField] private List<Transform> cargoPoints = new List<Transform>();

    [SerializeField] private Transform appearPoint;
    [SerializeField] private Transform unloadPoint;

    [SerializeField] private Transform currentMovePoint;

    private bool isMoving;
    private bool readyForUnload;
    private bool isActive;

    /// <summary>
    /// Distance to the target point at which the rocket counts as arrived.
    /// </summary>
    [SerializeField] private float unloadDistance;
    [SerializeField] private float rocketSpeed;

    private Transform TR;

    private ParticleSystem flame;

    public void SetSettings(int _nomberOfOneTypeIngredientAtRocket)
    {
        nomberOfOneTypeIngredientAtRocket = _nomberOfOneTypeIngredientAtRocket;
    }

    private void Awake()
    {
        TR = transform;
        flame = GetComponent<ParticleSystem>();
        flame.Stop();

        isDeliveryDone = false;
        isActive = false;
    }

    private void AppearAndMove()
    {
        isActive = true;
        flame.Play();
        TR.position = appearPoint.position;
        currentMovePoint = unloadPoint;
        isMoving = true;
        readyForUnload = false;
    }

    protected void RocketMove(Transform pointToMove)
    {
        // Moves at most rocketSpeed scaled by Time.timeScale each frame. Reaching either target
        // point sets readyForUnload.
        TR.position = Vector3.MoveTowards(TR.position, pointToMove.position, rocketSpeed * Time.timeScale);
        if (Vector3.Distance(TR.position, pointToMove.position) < unloadDistance)
        {
            isMoving = false;
            readyForUnload = true;
        }
        
    }

    private void CheckStorage()
    {
        for (int i = 0; i < book.baseObjects.Count; i++)
        {
            Debug.Log(book.baseObjects.Count);
            // Appends one zero per base type. This relies on the list being empty here, which the
            // Clear at the end of each delivery ensures.
            cvantytyOfEachType.Add(0);
        }

        foreach (Shelvs shelv in storageShelvs)
        {
            for (int i = 0; i < book.baseObjects.Count; i ++)
            {
                cvantytyOfEachType[i] += shelv.NomerOfIngredientsOfType(book.baseObjects[i].ObjectCode);
            } 
        }
    }

    private void AddIngredientsToShelvs()
    {
        int[] anCvantytyOfIngredientAddToShelv = new int[cvantytyOfEachType.Count];
        int[] vCountOfNewObject = new int[cvantytyOfEachType.Count];

        for (int i = 0; i < anCvantytyOfIngredientAddToShelv.Length; i++)
        {
            // Deficit for each type, for example a target of 6 with 2 on the shelves gives 4. When
            // the shelves hold more than the target, the deficit is negative and the while loop
            // below skips that type.
            anCvantytyOfIngredientAddToShelv[i] = maxCvantytyOfBaseIngredients - cvantytyOfEachType[i];
        }

        List<CarringObject> newObjects = new List<CarringObject>();

        for (int i = 0; i < anCvantytyOfIngredientAddToShelv.Length; i++)
        {
            while (anCvantytyOfIngredientAddToShelv[i] > 0)
            {
                // With a deficit of 4 and a per-type cap of 3, three are spawned. Once the trip
                // total reaches maxNomberOfIngredientsAtRocket, every later type stops on its
                // first pass, so types earlier in book.baseObjects get served first.
                if ((newObjects.Count < maxNomberOfIngredientsAtRocket) && (nomberOfOneTypeIngredientAtRocket > vCountOfNewObject[i]))
                {
                    // The base object's code serves as the index of its prefab in book.objects.
                    GameObject newObject = Instantiate(book.objects[book.baseObjects[i].ObjectCode]);
                    newObjects.Add(newObject.GetComponent<CarringObject>());
                    anCvantytyOfIngredientAddToShelv[i]--;
                    vCountOfNewObject[i]++;
                }
                else break;
            }
        }

        foreach (CarringObject obj in newObjects)
        {
            for (int j = 0; j < storageShelvs.Length; j++)
            {
                // Each new object goes to the first shelf that accepts it. If none accepts it, it
                // stays in the scene unplaced.
                if(storageShelvs[j].PutObjectOnShelv(obj))
                {
                    break;
                }
            }
        }
        cvantytyOfEachType.Clear();
        isDeliveryDone = true;
    }

    private void Update()
    {
        if (InputManager.isPause == false)
        {
            switch (GlobalTimer.timeOfDay)
            {
                case TimeOfDay.day:
                    // Day resets both flags, so the next night runs AppearAndMove and a fresh
                    // delivery.
                    if (isDeliveryDone)
                    {
                        isDeliveryDone = false;
                    }

                    if (isActive)
                    {
                        isActive = false;
                    }
                    break;
                case TimeOfDay.night:
                    if (isActive == false)
                    {
                        AppearAndMove();
                    }
                    // The unload runs only once per night. After it, both conditions of the next
                    // block hold in the same frame, so the rocket turns back at once.
                    if (!isDeliveryDone && readyForUnload)
                    {
                        CheckStorage();
                        AddIngredientsToShelvs();
                    }

                    if (isDeliveryDone && readyForUnload)
                    {
                        currentMovePoint = appearPoint;
                        isMoving = true;
                        readyForUnload = false;
                        flame.Stop();
                    }
                    break;
                case TimeOfDay.dayIsComing:
                    break;
            }

            // Movement does not depend on time of day, so a rocket that is still flying keeps
            // moving after night ends.
            if (isMoving == true)
            {
                RocketMove(currentMovePoint);
            }
        }   
    }
}
