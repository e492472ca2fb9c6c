/*
 * Holds a difficulty level in one static field, shared by all code.
 */
using UnityEngine;

public class C_PropertyController : MonoBehaviour
{
    /// <summary>
    /// Static, so the value outlives scene loads and needs no instance.
    /// </summary>
    public static C_Enums.HardLevel _level;
}
