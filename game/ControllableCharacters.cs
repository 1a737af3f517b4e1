using System;
using UnityEngine;

/// <summary>
/// As in controlled by the player. 
/// From among a list of controllable characters, it will figure out which one is the current character, and through changing
/// the enabled component of the character, we can swap the character towards and away from the player.
/// </summary>
public class ControllableCharacters : MonoBehaviour {
    public PlayerControllerTouch[] ControllableCharacterPrefabs;
    public Action<int> CurrentCharacterChanged;

    int _currentCharacter;
    PlayerControllerTouch[] ControllableCharacter;


    // get or set the index of the current character. 
    public int CurrentCharacter{
        get { return _currentCharacter; }
        set {

            // Time to switch
            if(value >-1 && value < ControllableCharacter.Length) {
                _currentCharacter = value;
                if(CurrentCharacterChanged != null) {
                    CurrentCharacterChanged(_currentCharacter);
                }
            }
        }
    }


    void Initialize() {

        // Create an instances of all characters, add it to the controlled collection
        ControllableCharacter = new PlayerControllerTouch[ControllableCharacterPrefabs.Length];
        for (int i = 0; i < ControllableCharacter.Length; i++) {
            // The copies are made in Awake, so the array exists before Set or GetCurrent are
            // called.
            PlayerControllerTouch newCharacter = Instantiate(ControllableCharacterPrefabs[i]);
            ControllableCharacter[i] = newCharacter;
            newCharacter.gameObject.SetActive(false);
            newCharacter.transform.parent = transform;
        }
    }


    /// <summary>
    /// Health information based on the save point.
    /// </summary>
    /// <param name="persistentData">Persistent data.</param>
    public void Set(PersistentGameplayData persistentData) {

        // Sets the Index to the current character.
        _currentCharacter = persistentData.CurrentCharacterIdx; //CurrentCharacterIdx is based on last checkpoint.

        // Figure out the amount of health, set it to the persistent data based on the current character with regards to the idx
        for (int i = 0; i < ControllableCharacter.Length; i++) {
            PlayerControllerTouch character = ControllableCharacter[i];
            // Each health's index must match its array slot, which is the same index GetHealth
            // uses.
            character.Health.PersistentDataIdx = i;
            character.Health.SetHitpoints(persistentData.GetHealth(i));
            // Registering after setting HP lets the saved data follow later HP changes.
            persistentData.Register(character.Health);
        }
    }



    // Returns the current character, cause to remove the controlled character parent set it to the character
    public PlayerControllerTouch GetCurrent() {
        PlayerControllerTouch currentCharacter = ControllableCharacter[CurrentCharacter];
        // Unparenting hands the character out of this holder; it is not activated here.
        currentCharacter.transform.parent = null;
        return currentCharacter;
    }



    public PlayerControllerTouch GetNext() {
        // The index wraps around; with 3 characters, 2 goes to 0. No change event fires.
        _currentCharacter = (_currentCharacter + 1) %ControllableCharacter.Length; //increments the  index but clamped to the array.
        return GetCurrent();
    }

    void Awake() {
        Initialize();
    }

    void OnDestroy() {
        ControllableCharacter = null;
        CurrentCharacterChanged = null;
    }
}
