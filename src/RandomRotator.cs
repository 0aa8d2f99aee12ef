/*
 * On Start, gives the Rigidbody a spin about a random axis.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{

    private void Start()
    {
        SetAngularVelocity();
    }

    public void SetAngularVelocity(int min=1,int max=5)
    {
        // The direction comes from a random point inside the unit sphere; the integer Random.Range
        // excludes max, so the defaults multiply it by 1 to 4.
        GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * Random.Range(min, max);
    }
}
