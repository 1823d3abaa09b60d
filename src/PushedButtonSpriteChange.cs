/*
 * Gives an NGUI button a pressed sprite whose name is "pushed" followed by the name of the sprite
 * on its first child.
 */
using UnityEngine;

public class PushedButtonSpriteChange : MonoBehaviour {
    private UISprite buttonImage;


    void Start(){
        buttonImage = transform.GetChild (0).GetComponent<UISprite> ();
        GetComponent<UIButton> ().pressedSprite =  "pushed"+ buttonImage.spriteName;
    }

    public void OnClick() {

        // The guard stops repeat clicks from stacking the prefix. "play" becomes "pushedplay" once
        // and never "pushedpushedplay".
        if (!buttonImage.spriteName.StartsWith ("pushed"))
            buttonImage.spriteName = "pushed" + buttonImage.spriteName;
        buttonImage.MakePixelPerfect ();
    }

    /// <summary>
    /// Changes only the UIButton's sprite names. The cached child sprite is left as it was.
    /// </summary>
    public void ChangePressedSprite(string spriteName) {
		GetComponent<UIButton> ().normalSprite = spriteName;
        GetComponent<UIButton> ().pressedSprite =  "pushed"+ spriteName;
    }
}
