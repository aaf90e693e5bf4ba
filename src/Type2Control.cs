/*
 * Horizontal version of the vertical list: content width fits every entry plus 100 of padding, and
 * entries are laid out along x and centred vertically.
 */
using UnityEngine;


[System.Serializable]
public class Obj1
{
    public string _package;
    public Sprite _sprite;
}


public class Type2Control : MonoBehaviour {

    public Vector2 SizeScrollView;

    public RectTransform _rect;
    public RectTransform _rectContent;

    public Vector2 sizeObj, distanceObj;

    public Obj1[] ObjProfile;
    public GameObject ObjMore;

    // Use this for initialization
    void Start()
    {
        if (SizeScrollView != Vector2.zero)
        {
            _rect.sizeDelta = SizeScrollView;
        }
        // Width = n·size.x + (n−1)·gap.x + 100.
        _rectContent.sizeDelta = new Vector2((sizeObj.x * ObjProfile.Length) + (distanceObj.x * (ObjProfile.Length - 1)) + 100, 0);
        for (int i = 0; i < ObjProfile.Length; i++)
        {
            GameObject _go = (GameObject)Instantiate(ObjMore);
            // x counts back from the content width, so entry 0 sits at the far end: with width
            // 440, size 100 and gap 20, entry 0 is at 440 − 100 = 340 and entry 1 at 440 − 220 =
            // 220.
            _go.GetComponent<itemMoreGame>().init(ObjProfile[i]._package, ObjProfile[i]._sprite, sizeObj, new Vector2(_rectContent.sizeDelta.x - ((i + 0.5f) * sizeObj.x + i * distanceObj.x + 50), -_rect.sizeDelta.y / 2), _rectContent.transform);
        }
    }
}
