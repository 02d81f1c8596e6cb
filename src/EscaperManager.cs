/*
 * Logs, at error level, any collider entering this trigger whose tag equals CheckTag.
 */
using UnityEngine;

public class EscaperManager : MonoBehaviour
{
    public string CheckTag;

    void Start()
    {
    }

    void OnTriggerEnter(Collider o)
    {
        if (o.gameObject.tag == CheckTag)
        {
            Debug.LogError(o);
        }
    }
}
