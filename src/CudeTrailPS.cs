/*
 * Moves trail_go clockwise around an fX by fY rectangle centred on this object's local position,
 * at fSpeed units per second, with z forced to 0. Start and OnEnable compute the four corners and
 * place trail_go on the top-left one. Update picks the current edge each frame by comparing
 * trail_go's position with the rectangle's bounds.
 */
using UnityEngine;

public class CudeTrailPS : MonoBehaviour 
{
		public GameObject trail_go;
		
		Vector3 posLeftTop;
		Vector3 posRightTop;
		Vector3 posLeftBottom;
		Vector3 posRightBottom;
		public float fX = 5.0f;
		public float fY = 2.0f;
		public float fSpeed = 2.0f;
		void Start () {
				posLeftTop = new Vector3(transform.localPosition.x - fX/2,transform.localPosition.y + fY/2,0);
				posRightTop = new Vector3(transform.localPosition.x + fX/2,transform.localPosition.y + fY/2,0);
				posLeftBottom = new Vector3(transform.localPosition.x - fX/2,transform.localPosition.y - fY/2,0);
				posRightBottom = new Vector3(transform.localPosition.x + fX/2,transform.localPosition.y - fY/2,0);
				trail_go.transform.localPosition = posLeftTop;
		}
		
		void OnEnable()
		{
				// Recomputed on each enable, so the loop restarts at the top-left corner of the
				// rectangle around the current position.
				posLeftTop = new Vector3(transform.localPosition.x - fX/2,transform.localPosition.y + fY/2,0);
				posRightTop = new Vector3(transform.localPosition.x + fX/2,transform.localPosition.y + fY/2,0);
				posLeftBottom = new Vector3(transform.localPosition.x - fX/2,transform.localPosition.y - fY/2,0);
				posRightBottom = new Vector3(transform.localPosition.x + fX/2,transform.localPosition.y - fY/2,0);
				trail_go.transform.localPosition = posLeftTop;
		}
		
		void Update () {
				
				// The order of the branches sets the direction. With fX 5 and fY 2 centred at 0,
				// trail_go starts at (-2.5, 1) and moves right while x < 2.5, then down while y >=
				// -1, then left, then up. A step can overshoot a corner slightly, and the >= and
				// <= tests let the next edge carry on from there.
				if((trail_go.transform.localPosition.x < transform.localPosition.x + fX/2)&&(trail_go.transform.localPosition.y >= transform.localPosition.y + fY/2))//moveRight
				{
						trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x + fSpeed*Time.deltaTime,trail_go.transform.localPosition.y,0);
				}
				else if((trail_go.transform.localPosition.x >= transform.localPosition.x + fX/2)&&(trail_go.transform.localPosition.y >= transform.localPosition.y - fY/2))//moveBottom
				{
						trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x,trail_go.transform.localPosition.y - fSpeed*Time.deltaTime,0);
				}
				else if((trail_go.transform.localPosition.x >= transform.localPosition.x - fX/2)&&(trail_go.transform.localPosition.y <= transform.localPosition.y - fY/2))//moveLeft
				{
						trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x - fSpeed*Time.deltaTime,trail_go.transform.localPosition.y,0);
				}
				else if((trail_go.transform.localPosition.x <= transform.localPosition.x - fX/2)&&(trail_go.transform.localPosition.y <= transform.localPosition.y + fY/2))//movetop
				{
						trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x,trail_go.transform.localPosition.y + fSpeed*Time.deltaTime,0);
				}
		}
}
