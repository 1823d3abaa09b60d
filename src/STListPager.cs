using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class STListPager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
}
