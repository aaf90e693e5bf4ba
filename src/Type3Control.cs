/*
 * Shows one more-games entry, picked at random from ObjProfile, at PosObj under this object's
 * transform.
 */
using UnityEngine;

[System.Serializable]
public class Obj2
{
    public string _package;
    public Sprite _sprite;
}

public class Type3Control : MonoBehaviour {
    public Vector2 sizeObj, PosObj;

    public Obj2[] ObjProfile;
    public GameObject ObjMore;

    // Use this for initialization
    void Start()
    {
        // The int overload of Random.Range excludes the maximum, so index runs from 0 to Length −
        // 1.
        int index = UnityEngine.Random.Range(0, ObjProfile.Length);
        GameObject _go = (GameObject)Instantiate(ObjMore);
        _go.GetComponent<itemMoreGame>().init(ObjProfile[index]._package, ObjProfile[index]._sprite, sizeObj, PosObj, transform);
    }
}
