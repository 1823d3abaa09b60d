/*
 * Serializable table pairing UI Images with sprite paths. AttachImages walks the table, loads each
 * path from Resources under commonPath and assigns the result to that entry's Image.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class SpritePathTable : Serialize.TableBase<Image, string, SpritePathPair>
{
}

[System.Serializable]
public class SpritePathPair : Serialize.KeyAndValue<Image, string>
{
    public SpritePathPair(Image image, string path) : base(image, path)
    {
    }
}

public class CLImageSpriteSetter : MonoBehaviour
{

    public SpritePathTable table;
    public string commonPath = "Assets/";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void AttachImages()
    {
        List<SpritePathPair> list = table.GetList();
        for (int i = 0; i < list.Count; i++)
        {
            Image image = list[i].Key as Image;
            string path = list[i].Value;

            Debug.Log("AttachImages : " + commonPath + "/" + path);

            // Resources.Load returns null when nothing matches the path, and in that case the
            // Image's sprite is cleared.
            image.sprite = Resources.Load<Sprite>(commonPath + "/" + path);
        }
    }
}
