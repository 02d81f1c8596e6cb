/*
 * Pans Camera horizontally in response to drag deltas, clamping x to ClampMinX..ClampMaxX and
 * pinning y and z to their start values.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour 
{
    public GameObject Camera;

    public bool Close;

    public float ClampMinX;

    public float ClampMaxX;

    public float DragSpeed;

    public Vector2 Delta;

    private Vector3 _sPosition;

    void Start()
    {
        _sPosition = Camera.transform.position;
    }

    void OnDrag(Vector2 delta)
    {
        if (Close == true)
            return;

        Delta = delta;
        // The camera moves opposite the drag: delta.x 50 with DragSpeed 20 shifts it 10 units
        // toward negative x before clamping.
        var dis = new Vector3(delta.x,0,0)*(DragSpeed*0.01f);
        Camera.transform.position -= dis;
        var posX = Camera.transform.position.x;
        Camera.transform.position = new Vector3(Mathf.Clamp(posX, ClampMinX, ClampMaxX),
            _sPosition.y,_sPosition.z);

    }
}
