/*
 * Spawns the tutorial UI prefab as a child of the given canvas at start.
 */
using SolriVia;
using UnityEngine;

public class UITutorialAdder : MonoBehaviour 
{
    public GameObject canvas;
    public GameObject uITutorialPrefab;


    private void Awake()
    {
    }
    void Start()
    {
        Instantiate(uITutorialPrefab, canvas.transform);
    }
}
