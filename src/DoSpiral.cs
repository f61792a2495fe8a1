/*
 * Moves a transform in a straight line toward a destination while circling around that line with a
 * radius that grows from 0 to 3 and then shrinks back to 0. The doKSpiral extension adds a
 * DoSpiral component and calls Init. Init stores the timings and start position and starts the
 * coroutine. The component removes itself once the expansion and retraction times have both
 * elapsed.
 */
using UnityEngine;
using System.Collections;

public static class ExtensionMethods
{
    public static void doKSpiral(this Transform trans,float expansion, float retraction, Vector3 destiny)
    {

        trans.gameObject.AddComponent<DoSpiral>().Init(expansion,retraction,destiny);
    }
}


public class DoSpiral : MonoBehaviour
{

    public float frequency = 6f;
    public float unit;
    public Transform target;
    float expansionTime = 1f;
    float retractionTime = 1f;
    float actualTime;
    Vector3 destiny = Vector3.zero;
    Vector3 initialPos=Vector3.zero;


    public void Init(float expansion, float retraction, Vector3 destiny, float frequency = 6f)
    {
        this.expansionTime = expansion;
        this.retractionTime = retraction;
        this.frequency = frequency;
        this.destiny = destiny;
        this.initialPos = transform.position;
        StartCoroutine("StartSpiral");
    }
    IEnumerator StartSpiral()
    {
        while (true)
        {
            Vector3 offset = Vector3.zero;

            // The offset uses the radius computed on the previous frame, because unit is updated
            // after this.
            offset.x = unit * Mathf.Cos(actualTime * frequency);
            offset.y = unit * Mathf.Sin(actualTime * frequency);


            if (actualTime < expansionTime)
            {

                float perc = actualTime / expansionTime;

                unit = Mathf.Lerp(0f, 3f, perc);
            }
            else
            {
                float perc = (actualTime-expansionTime) / retractionTime;

                unit = Mathf.Lerp(3f, 0f, perc);
            }

            

            // For example, expansion 1 and retraction 1 at actualTime 0.5 give 0.25 of the way
            // from the start to destiny.
            float percTotal = actualTime / (retractionTime + expansionTime); 

            transform.position = Vector3.Lerp(initialPos, destiny, percTotal);

            transform.position += offset;

            actualTime += Time.deltaTime;

            if (actualTime > retractionTime + expansionTime)
            { break; 

            }
            yield return 0;
        }

        // Only this component is destroyed; the GameObject stays where the last frame left it.
        Destroy(this);
    }


}
