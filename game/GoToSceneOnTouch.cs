/*
 * Each frame checks the active touches and calls the inherited Load for the first one found over a
 * UI object of the current EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GoToSceneOnTouch : GoToScene
{
    public EventSystem EventSystem { get; private set; }

    private void Awake()
    {
        EventSystem = GetComponent<EventSystem>();
    }

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            int id = touch.fingerId;
            if (EventSystem.current.IsPointerOverGameObject(id))
            {
                Load();
                return;
            }
        }
    }
}
