/*
 * Spins a 3D ball preview and tints every mesh under ball/dibiao with one colour.
 */
using UnityEngine;

public class UIBallInfo : MonoBehaviour
{
    MeshRenderer[] ballMesh;
    /// <summary>
    /// Degrees per frame, so the spin speed follows the frame rate.
    /// </summary>
    private readonly float rotateSpeed = 1.5f;
    GameObject ball;
    private bool IsInit = false;
    private void Init()
    {
        // Init runs on the first SetInfo; if it never ran, OnDisable skips the material cleanup.
        if (!IsInit)
        {
            ball = transform.Find("ball").gameObject;
            ballMesh = ball.transform.Find("dibiao").GetComponentsInChildren<MeshRenderer>();
            IsInit = true;
        }
    }
    public void SetInfo(Color color)
    {
        Init();
        for (int a = 0; a < ballMesh.Length; a++)
        {
            // Each renderer gets the colour on its own material, so the shared material keeps its
            // colour.
            ballMesh[a].material.color = color;
        }
    }
    private void Update()
    {
        transform.Rotate(Vector3.up * rotateSpeed);
    }
    /// <summary>
    /// Disabling destroys the preview and the material copies that SetInfo made, so each showing
    /// builds fresh ones.
    /// </summary>
    private void OnDisable()
    {
        Destroy(this.gameObject);
        if (IsInit)
        {
            for (int a = 0; a < ballMesh.Length; a++)
            {
                Destroy(ballMesh[a].material);
            }
        }
    }
}
