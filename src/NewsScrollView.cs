/*
 * Builds the news grid from a NewsListModel. An empty list adds a single placeholder row;
 * otherwise one NewsItemButton row is added per entry. The grid is repositioned after rows are
 * added, so it lays them out in order.
 */
using UnityEngine;

public class NewsScrollView : MonoBehaviour
{
    [SerializeField]
    GameObject _newsItemPrefab;
    [SerializeField]
    GameObject _newsEmptyPrefab;
    [SerializeField]
    UIGrid _grid;

    public void SetUp(NewsListModel data){
        if (data.information_list.Count == 0) {
            var item = NGUITools.AddChild (_grid.gameObject, _newsEmptyPrefab);
            _grid.Reposition();
            return;
        }

        for (int i = 0; i < data.information_list.Count; i++) {
            var item = NGUITools.AddChild (_grid.gameObject, _newsItemPrefab);
            item.GetComponent<NewsItemButton> ().SetUp (data.information_list [i]);
        }

        _grid.Reposition();
    }
}
