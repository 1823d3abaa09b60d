/*
 * Component exposing a public association method whose body does nothing.
 */
using UnityEngine;

public class FacebookAssociateButton : MonoBehaviour
{

  public void FacebookAssociate()
  {
  }

}
