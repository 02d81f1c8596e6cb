/*
 * Orbits trail_go around vecPoint on vecAxis by a fixed 5 degrees each frame, so its speed follows
 * the frame rate.
 */
using UnityEngine;

public class CircleTrailPS : MonoBehaviour 
{
		public GameObject trail_go;
		
		public Vector3 vecPoint;
		public Vector3 vecAxis;
		
		void Start () {
		}
		
		void Update () {
				trail_go.transform.RotateAround(vecPoint,vecAxis,5);
		}
}
