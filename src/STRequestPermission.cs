/*
 * Component holding a half-second delay field and an empty Start method.
 */
using UnityEngine;

public class STRequestPermission : MonoBehaviour
{
    private float delay = 0.5f;
    
    
    void Start()
    {
    }
}
