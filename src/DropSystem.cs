/*
 * Registers a pool for card-drop effects and preloads three instances under this object. Each Drop
 * spawns one under Team at the given transform's position and starts its animation at once. The
 * pool is cleared when this component is disabled. AddDropCard only records the image name built
 * from id and quality.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropSystem : MonoBehaviour
{
    public Transform Team;
    public GameObject PreDropCard;
    private BreedPool DropPool;

    public List<string> Card = new List<string>();

    public void Setup() 
    {
        Breed.Instance().Create("DropCard", PreDropCard);
        DropPool = Breed.Instance().Get("DropCard");
        DropPool.Preload(3,gameObject,Vector3.zero);
    }

    public void Drop(Transform tr) 
    {
        // The pool is looked up by the name "DropCard", so Setup must have created it first.
        GameObject go = Breed.Instance().Get("DropCard").Spawn(tr.position, Quaternion.Euler(Vector3.zero),Team, false);
        go.GetComponent<DropCard>().Animation();
    }

    void OnDisable()
    {
        if(DropPool != null)
        {
            DropPool.Clear();
        }
    }

    public void AddDropCard(string id, int quality, int lv, string name)
    {
        string nameImage = "C" + id + DataSource.GetImageInfo(quality);
        Card.Add(nameImage);
    }
}
