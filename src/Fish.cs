/*
 * Every 3 seconds picks index 0 to 4 at random and spawns a fish there, so fish needs at least
 * five generators.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    public float i=3;
    public FishGenerator[] fish;

    public void Update()
    {
        i -= Time.deltaTime;
        if (i < 0f)
        {
            i = 3f;
            randomfish();
        }
    }

    public void randomfish()
    {
        int num = Random.Range(0, 5);

        fish[num].GenerateFish();
    }
}
