/*
 * Fills the credits screen. Composer names are gathered from the music master, one per distinct
 * author, then sorted and added as labels, while the other two grids get fixed names. Each label
 * is a fresh copy of _namePrefab with its text set.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using System.Collections.Generic;
using CLViews;

public class STCreditSceneController : STSceneController<STCreditSceneController> {

    [SerializeField]
    GameObject _namePrefab;

    [SerializeField]
    CLViews.CLGridLayoutView _composerLayout;

    [SerializeField]
    CLViews.CLGridLayoutView _soundDesignerLayout;

    [SerializeField]
    CLViews.CLGridLayoutView _leadIllustrator;

    public override void Awake()
        {
            if(this != SingletonMonoBehaviour<STCreditSceneController>.Instance)
            {
                Destroy(this);
                return;
            }
            base.Awake();
        }

    // Use this for initialization
    void Start ()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(false);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);

        List<string> authorNames = new List<string>();
        // Author ids map to names through the author master, and Contains keeps each name once.
        // Tracks by authors 5, 5 and 7 yield two labels, which Sort then orders with the default
        // string comparer.
        foreach(STMusic music in STModelManager<STMusicMaster>.instance.musicList.Values)
        {
            string name = STModelManager<STAuthorMaster>.instance.GetAuthorNameById(music.author);
            if(!authorNames.Contains(name))
            {
                authorNames.Add(name);
            }
        }
        authorNames.Sort();
        foreach(string authorName in authorNames)
        {
            _composerLayout.AddChild(CreateNameLabel(authorName), false);
        }

        _soundDesignerLayout.AddChild(CreateNameLabel("hayate"), false);
        _soundDesignerLayout.AddChild(CreateNameLabel("mizuki"), false);

        _leadIllustrator.AddChild(CreateNameLabel("Sora"), false);
        }

    /// <summary>
    /// The prefab root must carry a CLTextView. The new object is created without a parent, so
    /// AddChild places it.
    /// </summary>
    GameObject CreateNameLabel(string name)
    {
        GameObject obj = Instantiate(_namePrefab);
        CLViews.CLTextView label = obj.GetComponent<CLViews.CLTextView>();
        label.SetText(name);
        return obj;
    }
        
}
