/*
 * Starts each listed object's Animator on a state chosen by a numeric code, where ml_anim[i]
 * selects the state for ml_players[i].
 */
using UnityEngine;
using System.Collections.Generic;

public class c_anim : MonoBehaviour
{
    /*
    1 - idle
    2 - car_idle_out
    3 - car_idle
    4 - car_startin
    5- run
    6 - leaving_the_room
    7- leaving_the_room 1
     */
    public List<GameObject> ml_players = new List<GameObject>();
    /// <summary>
    /// Needs at least as many entries as ml_players, because it is read with the same index.
    /// </summary>
    public List<int> ml_anim = new List<int>();

    // Use this for initialization
    void Start()
    {
        f_startAnim();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void f_startAnim()
    {
        print("asdasd");
        // GetComponentInChildren takes the first Animator on the object or its children, and codes
        // outside 1 to 7 play nothing. Example: ml_anim [5, 1] plays run on the first object and
        // idle on the second.
        for (int i = 0; i < ml_players.Count; i++)
        {
            if (ml_anim[i] == 1)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("idle");
            }

            if (ml_anim[i] == 2)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("car_idle_out");
            }

            if (ml_anim[i] == 3)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("car_idle");
            }

            if (ml_anim[i] == 4)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("car_startin");
            }

            if (ml_anim[i] == 5)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("run");
            }

            if (ml_anim[i] == 6)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("leaving_the_room");
            }

            if (ml_anim[i] == 7)
            {
                ml_players[i].GetComponentInChildren<Animator>().Play("leaving_the_room 1");
            }
        }
    }
}
