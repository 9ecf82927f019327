/*
 * Handles the pup's animation events by method name, each playing the global sound of the same
 * name.
 */
using UnityEngine;
using SolriVia;

public class PupAnimEventHandler : MonoBehaviour {
    void Bark()
    {
        GlobalSounds.PlayGlobal("Bark");
    }

    void ShortBark()
    {
        GlobalSounds.PlayGlobal("ShortBark");
    }

    void Dig()
    {
        GlobalSounds.PlayGlobal("Dig");
    }

    void EatHam()
    {
        GlobalSounds.PlayGlobal("EatHam");
    }

    void EatFood()
    {
        GlobalSounds.PlayGlobal("EatFood");
    }
}
