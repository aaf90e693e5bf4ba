/*
 * Builds a vertical list of more-games entries: Start sizes the content rect to fit every entry
 * plus 100 units of padding, then places one itemMoreGame instance per profile.
 */
using UnityEngine;


[System.Serializable]
public class Obj {
    public string _package;
    public Sprite _sprite;
}

public class Type1Control : MonoBehaviour {

    public Vector2 SizeScrollView;

    public RectTransform _rect;
    public RectTransform _rectContent;

    public Vector2 sizeObj, distanceObj;

    public Obj[] ObjProfile;
    public GameObject ObjMore;

	// Use this for initialization
	void Start () {
        if (SizeScrollView != Vector2.zero){
            _rect.sizeDelta=SizeScrollView;
        }
        // Height = n·size.y + (n−1)·gap.y + 100; e.g. 3 entries of 100 with gap 20 give 300 + 40 +
        // 100 = 440.
        _rectContent.sizeDelta = new Vector2(0, (sizeObj.y * ObjProfile.Length) + (distanceObj.y * (ObjProfile.Length - 1)) + 100);
        for (int i = 0; i < ObjProfile.Length;i++ )
        {
            GameObject _go = (GameObject)Instantiate(ObjMore);
            // The centre y of entry i counts up from the content's bottom: 50 of padding, i
            // entries and gaps, then half an entry; with the numbers above, entry 0 gets -440 + 50
            // + 50 = -340.
            _go.GetComponent<itemMoreGame>().init(ObjProfile[i]._package, ObjProfile[i]._sprite, sizeObj, new Vector2(_rect.sizeDelta.x / 2, -_rectContent.sizeDelta.y + ((i + 0.5f) * sizeObj.y + i * distanceObj.y + 50)), _rectContent.transform);
        }
	}
}
