/*
 * Stores this trigger's specialWarpID in GameData when any collider enters.
 */
using UnityEngine;

public class SpecialWarpTrigger : MonoBehaviour
{
    public int specialWarpID;

    void OnTriggerEnter(Collider other)
    {
        GameData.specialWarpID = specialWarpID;
    }
}
