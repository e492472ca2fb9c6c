/*
 * Scene section with an id and its people; Start raises onStart, and static isEnd is shared by all
 * sections.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_GamePart : MonoBehaviour
{
    public event System.Action onStart;

    public int id;
    public static bool isEnd = false;

    public List<C_Person> _persons = new List<C_Person>();

    void Start()
    {
        onStart();
    }
}
