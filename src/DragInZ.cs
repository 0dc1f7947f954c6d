/*
 * Lets the player drag one of three named cubes across a plane with the mouse. On press, a raycast
 * picks the cube by collider name and raises its flag in CubeBool. While the button is held, a
 * second raycast against the plane eases the flagged cube toward the hit point. Release clears all
 * flags. cubes and CubeBool are parallel arrays and must each have at least three entries.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(BoxCollider))]
public class DragInZ : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject[] cubes;
    public bool[] CubeBool;
    Camera mainCam;
    void Start()
    {
        mainCam = Camera.main;
    }
    void Update()
    {
        if (PRIDALIN.InputX.GetMouseButtonDown(0))
        {
            Ray ray = mainCam.ScreenPointToRay(PRIDALIN.InputX.mousePosition);
            RaycastHit rch;
            if (Physics.Raycast(ray, out rch))
            {
                if (rch.collider.name == "Cube")
                {
                    CubeBool[0] = true;
                    // Turning off the picked cube's collider lets the drag raycasts pass through
                    // it to the plane. Otherwise the cube under the cursor would block every hit
                    // on "Plane".
                    cubes[0].GetComponent<Collider>().enabled = false;
                }
                else if (rch.collider.name == "Cube 1")
                {
                    CubeBool[1] = true;
                    cubes[1].GetComponent<Collider>().enabled = false;
                }
                else if (rch.collider.name == "Cube 3")
                {
                    CubeBool[2] = true;
                    cubes[2].GetComponent<Collider>().enabled = false;
                }
            }
        }
        if (PRIDALIN.InputX.GetMouseButton(0))
        {
            Ray ray = mainCam.ScreenPointToRay(PRIDALIN.InputX.mousePosition);
            RaycastHit rCh;

            if (Physics.Raycast(ray, out rCh, Mathf.Infinity))
            {
                if (rCh.collider.name == "Plane")
                {
                    // Only the first raised flag in index order is moved, so if two flags were
                    // somehow set, cube 0 beats cube 1, and cube 1 beats cube 2.
                    if (CubeBool[0] == true)
                    {
                        // Each frame restarts a 0.33 s DOTween move to the hit point's x and z
                        // while keeping the cube's own height. The cube trails the cursor smoothly
                        // instead of snapping to it.
                        cubes[0].transform.DOMove(new Vector3(rCh.point.x, cubes[0].transform.position.y, rCh.point.z), 0.33f);
                    }
                    else if (CubeBool[1] == true)
                    {
                        cubes[1].transform.DOMove(new Vector3(rCh.point.x, cubes[1].transform.position.y, rCh.point.z), 0.33f);
                    }
                    else if (CubeBool[2] == true)
                    {
                        cubes[2].transform.DOMove(new Vector3(rCh.point.x, cubes[2].transform.position.y, rCh.point.z), 0.33f);
                    }
                }
            }
        }
        // Release re-enables every collider and clears every flag, whether or not a cube was
        // picked, so the next press starts clean.
        if (PRIDALIN.InputX.GetMouseButtonUp(0))
        {
            cubes[0].GetComponent<Collider>().enabled = true;
            cubes[1].GetComponent<Collider>().enabled = true;
            cubes[2].GetComponent<Collider>().enabled = true;
            CubeBool[0] = false;
            CubeBool[1] = false;
            CubeBool[2] = false;
        }

    }

}
