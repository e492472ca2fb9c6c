/*
 * After one second, LoadNext loads the scene at build index 1.
 */
using UnityEngine;

public class GameInitialization : MonoBehaviour
{
    private void Awake()
    {
    }

    void Start()
    {
        Invoke("LoadNext", 1f);
    }

    void Init()
    {
    }

    void LoadNext()
    {
        Application.LoadLevel(1);
    }
}
