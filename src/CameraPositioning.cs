/*
 * Keeps the camera on the two players each frame: it centres on their midpoint while both are
 * above y = -5.3, follows whichever one is still above once the other drops below, and keeps its
 * own z.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraPositioning : MonoBehaviour
{
    public GameObject Player1;
    public Transform Transform_P1;
    public GameObject Player2;
    public Transform Transform_P2;
    public Vector2 DefaultCameraPosition;
    public Vector2 ExpectedCameraPosition;

    void Start()
    {
        Transform_P1 = Player1.transform;
        Transform_P2 = Player2.transform;
    }
    private void Update()
    {
        bool Is_P1_Fall = Transform_P1.position.y < -5.3;
        bool Is_P2_Fall = Transform_P2.position.y < -5.3;
        if (!Is_P1_Fall && !Is_P2_Fall)
        {
            ExpectedCameraPosition = (Transform_P1.position + Transform_P2.position) / 2;
        }
        else
        {
            if (Is_P1_Fall)
            {
                ExpectedCameraPosition = Transform_P2.position;
            }
            // When both players have fallen, this second check runs last and wins, so the camera
            // follows Player1.
            if (Is_P2_Fall)
            {

                ExpectedCameraPosition = Transform_P1.position;
            }
        }
        this.transform.position = new Vector3(ExpectedCameraPosition.x, ExpectedCameraPosition.y, transform.position.z);
    }
}
