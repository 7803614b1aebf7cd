/*
 * A pool of copies of one prefab, kept under a parent object. The copies made up front start
 * switched off; a switched-off copy is free. GetNextFree switches the first free copy on and
 * hands it out; when none is free it makes one more, unless fixedCapacity is set, in which case
 * it returns null. FreeObject switches a copy off again, and FreeAllObjects switches them all off.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectRecycler
{
    private GameObject _prefab;
    private GameObject _parent;
    private List<GameObject> _objects = new List<GameObject>();

    public ObjectRecycler(GameObject prefab, int initialCapacity, GameObject parent)
    {
        _prefab = prefab;
        _parent = parent;

        for (int i = 0; i < initialCapacity; i++)
        {
            CreateObject().SetActive(false);
        }
    }

    public GameObject GetNextFree(bool fixedCapacity)
    {
        for (int i = 0; i < _objects.Count; i++)
        {
            if (!_objects[i].activeSelf)
            {
                _objects[i].SetActive(true);
                return _objects[i];
            }
        }

        if (fixedCapacity)
        {
            return null;
        }
        return CreateObject();
    }

    public void FreeObject(GameObject gameObject)
    {
        gameObject.SetActive(false);
    }

    public void FreeAllObjects()
    {
        for (int i = 0; i < _objects.Count; i++)
        {
            _objects[i].SetActive(false);
        }
    }

    private GameObject CreateObject()
    {
        GameObject obj = Object.Instantiate(_prefab);
        obj.transform.parent = _parent.transform;
        obj.SetActive(true);
        _objects.Add(obj);
        return obj;
    }
}
