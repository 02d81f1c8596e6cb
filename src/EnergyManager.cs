/*
 * Only holds a sprite reference and a float value that other code reads or sets.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour
{
    public UISprite ValueOb;
    public float Tvalue;
}
