/*
 * Animates a small solar system each frame. The Sun slides along its local x axis. Mercury, Venus
 * and Earth orbit the Sun's current position about fixed tilted axes set in Start, and each also
 * spins about its own up axis.
 */
using UnityEngine;

public class SpaceBallInfo : MonoBehaviour
{
    public float speed1 = 5.0f;
    public float speed2 = 4.0f;
    public float speed3 = 5.0f;

    public Transform Sun;
    public Transform Mercury;
    public Transform Venus;
    public Transform Earth;

    Vector3 a1;
    Vector3 a2;
    Vector3 a3;
    Vector3 a4;

    // Use this for initialization
    void Start()
    {
        a1 = new Vector3(0, 9, 2);
        a2 = new Vector3(0, 257, 135);
        a3 = new Vector3(0, 45, 339);
        a4 = new Vector3(0, 4f, 9);
    }

    // Update is called once per frame
    void Update()
    {
        // The step is per frame, not per second, so at 60 fps the Sun moves 15 units a second.
        Sun.transform.localPosition = new Vector3(Sun.transform.localPosition.x + 0.25f, Sun.transform.localPosition.y, Sun.transform.localPosition.z);

        // Multiplying by deltaTime makes the orbit 5 degrees per second at any frame rate.
        Mercury.RotateAround(Sun.position, a1, 5f * Time.deltaTime);
        Mercury.Rotate(Vector3.up * 50 * Time.deltaTime);

        Venus.RotateAround(Sun.position, a2, 4f * Time.deltaTime);
        Venus.Rotate(Vector3.up * 30 * Time.deltaTime);

        Earth.RotateAround(Sun.position, a3, 3f * Time.deltaTime);
        Earth.Rotate(Vector3.up * 30 * Time.deltaTime);
    }
}
