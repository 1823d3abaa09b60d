using UnityEngine;

/// <summary>
/// すべてのビューのベースとなるクラス
/// </summary>
public class STMonoBehaviour : MonoBehaviour {

}
