/*
 * Lets a coin be dragged with the mouse while InputX.enabled is true, and hands the grabbed coin
 * and its bounds to Dailpad, which runs the slot test. When the button is released away from the
 * slot, the coin jumps back to its start position.
 */
using UnityEngine;
using PRIDALIN;
[RequireComponent(typeof(BoxCollider))]
public class DragCoins : MonoBehaviour
{
    private Vector3
        screenPoint,
        offset;

    public Dailpad dailpad;
    public Vector3 IntialPos;
    /// <summary>
    /// Holds the first instance to run Awake; later instances leave it unchanged.
    /// </summary>
    public static DragCoins _inst;

    private bool isDrag;

    private void Awake()
    {
        if(_inst ==null)
        {
            _inst = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        IntialPos = transform.position;
    }

    void OnMouseDown()
    {
        if (InputX.enabled)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the grab point under the cursor instead of snapping the coin's
            // centre to it.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z));
            dailpad.CoinGeneral = transform;
            dailpad.CoinGeneral_Bounds = transform.GetComponent<Collider>().bounds;
            SoundManager._Instance.PlayingFxSoundsWithoutForce(dailpad.Fx_Tap);
        }
    }

    void OnMouseDrag()
    {
        if (InputX.enabled)
        {
            Vector3 curScreenPoint = new Vector3(InputX.mousePosition.x, InputX.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            // Depth is pinned at z 3.1 and the coin is lifted 0.05 above the cursor point.
            transform.position = new Vector3(curPosition.x, curPosition.y+0.05f, 3.1f);
        }
    }

    void Update()
    {
        if (InputX.GetMouseButtonUp(0))
        {
            // This runs in every coin's Update, so on release each coin returns to its own start
            // while a coin is registered and that coin is not over the slot.
            if (!dailpad.CoinGeneral_Bounds.Intersects(dailpad.CoinCollectorBounds) && dailpad.CoinGeneral != null)
            {
                transform.position = IntialPos;
            }
        }
    }
}
