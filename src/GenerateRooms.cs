/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class GenerateRooms : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
