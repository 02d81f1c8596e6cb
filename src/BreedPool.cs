using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named pool of copies of one prefab (Breed keeps the pools by name). Spawn hands out an idle
/// copy, or makes a new one when all are in use; Unspawn takes a copy back and hides it.
/// </summary>
public class BreedPool {
    public string name;
    private readonly GameObject _prefab;
    private readonly List<GameObject> _idle = new List<GameObject>();
    private readonly List<GameObject> _used = new List<GameObject>();
    private GameObject _parent;
    private Vector3 _scale;

    public BreedPool(string name, GameObject obj) {
        this.name = name;
        _prefab = obj;
    }

    /// <summary>
    /// Makes count idle copies under parent. A non-zero scale is given to each copy as it is made.
    /// </summary>
    public void Preload(int count, GameObject parent, Vector3 scale) {
        _parent = parent;
        _scale = scale;
        for (int i = 0; i < count; i++) {
            _idle.Add(Make());
        }
    }

    GameObject Make() {
        GameObject go = _prefab != null ? (GameObject)Object.Instantiate(_prefab) : new GameObject(name);
        go.name = name;
        if (_parent != null) {
            go.transform.parent = _parent.transform;
        }
        if (_scale != Vector3.zero) {
            go.transform.localScale = _scale;
        }
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Hands out a copy at the given place, under parent when one is given. With local, position
    /// is taken in the parent's space.
    /// </summary>
    public GameObject Spawn(Vector3 position, Quaternion rotation, Transform parent = null, bool local = false) {
        GameObject go = null;
        while (go == null && _idle.Count > 0) {
            go = _idle[_idle.Count - 1];
            _idle.RemoveAt(_idle.Count - 1);
        }
        if (go == null) {
            go = Make();
        }
        _used.Add(go);
        if (parent != null) {
            go.transform.parent = parent;
        }
        if (local && parent != null) {
            go.transform.localPosition = position;
        } else {
            go.transform.position = position;
        }
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    /// <summary>Takes a copy back: it is hidden and kept for the next Spawn.</summary>
    public void Unspawn(GameObject go) {
        if (go == null) {
            return;
        }
        go.SetActive(false);
        _used.Remove(go);
        if (_parent != null) {
            go.transform.parent = _parent.transform;
        }
        if (!_idle.Contains(go)) {
            _idle.Add(go);
        }
    }

    /// <summary>Destroys every copy, handed out or idle.</summary>
    public void Clear() {
        foreach (GameObject go in _idle) {
            if (go != null) Object.Destroy(go);
        }
        foreach (GameObject go in _used) {
            if (go != null) Object.Destroy(go);
        }
        _idle.Clear();
        _used.Clear();
    }
}
