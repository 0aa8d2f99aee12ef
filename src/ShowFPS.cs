/*
 * Shows frames per second averaged over each window of at least updateInterval real seconds, so 30
 * frames over 0.5 s shows 60.00. The text is rewritten every frame with the last average.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowFPS : MonoBehaviour
{
    public Text FPS;
    public float updateInterval = 0.5f;
    private double lastInterval;
    private int frames;
    private float fps;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }

        FPS.text = fps.ToString("f2");
    }
}
