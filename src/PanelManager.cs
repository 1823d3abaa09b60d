/*
 * Keeps a stack of panels opened in the list scene. Push fades out the top panel with a reversed
 * alpha tween; when that tween finishes, it hides the old panel and shows the new one under this
 * object. With an empty stack, the new panel is shown at once. Pop hides and removes the top
 * panel, replays the tweens of the panel beneath and shows it. It then either destroys the removed
 * panel after three seconds or returns it to the caller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ListSceneで開いたPanelを管理するクラス。
/// </summary>
public class PanelManager : MonoBehaviour
{
    // Viewのリスト（スタック）
    private List<GameObject> _layerList;

    [SerializeField] private Transform root;

    /// <summary>
    /// Awake method.
    /// </summary>
    private void Awake()
    {
        _layerList = new List<GameObject>();
        // The serialized root is always replaced by this object's transform, so every pushed panel
        // becomes its child.
        root = this.gameObject.transform;
    }

    public GameObject Pop(bool destroy = true)
    {
        // With two or more panels, the one beneath is restored. Otherwise the else branch removes
        // index 0, which throws on an empty stack.
        if (_layerList.Count > 1)
        {
            GameObject current = _layerList[_layerList.Count - 1];
            current.SetActive(false);
            _layerList.RemoveAt(_layerList.Count - 1);

            GameObject temGameObject = _layerList[_layerList.Count - 1];

            TweenScale[] tweenScales = temGameObject.GetComponentsInChildren<TweenScale>();
            TweenAlpha[] tweenAlphas = temGameObject.GetComponentsInChildren<TweenAlpha>();
            TweenPosition[] tweenPositions = temGameObject.GetComponentsInChildren<TweenPosition>();
            int tweenScalesLength = tweenScales.Length;
            for (int i = 0; i < tweenScalesLength; i++)
            {
                tweenScales[i].ResetToBeginning();
                tweenScales[i].enabled = true;
            }

            int tweenAlphasLength = tweenAlphas.Length;
            for (int i = 0; i < tweenAlphasLength; i++)
            {
                // Alpha is set to 1 on the panel and the widget, then the tween is played forward
                // from its start.
                UIWidget widget = tweenAlphas[i].gameObject.GetComponent<UIWidget>();
                UIPanel panel = tweenAlphas[i].gameObject.GetComponent<UIPanel>();
                if(panel != null)
                {
                    panel.alpha = 1f;
                }

                if(widget != null)
                {
                    widget.alpha = 1f;
                }
                tweenAlphas[i].PlayForward();
                tweenAlphas[i].ResetToBeginning();
                tweenAlphas[i].enabled = true;
            }

            int tweenPositionLength = tweenPositions.Length;
            for (int i = 0; i < tweenPositionLength; i++)
            {
                // The restored panel's own position tween is skipped; only its children's position
                // tweens replay.
                if(tweenPositions[i].gameObject == temGameObject)
                {
                    continue;
                }
                tweenPositions[i].ResetToBeginning();
                tweenPositions[i].enabled = true;
            }

            temGameObject.SetActive(true);

            if (destroy)
            {
                // Moved under "UI Root" before the delayed Destroy, so it is no longer this
                // object's child during the three seconds.
                current.transform.parent = GameObject.Find("UI Root").transform;
                Destroy(current, 3.0f);
                return null;
            }
            else
            {
                return current;
            }
        }
        else
        {
            GameObject layer = _layerList[0];
            layer.SetActive(false);
            _layerList.RemoveAt(0);
            if (destroy)
            {
                layer.transform.parent = GameObject.Find("UI Root").transform;
                Destroy(layer, 3.0f);
                return null;
            }
            else
            {
                return layer;
            }
        }
    }

    //リストにViewのPanelを追加する関数
    public void Push(GameObject next)
    {
        // The new panel stays hidden until the top panel's fade finishes. The top panel must carry
        // a TweenAlpha on its own object. Both onFinished handlers are added as one-shot through
        // the true argument.
        if (getCount() >= 1)
        {
            next.SetActive(false);
            GameObject current = _layerList[_layerList.Count - 1];

            TweenAlpha tweenAlpha = current.GetComponent<TweenAlpha>();
            EventDelegate.Add(tweenAlpha.onFinished, delegate
            {
                current.SetActive(false);
            }, true);
            UIWidget widget = tweenAlpha.gameObject.GetComponent<UIWidget>();
            UIPanel panel = tweenAlpha.gameObject.GetComponent<UIPanel>();
            if(panel != null)
            {
                panel.alpha = 1f;
            }

            if(widget != null)
            {
                widget.alpha = 1f;
            }
            // PlayReverse followed by ResetToBeginning makes the tween run from its to value back
            // to its from value.
            tweenAlpha.PlayReverse();
            EventDelegate.Add(tweenAlpha.onFinished, delegate
            {
                DisplayNextPanel(next);
            }, true);

            tweenAlpha.ResetToBeginning();
            tweenAlpha.enabled = true;
        }
        else
        {
            DisplayNextPanel(next);
        }
    }

    private void DisplayNextPanel(GameObject next)
    {
        next.transform.parent = this.root.transform;
        _layerList.Add(next);
        next.SetActive(true);

        // Turns off the screen collider that ListSceneManager switches on before a push.
        if(ListSceneManager.s_instance != null)
        {
            ListSceneManager.s_instance.OffScreenCollider();
        }
    }

    /// <summary>
    /// PanelManagerの現在あるパネルの数を返す
    /// </summary>
    /// <returns>We get count.</returns>
    public int getCount()
    {
        return _layerList.Count;
    }

    public GameObject GetCurrentPanel()
    {
        // Returns null when the stack is empty.
        if(0 > _layerList.Count - 1)
        {
            return null;
        }
        return _layerList[_layerList.Count - 1];
    }
}
