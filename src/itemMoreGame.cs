/*
 * A single more-games tile: init sets the sprite, store link, size, parent and position, then
 * plays idle and schedules the rung clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class itemMoreGame : MonoBehaviour {
    string urlMore;
    public Image _img;
    public RectTransform _rect;
    public Animator _ani;
	public void init(string _str,Sprite _spr,Vector2 size,Vector2 pos,Transform _trsPa){
        _img.sprite = _spr;
        urlMore = "https://play.google.com/store/apps/details?id=" + _str;
        // A zero size or position keeps the prefab's own value.
        if (size != Vector2.zero)
        {
            _rect.sizeDelta = size;
        }
        transform.parent = _trsPa;
        if (pos != Vector2.zero)
        {
            _rect.localPosition = pos;
        }
        rung();
	}

    public void ClickMe()
    {
        Application.OpenURL(urlMore);
    }

    void rung()
    {
        _ani.Play("idle", 0, 0);
        // rung plays once after a random 0.8 to 2 seconds; callrung does not schedule it again.
        Invoke("callrung", UnityEngine.Random.Range(0.8f, 2));
    }
    void callrung()
    {
        _ani.Play("rung", 0, 0);
    }
}
