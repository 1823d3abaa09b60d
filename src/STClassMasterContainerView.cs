/*
 * Sets up each child rating view with consecutive ids: startId 10 with three views gives 10, 11
 * and 12.
 */
using UnityEngine;

public class STClassMasterContainerView : MonoBehaviour
{
    [SerializeField] STClassRatingMasterView[] _classMasterViews;
    public void Setup( int startId )
    {
        for (int i = 0; i < _classMasterViews.Length; i++)
        {
            _classMasterViews[i].Setup( startId + i );
        }
    }
}
